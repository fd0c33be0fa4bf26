/*
 * Provides the shared lookup form. A subclass runs a query or builds a table and hands it to Fill
 * with the columns to show, and the form lists those rows under a filter box. Typing narrows the
 * list. OK or a double click turns the selected row into text through the overridable Result and
 * stores it in CNGlobal.dResult. The constructor empties CNGlobal.dResult first, so a cancelled
 * dialog leaves it empty.
 */
namespace ObmeMex
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Advantage.Data.Provider;

    /// <summary>
    /// Base of the lookup dialogs: a filter box over a list of rows. OK puts the chosen row's
    /// result in CNGlobal.dResult; Cancel leaves it empty.
    /// </summary>
    public class LookupDialog : Form
    {
        protected TextBox txtFilter = new TextBox();
        protected ListView lvRows = new ListView();
        protected Button btnOK = new Button();
        protected Button btnCancel = new Button();
        private DataTable rows = new DataTable();
        /// <summary>
        /// Holds the column names given to Fill; ShowRows and Result read only these columns of
        /// each row.
        /// </summary>
        private string[] shown = new string[0];

        public LookupDialog(string title)
        {
            // The result is cleared before a subclass fills the list, so closing by Cancel, Esc or
            // the window's close box leaves it empty.
            CNGlobal.dResult = string.Empty;
            this.Text = title;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(520, 360);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            this.txtFilter.Name = "txtFilter";
            this.txtFilter.SetBounds(8, 8, 504, 20);
            this.txtFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilter.TextChanged += new EventHandler(this.txtFilter_TextChanged);

            this.lvRows.Name = "lvRows";
            this.lvRows.SetBounds(8, 34, 504, 286);
            this.lvRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvRows.View = View.Details;
            this.lvRows.FullRowSelect = true;
            this.lvRows.HideSelection = false;
            this.lvRows.MultiSelect = false;
            // A double click goes through the same handler as OK, so it also needs a selected row.
            this.lvRows.DoubleClick += new EventHandler(this.btnOK_Click);

            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.SetBounds(356, 328, 75, 23);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.SetBounds(437, 328, 75, 23);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Cancel closes through its DialogResult alone; OK has no DialogResult and closes only
            // from its handler.
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lvRows);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
        }

        /// <summary>
        /// Runs a query with its parameters ("site" for :site) and returns the rows.
        /// </summary>
        protected static DataTable Query(string connectionString, string sql, params AdsParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (AdsConnection conn = new AdsConnection(connectionString))
            {
                // Any failure while opening, binding or filling is logged with the SQL and
                // swallowed. The caller then gets an empty or partly filled table, and the dialog
                // shows no rows rather than an error.
                try
                {
                    conn.Open();
                    AdsCommand command = new AdsCommand(sql, conn);
                    foreach (AdsParameter p in parameters)
                    {
                        command.Parameters.Add(p);
                    }
                    AdsDataAdapter da = new AdsDataAdapter(command);
                    da.Fill(table);
                }
                catch (Exception ex)
                {
                    CNGlobal.LogLocalFYI("Error:" + ex.Message);
                    CNGlobal.LogLocalFYI("QueryString:" + sql);
                }
                finally
                {
                    conn.Close();
                }
            }
            return table;
        }

        protected static string RemoteConnection()
        {
            return CNData.ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);
        }

        protected static string LocalConnection()
        {
            return CNData.ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);
        }

        /// <summary>
        /// The per-site table, e.g. [X:\system\sites\A1\DOCTORS].
        /// </summary>
        protected static string SiteTable(string siteCode, string table)
        {
            // The host root is joined to "system\sites\" without an added separator, so
            // gHostRoot_Path must already end with a backslash.
            return string.Format("[{0}{1}\\{2}]", CNGlobal.gHostRoot_Path + "system\\sites\\", siteCode, table);
        }

        /// <summary>
        /// Shows the named columns of the rows.
        /// </summary>
        protected void Fill(DataTable table, params string[] columns)
        {
            this.rows = table;
            this.shown = columns;
            // Fill replaces any earlier rows and columns, so a later call shows only the new
            // table.
            this.lvRows.Columns.Clear();
            foreach (string c in columns)
            {
                // The column widths split 500 pixels evenly: three columns get 166 each and seven
                // get 71.
                this.lvRows.Columns.Add(c, 500 / columns.Length);
            }
            this.ShowRows();
        }

        private void ShowRows()
        {
            string filter = this.txtFilter.Text.Trim();
            this.lvRows.BeginUpdate();
            this.lvRows.Items.Clear();
            foreach (DataRow row in this.rows.Rows)
            {
                ListViewItem item = null;
                // An empty filter matches every row. Otherwise it is enough for one shown column
                // to start with the filter, ignoring case in the current culture, so "sm" keeps a
                // row whose last name is "Smith" or whose code is "SM1".
                bool match = filter.Length == 0;
                foreach (string c in this.shown)
                {
                    // A database null converts to an empty string and shows as a blank cell.
                    string value = Convert.ToString(row[c]).Trim();
                    match = match || value.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase);
                    if (item == null)
                    {
                        item = new ListViewItem(value);
                    }
                    else
                    {
                        item.SubItems.Add(value);
                    }
                }
                // item stays null only when no columns are shown, and then the row is left out.
                if (match && item != null)
                {
                    // The row is kept on the item so the OK handler can pass it to Result.
                    item.Tag = row;
                    this.lvRows.Items.Add(item);
                }
            }
            if (this.lvRows.Items.Count > 0)
            {
                // Selecting the first match lets Enter, through AcceptButton, take it without a
                // click.
                this.lvRows.Items[0].Selected = true;
            }
            this.lvRows.EndUpdate();
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            this.ShowRows();
        }

        /// <summary>
        /// The result of a row: its shown columns joined by '|'.
        /// </summary>
        protected virtual string Result(DataRow row)
        {
            string[] values = new string[this.shown.Length];
            for (int i = 0; i < this.shown.Length; i++)
            {
                // For example, a row with DOCTOR "12 " and LASTNAME "Lee", shown as those two
                // columns, yields "12|Lee".
                values[i] = Convert.ToString(row[this.shown[i]]).Trim();
            }
            return string.Join("|", values);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK and a double click do nothing and the dialog stays open.
            if (this.lvRows.SelectedItems.Count > 0)
            {
                CNGlobal.dResult = this.Result((DataRow)this.lvRows.SelectedItems[0].Tag);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}

/*
 * Provides a small form with a prompt and one text box; subclasses supply only the title and the
 * prompt. The constructor empties CNGlobal.dResult and only the OK handler fills it, so Cancel,
 * Esc or closing the window leaves it empty.
 */
namespace ObmeMex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the dialogs that ask for one line of text. OK puts the text in CNGlobal.dResult;
    /// Cancel leaves it empty.
    /// </summary>
    public class TextDialog : Form
    {
        protected TextBox txtValue = new TextBox();
        protected Button btnOK = new Button();
        protected Button btnCancel = new Button();

        public TextDialog(string title, string prompt)
        {
            CNGlobal.dResult = string.Empty;
            this.Text = title;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(320, 86);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            Label lbl = new Label();
            lbl.Text = prompt;
            lbl.SetBounds(8, 8, 304, 16);
            this.txtValue.Name = "txtValue";
            this.txtValue.SetBounds(8, 26, 304, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.SetBounds(156, 56, 75, 23);
            // OK has no DialogResult of its own; its handler sets it, so pressing Enter through
            // AcceptButton runs the same path.
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.SetBounds(237, 56, 75, 23);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(lbl);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are dropped, so blank input gives OK with an empty result.
            // Callers can tell this apart from Cancel only by the DialogResult.
            CNGlobal.dResult = this.txtValue.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

/*
 * Shows a fixed-size dialog of three counts that the caller has already worked out; nothing is
 * counted here. Each count gets a caption label and a value label on its own row, 22 pixels below
 * the one before, and a single OK button closes the dialog.
 */
namespace ObmeMex
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the document statistics.
    /// </summary>
    public class DocStats : Form
    {
        public DocStats(int TotalChars, int TotalVBC, int TotalSpaces)
        {
            this.Text = "Document Statistics";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(240, 110);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            // The rows sit at tops 8, 30 and 52, which leaves room above the OK button at 80.
            this.AddLine("lblTotalChars", "Characters:", TotalChars, 8);
            this.AddLine("lblTotalVBC", "Visible characters:", TotalVBC, 30);
            this.AddLine("lblTotalSpaces", "Spaces:", TotalSpaces, 52);

            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.SetBounds(157, 80, 75, 23);
            btnOK.DialogResult = DialogResult.OK;
            this.AcceptButton = btnOK;
            // The same button is both the accept and the cancel button, so Enter and Esc both
            // close the dialog with OK.
            this.CancelButton = btnOK;
            this.Controls.Add(btnOK);
        }

        private void AddLine(string name, string caption, int value, int top)
        {
            Label lbl = new Label();
            lbl.Text = caption;
            lbl.SetBounds(8, top, 140, 16);
            Label val = new Label();
            val.Name = name;
            val.Text = value.ToString();
            val.SetBounds(150, top, 80, 16);
            this.Controls.Add(lbl);
            this.Controls.Add(val);
        }
    }
}

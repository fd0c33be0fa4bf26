// Stand-in for the vendor's find dialog (HstCtrl.FindDialog): finds text in an HstEd, from the
// cursor on, wrapping round at the end.
using System;
using System.Windows.Forms;

namespace HstCtrl
{
    public class FindDialog : Form
    {
        private TextBox findText = new TextBox();
        private Button findNext = new Button();
        private RichTextBox box;

        public new event FormClosedEventHandler Closed;

        public FindDialog(HstEd editor)
        {
            box = editor.Box;
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new System.Drawing.Size(300, 36);
            findText.SetBounds(8, 8, 200, 20);
            findText.Name = "findText";
            findNext.SetBounds(216, 6, 76, 24);
            findNext.Name = "findNext";
            findNext.Text = "Find Next";
            findNext.Click += new EventHandler(findNext_Click);
            AcceptButton = findNext;
            Controls.Add(findText);
            Controls.Add(findNext);
        }

        private void findNext_Click(object sender, EventArgs e)
        {
            if (findText.Text.Length == 0)
            {
                return;
            }
            int from = box.SelectionStart + box.SelectionLength;
            int i = box.Find(findText.Text, Math.Min(from, box.TextLength), RichTextBoxFinds.None);
            if (i < 0)
            {
                i = box.Find(findText.Text, 0, RichTextBoxFinds.None);
            }
            if (i < 0)
            {
                MessageBox.Show("Cannot find \"" + findText.Text + "\"", "Find");
            }
            else
            {
                box.Select(i, findText.Text.Length);
                box.ScrollToCaret();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (Closed != null)
            {
                Closed(this, e);
            }
        }
    }
}

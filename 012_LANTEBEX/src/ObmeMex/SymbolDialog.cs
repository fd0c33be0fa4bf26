/*
 * Shows each character of Symbols as a 30-pixel button in a grid eight buttons wide. A click puts
 * that character on the clipboard and closes the dialog with OK.
 */
namespace ObmeMex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A table of symbols. A click copies the symbol to the clipboard, to be pasted into the report.
    /// </summary>
    public class SymbolDialog : Form
    {
        private const string Symbols = "°±×÷µ²³¼½¾≤≥≠≈∞√←→↑↓§¶©®™•…–—£€¥¢";

        public SymbolDialog()
        {
            this.Text = "Symbols";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // The height rounds the count up to whole rows of 32 pixels: 9 symbols give (9 + 7) /
            // 8 = 2 rows.
            this.ClientSize = new Size(8 * 32 + 8, (Symbols.Length + 7) / 8 * 32 + 8);
            for (int i = 0; i < Symbols.Length; i++)
            {
                Button b = new Button();
                b.Name = "btnSymbol" + i;
                b.Text = Symbols[i].ToString();
                // For example, button 9 lands in column 1, row 1, at (36, 36).
                b.SetBounds(4 + i % 8 * 32, 4 + i / 8 * 32, 30, 30);
                b.Click += new EventHandler(this.Symbol_Click);
                this.Controls.Add(b);
            }
        }

        private void Symbol_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(((Button)sender).Text);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

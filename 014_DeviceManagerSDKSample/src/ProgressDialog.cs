/*
 * Drives a ProgressForm through write-only setters; the Cancel button only sets the form's
 * DialogResult and Canceled reads it back, so a caller looping on the UI thread must poll Canceled
 * to stop.
 */
using System;
using System.Windows.Forms;

// プログレス表示ダイアログ（ProgressFormを表示する）
public class ProgressDialog
{
    private ProgressForm form;

    public ProgressDialog()
    {
        form = new ProgressForm();
        form.cancelButton.Click += new EventHandler(this.cancelButton_Click);
    }

    public string Title
    {
        set { form.Text = value; }
    }

    public int Value
    {
        // ProgressBar.Value throws ArgumentOutOfRangeException for a value outside the bar's
        // Minimum to Maximum.
        set { form.progressBar.Value = value; }
    }

    public string Remaing
    {
        set { form.remainingLabel.Text = value; }
    }

    public bool Canceled
    {
        get
        {
            // Lets the Cancel click reach the dialog while the conversion runs.
            Application.DoEvents();
            return form.DialogResult == DialogResult.Cancel;
        }
    }

    public void Show()
    {
        form.Show();
    }

    public void Close()
    {
        form.Close();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        form.DialogResult = DialogResult.Cancel;
    }
}

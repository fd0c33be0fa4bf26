/*
 * A fixed-size progress dialog with a message label, a progress bar and a Cancel button; the
 * controls are internal so code in the same assembly can update the text and bar and hook the
 * button.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

// プログレス表示Form
public class ProgressForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.Label remainingLabel;
	internal System.Windows.Forms.ProgressBar progressBar;
	internal System.Windows.Forms.Button cancelButton;
    private System.ComponentModel.Container components;

    // コンストラクタ
	public ProgressForm()
    {
        InitializeComponent();
    }

    // Disposeメソッドをオーバーライド
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

	private void InitializeComponent()
	{
		this.remainingLabel = new System.Windows.Forms.Label();
		this.progressBar = new System.Windows.Forms.ProgressBar();
		this.cancelButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// messageLabel
		// 
		this.remainingLabel.Location = new System.Drawing.Point(16, 8);
		this.remainingLabel.Name = "messageLabel";
		this.remainingLabel.Size = new System.Drawing.Size(288, 75);
		this.remainingLabel.TabIndex = 0;
		// 
		// progressBar
		// 
		this.progressBar.Location = new System.Drawing.Point(8, 48);
		this.progressBar.Name = "progressBar";
		this.progressBar.Size = new System.Drawing.Size(216, 23);
		this.progressBar.TabIndex = 1;
		// 
		// cancelButton
		// 
		this.cancelButton.Location = new System.Drawing.Point(232, 48);
		this.cancelButton.Name = "canselButton";
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Text = "Cancel";
		// 
		// ProgressForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
		this.ClientSize = new System.Drawing.Size(320, 95);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.progressBar);
		this.Controls.Add(this.remainingLabel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ProgressForm";
		this.ShowInTaskbar = false;
		this.Text = "ProgressForm";
		this.ResumeLayout(false);
	}
}

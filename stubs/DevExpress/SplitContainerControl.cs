// Stand-in for DevExpress.XtraEditors.SplitContainerControl (third-party UI suite): two panels
// with a movable splitter between them.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class SplitGroupPanel : Panel
    {
        private AppearanceObject appearance = new AppearanceObject();

        public AppearanceObject Appearance { get { return appearance; } }

        public new BorderStyles BorderStyle
        {
            // Simple reads back as Default here, whereas DevExpress returns the style that was
            // set.
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public int MinSize { get; set; }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            if (appearance.Options.UseBackColor)
            {
                BackColor = appearance.BackColor;
            }
        }
    }

    public class SplitContainerControl : Control, ISupportInitialize
    {
        private SplitGroupPanel panel1 = new SplitGroupPanel();
        private SplitGroupPanel panel2 = new SplitGroupPanel();
        private Splitter splitter = new Splitter();

        public SplitContainerControl()
        {
            panel1.Dock = DockStyle.Left;
            splitter.Dock = DockStyle.Left;
            panel2.Dock = DockStyle.Fill;
            // Docking runs from the last added control, so the fill panel is added first.
            Controls.Add(panel2);
            Controls.Add(splitter);
            Controls.Add(panel1);
        }

        public SplitGroupPanel Panel1 { get { return panel1; } }
        public SplitGroupPanel Panel2 { get { return panel2; } }

        public int SplitterPosition
        {
            get { return panel1.Width; }
            set { panel1.Width = value; }
        }

        /// <summary>
        /// Stored but never read here; in DevExpress it makes the mouse wheel raise scroll events.
        /// </summary>
        public bool FireScrollEventOnMouseWheel { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            splitter.MinSize = panel1.MinSize;
        }
    }
}

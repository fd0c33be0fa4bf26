// Stand-in for DevExpress.XtraEditors.TextEdit, ButtonEdit and DateEdit (third-party UI suite):
// thin WinForms TextBox subclasses with the members ObmeMex's MainForm sets and reads.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        private AppearanceOptions options = new AppearanceOptions();

        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public AppearanceOptions Options { get { return options; } }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public bool ShowPlaceHolders { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>
    /// Settings of one editor. CharacterCasing goes straight to the box; the appearance is applied
    /// when the box's handle is made, as the Options flags say.
    /// </summary>
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private TextEdit owner;
        private AppearanceObject appearance = new AppearanceObject();
        private MaskProperties mask = new MaskProperties();
        private EditorButtonCollection buttons = new EditorButtonCollection();

        public RepositoryItemTextEdit(TextEdit owner)
        {
            this.owner = owner;
        }

        public CharacterCasing CharacterCasing
        {
            get { return owner.CharacterCasing; }
            set { owner.CharacterCasing = value; }
        }

        /// <summary>
        /// Stored only; unlike in DevExpress, pressing Enter validates nothing here.
        /// </summary>
        public bool ValidateOnEnterKey { get; set; }
        public AppearanceObject Appearance { get { return appearance; } }
        /// <summary>
        /// The mask is stored but never applied, so input is not restricted the way DevExpress's
        /// EditMask restricts it.
        /// </summary>
        public MaskProperties Mask { get { return mask; } }
        public EditorButtonCollection Buttons { get { return buttons; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class TextEdit : TextBox
    {
        private RepositoryItemTextEdit properties;
        private ToolTip toolTip;

        public TextEdit()
        {
            properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get { return properties; } }

        public virtual string EditorTypeName { get { return "TextEdit"; } }

        public string ToolTip
        {
            get { return toolTip == null ? null : toolTip.GetToolTip(this); }
            set
            {
                if (toolTip == null)
                {
                    toolTip = new ToolTip();
                }
                toolTip.SetToolTip(this, value);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            AppearanceObject a = properties.Appearance;
            // Appearance is read only when the handle is created, so later changes do not show,
            // unlike in DevExpress.
            if (a.Options.UseFont && a.Font != null)
            {
                Font = a.Font;
            }
            if (a.Options.UseBackColor)
            {
                BackColor = a.BackColor;
            }
            if (a.Options.UseForeColor)
            {
                ForeColor = a.ForeColor;
            }
        }
    }

    /// <summary>
    /// A text box with a small button at its right edge; pressing it raises ButtonClick.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        private Button button = new Button();

        public event ButtonPressedEventHandler ButtonClick;

        public ButtonEdit()
        {
            // One ellipsis button is always shown, whatever Buttons holds; DevExpress shows one
            // button for each item in Buttons.
            button.Text = "...";
            button.Dock = DockStyle.Right;
            button.Width = 18;
            button.Cursor = Cursors.Default;
            button.Click += delegate (object sender, EventArgs e)
            {
                OnButtonClick(new ButtonPressedEventArgs(Properties.Buttons.Count > 0 ? Properties.Buttons[0] : new EditorButton()));
            };
            Controls.Add(button);
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, e);
            }
        }
    }

    /// <summary>
    /// A date box: DateTime reads the text as a date (DateTime.MinValue when it is not one) and
    /// writes it as a short date.
    /// </summary>
    public class DateEdit : ButtonEdit
    {
        /// <summary>
        /// No calendar drops down here and the button only raises ButtonClick, while DevExpress's
        /// DateEdit opens a calendar.
        /// </summary>
        public override string EditorTypeName { get { return "DateEdit"; } }

        public DateTime DateTime
        {
            get
            {
                DateTime d;
                if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                {
                    return d;
                }
                return DateTime.MinValue;
            }
            set
            {
                Text = value.ToShortDateString();
            }
        }
    }
}

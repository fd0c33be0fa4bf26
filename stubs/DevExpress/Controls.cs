// Stand-in for DevExpress.XtraEditors.Controls (third-party UI suite): the editor button, its
// click event and the border style enum, as ObmeMex's MainForm uses them.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple
    }

    public class EditorButton
    {
        public EditorButton()
        {
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

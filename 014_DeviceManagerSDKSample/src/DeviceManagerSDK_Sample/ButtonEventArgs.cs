/*
 * Event data pairing which button (ButtonNotifyButtonKind) with what happened to it
 * (ButtonNotifyEventKind). Both are set only by the constructor and exposed read-only, so a
 * handler cannot alter them.
 */
using System;

namespace DeviceManagerSDK_Sample
{
    public class ButtonEventArgs : EventArgs
    {
        ButtonNotifyButtonKind eventButtonKind;
        ButtonNotifyEventKind buttonEventKind;

        public ButtonEventArgs(ButtonNotifyButtonKind button, ButtonNotifyEventKind eventKind)
        {
            this.eventButtonKind = button;
            this.buttonEventKind = eventKind;
        }

        public ButtonNotifyButtonKind eventButton
        {
            get { return this.eventButtonKind; }
        }
        public ButtonNotifyEventKind buttonEvent
        {
            get { return this.buttonEventKind; }
        }
    }
}

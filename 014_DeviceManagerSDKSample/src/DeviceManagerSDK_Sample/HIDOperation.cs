/*
 * Wraps a COM interface to an HID device: it reads the button type, reads and sets the foot-pedal
 * event mode, and passes the device's button changes and author ID changes on to subscribers of
 * its own events. The constructor creates a nested sink object that the COM component calls back.
 * It hooks the sink's event to this class and registers the sink through Advise, keeping the
 * returned cookie for later unregistration. When a configuration interface is also supplied, a
 * wrapper for it is created, its author ID event is chained the same way, and registration asks
 * for the extra notification flag. Dispose disposes that wrapper first, then unregisters the sink
 * and releases the COM object.
 */
using System;
using olydvmgr;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DeviceManagerSDK_Sample
{
    public class HIDOperation
    {
        /// <summary>
        /// Filled by GetHIDOperation through GetButtonType; it stays UnKnown when that read fails.
        /// </summary>
        public ButtonType buttonType;
    }

    /// <summary>
    /// HIDデバイスを操作するクラス。
    /// </summary>
    public class HIDDevice : IDisposable
    {
        #region ********************** クラス変数

        /// <summary>
        /// OLDMHID COMコンポーネントのインターフェース
        /// </summary>
        private IOLDMHIDOperation2 hidInterface;

        /// <summary>
        /// Null unless both interfaces were non-null at construction, and null again after Dispose;
        /// Advise checks it to decide whether to request the extra notification flag.
        /// </summary>
        private DirectrecDevice directrecDevClass;
        public DirectrecDevice directrecDev
        {
            get{
                return directrecDevClass;
            }
        }

        /// <summary>
        /// ボタンイベント通知クラス
        /// </summary>
        private ButtonNotification buttonNotify;

        /// <summary>
        /// コンポーネントイベントのCookie
        /// </summary>
        private uint cookieAdvise;

        public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);
        public delegate void DelegateButtonEventNotification(object sender, ButtonEventArgs e);

        #endregion

        public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify;
        /// <summary>
        /// Re-raises the wrapper's event with this object as sender, so subscribers never see the
        /// inner wrapper; it does nothing when nobody has subscribed.
        /// </summary>
        private void OnChangeAuthorID(object sender, AuthorIDChangeEventArgs e){
            if(this.AuthorIDChangeNotify != null){
                this.AuthorIDChangeNotify(this, e);
            }
        }

        public event DelegateButtonEventNotification ButtonEventNotify;
        /// <summary>
        /// Button events arrive here already moved to the thread that built the sink's hidden
        /// control, so handlers run on that thread.
        /// </summary>
        private void OnButtonEventNotify(object sender, ButtonEventArgs e)
        {
            if (this.ButtonEventNotify != null)
            {
                this.ButtonEventNotify(this, e);
            }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="hidInfo">HIDデバイスインタフェースの参照</param>
        public HIDDevice(IOLDMHIDOperation2 hidInfo, IOLDMDirectrecConfiguration2 directrecInfo)
        {
            this.hidInterface = hidInfo;
            
            // The wrapper needs both interfaces; with only the configuration interface supplied,
            // it is not created.
            if (this.hidInterface != null && directrecInfo != null)
            {
                this.directrecDevClass = new DirectrecDevice(directrecInfo);
                this.directrecDevClass.AuthorIDChangeNotify += new DirectrecDevice.DelegateAuthorIDChangeNotify(OnChangeAuthorID);
            }

            // The sink is created even when the HID interface is null, so buttonNotify is non-null
            // for the rest of the object's life.
            this.buttonNotify = new ButtonNotification();
            this.buttonNotify.ButtonEventNotify += new ButtonNotification.DelegateButtonEventNotification(OnButtonEventNotify);

            if (this.hidInterface != null)
            {
                this.Advise();
            }
        }
        
#region Listeners

        /// <summary>
        /// Values combine bitwise, so asking for both options passes 3 and asking for none passes
        /// 0.
        /// </summary>
        [Flags]
        private enum AdviseOption : uint
        {
            Default = 0,
            NotifyDrFunc = 1,
            NotifyToOther = 2
        }

        /// <summary>
        /// OLDMHIDコンポーネントのイベントをモーダルで受け取る様に設定
        /// </summary>
        public void Advise()
        {
            if (this.hidInterface == null)
            {
                return;
            }

            // Any exception from registration is swallowed and the method returns normally, so a
            // failed registration shows only as button events never arriving.
            try
            {
                // Starts at 0 and ORs in 1 only when the configuration wrapper exists, so the
                // value passed is 0 or 1.
                AdviseOption ado = AdviseOption.Default;
                if (this.directrecDev != null)
                {
                    ado = ado | AdviseOption.NotifyDrFunc;
                }

                this.hidInterface.Advise(
                    this.buttonNotify,
                    out cookieAdvise,
                    (uint)ado);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// OLDMHIDコンポーネントのイベント受取モードを解除
        /// </summary>
        public void Unadvise()
        {
            if (this.hidInterface == null)
            {
                return;
            }

            if (this.buttonNotify == null)
            {
                return;
            }

            // A cookie of 0 means not registered; it is reset after a successful unregistration,
            // so a second Unadvise call does nothing.
            if (cookieAdvise != 0)
            {
                try
                {
                    this.hidInterface.Unadvise(cookieAdvise);
                    cookieAdvise = 0;
                }
                catch (Exception e)
                {
                }
            }
        }
#endregion

        /// <summary>
        /// 解放処理
        /// </summary>
        private void ReleaseProcess()
        {
            if (this.hidInterface != null)
            {
                if (this.buttonNotify != null)
                {
                    try
                    {
                        // Unregisters with whatever cookie is stored, without checking it for 0;
                        // the exception is swallowed so the COM object below is still released.
                        this.hidInterface.Unadvise(cookieAdvise);
                    }
                    catch (Exception e)
                    {
                    }
                }

                // Drops the runtime wrapper's reference to the COM object; nulling the field makes
                // every later call return ErrorNoData or return early.
                Marshal.ReleaseComObject(this.hidInterface);
                this.hidInterface = null;
            }
        }

        /// <summary>
        /// HIDデバイスの設定情報を取得する。
        /// </summary>
        /// <param name="hidOpeInfo">HID設定情報</param>
        /// <returns>結果コード</returns>
        public ResultCode GetHIDOperation(out HIDOperation hidOpeInfo)
        {
            // The out value stays null when there is no interface; otherwise an object is returned
            // even when the button type read fails, with its buttonType set to UnKnown.
            hidOpeInfo = null;

            if (this.hidInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            hidOpeInfo = new HIDOperation();
            ResultCode retCode = this.GetButtonType(out hidOpeInfo.buttonType);
            
            return retCode;
        }

        /// <summary>
        /// ボタンイベントによる通知種別を変更する
        /// </summary>
        /// <param name="customizeButton">カスタマイズ通知＆定義ボタン通知ならtrue</param>
        /// <returns>結果コード</returns>
        public ResultCode SetButtonNotifyKind(bool customizeButton)
        {
            if (this.hidInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            if (this.buttonNotify == null)
            {
                return ResultCode.Error;
            }
            
            try
            {
                // Re-registers the sink with flags chosen by the argument rather than by the
                // wrapper's presence: true passes 1 and false passes 0. Any exception from either
                // call returns Error, and if Advise throws after Unadvise succeeded, the sink
                // stays unregistered.
                this.hidInterface.Unadvise(cookieAdvise);
                AdviseOption ado = AdviseOption.Default;
                if (customizeButton)
                {
                    ado = ado | AdviseOption.NotifyDrFunc;
                }
                this.hidInterface.Advise(
                    this.buttonNotify,
                    out cookieAdvise,
                    (uint)ado);
            }
            catch (Exception e)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// HIDデバイスのボタンの種類を取得する
        /// </summary>
        /// <param name="buttonType">ボタン種別</param>
        /// <returns>結果コード</returns>
        public ResultCode GetButtonType(out ButtonType buttonType)
        {
            buttonType = ButtonType.UnKnown;

            if (this.hidInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // The raw number from the COM property is cast without a range check, so a value
                // the enum does not list passes through as an unnamed enum value.
                buttonType = (ButtonType)this.hidInterface.ButtonType;
            }
            catch (Exception e)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// HIDデバイスのフットペダル操作イベントの通知方法を取得する
        /// </summary>
        /// <param name="eventMode">イベント通知方法</param>
        /// <returns>結果コード</returns>
        public ResultCode GetFootPedalEventMode(out PedalEventMode eventMode)
        {
            eventMode = PedalEventMode.UnKnown;
            
            if (this.hidInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Cast without validation, as in GetButtonType.
                eventMode = (PedalEventMode)this.hidInterface.FootPedalEventMode;
            }
            catch (Exception e)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// HIDデバイスのフットペダルイベントの通知方法を設定する
        /// </summary>
        /// <param name="eventMode">イベント通知方法</param>
        /// <returns>結果コード</returns>
        public ResultCode SetFootPedalEventMode(PedalEventMode eventMode)
        {
            if (this.hidInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // The enum's numeric value is written straight to the COM property.
                this.hidInterface.FootPedalEventMode = (uint)eventMode;
            }
            catch (Exception e)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// OLDMHIDコンポーネントからの通知を受け取るためのクラス
        /// </summary>
        private class ButtonNotification : IOLDMButtonNotification
        {
            private enum ButtonNotifyStartEndKind : int
            {
                Start = 1,
                End = 2
            }

            public delegate void DelegateButtonEventNotification(object sender, ButtonEventArgs e);
            public event DelegateButtonEventNotification ButtonEventNotify;

            /// <summary>
            /// Hidden control used only to move COM callbacks onto the thread that created its
            /// handle.
            /// </summary>
            private Control invokeControl; 

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ButtonNotification()
            {
                this.invokeControl = new Control();
                // Forces the window handle to exist now; Invoke needs a created handle, and the
                // handle belongs to the thread running this constructor.
                this.invokeControl.CreateControl();
            }

            /// <summary>
            /// ボタンの状態変化時にOLDMHIDコンポーネントからコールされる
            /// </summary>
            /// <param name="Param1">ボタン種類</param>
            /// <param name="Param2">イベント種類</param>
            /// <param name="Param3">0固定。それ以外の値が来たら未来のCOMインターフェース</param>
            void IOLDMButtonNotification.OnButtonChange(uint Param1, uint Param2, uint Param3)
            {
                try
                {
                    if (this.ButtonEventNotify != null &&
                        this.invokeControl != null)
                    {
                        // Param1 and Param2 are cast to the notify enums unchecked, and Param3 is
                        // not used.
                        ButtonEventArgs oldmButtonArgs = new ButtonEventArgs((ButtonNotifyButtonKind)Param1, (ButtonNotifyEventKind)Param2);
                        // Invoke is synchronous, so the COM callback blocks until every handler
                        // has finished on the control's thread; exceptions from handlers or from
                        // Invoke end in the empty catch.
                        this.invokeControl.Invoke(
                            new MethodInvoker(() =>
                            {
                                this.ButtonEventNotify(this, oldmButtonArgs);
                            }
                        ), null); 
                    }
                }
                catch (Exception e)
                {
                }
            }
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            // The wrapper is disposed before the HID interface is released.
            if (this.directrecDevClass != null)
            {
                this.directrecDevClass.Dispose();
                this.directrecDevClass = null;
            }
            this.ReleaseProcess();
        }

        #endregion
    }

}

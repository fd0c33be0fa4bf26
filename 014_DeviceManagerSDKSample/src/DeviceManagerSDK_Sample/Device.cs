/*
 * Wraps one device-manager COM device (IOLDMDevice) and exposes its optional storage, HID and
 * audio function interfaces through StorageDevice, HIDDevice and AudioDevice wrappers, with
 * identity and mode data cached in a KeepDataClass. The constructor and ResetDeviceInfo run the
 * same sequence: create the storage and HID wrappers, fill the cache (which reads model name and
 * author ID through those wrappers), then create the audio wrapper, which needs the cached device
 * type. Author-ID changes and button presses raised by the wrappers pass through private handlers
 * that update the cache or filter them before re-raising them as this object's events. SetMode
 * writes the new mode, drops every wrapper and sets bit 0x10 in the cached mode. While that bit is
 * set, the author-ID, model-name, button-type, device-information and SetMode calls refuse to
 * query the device, and ResetDeviceInfo clears the bit by rebuilding from a new device object.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
    /// <summary>
    /// Deviceクラス
    /// <para>１台のデバイスを扱います。デバイス同梱UIで選択したデバイスを操作する場合は</para>
    /// <para>DeviceManager.SelectedDeviceから取得してください。</para>
    /// </summary>
    /// <remarks>DeviceクラスのstorageDevClass,hidDevClassを非nullで取得したあとに</remarks>
    /// <remarks>ボタン同梱デバイスの再接続を行って、モードチェンジを行うと</remarks>
    /// <remarks>非nullで取得したクラスのインターフェース情報はRelease済みの為</remarks>
    /// <remarks>操作できないのでご注意ください。</remarks>
    /// <remarks>詳しくはボタン同梱デバイスの再接続についてご参照ください。</remarks>
    public class Device : IDisposable
    {
        #region DelegateND

        /// <summary>
        /// Signatures of the four public events; the author-ID and button events pass on the
        /// argument objects they receive from the storage and HID wrappers unchanged.
        /// </summary>
        public delegate void DelegateAuthorIDChangeNotify(Object sender, AuthorIDChangeEventArgs e);
        public delegate void DelegateButtonEventNotify(Object sender, ButtonEventArgs e);
        public delegate void DelegateChangeDeviceSetting(Object sender, ChangeDeviceSettingEventArgs e);
        public delegate void DelegateModeChangeNotify(Object sender, ModeChangeEventArgs e);

        #endregion DelegateND

        /// <summary>
        /// Besides limiting author IDs to 16 bytes, this value (0x10) is used as a bit of
        /// keepData.deviceMode that SetMode sets to mark a pending mode change, and it is also
        /// stripped from buttonNotifyMode.
        /// </summary>
        private const UInt32 AUTHORID_MAX_LEN = 16;
        /// <summary>
        /// One bit per USB function; deviceMode and buttonNotifyMode combine them, e.g. composite
        /// mode is 0x01|0x02|0x04|0x08 = 0x0F.
        /// </summary>
        private const UInt32 MODE_FLAG_STORAGE = 0x01;
        private const UInt32 MODE_FLAG_HID = 0x02;
        private const UInt32 MODE_FLAG_AUDIO = 0x04;
        private const UInt32 MODE_FLAG_COMPOSITE = 0x08;
        /// <summary>
        /// Device object this instance releases in Dispose; ResetDeviceInfo replaces it with the
        /// object of the reconnected device.
        /// </summary>
        private IOLDMDevice dmDeviceInterface = null;
        /// <summary>
        /// Each wrapper stays null when its interface could not be obtained, and it is null again
        /// after SetMode or Dispose.
        /// </summary>
        private StorageDevice storageDevClass  = null;
        private HIDDevice hidDevClass = null;
        private AudioDevice audioDevClass = null;
        /// <summary>
        /// Created by the first SetKeepData and reused by later ones, so the button-notification
        /// settings and the last known author ID survive ResetDeviceInfo.
        /// </summary>
        private KeepDataClass keepData = null;
        #region EventND

        /// <summary>
        /// Raised by ResetDeviceInfo and DeleteStorageInformation with the cached mode after the
        /// change; SetMode itself does not raise it.
        /// </summary>
        public event DelegateModeChangeNotify ModeChangeNotify;
        /// <summary>
        /// 著作権者ID変化通知
        /// </summary>
        public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify;
        /// <summary>
        /// ボタン押下通知
        /// </summary>
        public event DelegateButtonEventNotify ButtonEventNotify;
        /// <summary>
        /// 機器設定変更通知
        /// </summary>
        public event DelegateChangeDeviceSetting ChangeDeviceSetting;

        #endregion EventND

        #region properities

        /// <summary>
        /// ストレージデバイスクラス(ODIデバイスの場合nullになる場合があります。)
        /// </summary>
        /// <remarks>ストレージデバイスでない場合は常にnullになります。</remarks>
        public StorageDevice storageDev
        {
            get
            {
                return storageDevClass;
            }
        }
        /// <summary>
        /// HIDデバイスクラス
        /// </summary>
        /// <remarks>HIDデバイスでない場合は常にnullになります。</remarks>
        /// <remarks>2次元バーコード搭載のODIデバイス、OlympusDirectrecデバイスでボタン同梱以外の</remarks>
        /// <remarks>全ユースケース共通で有効です。</remarks>
        public HIDDevice hidDev
        {
            get
            {
                return hidDevClass;
            }
        }
        /// <summary>
        /// Null when IOLDMAudioControl2 is unavailable, and also after SetMode or Dispose.
        /// </summary>
        public AudioDevice audioDev
        {
            get
            {
                return audioDevClass;
            }
        }

        #endregion properities

        #region delegate functions

        /// <summary>
        /// Updates the cache before forwarding, so a handler that calls GetAuthorID already gets
        /// the new value, even when the device cannot be queried.
        /// </summary>
        private void OnChangeAuthorID(Object sender, AuthorIDChangeEventArgs e)
        {
            keepData.authorID = e.authorID;
            if (AuthorIDChangeNotify != null)
            {
                AuthorIDChangeNotify(this, e);
            }
        }

        /// <summary>
        /// Drops status notifications and NoEvent reports, then forwards a press only when a
        /// subscriber exists, notification is enabled, and the notify-mode mask shares a bit with
        /// the current mode.
        /// </summary>
        private void OnButtonEventNotify(Object sender, ButtonEventArgs e)
        {
            if( e.eventButton == ButtonNotifyButtonKind.StatusNotify)
            {
                return;
            }
            if( (byte)e.buttonEvent == (byte)ButtonEvent.NoEvent)
            {
                return;
            }

            // With the default mask 0x0E, an audio-only device (0x04) gives 0x04 > 0 and is
            // forwarded; the mask never holds 0x10, so the mode-changing bit alone never enables
            // forwarding.
            if (( ButtonEventNotify != null ) && ( keepData.buttonNotify == true ) && ((keepData.buttonNotifyMode & keepData.deviceMode) > 0) )
            {
                ButtonEventNotify( this, e );
            }
        }
        #endregion delegate functions

        /// <summary>
        /// ボタン通知の種類を設定します。
        /// </summary>
        /// <param name="customizeButton">ボタンタイプ</param>
        /// <returns>処理結果</returns>
        public ResultCode SetButtonNotifyKind(bool customizeButton)
        {
            // Supported only for Directrec devices; a Directrec device without an HID wrapper
            // returns ErrorNoData instead of calling through.
            if(keepData.deviceType != DeviceTypeKind.OlympusDirectrec)
            {
                return ResultCode.ErrorNoSupport;
            }
            if (hidDev == null)
            {
                return ResultCode.ErrorNoData;
            }

            ResultCode retCode = hidDev.SetButtonNotifyKind(customizeButton);
            return retCode;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="deviceInfo">IOLDMDevice</param>
        public Device(IOLDMDevice deviceInfo)
        {
            // The order matters: SetKeepData reads through storageDev and hidDev, so those are
            // created first, and CreateAudioClass reads keepData.deviceType, so it comes last.
            // When deviceInfo is null no interface is obtained and keepData is not created.
            dmDeviceInterface = deviceInfo;
            CreateStorageClass();
            CreateHIDClass();
            SetKeepData();
            CreateAudioClass();
        }

        /// <summary>
        /// Device classを設定します。
        /// </summary>
        /// <param name="deviceInfo">IOLDMDevice</param>
        /// <remarks>ボタン同梱デバイスの再接続に使います。</remarks>
        public void ResetDeviceInfo(IOLDMDevice deviceInfo)
        {
            // A null argument leaves the current interface, wrappers and cache unchanged and
            // raises no event.
            if (deviceInfo == null)
                return;

            dmDeviceInterface = deviceInfo;

            // The wrappers hold interfaces of the previous device object, so they are disposed
            // before new ones are built from deviceInfo.
            if (storageDevClass != null)
            {
                storageDevClass.Dispose();
                storageDevClass = null;
            }
            if (hidDevClass != null)
            {
                hidDevClass.Dispose();
                hidDevClass = null;
            }
            if (audioDevClass != null)
            {
                audioDevClass.Dispose();
                audioDevClass = null;
            }

            // Same order as the constructor; SetCoreKeepData overwrites deviceMode from the new
            // device, which also clears the 0x10 bit left by SetMode.
            CreateStorageClass();
            CreateHIDClass();
            SetKeepData();
            CreateAudioClass();

            // Subscribers get the rebuilt mode, e.g. 0x06 when the device came back in HID-audio
            // mode.
            if (ModeChangeNotify != null)
            {
                ModeChangeEventArgs changeArgs = new ModeChangeEventArgs(keepData.deviceMode);
                ModeChangeNotify(this, changeArgs);
            }
        }
        /// <summary>
        /// ストレージ情報を削除します。
        /// </summary>
        /// <remarks>デバイスOffのデータ転送中にご使用ください。</remarks>
        public void DeleteStorageInformation()
        {
            // Only the storage reference and the storage mode bit are cleared; the HID and audio
            // wrappers and the other bits of deviceMode stay as they were.
            storageDevClass = null;
            keepData.deviceMode &= ~(UInt32)SetModeKind.Storage;
            if (ModeChangeNotify != null)
            {
                ModeChangeEventArgs changeArgs = new ModeChangeEventArgs(keepData.deviceMode);
                ModeChangeNotify(this, changeArgs);
            }
        }
        /// <summary>
        /// デバイスの主情報をKeepします
        /// </summary>
        private void SetKeepData()
        {
            // With no device object the cache is neither created nor refreshed.
            if (dmDeviceInterface == null)
                return;
            SetCoreKeepData();
            SetModeKeepData();
        }
        private void SetCoreKeepData()
        {
            if (keepData == null)
            {
                keepData = new KeepDataClass();
            }

            if (keepData == null)
            {
                return;
            }
            // Identity fields are copied from the live interface; a null product string becomes ""
            // so later TrimEnd calls never see null.
            keepData.deviceHandle = dmDeviceInterface.DeviceHandle;
            if (dmDeviceInterface.Product != null)
            {
                keepData.productName = dmDeviceInterface.Product.TrimEnd();
            }
            else
            {
                keepData.productName = "";
            }
            keepData.venderID = dmDeviceInterface.VenderID;
            keepData.productID = dmDeviceInterface.ProductID;
            keepData.supportMode = dmDeviceInterface.SupportMode;
            keepData.deviceType = (DeviceTypeKind)dmDeviceInterface.DeviceType;
            // Maps the device's mode value to mode bits plus the matching change capability. An
            // unmatched value sets NoSetting and leaves supportChangeMode as it was (0 on a first
            // build).
            if (dmDeviceInterface.Mode == (UInt32)SetModeKind.Storage)
            {
                keepData.deviceMode = (UInt32)SetModeKind.Storage;
                keepData.supportChangeMode = (UInt32)SupportChangeMode.ChangeStorage;
            }
            else if (dmDeviceInterface.Mode == (UInt32)SetModeKind.HIDAudio)
            {
                // HID-audio is stored as the two bits 0x02|0x04 = 0x06 rather than as the raw mode
                // value.
                keepData.deviceMode = MODE_FLAG_HID | MODE_FLAG_AUDIO;          //特殊ケース
                keepData.supportChangeMode = (UInt32)SupportChangeMode.ChangeHIDAudio;
            }
            else if (dmDeviceInterface.Mode == (UInt32)SetModeKind.Audio)
            {
                keepData.deviceMode = MODE_FLAG_AUDIO;
                keepData.supportChangeMode = (UInt32)SupportChangeMode.ChangeAudio;
            }
            else if (dmDeviceInterface.Mode == (UInt32)SetModeKind.Composite)
            {
                // Composite sets all four bits, 0x0F, so every mode test in this class succeeds
                // for it.
                keepData.deviceMode = MODE_FLAG_STORAGE | MODE_FLAG_HID | MODE_FLAG_AUDIO | MODE_FLAG_COMPOSITE;
                keepData.supportChangeMode = (UInt32)SupportChangeMode.ChangeComposite;
            }
            else
            {
                keepData.deviceMode = (UInt32)SetModeKind.NoSetting;
            }
        }
        private void SetModeKeepData()
        {
            if (keepData == null)
            {
                return;
            }

            /*
             * デバイスタイプが不明な場合　
             */
            if (keepData.deviceType == DeviceTypeKind.UnknownDevice)
            {
                // An unknown type is reclassified as ODI if the storage wrapper found ODI support,
                // or if the mode holds an HID or audio bit.
                if( (storageDev != null) && (storageDev.odiDev != null) )
                {
                    keepData.deviceType = DeviceTypeKind.OlympusODI;
                }
                if((keepData.deviceMode & (MODE_FLAG_HID | MODE_FLAG_AUDIO)) > 0)
                {
                    keepData.deviceType = DeviceTypeKind.OlympusODI;
                }
            }

            // Both reads use the wrappers built earlier; GetModelName and GetAuthorID return ""
            // while the 0x10 bit is set.
            keepData.modelName = GetModelName();
            string tmpAuthorID = GetAuthorID();
            // An empty read keeps the author ID already cached, e.g. the value from before a
            // reconnection.
            if (tmpAuthorID != "")
            {
                keepData.authorID = tmpAuthorID;
            }

            if (keepData.deviceType == DeviceTypeKind.OlympusODI)
            {
                KeepOlympusDeviceData();
            }
        }

        private void KeepOlympusDeviceData()
        {
            // 0x04 + 0x01 + 0x02 = 0x07, the mask of the three single-function bits.
            UInt32 AllModeMask = (UInt32)(MODE_FLAG_AUDIO + MODE_FLAG_STORAGE + MODE_FLAG_HID);
            // Composite support allows Storage or Composite; a device supporting all three single
            // functions allows Storage or HID-audio. Otherwise the value from SetCoreKeepData
            // stays.
            if ((keepData.supportMode & (UInt32)SupportChangeMode.ChangeComposite) > 0)
            {
                keepData.supportChangeMode = (UInt32)(SupportChangeMode.ChangeStorage|SupportChangeMode.ChangeComposite);
            }
            else if ((keepData.supportMode & AllModeMask) == AllModeMask)
            {
                keepData.supportChangeMode = (UInt32)(SupportChangeMode.ChangeStorage | SupportChangeMode.ChangeHIDAudio);
            }
            Boolean GetProductID = false;
            if ( (storageDev!= null) && (storageDev.odiDev != null) && (storageDev.odiDev.recorderInfo != null))
            {
                RecorderCoreInfo info = null;
                ResultCode retCode = storageDev.odiDev.recorderInfo.GetRecorderCoreInfo(out info);
                if (retCode == ResultCode.Success)
                {
                    keepData.productID1 = info.productIDMain;
                    keepData.productID2 = info.productIDSub;
                    keepData.saveButton = info.saveButton;

                    // The recorder's own USB capability value replaces the derived one unless it
                    // is one of the two excluded values.
                    if ((info.supportUSB != 0xFAFA) &&
                        (info.supportUSB != 0))
                    {
                        keepData.supportChangeMode = info.supportUSB;
                    }
                    GetProductID = true;
                }
            }

            // Without recorder info, the USB product ID stands in for the HID product ID when in
            // an audio mode with HID present, otherwise for the storage product ID when in storage
            // mode with a storage wrapper.
            if (!GetProductID)
            {
                if (((keepData.deviceMode & MODE_FLAG_AUDIO) == MODE_FLAG_AUDIO) &&
                    (hidDev != null))
                {
                    keepData.productID2 = keepData.productID;
                    return;
                }
                else if((keepData.deviceMode & (uint)SetModeKind.Storage) == (uint)SetModeKind.Storage)
                {
                    if (storageDev != null)
                    {
                        keepData.productID1 = keepData.productID;
                    }
                }
            }
        }

        /// <summary>
        /// StorageClassを生成します。
        /// </summary>
        private void CreateStorageClass()
        {
            // Builds the storage wrapper from IOLDMStorageOperation7 and, if present,
            // IOLDMDVRConfiguration; without the storage interface no wrapper is created.
            IntPtr nativePtr = (IntPtr)0;
            Boolean getInterfaceFlg = false;

            IOLDMStorageOperation7 storage = null;
            // Marshal.GetObjectForIUnknown turns each returned pointer into a managed COM wrapper
            // that is cast to the requested interface.
            getInterfaceFlg = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMStorageOperation7, out nativePtr);
            if (getInterfaceFlg && nativePtr != (IntPtr)0)
            {
                storage = (IOLDMStorageOperation7)Marshal.GetObjectForIUnknown(nativePtr);
            }

            IOLDMDVRConfiguration config = null;
            getInterfaceFlg = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMDVRConfiguration, out nativePtr);
            if (getInterfaceFlg && nativePtr != (IntPtr)0)
            {
                config = (IOLDMDVRConfiguration)Marshal.GetObjectForIUnknown(nativePtr);
            }

            /*
             * StorageDeviceSDKが2.0.1.0以降の仕様のみ取得可能
             */
            if (storage != null && config != null)
            {
                IOLDMOlympusDeviceInfo olyDevInfo = null;
                // A failing QueryOlympusDeviceInfo is tolerated; the wrapper is still built, with
                // null ODI information.
                try
                {
                    config.QueryOlympusDeviceInfo(out olyDevInfo);
                }
                catch(Exception)
                {
                    olyDevInfo = null;
                }
                // Only a wrapper with a configuration interface is subscribed to author-ID change
                // notifications.
                storageDevClass = new StorageDevice(storage, config, olyDevInfo);
                storageDev.AuthorIDChangeNotify += new StorageDevice.DelegateAuthorIDChangeNotify(OnChangeAuthorID);
            }
            else
            {
                // Storage without configuration gets a wrapper with null configuration and ODI
                // info and no author-ID subscription.
                if (storage != null)
                {
                    storageDevClass = new StorageDevice(storage, null, null);
                }
            }
        }
        /// <summary>
        /// HIDClassを生成します。
        /// </summary>
        private void CreateHIDClass()
        {
            // The HID wrapper requires IOLDMHIDOperation2; the Directrec configuration is optional
            // and passed as null when absent.
            IntPtr nativePtr = IntPtr.Zero;
            Boolean getInterfaceFlg = false;
            IOLDMHIDOperation2 hidOperation = null;
            getInterfaceFlg = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMHIDOperation2, out nativePtr);
            if (getInterfaceFlg && nativePtr != (IntPtr)0)
            {
                hidOperation = (IOLDMHIDOperation2)Marshal.GetObjectForIUnknown(nativePtr);
            }
            if (hidOperation != null)
            {
                IOLDMDirectrecConfiguration2 directrecDev = null;
                getInterfaceFlg = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMDirectrecConfiguration2, out nativePtr);
                if (getInterfaceFlg && nativePtr != (IntPtr)0)
                {
                    directrecDev = (IOLDMDirectrecConfiguration2)Marshal.GetObjectForIUnknown(nativePtr);
                }

                // The wrapper's author-ID changes are routed through OnChangeAuthorID so the cache
                // is updated before the public event.
                hidDevClass = new HIDDevice(hidOperation, directrecDev);
                if (hidDevClass != null)
                {
                    hidDevClass.AuthorIDChangeNotify += new HIDDevice.DelegateAuthorIDChangeNotify(OnChangeAuthorID);
                }
            }

            // Button events are routed through OnButtonEventNotify, which applies the notify
            // settings held in keepData.
            if(hidDev != null )
            {
                hidDev.ButtonEventNotify += new HIDDevice.DelegateButtonEventNotification(OnButtonEventNotify);
            }
        }

        private void CreateAudioClass()
        {
            IntPtr nativePtr = (IntPtr)0;
            Boolean getInterfaceFlg = false;

            // This local shadows the audioDev property inside the method.
            IOLDMAudioControl2 audioDev = null;
            getInterfaceFlg = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMAudioControl2, out nativePtr);
            if (getInterfaceFlg && nativePtr != (IntPtr)0)
            {
                audioDev = (IOLDMAudioControl2)Marshal.GetObjectForIUnknown(nativePtr);
            }
            if (audioDev != null)
            {
                // Passes the cached device type, so keepData must be filled before this method
                // runs.
                audioDevClass = new AudioDevice(audioDev, keepData.deviceType);
            }
        }

        /// <summary>
        /// Returns true only with a non-zero pointer. A null device object, a zero pointer or an
        /// exception from the query (COM interop turns a failing HRESULT into one) all return false
        /// with ptr set to zero.
        /// </summary>
        private bool GetInterfaceFromSDK(Guid id, out IntPtr ptr)
        {
            ptr = (IntPtr)0;
            if (dmDeviceInterface == null)
                return false;
            try
            {
                dmDeviceInterface.QueryFunctionInterface( ref id, out ptr);
                if (ptr == (IntPtr)0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                ptr = (IntPtr)0;
                return false;
            }
        }
        #region Note GetInformationND

        /// <summary>
        /// 機種名の取得
        /// </summary>
        /// <returns></returns>
        private string GetModelName()
        {
            // Returns "" during a mode change. For ODI devices it asks the recorder; if that gives
            // nothing it falls back to the trimmed USB product string.
            string nameString = "";

            // Tests the 0x10 mode-changing bit, not a length.
            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return nameString;
            }
            // Each link of the storage chain is checked, so a device without ODI recorder info
            // goes straight to the fallback.
            if ( ( keepData.deviceType == DeviceTypeKind.OlympusODI ) && (storageDev != null ) && (storageDev.odiDev != null) && (storageDev.odiDev.recorderInfo != null))
            {
                string getStr = "";
                ResultCode retCode = storageDev.odiDev.recorderInfo.GetModelName(out getStr);
                if (retCode == ResultCode.Success)
                {
                    nameString = getStr;
                }
            }
            // Reached when the ODI query failed, returned an empty name, or the device is not ODI.
            if (nameString == "")
            {
                if (dmDeviceInterface != null)
                {
                    if (dmDeviceInterface.Product != null)
                    {
                        nameString = dmDeviceInterface.Product;
                        if (nameString != null)
                        {
                            nameString = nameString.TrimEnd();
                        }
                        else
                        {
                            nameString = "";
                        }
                    }
                }
            }
            // Trims the recorder's name as well, which the earlier branch does not do.
            nameString = nameString.TrimEnd();
            return nameString;
        }
        /// <summary>
        /// 著作権者IDのGet
        /// </summary>
        /// <returns>著作権者ID</returns>
        private string GetAuthorID()
        {
            // Reads the author ID from the device: ODI and unknown types through the storage
            // wrapper, Directrec through the HID wrapper's Directrec configuration. It returns ""
            // during a mode change, on failure, or for other types.
            string authorIDString = "";
            string GetAuthorIDString = "";
            ResultCode retCode = ResultCode.Error;

            /*
             * 設定中はGetを阻止
             */
            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return authorIDString;
            }

            /*
             * SetAuthorIDしたときのようにModelがODIでもHIDでもTypeがODIの場合はODIに設定してしまう
             */
            if ((keepData.deviceType == DeviceTypeKind.OlympusODI || keepData.deviceType == DeviceTypeKind.UnknownDevice) && (storageDev != null))
            {
                // A non-Success result leaves the string empty, so callers treat failure and an
                // empty ID the same.
                retCode = storageDev.GetAuthorID(out GetAuthorIDString);
                if (retCode == ResultCode.Success)
                {
                    authorIDString = GetAuthorIDString;
                }
            }
            else if ((keepData.deviceType == DeviceTypeKind.OlympusDirectrec )&& (hidDev != null)  && (hidDev.directrecDev != null))
            {
                // Requires both the HID wrapper and its Directrec configuration; without either
                // the result is "".
                retCode = hidDev.directrecDev.GetAuthorID(out GetAuthorIDString);
                if (retCode == ResultCode.Success)
                {
                    authorIDString = GetAuthorIDString;
                }
            }

            // Only trailing whitespace is removed, matching how the product name is stored.
            if (authorIDString != "")
            {
                authorIDString = authorIDString.TrimEnd();
            }

            return authorIDString;
        }
        /// <summary>
        /// 著作権者IDを設定して、仕様の確認を行います。
        /// </summary>
        /// <param name="authorID">著作権者ID</param>
        /// <returns>処理結果</returns>
        private ResultCode SetAuthorIDToDevice(string authorID, bool flush)
        {
            // The flush argument reaches only the storage path; the Directrec call has no such
            // argument.
            ResultCode retCode = ResultCode.Error;

            Boolean check = CheckAuthorID(authorID);
            if (check == false)
            {
                return ResultCode.ErrorInvalidArgument;
            }

            /*
             * 設定中はSetを阻止
             */
            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return ResultCode.Error;
            }

            /*
             * SetAuthorIDしたときのようにModelがODIでもHIDでもTypeがODIの場合はODIに設定してしまう
             */
            if (keepData.deviceType == DeviceTypeKind.OlympusODI || keepData.deviceType == DeviceTypeKind.UnknownDevice)
            {
                // An ODI or unknown device without a storage wrapper leaves retCode at Error.
                if (storageDev != null)
                {
                    retCode = storageDev.SetAuthorID(authorID,flush);
                }
            }
            else if (keepData.deviceType == DeviceTypeKind.OlympusDirectrec)
            {
                if ((hidDev != null) && (hidDev.directrecDev != null))
                {
                    retCode = hidDev.directrecDev.SetAuthorID(authorID);
                }
            }
            else
            {
                // Any device type other than ODI, unknown or Directrec gets ErrorNoSupport.
                retCode = ResultCode.ErrorNoSupport;
            }
            return retCode;
        }
        #endregion GetInformationND
        /// <summary>
        /// 著作権IDの仕様チェック
        /// </summary>
        /// <param name="authorID">著作権ID</param>
        /// <returns>[true]仕様内　[false]仕様外</returns>
        public static Boolean CheckAuthorID(string authorID, int maxLength)
        {
            // Unlike the one-argument overload there is no null check; Encoding.GetBytes throws
            // ArgumentNullException for a null string.
            byte[] bytes = Encoding.Default.GetBytes(authorID);
            if ((bytes.Length == 0) || (bytes.Length > maxLength))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 著作権IDの仕様チェック
        /// </summary>
        /// <param name="authorID">著作権ID</param>
        /// <returns>[true]仕様内　[false]仕様外</returns>
        public static Boolean CheckAuthorID(string authorID)
        {
            // Null, empty and over-long IDs are rejected the same way.
            if(authorID == null)
            {
                return false;
            }
            byte[] bytes = Encoding.Default.GetBytes(authorID);
            // The limit counts bytes under Encoding.Default, not characters: 16 single-byte
            // characters pass, 17 fail, and a character that encodes to two bytes uses two of the
            // 16.
            if ((bytes.Length == 0) || (bytes.Length > AUTHORID_MAX_LEN))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// ODIデバイスのStorageProductIDを取得します。
        /// </summary>
        /// <returns>StorageProductID</returns>
        public uint GetODIStorageProductID()
        {
            // 0 unless KeepOlympusDeviceData stored a value for this device or a previous build.
            return keepData.productID1;
        }
        /// <summary>
        /// ODIデバイスのHIDProductIDを取得します。
        /// </summary>
        /// <returns>HIDProductID</returns>
        public uint GetODIHIDProductID()
        {
            return keepData.productID2;
        }
        /// <summary>
        /// VenderIDを取得します。
        /// </summary>
        /// <returns>VenderID</returns>
        public uint GetVenderID()
        {
            return keepData.venderID;
        }
        /// <summary>
        /// DeviceHandleを取得します。
        /// </summary>
        /// <returns>DeviceHandle</returns>
        public uint GetDeviceHandle()
        {
            return keepData.deviceHandle;
        }
        /// <summary>
        /// ボタン通知イベントの通知の可否を設定します。
        /// </summary>
        /// <param name="sendEvent">[true]イベントを通知する　[false]イベントを通知しない</param>
        public void SetButtonEventControl(Boolean sendEvent, UInt32 sendMode)
        {
            // The mask is compared with deviceMode in OnButtonEventNotify. Example: sendMode 0x1E
            // is stored as 0x0E, so the mode-changing bit can never make a press pass the filter.
            keepData.buttonNotify = sendEvent;
            keepData.buttonNotifyMode = sendMode;
            if ((keepData.buttonNotifyMode & AUTHORID_MAX_LEN) > 0)
            {
                keepData.buttonNotifyMode &= ~AUTHORID_MAX_LEN;
            }
        }

        /// <summary>
        /// このデバイスで設定可能なモード設定を取得します
        /// </summary>
        /// <param name="supportSetMode">このデバイスで設定可能なモード設定</param>
        /// <returns>処理結果</returns>
        public ResultCode GetSupportSetMode(out UInt32 supportSetMode)
        {
            // All three capability getters return cached values and always report Success, even
            // while a mode change is pending.
            supportSetMode = keepData.supportChangeMode;
            return ResultCode.Success;
        }
        /// <summary>
        /// このデバイスのデバイスの能力を取得します
        /// </summary>
        /// <param name="supportMode">このデバイスのデバイスの能力</param>
        /// <returns>処理結果</returns>
        public ResultCode GetSupportMode(out UInt32 supportMode)
        {
            supportMode = keepData.supportMode;
            return ResultCode.Success;
        }
        /// <summary>
        /// モードを取得します
        /// </summary>
        /// <param name="deviceMode">現在のモード</param>
        /// <returns>処理結果</returns>
        public ResultCode GetMode(out UInt32 deviceMode)
        {
            deviceMode = keepData.deviceMode;
            return ResultCode.Success;
        }
        /// <summary>
        /// モードを設定します。
        /// </summary>
        /// <param name="deviceMode">モード</param>
        /// <returns>処理結果</returns>
        public ResultCode SetMode(SetModeKind deviceMode)
        {
            // Only ODI devices can switch modes, and only one switch may be pending at a time.
            if (keepData.deviceType != DeviceTypeKind.OlympusODI)
            {
                return ResultCode.ErrorNoSupport;
            }

            /*
             * モード変更中は阻止
             */
            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return ResultCode.ErrorModeChanging;
            }

            // The requested mode must be allowed by supportChangeMode. Example: with
            // ChangeStorage|ChangeHIDAudio, a Composite request returns ErrorInvalidArgument, and
            // any other mode, Audio alone included, is always rejected.
            if (deviceMode == SetModeKind.Storage)
            {
                if ((keepData.supportChangeMode & (UInt32)SupportChangeMode.ChangeStorage) == 0)
                {
                    return ResultCode.ErrorInvalidArgument;
                }
            }
            else if (deviceMode == SetModeKind.HIDAudio)
            {
                if ((keepData.supportChangeMode & (UInt32)SupportChangeMode.ChangeHIDAudio) == 0)
                {
                    return ResultCode.ErrorInvalidArgument;
                }
            }
            else if (deviceMode == SetModeKind.Composite)
            {
                if ((keepData.supportChangeMode & (UInt32)SupportChangeMode.ChangeComposite) == 0)
                {
                    return ResultCode.ErrorInvalidArgument;
                }
            }
            else
            {
                return ResultCode.ErrorInvalidArgument;
            }

            if (dmDeviceInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            // The wrappers are disposed before the mode is written, because their interfaces
            // belong to the current device configuration; they stay null until ResetDeviceInfo
            // rebuilds them.
            if (storageDevClass != null)
            {
                storageDevClass.Dispose();
                storageDevClass = null;
            }
            if (hidDevClass != null)
            {
                hidDevClass.Dispose();
                hidDevClass = null;
            }
            if (audioDevClass != null)
            {
                audioDevClass.Dispose();
                audioDevClass = null;
            }

            // Writing Mode asks the device to switch; Success below means only that the request
            // was written, not that the switch has finished.
            dmDeviceInterface.Mode = (UInt32)deviceMode;
            // Sets the pending bit that blocks the author-ID, model-name, button-type,
            // device-information and SetMode calls until ResetDeviceInfo rewrites deviceMode.
            keepData.deviceMode |= (UInt32)AUTHORID_MAX_LEN;

            return ResultCode.Success;
        }
        /// <summary>
        /// 機種名を取得します
        /// </summary>
        /// <param name="name">機種名</param>
        /// <returns>処理結果</returns>
        public ResultCode GetModelName(out string name)
        {
            // During a mode change the live query returns "", so the name cached at the last build
            // is returned instead.
            name = GetModelName();
            if ( name == "")
            {
                name = keepData.modelName;
            }
            return ResultCode.Success;
        }
        /// <summary>
        /// 著作権者IDを取得します。
        /// </summary>
        /// <param name="authorIDString">著作権者ID</param>
        /// <returns>処理結果</returns>
        public ResultCode GetAuthorID(out string authorIDString)
        {
            // The cache is updated only by a non-empty reading that differs from it; during a mode
            // change or after a failed read the last known ID is returned.
            string getAuthorIDString = GetAuthorID();
            if ((getAuthorIDString != keepData.authorID) && (getAuthorIDString != ""))
            {
                keepData.authorID = getAuthorIDString;
            }
            authorIDString = keepData.authorID;
            return ResultCode.Success;
        }
        /// <summary>
        /// 著作権者IDを設定します。
        /// </summary>
        /// <param name="authorIDString">著作権者ID</param>
        /// <returns>処理結果</returns>
        public ResultCode SetAuthorID(string authorIDString)
        {
            /*
             * 設定中はAuthorIDの設定が行えない
             */
            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return ResultCode.ErrorModeChanging;
            }

            // This check returns ErrorModeChanging, whereas the same condition inside
            // SetAuthorIDToDevice would return plain Error; the cache changes only when the device
            // accepted the ID.
            ResultCode retCode = SetAuthorIDToDevice(authorIDString,true);
            if(retCode == ResultCode.Success)
            {
                keepData.authorID = authorIDString;
            }
            return retCode;
        }
        /// <summary>
        /// ボタンタイプを取得します
        /// </summary>
        /// <param name="type">ボタンタイプ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetButtonType(out ButtonType type)
        {
            // type is set to UnKnown first, so callers get a defined value even when the call is
            // refused.
            type = ButtonType.UnKnown;

            /*
             * 設定中は阻止
             */
            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return ResultCode.ErrorModeChanging;
            }

            // A result of UnKnown, whether from failed queries or from the device itself, is
            // reported as Error.
            type = GetButtonType();
            if (type == ButtonType.UnKnown)
            {
                return ResultCode.Error;
            }
            else
            {
                return ResultCode.Success;
            }
        }
        private ButtonType GetButtonType()
        {
            ButtonType retButtonType = ButtonType.UnKnown;

            // The HID wrapper is asked first; the ODI recorder information is only a fallback.
            if (hidDev != null)
            {
                HIDOperation hidOp = null;
                ResultCode retCode = hidDev.GetHIDOperation(out hidOp);
                if (retCode == ResultCode.Success)
                {
                    retButtonType = hidOp.buttonType;
                }
            }

            // The fallback runs only for ODI devices whose recorder information is available.
            if ((retButtonType == ButtonType.UnKnown) &&
                (keepData.deviceType == DeviceTypeKind.OlympusODI) &&
                (storageDev != null) &&
                (storageDev.odiDev != null) &&
                (storageDev.odiDev.recorderInfo != null))
            {
                RecorderCoreInfo info = null;
                ResultCode retCode = storageDev.odiDev.recorderInfo.GetRecorderCoreInfo(out info);
                if (retCode == ResultCode.Success)
                {
                    retButtonType = info.buttonType;
                }
            }

            return retButtonType;
        }
        /// <summary>
        /// デバイスタイプを取得します
        /// </summary>
        /// <param name="type">デバイスタイプ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetType(out DeviceTypeKind type)
        {
            type = keepData.deviceType;
            return ResultCode.Success;
        }
        /// <summary>
        /// デバイスの状態を取得します
        /// </summary>
        /// <param name="devInfo">デバイスの状態</param>
        /// <returns>処理結果</returns>
        public ResultCode GetDeviceInformation(out DeviceInfo devInfo)
        {
            // devInfo stays null on both refusal paths.
            devInfo = null;

            /*
             * モード変更中はGetを阻止
             */

            if ((keepData.deviceMode & (UInt32)AUTHORID_MAX_LEN) > 0)
            {
                return ResultCode.ErrorModeChanging;
            }
            if (dmDeviceInterface == null)
            {
                return ResultCode.ErrorNoData;
            }
            // Every call builds a new DeviceInfo from the live device object; none of these values
            // come from the cache.
            devInfo = new DeviceInfo();
            devInfo.manufacture = dmDeviceInterface.Manufacture;
            if (dmDeviceInterface.Product != null)
            {
                devInfo.product = dmDeviceInterface.Product;
                if (devInfo.product != null)
                {
                    devInfo.product = devInfo.product.TrimEnd();
                }
                else
                {
                    devInfo.product = "";
                }
            }
            else
            {
                devInfo.product = "";
            }
            devInfo.venderID = dmDeviceInterface.VenderID;
            devInfo.productID = dmDeviceInterface.ProductID;
            devInfo.serialNumber = dmDeviceInterface.SerialNumber;
            devInfo.version = dmDeviceInterface.Version;
            devInfo.status = (DeviceStatus)dmDeviceInterface.Status;
            devInfo.deviceHandle = dmDeviceInterface.DeviceHandle;

            return ResultCode.Success;
        }

        /// <summary>
        /// デバイスの保存ボタン仕様取得
        /// </summary>
        /// <returns>保存ボタン仕様</returns>
        public SaveButton GetSaveButton()
        {
            // NewOrFolder unless recorder information supplied a value in KeepOlympusDeviceData.
            return keepData.saveButton;
        }

        /// <summary>
        /// 機器設定変更通知を行います
        /// </summary>
        /// <remarks>変更小項目毎の小小項目はIOLDMStorageDeviceCoreを参照してください</remarks>
        public void NotificationChangeDeviceSetting(DeviceSettingChangeLargeItem changeLargeItem, UInt16 changeSmallItem)
        {
            // Decides whether a reported setting change is passed on as ChangeDeviceSetting,
            // refreshing cached names or author ID for some items. Changes for a missing wrapper
            // or a non-Directrec device return early, and large items not listed here are always
            // forwarded.
            if (changeLargeItem == DeviceSettingChangeLargeItem.ChangeDVR)
            {
                if (storageDev == null)
                {
                    return;
                }
                DeviceSettingChangeDVRItem changeItem = (DeviceSettingChangeDVRItem)changeSmallItem;
                // These DVR information items return without any event.
                if (changeItem == DeviceSettingChangeDVRItem.RecorderCoreInfo ||
                    changeItem == DeviceSettingChangeDVRItem.DisplaySupportInfo ||
                    changeItem == DeviceSettingChangeDVRItem.PlaybackSupportInfo ||
                    changeItem == DeviceSettingChangeDVRItem.RecordSupportInfo ||
                    changeItem == DeviceSettingChangeDVRItem.RecordVoiceGuidance ||
                    changeItem == DeviceSettingChangeDVRItem.RecordIconData)
                {
                    return;
                }
                else if (changeItem == DeviceSettingChangeDVRItem.GeneralMenuInfo)
                {
                    /*
                     * SetAuthorIDにおいてRoot.IOLDMDVRConfiguration.ChangeGeneralMenuが内部でFlashを行うことにより
                     * GeneralMenuSetting のイベントが発生するKeepしたAuthorIDが設定されてしまうのでこれを回避
                     */
                    keepData.authorID = GetAuthorID();
                }
            }
            else if (changeLargeItem == DeviceSettingChangeLargeItem.ChangeStorage)
            {
                if (storageDev == null)
                {
                    return;
                }
            }
            else if (changeLargeItem == DeviceSettingChangeLargeItem.ChangeHID)
            {
                if (hidDev == null)
                {
                    return;
                }
            }
            else if (changeLargeItem == DeviceSettingChangeLargeItem.ChangeDirectrec)
            {
                // Directrec changes from other device types are dropped.
                if (keepData.deviceType != DeviceTypeKind.OlympusDirectrec)
                {
                    return;
                }
                
                DeviceSettingChangeDirectrecItem item = (DeviceSettingChangeDirectrecItem)changeSmallItem;
                // AllChange refreshes both product and model name from the live product string; a
                // null product string leaves both unchanged.
                if (item == DeviceSettingChangeDirectrecItem.AllChange)
                {
                    if (dmDeviceInterface != null)
                    {
                        if (dmDeviceInterface.Product != null)
                        {
                            keepData.productName = dmDeviceInterface.Product;
                            if (keepData.productName != null)
                            {
                                keepData.productName = keepData.productName.TrimEnd();
                            }
                            else
                            {
                                keepData.productName = "";
                            }
                            keepData.modelName = keepData.productName;
                        }
                    }
                }
                else if (item == DeviceSettingChangeDirectrecItem.UserID)
                {
                    // Unlike GetAuthorID(out), this assigns the reading directly, so an empty
                    // result (e.g. a failed read) also replaces the cached ID.
                    keepData.authorID = GetAuthorID();
                }
            }
            else if (changeLargeItem == DeviceSettingChangeLargeItem.ChangeAudioControl)
            {
                if (audioDev == null)
                {
                    return;
                }
            }

            // Raised with the same item values that came in, after any cache refresh above.
            if (ChangeDeviceSetting != null)
            {
                ChangeDeviceSettingEventArgs changeArgs = new ChangeDeviceSettingEventArgs(changeLargeItem, changeSmallItem);
                ChangeDeviceSetting(this, changeArgs);
            }
        }
        #region Inner class
        /// <summary>
        /// 保存しておくデバイス情報
        /// </summary>
        private class KeepDataClass
        {
            /// <summary>
            /// Values cached from the device; all numeric fields start at 0 until SetCoreKeepData
            /// or KeepOlympusDeviceData fills them.
            /// </summary>
            public UInt32 deviceHandle;
            public UInt32 venderID;
            public UInt32 productID;
            public UInt32 productID1;
            public UInt32 productID2;
            public UInt32 supportMode;
            /// <summary>
            /// Bit set of MODE_FLAG_* values, plus 0x10 while a SetMode request is pending.
            /// </summary>
            public UInt32 deviceMode;
            /// <summary>
            /// Modes SetMode will accept, tested against the SupportChangeMode flags.
            /// </summary>
            public UInt32 supportChangeMode;
            public DeviceTypeKind deviceType;
            public string productName = "";
            public string modelName = "";
            public string authorID = "";
            public Boolean buttonNotify = true;
            /// <summary>
            /// Default mask 0x02 + 0x04 + 0x08 = 0x0E, so button presses are forwarded in HID,
            /// audio, HID-audio and composite modes.
            /// </summary>
            public UInt32 buttonNotifyMode = (MODE_FLAG_HID + MODE_FLAG_AUDIO + MODE_FLAG_COMPOSITE);
            public SaveButton saveButton = SaveButton.NewOrFolder;
        }
        #endregion Inner class
        #region Inner EventNO

        /// <summary>
        /// Carries the cached mode value at the moment the event was raised; it does not change
        /// afterwards.
        /// </summary>
        public class ModeChangeEventArgs : EventArgs
        {
            private UInt32 nowMode = 0;

            public ModeChangeEventArgs(UInt32 mode)
            {
                nowMode = mode;
            }

            public UInt32 deviceMode
            {
                get
                {
                    return nowMode;
                }
            }
        }

        /// <summary>
        /// Carries the large and small item codes exactly as passed to
        /// NotificationChangeDeviceSetting.
        /// </summary>
        public class ChangeDeviceSettingEventArgs : EventArgs
        {
            private DeviceSettingChangeLargeItem largeItem;
            private UInt16 smallItem;
            public ChangeDeviceSettingEventArgs(DeviceSettingChangeLargeItem changeLargeItem, UInt16 changeSmallItem)
            {
                largeItem = changeLargeItem;
                smallItem = changeSmallItem;
            }
            public DeviceSettingChangeLargeItem changeLargeItem
            {
                get
                {
                    return largeItem;
                }
            }
            public UInt16 changeSmallItem
            {
                get
                {
                    return smallItem;
                }
            }
        }
        #endregion
        /// <summary>
        /// デバイスのインターフェースを解放します
        /// </summary>
        public void Dispose()
        {
            // The wrappers are released before the device object they were obtained from; nulling
            // each field makes a second call do nothing.
            if (hidDevClass != null)
            {
                hidDevClass.Dispose();
                hidDevClass = null;
            }
            if (storageDevClass != null)
            {
                storageDevClass.Dispose();
                storageDevClass = null;
            }
            if (audioDevClass != null)
            {
                audioDevClass.Dispose();
                audioDevClass = null;
            }
            if (dmDeviceInterface != null)
            {
                // Releases the runtime's COM wrapper; afterwards SetMode and GetDeviceInformation
                // return ErrorNoData, while the cached getters keep returning the last values.
                if (Marshal.IsComObject(dmDeviceInterface)) Marshal.ReleaseComObject(dmDeviceInterface);
                dmDeviceInterface = null;
            }
        }
    }

}

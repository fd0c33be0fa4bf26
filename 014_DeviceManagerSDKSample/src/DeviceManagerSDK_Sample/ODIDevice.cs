using System;
using System.Runtime.InteropServices;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
    /// <summary>
    /// CP800 Device Class
    /// </summary>
    public class ODIDevice : IDisposable
    {
        #region Constants

        /// <summary>unsupported byte value</summary>
        public const Byte ODI_UNSUPPORT_BYTE_VALUE = 250;
        /// <summary>unsupported 16 bit value</summary>
        public const UInt16 ODI_UNSUPPORT_USHORT_VALUE = 64250;
        /// <summary>unsupported 32 bit value</summary>
        public const UInt32 ODI_UNSUPPORT_UINT_VALUE = 0xFAFAFAFA;

        #endregion

        #region Member Variables

        /// <summary>
        /// DM SDK Interface
        /// </summary>
        private IOLDMOlympusDeviceInfo olympusDeviceInterface;

        /// <summary>
        /// RecorderInformation Class pointer
        /// </summary>
        private RecorderInformation recorderInfoClass;
        /// <summary>
        /// RecorderInformation Class pointer
        /// </summary>
        public RecorderInformation recorderInfo { get { return recorderInfoClass; } }

        /// <summary>
        /// SystemInformation Class pointer
        /// </summary>
        private SystemInformation systemInfoClass;
        /// <summary>
        /// SystemInformation Class pointer
        /// </summary>
        public SystemInformation systemInfo { get { return systemInfoClass; } }

        #endregion

        #region Delegate - Event - Event argument - Method

        #region Delegate for Author ID update

        /// <summary>
        /// delegate for Author ID update
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event augument</param>
        public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);
        /// <summary>
        /// Category and log of the delegate variable
        /// </summary>
        private DelegateAuthorIDChangeNotify delegateAuthorIDChangeHandle;

        #endregion

        #region Delegate for Media setting change

        /// <summary>
        /// delegate for media setting change
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event augument</param>
        public delegate void DelegateChangeActiveMedia(object sender, ActiveMediaChangeEventArgs e);
        /// <summary>
        /// Category and log of the delegate variable
        /// </summary>
        private DelegateChangeActiveMedia delegateActiveMediaChangeHandle;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="olympusDeviceInfo">DM SDK</param>
        public ODIDevice(IOLDMOlympusDeviceInfo olympusDeviceInfo)
        {
            this.olympusDeviceInterface = olympusDeviceInfo;

            //Call CreateRecoderInfo Class
            if (olympusDeviceInterface != null)
            {
                // RecorderInformation must exist before CreateSystemInfo, which passes
                // recorderInfoClass to SystemInformation. With a null interface neither is
                // created, and recorderInfo and systemInfo stay null, so callers must check them.
                CreateRecorderInfo();
                CreateSystemInfo();
            }
        }
        #endregion

        #region CreateRecorderInfo, CreateSystemInfo

        /// <summary>
        /// Create RecorderInformation object
        /// </summary>
        private void CreateRecorderInfo()
        {
            recorderInfoClass = new RecorderInformation(olympusDeviceInterface);
        }
        /// <summary>
        /// Create system Informationobject
        /// </summary>
        private void CreateSystemInfo()
        {
            systemInfoClass = new SystemInformation(olympusDeviceInterface, recorderInfoClass);
            //register delegate of OCP797 Author ID
            systemInfoClass.AuthorIDChangeNotify += new SystemInformation.DelegateAuthorIDChangeNotify(OnChangeAuthorID);
            //register delegate of OCP800 media change event
            systemInfoClass.ActiveMediaChangeNotify += new SystemInformation.DelegateChangeActiveMedia(OnChangeActiveMedia);
        }
        #endregion

        #region Interface Release
        /// <summary>
        /// Get Interface from DM SDK
        /// </summary>
        /// <param name="id">Interface GUID</param>
        /// <param name="ptr"> the given location of a pointer to hold the value of the retrieved interface pointer</param>
        /// <returns>succeeded the method or not</returns>
        private bool GetInterfaceFromSDK(Guid id, out IntPtr ptr)
        {
            ptr = IntPtr.Zero;

            if (olympusDeviceInterface == null) return false;

            try
            {
                // A zero pointer and any exception from the query both yield false, with ptr left
                // at zero.
                olympusDeviceInterface.QueryODIInterface(ref id, out ptr);
                if (ptr == (IntPtr)0) return false;
                return true;
            }
            catch (Exception)
            {
                ptr = (IntPtr)0;
                return false;
            }
        }
        #endregion

        #region Delegate methods

        #region Status change
        /// <summary>
        /// Author ID changed event
        /// </summary>
        public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify
        {
            add { delegateAuthorIDChangeHandle += value; }
            remove { delegateAuthorIDChangeHandle -= value; }
        }
        #endregion

        #region OnDeviceAuthorIDChangeNotify
        private void OnChangeAuthorID(object sender, AuthorIDChangeEventArgs e)
        {
            // Re-raises the SystemInformation event with this device as sender, so subscribers see
            // the ODIDevice rather than the inner object.
            if (delegateAuthorIDChangeHandle != null) delegateAuthorIDChangeHandle(this, e);
        }
        #endregion
        
        #region Media Change
        /// <summary>
        /// Media Change event - event variable
        /// </summary>
        public event DelegateChangeActiveMedia ActiveMediaChangeNotify
        {
            add { delegateActiveMediaChangeHandle += value; }
            remove { delegateActiveMediaChangeHandle -= value; }
        }
        #endregion

        #region OnDeviceChangeActiveMedia
        private void OnChangeActiveMedia(object sender, ActiveMediaChangeEventArgs e)
        {
            // Same relay as for the Author ID: the sender becomes this device.
            if (delegateActiveMediaChangeHandle != null) delegateActiveMediaChangeHandle(this, e);
        }

        #endregion

        #endregion
        
        #region ResetAll
        /// <summary>
        /// Execute DM reset
        /// </summary>
        /// <returns>Error code</returns>
        public ResultCode ResetAll()
        {
            // Without a device interface, nothing is reset and no events are raised.
            if (olympusDeviceInterface == null) return ResultCode.ErrorNoData;

            try
            {
                olympusDeviceInterface.Reset();
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            //Author ID notification
            if (delegateAuthorIDChangeHandle != null)
            {
                // Raised only after Reset succeeds, and it carries an empty Author ID. When Reset
                // throws, Error is returned and neither event fires.
                AuthorIDChangeEventArgs authorEvent = new AuthorIDChangeEventArgs("");
                delegateAuthorIDChangeHandle(this, authorEvent);
            }

            if (delegateActiveMediaChangeHandle != null)
            {
                // UnSupport is reported only when system information or its system3Info part is
                // missing. Otherwise GetActiveMedia supplies the current media.
                MediaSetting nowMedia = MediaSetting.UnSupport;
                if (systemInfo != null && systemInfo.system3Info != null)
                {
                    systemInfo.system3Info.GetActiveMedia(out nowMedia);
                }
                ActiveMediaChangeEventArgs mediaEvent = new ActiveMediaChangeEventArgs(nowMedia);
                delegateActiveMediaChangeHandle(this, mediaEvent);
            }



            return ResultCode.Success;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Release all managed instances and DM interface
        /// </summary>
        public void Dispose()
        {
            //Release Interface
            if (systemInfoClass != null)
            {
                // systemInfoClass was built with recorderInfoClass, so it is disposed first. The
                // shared device interface is released last, after both objects that query through
                // it. Fields are nulled, so a second Dispose call does nothing.
                systemInfoClass.Dispose();
                systemInfoClass = null;
            }
            if (recorderInfoClass != null)
            {
                recorderInfoClass.Dispose();
                recorderInfoClass = null;
            }
            if (olympusDeviceInterface != null)
            {
                if (Marshal.IsComObject(olympusDeviceInterface)) Marshal.ReleaseComObject(olympusDeviceInterface);
                olympusDeviceInterface = null;
            }
        }
        #endregion
    }
}

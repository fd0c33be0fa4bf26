using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DeviceManagerSDK_Sample
{
    /// <summary>
    /// This class serves as an interface for controlling the button customize function.
    /// </summary>
    public class DirectrecDevice : IDisposable
    {
        #region Constant

        /// <summary>
        /// Maxmum number of button of device
        /// </summary>
        private const uint MaxNumOfButtonIDs = 32;
        /// <summary>
        /// Maxmum number of functions assignable to one button
        /// </summary>
        private const uint MaxNumOfFunctionIDs = 64;

        #endregion

        #region Class variables

        /// <summary>
        /// Directrec device interface
        /// </summary>
        private olydvmgr.IOLDMDirectrecConfiguration2 directrecInterface = null;

        /// <summary>
        /// The delegate for AuthorIDChangeNotify event
        /// </summary>
        public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);

        /// <summary>
        /// The listener of AuthorIDChangeNotify event.
        /// </summary>
        public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify = null;

        #endregion

        #region Public methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="directrecInfo">Directrec device interface</param>
        public DirectrecDevice(olydvmgr.IOLDMDirectrecConfiguration2 directrecInfo)
        {
            // This instance takes over the passed interface and releases it in Dispose. A null
            // interface is accepted, and every method then returns ErrorNoData.
            this.directrecInterface = directrecInfo;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Release Interface of Directrec device
        /// </summary>
        private void ReleaseProcess()
        {
            if (this.directrecInterface != null)
            {
                // This drops this wrapper's reference to the COM object. The interface must not be
                // used through any other copy held by the caller afterwards.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.directrecInterface);
                // Clearing the field makes later calls return ErrorNoData and makes a second
                // Dispose do nothing.
                this.directrecInterface = null;
            }
        }

        #endregion

        #region Public methods

        #region Author ID

        /// <summary>
        /// This function gets the author ID.
        /// </summary>
        /// <param name="authorID">Author ID</param>
        /// <returns> The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.UserID Error
        /// </returns>
        public ResultCode GetAuthorID(out string authorID)
        {
            // The out value is set first so that every early return leaves a defined, non-null
            // string.
            authorID = "";

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the recorder Author ID.
                if (null == this.directrecInterface.UserID)
                {
                    return ResultCode.ErrorNoData;
                }
                authorID = directrecInterface.UserID;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            // A null from the device is normalised to an empty string, so a Success result always
            // comes with a non-null ID.
            if (null != authorID)
            {
                // Trailing whitespace is removed so callers and SetAuthorID's read-back comparison
                // see the same form of the ID.
                authorID = authorID.TrimEnd();
            }
            else
            {
                authorID = "";
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the author ID.
        /// </summary>
        /// <param name="authorID">Author ID</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorInvalidArgument: Input Author ID is invalid
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.UserID Error
        /// </returns>
        public ResultCode SetAuthorID(string authorID)
        {
            // Check for the passed ID.
            bool flag = Device.CheckAuthorID(authorID);
            // The argument is validated before the interface check, so an invalid ID gives
            // ErrorInvalidArgument even when no device is attached.
            if (flag == false)
            {
                return ResultCode.ErrorInvalidArgument;
            }

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the recorder Author ID.
                if (null == this.directrecInterface.UserID)
                {
                    return ResultCode.ErrorNoData;
                }

                directrecInterface.UserID = authorID;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            // The ID is read back after writing to confirm that the device actually stored it.
            // Both sides are compared after TrimEnd, so trailing padding added by the device does
            // not count as a mismatch.
            string userID = directrecInterface.UserID;
            if (null != userID)
            {
                userID = userID.TrimEnd();
            }
            // A device that keeps only part of the ID, or rejects it silently, is reported as
            // ResultCode.Error. In that case no change notification is raised.
            if (userID != authorID.TrimEnd())
            {
                return ResultCode.Error;
            }

            // Notifies the AuthorIDChangeNotify listener.
            if (this.AuthorIDChangeNotify != null)
            {
                // The notification carries the value read back from the device, not the caller's
                // string. For example, "AB  " passed in and "AB" stored both give "AB" here.
                AuthorIDChangeEventArgs arg = new AuthorIDChangeEventArgs(userID);
                // Handlers run synchronously on the calling thread, before SetAuthorID returns. An
                // exception thrown by a handler is not caught here and leaves this method.
                this.AuthorIDChangeNotify(this, arg);
            }

            return ResultCode.Success;
        }

        #endregion

        #region Directrec Configuration Info

        /// <summary>
        /// This function gets Directrec configuration information that combined several parameters.
        /// Specified "_DirectrecConfigurationInfo" structure type parameter is a combined of the following parameters.
        ///     - UserID [in/out]
        ///     - BeepSound [in/out]
        ///     - ButtonClickSuppression [in/out]
        ///     - VolumeControl [in/out]
        ///     - PowerMode [in/out]
        ///     - TrackBall [in/out]
        ///     - TrackBallSensitivity [out]
        /// </summary>
        /// <param name="directrecConf">Directrec configuration information</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.ErrorGetAnyData: Not all data get success
        /// </returns>
        public ResultCode GetDirectrecConfigurationInfo(out DirectrecConfigurationInfo directrecConf)
        {
            // The result is null only when there is no interface. On partial failure the object is
            // still returned with its default-filled fields.
            directrecConf = null;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            // This flag only collects failures. Every getter still runs after an earlier one
            // fails, so as many fields as possible are filled in. Fields whose read failed keep
            // that getter's default: "", UnSupport, false or 250.
            bool flag = false;

            // Acquires the combined Directrec configuration information.
            directrecConf = new DirectrecConfigurationInfo();

            // Acquires the recorder Author ID.
            if (ResultCode.Success != this.GetAuthorID(out directrecConf.userID))
            {
                flag = true;
            }
            // Acquires the operation sound setting.
            if (ResultCode.Success != this.GetBeepSound(out directrecConf.beepSound))
            {
                flag = true;
            }
            // Acquires the Button CLICK sound suppression setting.
            if (ResultCode.Success != this.GetButtonClickSuppression(out directrecConf.buttonClick))
            {
                flag = true;
            }
            // Acquires the Volume Control setting.
            if (ResultCode.Success != this.GetVolumeControl(out directrecConf.volumeControl))
            {
                flag = true;
            }
            // Acquires the Power Mode setting.
            if (ResultCode.Success != this.GetPowerMode(out directrecConf.powerMode))
            {
                flag = true;
            }
            // Acquires the Track Ball setting.
            if (ResultCode.Success != this.GetTrackBall(out directrecConf.trackBall))
            {
                flag = true;
            }
            // Acquires the Track Ball SensitivitySetting.
            if (ResultCode.Success != this.GetTrackBallSensitivity(out directrecConf.trackBallSensitivity))
            {
                flag = true;
            }

            if (flag)
            {
                return ResultCode.ErrorGetAnyData;
            }
            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets Directrec configuration information that combined several parameters.
        /// Specified "_DirectrecConfigurationInfo" structure type parameter is a combined of the following parameters.
        ///     - UserID [in]
        ///     - BeepSound [in]
        ///     - ButtonClickSuppression [in]
        ///     - VolumeControl [in]
        ///     - PowerMode [in]
        ///     - TrackBall [in]
        ///     - TrackBallSensitivity [in]
        /// </summary>
        /// <param name="directrecConf">Directrec configuration information</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorArgumentIsNull: Directrec configuration information is NULL
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.ErrorSetAnyData: Not all data set success
        /// </returns>
        public ResultCode SetDirectrecConfigurationInfo(DirectrecConfigurationInfo directrecConf)
        {
            // Directrec configuration information is NULL
            if (directrecConf == null)
            {
                // The argument is checked before the interface, so a null configuration gives
                // ErrorArgumentIsNull even with no device attached.
                return ResultCode.ErrorArgumentIsNull;
            }

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            // Every setter is attempted even after one fails, and there is no rollback. A result
            // of ErrorSetAnyData can therefore leave the device with some settings changed and
            // others not.
            bool flag = false;

            // Sets the recorer Author ID.
            if (ResultCode.Success != this.SetAuthorID(directrecConf.userID))
            {
                flag = true;
            }
            // Sets the operation sound setting.
            if (ResultCode.Success != this.SetBeepSound(directrecConf.beepSound))
            {
                flag = true;
            }
            // Sets the Button CLICK sound suppression setting.
            if (ResultCode.Success != this.SetButtonClickSuppression(directrecConf.buttonClick))
            {
                flag = true;
            }
            // Sets the Volume Control setting.
            if (ResultCode.Success != this.SetVolumeControl(directrecConf.volumeControl))
            {
                flag = true;
            }
            // Sets the Power Mode setting.
            if (ResultCode.Success != this.SetPowerMode(directrecConf.powerMode))
            {
                flag = true;
            }
            // Sets the Track Ball setting.
            if (ResultCode.Success != this.SetTrackBall(directrecConf.trackBall))
            {
                flag = true;
            }
            // Sets the Track Ball Sensitivity setting.
            if (ResultCode.Success != this.SetTrackBallSensitivity(directrecConf.trackBallSensitivity))
            {
                flag = true;
            }

            if (flag)
            {
                return ResultCode.ErrorSetAnyData;
            }
            return ResultCode.Success;
        }

        #endregion

        #region Beep Sound

        /// <summary>
        /// This function gets the sound setting.
        /// </summary>
        /// <param name="beep">_BeepSound</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.BeepSound Error
        /// </returns>
        public ResultCode GetBeepSound(out BeepSound beep)
        {
            // UnSupport is what callers see whenever the read fails or there is no interface.
            beep = BeepSound.UnSupport;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the setting of sound of Directrec operation.
                beep = (BeepSound)this.directrecInterface.BeepSound;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the sound setting.
        /// </summary>
        /// <param name="beep">_BeepSound</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.BeepSound Error
        /// </returns>
        public ResultCode SetBeepSound(BeepSound beep)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the setting of sound of Directrec operation.
                this.directrecInterface.BeepSound = (uint)beep;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        #endregion

        #region Button Click Suppression Mode

        /// <summary>
        /// This function gets the setting of Button CLICK sound suppression.
        /// </summary>
        /// <param name="buttonClickCheck">true:Suppress Button CLICK sound, false:Not suppress Button CLICK sound</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.ButtonClickSuppression Error
        /// </returns>
        public ResultCode GetButtonClickSuppression(out bool buttonClickCheck)
        {
            // False is the result on every failure path, which is indistinguishable from a real
            // "not suppressed" unless the return code is checked.
            buttonClickCheck = false;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the setting of Button CLICK suppression sound of Directrec.
                if (this.directrecInterface.ButtonClickSuppression == 1)
                {
                    buttonClickCheck = true;
                }
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the setting of Button CLICK sound suppression.
        /// </summary>
        /// <param name="buttonClickCheck">true:Suppress Button CLICK sound, false:Not suppress Button CLICK sound</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.ButtonClickSuppression Error
        /// </returns>
        public ResultCode SetButtonClickSuppression(bool buttonClickCheck)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the setting of Button CLICK suppression sound of Directrec.
                if (buttonClickCheck)
                {
                    // 1 and 0 mirror the getter, which treats only 1 as enabled.
                    this.directrecInterface.ButtonClickSuppression = 1;
                }
                else
                {
                    this.directrecInterface.ButtonClickSuppression = 0;
                }
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        #endregion

        #region Button Customize

        /// <summary>
        /// This function gets the function assigned to the specified button.
        /// </summary>
        /// <param name="button">_DirectrecButtonID</param>
        /// <param name="function">_DirectrecFunctionID{Disable(0x00), Standard(0x01), StandStop(0x02) ~ ShortArab(0x46), Other(0x02)}</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: Failed to get data
        /// </returns>
        public ResultCode GetCustomButtonID(DirectrecButtonID button, out DirectrecFunctionID function)
        {
            // Disable is the value left on every failure path, so check the return code before
            // trusting it.
            function = DirectrecFunctionID.Disable;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            byte rawFunctionID = 0;
            // The device answers for every button. BACK reports its fixed stop function,
            // unchangeable buttons report Other, and changeable buttons report their assigned
            // function.
            try
            {
                // Acquires the function corresponding to the button.
                // Directrec has a fixed function for the BACK button,
                // an assigned function for the changeable button,
                // and does not have a function for the unchangeable button.
                // In case of BACK button, it returns "Record stop" function,
                // for the unchangeable button it returns "Other" and
                // for the changeble button originally assigned function is returned.
                // (Item of value(function of button) of specified button(category).)
                rawFunctionID = this.directrecInterface.get_CustomButtonID((byte)button);
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }
            // The raw byte is cast without checking it against DirectrecFunctionID. A value with
            // no enum member passes through unchanged, unlike GetSupportFunctions, which filters
            // such values out.
            function = (DirectrecFunctionID)rawFunctionID;

            return ResultCode.Success;
        }

        /// <summary>
        /// This function specifies the function of the changeable button.
        /// Specified function for the changeable button are Disable, quick StandStop and assigned one other than quick StandStop.
        /// </summary>
        /// <param name="button">_DirectrecButtonID</param>
        /// <param name="function">_DirectrecFunctionID{Disable(0x00), Standard(0x01), StandStop(0x02) ~ ShortArab(0x46), Other(0x02)}</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: Failed to specify function of button
        /// </returns>
        public ResultCode SetCustomButtonID(DirectrecButtonID button, DirectrecFunctionID function)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Specifies the function of a changeable button.
                // Specifiable functions are Disable, quick StandStop and assigned one other than quick StandStop.
                // Returns NG if the specified function is not available for button.
                this.directrecInterface.set_CustomButtonID((byte)button, (byte)function);
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function gets the all changeable buttons. 
        /// </summary>
        /// <param name="buttonArray">changeable button array</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: Failed to get data
        /// </returns>
        public ResultCode GetCustomizableButtons(out DirectrecButtonID[] buttonArray)
        {
            buttonArray = null;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            // Acquires all changeable buttons.
            byte[] buttonIDArray = new byte[MaxNumOfButtonIDs];
            object customizableID;
            UInt32 numOfCustomizableButtonIDs = 0;
            try
            {
                // MaxNumOfButtonIDs is passed as the capacity. The count that comes back says how
                // many entries of the returned array are valid.
                this.directrecInterface.GetCustomizableButtons(out customizableID, MaxNumOfButtonIDs, out numOfCustomizableButtonIDs);
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            // Creates an array to fit the acquired number of elements.
            buttonIDArray = (byte[])customizableID;
            // The result length follows the reported count, not the buffer size. A count of zero
            // yields an empty array rather than null.
            buttonArray = new DirectrecButtonID[numOfCustomizableButtonIDs];
            for (uint i = 0; i < numOfCustomizableButtonIDs; i++)
            {
                // Each byte is cast to DirectrecButtonID without checking it against the enum's
                // members.
                buttonArray[i] = (DirectrecButtonID)buttonIDArray[i];
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function gets function IDs that can be assigned to the changeable button (StandStop and others separately).
        /// </summary>
        /// <param name="functionArray">support function id array</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: Failed to get data
        /// </returns>
        public ResultCode GetSupportFunctions(out DirectrecFunctionID[] functionArray)
        {
            functionArray = null;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            // Acquires function IDs that can be assigned to the changeable button.
            byte[] functionIDArray = new byte[MaxNumOfFunctionIDs];
            object functionID;
            UInt32 numOfAvailableFunctionIDs = 0;
            try
            {
                // MaxNumOfFunctionIDs, 64, is passed as the capacity. The count that comes back
                // limits the loop below.
                this.directrecInterface.GetSupportFunctions(out functionID, MaxNumOfFunctionIDs, out numOfAvailableFunctionIDs);
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            functionIDArray = (byte[])functionID;
            try
            {
                // Creates an array to fit the acquired number of elements
                List<DirectrecFunctionID> designatedFunctionArray = new List<DirectrecFunctionID>();
                // Enum.GetValues returns a DirectrecFunctionID[] at runtime, so the cast to
                // IList<DirectrecFunctionID> below succeeds. If the type name string stops
                // matching the enum's namespace and name, Type.GetType returns null,
                // Enum.GetValues throws, and the catch turns that into ResultCode.Error.
                Array EnumCollection = Enum.GetValues(Type.GetType("DeviceManagerSDK_Sample.DirectrecFunctionID"));

                // Exclude the "setting key(the enum value)" if the function doesn't have it, in order to synchronize SDK and Device(directrec)
                for (uint i = 0; i < numOfAvailableFunctionIDs; i++)
                {
                    // Device IDs that have no member in DirectrecFunctionID are dropped, so every
                    // returned entry can be cast back and shown. The device's order is kept, and a
                    // duplicate is added again if the device reports it twice. A reported count
                    // larger than the returned array throws here and ends as ResultCode.Error.
                    if (((IList<DirectrecFunctionID>)EnumCollection).Contains((DirectrecFunctionID)functionIDArray[i]))
                    {
                        designatedFunctionArray.Add((DirectrecFunctionID)functionIDArray[i]);
                    }
                }
                // functionArray is assigned only when the whole conversion succeeds. On
                // ResultCode.Error it stays null.
                functionArray = designatedFunctionArray.ToArray();
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function resets the changeable button with factory default. 
        /// </summary>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: Failed to reset button function
        /// </returns>
        public ResultCode ResetButtonCustomize()
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Resets the all changeable buttons with factory default.
                this.directrecInterface.ResetButtonCustomize();
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        #endregion

        #region Volume Control

        /// <summary>
        /// This function gets the setting of Volume Control.
        /// </summary>
        /// <param name="volumeCtrlCheck">true:Enable Volume Control, false:Disable Volume Control</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.VolumeControl Error
        /// </returns>
        public ResultCode GetVolumeControl(out bool volumeCtrlCheck)
        {
            // False is the result on every failure path, so check the return code before trusting
            // the value.
            volumeCtrlCheck = false;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the setting of Volume Control of Directrec.
                if (this.directrecInterface.VolumeControl == 1)
                {
                    volumeCtrlCheck = true;
                }
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the setting of Volume Control.
        /// </summary>
        /// <param name="volumeCtrlCheck">true:Enable Volume Control, false:Disable Volume Control</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.VolumeControl Error
        /// </returns>
        public ResultCode SetVolumeControl(bool volumeCtrlCheck)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the setting of Volume Control of Directrec.
                if (volumeCtrlCheck)
                {
                    // 1 and 0 mirror the getter, which treats only 1 as enabled.
                    this.directrecInterface.VolumeControl = 1;
                }
                else
                {
                    this.directrecInterface.VolumeControl = 0;
                }
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        #endregion

        #region Power Mode

        /// <summary>
        /// This function gets the setting of power automatic shut down interval after recording ends.
        /// </summary>
        /// <param name="power">_PowerMode</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.PowerMode Error
        /// </returns>
        public ResultCode GetPowerMode(out PowerMode power)
        {
            // UnSupport is what callers see whenever the read fails or there is no interface.
            power = PowerMode.UnSupport;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the setting of power automatic shut down interval after recording ends of Directrec.
                power = (PowerMode)this.directrecInterface.PowerMode;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the setting of power automatic shut down interval after recording ends.
        /// </summary>
        /// <param name="power">_PowerMode</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.PowerMode Error
        /// </returns>
        public ResultCode SetPowerMode(PowerMode power)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the setting of power automatic shut down interval after recording ends of Directrec.
                this.directrecInterface.PowerMode = (uint)power;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        #endregion

        #region Track Ball

        /// <summary>
        /// This function gets the setting of Track Ball.
        /// </summary>
        /// <param name="trackBallCheck">true:Enable Track Ball, false:Disable Track Ball</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.TrackBall Error
        /// </returns>
        public ResultCode GetTrackBall(out bool trackBallCheck)
        {
            // False is the result on every failure path, so check the return code before trusting
            // the value.
            trackBallCheck = false;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the setting of Track Ball of Directrec.
                if (this.directrecInterface.TrackBall == 1)
                {
                    trackBallCheck = true;
                }
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the setting of Track Ball.
        /// </summary>
        /// <param name="trackBallCheck">true:Enable Track Ball, false:Disable Track Ball</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.TrackBall Error
        /// </returns>
        public ResultCode SetTrackBall(bool trackBallCheck)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the setting of Track Ball of Directrec.
                if (trackBallCheck)
                {
                    // 1 and 0 mirror the getter, which treats only 1 as enabled.
                    this.directrecInterface.TrackBall = 1;
                }
                else
                {
                    this.directrecInterface.TrackBall = 0;
                }
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function gets the setting of Track Ball Sensitivity.
        /// </summary>
        /// <param name="sensitivity">Track Ball Sensitivity</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.TrackBallSensitivity Error
        /// </returns>
        public ResultCode GetTrackBallSensitivity(out uint sensitivity)
        {
            // This default is returned unchanged when there is no interface or the read fails.
            // GetDirectrecConfigurationInfo then stores it in the combined result.
            sensitivity = 250;

            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Acquires the setting of Track Ball Sensitivity of Directrec.
                sensitivity = this.directrecInterface.TrackBallSensitivity;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// This function sets the setting of Track Ball Sensitivity.
        /// </summary>
        /// <param name="sensitivity">Track Ball Sensitivity</param>
        /// <returns>The function can be
        /// ResultCode.Success: Processing end success
        /// ResultCode.ErrorNoData: DirectrecInterface is NULL
        /// ResultCode.Error: IOLDMDirectrecConfiguration2.TrackBallSensitivity Error
        /// </returns>
        public ResultCode SetTrackBallSensitivity(uint sensitivity)
        {
            // DirectrecInterface is NULL
            if (this.directrecInterface == null)
            {
                return ResultCode.ErrorNoData;
            }

            try
            {
                // Sets the setting of Track Ball Sensitivity of Directrec.
                this.directrecInterface.TrackBallSensitivity = sensitivity;
            }
            catch (Exception)
            {
                return ResultCode.Error;
            }

            return ResultCode.Success;
        }

        #endregion

        /// <summary>
        /// Release Interface
        /// </summary>
        public void Dispose()
        {
            // This can be called more than once; only the first call releases the interface.
            ReleaseProcess();
        }

        #endregion
    }
}

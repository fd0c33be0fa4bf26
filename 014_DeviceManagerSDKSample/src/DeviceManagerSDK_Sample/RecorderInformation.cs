using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using olydvmgr;
using System.Drawing;

namespace DeviceManagerSDK_Sample
{
    #region RecorderCoreInfo
    /// <summary>
    /// Recorder information class
    /// </summary>
    public class RecorderCoreInfo
    {
        /// <summary>Interface Version</summary>
        public UInt32 version;
        /// <summary>Recorder Country</summary>
        public Country recorderCountry;
        /// <summary>Number of maximum file</summary>
        public UInt16 maxFile;
        /// <summary>Number of max voice folder</summary>
        public UInt16 maxVoiceFolder;
        /// <summary>Number of max music folder</summary>
        public UInt16 maxMisicFolder;
        /// <summary>MP3 Function information</summary>
        public Byte musicFuncInc;
        /// <summary>Number of music folder</summary>
        public Byte numOfMusicFolder;
        /// <summary>Vendor name</summary>
        public UInt16 venderID;
        /// <summary>Product Category</summary>
        public UInt16 productIDMain;
        /// <summary>Product Model</summary>
        public UInt16 productIDSub;
        /// <summary>USB Device Class Value</summary>
        public UInt16 usbClassInf;
        /// <summary>Audio file format</summary>
        public UInt32 EncoderFormat;
        /// <summary>voice folder file format</summary>
        public UInt32 voiceFolderFormat;
        /// <summary>music folder file format</summary>
        public UInt32 musicFolderFormat;

        /// <summary>Image data format</summary>
        public UInt16 imageFormat;
        /// <summary>The Additional Information</summary>
        public UInt16 optionInf;

        /// <summary>Endian information</summary>
        public EndianInf endian;
        /// <summary>LCD maximum value of contrast</summary>
        public Byte maxLCDContrast;
        /// <summary>Maximum value of volume</summary>
        public Byte maxVolume;
        /// <summary>External microphone connected capability</summary>
        public Byte externalMic;
       /// <summary>Power save time setting</summary>
        public UInt16 saveTimer;

        /// <summary>Language information</summary>
        public UInt16 language;
        /// <summary>Capability of Podcast playback function</summary>
        public UInt16 podcast;
        /// <summary>Determine style of Media/Rec button</summary>
        public ButtonType buttonType;
        /// <summary>Save Button capabilities</summary>
        public SaveButton saveButton;

        /// <summary>Slider type</summary>
        public UInt16 supportSliderType;
        /// <summary>Power saving capability</summary>
        public UInt16 supportDSS;
        /// <summary>USB-mode support feature</summary>
        public UInt16 supportUSB;
        /// <summary>Link the Media Card Change Event Notification capability</summary>
        public UInt16 supportMediaChange;
        /// <summary>Beep sound support subject</summary>
        public UInt16 beepEvent;

        /// <summary>Support file type in file download</summary>
        public Byte supportDownloadFileType;
        /// <summary>Permission timing parameter</summary>
        public Byte supportPinPermissionTiming;
        /// <summary>Maximum number of permissions</summary>
        public Byte maxPinPermission;

        /// <summary>Model name</summary>
        public string modelName = "";
        /// <summary>Serial No.</summary>
        public string serialNumber = "";
    }
    #endregion

    #region DisplaySupportInfo

    /// <summary>
    /// Display support information
    /// </summary>
    public class DisplaySupportInfo
    {
        /// <summary>Interface Version</summary>
        public UInt32 version;
        /// <summary>Voice mode play screen display mode</summary>
        public UInt16 voicePlay;
        /// <summary>Voice mode record screen display mode</summary>
        public UInt16 voiceRec;
        /// <summary>Music mode play screen display mode</summary>
        public UInt16 musicPlay;
    }
    #endregion

    #region PlaybackSupportInfo
    
    /// <summary>
    /// Playback  information
    /// </summary>
    public class PlaybackSupportInfo
    {
        /// <summary>No skip setting</summary>
        public const UInt16 skipSettingIndex = ODIDevice.ODI_UNSUPPORT_USHORT_VALUE;
        /// <summary>Skip setting unsupported</summary>
        public const UInt16 skipSettingUnSupport = ODIDevice.ODI_UNSUPPORT_BYTE_VALUE;

        /// <summary>Interface Version</summary>
        public UInt32 version;
        /// <summary>Voice mode play mode information</summary>
        public UInt16 voicePlayMode;
        /// <summary>Music mode play mode information</summary>
        public UInt16 musicPlayMode;

        /// <summary>Current playback speed</summary>
        public PlaySpeed nowSpeed;
        /// <summary>Minimum play speed</summary>
        public PlaySpeed minPlaySpeed;
        /// <summary>Maximum play speed</summary>
        public PlaySpeed maxPlaySpeed;

        /// <summary>Backward skip information</summary>
        public UInt16 backSkipSetting;
        /// <summary>Forward skip information</summary>
        public UInt16 forwardSkipSetting;

        /// <summary>Number of quality sound mode</summary>
        public UInt16 equalizerMode;
        /// <summary>Maximum value of quality mode sound effect</summary>
        public Byte maxEqualizer;
        /// <summary>Sound effect WOW Technology</summary>
        public Byte wowTechnology;

        /// <summary>Alarm Schedule Settings</summary>
        public UInt16 alarmScheduleSetting;
        /// <summary>Alarm pattern information</summary>
        public Byte alarmPattern;
        /// <summary>Capability of Alarm sound support</summary>
        public Byte supportAlarmSound;
        /// <summary>Sound quality /surround sound mode capability</summary>
        public Byte euphonyMode;

        /// <summary>Playback option to constrain the algorithm</summary>
        public PlayOptionArbiter[] PlayOptionArbiterList = new PlayOptionArbiter[8];

    }
    #endregion

    #region RecordSupportInfo

    /// <summary>
    /// Recode Support Infomation
    /// </summary>
    public class RecordSupportInfo
    {
        /// <summary>Interface Version</summary>
        public UInt32 version;
        /// <summary>Recognition operation army</summary>
        public UInt32 recMode;
        /// <summary>Recording sensitivity mode</summary>
        public Byte recSensitivityMode;
        /// <summary>Support recording operation</summary>
        public Byte recFunction;
       /// <summary>Timer recording-time setting range</summary>
        public UInt16 recTimerSetting;
    }
    #endregion

    #region RecordVoiceGuidance
    /// <summary>
    /// Record Voice Guidance
    /// </summary>
    public class RecordVoiceGuidance
    {
        /// <summary>Interface Version</summary>
        public UInt32 version;
        /// <summary>Voice guidance language</summary>
        public UInt16 language;
        /// <summary>Number of fixed voice guidance file that is supported by the machine</summary>
        public UInt16 numOfVoiceGuidanceFile;
        /// <summary>Array of voice guidance file name</summary>
        public string[] voiceGuanceFile;
    }
    
    #endregion

    #region RecordIconData
    /// <summary>
    /// Record Icon Data
    /// </summary>
    public class RecordIconData
    {
        /// <summary>Interface Version</summary>
        public UInt32 version;
        /// <summary>Icon data size</summary>
        public UInt16 iconDataSize;
        /// <summary>Icon data</summary>
        public byte[] iconData;
        /// <summary>The maximum number of usable icons</summary>
        public UInt16 iconEntryCount;

        /// <summary>Icon list</summary>
        public Icon[] iconList;
    }

    #endregion

    /// <summary>
    /// Recorder's own information class
    /// </summary>
   public class RecorderInformation : IDisposable
    {
        /// <summary>DM SDK</summary>
        private IOLDMOlympusDeviceInfo olympusInfoInterface;

        /// <summary>OLYMPUS Basic information Interface pointer</summary>
        private IOLDMRecorderCoreInfo5 recorderCoreInfoInterface;
        /// <summary>OLYMPUS Display information Interface pointer</summary>
        private IOLDMDisplaySupportInfo displaySupportInfoInterface;
        /// <summary>OLYMPUS Playback information Interface pointer</summary>
        private IOLDMPlaybackSupportInfo playbackSupportInfoInterface;
        /// <summary>OLYMPUS Record information Interface pointer</summary>
        private IOLDMRecordSupportInfo recordSupportInfoInterface;
        /// <summary>OLYMPUS voice guidance Information Interface</summary>
        private IOLDMRecordVoiceGuidance recordVoiceGuidanceInterface;
        /// <summary>OLYMPUS icon data information Interface</summary>
        private IOLDMRecordIconData recordIconDataInterface;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="olympusInfo">DM SDK</param>
        public RecorderInformation(IOLDMOlympusDeviceInfo olympusInfo)
        {
            this.olympusInfoInterface = olympusInfo;

            //Get interface
            this.GetInterface();
        }

        #region GetInterface

        /// <summary>
        /// Get interface
        /// </summary>
        private void GetInterface()
        {
            // With no device interface, every field stays null and all Get methods report
            // ErrorNoData.
            if (olympusInfoInterface == null) return;

            // ptr is reset to zero by every query, so a value left over from an earlier interface
            // never carries into the next check.
            IntPtr ptr = (IntPtr)0;
            bool supLevel4 = false;
            // Each interface is optional. When the query fails, its field stays null, and the
            // matching Get method returns ErrorNoData instead of throwing.
            supLevel4 = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMRecorderCoreInfo5, out ptr);
            if (supLevel4 && ptr != (IntPtr)0)
            {
                // GetObjectForIUnknown wraps the pointer in a runtime callable wrapper, and
                // Dispose releases that wrapper with ReleaseComObject.
                recorderCoreInfoInterface = (IOLDMRecorderCoreInfo5)Marshal.GetObjectForIUnknown(ptr);
            }

            supLevel4 = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMDisplaySupportInfo, out ptr);
            if (supLevel4 && ptr != (IntPtr)0)
            {
                displaySupportInfoInterface = (IOLDMDisplaySupportInfo)Marshal.GetObjectForIUnknown(ptr);
            }

            supLevel4 = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMPlaybackSupportInfo, out ptr);
            if (supLevel4 && ptr != (IntPtr)0)
            {
                playbackSupportInfoInterface = (IOLDMPlaybackSupportInfo)Marshal.GetObjectForIUnknown(ptr);
            }

            supLevel4 = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMRecordSupportInfo, out ptr);
            if (supLevel4 && ptr != (IntPtr)0)
            {
                recordSupportInfoInterface = (IOLDMRecordSupportInfo)Marshal.GetObjectForIUnknown(ptr);
            }

            supLevel4 = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMRecordVoiceGuidance, out ptr);
            if (supLevel4 && ptr != (IntPtr)0)
            {
                recordVoiceGuidanceInterface = (IOLDMRecordVoiceGuidance)Marshal.GetObjectForIUnknown(ptr);
            }

            supLevel4 = GetInterfaceFromSDK(DeviceManagerID.IID_IOLDMRecordIconData, out ptr);
            if (supLevel4 && ptr != (IntPtr)0)
            {
                recordIconDataInterface = (IOLDMRecordIconData)Marshal.GetObjectForIUnknown(ptr);
            }
        }

        /// <summary>
        /// Get Interface from DM SDK
        /// </summary>
        /// <param name="id">Interface GUID</param>
        /// <param name="ptr"> the given location of a pointer to hold the value of the retrieved interface pointer</param>
        /// <returns>succeeded the method or not</returns>
        private bool GetInterfaceFromSDK(Guid id, out IntPtr ptr)
        {
            ptr = IntPtr.Zero;
            if (olympusInfoInterface == null) return false;

            try
            {
                // Returns true only with a non-zero pointer. Any exception from the query is
                // swallowed and reported as false, with ptr at zero.
                olympusInfoInterface.QueryODIInterface(ref id, out ptr);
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

        #region GetModelName
        /// <summary>
        /// Get model name
        /// </summary>
        /// <param name="modelName">model name</param>
        /// <returns>Error code</returns>
        public ResultCode GetModelName(out string modelName)
        {
            // On every path modelName ends up a non-null string: "" when the interface or its name
            // is missing, otherwise the name with trailing whitespace removed.
            modelName = "";
            //case IOLDMRecorderCoreInfo5 interface is not supported.
            if (recorderCoreInfoInterface == null) return ResultCode.ErrorNoData;

            //Get device basic information by IOLDMRecorderCoreInfo5 interface
            if (recorderCoreInfoInterface.ModelName == null)
                return ResultCode.ErrorNoData;

            modelName = recorderCoreInfoInterface.ModelName;
            if (modelName != null)modelName = modelName.TrimEnd();
            else modelName = "";

            return ResultCode.Success;
        }
        #endregion

        #region GetRecorderCoreInfo

        /// <summary>
        /// Get recorder core information
        /// </summary>
        /// <param name="coreInfo">recorder core information</param>
        /// <returns>Error code</returns>
        public ResultCode GetRecorderCoreInfo(out RecorderCoreInfo coreInfo)
        {
            // coreInfo is null only when the core interface is missing. None of the property reads
            // below is guarded, so a failing call throws to the caller.
            coreInfo = null;
            //case IOLDMRecorderCoreInfo5 interface is not supported.
            if (recorderCoreInfoInterface == null) return ResultCode.ErrorNoData;

            coreInfo = new RecorderCoreInfo();
            
            //Get device basic information by IOLDMRecorderCoreInfo5 interface
            coreInfo.version = recorderCoreInfoInterface.Version;
            // Enum casts do not validate, so a raw value with no matching member is kept as a bare
            // number. The same holds for endian, saveButton and the play speeds.
            coreInfo.recorderCountry = (Country)recorderCoreInfoInterface.Country;
            coreInfo.maxFile = recorderCoreInfoInterface.NumOfMaxFile;
            coreInfo.maxVoiceFolder = recorderCoreInfoInterface.NumOfMaxVoiceFolder;
            coreInfo.maxMisicFolder = recorderCoreInfoInterface.NumOfMaxMusicFolder;
            coreInfo.musicFuncInc = recorderCoreInfoInterface.MusicFuncInf;

            coreInfo.numOfMusicFolder = recorderCoreInfoInterface.NumOfSupportMusicFolderTree;
            
            // ModelName is read twice here, one COM property call each time. A null name becomes
            // ""; otherwise trailing whitespace is trimmed, so "A1  " becomes "A1".
            if (recorderCoreInfoInterface.ModelName != null)
            {
                coreInfo.modelName = recorderCoreInfoInterface.ModelName;
                if (coreInfo.modelName != null)coreInfo.modelName = coreInfo.modelName.TrimEnd();
                else coreInfo.modelName = "";
            }
            else coreInfo.modelName = "";

            // Same handling as the model name: null becomes "", and anything else is trimmed at
            // the end.
            if (recorderCoreInfoInterface.SerialNumber != null)
            {
                coreInfo.serialNumber = recorderCoreInfoInterface.SerialNumber;
                if (coreInfo.serialNumber != null) coreInfo.serialNumber = coreInfo.serialNumber.TrimEnd();
                else coreInfo.serialNumber = "";
            }
            else coreInfo.serialNumber = "";
            
            coreInfo.venderID = recorderCoreInfoInterface.VenderID;
            coreInfo.productIDMain = recorderCoreInfoInterface.ProductIDMain;
            coreInfo.productIDSub = recorderCoreInfoInterface.ProductIDSub;
            
            coreInfo.usbClassInf = recorderCoreInfoInterface.USBClassInf;
            
            coreInfo.EncoderFormat = recorderCoreInfoInterface.EncoderFormatEx;
            coreInfo.voiceFolderFormat = recorderCoreInfoInterface.VoiceFolderFormatEx;
            coreInfo.musicFolderFormat = recorderCoreInfoInterface.MusicFolderFormatEx;

            coreInfo.imageFormat = recorderCoreInfoInterface.ImageFormat;
            coreInfo.optionInf = recorderCoreInfoInterface.OptionInf;

            coreInfo.endian = (EndianInf)recorderCoreInfoInterface.EndianInf;
            coreInfo.maxLCDContrast = recorderCoreInfoInterface.MaxLCDContrast;
            coreInfo.maxVolume = recorderCoreInfoInterface.MaxVolume;
            
            coreInfo.externalMic = recorderCoreInfoInterface.ExternalMicInf;
            coreInfo.saveTimer = recorderCoreInfoInterface.PowerSaveTimerSetting;
            coreInfo.language = recorderCoreInfoInterface.LanguageInf;
            coreInfo.podcast = recorderCoreInfoInterface.PodCastInf;
            // Only a raw value of 1 maps to ButtonType.ButtonType. Every other value, including
            // unexpected ones, becomes SliderType.
            if (recorderCoreInfoInterface.ButtonType == 1)
            {
                coreInfo.buttonType = ButtonType.ButtonType;
            }
            else
            {
                coreInfo.buttonType = ButtonType.SliderType;
            }
            coreInfo.saveButton = (SaveButton)recorderCoreInfoInterface.SaveButton;

            coreInfo.supportSliderType = recorderCoreInfoInterface.SupportSliderType;
            coreInfo.supportDSS = recorderCoreInfoInterface.SupportDSSMode;
            coreInfo.supportUSB = recorderCoreInfoInterface.SupportUSBMode;
            coreInfo.supportMediaChange = recorderCoreInfoInterface.SupportMediaChange;
            coreInfo.beepEvent = recorderCoreInfoInterface.SupportBeepEvent;

            coreInfo.supportDownloadFileType = recorderCoreInfoInterface.SupportDownloadFileType;
            coreInfo.supportPinPermissionTiming = recorderCoreInfoInterface.SupportPINPermissionTiming;
            coreInfo.maxPinPermission = recorderCoreInfoInterface.NumOfMaxPINPermission;
            
            return ResultCode.Success;            
        }
        #endregion

        #region GetDisplaySupportInfo

        /// <summary>
        /// Get display support information
        /// </summary>
        /// <param name="displayInfo">display support information</param>
        /// <returns>Error code</returns>
        public ResultCode  GetDisplaySupportInfo (out DisplaySupportInfo displayInfo)
        {
            // displayInfo is null only when the display interface is missing. The reads below are
            // not guarded, so a failing call throws to the caller.
            displayInfo = null;
            //case IOLDMDisplaySupportInfo interface is not supported.
            if (displaySupportInfoInterface == null) return ResultCode.ErrorNoData;

            displayInfo = new DisplaySupportInfo();
            
            displayInfo.version = displaySupportInfoInterface.Version ;
            displayInfo.voicePlay = displaySupportInfoInterface.VoiceModePlay;
            displayInfo.voiceRec = displaySupportInfoInterface.VoiceModeRec;
            displayInfo.musicPlay = displaySupportInfoInterface.MusicModePlay;

            return ResultCode.Success;
        }

        #endregion

        #region GetPlaybackSupportInfo

        /// <summary>
        /// Get playback support information
        /// </summary>
        /// <param name="playbackInfo">playback support information</param>
        /// <returns>Error code</returns>
        public ResultCode GetPlaybackSupportInfo(out PlaybackSupportInfo playbackInfo)
        {
            // playbackInfo is null only when the playback interface is missing.
            playbackInfo = null;
            //case IOLDMPlaybackSupportInfo interface is not supported.
            if (playbackSupportInfoInterface == null) return ResultCode.ErrorNoData;

            playbackInfo = new PlaybackSupportInfo();
            
            playbackInfo.version = playbackSupportInfoInterface.Version ;
            playbackInfo.voicePlayMode = playbackSupportInfoInterface.VoicePlayMode;
            playbackInfo.musicPlayMode = playbackSupportInfoInterface.MusicPlayMode;

            playbackInfo.nowSpeed = (PlaySpeed)playbackSupportInfoInterface.PlaySpeed;
            playbackInfo.minPlaySpeed = (PlaySpeed)playbackSupportInfoInterface.MinPlaySpeed;
            playbackInfo.maxPlaySpeed = (PlaySpeed)playbackSupportInfoInterface.MaxPlaySpeed;

            playbackInfo.backSkipSetting = playbackSupportInfoInterface.BackSkipSetting;
            playbackInfo.forwardSkipSetting = playbackSupportInfoInterface.ForwardSkipSetting;
            playbackInfo.equalizerMode = playbackSupportInfoInterface.EqualizerMode;
            playbackInfo.maxEqualizer = playbackSupportInfoInterface.MaxEqualizer;
            playbackInfo.wowTechnology = playbackSupportInfoInterface.WowTechnology;

            playbackInfo.alarmScheduleSetting = playbackSupportInfoInterface.AlaramScheduleSetting;
            playbackInfo.alarmPattern = playbackSupportInfoInterface.AlarmPattern;
            playbackInfo.supportAlarmSound = playbackSupportInfoInterface.AlarmSound;
         

            // Exactly as many arbiter entries are queried as PlaybackSupportInfo allocates, eight,
            // so indices 0 to 7 are requested. Resizing that array changes how many indices are
            // asked for. These calls are not guarded, so an exception here reaches the caller.
            for (int i = 0; i < playbackInfo.PlayOptionArbiterList.Length; i++)
            {
                PlayOptionArbiter playOption = (PlayOptionArbiter)playbackSupportInfoInterface.get_PlayOptionArbiterInfo((uint)i);
                playbackInfo.PlayOptionArbiterList[i] = playOption;
            }
            playbackInfo.euphonyMode = playbackSupportInfoInterface.SupportEuphonyMode;

            return ResultCode.Success;
        }
        #endregion

        #region GetRecordSupportInfo

        /// <summary>
        /// Get record support information
        /// </summary>
        /// <param name="recordInfo">record support information</param>
        /// <returns>Error code</returns>
        public ResultCode GetRecordSupportInfo(out RecordSupportInfo recordInfo)
        {
            // recordInfo is null only when the record interface is missing. The reads below are
            // not guarded.
            recordInfo = null;
           //case IOLDMRecordSupportInfo interface is not supported.
            if (recordSupportInfoInterface == null) return ResultCode.ErrorNoData;

            recordInfo = new RecordSupportInfo();
            
            recordInfo.version = recordSupportInfoInterface.Version;
            recordInfo.recMode  = recordSupportInfoInterface.RecMode ;
            recordInfo.recSensitivityMode = recordSupportInfoInterface.RecSensitivityMode;
            recordInfo.recFunction = recordSupportInfoInterface.SupportRecMode;
            recordInfo.recTimerSetting = recordSupportInfoInterface.RecTimerSetting;
            
            return ResultCode.Success;
        }

        #endregion

        #region GetRecordVoiceGuidance

        /// <summary>
        /// Get voice guidance file information
        /// </summary>
        /// <param name="voiceGuid">Voice guidance file information</param>
        /// <returns>Error code</returns>
        public ResultCode GetRecordVoiceGuidance(out RecordVoiceGuidance voiceGuid)
        {
            voiceGuid = null;
            if (recordVoiceGuidanceInterface == null) return ResultCode.ErrorNoData;

            bool t_FuncRetry = false;

            voiceGuid = new RecordVoiceGuidance();
            
            voiceGuid.version = recordVoiceGuidanceInterface.Version;
            voiceGuid.language = recordVoiceGuidanceInterface.VoiceGuidLanguage;
            voiceGuid.numOfVoiceGuidanceFile = recordVoiceGuidanceInterface.NumOfVoiceGuidanceFile;
            
            List<string> guidanceList = new List<string>();
            try
            {
                for (UInt16 i = 0; i < voiceGuid.numOfVoiceGuidanceFile; i++)
                {
                    String fileName = "";
                    // The call takes no index, so names are added in the order successive calls
                    // return them. Only a return code of 1 adds a name, so the array can hold
                    // fewer names than numOfVoiceGuidanceFile.
                    Byte retcode = recordVoiceGuidanceInterface.get_EnumVoiceGuidanceFile(out fileName);
                    if (retcode == 1)
                    {
                        guidanceList.Add(fileName);
                    }

                }
            }
            catch (Exception)
            {
                // An exception ends the loop but keeps the names already read. voiceGuid is still
                // returned, with ErrorGetAnyData instead of Success. With a count of zero the loop
                // never runs, and the result is an empty array with Success.
                t_FuncRetry = true;
            }

            voiceGuid.voiceGuanceFile = guidanceList.ToArray();

            if (t_FuncRetry) return ResultCode.ErrorGetAnyData;
            else return ResultCode.Success;
        }
        #endregion

        #region GetRecordIconData

        /// <summary>
        /// Get icon data
        /// </summary>
        /// <param name="iconData">icon data</param>
        /// <returns>Error Code</returns>
        unsafe public ResultCode GetRecordIconData(out RecordIconData iconData)
        {
            iconData = null;
           if (recordIconDataInterface == null) return ResultCode.ErrorNoData;

            bool t_FuncRetry = false;

            // iconData is created before any read, so on ErrorGetAnyData the caller still gets the
            // version, size and bytes.
            iconData = new RecordIconData();
            
            iconData.version = recordIconDataInterface.Version;
            
            iconData.iconDataSize = recordIconDataInterface.IconDataSize;
            iconData.iconData = new byte[iconData.iconDataSize];
            // The buffer is sized from IconDataSize and allocated before this call, and its first
            // element is passed by reference, so the icon bytes land in the array in place.
            // Reading the size and allocating must stay ahead of this call.
            if (iconData.iconDataSize > 0)
                recordIconDataInterface.GetIconData(out iconData.iconData[0]);

            iconData.iconEntryCount = recordIconDataInterface.NumOfIconEntry;
            
            List<Icon> iconList = new List<Icon>();
            try
            {
                for (int i = 0; i < iconData.iconEntryCount; i++)
                {
                    IntPtr icon = recordIconDataInterface.get_IconHandle ((UInt16)i);
                    if (icon != (System.IntPtr)0)
                    {
                        // Icon.FromHandle does not take ownership of the handle, so disposing
                        // these Icon objects does not destroy the icons behind it. Zero handles
                        // are skipped, so iconList can be shorter than iconEntryCount, and its
                        // positions need not match entry indices.
                        Icon iconResource = Icon.FromHandle(icon);
                        if (iconResource != null)
                            iconList.Add(iconResource);
                    }

                }
            }
            catch (Exception)
            {
                // A failure here stops the loop, but the icons gathered so far are still returned,
                // with ErrorGetAnyData. Version, size and byte data are read outside this try, so
                // failures there reach the caller.
                t_FuncRetry = true;
            }

            iconData.iconList = iconList.ToArray();

            if (t_FuncRetry) return ResultCode.ErrorGetAnyData;
            else return ResultCode.Success;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Release all managed instances and DM interface
        /// </summary>

        public void Dispose()
        {
            //Release Interface
            if (recorderCoreInfoInterface != null)
            {
                // Each wrapper is released once and its field nulled, so a repeated Dispose does
                // nothing, and later Get calls return ErrorNoData. olympusInfoInterface is left
                // alone here; ODIDevice, which supplied it, releases it.
                Marshal.ReleaseComObject(recorderCoreInfoInterface);
                recorderCoreInfoInterface = null;
            }
            if (displaySupportInfoInterface != null)
            {
                Marshal.ReleaseComObject(displaySupportInfoInterface);
                displaySupportInfoInterface = null;
            }
            if (playbackSupportInfoInterface != null)
            {
                Marshal.ReleaseComObject(playbackSupportInfoInterface);
                playbackSupportInfoInterface = null;
            }
            if (recordSupportInfoInterface != null)
            {
                Marshal.ReleaseComObject(recordSupportInfoInterface);
                recordSupportInfoInterface = null;
            }
            if (recordVoiceGuidanceInterface != null)
            {
                Marshal.ReleaseComObject(recordVoiceGuidanceInterface);
                recordVoiceGuidanceInterface = null;
            }
            if (recordIconDataInterface != null)
            {
                Marshal.ReleaseComObject(recordIconDataInterface);
                recordIconDataInterface = null;
            }
        }
        #endregion
   
    }
}

// Stand-in for the interfaces of the dictation recorder's device manager SDK (COM interop
// assembly olydvmgr): only the members the wrapper calls. The IIDs are made up for this stand-in;
// the wrapper takes them from the interface types (DeviceManagerID).
// Indexed COM properties are a property returning a class with an indexer; interfaces are handed
// out as Marshal.GetIUnknownForObject pointers; errors are COMException with the SDK's HRESULT.
using System;
using System.Runtime.InteropServices;

namespace olydvmgr
{
    public enum OLDM_RESULT
    {
        OLDM_S_OK = 0,
        OLDM_E_FAIL = 1
    }

    /// <summary>Indexed property: get and set through this[index].</summary>
    public class IndexedProperty<TIndex, TValue>
    {
        private Func<TIndex, TValue> getter;
        private Action<TIndex, TValue> setter;

        public IndexedProperty(Func<TIndex, TValue> getter, Action<TIndex, TValue> setter)
        {
            this.getter = getter;
            this.setter = setter;
        }

        public TValue this[TIndex index]
        {
            get { return getter(index); }
            set { setter(index, value); }
        }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000001")]
    public interface IOLDMDeviceNotification
    {
        void OnDeviceErrorNotify(uint Param1, uint Param2, uint Param3);
        void OnDeviceNotify(uint Param1, uint Param2, uint Param3);
        void OnDeviceNotifyString(uint Param1, uint Param2, string Param3);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000002")]
    public interface IOLDMButtonNotification
    {
        void OnButtonChange(uint button, uint buttonEvent, uint reserved);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000003")]
    public interface IOLDMFileProgressNotification
    {
        void OnProgressNotify(ulong totalFileSize, ulong totalBytesTransferred);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000004")]
    public interface IOLDeviceManager
    {
        void EnumDevices(ref COLDMEnumDevice enumDevice);
        void GetDevice(uint deviceHandle, ref COLDMDevice device);
        void Advise(IOLDMDeviceNotification notification, ref uint cookie);
        void Unadvise(uint cookie);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000005")]
    public interface IOLDMDevice
    {
        uint DeviceHandle { get; }
        string Product { get; }
        string Manufacture { get; }
        string SerialNumber { get; }
        uint VenderID { get; }
        uint ProductID { get; }
        uint Version { get; }
        uint Status { get; }
        uint SupportMode { get; }
        uint DeviceType { get; }
        uint Mode { get; set; }
        void QueryFunctionInterface(ref Guid iid, out IntPtr ptr);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000006")]
    public interface IOLDMStorageOperation7
    {
        uint NumOfMaxVolume { get; }
        IndexedProperty<uint, string> LogicalVolume { get; }
        uint SupportFormat { get; }
        uint CardStatus { get; }

        void FdInitialize();
        void FdUninitialize();
        uint FdSelectDssFile(string path);
        void FdCloseHandle(uint handle);

        uint FdDssGetEncryptStatus(uint handle);
        uint FdDssGetVerbalCommentStatus(uint handle);
        uint FdDssGetLicenseID(uint handle);
        uint FdDssGetCompressionMode(uint handle);
        uint FdDssGetJobNumber(uint handle);
        uint FdDssGetStatusWord(uint handle);
        uint FdDssGetRecTimeLength(uint handle);
        uint FdDssGetPriorityLevel(uint handle);
        uint FdDssGetObjectWord(uint handle);
        uint FdDssGetProcessWord(uint handle);
        uint FdDssGetAttributeFlag(uint handle);
        uint FdDssGetIndexMarkCapacity(uint handle);
        uint FdDssGetQuality(uint handle);
        uint FdDssGetOptionItemCapacity(uint handle);
        uint FdDssGetPriorityStatus(uint handle);
        uint FdDssGetPlaybackPosition(uint handle);
        uint FdDssGetVerbalCommentCapacity(uint handle);
        string FdDssGetAuthorID(uint handle);
        string FdDssGetTypistID(uint handle);
        string FdDssGetWorkTypeID(uint handle);
        string FdDssGetNotes(uint handle);
        string FdDssGetSerialNumber(uint handle);
        DateTime FdDssGetRecStartDateTime(uint handle);
        DateTime FdDssGetRecEndDateTime(uint handle);
        void FdDssSetPassword(uint handle, string password);
        void FdDssGetIndexMarks(uint handle, out object indexMarks, out uint count, uint capacity);
        void FdDssGetOptionItems(uint handle, out object names, out object ids, out uint count, uint capacity);
        void FdDssGetVerbalComments(uint handle, out object startTimes, out object endTimes, out uint count, uint capacity);

        void FdSaveAsWavFile(uint handle, string fileName, uint audioFormat, uint failIfExists, IOLDMFileProgressNotification progress);
        void FdSaveAsWavFileAndSeparateVerbalComment(uint handle, string fileName, string commentFileName, uint audioFormat, uint failIfExists, IOLDMFileProgressNotification progress);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000007")]
    public interface IOLDMDVRConfiguration
    {
        void QueryOlympusDeviceInfo(out IOLDMOlympusDeviceInfo info);
        string UserID { get; set; }
        IndexedProperty<byte, string> FolderName { get; }
        uint JobNumber { get; set; }
        DateTime DateAndTime { set; }
        string SerialID { get; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000008")]
    public interface IOLDMOlympusDeviceInfo
    {
        void QueryODIInterface(ref Guid iid, out IntPtr ptr);
        void Reset();
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000009")]
    public interface IOLDMRecorderCoreInfo
    {
        ushort ProductIDSub { get; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-00000000000A")]
    public interface IOLDMRecorderCoreInfo5
    {
        uint Version { get; }
        uint Country { get; }
        uint EncoderFormatEx { get; }
        uint VoiceFolderFormatEx { get; }
        uint MusicFolderFormatEx { get; }
        uint EndianInf { get; }
        uint ButtonType { get; }
        uint SaveButton { get; }
        ushort NumOfMaxFile { get; }
        ushort NumOfMaxVoiceFolder { get; }
        ushort NumOfMaxMusicFolder { get; }
        ushort VenderID { get; }
        ushort ProductIDMain { get; }
        ushort ProductIDSub { get; }
        ushort USBClassInf { get; }
        ushort ImageFormat { get; }
        ushort OptionInf { get; }
        ushort PowerSaveTimerSetting { get; }
        ushort LanguageInf { get; }
        ushort PodCastInf { get; }
        ushort SupportSliderType { get; }
        ushort SupportDSSMode { get; }
        ushort SupportUSBMode { get; }
        ushort SupportMediaChange { get; }
        ushort SupportBeepEvent { get; }
        byte MusicFuncInf { get; }
        byte NumOfSupportMusicFolderTree { get; }
        byte MaxLCDContrast { get; }
        byte MaxVolume { get; }
        byte ExternalMicInf { get; }
        byte SupportDownloadFileType { get; }
        byte SupportPINPermissionTiming { get; }
        byte NumOfMaxPINPermission { get; }
        string ModelName { get; }
        string SerialNumber { get; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-00000000000B")]
    public interface IOLDMDisplaySupportInfo
    {
        uint Version { get; }
        ushort VoiceModePlay { get; }
        ushort VoiceModeRec { get; }
        ushort MusicModePlay { get; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-00000000000C")]
    public interface IOLDMPlaybackSupportInfo
    {
        uint Version { get; }
        ushort VoicePlayMode { get; }
        ushort MusicPlayMode { get; }
        ushort BackSkipSetting { get; }
        ushort ForwardSkipSetting { get; }
        ushort EqualizerMode { get; }
        ushort AlaramScheduleSetting { get; }
        int PlaySpeed { get; }
        int MinPlaySpeed { get; }
        int MaxPlaySpeed { get; }
        byte MaxEqualizer { get; }
        byte WowTechnology { get; }
        byte AlarmPattern { get; }
        byte AlarmSound { get; }
        byte SupportEuphonyMode { get; }
        uint get_PlayOptionArbiterInfo(uint index);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-00000000000D")]
    public interface IOLDMRecordSupportInfo
    {
        uint Version { get; }
        uint RecMode { get; }
        byte RecSensitivityMode { get; }
        byte SupportRecMode { get; }
        ushort RecTimerSetting { get; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-00000000000E")]
    public interface IOLDMRecordVoiceGuidance
    {
        uint Version { get; }
        ushort VoiceGuidLanguage { get; }
        ushort NumOfVoiceGuidanceFile { get; }
        byte get_EnumVoiceGuidanceFile(out string fileName);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-00000000000F")]
    public interface IOLDMRecordIconData
    {
        uint Version { get; }
        ushort IconDataSize { get; }
        void GetIconData(out byte firstByte);
        ushort NumOfIconEntry { get; }
        IntPtr get_IconHandle(ushort index);
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000010")]
    public interface IOLDMHIDOperation2
    {
        void Advise(IOLDMButtonNotification notification, out uint cookie, uint options);
        void Unadvise(uint cookie);
        uint ButtonType { get; }
        uint FootPedalEventMode { get; set; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000011")]
    public interface IOLDMDirectrecConfiguration2
    {
        string UserID { get; set; }
        uint BeepSound { get; set; }
        uint ButtonClickSuppression { get; set; }
        uint VolumeControl { get; set; }
        uint PowerMode { get; set; }
        uint TrackBall { get; set; }
        uint TrackBallSensitivity { get; set; }
        byte get_CustomButtonID(byte button);
        void set_CustomButtonID(byte button, byte function);
        void GetCustomizableButtons(out object buttons, uint capacity, out uint count);
        void GetSupportFunctions(out object functions, uint capacity, out uint count);
        void ResetButtonCustomize();
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000012")]
    public interface IOLDMAudioControl2
    {
        uint MicSense { get; set; }
        uint LEDCtrlMode { get; set; }
        uint LEDSwitch { get; set; }
        void set_DrRecLED(uint color, uint status);
        uint DrInsertLED { set; }
    }

    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000013")]
    public interface IOLDMGeneralMenuInfo
    {
    }

    /// <summary>The recorder's basic general settings: the active media and the voice folders.</summary>
    [Guid("6E1B7C10-4F2A-4C11-9D01-000000000014")]
    public interface IOLDMBasicGeneralSetting
    {
        uint Version { get; }
        uint ActiveMedia { get; set; }
        ushort NumOfFolder { get; }
    }

    /// <summary>Type name only (aliased as olyparam by the wrapper).</summary>
    public class COLDMOlympusDeviceParam
    {
    }

    /// <summary>Type name only (aliased as olyinfo by the wrapper).</summary>
    public class COLDMOlympusDeviceInfo
    {
    }
}

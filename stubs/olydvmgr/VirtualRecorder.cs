// Stand-in for the recorder behind the device manager SDK (olydvmgr): one virtual storage
// recorder whose single volume is a folder named by the setting OLYDVMGR_VOLUME (environment
// variable, or appSettings key "olydvmgr.Volume"; the current folder when neither is set). The
// volume holds the voice folders, each with .dss/.ds2 recordings. Author ID, folder names and job
// number are kept in memory for the life of the process.
//
// No DSS/DS2 codec can be had here. FdSaveAsWavFile therefore does not decode: it writes a valid
// WAV (PCM, 8 bit, mono) whose samples are the bytes of the recording after its header, at the
// sample rate given as the audio format (8000 Hz when 0), and reports progress to the given sink.
//
// Header read (the first 1024 bytes): byte 1..3 "dss" or "ds2"; author ID at 12 (16 chars); job
// number at 28 (8 digits); recording start at 38 and end at 50 ("yyMMddHHmmss"); length at 62
// ("HHmmss", returned in milliseconds). Fields the header does not hold read as 0 or "".
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace olydvmgr
{
    /// <summary>The SDK's HRESULTs, as the wrapper's FileDownloadSDKResult maps them.</summary>
    internal static class FdError
    {
        public const uint FAIL = 0x80004005;
        public const uint INVALIDARG = 0x80070057;
        public const uint NO_DEVICE = 0x80040301;
        public const uint NOT_INITIALIZED = 0x80040302;
        public const uint FILE_NOT_FOUND = 0x80040305;
        public const uint FILE_OPEN_ERROR = 0x80040306;
        public const uint FILE_INVALID_FORMAT = 0x80040307;
        public const uint FILE_INVALID_HANDLE = 0x80040308;
        public const uint FILE_ALREADY_EXISTS = 0x80040309;
        public const uint FILE_WRITE_ERROR = 0x8004030B;
        public const uint DSS_NO_HEADER = 0x8004030C;
        public const uint PATH_ACCESS = 0x8004030F;

        public static COMException Error(uint code, string message)
        {
            return new COMException(message, unchecked((int)code));
        }
    }

    public class VirtualRecorder : IOLDMStorageOperation7, IOLDMDVRConfiguration, IOLDMOlympusDeviceInfo, IOLDMBasicGeneralSetting
    {
        private const int HeaderSize = 1024;
        private const int ChunkSize = 4096;

        private string userID = "";
        private uint jobNumber = 0;
        private uint activeMedia = 0;
        private Dictionary<byte, string> folderNames = new Dictionary<byte, string>();
        private bool fdInitialized = false;
        private uint lastHandle = 0;
        private Dictionary<uint, byte[]> selectedFiles = new Dictionary<uint, byte[]>();

        /// <summary>Hands out obj as an interface pointer when it implements one of the offered interfaces with this IID.</summary>
        internal static IntPtr Query(object obj, Guid iid, params Type[] offered)
        {
            foreach (Type t in offered)
            {
                if (t.GUID == iid && t.IsInstanceOfType(obj))
                {
                    return Marshal.GetIUnknownForObject(obj);
                }
            }
            return IntPtr.Zero;
        }

        public static string VolumePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("OLYDVMGR_VOLUME");
                if (String.IsNullOrEmpty(path))
                {
                    path = ConfigurationManager.AppSettings["olydvmgr.Volume"];
                }
                if (String.IsNullOrEmpty(path))
                {
                    path = Environment.CurrentDirectory;
                }
                return path;
            }
        }

        private static string[] VoiceFolders()
        {
            if (!Directory.Exists(VolumePath))
            {
                return new string[0];
            }
            string[] folders = Directory.GetDirectories(VolumePath);
            Array.Sort(folders, StringComparer.Ordinal);
            return folders;
        }

        #region IOLDMStorageOperation7: volumes

        public uint NumOfMaxVolume { get { return 1; } }

        public IndexedProperty<uint, string> LogicalVolume
        {
            get
            {
                return new IndexedProperty<uint, string>(
                    delegate(uint i)
                    {
                        if (i >= NumOfMaxVolume)
                        {
                            throw FdError.Error(FdError.INVALIDARG, "No such volume.");
                        }
                        return VolumePath;
                    },
                    delegate(uint i, string v) { throw FdError.Error(FdError.FAIL, "The volume name is read only."); });
            }
        }

        public uint SupportFormat { get { return 0; } }
        public uint CardStatus { get { return 0; } }

        #endregion

        #region IOLDMStorageOperation7: file download

        public void FdInitialize()
        {
            fdInitialized = true;
        }

        public void FdUninitialize()
        {
            fdInitialized = false;
            selectedFiles.Clear();
        }

        public uint FdSelectDssFile(string path)
        {
            if (!fdInitialized)
            {
                throw FdError.Error(FdError.NOT_INITIALIZED, "FdInitialize was not called.");
            }
            if (String.IsNullOrEmpty(path))
            {
                throw FdError.Error(FdError.INVALIDARG, "No path.");
            }
            if (!File.Exists(path))
            {
                throw FdError.Error(FdError.FILE_NOT_FOUND, "File not found: " + path);
            }
            byte[] data;
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                throw FdError.Error(FdError.FILE_OPEN_ERROR, ex.Message);
            }
            string tag = data.Length >= 4 ? Encoding.ASCII.GetString(data, 1, 3) : "";
            if (tag != "dss" && tag != "ds2")
            {
                throw FdError.Error(FdError.FILE_INVALID_FORMAT, "Not a DSS/DS2 file: " + path);
            }
            if (data.Length < HeaderSize)
            {
                throw FdError.Error(FdError.DSS_NO_HEADER, "The DSS header is incomplete: " + path);
            }
            selectedFiles[++lastHandle] = data;
            return lastHandle;
        }

        public void FdCloseHandle(uint handle)
        {
            selectedFiles.Remove(handle);
        }

        private byte[] Selected(uint handle)
        {
            byte[] data;
            if (!fdInitialized)
            {
                throw FdError.Error(FdError.NOT_INITIALIZED, "FdInitialize was not called.");
            }
            if (!selectedFiles.TryGetValue(handle, out data))
            {
                throw FdError.Error(FdError.FILE_INVALID_HANDLE, "Invalid file handle.");
            }
            return data;
        }

        private string HeaderText(uint handle, int offset, int length)
        {
            return Encoding.ASCII.GetString(Selected(handle), offset, length).TrimEnd(' ', '\0');
        }

        private DateTime HeaderDate(uint handle, int offset)
        {
            DateTime time;
            if (DateTime.TryParseExact(HeaderText(handle, offset, 12), "yyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
            return DateTime.MinValue;
        }

        public string FdDssGetAuthorID(uint handle) { return HeaderText(handle, 12, 16); }

        public uint FdDssGetJobNumber(uint handle)
        {
            uint number;
            return UInt32.TryParse(HeaderText(handle, 28, 8), out number) ? number : 0;
        }

        public DateTime FdDssGetRecStartDateTime(uint handle) { return HeaderDate(handle, 38); }
        public DateTime FdDssGetRecEndDateTime(uint handle) { return HeaderDate(handle, 50); }

        public uint FdDssGetRecTimeLength(uint handle)
        {
            TimeSpan length;
            if (TimeSpan.TryParseExact(HeaderText(handle, 62, 6), "hhmmss", CultureInfo.InvariantCulture, out length))
            {
                return (uint)length.TotalMilliseconds;
            }
            return 0;
        }

        /// <summary>
        /// In this stub these fields always read as 0 or empty, whatever the recording holds; the
        /// SDK reads them from the file. The handle is still checked.
        /// </summary>
        public uint FdDssGetEncryptStatus(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetVerbalCommentStatus(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetLicenseID(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetCompressionMode(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetStatusWord(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetPriorityLevel(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetObjectWord(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetProcessWord(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetAttributeFlag(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetIndexMarkCapacity(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetQuality(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetOptionItemCapacity(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetPriorityStatus(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetPlaybackPosition(uint handle) { Selected(handle); return 0; }
        public uint FdDssGetVerbalCommentCapacity(uint handle) { Selected(handle); return 0; }
        public string FdDssGetTypistID(uint handle) { Selected(handle); return ""; }
        public string FdDssGetWorkTypeID(uint handle) { Selected(handle); return ""; }
        public string FdDssGetNotes(uint handle) { Selected(handle); return ""; }
        public string FdDssGetSerialNumber(uint handle) { Selected(handle); return ""; }
        public void FdDssSetPassword(uint handle, string password) { Selected(handle); }

        public void FdDssGetIndexMarks(uint handle, out object indexMarks, out uint count, uint capacity)
        {
            Selected(handle);
            indexMarks = new uint[0];
            count = 0;
        }

        public void FdDssGetOptionItems(uint handle, out object names, out object ids, out uint count, uint capacity)
        {
            Selected(handle);
            names = new string[0];
            ids = new string[0];
            count = 0;
        }

        public void FdDssGetVerbalComments(uint handle, out object startTimes, out object endTimes, out uint count, uint capacity)
        {
            Selected(handle);
            startTimes = new uint[0];
            endTimes = new uint[0];
            count = 0;
        }

        public void FdSaveAsWavFile(uint handle, string fileName, uint audioFormat, uint failIfExists, IOLDMFileProgressNotification progress)
        {
            byte[] data = Selected(handle);
            if (String.IsNullOrEmpty(fileName))
            {
                throw FdError.Error(FdError.INVALIDARG, "No output file name.");
            }
            if (failIfExists != 0 && File.Exists(fileName))
            {
                throw FdError.Error(FdError.FILE_ALREADY_EXISTS, "File already exists: " + fileName);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(folder))
            {
                throw FdError.Error(FdError.PATH_ACCESS, "No such folder: " + folder);
            }

            uint sampleRate = audioFormat == 0 ? 8000 : audioFormat;
            int total = data.Length - HeaderSize;
            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
                {
                    writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                    writer.Write(36 + total);
                    writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                    writer.Write(16);
                    writer.Write((short)1);             // PCM
                    writer.Write((short)1);             // mono
                    writer.Write(sampleRate);
                    writer.Write(sampleRate);           // bytes per second at 8 bits
                    writer.Write((short)1);             // block align
                    writer.Write((short)8);             // bits per sample
                    writer.Write(Encoding.ASCII.GetBytes("data"));
                    writer.Write(total);
                    for (int done = 0; done < total; )
                    {
                        int n = Math.Min(ChunkSize, total - done);
                        writer.Write(data, HeaderSize + done, n);
                        done += n;
                        if (progress != null)
                        {
                            progress.OnProgressNotify((ulong)total, (ulong)done);
                        }
                    }
                }
            }
            catch (COMException)
            {
                // Cancelled (or failed) in the progress sink: no partial file is left.
                File.Delete(fileName);
                throw;
            }
            catch (IOException ex)
            {
                throw FdError.Error(FdError.FILE_WRITE_ERROR, ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw FdError.Error(FdError.PATH_ACCESS, ex.Message);
            }
        }

        public void FdSaveAsWavFileAndSeparateVerbalComment(uint handle, string fileName, string commentFileName, uint audioFormat, uint failIfExists, IOLDMFileProgressNotification progress)
        {
            // The stand-in's recordings hold no verbal comments, so there is nothing to separate.
            FdSaveAsWavFile(handle, fileName, audioFormat, failIfExists, progress);
        }

        #endregion

        #region IOLDMDVRConfiguration

        public void QueryOlympusDeviceInfo(out IOLDMOlympusDeviceInfo info)
        {
            info = this;
        }

        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        /// <summary>Folder n (1-7) is named after the n-th voice folder of the volume until it is renamed.</summary>
        public IndexedProperty<byte, string> FolderName
        {
            get
            {
                return new IndexedProperty<byte, string>(
                    delegate(byte no)
                    {
                        string name;
                        if (folderNames.TryGetValue(no, out name))
                        {
                            return name;
                        }
                        string[] folders = VoiceFolders();
                        if (no < 1 || no > folders.Length)
                        {
                            throw FdError.Error(FdError.INVALIDARG, "No such folder.");
                        }
                        return Path.GetFileName(folders[no - 1]);
                    },
                    delegate(byte no, string name)
                    {
                        if (no < 1 || no > 7)
                        {
                            throw FdError.Error(FdError.INVALIDARG, "No such folder.");
                        }
                        folderNames[no] = name;
                    });
            }
        }

        public uint JobNumber
        {
            get { return jobNumber; }
            set { jobNumber = value; }
        }

        public DateTime DateAndTime
        {
            // Setting the clock does nothing in this stub; the SDK sets the recorder's date and
            // time.
            set { }
        }

        /// <summary>
        /// A fixed serial in this stub, where the SDK reports the connected recorder's own.
        /// </summary>
        public string SerialID { get { return "VIRTUAL-0001"; } }

        #endregion

        #region IOLDMOlympusDeviceInfo

        public void QueryODIInterface(ref Guid iid, out IntPtr ptr)
        {
            ptr = Query(this, iid, typeof(IOLDMBasicGeneralSetting));
        }

        /// <summary>Back to the settings of a new recorder.</summary>
        public void Reset()
        {
            userID = "";
            jobNumber = 0;
            activeMedia = 0;
            folderNames.Clear();
        }

        #endregion

        #region IOLDMBasicGeneralSetting

        uint IOLDMBasicGeneralSetting.Version { get { return 1; } }

        public uint ActiveMedia
        {
            get { return activeMedia; }
            set
            {
                if (value >= NumOfMaxVolume)
                {
                    throw FdError.Error(FdError.INVALIDARG, "No such media.");
                }
                activeMedia = value;
            }
        }

        public ushort NumOfFolder
        {
            get { return (ushort)Math.Min(VoiceFolders().Length, 7); }
        }

        #endregion
    }
}

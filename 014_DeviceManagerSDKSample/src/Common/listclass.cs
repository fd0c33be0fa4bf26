/*
 * Holds a device's contents as plain data: a DeviceInformation wraps a Device and a hashtable of
 * folders, a FolderInformation carries a folder name and a hashtable of files, and a
 * FileInformation pairs a file's status with its DSS header values. None of these classes fill
 * themselves; other code creates them and sets each property in turn. Both hashtables stay null
 * until assigned, so readers must check them before enumerating.
 */
using System;
using System.Collections;
using DeviceManagerSDK_Sample;

namespace Common
{
	/// デバイスに関する情報
	public class DeviceInformation
	{
		/// <summary>
		/// Fixed by the constructor; there is no setter, so a DeviceInformation always describes
		/// the device it was built with.
		/// </summary>
		private DeviceManagerSDK_Sample.Device	targetDevice;
		/// <summary>
		/// Null until FolderInformationHash is set; the constructor does not create it.
		/// </summary>
		private Hashtable					folderInformationHash;

		public DeviceInformation(DeviceManagerSDK_Sample.Device device)
		{
			targetDevice = device;
		}

		public DeviceManagerSDK_Sample.Device TargetDevice
		{
			get{return targetDevice;}
		}

		public Hashtable FolderInformationHash
		{
			get{return folderInformationHash;}
			set{folderInformationHash = value;}
		}
	}

	/// フォルダに関する情報
	public class FolderInformation
	{
		private string			folderName;
		/// <summary>
		/// Null until FileHash is assigned; this class puts no rule on the keys or values stored in
		/// it.
		/// </summary>
		private Hashtable		fileHash;

		public FolderInformation(string strFolderName)
		{
			folderName = strFolderName;
		}

		public string FolderName
		{
			get{return folderName;}
		}

		public Hashtable FileHash
		{
			get{return fileHash;}
			set{fileHash = value;}
		}
	}

	/// ファイルに関する情報
	public class FileInformation
	{
		/// <summary>
		/// Both parts start null; the parameterless constructor leaves them for the caller to set.
		/// </summary>
		private FileStatusInformation	fileStatus;
		private DSSheaderInformation	dssHeader;

		public FileStatusInformation	FileStatus
		{
			get{return fileStatus;}
			set{fileStatus = value;}
		}

		public DSSheaderInformation		DSSheader
		{
			get{return dssHeader;}
			set{dssHeader = value;}
		}

		public FileInformation()
		{
		}
	}

	/// ファイルに関する情報
	public class FileStatusInformation
	{
		private string		filename;
		private DateTime	creationTime;
		private DateTime	lastWriteTime;
		private DateTime	lastAccessTime;
		private ulong		fileSize;
		private ulong		fileSizeOnDisk;
		private uint		fileAttributes;
		/// <summary>
		/// Start false and can be set directly through ReadOnly and Hidden or turned on through
		/// FileAttributes.
		/// </summary>
		private bool		readOnly=false;
		private bool		hidden=false;

		public FileStatusInformation(string strFileName)
		{
			filename = strFileName;
		}

		public string FileName
		{
			get{return filename;}
		}

		public DateTime CreationTime
		{
			get{return creationTime;}
			set{creationTime = value;}
		}

		public DateTime LastWriteTime
		{
			get{return lastWriteTime;}
			set{lastWriteTime = value;}
		}

		public DateTime LastAccessTime
		{
			get{return lastAccessTime;}
			set{lastAccessTime = value;}
		}

		public ulong FileSize
		{
			get{return fileSize;}
			set{fileSize = value;}
		}

		public ulong FileSizeOnDisk
		{
			get{return fileSizeOnDisk;}
			set{fileSizeOnDisk = value;}
		}

		/// <summary>
		/// Stores the raw attribute bits and derives the two flags from them: bit 0x1 turns
		/// ReadOnly on and bit 0x2 turns Hidden on, so a value of 0x3 sets both. The setter only
		/// ever turns flags on; a later value without a bit leaves that flag as it was, and the
		/// flag setters below can change either one on their own.
		/// </summary>
		public uint FileAttributes
		{
			get{return fileAttributes;}
			set{
				fileAttributes = value;
				if ((value & (uint)0x1) != 0)	// Read Only
					readOnly = true;
				if ((value & (uint)0x2) != 0)	// Hidden
					hidden = true;
			}
		}

		public bool ReadOnly
		{
			get{return readOnly;}
			set{readOnly = value;}
		}

		public bool Hidden
		{
			get{return hidden;}
			set{hidden = value;}
		}
	}

	/// DSSヘッダー情報
	public class DSSheaderInformation
	{
		/// <summary>
		/// Values are copied in by the caller; the license ID and status word use types nested in
		/// StorageDevice, the rest are plain numbers, strings and times.
		/// </summary>
		private DeviceManagerSDK_Sample.StorageDevice.LicenseID	licenseId;
		private string										authorID;
		private uint										jobNumber;
		private uint										objectWord;
		private uint										processWord;
		private DeviceManagerSDK_Sample.StorageDevice.StatusWord	statusWord;
		private DateTime									recStartDateTime;
		private DateTime									recEndDateTime;
		private uint										length;
		private uint										priorityLebel;
		private string										typistId;

		public DeviceManagerSDK_Sample.StorageDevice.LicenseID LicenseID
		{
			get{return licenseId;}
			set{licenseId = value;}
		}

		public string AuthorID
		{
			get{return authorID;}
			set{authorID = value;}
		}

		public uint JobNumber
		{
			get{return jobNumber;}
			set{jobNumber = value;}
		}

		public uint ObjectWord
		{
			get{return objectWord;}
			set{objectWord = value;}
		}

		public uint ProcessWord
		{
			get{return processWord;}
			set{processWord = value;}
		}

		public DeviceManagerSDK_Sample.StorageDevice.StatusWord StatusWord
		{
			get{return statusWord;}
			set{statusWord = value;}
		}

		public DateTime RecStartDateTime
		{
			get{return recStartDateTime;}
			set{recStartDateTime = value;}
		}

		public DateTime RecEndDateTime
		{
			get{return recEndDateTime;}
			set{recEndDateTime = value;}
		}

		public uint Length
		{
			get{return length;}
			set{length = value;}
		}

		public uint PriorityLevel
		{
			get{return priorityLebel;}
			set{priorityLebel = value;}
		}

		public string TypistID
		{
			get{return typistId;}
			set{typistId = value;}
		}
	}
}

/*
 * Keeps a per-device cache of the folders and .dss/.ds2 files on a recorder's storage and turns a
 * file's header into display text. GetDevicePath resolves the device's drive root, choosing the
 * active medium by the device's general setting. GetFolderList fills a folder table for each
 * device entry, GetFileList fills a file table for each folder, and GetFileInfo fills each file's
 * header on its first visit. GetFolderList must run for a device before GetFileList, GetFileInfo
 * or RefreshFolderData, because those index the folder table that it creates. RefreshFolderData
 * clears file tables so the next listing rescans. SaveAsWavFileOperate runs a conversion and shows
 * a progress dialog through a callback that can cancel it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DeviceManagerSDK_Sample;

#endregion

namespace FileOperation {
	#region Inner Class

	class FileOperation {
		
		/// <summary>
		/// One entry per device, found by comparing TargetDevice with == in GetDeviceInfomation and
		/// DeleteDeviceInfomation.
		/// </summary>
		private List<Common.DeviceInformation> deviceInfomationList;
		/// <summary>
		/// Non-null only while a conversion is reporting progress: it is created on the first
		/// progress callback and cleared on end or cancel.
		/// </summary>
		private ProgressDialog progressDialog;
		private Control invokeControl; 
		/// <summary>
		/// Holds the status of the file most recently inspected by GetFileInfo and is overwritten
		/// on each call; after a failed file selection it is reset to NotEncrypted.
		/// </summary>
		private FileDownloadSDK_Sample.EncryptionStatus encryptStatus;
		public FileDownloadSDK_Sample.EncryptionStatus EncryptStatus {
			get{
				return encryptStatus;
			}
		}
		/// <summary>
		/// Same lifetime as encryptStatus; it is reset to NotIncluded when selecting the file
		/// fails.
		/// </summary>
		private FileDownloadSDK_Sample.VerbalCommentStatus verbalStatus;
		public FileDownloadSDK_Sample.VerbalCommentStatus VerbalStatus {
			get{
				return verbalStatus;
			}
		}

		#region Initialize

		public FileOperation() {
			this.deviceInfomationList = new List<Common.DeviceInformation>();
			this.invokeControl = new Control();
		}

		#endregion

		#region Folder

		public List<string> GetFolderList( Device targetDevice ) {
			Common.DeviceInformation deviceInfomation = this.GetDeviceInfomation( targetDevice );
			// The folder table is built once per device entry and then reused; RefreshFolderData
			// never clears it, so new folders appear only after the entry is deleted.
			if ( deviceInfomation.FolderInformationHash == null ) {
				List<string> stockFolderList = this.CreateFolderList( deviceInfomation.TargetDevice );
				// Nothing is cached on failure, so the next call tries again.
				if ( stockFolderList == null ) {
					return new List<string>();
				}

				deviceInfomation.FolderInformationHash = new Hashtable();
				foreach ( string folderName in stockFolderList ) {
					Common.FolderInformation folderInfomation = new Common.FolderInformation( folderName );
					deviceInfomation.FolderInformationHash.Add( folderName, folderInfomation );
				}

				// GetDeviceInfomation already adds new entries, so this check only keeps the entry
				// from being added twice.
				if ( !this.deviceInfomationList.Contains( deviceInfomation ) ) {
					this.deviceInfomationList.Add( deviceInfomation );
				}
			}

			List<string> ret = new List<string>();
			foreach ( string strKey in deviceInfomation.FolderInformationHash.Keys ) {
				ret.Add( strKey );
			}
			// Hashtable key order is unspecified, so the names are sorted with the default
			// culture-sensitive string comparison to give a stable display order.
			ret.Sort();

			return ret;
		}

		/// <summary>
		/// Lists the folder names directly under the first active-media path, with names only, so
		/// "E:\FOLDER_A" gives "FOLDER_A". Only IOException is turned into null; other exceptions,
		/// such as a denied access, reach the caller.
		/// </summary>
		private List<string> CreateFolderList( Device targetDevice ) {
			List<string> devicePathList = null;
			if ( !this.GetDevicePath( targetDevice, out devicePathList, true ) ) {
				return null;
			}
			if ( devicePathList == null || devicePathList.Count < 1 ) {
				return null;
			}

			try {
				string[] folderpath = devicePathList.ToArray();

				string[] foldernameList = Directory.GetDirectories( folderpath[ 0 ] );
				List<string> folderList = new List<string>();

				foreach ( string foldername in foldernameList ) {
					string currentFolderName = Path.GetFileName( foldername );
					folderList.Add( currentFolderName );
				}

				return folderList;
			} catch ( System.IO.IOException ) {
				return null;
			}
		}

		#endregion

		#region Device File

		public List<string> GetFileList( Device targetDevice, string folderName ) {
			Common.DeviceInformation deviceInfomation = this.GetDeviceInfomation( targetDevice );
			if ( deviceInfomation == null ) {
				return new List<string>();
			}

			// The Hashtable indexer returns null for an unknown key, which is turned into an empty
			// list below.
			Common.FolderInformation folderInfomation = deviceInfomation.FolderInformationHash[ folderName ] as Common.FolderInformation;
			if ( folderInfomation == null ) {
				return new List<string>();
			}

			List<string> ret = new List<string>();
			// File names are stored as keys with null values; a null value means the header has
			// not been read yet, and GetFileInfo fills it in later.
			if ( folderInfomation.FileHash == null ) {
				folderInfomation.FileHash = new Hashtable();
				string currentPath = this.GetDeviceFilePath( targetDevice, folderName, null );
				// With a three-letter extension this pattern also matches longer extensions that
				// begin with it, and both scans assign through the indexer, so a name found twice
				// just overwrites itself instead of throwing.
				string[] dssFileList = Directory.GetFiles( currentPath, "*.dss" );
				foreach ( string fileName in dssFileList ) {
					string currentFileName = Path.GetFileName( fileName );
					folderInfomation.FileHash[ currentFileName ] = null;
				}

				dssFileList = Directory.GetFiles( currentPath, "*.ds2" );
				foreach ( string fileName in dssFileList ) {
					string currentFileName = Path.GetFileName( fileName );
					folderInfomation.FileHash[ currentFileName ] = null;
				}
			}

			foreach ( string strKey in folderInfomation.FileHash.Keys ) {
				ret.Add( strKey );
			}

			ret.Sort();

			return ret;
		}

		/// <summary>
		/// Joins the parts with the directory separator (a backslash on Windows). For example "E:", "A", "x.dss" gives "E:\A\x.dss", and
		/// a null fileName gives the folder path "E:\A". Returns "" when no device path is
		/// available.
		/// </summary>
		public string GetDeviceFilePath( Device targetDevice, string FolderName, string fileName ) {
			List<string> devicePathList = null;
			if ( !this.GetDevicePath( targetDevice, out devicePathList, true ) ) {
				return "";
			}

			if ( devicePathList == null || devicePathList.Count < 1 ||
				string.IsNullOrEmpty( devicePathList[ 0 ] ) ) {

				return "";
			}

			if ( fileName == null ) {
				return devicePathList[ 0 ] + Path.DirectorySeparatorChar  + FolderName;
			}

			return devicePathList[ 0 ] + Path.DirectorySeparatorChar + FolderName + Path.DirectorySeparatorChar + fileName;
		}

		#endregion

	#region File Infomation

		#region GetFileInfomation

		/// <summary>
		/// Selects the file through the storage device, refreshes the encryption and verbal-comment
		/// fields plus the compression mode on every call, and reads the header only on the first
		/// visit, caching it in the file table. It returns either the formatted text or, when
		/// selection fails, the error message from GetErrorMessage.
		/// </summary>
		public string GetFileInfo( Device targetDevice, string folderName, string fileName ) {
			Common.DeviceInformation deviceInfomation = this.GetDeviceInfomation( targetDevice );
			if ( deviceInfomation == null ) {
				return "";
			}

			Common.FolderInformation folderInfomation = deviceInfomation.FolderInformationHash[ folderName ] as Common.FolderInformation;
			if ( folderInfomation == null ) {
				return null;
			}

			// Null on the first visit to this file, because GetFileList stores null values.
			Common.FileInformation fileInfomation = folderInfomation.FileHash[ fileName ] as Common.FileInformation;

			string fullFilePath = this.GetDeviceFilePath( targetDevice, folderName, fileName );
			uint fileHandle = 0;
			// On failure the status fields are reset, the handle is closed anyway, and the error
			// text is returned in place of header text.
			FileDownloadSDK_Sample.FileDownloadSDKResult retFD = targetDevice.storageDev.FdSelectFile( out fileHandle, fullFilePath );
			if ( retFD != FileDownloadSDK_Sample.FileDownloadSDKResult.FD_S_OK ) {
				encryptStatus = FileDownloadSDK_Sample.EncryptionStatus.NotEncrypted;
				verbalStatus = FileDownloadSDK_Sample.VerbalCommentStatus.NotIncluded;
				targetDevice.storageDev.FdCloseHandle( fileHandle );
				string failResult = this.GetErrorMessage( retFD );

				return failResult;
			}

			// The return codes of these getters are not checked; whatever ends up in the out
			// values is displayed.
			targetDevice.storageDev.FdDssGetEncryptStatus( fileHandle, out encryptStatus );
			targetDevice.storageDev.FdDssGetVerbalCommentStatus( fileHandle, out verbalStatus );
			FileDownloadSDK_Sample.CompressionMode compMode = FileDownloadSDK_Sample.CompressionMode.Unknown;
			targetDevice.storageDev.FdDssGetCompressionMode( fileHandle, out compMode );

			// Only the header is cached; the status and compression values above are read fresh on
			// every call.
			if ( fileInfomation == null ) {
				if ( targetDevice.storageDev == null ) {
					return "";
				}
				fileInfomation = new Common.FileInformation();
				fileInfomation.DSSheader = this.CreateDSSHeaderInformation( fileHandle, targetDevice );
				folderInfomation.FileHash[ fileName ] = fileInfomation;
			}
			// The handle stays open until this point because CreateDSSHeaderInformation reads the
			// header through it.
			targetDevice.storageDev.FdCloseHandle( fileHandle );

			return this.CreateDSSInformationText( fileInfomation.DSSheader, encryptStatus, verbalStatus, compMode );
		}

		#endregion

		#region CreateDSSInformation

		/// <summary>
		/// Reads each header field through the open handle. Result codes are ignored, so a failed
		/// getter leaves its starting value: an empty string, 0, Unknown, DateTime.MinValue or
		/// NoStatus.
		/// </summary>
		private Common.DSSheaderInformation CreateDSSHeaderInformation( uint handle, Device targetDevice ) {
			Common.DSSheaderInformation header = new Common.DSSheaderInformation();
			string authorID = "";
			targetDevice.storageDev.FdDssGetAuthorID( handle, out authorID );
			header.AuthorID = authorID;
			uint jobNumber = 0;
			targetDevice.storageDev.FdDssGetJobNumber( handle, out jobNumber );
			header.JobNumber = jobNumber;
			uint recTime = 0;
			targetDevice.storageDev.FdDssGetRecTimeLength( handle, out recTime );
			header.Length = recTime;
			StorageDevice.LicenseID licenseID = StorageDevice.LicenseID.Unknown;
			targetDevice.storageDev.FdDssGetLicenseID( handle, out licenseID );
			header.LicenseID = licenseID;
			uint priorityLevelID = 0;
			targetDevice.storageDev.FdDssGetPriorityLevel( handle, out priorityLevelID );
			header.PriorityLevel = priorityLevelID;
			DateTime recStartTime = DateTime.MinValue;
			targetDevice.storageDev.FdDssGetRecStartDateTime( handle, out recStartTime );
			header.RecStartDateTime = recStartTime;
			DateTime recEndTime = DateTime.MinValue;
			targetDevice.storageDev.FdDssGetRecEndDateTime( handle, out recEndTime );
			header.RecEndDateTime = recEndTime;


			StorageDevice.StatusWord statusWord = StorageDevice.StatusWord.NoStatus;
			targetDevice.storageDev.FdDssGetStatusWord( handle, out statusWord );
			header.StatusWord = statusWord;
			string typeID = "";
			targetDevice.storageDev.FdDssGetTypistID( handle, out typeID );
			header.TypistID = typeID;

			return header;
		}

		/// <summary>
		/// Builds CRLF-separated "Name : value" lines. The date and time parts are printed without
		/// zero padding, so a minute of 7 shows as "7", not "07".
		/// </summary>
		private string CreateDSSInformationText( Common.DSSheaderInformation info,
				FileDownloadSDK_Sample.EncryptionStatus encrypt, FileDownloadSDK_Sample.VerbalCommentStatus verbal,
				FileDownloadSDK_Sample.CompressionMode comp ) {
			if ( info == null ) {
				return "";
			}

			string retStr = "";
			retStr = "-------------------------------\r\n";
			retStr += "DSSHeader Information\r\n";
			retStr += "-------------------------------\r\n";
			if ( info != null ) {
				retStr += "AuthorID : ";
				retStr += info.AuthorID;
				retStr += "\r\n";
				retStr += "JobNumber : ";
				retStr += info.JobNumber;
				retStr += "\r\n";
				retStr += "LicenseID : ";
				retStr += info.LicenseID.ToString();
				retStr += "\r\n";
				retStr += "CompressionMode : ";
				retStr += comp.ToString();
				retStr += "\r\n";
				retStr += "PriorityLevel : ";
				retStr += info.PriorityLevel;
				retStr += "\r\n";
				retStr += "StatusWord : ";
				retStr += info.StatusWord.ToString();
				retStr += "\r\n";
				retStr += "TypistID : ";
				retStr += info.TypistID;
				retStr += "\r\n";
				retStr += "Length : ";
				retStr += info.Length;
				retStr += "\r\n";
				retStr += "Rec Start Time : ";
				retStr += String.Format( "{0}/{1}/{2} , {3}:{4}:{5}",
						info.RecStartDateTime.Year, info.RecStartDateTime.Month, info.RecStartDateTime.Day,
						info.RecStartDateTime.Hour, info.RecStartDateTime.Minute, info.RecStartDateTime.Second );
				retStr += "\r\n";
				retStr += "Rec End Time : ";
				retStr += String.Format( "{0}/{1}/{2} , {3}:{4}:{5}",
						info.RecEndDateTime.Year, info.RecEndDateTime.Month, info.RecEndDateTime.Day,
						info.RecEndDateTime.Hour, info.RecEndDateTime.Minute, info.RecEndDateTime.Second );
				retStr += "\r\n";
			}
			retStr += "\r\n";
			retStr += "-------------------------------\r\n";
			retStr += "File Status\r\n";
			retStr += "-------------------------------\r\n";
			// Any value other than NotEncrypted, including an unknown one, is shown as Encrypted;
			// the verbal comment line below follows the same rule.
			if ( encrypt == FileDownloadSDK_Sample.EncryptionStatus.NotEncrypted ) {
				retStr += "[Not Encrypted]";
			} else {
				retStr += "[Encrypted]";
			}
			retStr += "\r\n";
			if ( verbal == FileDownloadSDK_Sample.VerbalCommentStatus.NotIncluded ) {
				retStr += "[Verbal Comment is not included]";
			} else {
				retStr += "[Verbal Comment is included]";
			}
			retStr += "\r\n";

			return retStr;
		}

		#endregion

	#endregion

		#region Device Information

		/// <summary>
		/// Linear search; a missing device gets a new entry added to the list, so this never
		/// returns null, and even read-only callers register the device.
		/// </summary>
		private Common.DeviceInformation GetDeviceInfomation( Device targetDevice ) {
			foreach ( Common.DeviceInformation currentInfomation in this.deviceInfomationList ) {
				if ( currentInfomation.TargetDevice == targetDevice ) {
					return currentInfomation;
				}
			}

			Common.DeviceInformation newInfomation = new Common.DeviceInformation( targetDevice );
			this.deviceInfomationList.Add( newInfomation );

			return newInfomation;
		}

		/// <summary>
		/// Get the device right folder.
		/// Return folder info.
		/// </summary>
		/// <param name="targetDevice">Target divice.</param>
		/// <param name="devicePathList">Save the device right folder.</param>
		/// <param name="isGetActiveMedia">It is true when only active media is returned.</param>
		/// <returns>true:Successful false:Command failed.</returns>
		public bool GetDevicePath( Device targetDevice, out List<string> devicePathList, bool isGetActiveMedia ) {
			devicePathList = new List<string>();

			if ( targetDevice == null ) {
				return false;
			}
			if ( targetDevice.storageDev == null ) {
				return false;
			}

			string[] allDrivePath = null;
			uint maxDriveRetNum = 0;

			int MediaNum = 0;

			// The active-media index is 0 unless the device's general setting says Removal, which
			// makes it 1; for example, volumes {"E:", "F:"} with Removal give "F:".
			if ( isGetActiveMedia ) {
				//Get ActiveMedia.
				if ( targetDevice.storageDev.odiDev != null &&
					targetDevice.storageDev.odiDev.systemInfo != null &&
					targetDevice.storageDev.odiDev.systemInfo.system3Info != null ) {

					BasicGeneralSetting basicGeneralSetting;
					// The result code is not checked; only the returned setting object decides the
					// index.
					olydvmgr.OLDM_RESULT retBasic = targetDevice.storageDev.odiDev.systemInfo.system3Info.GetBasicGeneralSetting( out basicGeneralSetting );
					if ( basicGeneralSetting != null && basicGeneralSetting.activeMediaSetting == MediaSetting.Removal ) {
						MediaNum = 1;
					}
				}
			}

			targetDevice.storageDev.GetVolumeNum( out maxDriveRetNum );
			targetDevice.storageDev.GetVolumeName( out allDrivePath );
			if ( allDrivePath == null || allDrivePath.Length == 0 ) {
				return false;
			}
			// The reported volume count is an upper bound: more names than it allows counts as
			// failure.
			if ( allDrivePath.Length > maxDriveRetNum ) {
				return false;
			}

			if ( isGetActiveMedia ) {
				// Asking for index 1 when only one volume exists fails rather than falling back to
				// index 0.
				if ( MediaNum >= allDrivePath.Length ) {
					return false;
				}
				devicePathList.Add( allDrivePath[ MediaNum ] );
			} else {
				// Check not exist disk.
				foreach ( string driveName in allDrivePath ) {
					if ( System.IO.Directory.Exists( driveName ) ) {
						devicePathList.Add( driveName );
					}
				}

				if ( devicePathList.Count < 1 ) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Compares the first two characters of the path, so "E:\A\x.dss" gives "E:", with each
		/// existing drive of every cached device; it matches only when a drive name is exactly
		/// those two characters.
		/// </summary>
		private bool JudgeDevicePath( string filePath ) {
			if ( !String.IsNullOrEmpty( filePath ) && filePath.Length > 2 ) {
				string headPath = filePath.Substring( 0, 2 );
				foreach ( Common.DeviceInformation currentInfomation in this.deviceInfomationList ) {
					List<string> allDrivePath;
					if ( this.GetDevicePath( currentInfomation.TargetDevice, out allDrivePath, false ) ) {
						foreach ( string driveName in allDrivePath ) {
							if ( driveName == headPath ) {
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		public void DeleteDeviceInfomation( Device targetDevice ) {
			foreach ( Common.DeviceInformation currentList in this.deviceInfomationList ) {
				if ( currentList.TargetDevice == targetDevice ) {
					this.deviceInfomationList.Remove( currentList );
					// The break is required: removing from the list and then continuing the
					// foreach would throw on the next step.
					break;
				}
			}
		}

		/// <summary>
		/// Drops cached file tables, and with them the cached headers, so the next GetFileList
		/// rescans the disk; the folder table itself is kept.
		/// </summary>
		public void RefreshFolderData( Device targetDevice, string folderPath, bool resetAll ) {
			Common.DeviceInformation deviceInfomation = this.GetDeviceInfomation( targetDevice );
			if ( deviceInfomation == null ) {
				return;
			}

			if ( resetAll ) {
				// Only the FolderInformation objects are changed, not the Hashtable, so
				// enumerating its keys stays valid.
				foreach ( string currentFolder in deviceInfomation.FolderInformationHash.Keys ) {
					Common.FolderInformation folderInfomation = deviceInfomation.FolderInformationHash[ currentFolder ] as Common.FolderInformation;
					if ( folderInfomation != null ) {
						folderInfomation.FileHash = null;
					}
				}
			} else {
				Common.FolderInformation folderInfomation = deviceInfomation.FolderInformationHash[ folderPath ] as Common.FolderInformation;
				if ( folderInfomation == null ) {
					return;
				}
				folderInfomation.FileHash = null;
			}
		}

		#endregion

		public bool SaveAsWavFileOperate( Device targetDevice, uint handle,
				string newFileName1, string newFileName2, uint newAudioFormat, uint failIfExists ) {
			if ( targetDevice == null || targetDevice.storageDev == null ) {
				return false;
			}

			// Removing the handler before adding it keeps exactly one subscription, however many
			// conversions run; removing a handler that is not subscribed has no effect.
			targetDevice.storageDev.ProgressUpdateEvent -= new StorageDevice.ProgressUpdateDlg( this.storageDev_ProgressUpdateEvent );
			targetDevice.storageDev.ProgressUpdateEvent += new StorageDevice.ProgressUpdateDlg( this.storageDev_ProgressUpdateEvent );

			FileDownloadSDK_Sample.FileDownloadSDKResult ret = FileDownloadSDK_Sample.FileDownloadSDKResult.FD_S_OK;
			if ( targetDevice != null && targetDevice.storageDev != null ) {
				ret = targetDevice.storageDev.SaveAsWavFile( handle, newFileName1,
																	newFileName2, newAudioFormat, failIfExists );
			}
			if ( ret == FileDownloadSDK_Sample.FileDownloadSDKResult.FD_S_OK ) {
				return true;
			} else {
				string tempMessage = this.GetErrorMessage( ret );

				// The error text goes only to the debug log; the caller sees just false.
				CNGlobal.DebugLog( "Error.SaveAsWavFileOperate: " + tempMessage );
				return false;
			}
		}

		/// <summary>
		/// Progress callback for SaveAsWavFile: returning 0 continues and -1 cancels. The dialog is
		/// created on the first call with that call's title; later titles are ignored.
		/// </summary>
		private int storageDev_ProgressUpdateEvent( string toFile, string fromFile, string Remaining, string title, int notify, bool isEnd ) {
			if ( this.progressDialog == null ) {
				this.progressDialog = new ProgressDialog();
				this.progressDialog.Title = title;
				this.progressDialog.Value = notify;
				this.progressDialog.Show();
			}

			if ( isEnd ) {
				this.progressDialog.Close();
				this.progressDialog = null;

				return 0;
			}

			if ( this.progressDialog.Canceled ) {      //Cancelを押したら、この処理に入る
				this.progressDialog.Close();
				this.progressDialog = null;

				return -1;
			}

			this.progressDialog.Value = notify;
			this.progressDialog.Remaing = Remaining;
			System.Diagnostics.Trace.Write(notify);

			return 0;
		}

		/// <summary>
		/// Maps each listed failure code to display text. FD_S_OK and any code not listed fall to
		/// the default branch and get the success text.
		/// </summary>
		public string GetErrorMessage(FileDownloadSDK_Sample.FileDownloadSDKResult errorCode){
			string strMessage = "";

			switch(errorCode){
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FAIL:
					strMessage = " Abnormal Terminate!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_NO_INTERFACE:
					strMessage = " No Interface!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_NO_DEVICE:
					strMessage = " There is no device!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_INVALIDARG:
					strMessage = " One or more arguments are invalid!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_NOT_INITIALILZED:
					strMessage = " FileDownloader is not initialized!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_NOT_FILE_SELECTED:
					strMessage = " File is not selected!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_NOT_DEVICE_FOLDER:
					strMessage = " Not a folder in device!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_NOT_FOUND:
					strMessage = " File does not exist!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_OPEN_ERROR:
					strMessage = " Fail to open file!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_INVALID_FORMAT:
					strMessage = " File format is invalid!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_INVALID_HANDLE:
					strMessage = " Invalid file handle is assigned!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_ALREADY_EXISTS:
					strMessage = " File already exists!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_READ_ERROR:
					strMessage = " Error reading file!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_FILE_WRITE_ERROR:
					strMessage = " Error writing to file!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_DSS_NO_HEADER:
					strMessage = " There is no DSS header!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_DSS_NO_OPTIONAL_HEADER:
					strMessage = " There is no optional header!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_DSS_HEADER_PARAM:
					strMessage = " Value in Header item is invalid!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_PATH_ACCESS:
					strMessage = " Fail to access to the requested path!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_PASSWORD_ERROR:
					strMessage = " Password for encrypting file is invalid!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_CONVERSION_FAILED:
					strMessage = " Format conversion is failed!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_WORNG_LICENSE_ID:
					strMessage = " DSS file LicenseID is not for Olympus!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_OPERATION_CANCELED:
					strMessage = " The operation has been cancelled!  ";
					break;
				case FileDownloadSDK_Sample.FileDownloadSDKResult.FD_E_SYSTEM_EXCEPTION:
					strMessage = " Windows system exception error occurred!  ";
					break;
				default:
					strMessage = " Processing success.  ";
					break;
			}

			return strMessage;
		}
	}

	#endregion
}

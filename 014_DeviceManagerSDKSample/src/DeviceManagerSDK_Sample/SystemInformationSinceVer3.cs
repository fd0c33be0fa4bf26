/*
 * Wraps the basic-general-setting COM interface given to its constructor: each accessor checks
 * that the interface is still held, touches it inside a try and reports any exception as an error
 * code instead of throwing. Dispose releases the COM reference and clears the field, after which
 * the accessors return ErrorNoData or OLDM_E_FAIL.
 */
using System;
using System.Runtime.InteropServices;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// ODI Ver3以降の機器のシステム情報（IOLDMBasicGeneralSetting）を扱うクラスです。
	/// </summary>
	public class SystemInformationSinceVer3 : IDisposable
	{
		public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);
		public delegate void DelegateChangeActiveMedia(object sender, ActiveMediaChangeEventArgs e);

		public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify;
		public event DelegateChangeActiveMedia ActiveMediaChangeNotify;

		private IOLDMBasicGeneralSetting basicGeneralInterface;

		public SystemInformationSinceVer3(IOLDMOlympusDeviceInfo olympusInfo, IOLDMBasicGeneralSetting basicGeneral, RecorderInformation recorderInformation)
		{
			basicGeneralInterface = basicGeneral;
		}

		/// <summary>
		/// アクティブメディアの取得
		/// </summary>
		public ResultCode GetActiveMedia(out MediaSetting media)
		{
			// The out value is set first because it must be assigned on every return path; a
			// failed call leaves it at UnSupport.
			media = MediaSetting.UnSupport;
			if (basicGeneralInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				// The device gives a uint; the cast never fails, so a number with no MediaSetting
				// name comes back as an unnamed member.
				media = (MediaSetting)basicGeneralInterface.ActiveMedia;
			}
			catch (Exception)
			{
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// アクティブメディアの設定
		/// </summary>
		public ResultCode SetActiveMedia(MediaSetting media)
		{
			if (basicGeneralInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				basicGeneralInterface.ActiveMedia = (uint)media;
			}
			catch (Exception)
			{
				return ResultCode.Error;
			}
			// Listeners are told only after the write succeeded; the error path above returns
			// before this point.
			if (ActiveMediaChangeNotify != null)
			{
				ActiveMediaChangeNotify(this, new ActiveMediaChangeEventArgs(media));
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// フォルダ情報の取得
		/// </summary>
		public ResultCode GetFolderPropertyList(out FolderPropertyList folderPropertyList)
		{
			folderPropertyList = null;
			if (basicGeneralInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				folderPropertyList = new FolderPropertyList();
				folderPropertyList.version = basicGeneralInterface.Version;
				folderPropertyList.numOfEntry = basicGeneralInterface.NumOfFolder;
			}
			catch (Exception)
			{
				// Clearing it keeps a half-filled list from reaching the caller when NumOfFolder
				// throws after Version was read.
				folderPropertyList = null;
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// 基本設定の取得
		/// </summary>
		public OLDM_RESULT GetBasicGeneralSetting(out BasicGeneralSetting basicGeneralSetting)
		{
			// This method reports through the SDK's OLDM_RESULT instead of ResultCode, so a
			// missing interface and a failed read both give OLDM_E_FAIL.
			basicGeneralSetting = null;
			if (basicGeneralInterface == null)
			{
				return OLDM_RESULT.OLDM_E_FAIL;
			}
			try
			{
				basicGeneralSetting = new BasicGeneralSetting();
				basicGeneralSetting.version = basicGeneralInterface.Version;
				basicGeneralSetting.activeMediaSetting = (MediaSetting)basicGeneralInterface.ActiveMedia;
			}
			catch (Exception)
			{
				basicGeneralSetting = null;
				return OLDM_RESULT.OLDM_E_FAIL;
			}
			return OLDM_RESULT.OLDM_S_OK;
		}

		public void Dispose()
		{
			if (basicGeneralInterface != null)
			{
				if (Marshal.IsComObject(basicGeneralInterface))
					Marshal.ReleaseComObject(basicGeneralInterface);
				basicGeneralInterface = null;
			}
		}
	}
}

using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// FolderPropertyList格納クラス
	/// </summary>
	public class FolderPropertyList
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version;
		/// <summary>
		/// フォルダプロパティのリスト
		/// </summary>
		public UInt16 numOfEntry;
		/// <summary>
		/// フォルダプロパティリスト
		/// </summary>
		public EnableSetting[] folderPropertyList;
		/// <summary>
		/// フォルダプロパティリストのロック情報
		/// </summary>
		public LockSetting[] folderPropertyLockSettingList;
		/// <summary>
		/// フォルダ名リスト
		/// </summary>
		public string[] folderNameList;
		/// <summary>
		/// 作業形式ナンバー
		/// </summary>
		public Byte[] assignedWorkTypeList;
		/// <summary>
		/// 削除権限リスト
		/// </summary>
		public LockSetting[] deleteLockFlgList;
		/// <summary>
		/// 暗号化の設定(1：有効,0：無効)
		/// </summary>
		public OnOffSetting[] encryptionflgList;
		/// <summary>
		/// 暗号化フォーマット
		/// </summary>
		public EncryptionFormat[] encryptionFormatList;
		/// <summary>
		/// 暗号化パスワードの設定
		/// </summary>
		public string[] encryptionPasswardList;
		/// <summary>
		/// Nothing is initialised: numOfEntry is 0 and all eight arrays are null, so code reading a
		/// new instance must check the arrays first.
		/// </summary>
		public FolderPropertyList()
		{
		}
	}
}

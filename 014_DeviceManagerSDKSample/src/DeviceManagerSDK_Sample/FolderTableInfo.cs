using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// FolderTableInfo格納クラス
	/// </summary>
	public class FolderTableInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 保存可能な最大フォルダ名テンプレート
		/// </summary>
		public UInt16 maxFolderNameTemplate = 0x00;
		/// <summary>
		/// フォルダ名最大サイズ
		/// </summary>
		public UInt16 folderNameSize = 0x00;
		/// <summary>
		/// 保存されているフォルダ名テンプレート数
		/// </summary>
		public UInt16 folderTemplateEntry = 0x00;
		/// <summary>
		/// フォルダ名テンプレートリスト
		/// </summary>
		public string[] folderTemplateList;
		/// <summary>
		/// folderTemplateList stays null and the three counts start at 0, so a new instance holds
		/// no folder name templates.
		/// </summary>
		public FolderTableInfo()
		{
		}
	}
}

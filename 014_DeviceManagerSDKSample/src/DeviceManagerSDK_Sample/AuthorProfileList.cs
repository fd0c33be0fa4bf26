using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// AuthorProfileList格納クラス
	/// </summary>
	public class AuthorProfileList
	{
		/// <summary>
		/// 有効な著作者プロファイルが無いことを示すナンバー
		/// </summary>
		public const ushort noActiveAuthorProfileListNumber = 0xFFFF;
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version;
		/// <summary>
		/// 著作者プロファイル(機能)の有質設定
		/// </summary>
		public OnOffSetting promptSetting;
		/// <summary>
		/// 著作者プロファイルの最大登録数
		/// </summary>
		public UInt16 numOfMaxAuthorProfileList;
		/// <summary>
		/// アクティブな著作者プロファイルの番号
		/// </summary>
		public UInt16 activeAuthorProfileList= noActiveAuthorProfileListNumber;
		/// <summary>
		/// 著作者プロファイルの登録数
		/// </summary>
		public UInt16 numOfAuthorProfileList;
		/// <summary>
		/// 著作者プロファイル(機能)のロック設定
		/// </summary>
		public LockSetting promptLockSetting;
		/// <summary>
		/// 著作者プロファイルのロック設定
		/// </summary>
		public LockSetting authorProfileLockSetting;
		/// <summary>
		/// 著作者IDのリスト
		/// </summary>
		public string[] authorIDList;
		/// <summary>
		/// 優先順位リスト
		/// </summary>
		public Byte[] priorityLevelList;
		/// <summary>
		/// activeAuthorProfileList starts at 0xFFFF, the noActiveAuthorProfileListNumber marker, so
		/// no profile is active until set. authorIDList and priorityLevelList stay null and the
		/// counts stay 0.
		/// </summary>
		public AuthorProfileList()
		{
		}
	}
}

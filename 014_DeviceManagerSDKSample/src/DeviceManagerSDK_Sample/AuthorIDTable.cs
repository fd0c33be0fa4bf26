using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// AuthorIDTable格納クラス
	/// </summary>
	public class AuthorIDTable
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 保存可能な最大の著作者ID個数
		/// </summary>
		public UInt16 maxAuthorID = 0x00;
		/// <summary>
		/// 著作者IDの最大文字数
		/// </summary>
		public UInt16 authorIDSize = 0x00;
		/// <summary>
		/// 登録されている著作者IDの数
		/// </summary>
		public UInt16 authorIDEntry = 0x00;
		/// <summary>
		/// 著作者IDリスト
		/// </summary>
		public string[] authorIDList;
		/// <summary>
		/// authorIDList stays null and all three counts start at 0, so an empty table is the
		/// default.
		/// </summary>
		public AuthorIDTable()
		{
		}
	}
}

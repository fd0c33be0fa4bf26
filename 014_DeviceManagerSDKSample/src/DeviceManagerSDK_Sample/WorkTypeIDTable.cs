using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;
namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// WorkTypeIDTable格納クラス
	/// </summary>
	public class WorkTypeIDTable
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 保存可能な最大の作業形式IDの個数
		/// </summary>
		public UInt16 maxWorkTypeID = 0x00;
		/// <summary>
		/// 作業形式IDの最大文字数
		/// </summary>
		public UInt16 workTypeIDSize = 0x00;
		/// <summary>
		/// 登録されている作業形式IDの数
		/// </summary>
		public UInt16 workTypeIDEntry = 0x00;
		/// <summary>
		/// 作業形式IDのリスト
		/// </summary>
		public string[] workTypeIDList;
		/// <summary>
		/// workTypeIDList stays null and all three counts start at 0, so an empty table is the
		/// default.
		/// </summary>
		public WorkTypeIDTable()
		{
		}
	}
}

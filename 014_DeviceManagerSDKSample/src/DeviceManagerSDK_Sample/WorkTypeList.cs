using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// WorkTypeList格納クラス
	/// </summary>
	public class WorkTypeList
	{
		/// <summary>
		/// 有効な作業形式一覧なしを示す番号です。
		/// </summary>
		public const ushort noActiveWorkTypeListNumber = 0xFFFF;
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version;
		/// <summary>
		/// 作業形式入力促進機能の有無
		/// </summary>
		public OnOffSetting promptSetting;
		/// <summary>
		/// 保存できる最大の作業形式一覧数
		/// </summary>
		public UInt16 maxWorkTypeList;
		/// <summary>
		/// 有効な作業形式一覧
		/// </summary>
		public UInt16 activeWorkTypeList = noActiveWorkTypeListNumber;
		/// <summary>
		/// 登録されている作業形式一覧の数
		/// </summary>
		public UInt16 workTypeListEntry;
		/// <summary>
		/// 作業形式入力促進機能の有無のロック
		/// </summary>
		public LockSetting promptLockSetting;
		/// <summary>
		/// 作業形式一覧のロック
		/// </summary>
		public LockSetting workTypeLockSetting;
		/// <summary>
		/// 作業形式一覧リスト
		/// </summary>
		public string[] workTypeNameList;
		/// <summary>
		/// バーコードリード可否設定
		/// </summary>
		public BarcodeOption[] barcodeOptionList;

		public OptionItemData[] optionItemDataList;
		/// <summary>
		/// activeWorkTypeList starts at 0xFFFF (noActiveWorkTypeListNumber), meaning no list is
		/// active. The other counts start at 0, and all three arrays, including optionItemDataList,
		/// stay null.
		/// </summary>
		public WorkTypeList()
		{
		}
	}
}

using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// OptionItemIDTable格納クラス
	/// </summary>
	public class OptionItemIDTable
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 保存できる最大のオプションアイテム数
		/// </summary>
		public UInt16 maxOptionItem = 0x00;
		/// <summary>
		/// オプションアイテムの最大文字数
		/// </summary>
		public UInt16 optionItemSize = 0x00;
		/// <summary>
		/// 登録しているオプションアイテムの数
		/// </summary>
		public UInt16 optionItemEntry = 0x00;
		/// <summary>
		/// オプションアイテムIDリスト
		/// </summary>
		public string[] optionItemIDList;
		/// <summary>
		/// optionItemIDList stays null and all three counts start at 0, so a new instance is an
		/// empty table.
		/// </summary>
		public OptionItemIDTable()
		{
		}
	}
}

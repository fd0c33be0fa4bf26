using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// AdvancedDisplaySetting格納クラス
	/// </summary>
	public class AdvancedDisplaySetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version = 0x00;
		/// <summary>
		/// STATUS表示行の設定
		/// </summary>
		public DisplayAreaSetting upperAreaSetting = DisplayAreaSetting.UnSupport;
		/// <summary>
		/// ロック-STATUS表示行の設定
		/// </summary>
		public LockSetting upperAreaLockSetting = LockSetting.UnSupport;
		/// <summary>
		/// INFO表示行の設定
		/// </summary>
		public DisplayAreaSetting lowerAreaSetting = DisplayAreaSetting.UnSupport;
		/// <summary>
		/// ロック-INFO表示行の設定
		/// </summary>
		public LockSetting lowerAreaLockSetting = LockSetting.UnSupport;
		/// <summary>
		/// LEVEL表示行の設定
		/// </summary>
		public DisplayAreaSetting middleAreaSetting = DisplayAreaSetting.UnSupport;
		/// <summary>
		/// ロック-LEVEL表示行の設定
		/// </summary>
		public LockSetting middleAreaLockSetting = LockSetting.UnSupport;
		/// <summary>
		/// All three areas and their locks default to UnSupport (250), so a new instance reports no
		/// area. BLANK is 0xFF, a value distinct from UnSupport.
		/// </summary>
		public AdvancedDisplaySetting()
		{
		}
	}
}

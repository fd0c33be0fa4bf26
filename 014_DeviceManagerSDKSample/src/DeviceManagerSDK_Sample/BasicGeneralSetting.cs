using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// BasicGeneralSetting格納クラス
	/// </summary>
	public class BasicGeneralSetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 日時
		/// </summary>
		public DateTime clock;
		/// <summary>
		/// 優先順位
		/// </summary>
		public byte priorityLevel = 0x00;
		/// <summary>
		/// USBモード
		/// </summary>
		public SetModeKind usbModeSetting = SetModeKind.Mass_Storage;
		/// <summary>
		/// アクティブメディア
		/// </summary>
		public MediaSetting activeMediaSetting = MediaSetting.Internal;
		/// <summary>
		/// ビープ音
		/// </summary>
		public OnOffSetting beepEnableSetting = OnOffSetting.Off;
		/// <summary>
		/// 著作者ID
		/// </summary>
		public string authorID = "";
		/// <summary>
		/// スリープモード
		/// </summary>
		public SleepMode sleepModeSetting = SleepMode.Min5;
		/// <summary>
		/// USBモードロック設定
		/// </summary>
		public LockSetting usbModeLockSetting = LockSetting.Off;
		/// <summary>
		/// アクティブメディアロック設定
		/// </summary>
		public LockSetting activeMediaLockSetting = LockSetting.Off;
		/// <summary>
		/// ビープ音ロック設定
		/// </summary>
		public LockSetting beepLockSetting = LockSetting.Off;
		/// <summary>
		/// スリープモードロック設定
		/// </summary>
		public LockSetting sleepModeLockSetting = LockSetting.Off;
		/// <summary>
		/// The defaults are the zero members Mass_Storage, Internal, beep Off and Min5 sleep, plus
		/// every lock Off. clock stays DateTime.MinValue and authorID empty until set.
		/// </summary>
		public BasicGeneralSetting()
		{
		}
	}
}

using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// BasicDisplaySetting格納クラス
	/// </summary>
	public class BasicDisplaySetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;

		/// <summary>
		/// バックライト
		/// </summary>
		public OnOffSetting backlightSetting;
		/// <summary>
		/// LED表示
		/// </summary>
		public OnOffSetting ledModeSetting;
		/// <summary>
		/// LCDコントラスト
		/// </summary>
		public Byte contrastSetting = 0x00;
		/// <summary>
		/// 日付形式
		/// </summary>
		public DateFormat dateFormatSetting;
		/// <summary>
		/// 時刻形式
		/// </summary>
		public TimeFormat timeFormatSetting;
		/// <summary>
		/// LCD表示言語
		/// </summary>
		public LanguageSetting language;
		/// <summary>
		/// バックライト点灯時間
		/// </summary>
		public LightingTimeSetting lightingTimeSetting;
		/// <summary>
		/// バックライト減光時間
		/// </summary>
		public DimLightTimeSetting dimLightSetting;
		/// <summary>
		/// バックライト輝度
		/// </summary>
		public Byte brightnessSetting = 0x00;

		/// <summary>
		/// バックライトロック設定
		/// </summary>
		public LockSetting backlightLockSetting = LockSetting.Off;
		/// <summary>
		/// LED表示ロック設定
		/// </summary>
		public LockSetting ledModeLockSetting = LockSetting.Off;
		/// <summary>
		/// LCDコントラストロック設定
		/// </summary>
		public LockSetting contrastLockSetting = LockSetting.Off;
		/// <summary>
		/// 日付形式ロック設定
		/// </summary>
		public LockSetting dateFormatLockSetting = LockSetting.Off;
		/// <summary>
		/// 時刻形式ロック設定
		/// </summary>
		public LockSetting timeFormatLockSetting = LockSetting.Off;
		/// <summary>
		/// LCD表示言語ロック設定
		/// </summary>
		public LockSetting languageLockSetting = LockSetting.Off;
		/// <summary>
		/// バックライト点灯時間ロック設定
		/// </summary>
		public LockSetting lightingTimeLockSetting = LockSetting.Off;
		/// <summary>
		/// バックライト減光時間ロック設定
		/// </summary>
		public LockSetting dimLightLockSetting = LockSetting.Off;
		/// <summary>
		/// バックライト輝度ロック設定
		/// </summary>
		public LockSetting brightnessLockSetting = LockSetting.Off;

		/// <summary>
		/// Every lock starts at Off. Enums left unset start at 0: backlight and LED Off, ymd,
		/// Hour12, LanguageSetting.Japanese, LightingTimeSetting.Off and DimLightTimeSetting.Sec30.
		/// contrastSetting and brightnessSetting are raw bytes, and no range is enforced here.
		/// </summary>
		public BasicDisplaySetting()
		{
		}
	}
}

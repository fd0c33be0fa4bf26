using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// BasicRecordingSetting格納クラス
	/// </summary>
	public class BasicRecordingSetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 録音形式
		/// </summary>
		public RecMode recordingFormatSetting;
		/// <summary>
		/// 録音感度
		/// </summary>
		public RecSensitivity microphoneSensitivitySetting;
		/// <summary>
		/// VCOR & VCVAモード
		/// </summary>
		public OnOffSetting vcvaModeSetting;
		/// <summary>
		/// 録音形式ロック設定
		/// </summary>
		public LockSetting recordingFormatLockSetting = LockSetting.Off;
		/// <summary>
		/// 録音感度ロック設定
		/// </summary>
		public LockSetting microphoneSensitivityLockSetting = LockSetting.Off;
		/// <summary>
		/// VCOR & VCVAモード
		/// </summary>
		public LockSetting vcvaModeLockSetting = LockSetting.Off;
		/// <summary>
		/// Every lock starts at Off. recordingFormatSetting, microphoneSensitivitySetting and
		/// vcvaModeSetting start at 0, which is LP, High and Off, not UnSupport.
		/// </summary>
		public BasicRecordingSetting()
		{
		}
	}
}

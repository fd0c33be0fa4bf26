using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// VoiceGuidanceInfo格納クラス
	/// </summary>
	public class VoiceGuidanceInfo
	{
		/// <summary>
		/// データバージョン情報
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// ガイダンスの有効/無効設定
		/// </summary>
		public OnOffSetting enable;
		/// <summary>
		/// 再生スピードのモード
		/// </summary>
		public PlaySpeedMode playMode;
		/// <summary>
		/// スロー再生スピード
		/// </summary>
		public PlaySpeed slowPlaySpeed;
		/// <summary>
		/// ファスト再生スピード
		/// </summary>
		public PlaySpeed fastPlaySpeed;
		/// <summary>
		/// 音量情報
		/// </summary>
		public VoiceGuidVolume volumeLevel;
		/// <summary>
		/// Enum fields start at their zero member, e.g. OnOffSetting.Off. VoiceGuidVolume has no
		/// zero member, so volumeLevel starts as an unnamed 0.
		/// </summary>
		public VoiceGuidanceInfo()
		{
		}
	}
}

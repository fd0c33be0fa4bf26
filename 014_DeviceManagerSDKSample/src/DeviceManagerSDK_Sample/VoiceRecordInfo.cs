using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// VoiceRecordInfo格納クラス
	/// </summary>
	public class VoiceRecordInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 録音フォーマット
		/// </summary>
		public RecMode voiceRecMode;
		/// <summary>
		/// 録音感度
		/// </summary>
		public RecSensitivity recSensitivity;
		/// <summary>
		/// VOR/VCVAモード
		/// </summary>
		public OnOffSetting vcvaMode;
		/// <summary>
		/// ウィンドフィルター
		/// </summary>
		public OnOffSetting windFilter;
		/// <summary>
		/// DVM
		/// </summary>
		public DVMSetting dvm;
		/// <summary>
		/// Enum fields start at 0, which is RecMode.LP, RecSensitivity.High, OnOffSetting.Off and
		/// DVMSetting.Off, not UnSupport.
		/// </summary>
		public VoiceRecordInfo()
		{
		}
	}
}

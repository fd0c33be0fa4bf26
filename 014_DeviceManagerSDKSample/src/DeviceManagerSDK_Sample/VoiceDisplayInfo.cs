using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// VoiceDisplayInfo格納クラス
	/// </summary>
	public class VoiceDisplayInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// PLAY/STOP時LCD表示設定
		/// </summary>
		public DispModePlay modePlay;
		/// <summary>
		/// REC/STOP時LCD表示設定
		/// </summary>
		public DispModeRec modeRec;
		/// <summary>
		/// modePlay and modeRec start at 0, which is PlaybackTime and LevelMeter, not UnSupport.
		/// </summary>
		public VoiceDisplayInfo()
		{
		}
	}
}

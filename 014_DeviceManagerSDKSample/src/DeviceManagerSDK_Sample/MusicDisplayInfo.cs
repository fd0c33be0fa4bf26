using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// MusicDisplayInfo格納クラス
	/// </summary>
	public class MusicDisplayInfo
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
		/// modePlay starts at 0, DispModePlay.PlaybackTime, rather than UnSupport.
		/// </summary>
		public MusicDisplayInfo()
		{
		}
	}
}

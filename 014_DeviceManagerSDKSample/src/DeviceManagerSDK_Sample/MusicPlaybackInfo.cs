using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// MusicPlaybackInfo格納クラス
	/// </summary>
	public class MusicPlaybackInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version=0;
		/// <summary>
		/// 再生モード
		/// </summary>
		public PlayMode musicPlayMode;
		/// <summary>
		/// ランダムモードの有効/無効
		/// </summary>
		public OnOffSetting randomMode;
		/// <summary>
		/// イコライザ設定
		/// </summary>
		public EqualizerMode equalizerMode;
		/// <summary>
		/// Euphoryモード設定
		/// </summary>
		public EuphonySetting euphony;
		/// <summary>
		/// イコライザ設定
		/// </summary>
		public Byte[] equalizerSettingList=new byte[5];
		/// <summary>
		/// WOW機能
		/// </summary>
		public WowParameter[] wowParamList = new WowParameter[3];
		/// <summary>
		/// equalizerSettingList gets 5 bytes and wowParamList 3 slots, all at default values. The
		/// other enums start at 0, e.g. PlayMode.Normal.
		/// </summary>
		public MusicPlaybackInfo()
		{
		}
	}
}

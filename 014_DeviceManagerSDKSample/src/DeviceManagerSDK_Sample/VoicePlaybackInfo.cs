using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// VoicePlaybackInfo格納クラス
	/// </summary>
	public class VoicePlaybackInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version=0;
		/// <summary>
		/// 再生モード
		/// </summary>
		public PlayMode voicePlayMode;
		/// <summary>
		/// 再生スピードのモード
		/// </summary>
		public PlaySpeedMode playSpeedMode;
		/// <summary>
		/// スロー再生スピード
		/// </summary>
		public PlaySpeed slowPlayMode;
		/// <summary>
		/// ファスト再生スピード
		/// </summary>
		public PlaySpeed fastPlayMode;
		/// <summary>
		/// スキップバック間隔
		/// </summary>
		public UInt16 backSkipInterval = 0x00;
		/// <summary>
		/// リプレイスキップ間隔
		/// </summary>
		public RewMode setRewMode;
		/// <summary>
		/// スキップフォワード間隔
		/// </summary>
		public UInt16 forwardSkipInterval = 0x00;
		/// <summary>
		/// IR(インテリジェント)スキップ間隔の最大値
		/// </summary>
		public Byte maxSkipInterval = 0x00;
		/// <summary>
		/// スキップ間隔のモード
		/// </summary>
		public SkipInterval skipIntervalMode = SkipInterval.Sec1_5;
		/// <summary>
		/// ノイズキャンセル設定
		/// </summary>
		public NoiseCancelMode noiseCancel = NoiseCancelMode.Off;
		/// <summary>
		/// 音声フィルタ設定
		/// </summary>
		public OnOffSetting voiceFilter;
		/// <summary>
		/// Only version, the skip intervals, skipIntervalMode and noiseCancel have explicit
		/// defaults. The other enums start at 0: PlayMode.Normal, NormalAndCustum,
		/// PlaySpeed.MinusOne_Hundred, RewMode.Second and OnOffSetting.Off.
		/// </summary>
		public VoicePlaybackInfo()
		{
		}
	}
}

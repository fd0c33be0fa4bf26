using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;


namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// BasicPlaybackSetting格納クラス
	/// </summary>
	public class BasicPlaybackSetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 音量
		/// </summary>
		public Byte volume = 0x00;
		/// <summary>
		/// 再生モード
		/// </summary>
		public PlayMode playbackModeSetting;
		/// <summary>
		/// 再生スピードのモード
		/// </summary>
		public PlaySpeedMode speedModeSetting;
		/// <summary>
		/// スロー再生スピード
		/// </summary>
		public PlaySpeed slowPlaybackSpeed;
		/// <summary>
		/// ファスト再生スピード
		/// </summary>
		public PlaySpeed fastPlaybackSpeed;
		/// <summary>
		/// スキップバック間隔
		/// </summary>
		public UInt16 backSkipSetting = 0x00;
		/// <summary>
		/// リプレイスキップ間隔
		/// </summary>
		public RewMode backSkipIndexSetting;
		/// <summary>
		/// スキップフォワード間隔
		/// </summary>
		public UInt16 forwardSkipSetting = 0x00;
		/// <summary>
		/// IR(インテリジェント)スキップ間隔の最大値
		/// </summary>
		public SkipInterval forwardSkipIndexSetting = SkipInterval.Sec1_5;
		/// <summary>
		/// キュー&レビューアナウンス
		/// </summary>
		public OnOffSetting cueReviewSoundSetting;
		/// <summary>
		/// キュー&レビュースピード
		/// </summary>
		public Byte cueReviewSpeedSetting = 0x00;
		/// <summary>
		/// 再生モードロック設定
		/// </summary>
		public LockSetting playbackModeLockSetting = LockSetting.Off;
		/// <summary>
		/// 再生スピードロック設定
		/// </summary>
		public LockSetting speedModeLockSetting = LockSetting.Off;
		/// <summary>
		/// スロー再生スピードロック設定
		/// </summary>
		public LockSetting slowPlaybackSpeedLockSetting = LockSetting.Off;
		/// <summary>
		/// ファスト再生スピードロック設定
		/// </summary>
		public LockSetting fastPlaybackSpeedLockSetting = LockSetting.Off;
		/// <summary>
		/// スキップバック間隔ロック設定
		/// </summary>
		public LockSetting backSkipLockSetting = LockSetting.Off;
		/// <summary>
		/// スキップフォワード間隔ロック設定
		/// </summary>
		public LockSetting forwardSkipLockSetting = LockSetting.Off;
		/// <summary>
		/// キュー&レビュー設定ロック設定
		/// </summary>
		public LockSetting cueReviewLockSetting = LockSetting.Off;
		/// <summary>
		/// Every lock starts at Off. Enums without initialisers start at 0: PlayMode.Normal,
		/// NormalAndCustum, PlaySpeed.MinusOne_Hundred and RewMode.Second. volume and
		/// cueReviewSpeedSetting are raw bytes, and no range is enforced here.
		/// </summary>
		public BasicPlaybackSetting()
		{
		}
	}
}

using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// TimerRecordingInfo格納クラス
	/// </summary>
	public class TimerRecordingInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// タイマーレコード数
		/// </summary>
		public UInt16 maxTimer = 0x00;
		/// <summary>
		/// タイマー録音機能のイネーブル/ディスエーブル
		/// </summary>
		public OnOffSetting[] enableList;
		/// <summary>
		/// タイマー録音スケジュール
		/// </summary>
		public Schedule[] timerScheduleList;
		/// <summary>
		/// タイマー録音が開始される日付
		/// </summary>
		public DateTime[] startTimeList;
		/// <summary>
		/// タイマー録音が終了される日付
		/// </summary>
		public DateTime[] stopTimeList;
		/// <summary>
		/// タイマー録音のフォーマット設定
		/// </summary>
		public RecMode[] recordModeList;
		/// <summary>
		/// タイマー録音の感度設定
		/// </summary>
		public RecSensitivity[] recSensitivityList;
		/// <summary>
		/// フォルダ設定
		/// </summary>
		public DeviceVoiceFolderNo[] folderNoList;
		/// <summary>
		/// maxTimer starts at 0 and every per-timer array at null, so a new instance describes no
		/// timers until the arrays are filled.
		/// </summary>
		public TimerRecordingInfo()
		{
		}
	}
}

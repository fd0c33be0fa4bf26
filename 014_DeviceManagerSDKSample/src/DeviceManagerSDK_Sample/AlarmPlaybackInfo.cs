using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// AlarmPlaybackInfo格納クラス
	/// </summary>
	public class AlarmPlaybackInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// アラーム数
		/// </summary>
		public UInt16 numOfAlarmSetup = 0;
		/// <summary>
		/// アラーム機能のイネーブル/ディスエーブル
		/// </summary>
		public OnOffSetting[] enableList;
		/// <summary>
		/// アラームスケジュール
		/// </summary>
		public Schedule[] scheduleList;
		/// <summary>
		/// アラーム日付、時間情報
		/// </summary>
		public DateTime[] setupDateList;
		/// <summary>
		/// アラーム再生のボリューム設定
		/// </summary>
		public Byte[] volumeList;
		/// <summary>
		/// アラーム音
		/// </summary>
		public AlarmSoundKind[] kindList;
		/// <summary>
		/// アラーム録音ファイルフォルダ
		/// </summary>
		public DeviceVoiceFolderNo[] playFolderList;
		/// <summary>
		/// アラーム録音ファイル名
		/// </summary>
		public string[] playFileNameList;
		/// <summary>
		/// アラーム録音ファイルの拡張子 (番号は"playFileNameList"と対応）
		/// </summary>
		public string[] fileExtensionList;
		/// <summary>
		/// The list arrays are left null here, so check for null before reading.
		/// fileExtensionList[i] belongs to playFileNameList[i], and numOfAlarmSetup starts at 0.
		/// </summary>
		public AlarmPlaybackInfo()
		{
		}
	}
}

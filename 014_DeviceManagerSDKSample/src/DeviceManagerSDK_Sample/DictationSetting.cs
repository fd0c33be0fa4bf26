using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// DictationSetting格納クラス
	/// </summary>
	public class DictationSetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version;
		/// <summary>
		/// DSSモードの設定
		/// </summary>
		public DSSMode dssModeSetting;
		/// <summary>
		/// DSSモードロックの設定
		/// </summary>
		public LockSetting dssModeLockSetting;
		/// <summary>
		/// 再生/録音の設定
		/// </summary>
		public RecFunction recordingModeSetting;
		/// <summary>
		/// 再生/録音のロック設定
		/// </summary>
		public LockSetting recordingModeLockSetting;
		/// <summary>
		/// ダウンロードファイルの設定
		/// </summary>
		public DownloadSetting downloadFileSetting;
		/// <summary>
		/// ダウンロードファイルのロック設定
		/// </summary>
		public LockSetting downloadFileLockSetting;
		/// <summary>
		/// 終了モードの設定
		/// </summary>
		public EndMode endModeSetting;
		/// <summary>
		/// 終了モードのロック設定
		/// </summary>
		public LockSetting endModeLockSetting;
		/// <summary>
		/// No field is initialised, so version is 0 and each enum is 0: ClassicDss,
		/// RecFunction.ALL, AllFiles and ClassicCut, not UnSupport. The locks take LockSetting's
		/// zero value.
		/// </summary>
		public DictationSetting()
		{
		}
	}
}

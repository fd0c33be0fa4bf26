using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// GeneralMenuInfo格納クラス
	/// </summary>
	public class GeneralMenuInfo
	{
		/// <summary>
		/// バージョン情報
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// ビープ音
		/// </summary>
		public OnOffSetting beepSetting = OnOffSetting.Off;
		/// <summary>
		/// LED表示
		/// </summary>
		public OnOffSetting ledSetting = OnOffSetting.Off;
		/// <summary>
		/// バックライト
		/// </summary>
		public OnOffSetting backlightSetting = OnOffSetting.Off;
		/// <summary>
		/// LCDコントラスト
		/// </summary>
		public Byte lcdContrastSetting = 0x00;
		/// <summary>
		/// LCD表示言語
		/// </summary>
		public LanguageSetting lcdDispLanguage;
		/// <summary>
		/// 日付形式
		/// </summary>
		public DateFormat dateDispMode = DateFormat.ymd;
		/// <summary>
		/// 時刻形式
		/// </summary>
		public TimeFormat timeDispMode = TimeFormat.Hour12;
		/// <summary>
		/// 音量
		/// </summary>
		public Byte volume = 0x00;
		/// <summary>
		/// 日時
		/// </summary>
		public DateTime clockData;
		/// <summary>
		/// USBモード
		/// </summary>
		public SetModeKind usbClassSetting = SetModeKind.Mass_Storage;
		/// <summary>
		/// オートダウンロード
		/// </summary>
		public OnOffSetting autoDownloadEnable = OnOffSetting.Off;
		/// <summary>
		/// USB Charge
		/// </summary>
		public OnOffSetting usbChargeEnable;
		/// <summary>
		/// パワーセーブ
		/// </summary>
		public PowerSaveTimer powerSaveTime;
		/// <summary>
		/// 外部マイク入力
		/// </summary>
		public ExternalMicrophone externalMic = ExternalMicrophone.Normal;
		/// <summary>
		/// 著作者ID最大文字数情報
		/// </summary>
		public UInt16 authorIDSize=0x00;
		/// <summary>
		/// 著作者ID
		/// </summary>
		public string authorID = "";
	}
}

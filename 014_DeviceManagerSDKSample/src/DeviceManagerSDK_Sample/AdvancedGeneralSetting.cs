using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;


namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// AdvancedGeneralSetting格納クラス
	/// </summary>
	public class AdvancedGeneralSetting
	{
		/// <summary>
		/// データバージョン情報
		/// </summary>
		public UInt32 version = 0x00;
		/// <summary>
		/// ビープ音の設定
		/// </summary>
		public UInt16 beepEventTypeSetting = 0x00;
		/// <summary>
		/// リムーバブルメディアの使用設定
		/// </summary>
		public EnableSetting removableMediaSetting = EnableSetting.UnSupport;
		/// <summary>
		/// ビープ音の設定ロック
		/// </summary>
		public LockSetting beepEventTypeLockSetting;
		/// <summary>
		/// リムーバブルメディアの使用設定ロック
		/// </summary>
		public LockSetting removableMediaLockSetting = LockSetting.UnSupport;
		/// <summary>
		/// スライドスイッチ動作モードガイド音
		/// </summary>
		public OnOffSetting slideSwitchGuideSetting;
		/// <summary>
		/// スライドスイッチ動作モードガイド音ロック
		/// </summary>
		public LockSetting slideSwitchGuideLockSetting;
		/// <summary>
		/// 各操作権限の制限
		/// </summary>
		public LockSetting permissionLockSetting;
		/// <summary>
		/// ファイル削除権限
		/// </summary>
		public EditFlag fileDeletePermissionSetting = EditFlag.Allowed;
		/// <summary>
		/// メニュー設定の変更権限
		/// </summary>
		public EditFlag menuSetPermissionSetting = EditFlag.Allowed;
		/// <summary>
		/// REWボタンの最大再生可能時間
		/// </summary>
		public EditFlag rewButtonPermissionSetting = EditFlag.Allowed;
		/// <summary>
		/// 再生データ
		/// </summary>
		public SplashMessage splashMessageSetting = SplashMessage.Normal;
		/// <summary>
		/// 再生データのロック
		/// </summary>
		public LockSetting splashMessageLockSetting = LockSetting.Off;
		/// <summary>
		/// 再生データの最大サイズ
		/// </summary>
		public UInt16 splashMessageSize = 0x00;
		/// <summary>
		/// 再生データ実データ
		/// </summary>
		public string splashMessageStr = "";
		/// <summary>
		/// removableMediaSetting and removableMediaLockSetting default to UnSupport (250).
		/// beepEventTypeLockSetting, slideSwitchGuideLockSetting and permissionLockSetting start at
		/// the zero value of LockSetting. The permission flags start at Allowed, and
		/// splashMessageStr starts empty with size 0.
		/// </summary>
		public AdvancedGeneralSetting()
		{
		}
	}
}

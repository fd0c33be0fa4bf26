using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;


namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// SecuritySetting格納クラス
	/// </summary>
	public class SecuritySetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version = 0x00;
		/// <summary>
		/// PIN操作パネルロック設定
		/// </summary>
		public LockSetting pinCodeLockSettng = LockSetting.Off;
		/// <summary>
		/// PIN認証ロック設定
		/// </summary>
		public LockSetting authenticationLockSetting = LockSetting.Off;

		/// <summary>
		/// PIN認証機能の有無設定
		/// </summary>
		public OnOffSetting supportPINAuthentication;
		/// <summary>
		/// PIN認証のタイミング
		/// </summary>
		public Timing pinAuthenticationTiming;
		/// <summary>
		/// PIN認証の回数
		/// </summary>
		public Byte pinAuthenticationCount = 0x00;
		/// <summary>
		/// UIN入力解除機能設定
		/// </summary>
		public OnOffSetting enableUINUnlock;
		/// <summary>
		/// PINコード
		/// </summary>
		public string pinCode = "";
		/// <summary>
		/// 認証前のPINコード
		/// </summary>
		public string oldPinCode = "";
		/// <summary>
		/// Both locks start at Off. supportPINAuthentication and enableUINUnlock start at
		/// OnOffSetting.Off, and pinAuthenticationTiming at Timing.Always (0). Both PIN strings
		/// start empty.
		/// </summary>
		public SecuritySetting()
		{
		}
	}
}

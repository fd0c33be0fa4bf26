using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// FunctionButtonSetting格納クラス
	/// </summary>
	public class FunctionButtonSetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version = 0;
		/// <summary>
		/// スライダータイプ
		/// </summary>
		public SliderType slideButtonTypeSetting;
		/// <summary>
		/// ボタン数
		/// </summary>
		public byte numOfFunctionButton;
		/// <summary>
		/// RECボタンの機能設定
		/// </summary>
		public RecButtonMode recButtonModeSetting = RecButtonMode.UnSupport;
		/// <summary>
		/// RECボタンの機能設定のロック設定
		/// </summary>
		public LockSetting recButtonModeLockSetting = LockSetting.UnSupport;
		/// <summary>
		/// スライダータイプのロック設定
		/// </summary>
		public LockSetting slideButtonTypeLockSetting;
		/// <summary>
		/// ボタン機能割り当てのロック設定
		/// </summary>
		public LockSetting functionButtonListLockSetting;
		/// <summary>
		/// ボタン名称コードのリスト
		/// </summary>
		public ButtonID[] buttonIDList;
		/// <summary>
		/// New Modeにおける機能割り当て
		/// </summary>
		public FunctionID[] functionAtNewModeList;
		/// <summary>
		/// STOP Modeにおける機能割り当て
		/// </summary>
		public FunctionID[] functionAtStopModeList;
		/// <summary>
		/// REC Modeにおける機能割り当て
		/// </summary>
		public FunctionID[] functionAtRecModeList;
		/// <summary>
		/// PLAY Modeにおける機能割り当て
		/// </summary>
		public FunctionID[] functionAtPlayModeList;
		/// <summary>
		/// recButtonModeSetting and its lock default to UnSupport (250). slideButtonTypeSetting
		/// starts at SliderType.Old (0), numOfFunctionButton at 0, and every array at null.
		/// FunctionID has no 0 member.
		/// </summary>
		public FunctionButtonSetting()
		{
		}
	}
}

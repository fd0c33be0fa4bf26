using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// FootPedalSetting格納クラス
	/// </summary>
	public class FootPedalSetting
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public uint version = 0;
		/// <summary>
		/// Foot Pedal自体のモード設定
		/// </summary>
		public FunctionID footPedalModeSetting;
		/// <summary>
		/// FFペダル操作時の機能割り当て
		/// </summary>
		public FunctionID functionAtFF;
		/// <summary>
		/// Listenペダル押下時の機能割り当て
		/// </summary>
		public FunctionID functionAtListen;
		/// <summary>
		/// REWペダル操作時の機能割り当て
		/// </summary>
		public FunctionID functionAtREW;
		/// <summary>
		/// Topペダル押下時の機能割り当て
		/// </summary>
		public FunctionID functionAtTop;
		/// <summary>
		/// HandFree機能の操作タイプ
		/// </summary>
		public HandsFreeOperationType operationType = HandsFreeOperationType.UnSupport;
		/// <summary>
		/// フットペダルモードのロック設定
		/// </summary>
		public LockSetting footPedalModeLockSetting;
		/// <summary>
		/// operationType defaults to UnSupport. The FunctionID fields start at 0, which names no
		/// FunctionID member, so they hold no named function until set.
		/// </summary>
		public FootPedalSetting()
		{
		}
	}
}

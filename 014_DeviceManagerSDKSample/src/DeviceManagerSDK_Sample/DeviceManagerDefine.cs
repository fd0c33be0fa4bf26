/*
 * Declares the values the device-manager wrapper classes share: the ResultCode their methods
 * return, enums for device settings where several reserve 250 for an item the device does not
 * support, bit-flag enums for device modes, a settings holder that starts with those not-supported
 * values, and interface GUIDs read from the interop types.
 */
using System;
using System.Runtime.InteropServices;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// API実行結果
	/// </summary>
	public enum ResultCode
	{
		/// <summary>
		/// Success is 0 and the others count up from it in order, so Error is 1 and
		/// ErrorModeChanging is 9; adding a member in the middle renumbers every one after it.
		/// </summary>
		Success = 0,
		Error,
		ErrorNoData,
		ErrorNoSupport,
		ErrorInvalidArgument,
		ErrorArgumentIsNull,
		ErrorOverData,
		ErrorGetAnyData,
		ErrorSetAnyData,
		ErrorModeChanging
	}

	/// <summary>
	/// ロック設定
	/// </summary>
	public enum LockSetting
	{
		/// <summary>
		/// 250 lies outside the 0 and 1 that Off and On use; a raw device number cast to this enum
		/// never fails, so any other value arrives as an unnamed member.
		/// </summary>
		UnSupport = 250,
		Off = 0,
		On = 1
	}

	/// <summary>
	/// 保存ボタン仕様
	/// </summary>
	public enum SaveButton : uint
	{
		NewOrFolder = 0
	}

	/// <summary>
	/// IOLDMDevice.DeviceType の値
	/// </summary>
	public enum DeviceType : uint
	{
		DVR = 0
	}

	/// <summary>
	/// IOLDMDevice.Mode のビット
	/// </summary>
	[Flags]
	public enum DeviceMode : uint
	{
		/// <summary>
		/// A Mode value can hold several of these bits at once, for example MSC | HID is 0x03, so
		/// test for one mode with a bitwise AND rather than equality.
		/// </summary>
		MSC = 0x01,
		HID = 0x02,
		HIDTX = 0x04,
		ModeChange = 0x10
	}

	/// <summary>
	/// 切替可能なモードのビット
	/// </summary>
	[Flags]
	public enum SupportChangeMode : uint
	{
		ChangeStorage = 0x01,
		ChangeHIDAudio = 0x02,
		ChangeAudio = 0x04,
		ChangeComposite = 0x08
	}

	/// <summary>
	/// ボタンイベント
	/// </summary>
	public enum ButtonEvent : byte
	{
		NoEvent = 0
	}

	/// <summary>
	/// LED制御モード
	/// </summary>
	public enum LEDControlMode : uint
	{
		UnSupport = 250
	}

	/// <summary>
	/// LED点灯条件
	/// </summary>
	public enum LEDSwitchCondition : uint
	{
		UnSupport = 250,
		Off = 0
	}

	/// <summary>
	/// 電源モード
	/// </summary>
	public enum PowerMode : uint
	{
		UnSupport = 250
	}

	/// <summary>
	/// フットペダルイベントモード
	/// </summary>
	public enum PedalEventMode : uint
	{
		UnKnown = 250
	}

	public enum Schedule { }
	public enum EncryptionFormat { }
	public enum EqualizerMode { }
	public enum EuphonySetting { }
	public enum WowParameter { }
	public enum InputButtonDefault { }
	public enum PlayOptionArbiter { }
	public enum EndianInf { }

	/// <summary>
	/// Directrec機器の設定情報
	/// </summary>
	public class DirectrecConfigurationInfo
	{
		public string userID = "";
		public BeepSound beepSound = BeepSound.UnSupport;
		public bool buttonClick = false;
		public bool volumeControl = false;
		public PowerMode powerMode = PowerMode.UnSupport;
		public bool trackBall = false;
		/// <summary>
		/// 250 here is the same number the enums above give to UnSupport.
		/// </summary>
		public uint trackBallSensitivity = 250;
	}

	/// <summary>
	/// SDKのインターフェースID
	/// </summary>
	public static class DeviceManagerID
	{
		/// <summary>
		/// Each Guid is taken from the interop interface type's Guid attribute when the class is
		/// first used.
		/// </summary>
		public static Guid IID_IOLDMStorageOperation7 = typeof(IOLDMStorageOperation7).GUID;
		public static Guid IID_IOLDMDVRConfiguration = typeof(IOLDMDVRConfiguration).GUID;
		public static Guid IID_IOLDMHIDOperation2 = typeof(IOLDMHIDOperation2).GUID;
		public static Guid IID_IOLDMDirectrecConfiguration2 = typeof(IOLDMDirectrecConfiguration2).GUID;
		public static Guid IID_IOLDMAudioControl2 = typeof(IOLDMAudioControl2).GUID;
		public static Guid IID_IOLDMRecorderCoreInfo = typeof(IOLDMRecorderCoreInfo).GUID;
		public static Guid IID_IOLDMRecorderCoreInfo5 = typeof(IOLDMRecorderCoreInfo5).GUID;
		public static Guid IID_IOLDMDisplaySupportInfo = typeof(IOLDMDisplaySupportInfo).GUID;
		public static Guid IID_IOLDMPlaybackSupportInfo = typeof(IOLDMPlaybackSupportInfo).GUID;
		public static Guid IID_IOLDMRecordSupportInfo = typeof(IOLDMRecordSupportInfo).GUID;
		public static Guid IID_IOLDMRecordVoiceGuidance = typeof(IOLDMRecordVoiceGuidance).GUID;
		public static Guid IID_IOLDMRecordIconData = typeof(IOLDMRecordIconData).GUID;
		public static Guid IID_IOLDMGeneralMenuInfo = typeof(IOLDMGeneralMenuInfo).GUID;
		public static Guid IID_IOLDMBasicGeneralSetting = typeof(IOLDMBasicGeneralSetting).GUID;
	}
}

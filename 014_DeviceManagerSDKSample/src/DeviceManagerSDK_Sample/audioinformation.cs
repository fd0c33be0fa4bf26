/*
 * Reads and writes a recorder's audio settings through an olydvmgr COM audio-control interface,
 * turning each COM failure into a ResultCode instead of an exception. AudioInformation bundles the
 * microphone sensitivity and the two LED settings so GetAudioInformation and SetAudioInformation
 * can move them in one call, each calling the single-value methods in turn. The device type picks
 * the feature set: DirectRec devices reject the LED switch calls and skip the LED mode in the
 * bundled calls, but are the only ones accepting the DrRec and DrInsert LED calls. After Dispose
 * releases the COM object, calls return ErrorNoData rather than touching it.
 */
using System;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
	public class AudioInformation
	{
		/// <summary>
		/// Public fields rather than properties so GetAudioInformation can pass them straight as
		/// out arguments; UnSupport is the value left for anything not read.
		/// </summary>
		public AudioRecSense		micSense	= AudioRecSense.UnSupport;
		public LEDControlMode		ledMode		= LEDControlMode.UnSupport;
		public LEDSwitchCondition	ledSwitch	= LEDSwitchCondition.UnSupport;
	}

	/// <summary>
	/// 音源操作クラス
	/// </summary>
	public class AudioDevice : IDisposable
	{
		/// <summary>
		/// Owned by this instance: Dispose releases it and nulls the field, which each method
		/// checks before using it.
		/// </summary>
		private olydvmgr.IOLDMAudioControl2 audioControlInterface;
		private DeviceTypeKind deviceType;

		public AudioDevice(olydvmgr.IOLDMAudioControl2 audioInterface, DeviceTypeKind type)
		{
			audioControlInterface = audioInterface;
			deviceType = type;
		}

		/// <summary>
		/// 諸設定値を取得する
		/// </summary>
		/// <param name="audioInfo">諸設定情報を格納する　AudioInformation</param>
		/// <returns>ResultCode</returns>
		public ResultCode GetAudioInformation(out AudioInformation audioInfo)
		{
			// Stays null only when there is no interface; once past that check a new object is
			// returned even if some reads fail, with a failed field keeping whatever its getter
			// left, UnSupport or Off.
			audioInfo = null;

			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}

			audioInfo = new AudioInformation();
			bool errorFlag = false;
			ResultCode	ret;

			// Every read is attempted even after a failure; errorFlag only decides the final code,
			// so one bad value does not stop the others from being read.
			ret = GetMicSense(out audioInfo.micSense);
			if (ret != ResultCode.Success)
			{
				errorFlag = true;
			}

			if (deviceType != DeviceTypeKind.OlympusDirectrec)
			{
				ret = GetLEDControlMode(out audioInfo.ledMode);
				if (ret != ResultCode.Success)
				{
					errorFlag = true;
				}
				ret = GetLEDSwitchCondition(out audioInfo.ledSwitch);
				if (ret != ResultCode.Success)
				{
					errorFlag = true;
				}
			}
			else
			{
				// DirectRec has no LED mode or switch here, so UnSupport is written explicitly
				// instead of asking the interface.
				audioInfo.ledMode = LEDControlMode.UnSupport;
				audioInfo.ledSwitch = LEDSwitchCondition.UnSupport;
			}
			if (errorFlag)
			{
				return ResultCode.ErrorGetAnyData;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// 諸設定値を設定
		/// </summary>
		/// <param name="audioInfo">諸設定情報</param>
		/// <returns>ResultCode</returns>
		public ResultCode SetAudioInformation(AudioInformation audioInfo)
		{
			if (audioInfo == null)
			{
				return ResultCode.ErrorArgumentIsNull;
			}
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			bool errorFlag = false;
			ResultCode	ret;

			// As on the get side, all setters run regardless of earlier failures, and any single
			// failure yields ErrorSetAnyData.
			ret = SetMicSense(audioInfo.micSense);
			if (ret != ResultCode.Success)
			{
				errorFlag = true;
			}

			// For DirectRec the LED fields of audioInfo are ignored, not rejected, so the call can
			// still return Success.
			if (deviceType != DeviceTypeKind.OlympusDirectrec)
			{
				ret = SetLEDControlMode(audioInfo.ledMode);
				if (ret != ResultCode.Success)
				{
					errorFlag = true;
				}
				ret = SetLEDSwitchCondition(audioInfo.ledSwitch);
				if (ret != ResultCode.Success)
				{
					errorFlag = true;
				}
			}

			if (errorFlag)
			{
				return ResultCode.ErrorSetAnyData;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// 録音感度を取得する
		/// </summary>
		/// <param name="micSense">録音感度</param>
		/// <returns>ResultCode</returns>
		public ResultCode GetMicSense(out AudioRecSense micSense)
		{
			micSense = AudioRecSense.UnSupport;			// 設定値の初期化
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				// The interface reports a uint; the cast keeps whatever number comes back even if
				// the enum has no name for it.
				micSense = (AudioRecSense)(audioControlInterface.MicSense);
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// 録音感度を設定する
		/// </summary>
		/// <param name="micSense">録音感度</param>
		/// <returns>ResultCode</returns>
		public ResultCode SetMicSense(AudioRecSense micSense)
		{
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				// The enum's underlying number is sent as is; any exception from the COM setter
				// becomes ResultCode.Error.
				audioControlInterface.MicSense = (uint)micSense;
			}
			catch (Exception ae)
			{
				ae.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// LED制御モードを取得する
		/// </summary>
		/// <param name="ledMode">LED制御モード</param>
		/// <returns>ResultCode</returns>
		public ResultCode GetLEDControlMode(out LEDControlMode ledMode)
		{
			ledMode = LEDControlMode.UnSupport;			// 設定値の初期化
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				ledMode = (LEDControlMode)(audioControlInterface.LEDCtrlMode);
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// LED制御モードを設定する
		/// </summary>
		/// <param name="ledMode">LED制御モード</param>
		/// <returns>ResultCode</returns>
		public ResultCode SetLEDControlMode(LEDControlMode ledMode)
		{
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			try
			{
				audioControlInterface.LEDCtrlMode = (uint)ledMode;
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// LED発光動作条件を取得する
		/// </summary>
		/// <param name="ledSwitch">LED発光動作条件</param>
		/// <returns>ResultCode</returns>
		public ResultCode GetLEDSwitchCondition(out LEDSwitchCondition ledSwitch)
		{
			// Starts at Off, not UnSupport as in the other getters, so a null interface or a
			// failed read leaves Off; only the DirectRec branch returns UnSupport.
			ledSwitch = LEDSwitchCondition.Off;			// 設定値の初期化
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			if (deviceType == DeviceTypeKind.OlympusDirectrec)
			{
				ledSwitch = LEDSwitchCondition.UnSupport;
				return ResultCode.ErrorNoSupport;
			}
			try
			{
				ledSwitch = (LEDSwitchCondition)(audioControlInterface.LEDSwitch);
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// LED発光動作条件を設定する
		/// </summary>
		/// <param name="ledSwitch">LED発光動作条件</param>
		/// <returns>ResultCode</returns>
		public ResultCode SetLEDSwitchCondition(LEDSwitchCondition ledSwitch)
		{
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			if (deviceType == DeviceTypeKind.OlympusDirectrec)
			{
				return ResultCode.ErrorNoSupport;
			}
			try
			{
				audioControlInterface.LEDSwitch = (uint)ledSwitch;
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// DrRecモード時のLEDを設定する
		/// </summary>
		/// <param name="color">発光色</param>
		/// <param name="status">点灯点滅状態</param>
		/// <returns>ResultCode</returns>
		public ResultCode SetDrRecLED(DrLEDColor color, DrLEDSwitchStatus status)
		{
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			if (deviceType != DeviceTypeKind.OlympusDirectrec)
			{
				return ResultCode.ErrorNoSupport;
			}
			try
			{
				// Color and on or blink state are passed together in a single call, each as its
				// enum's number.
				audioControlInterface.set_DrRecLED((uint)color, (uint)status);
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// DrInsertのLEDを設定する
		/// </summary>
		/// <param name="status">点灯点滅状態</param>
		/// <returns>ResultCode</returns>
		public ResultCode SetDrInsertLED(DrLEDSwitchStatus status)
		{
			if (audioControlInterface == null)
			{
				return ResultCode.ErrorNoData;
			}
			if (deviceType != DeviceTypeKind.OlympusDirectrec)
			{
				return ResultCode.ErrorNoSupport;
			}
			try
			{
				audioControlInterface.DrInsertLED = (uint)status;
			}
			catch (Exception e)
			{
				e.GetType();
				return ResultCode.Error;
			}
			return ResultCode.Success;
		}

		public void Dispose()
		{
			if (audioControlInterface != null)
			{
				// Releases this wrapper's reference to the COM object; nulling the field makes a
				// second Dispose a no-op.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(audioControlInterface);
				audioControlInterface = null;
			}
		}
	}
}

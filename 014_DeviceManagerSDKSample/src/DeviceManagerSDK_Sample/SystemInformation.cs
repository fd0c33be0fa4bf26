/*
 * Takes a device info interface and queries the SDK for two optional sub-interfaces. From
 * whichever ones it gets, it builds a classic-format info object and a version-3 info object. It
 * subscribes to their change events and re-raises them with itself as sender. Either property
 * stays null if its query fails or the interface passed in is null, so callers must check before
 * use. Dispose disposes both objects and clears them; the interface and recorder information
 * passed in are not released here.
 */
using System;
using System.Runtime.InteropServices;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;


namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// DeviceManagerクラスを使用して機器に接続し、機器が持っている各情報を取得する為のクラスです。
	/// 得られた情報は機器とのインターフェースから取得し、ClassicSystemInformationクラス及びSystemInformationSinceVer3クラスで管理します。
	/// </summary>
	public class SystemInformation : IDisposable
	{
		/// <summary>
		/// 著作者ID変更通知のデリゲート型
		/// </summary>
		public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);
		/// <summary>
		/// アクティブメディア変更通知のデリゲート型
		/// </summary>
		public delegate void DelegateChangeActiveMedia(object sender, ActiveMediaChangeEventArgs e);

		/// <summary>
		/// 機器情報インターフェース
		/// </summary>
		private olydvmgr.IOLDMOlympusDeviceInfo olympusInterface;
		/// <summary>
		/// 旧形式のシステム情報
		/// </summary>
		private ClassicSystemInformation classicSystemInfoClass;
		/// <summary>
		/// Ver3以降のシステム情報
		/// </summary>
		private SystemInformationSinceVer3 system3InfoClass;
		/// <summary>
		/// レコーダー情報
		/// </summary>
		private RecorderInformation recorderInformationClass;

		/// <summary>
		/// 著作者ID変更通知のイベント
		/// </summary>
		public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify;
		/// <summary>
		/// アクティブメディア変更通知のイベント
		/// </summary>
		public event DelegateChangeActiveMedia ActiveMediaChangeNotify;

		/// <summary>
		/// 旧形式のシステム情報の取得用プロパティ
		/// </summary>
		public ClassicSystemInformation classicSystemInfo
		{
			get
			{
				return classicSystemInfoClass;
			}
		}

		/// <summary>
		/// Ver3以降のシステム情報の取得用プロパティ
		/// </summary>
		public SystemInformationSinceVer3 system3Info
		{
			get
			{
				return system3InfoClass;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="olympusInfo">機器情報インターフェース</param>
		/// <param name="recorderInformation">レコーダー情報</param>
		public SystemInformation(olydvmgr.IOLDMOlympusDeviceInfo olympusInfo, RecorderInformation recorderInformation)
		{
			olympusInterface = olympusInfo;
			recorderInformationClass = recorderInformation;
			// Both fields must be assigned before these calls, because each Create method reads
			// olympusInterface and recorderInformationClass.
			CreateClassicSystemInfo();
			CreateSystem3Info();
		}

		/// <summary>
		/// 旧形式のシステム情報の作成
		/// </summary>
		private void CreateClassicSystemInfo()
		{
			if (olympusInterface == null)
				return;

			IntPtr ptr = IntPtr.Zero;
			bool iRet = false;
			olydvmgr.IOLDMGeneralMenuInfo generalMenuInterface = null;

			// SDKからIOLDMGeneralMenuInfoの取得
			iRet = GetInterfaceFromSDK(
				DeviceManagerID.IID_IOLDMGeneralMenuInfo,
				out ptr);
			// The query yields a raw IUnknown pointer; GetObjectForIUnknown wraps it in a runtime
			// callable wrapper so it can be cast to the SDK interface.
			if (iRet == true && ptr != IntPtr.Zero)
			{
				generalMenuInterface =
					(olydvmgr.IOLDMGeneralMenuInfo)Marshal.GetObjectForIUnknown(ptr);
			}
			if (generalMenuInterface != null)
			{
				classicSystemInfoClass = new ClassicSystemInformation(olympusInterface, generalMenuInterface, recorderInformationClass);
			}
			// The property returns the field just set, so the handler is attached only when
			// creation succeeded.
			if (classicSystemInfo != null)
			{
				classicSystemInfo.AuthorIDChangeNotify += new ClassicSystemInformation.DelegateAuthorIDChangeNotify(OnChangeAuthorID);
			}
		}

		/// <summary>
		/// Ver3以降のシステム情報の作成
		/// </summary>
		private void CreateSystem3Info()
		{
			if (olympusInterface == null)
				return;

			IntPtr ptr = IntPtr.Zero;
			bool iRet = false;
			olydvmgr.IOLDMBasicGeneralSetting basicGeneralInterface = null;

			// SDKからIOLDMBasicGeneralSettingの取得
			iRet = GetInterfaceFromSDK(
				DeviceManagerID.IID_IOLDMBasicGeneralSetting,
				out ptr);
			if (iRet == true && ptr != IntPtr.Zero)
			{
				basicGeneralInterface =
					(olydvmgr.IOLDMBasicGeneralSetting)Marshal.GetObjectForIUnknown(ptr);
			}
			if (basicGeneralInterface != null)
			{
				system3InfoClass = new SystemInformationSinceVer3(olympusInterface, basicGeneralInterface, recorderInformationClass);
			}
			if (system3Info != null)
			{
				// The version-3 object reports both author ID and active-media changes; the
				// classic object above forwards only author ID changes.
				system3Info.AuthorIDChangeNotify += new SystemInformationSinceVer3.DelegateAuthorIDChangeNotify(OnChangeAuthorID);
				system3Info.ActiveMediaChangeNotify += new SystemInformationSinceVer3.DelegateChangeActiveMedia(OnChangeActiveMedia);
			}
		}

		/// <summary>
		/// SDKからインターフェースを取得
		/// </summary>
		/// <param name="id">インターフェースID</param>
		/// <param name="ptr">取得したインターフェース</param>
		/// <returns>処理結果</returns>
		private bool GetInterfaceFromSDK(Guid id, out IntPtr ptr)
		{
			ptr = IntPtr.Zero;
			if (olympusInterface == null)
				return false;

			try
			{
				// Any exception from the query, such as a COMException carrying a failure HRESULT,
				// becomes false with ptr reset to zero. A device that lacks an interface therefore
				// leaves the matching info object null instead of failing the constructor.
				olympusInterface.QueryODIInterface(ref id, out ptr);
				if (ptr == IntPtr.Zero)
					return false;
				return true;
			}
			catch (Exception)
			{
				ptr = IntPtr.Zero;
				return false;
			}
		}

		/// <summary>
		/// 著作者ID変更時の通知処理
		/// </summary>
		private void OnChangeAuthorID(object sender, AuthorIDChangeEventArgs e)
		{
			// Replaces the inner object's sender with this wrapper; if nothing is subscribed, the
			// notification is dropped.
			if (AuthorIDChangeNotify != null)
				AuthorIDChangeNotify(this, e);
		}

		/// <summary>
		/// アクティブメディア変更時の通知処理
		/// </summary>
		private void OnChangeActiveMedia(object sender, ActiveMediaChangeEventArgs e)
		{
			if (ActiveMediaChangeNotify != null)
				ActiveMediaChangeNotify(this, e);
		}

		/// <summary>
		/// リソースの解放
		/// </summary>
		public void Dispose()
		{
			// Each field is nulled after disposal, so a second Dispose call skips both objects.
			if (classicSystemInfoClass != null)
			{
				classicSystemInfoClass.Dispose();
				classicSystemInfoClass = null;
			}
			if (system3InfoClass != null)
			{
				system3InfoClass.Dispose();
				system3InfoClass = null;
			}
		}
	}
}

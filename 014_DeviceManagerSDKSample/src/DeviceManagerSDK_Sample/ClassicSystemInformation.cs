/*
 * Holds the general-menu interface given to its constructor only so that Dispose can release it.
 */
using System;
using System.Runtime.InteropServices;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// 旧形式の機器のシステム情報（IOLDMGeneralMenuInfo）を扱うクラスです。
	/// </summary>
	public class ClassicSystemInformation : IDisposable
	{
		public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);

		public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify;

		private IOLDMGeneralMenuInfo generalMenuInterface;

		public ClassicSystemInformation(IOLDMOlympusDeviceInfo olympusInfo, IOLDMGeneralMenuInfo generalMenu, RecorderInformation recorderInformation)
		{
			generalMenuInterface = generalMenu;
		}

		public void Dispose()
		{
			if (generalMenuInterface != null)
			{
				// The release runs only for a real COM object; clearing the field makes a second
				// Dispose do nothing.
				if (Marshal.IsComObject(generalMenuInterface))
					Marshal.ReleaseComObject(generalMenuInterface);
				generalMenuInterface = null;
			}
		}
	}
}

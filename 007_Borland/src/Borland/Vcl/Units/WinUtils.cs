namespace Borland.Vcl.Units
{
	/// <summary> Window helpers shared by the application. </summary>
	public sealed class WinUtils
	{
		/// <summary> Window class used for hidden utility windows. </summary>
		internal static tagWNDCLASS UtilWindowClass;

		/// <summary>
		/// Runs once, before UtilWindowClass is first read.
		/// </summary>
		static WinUtils()
		{
			tagWNDCLASS windowClass = new tagWNDCLASS();
			windowClass.style = 0u;
			// Every message goes to DefWindowProc, so these windows get only the system's default
			// handling.
			windowClass.lpfnWndProc = new TFNWndProc(Windows.DefWindowProc);
			windowClass.cbClsExtra = 0;
			windowClass.cbWndExtra = 0;
			windowClass.hInstance = 0;
			windowClass.hIcon = 0u;
			windowClass.hCursor = 0u;
			windowClass.hbrBackground = 0u;
			windowClass.lpszMenuName = "";
			windowClass.lpszClassName = "TPUtilWindow";
			UtilWindowClass = windowClass;
		}
	}
}

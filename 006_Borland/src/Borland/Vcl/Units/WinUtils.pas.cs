/*
 * Builds one shared window-class description for utility windows when the class is first used. It
 * then forces several other units' static initialisation to run, in a fixed order, before calling
 * Initialize.
 */
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Borland.Vcl.Units
{
    public sealed class WinUtils 
	{
        #region Variables Declaration section
        
        /// <summary>
        /// Filled once by the static constructor and visible across the assembly.
        /// </summary>
        internal static tagWNDCLASS UtilWindowClass;
        #endregion Variables Declaration section

        static WinUtils()
		{
			tagWNDCLASS temp;
			temp.style = 0;
			// Windows of this class get only default message handling.
			temp.lpfnWndProc = new TFNWndProc(Windows.DefWindowProc);
			temp.cbClsExtra = 0;
			temp.cbWndExtra = 0;
			temp.hInstance = 0;
			temp.hIcon = 0u;
			temp.hCursor = 0u;
			temp.hbrBackground = 0u;
			temp.lpszMenuName = "";
			temp.lpszClassName = "TPUtilWindow";
			UtilWindowClass = temp;
			// The runtime runs each type's static constructor at most once, so these calls only
			// guarantee order.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			Initialize();
		}

		/// <summary>
		/// Called last by the static constructor; does nothing.
		/// </summary>
		public static void Initialize()
		{
		}
    }
}

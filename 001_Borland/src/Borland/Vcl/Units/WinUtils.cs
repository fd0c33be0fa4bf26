/*
 * Fills a shared window-class record for a utility window once, when the type is first used. It
 * then forces several runtime types' static constructors to run and calls an empty Initialize
 * hook. Every field of the record is assigned inside the static constructor.
 */
using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Vcl.Classes;
using Borland.Delphi.Exceptions;
using Borland.Vcl.SysUtils;
using Borland.Delphi.Libs;
using Borland.Delphi.Libs.Multimedia;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Delphi.Consts;
using Borland.Delphi.Libs.D6Compat;
using Borland.Delphi.Types;
using Borland.Delphi.System;
namespace Borland.Vcl.Units {
public sealed class WinUtils {
// static constructor
static WinUtils() {
  UtilWindowClass.style = 0u;
  // Routing messages to the default window procedure gives windows of this class standard default
  // handling.
  UtilWindowClass.lpfnWndProc = new Borland.Delphi.Libs.TFNWndProc(Borland.Vcl.SysUtils.Windows.DefWindowProc);
  UtilWindowClass.cbClsExtra = 0;
  UtilWindowClass.cbWndExtra = 0;
  UtilWindowClass.hInstance = 0;
  UtilWindowClass.hIcon = 0u;
  UtilWindowClass.hCursor = 0u;
  UtilWindowClass.hbrBackground = 0u;
  UtilWindowClass.lpszMenuName = "";
  UtilWindowClass.lpszClassName = "TPUtilWindow";
  // RunClassConstructor runs each listed type's static constructor now, at most once, so their
  // static state exists before Initialize.
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.SysUtils).TypeHandle);
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Windows).TypeHandle);
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Messages).TypeHandle);
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.ActiveX).TypeHandle);
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.SysConst).TypeHandle);
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Types).TypeHandle);
  // Initialize has an empty body, so this call adds no work.
  Initialize();
} // WinUtils
/// <summary>
/// Zero and empty fields here mean no extra bytes, icon, cursor, background brush or menu.
/// </summary>
internal static Borland.Vcl.SysUtils.tagWNDCLASS UtilWindowClass;
public static void Initialize(){
} // Initialize
} // end of class WinUtils
} // end of namespace Borland.Vcl.Units

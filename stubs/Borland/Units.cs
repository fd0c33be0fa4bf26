// Stand-in for the Delphi for .NET runtime units in Borland.Vcl.Units: SysUtils with the routines
// that the kept files call, and the units that the kept unit classes initialize.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class SysUtils
	{
		/// <summary> Short date and long time; the time is left out at midnight. </summary>
		public static string DateTimeToStr(TDateTime ADateTime)
		{
			DateTime value = ADateTime;
			if (value.TimeOfDay == TimeSpan.Zero)
			{
				return value.ToShortDateString();
			}
			return value.ToShortDateString() + " " + value.ToLongTimeString();
		}

		/// <summary> The path up to and with its last separator, '/' or '\'. </summary>
		public static string ExtractFilePath(string FileName)
		{
			if (FileName == null)
			{
				return "";
			}
			return FileName.Substring(0, FileName.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
		}

		public static bool FileExists(string FileName)
		{
			return File.Exists(FileName);
		}

		/// <summary> False when the file is missing or cannot be deleted. </summary>
		public static bool DeleteFile(string FileName)
		{
			try
			{
				if (!File.Exists(FileName))
				{
					return false;
				}
				File.Delete(FileName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary> False when the file cannot be renamed, also when NewName exists. </summary>
		public static bool RenameFile(string OldName, string NewName)
		{
			try
			{
				File.Move(OldName, NewName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static string FloatToStrF(double Value, TFloatFormat Format, int Precision, int Digits)
		{
			return Value.ToString("G" + Precision);
		}

		/// <summary> Raises an error when S is not a number. </summary>
		public static double StrToFloat(string S)
		{
			double result;
			if (!double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
			{
				throw new FormatException("'" + S + "' is not a valid floating point value");
			}
			return result;
		}

		/// <summary> S without spaces and control characters at either end. </summary>
		public static string Trim(string S)
		{
			if (S == null)
			{
				return "";
			}
			int first = 0;
			int last = S.Length - 1;
			while (first <= last && S[first] <= ' ')
			{
				first++;
			}
			while (last >= first && S[last] <= ' ')
			{
				last--;
			}
			return S.Substring(first, last - first + 1);
		}
	}

	public sealed class Types
	{
	}

	public sealed class SysConst
	{
	}

	public sealed class Classes
	{
	}

	public sealed class RTLConsts
	{
	}

	public delegate IntPtr TFNWndProc(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

	public struct tagWNDCLASS
	{
		public uint style;
		public TFNWndProc lpfnWndProc;
		public int cbClsExtra;
		public int cbWndExtra;
		public int hInstance;
		public uint hIcon;
		public uint hCursor;
		public uint hbrBackground;
		public string lpszMenuName;
		public string lpszClassName;
	}

	public sealed class Windows
	{
		[DllImport("user32.dll", EntryPoint = "DefWindowProcW")]
		public static extern IntPtr DefWindowProc(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
	}
}

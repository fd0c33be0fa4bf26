// Stand-in for the Delphi for .NET runtime unit Borland.Delphi.System: the routines that the kept
// files call. Some callers name a routine differently at the same call site; those names are
// listed beside it and do the same.
using System;
using System.IO;
using System.Text;

namespace Borland.Delphi.Units
{
	public sealed class System
	{
		// Text record modes: closed, open for output, open for appending.
		internal const ushort fmClosed = 55216;
		internal const ushort fmOutput = 55218;
		internal const ushort fmInOut = 55219;

		/// <summary> Encoding of byte strings and of text files read. </summary>
		public static Encoding AnsiEncoding = Encoding.Default;

		/// <summary> Result code of the last failed I/O routine; 0 when none failed. </summary>
		internal static int InOutRes;

		/// <summary> The exception being handled. </summary>
		public static Exception CurrentException;

		/// <summary> Command-line argument Index; 0 is the program. "" when there is none. </summary>
		public static string ParamStr(int Index)
		{
			string[] args = Environment.GetCommandLineArgs();
			if (Index < 0 || Index >= args.Length)
			{
				return "";
			}
			return args[Index];
		}

		/// <summary> Ordinal comparison; nil counts as "". </summary>
		public static int WStrCmp(string Left, string Right)
		{
			return string.CompareOrdinal(Left ?? "", Right ?? "");
		}

		public static int StringCompare(string Left, string Right)
		{
			return WStrCmp(Left, Right);
		}

		/// <summary>
		/// Count characters from the 1-based Index; the part beyond the string is left out.
		/// </summary>
		public static string Copy(string S, int Index, int Count)
		{
			if (S == null)
			{
				return "";
			}
			if (Index < 1)
			{
				Index = 1;
			}
			if (Index > S.Length || Count <= 0)
			{
				return "";
			}
			if (Count > S.Length - Index + 1)
			{
				Count = S.Length - Index + 1;
			}
			return S.Substring(Index - 1, Count);
		}

		/// <summary> 1-based position of Substr in S, or 0. </summary>
		public static int Pos(string Substr, string S)
		{
			if (string.IsNullOrEmpty(Substr) || S == null)
			{
				return 0;
			}
			return S.IndexOf(Substr, StringComparison.Ordinal) + 1;
		}

		public static void AssignFile(ref Text t, string FileName)
		{
			if (t == null)
			{
				t = new Text();
			}
			t.Factory = new FileTextDevice();
			t.Filename = FileName;
			t.Mode = fmClosed;
		}

		public static void AssignFile<T>(out T t, string FileName) where T : Text, new()
		{
			t = new T();
			Text text = t;
			AssignFile(ref text, FileName);
		}

		/// <summary> Opens the file for writing at its end. </summary>
		public static void Append(Text t)
		{
			OpenText(t, fmInOut);
		}

		/// <summary> Creates the file, or empties it, and opens it for writing. </summary>
		public static void Rewrite(Text t)
		{
			OpenText(t, fmOutput);
		}

		public static void CloseFile(Text t)
		{
			int result = t.Factory.Close(t);
			if (result != 0)
			{
				SetInOutRes(result);
			}
		}

		/// <summary> Returns the pending I/O result code and clears it. </summary>
		public static int IOResult()
		{
			int result = InOutRes;
			InOutRes = 0;
			return result;
		}

		/// <summary> Raises the pending I/O error, if any, and clears it. </summary>
		public static void IOTest()
		{
			int result = IOResult();
			if (result != 0)
			{
				throw new IOException("I/O error " + result);
			}
		}

		public static void SetInOutRes(int Code)
		{
			InOutRes = Code;
		}

		/// <summary>
		/// Integer value of S. Code is 0 on success, otherwise the 1-based position of the first
		/// character that does not fit.
		/// </summary>
		public static int ValLong(string S, ref int Code)
		{
			int result;
			Code = int.TryParse(S, out result) ? 0 : BadPosition(S);
			return result;
		}

		public static long ValInt64(string S, ref int Code)
		{
			long result;
			Code = long.TryParse(S, out result) ? 0 : BadPosition(S);
			return result;
		}

		public static ulong ValUInt64(string S, ref int Code)
		{
			ulong result;
			Code = ulong.TryParse(S, out result) ? 0 : BadPosition(S);
			return result;
		}

		public static byte[] Ansi(string S)
		{
			return AnsiEncoding.GetBytes(S ?? "");
		}

		public static string AnsiToWide(byte[] S)
		{
			return S == null ? "" : AnsiEncoding.GetString(S);
		}

		/// <summary> Copy for byte strings, with the rules of Copy. </summary>
		public static byte[] AnsiCopy(byte[] S, int Index, int Count)
		{
			int length = S == null ? 0 : S.Length;
			if (Index < 1)
			{
				Index = 1;
			}
			if (Index > length || Count <= 0)
			{
				return new byte[0];
			}
			if (Count > length - Index + 1)
			{
				Count = length - Index + 1;
			}
			byte[] result = new byte[Count];
			Array.Copy(S, Index - 1, result, 0, Count);
			return result;
		}

		/// <summary> Stores S in the short string Dest, cut to MaxLen characters. </summary>
		public static void AssignShortString(ref byte[] Dest, int MaxLen, byte[] S)
		{
			int length = S.Length < MaxLen ? S.Length : MaxLen;
			if (Dest == null || Dest.Length < length + 1)
			{
				Dest = new byte[length + 1];
			}
			Dest[0] = (byte)length;
			Array.Copy(S, 0, Dest, 1, length);
		}

		public static void SetString(ref byte[] Dest, byte[] S)
		{
			Dest = (byte[])S.Clone();
		}

		public static string ShortToWide(byte[] S)
		{
			return S == null || S.Length == 0 ? "" : AnsiEncoding.GetString(S, 1, S[0]);
		}

		private static void OpenText(Text t, ushort Mode)
		{
			int result = t.Factory.Open(t, Mode);
			if (result != 0)
			{
				SetInOutRes(result);
			}
		}

		private static int BadPosition(string S)
		{
			S = S ?? "";
			for (int i = 0; i < S.Length; i++)
			{
				if (!char.IsDigit(S[i]) && !(i == 0 && (S[i] == '-' || S[i] == '+')))
				{
					return i + 1;
				}
			}
			// Only digits, but too many for the type, or nothing at all.
			return S.Length > 0 ? S.Length : 1;
		}
	}
}

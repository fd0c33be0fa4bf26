// Stand-in for the Delphi for .NET runtime (Borland.Vcl): TIniFile of the IniFiles unit, the
// Exception class methods, and TFloatFormat of SysUtils.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
	public enum TFloatFormat
	{
		ffGeneral
	}

	public class TCustomIniFile
	{
	}

	public class EIniFileException : Exception
	{
	}

	/// <summary>
	/// An INI file read and written by the Windows profile rules: section and key names are
	/// compared without case and trimmed, values are trimmed, a missing file or key gives the
	/// default, and each WriteString goes to the file at once.
	/// </summary>
	public class TIniFile : TCustomIniFile
	{
		private string FFileName;

		public TIniFile(string FileName)
		{
			FFileName = FileName;
		}

		public string ReadString(string Section, string Ident, string Default)
		{
			List<string> lines = ReadLines();
			int line = FindKey(lines, Ident, FindSection(lines, Section));
			if (line < 0)
			{
				return Default;
			}
			return lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
		}

		public void WriteString(string Section, string Ident, string Value)
		{
			List<string> lines = ReadLines();
			string entry = Ident.Trim() + "=" + (Value ?? "");
			int section = FindSection(lines, Section);
			int line = FindKey(lines, Ident, section);
			if (line >= 0)
			{
				lines[line] = entry;
			}
			else if (section >= 0)
			{
				// After the section's last entry, before any blank lines that end it.
				int end = SectionEnd(lines, section);
				while (end > section + 1 && lines[end - 1].Trim().Length == 0)
				{
					end--;
				}
				lines.Insert(end, entry);
			}
			else
			{
				lines.Add("[" + Section.Trim() + "]");
				lines.Add(entry);
			}
			StringBuilder text = new StringBuilder();
			foreach (string s in lines)
			{
				text.Append(s).Append("\r\n");
			}
			File.WriteAllBytes(FFileName, Encoding.Default.GetBytes(text.ToString()));
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		private List<string> ReadLines()
		{
			if (!File.Exists(FFileName))
			{
				return new List<string>();
			}
			return new List<string>(File.ReadAllLines(FFileName, Encoding.Default));
		}

		/// <summary> Index of the section's header line, or -1. </summary>
		private static int FindSection(List<string> lines, string Section)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				string name = SectionName(lines[i]);
				if (name != null && string.Equals(name, Section.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary> Index of the key's line in the section that starts at line section, or -1. </summary>
		private static int FindKey(List<string> lines, string Ident, int section)
		{
			if (section < 0)
			{
				return -1;
			}
			int end = SectionEnd(lines, section);
			for (int i = section + 1; i < end; i++)
			{
				int equals = lines[i].IndexOf('=');
				if (equals >= 0 && string.Equals(lines[i].Substring(0, equals).Trim(), Ident.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private static int SectionEnd(List<string> lines, int section)
		{
			int i = section + 1;
			while (i < lines.Count && SectionName(lines[i]) == null)
			{
				i++;
			}
			return i;
		}

		/// <summary> The name in a "[name]" line, or null for any other line. </summary>
		private static string SectionName(string line)
		{
			string s = line.Trim();
			int close = s.IndexOf(']');
			if (s.StartsWith("[") && close > 0)
			{
				return s.Substring(1, close - 1).Trim();
			}
			return null;
		}
	}

	/// <summary> The Exception constructors and methods called through a class reference. </summary>
	public sealed class ExceptionHelper
	{
		public static Exception CreateFmt(TClass Self, string Msg, params object[] Args)
		{
			return Create(Self, string.Format(Msg, Args));
		}

		public static Exception CreateHelp(TClass Self, string Msg, int AHelpContext)
		{
			Exception result = Create(Self, Msg);
			result.HelpLink = AHelpContext.ToString();
			return result;
		}

		public static Exception CreateFmtHelp(TClass Self, string Msg, object[] Args, int AHelpContext)
		{
			return CreateHelp(Self, string.Format(Msg, Args), AHelpContext);
		}

		public static int HResult(Exception E)
		{
			return E.HResult;
		}

		private static Exception Create(TClass Self, string Msg)
		{
			return (Exception)Activator.CreateInstance(TObjectHelper.ClassInfo(Self), Msg);
		}
	}
}

/*
 * Delphi-style text file input and output over .NET readers and writers. Text holds the file name,
 * a mode and a TextReader or TextWriter; FileTextDevice.Open creates the stream that suits the
 * requested mode and stores that mode, and Close flushes, closes the base streams and resets Mode
 * to 55216. Read methods require Mode 55217 and write methods pass a mask test against 55218; when
 * a check fails they record an I/O result through SetInOutRes rather than throw. Numeric reads
 * share one pattern: SeekEof skips leading whitespace, a token runs until a character at or below
 * code 32, and a parser converts it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
namespace Borland.Delphi
{
	/// <summary>
	/// Callers reach the stream state through the public fields, and the class opens nothing
	/// itself, so Reader and Writer stay null until a factory such as FileTextDevice.Open fills
	/// them.
	/// </summary>
	[TUnitName("Borland.Delphi.System")]
	public class Text
	{
		/// <summary>
		/// Open copies the requested mode here, so 55217 goes with a reader and 55218 or 55219 with
		/// a writer; Close sets 55216.
		/// </summary>
		public ushort Mode;
		public ushort Flags;
		public ITextDeviceFactory Factory;
		/// <summary>
		/// Open sets this only when it makes a reader and clears it when it makes a writer; Close
		/// clears it too.
		/// </summary>
		public TextReader Reader;
		/// <summary>
		/// Open sets this only when it makes a writer and clears it when it makes a reader; Close
		/// clears it too.
		/// </summary>
		public TextWriter Writer;
		/// <summary>
		/// Path that FileTextDevice.Open hands to the StreamReader or StreamWriter constructor, so
		/// it must be set before Open.
		/// </summary>
		public string Filename;
		
		/* "class var DefaultTextLineBreakStyle: TTextLineBreakStyle" */
		public static TTextLineBreakStyle DefaultTextLineBreakStyle;
		
		/* Constructors & destructors "constructor TTextFileDevice.Create" */
		public Text()
		{
		}

		#region Methods

        public void Flush()
		{
			// With no writer, as for a file opened for reading or already closed, Flush does
			// nothing.
			if (this.Writer != null)
			{
				Writer.Flush();
			}
		}

		/* "function TTextFileDevice.Eof: boolean" */
		public bool Eof()
		{
			// Peek leaves the character in place, so Eof can be asked repeatedly; with no reader
			// the answer is false, not true.
			bool result = Reader != null && Reader.Peek() == -1;
			return result;
		}

		
		/* "function TTextFileDevice.Eoln: boolean" */
		public bool Eoln()
		{
			// Without a reader the result stays false.
			bool result = false;
			if (this.Reader != null)
			{
				int theChar = this.Reader.Peek();
				if (theChar != -1)
				{
					switch ((char)theChar)
					{
						case '\n':
						case '\r':
						case '\u001a':
						{
							result = true;
							break;
						}
						default:
						{
							result = false;
							break;
						}
					}
				}
				else
				{
					// Running out of input also counts as end of line.
					result = true;
				}
			}
			return result;
		}

		/* "function TTextFileDevice.SeekEof: boolean" */
		public bool SeekEof()
		{
			// In any mode other than 55217 it records result 104 and returns true, which the
			// numeric reads treat like end of input.
			if (this.Mode != 55217)
			{
				Borland.Delphi.Units.System.SetInOutRes(104);
				return true;
			}
			int theChar = this.Reader.Peek();
			while (theChar != -1 && theChar != '\u001a' && theChar <= 32)
			{
				this.Reader.Read();
				theChar = this.Reader.Peek();
			}
			bool result = theChar == '\u001a' || theChar == -1;
			return result;
		}


		/* "function TTextFileDevice.SeekEoln: boolean" */
		public bool SeekEoln()
		{
			bool result = false;
			if (this.Mode == 55217)
			{
				int theChar = this.Reader.Peek();
				// -1 is below ' ', so end of input enters the loop and returns true. Spaces and
				// tabs are consumed but a line break is not, and a printable character ends the
				// loop with false. Example: "  \r\nx" consumes two spaces and returns true with
				// the reader at '\r'.
				while (theChar <= ' ')
				{
					if (theChar == -1 || theChar == '\n' || theChar == '\r' || theChar == '\u001a')
					{
						result = true;
						break;
					}
					this.Reader.Read();
					theChar = this.Reader.Peek();
				}
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(104);
			}
			return result;
		}

		/* "function TTextFileDevice.ReadAnsiChar: Borland.Delphi.System.AnsiChar" */
		public AnsiChar ReadAnsiChar()
		{
			AnsiChar result = ((AnsiChar)((byte)this.ReadWideChar()));
			return result;
		}
		
		/* "function TTextFileDevice.ReadWideChar: char" */
		public char ReadWideChar()
		{
			char result;
			if (this.Mode == 55217)
			{
				int theChar = Reader.Read();
				if (theChar == -1)
				{
					result = '\u001a';
				}
				else
				{
					result = ((char)(theChar));
				}
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(104);
				result = '\u001a';
			}
			return result;
		}

		
		/* "function TTextFileDevice.ReadInteger: System.Int32" */
		public int ReadInteger()
		{
			int result;
			StringBuilder theNumber;
			int theChar;
			int theCount;
			int theCode = 0;

			// SeekEof has already skipped leading whitespace, so the peeked character is the
			// token's first and is consumed here.
			if (SeekEof() == false)
			{
                theChar = this.Reader.Peek();
				Reader.Read();
			}
			else
			{
				theChar = (this.Mode == 55217) ? Reader.Read() : -1;
			}
			if ((char)theChar != '\u001a' && theChar != -1)
			{
				theNumber = new StringBuilder(32);
				theNumber.Append((char)theChar);
				theCount = 1;
				// The token ends before any character at or below code 32, end of input included,
				// and that character is left unread. theCount starts at 1 and the loop continues
				// while it is at most 32, so at most 33 characters are taken and the rest of a
				// longer token stays for the next read. Example: "  -42 7" yields "-42" and leaves
				// " 7".
				do
				{
                    if (Reader.Peek() <= 32) { break; }
					theNumber.Append((char)Reader.Read());
					theCount ++;
				} while (theCount <= 32);
				result = Borland.Delphi.Units.System.ValLong(theNumber.ToString(), ref theCode);

				// A nonzero code from ValLong records result 106, and whatever value ValLong
				// returned is still passed back.
				if (theCode != 0)
				{
					Borland.Delphi.Units.System.SetInOutRes(106);
				}
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/* "function TTextFileDevice.ReadInt64: Borland.Delphi.System.Int64" */
		public long ReadInt64()
		{
			long result;
			StringBuilder theNumber;
			int theChar;
			int theCount;
			int theCode = 0;

            // Same whitespace skipping and token gathering as ReadInteger; only the parser,
            // ValInt64, differs.
            if (SeekEof() == false)
			{
				theChar = this.Reader.Peek();
                this.Reader.Read();
			}
			else
			{
				theChar = (this.Mode == 55217) ? Reader.Read() : -1;
			}
			if ((char)theChar != '\u001a' && theChar != -1)
			{
				theNumber = new StringBuilder(32);
				theNumber.Append((char)theChar);
				theCount = 1;
				do
				{  
					if (Reader.Peek() <= 32) { break; }
				    theNumber.Append((char)Reader.Read());
				    theCount ++;
				} while (theCount <= 32);
				result = Borland.Delphi.Units.System.ValInt64(theNumber.ToString(), ref theCode);

				if (theCode != 0)
				{
					Borland.Delphi.Units.System.SetInOutRes(106);
				}
			}
			else
			{
				result = (long)0;
			}
			return result;
		}
		
		/* "function TTextFileDevice.ReadUInt64: Borland.Delphi.System.UInt64" */
		public ulong ReadUInt64()
		{
			ulong result;
			StringBuilder theNumber;
			int theChar;
			int theCount;
			int theCode = 0;

			// Same token rules as ReadInteger with ValUInt64 as the parser; a leading '-' reaches
			// the parser unchanged.
			if (SeekEof() == false)
			{
                theChar = this.Reader.Peek();
				Reader.Read();
			}
			else
			{
				theChar = (this.Mode == 55217) ? Reader.Read() : -1;
			}
			if ((char)theChar != '\u001a' && theChar != -1)
			{
				theNumber = new StringBuilder(32);
				theNumber.Append((char)theChar);
				theCount = 1;
				do
				{
					if (Reader.Peek() <= 32) { break; }
					theNumber.Append((char)Reader.Read());
					theCount ++;
				} while (theCount <= 32);
				result = Borland.Delphi.Units.System.ValUInt64(theNumber.ToString(), ref theCode);

				if (theCode != 0)
				{
					Borland.Delphi.Units.System.SetInOutRes(106);
				}
			}
			else
			{
				result = (ulong)0;
			}
			return result;
		}

		/* "function TTextFileDevice.ReadAnsiString: Borland.Delphi.System.AnsiString" */
		public AnsiString ReadAnsiString()
		{
			AnsiString result;
			// Reads the rest of the line and converts it through Ansi; as in ReadWideString, the
			// line break stays unread.
			result.Data = Borland.Delphi.Units.System.Ansi(ReadWideString());
			return result;
		}
		/* "function TTextFileDevice.ReadWideString: string" */
		public string ReadWideString()
		{
			string result;
			int theChar;
			StringBuilder StrBuilder;

			if (this.Mode == 55217)
			{
				StrBuilder = new StringBuilder(256);
			    theChar = Reader.Peek();
				// Stops before CR or LF without consuming it, so repeated calls on the same break
				// return empty strings until ReadLn skips it. Example: "ab\r\ncd" returns "ab" and
				// leaves the reader at '\r'.
				while (theChar != 10 && theChar != 13)
				{
					theChar = Reader.Read();
					// End of input ends the string without any line break, and an empty input
					// gives an empty string.
					if (theChar == -1) { break; }
					StrBuilder.Append((char)theChar);
					theChar = Reader.Peek();
				}
				result = StrBuilder.ToString();
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(104);
				result = "";
			}
			return result;
		}

		/* "function TTextFileDevice.ReadShortString(maxLen: Borland.Delphi.System.Integer): Borland.Delphi.System.ShortString" */
		public ShortString ReadShortString(int maxLen)
		{
			ShortString result;
			result.Data = new byte[256];
			byte[] TempData = new byte[256];
			// Keeps at most maxLen characters from position 1 and stores them through
			// AssignShortString with 255 as the limit; the whole line has already been consumed,
			// so characters past maxLen are dropped.
			Borland.Delphi.Units.System.AssignShortString(ref TempData, 255, Borland.Delphi.Units.System.AnsiCopy(ReadAnsiString().Data, 1, maxLen));
			Borland.Delphi.Units.System.SetString(ref result.Data, TempData);
			return result;
		}

		/* "function TTextFileDevice.ReadFloat: System.Double" */
		public double ReadFloat()
		{
			double result;
			StringBuilder theNumber;
			int theChar;
			int theCount;

            if (SeekEof() == false)
			{
				theChar = this.Reader.Peek();
                this.Reader.Read();
			}
			else
			{
				theChar = (this.Mode == 55217) ? Reader.Read() : -1;
			}
            if ((char)theChar != '\u001a' && theChar != -1)
			{
				theNumber = new StringBuilder(64);
				theNumber.Append((char)theChar);
				theCount = 1;
				// Same gathering as ReadInteger, but the theCount limit of 64 allows up to 65
				// characters.
				do
				{
					if (Reader.Peek() <= 32) { break; }
			        theNumber.Append((char)Reader.Read());
	                theCount ++;
				} while (theCount <= 64);
				// Parses with the invariant culture, so "2.5" and "1e3" are accepted whatever the
				// system culture, while "2,5" fails, records 106 and leaves result at the 0 that
				// TryParse sets.
				if (!System.Double.TryParse(theNumber.ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.Float,
					NumberFormatInfo.InvariantInfo, out result))
				{
					Borland.Delphi.Units.System.SetInOutRes(106);
				}
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/* "procedure TTextFileDevice.ReadLn" */
		public void ReadLn()
		{
			if (Mode == 55217)
			{
				// Discards everything up to and including the next line break, which
				// ReadWideString and the numeric reads leave in place.
				Reader.ReadLine();
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(104);
			}
		}

		/* "function TTextFileDevice.WriteAnsiChar(Ch: Borland.Delphi.System.AnsiChar; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteAnsiChar(AnsiChar Ch, int Width)
		{
			// The byte value becomes the char code directly with no code page conversion, so byte
			// 0xE9 writes U+00E9.
			Text result = WriteWideChar((char)((byte)Ch), Width);
			return result;
		}

		
		/* "function TTextFileDevice.WriteWideChar(Ch: char; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteWideChar(char Ch, int Width)
		{
			// The mask test passes for 55218 and 55219 but not for 55216 or 55217; a failed test
			// records 105 and writes nothing.
			if ((this.Mode & 55218) == 55218)
			{
				// Pads on the left to Width: Width 3 and 'x' write "  x", while Width 0 or 1
				// writes the character alone.
				if (Width > 1)
				{
					this.WriteSpaces(Width - 1);
				}
				Writer.Write(Ch);
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(105);
			}
			// Returning this lets calls chain, as AppendLog does with
			// WriteWideString(...).WriteLn().
			Text result = this;
			return result;
		}

		
		/* "function TTextFileDevice.WriteBoolean(Val: boolean; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteBoolean(bool Val, int Width)
		{
			Text result;
			if (Val)
			{
				// Writes exactly "True" or "False", right-aligned to Width by WriteWideString.
				result = WriteWideString("True", Width);
			}
			else
			{
				result = WriteWideString("False", Width);
			}
			return result;
		}

		/* "function TTextFileDevice.WriteInteger(Val: System.Int32; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteInteger(int Val, int Width)
		{
			Text result = WriteWideString(System.Convert.ToString(Val), Width);
			return result;
		}
		
		/* "function TTextFileDevice.WriteWideString(const S: string; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteWideString([In]string S, int Width)
		{
			if ((this.Mode & 55218) == 55218)
			{
				// Right-aligns S: Width 6 and "True" give two spaces then "True". A string longer
				// than Width makes the count negative, which WriteSpaces ignores, so nothing is
				// cut; a null S counts as length 0.
				if (Width > 0)
				{
					this.WriteSpaces(Width - (S ?? "").Length);
				}
				Writer.Write(S);
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(105);
			}
			Text result = this;
			return result;
		}

		
		/* "function TTextFileDevice.WriteAnsiString(const S: Borland.Delphi.System.AnsiString; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteAnsiString([In]AnsiString S, int Width)
		{
			// The ANSI bytes are turned into a string by AnsiToWide before the shared width
			// handling.
			Text result = WriteWideString(Borland.Delphi.Units.System.AnsiToWide(S.Data), Width);
			return result;
		}

		/* "function TTextFileDevice.WriteShortString(const s: Borland.Delphi.System.ShortString; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteShortString([In]ShortString s, int Width)
		{
			Text result = WriteWideString(Borland.Delphi.Units.System.ShortToWide(s.Data), Width);
			return result;
		}

		/* "function TTextFileDevice.WriteFloat(Val: System.Double; Width: Borland.Delphi.System.Integer; Prec: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteFloat(double Val, int Width, int Prec)
		{
			Text result;
			// With Prec above 0 the format string aligns by itself: Val 3.14159, Width 8, Prec 2
			// builds "{0,8:F2}" and yields "    3.14", so WriteWideString adds no further spaces.
			// String.Format uses the current culture here, unlike ReadFloat's invariant parse, so
			// the decimal separator can differ.
			if (Prec > 0)
			{
			    result = WriteWideString(System.String.Format("{0," + Width + ":F" + Prec + "}", Val), Width);
			}
			else
			{
				// Prec 0 or below gives scientific form with 14 decimals and a 4-digit exponent:
				// 1234.5 becomes "1.23450000000000E+0003", which is then padded to Width.
				result = WriteWideString(Val.ToString("0." + new System.String('0', 15 - 1) + "E+" + new System.String('0', 5 - 1)), Width);
			}
			return result;
		}
		
		/* "function TTextFileDevice.WriteInt64(Val: Borland.Delphi.System.Int64; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteInt64(long Val, int Width)
		{
			Text result = WriteWideString(System.Convert.ToString(Val), Width);
			return result;
		}

		/* "function TTextFileDevice.WriteUInt64(Val: Borland.Delphi.System.UInt64; Width: Borland.Delphi.System.Integer): Borland.Delphi.System.TTextFileDevice" */
		public Text WriteUInt64(ulong Val, int Width)
		{
			Text result = WriteWideString(System.Convert.ToString(Val), Width);
			return result;
		}

		/* "procedure TTextFileDevice.WriteLn" */
		public void WriteLn()
		{
			// Same mask test as WriteWideChar; the line break written is the writer's NewLine.
			if ((((ushort)Mode) & 55218) == 55218)
			{
				// Flushes after every line, so each line reaches the file at once.
				Writer.WriteLine();
				this.Writer.Flush();
			}
			else
			{
				Borland.Delphi.Units.System.SetInOutRes(105);
			}
		}
		#endregion

		#region Procedures and functions

		/* "procedure WriteSpaces(Count: Borland.Delphi.System.Integer)" */
		protected internal void WriteSpaces(int Count)
		{
			// Zero or negative counts write nothing, which lets callers pass Width minus a length
			// without checking it first.
			if (Count > 0)
			{
                this.Writer.Write(new System.String(' ', Count));
			}
		}
		#endregion

		static Text()
		{
			// Forces the Borland.Delphi.Units.System class constructor to run before the default
			// line break style is set, so that unit's setup comes first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			DefaultTextLineBreakStyle = TTextLineBreakStyle.tlbsCRLF;
		}
		/* "The class TTextFileDevice" */
		[System.Runtime.InteropServices.ComVisibleAttribute(false), System.CLSCompliantAttribute(false)]
		public class TextClass : DelphiObjectClass
		{
			/// <summary>
			/// Touching the class reference runs Text's static constructor first.
			/// </summary>
			static TextClass() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Text).TypeHandle); 	}
			public TextClass() 
			{ 
				FInstanceTypeHandle = typeof(Text).TypeHandle; 
			}
			public static Borland.Delphi.Text.TextClass Prototype  = new Text.TextClass();
			public virtual object CreateInstance ( ) // c'tor
			{
				object result = new Text();
				return result;
			}
		}

		#region Methods of TObject

		/* "procedure TObject.Free" */
		public void Free() { TObjectHelper.Free(this); }
		#endregion

		#region Class methods

		/* "function TObject.ClassType" */
		[return: TAliasType(typeof(DelphiObjectClass))]
		public DelphiObjectClass ClassType() { return TObjectHelper.ClassType(this); }

		/* "function TObject.ClassName" */
		[TMethod(4u)]
		public static System.String ClassName(Text.TextClass Self) { return TObjectHelper.ClassName(Self); }

		/* "function TObject.ClassNameIs" */
		[TMethod(4u)]
		public static System.Boolean ClassNameIs(Text.TextClass Self, [In]System.String Name) { return TObjectHelper.ClassNameIs(Self, Name); }

		/* "function TObject.ClassParent" */
		[TMethod(4u)]
		[return: TAliasType(typeof(DelphiObjectClass))]
		public static DelphiObjectClass ClassParent(Text.TextClass Self) { return TObjectHelper.ClassParent(Self); }

		/* "function TObject.ClassInfo" */
		[TMethod(4u)]
		public static System.Type ClassInfo(Text.TextClass Self) { return TObjectHelper.ClassInfo(Self); }

		/* "function TObject.InheritsFrom" */
		[TMethod(4u)]
		public static System.Boolean InheritsFrom(Text.TextClass Self, DelphiObjectClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }

		/* "function TObject.MethodAddress" */
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(Text.TextClass Self, [In]System.String AName) { return TObjectHelper.MethodAddress(Self, AName); }

		/* "function TObject.MethodName" */
		[TMethod(4u)]
		public static System.String MethodName(Text.TextClass Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		#endregion
		#region Inherited methods

		/* "function TObject.FieldAddress" */
		public object FieldAddress([In]System.String AName) { return TObjectHelper.FieldAddress(this, AName); }

		/* "procedure TObject.Dispatch" */
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		#endregion
	}

	/// <summary>
	/// Binds a Text to a file on disk; the factory holds no state of its own, and all state lives
	/// in the Text passed in.
	/// </summary>
	internal class FileTextDevice : ITextDeviceFactory
	{
		/// <summary>
		/// Leaves the Text closed whatever its mode and returns 0 whenever it completes; a Text
		/// with neither stream just has its fields reset.
		/// </summary>
		public int Close(Text t)
		{
			int result;
			// Only the base streams are closed, after the StreamWriter's own buffer is flushed.
			// The casts require Reader and Writer to be a StreamReader and a StreamWriter.
			if (t.Reader != null) ((StreamReader)t.Reader).BaseStream.Close();
			if (t.Writer != null)
			{
				t.Writer.Flush();
				((StreamWriter)t.Writer).BaseStream.Close();
			}
			t.Reader = null;
			t.Writer = null;
            // 55216 is at or below the 55219 limit that Open checks, so a closed Text can be
            // opened again.
            t.Mode = 55216;
			result = 0;
			return result;
		}

		public int Open(Text t, ushort Mode)
		{
			int result = 0;
            // A Text whose mode is above 55219 is left untouched and still gets 0 back.
            if (t.Mode <= 55219)
            {
                if (Mode == 55217)
                {
                    // The true argument lets the reader switch from AnsiEncoding to whatever
                    // encoding a byte order mark at the start of the file names.
                    t.Reader = new StreamReader(t.Filename, Borland.Delphi.Units.System.AnsiEncoding, true);
                    t.Writer = null;
                }
                else if (((Mode) & 55218) == 55218)
                {
                    // A writer is made for modes 55218 and 55219. Only 55219 appends; 55218
                    // creates or truncates the file. It writes with the ANSI encoding that reads use.
                    // Exceptions from the stream constructors reach the caller.
                    t.Writer = new StreamWriter(t.Filename, Mode == 55219, Borland.Delphi.Units.System.AnsiEncoding);
                    t.Reader = null;
                }
                // result is still 0 here, so the requested mode is stored. Because this comes
                // after the stream constructors, a throwing constructor leaves the old mode in
                // place; a mode that is neither 55217 nor passes the writer mask is stored with
                // the streams unchanged.
                if (result == 0)
                {
                    t.Mode = Mode;
                }
            }
			return result;
		}

		/// <summary>
		/// Runs the Borland.Delphi.Units.System class constructor before FileTextDevice is first
		/// used.
		/// </summary>
		static FileTextDevice() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle); 	}
		[System.Runtime.InteropServices.ComVisibleAttribute(false), System.CLSCompliantAttribute(false)]
		protected internal class FileTextDeviceClass : DelphiObjectClass
		{
			static FileTextDeviceClass() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FileTextDevice).TypeHandle); 	}
			public FileTextDeviceClass() 
			{ 
				FInstanceTypeHandle = typeof(FileTextDevice).TypeHandle; 
			}
			public static Borland.Delphi.FileTextDevice.FileTextDeviceClass Prototype  = new FileTextDevice.FileTextDeviceClass();
			public virtual object CreateInstance ( ) // c'tor
			{
				object result = new FileTextDevice();
				return result;
			}
		}

		#region Methods of TObject

		/* "procedure TObject.Free" */
		public void Free() { TObjectHelper.Free(this); }
		#endregion

		#region Class methods

		/* "function TObject.ClassType" */
		[return: TAliasType(typeof(DelphiObjectClass))]
		public DelphiObjectClass ClassType() { return TObjectHelper.ClassType(this); }

		/* "function TObject.ClassName" */
		[TMethod(4u)]
		public static System.String ClassName(FileTextDevice.FileTextDeviceClass Self) { return TObjectHelper.ClassName(Self); }

		/* "function TObject.ClassNameIs" */
		[TMethod(4u)]
		public static System.Boolean ClassNameIs(FileTextDevice.FileTextDeviceClass Self, [In]System.String Name) { return TObjectHelper.ClassNameIs(Self, Name); }

		/* "function TObject.ClassParent" */
		[TMethod(4u)]
		[return: TAliasType(typeof(DelphiObjectClass))]
		public static DelphiObjectClass ClassParent(FileTextDevice.FileTextDeviceClass Self) { return TObjectHelper.ClassParent(Self); }

		/* "function TObject.ClassInfo" */
		[TMethod(4u)]
		public static System.Type ClassInfo(FileTextDevice.FileTextDeviceClass Self) { return TObjectHelper.ClassInfo(Self); }

		/* "function TObject.InheritsFrom" */
		[TMethod(4u)]
		public static System.Boolean InheritsFrom(FileTextDevice.FileTextDeviceClass Self, DelphiObjectClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }

		/* "function TObject.MethodAddress" */
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(FileTextDevice.FileTextDeviceClass Self, [In]System.String AName) { return TObjectHelper.MethodAddress(Self, AName); }

		/* "function TObject.MethodName" */
		[TMethod(4u)]
		public static System.String MethodName(FileTextDevice.FileTextDeviceClass Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		#endregion
		#region Inherited methods

		/* "function TObject.FieldAddress" */
		public object FieldAddress([In]System.String AName) { return TObjectHelper.FieldAddress(this, AName); }

		/* "procedure TObject.Dispatch" */
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		#endregion
	}
}

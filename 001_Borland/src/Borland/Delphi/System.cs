/*
 * Wraps .NET text readers and writers in a text file variable. TextDeviceFactory.Open creates a
 * StreamReader or StreamWriter on Text.Filename for the requested Mode and stores that Mode in the
 * Text. The Text read and write methods then check Mode before touching Reader or Writer. Close
 * flushes and closes the underlying streams and sets Mode to 55216. Errors are recorded as I/O
 * result codes through SetInOutRes rather than thrown, and end of stream shows up as the character
 * 0x1A or as a zero or empty result. Each type carries a nested class-reference object whose
 * static constructor forces the owning type's static constructor, which in turn runs the System
 * unit's.
 */
namespace Borland.Delphi
{
    #region Using directives.
    using System;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    #endregion
    
    /// <summary>
    /// Text file variable. The read methods, SeekEof and SeekEoln require Mode == 55217.
    /// Write methods require a Mode holding all bits of 55218. When the check fails, they record
    /// an I/O result through SetInOutRes and return a neutral value instead of throwing.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    public class Text
    {
        
        /// <summary>
        /// Only 55217 passes the read check. 55218 and 55219 pass the write check (all bits of
        /// 55218), since 55219 is 55218 plus 1 and 55218 is even. 55216, which Close stores, passes
        /// neither check. Open only acts while this is already between 55217 and 55219.
        /// </summary>
        public ushort Mode;
        public ushort Flags;
        public ITextDeviceFactory Factory;
        /// <summary>
        /// Open sets at most one of Reader and Writer and nulls the other; Close nulls both.
        /// </summary>
        public TextReader Reader;
        public TextWriter Writer;
        /// <summary>
        /// Path that Open passes to the StreamReader or StreamWriter constructor.
        /// </summary>
        public string Filename;
        
        /// <summary>
        /// Set to tlbsCRLF by the static constructor.
        /// </summary>
        public static TTextLineBreakStyle DefaultTextLineBreakStyle;
        
        /// <summary>
        /// Does nothing while Writer is null, as after Close or when Open created a reader.
        /// </summary>
        public void Flush()
        {
            if (Writer != null)
            {
                Writer.Flush();
            }
        }
        
        /// <summary>
        /// True only when a reader is open and Peek reports -1, so no characters remain. It is
        /// false with Reader null, and unlike SeekEof it neither checks Mode nor skips anything.
        /// </summary>
        public bool Eof()
        {
            bool Eof_result = false;
            Eof_result = Reader != null && Reader.Peek() == -1;
            return Eof_result;
        }
        
        /// <summary>
        /// Looks at the next character without consuming it. It is true at end of stream and before
        /// a \n, \r or 0x1A, and false before anything else and when Reader is null. It does not
        /// check Mode.
        /// </summary>
        public bool Eoln()
        {
            bool Eoln_result = false;
            int c;
            if (Reader != null)
            {
                c = Reader.Peek();
                if (c != -1)
                {
                    switch ((char)c)
                    {
                        case '\n':
                        case '\r':
                        case (char)(0x1A):
                            Eoln_result = true;
                            break;
                        default:
                            Eoln_result = false;
                            break;
                    }
                }
                else
                {
                    Eoln_result = true;
                }
            }
            return Eoln_result;
        }
        
        /// <summary>
        /// Skips every character up to code 32 except 0x1A, then reports whether the stream is at
        /// its end or at a 0x1A. With Mode other than 55217 it records I/O result 104 and returns
        /// true.
        /// </summary>
        public bool SeekEof()
        {
            bool SeekEof_result = false;
            if (Mode != 55217)
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
                return true;
            }
            // At end of stream Peek gives -1, whose char cast 0xFFFF is above 32, so the loop
            // stops on that test as well as on c != -1. Example: with two spaces and a tab before
            // "12", those three characters are consumed and the result is false with '1' still
            // unread.
            int c = Reader.Peek();
            char c2 = (char)c;
            while (c2 != (char)(0x1A) && c2 <= ((char)(32)) && c != -1)
            {
                Reader.Read();
                c = Reader.Peek();
                c2 = (char)c;
            }
            // A 0x1A is left unread here; the numeric readers consume it afterwards.
            SeekEof_result = (c2 == (char)(0x1A)) || (c == -1);
            return SeekEof_result;
        }
        
        /// <summary>
        /// Skips characters at or below code 32 up to the end of the current line and reports
        /// whether a line end was reached. It consumes neither the line break nor the next
        /// character above 32. End of stream is mapped to 0x1A and so counts as a line end, and a
        /// first character above 32 returns false at once. With Mode other than 55217 it records
        /// I/O result 104 and returns false, where SeekEof returns true.
        /// </summary>
        public bool SeekEoln()
        {
            bool SeekEoln_result = false;
            char c;
            if (Mode == 55217)
            {
                c = Reader.Peek() == -1 ? (char)(0x1A) : (char)Reader.Peek();
                if (c <= ((char)(32)))
                {
                    while (true)
                    {
                        switch (c)
                        {
                            case '\n':
                            case '\r':
                            case (char)(0x1A):
                                SeekEoln_result = true;
                                break;
                        }
                        if (SeekEoln_result)
                        {
                            break;
                        }
                        // Only reached for a character at or below 32 that is not a line end.
                        // Example: with two spaces then \r\n remaining, both spaces are consumed
                        // and the loop stops at \r with true. With two spaces then 'x', it stops
                        // before 'x' with false.
                        Reader.Read();
                        c = Reader.Peek() == -1 ? (char)(0x1A) : (char)Reader.Peek();
                        if (c > ((char)(32)))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
            }
            return SeekEoln_result;
        }
        
        /// <summary>
        /// Goes through ReadWideChar, so its Mode check, I/O result 104 and the 0x1A at end of
        /// stream all apply. The character is then narrowed to a byte before becoming an AnsiChar.
        /// </summary>
        public AnsiChar ReadAnsiChar()
        {
            AnsiChar ReadAnsiChar_result = new AnsiChar();
            ReadAnsiChar_result = (AnsiChar)(byte)ReadWideChar();
            return ReadAnsiChar_result;
        }
        
        /// <summary>
        /// Consumes exactly one character. End of stream and a failed Mode check both give 0x1A, so
        /// the result alone cannot tell them apart; only the failed check records I/O result 104.
        /// </summary>
        public char ReadWideChar()
        {
            char ReadWideChar_result = '\0';
            int c;
            if (Mode == 55217)
            {
                c = Reader.Read();
                if (c == -1)
                {
                    ReadWideChar_result = (char)(0x1A);
                }
                else
                {
                    ReadWideChar_result = (char)c;
                }
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
                ReadWideChar_result = (char)(0x1A);
            }
            return ReadWideChar_result;
        }
        
        /// <summary>
        /// Skips leading characters at or below 32 through SeekEof, then reads one token up to the
        /// next such character and converts it with StrToIntDef. End of data returns 0 without an
        /// I/O result. The separator after the token stays unread.
        /// </summary>
        public int ReadInteger()
        {
            int ReadInteger_result = 0;
            int i;
            int c;
            StringBuilder sb;
            int j = 0;
            if (!SeekEof())
            {
                c = Reader.Peek();
                Reader.Read();
            }
            else
            {
                // SeekEof was true: at end of stream, before a 0x1A, or after a failed Mode check.
                // With Mode 55217 the 0x1A, or -1 at end, is consumed here. Otherwise Reader is
                // not touched and c is -1, so SeekEof's I/O result 104 stands and 0 is returned.
                c = (Mode == 55217) ? Reader.Read() : -1;
            }
            if ((char)c == (char)(0x1A) || c == -1)
            {
                ReadInteger_result = 0;
            }
            else
            {
                sb = new StringBuilder(32);
                sb.Append((char)c);
                // Collects the first character plus at most 32 more, 33 in all, because the body
                // runs with i from 1 to 32. It also stops early when Peek is at or below 32, which
                // includes -1 at end of stream. A longer token is split and its rest is left for
                // the next read.
                i = 1;
                do
                {
                    if (Reader.Peek() <= ((char)(32)))
                    {
                        break;
                    }
                    sb.Append((char)Reader.Read());
                    ++i;
                } while (i <= 32);
                // j starts at 0, and only a nonzero j after StrToIntDef records I/O result 106;
                // the value returned is then whatever StrToIntDef gave.
                ReadInteger_result = Borland.Delphi.Units.System.StrToIntDef(sb.ToString(), ref j);
                if (j != 0)
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            return ReadInteger_result;
        }
        
        /// <summary>
        /// Same token scan and end handling as ReadInteger, converting with StrToInt64Def; a
        /// nonzero j records 106.
        /// </summary>
        public long ReadInt64()
        {
            long ReadInt64_result = (long)0;
            int i;
            int c;
            StringBuilder sb;
            int j = 0;
            if (!SeekEof())
            {
                c = Reader.Peek();
                Reader.Read();
            }
            else
            {
                c = (Mode == 55217) ? Reader.Read() : -1;
            }
            if ((char)c == (char)(0x1A) || c == -1)
            {
                ReadInt64_result = (long)0;
            }
            else
            {
                sb = new StringBuilder(32);
                sb.Append((char)c);
                i = 1;
                do
                {
                    if (Reader.Peek() <= ((char)(32)))
                    {
                        break;
                    }
                    sb.Append((char)Reader.Read());
                    ++i;
                } while (i <= 32);
                ReadInt64_result = Borland.Delphi.Units.System.StrToInt64Def(sb.ToString(), ref j);
                if (j != 0)
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            return ReadInt64_result;
        }
        
        /// <summary>
        /// Same token scan and end handling as ReadInteger, converting with StrToUInt64Def; a
        /// nonzero j records 106.
        /// </summary>
        public ulong ReadUInt64()
        {
            ulong ReadUInt64_result = (ulong)0;
            int i;
            int c;
            StringBuilder sb;
            int j = 0;
            if (!SeekEof())
            {
                c = Reader.Peek();
                Reader.Read();
            }
            else
            {
                c = (Mode == 55217) ? Reader.Read() : -1;
            }
            if ((char)c == (char)(0x1A) || c == -1)
            {
                ReadUInt64_result = (ulong)0;
            }
            else
            {
                sb = new StringBuilder(32);
                sb.Append((char)c);
                i = 1;
                do
                {
                    if (Reader.Peek() <= ((char)(32)))
                    {
                        break;
                    }
                    sb.Append((char)Reader.Read());
                    ++i;
                } while (i <= 32);
                ReadUInt64_result = Borland.Delphi.Units.System.StrToUInt64Def(sb.ToString(), ref j);
                if (j != 0)
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            return ReadUInt64_result;
        }
        
        /// <summary>
        /// Reads the rest of the line through ReadWideString and encodes it with AnsiEncoding, so
        /// the Mode check and the unread line break carry over.
        /// </summary>
        public AnsiString ReadAnsiString()
        {
            AnsiString ReadAnsiString_result = new AnsiString();
            ReadAnsiString_result.Data = Borland.Delphi.Units.System.AnsiEncoding.GetBytes(ReadWideString());
            return ReadAnsiString_result;
        }
        
        /// <summary>
        /// Returns the characters up to, but not including, the next \r or \n, or up to end of
        /// stream. The line break stays unread. A second call without ReadLn therefore returns an
        /// empty string at once, because Peek already sees the \r or \n.
        /// </summary>
        public string ReadWideString()
        {
            string ReadWideString_result;
            int c;
            StringBuilder sb;
            if (Mode == 55217)
            {
                sb = new StringBuilder(256);
                c = Reader.Peek();
                // Entered even when Peek is -1; the Read then returns -1 and the break ends the
                // loop with an empty result.
                while (c != 10 && c != 13)
                {
                    c = Reader.Read();
                    if (c == -1)
                    {
                        break;
                    }
                    sb.Append((char)c);
                    c = Reader.Peek();
                }
                ReadWideString_result = sb.ToString();
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
                ReadWideString_result = "";
            }
            return ReadWideString_result;
        }
        
        /// <summary>
        /// Copy takes at most maxLen bytes from position 1 of the line that ReadAnsiString read.
        /// ShortStringAssign stores them in a 256-byte buffer with 255 as its limit, and CopyArray
        /// moves that buffer into the result's own 256-byte array.
        /// </summary>
        public ShortString ReadShortString(int maxLen)
        {
            ShortString ReadShortString_result = new ShortString();
            ReadShortString_result.Data = new byte[256];
            byte[] buffer = new byte[256];
            Borland.Delphi.Units.System.ShortStringAssign(ref buffer, 255, Borland.Delphi.Units.System.Copy(ReadAnsiString().Data, 1, maxLen));
            Borland.Delphi.Units.System.CopyArray(ref ReadShortString_result.Data, buffer);
            return ReadShortString_result;
        }
        
        /// <summary>
        /// Same token scan as ReadInteger, but it allows the first character plus up to 64 more, 65
        /// in all. A failed parse records I/O result 106 and returns 0.0, since TryParse sets its
        /// out value to 0.
        /// </summary>
        public double ReadFloat()
        {
            double ReadFloat_result = 0.0;
            int i;
            int c;
            StringBuilder sb;
            if (!SeekEof())
            {
                c = Reader.Peek();
                Reader.Read();
            }
            else
            {
                c = (Mode == 55217) ? Reader.Read() : -1;
            }
            if ((char)c == (char)(0x1A) || c == -1)
            {
                ReadFloat_result = 0.0;
            }
            else
            {
                sb = new StringBuilder(64);
                sb.Append((char)c);
                i = 1;
                do
                {
                    if (Reader.Peek() <= ((char)(32)))
                    {
                        break;
                    }
                    sb.Append((char)Reader.Read());
                    ++i;
                } while (i <= 64);
                // The invariant format makes '.' the decimal separator whatever the current
                // culture. Group separators are not among the allowed styles, so "1,5" and "1,000"
                // fail while "-1.5E3" gives -1500.
                if (!double.TryParse(sb.ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, NumberFormatInfo.InvariantInfo, out ReadFloat_result))
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            return ReadFloat_result;
        }
        
        /// <summary>
        /// TextReader.ReadLine consumes the rest of the current line including its terminator. That
        /// moves past the line break that ReadWideString and the numeric reads leave unread.
        /// </summary>
        public void ReadLn()
        {
            if (Mode == 55217)
            {
                Reader.ReadLine();
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
            }
        }
        
        public Text WriteAnsiChar(AnsiChar Ch, int Width)
        {
            Text WriteAnsiChar_result = default(Text);
            // The byte becomes the char with the same code, then goes through WriteWideChar's Mode
            // check and padding.
            WriteAnsiChar_result = WriteWideChar((char)(byte)Ch, Width);
            return WriteAnsiChar_result;
        }
        
        /// <summary>
        /// Right-aligns the character in a field of Width by writing Width - 1 spaces first; Width
        /// 3 gives two spaces then the character, and Width 0 or 1 writes just the character. A
        /// failed Mode check records I/O result 105 and writes nothing. Either way it returns this,
        /// so calls can be chained.
        /// </summary>
        public Text WriteWideChar(char Ch, int Width)
        {
            if ((Mode & 55218) == 55218)
            {
                if (Width > 1)
                {
                    WriteSpaces(Width - 1);
                }
                Writer.Write(Ch);
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(105);
            }
            Text WriteWideChar_result = default(Text);
            WriteWideChar_result = this;
            return WriteWideChar_result;
        }
        
        /// <summary>
        /// Writes the literal text True or False, padded like any other string.
        /// </summary>
        public Text WriteBoolean(bool Val, int Width)
        {
            Text WriteBoolean_result = default(Text);
            if (Val)
            {
                WriteBoolean_result = WriteWideString("True", Width);
            }
            else
            {
                WriteBoolean_result = WriteWideString("False", Width);
            }
            return WriteBoolean_result;
        }
        
        public Text WriteInteger(int Val, int Width)
        {
            Text WriteInteger_result = default(Text);
            WriteInteger_result = WriteWideString(Convert.ToString(Val), Width);
            return WriteInteger_result;
        }
        
        /// <summary>
        /// Pads on the left with Width minus the string's length in spaces, so "ab" with Width 5
        /// becomes three spaces then ab. A string longer than Width is written whole, because
        /// WriteSpaces ignores a count of zero or less, and a null string counts as length 0. A
        /// failed Mode check records I/O result 105, and this is returned in both cases.
        /// </summary>
        public Text WriteWideString([global::System.Runtime.InteropServices.In] string S, int Width)
        {
            if ((Mode & 55218) == 55218)
            {
                if (Width > 0)
                {
                    WriteSpaces(Width - (S != null ? S.Length : 0));
                }
                Writer.Write(S);
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(105);
            }
            Text WriteWideString_result = default(Text);
            WriteWideString_result = this;
            return WriteWideString_result;
        }
        
        public Text WriteAnsiString([global::System.Runtime.InteropServices.In] AnsiString S, int Width)
        {
            Text WriteAnsiString_result = default(Text);
            WriteAnsiString_result = WriteWideString(Borland.Delphi.Units.System.AnsiEncoding.GetString(S.Data), Width);
            return WriteAnsiString_result;
        }
        
        public Text WriteShortString([global::System.Runtime.InteropServices.In] ShortString s, int Width)
        {
            Text WriteShortString_result = default(Text);
            WriteShortString_result = WriteWideString(Borland.Delphi.Units.System.AnsiStringOf(s.Data), Width);
            return WriteShortString_result;
        }
        
        /// <summary>
        /// With Prec above 0, the format "{0,Width:FPrec}" already right-aligns the text. For
        /// example, 3.14159 with Width 8 and Prec 2 gives four spaces then 3.14, so WriteWideString
        /// adds nothing more. With Prec 0 or less, the value is written in exponent form with 14
        /// fractional digits and a signed exponent of at least four digits, e.g. 1234.5 as
        /// 1.23450000000000E+0003. Both branches format with the current culture.
        /// </summary>
        public Text WriteFloat(double Val, int Width, int Prec)
        {
            Text WriteFloat_result = default(Text);
            if (Prec > 0)
            {
                WriteFloat_result = WriteWideString(string.Format("{0," + Width.ToString() + ":F" + Prec.ToString() + "}", Val), Width);
            }
            else
            {
                WriteFloat_result = WriteWideString(Val.ToString("0." + Borland.Delphi.Units.System.StringOfChar('0', 14) + "E+" + Borland.Delphi.Units.System.StringOfChar('0', 4)), Width);
            }
            return WriteFloat_result;
        }
        
        public Text WriteInt64(long Val, int Width)
        {
            Text WriteInt64_result = default(Text);
            WriteInt64_result = WriteWideString(Convert.ToString(Val), Width);
            return WriteInt64_result;
        }
        
        public Text WriteUInt64(ulong Val, int Width)
        {
            Text WriteUInt64_result = default(Text);
            WriteUInt64_result = WriteWideString(Convert.ToString(Val), Width);
            return WriteUInt64_result;
        }
        
        /// <summary>
        /// Ends the line with the Writer's own line terminator and flushes after every line, so
        /// each finished line reaches the stream before Close.
        /// </summary>
        public void WriteLn()
        {
            if ((Mode & 55218) == 55218)
            {
                Writer.WriteLine();
                Writer.Flush();
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(105);
            }
        }
        
        /// <summary>
        /// A count of zero or less writes nothing, which lets callers pass a width minus a longer
        /// length.
        /// </summary>
        protected internal void WriteSpaces(int Count)
        {
            if (Count > 0)
            {
                Writer.Write(new string(' ', Count));
            }
        }
        
        /// <summary>
        /// Runs the System unit's class constructor before the default line break style is set, so
        /// unit initialization comes before any use of Text.
        /// </summary>
        static Text()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            DefaultTextLineBreakStyle = Borland.Delphi.TTextLineBreakStyle.tlbsCRLF; 
        }
        
        /// <summary>
        /// This member and the ones that follow forward to TObjectHelper; the static ones take a
        /// TextClass as Self.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        
        public Borland.Delphi.TClass ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        
        public static string ClassName(TextClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(TextClass Self, [global::System.Runtime.InteropServices.In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        public static Borland.Delphi.TClass ClassParent(TextClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(TextClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(TextClass Self, Borland.Delphi.TClass AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static global::System.Reflection.MemberInfo MethodAddress(TextClass Self, [global::System.Runtime.InteropServices.In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(TextClass Self, global::System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([global::System.Runtime.InteropServices.In] string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        
        public Text()
        {
        }
        
        /// <summary>
        /// Class-reference object for Text. FInstanceTypeHandle ties it to Text, and CreateObject
        /// builds a new Text through the parameterless constructor.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TextClass : Borland.Delphi.TClass
        {
            public static TextClass Instance = new TextClass();
            public TextClass()
            {
                FInstanceTypeHandle = typeof(Text).TypeHandle;
            }
            
            /// <summary>
            /// Forces Text's static constructor, and through it the System unit's, before this
            /// class-reference object is used.
            /// </summary>
            static TextClass()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Text).TypeHandle);
            }
            
            public virtual object CreateObject()
            {
                object result = new Text();
                return result;
            }
        }
    }

    /// <summary>
    /// Creates and releases the Reader and Writer of a Text; the Text methods then use whichever
    /// one is set.
    /// </summary>
    internal class TextDeviceFactory : ITextDeviceFactory
    {
        
        /// <summary>
        /// Only acts when t.Mode is already between 55217 and 55219; otherwise nothing changes and
        /// 0 is still returned. A requested Mode of 55217 opens a reader with AnsiEncoding that
        /// also honours a byte order mark. Any Mode holding all bits of 55218 opens a writer,
        /// appending for 55219 and overwriting for 55218. Exceptions from the stream constructors
        /// propagate to the caller.
        /// </summary>
        public int Open(Text t, ushort Mode)
        {
            int Open_result = 0;
            if (t.Mode >= ((ushort)(55217)) && t.Mode <= ((ushort)(55219)))
            {
                if (Mode == 55217)
                {
                    t.Reader = new StreamReader(t.Filename, Borland.Delphi.Units.System.AnsiEncoding, true);
                    t.Writer = null;
                }
                else
                {
                    if ((Mode & 55218) == 55218)
                    {
                        // Written with the ANSI encoding that reads use.
                        t.Writer = new StreamWriter(t.Filename, Mode == 55219, Borland.Delphi.Units.System.AnsiEncoding);
                        t.Reader = null;
                    }
                }
                // Open_result never changes from 0, so t.Mode takes the requested Mode whenever
                // the range check passed, even if that Mode opened neither a reader nor a writer.
                if (Open_result == 0)
                {
                    t.Mode = Mode;
                }
            }
            return Open_result;
        }
        
        /// <summary>
        /// Only the base streams are closed, after text still buffered in a StreamWriter is
        /// flushed. With Mode at 55216, the read
        /// methods that check Mode record an I/O result.
        /// </summary>
        public int Close(Text t)
        {
            // Reader and Writer must be a StreamReader and a StreamWriter here, or the casts throw
            // InvalidCastException; Open only creates those types.
            if (t.Reader != null)
            {
                ((StreamReader) t.Reader).BaseStream.Close();
            }
            if (t.Writer != null)
            {
                t.Writer.Flush();
                ((StreamWriter) t.Writer).BaseStream.Close();
            }
            t.Reader = null;
            t.Writer = null;
            // 55216 fails the write check because it lacks bits of 55218. It also lies outside
            // 55217 to 55219, so Open does nothing until t.Mode is set to a value in that range.
            t.Mode = 55216;
            int Close_result = 0;
            return Close_result;
        }

        public TextDeviceFactory()
        {
        }
        
        /// <summary>
        /// These members forward to TObjectHelper as in Text, with a TextDeviceFactoryClass as
        /// Self.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        
        public Borland.Delphi.TClass ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        
        public static string ClassName(TextDeviceFactoryClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(TextDeviceFactoryClass Self, [global::System.Runtime.InteropServices.In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        public static Borland.Delphi.TClass ClassParent(TextDeviceFactoryClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(TextDeviceFactoryClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(TextDeviceFactoryClass Self, Borland.Delphi.TClass AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static global::System.Reflection.MemberInfo MethodAddress(TextDeviceFactoryClass Self, [global::System.Runtime.InteropServices.In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(TextDeviceFactoryClass Self, global::System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([global::System.Runtime.InteropServices.In] string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces the System unit's class constructor before TextDeviceFactory is first used.
        /// </summary>
        static TextDeviceFactory()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }

        /// <summary>
        /// Class-reference object for TextDeviceFactory. CreateObject builds a factory through the
        /// parameterless constructor, and the static constructor forces TextDeviceFactory's own.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal class TextDeviceFactoryClass : Borland.Delphi.TClass
        {
            public static TextDeviceFactoryClass Instance = new TextDeviceFactoryClass();
            public TextDeviceFactoryClass()
            {
                FInstanceTypeHandle = typeof(TextDeviceFactory).TypeHandle;
            }
            
            static TextDeviceFactoryClass()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TextDeviceFactory).TypeHandle);
            }
            
            public virtual object CreateObject()
            {
                object result = new TextDeviceFactory();
                return result;
            }
        }
    }

    /// <summary>
    /// Exception derived from ERuntimeError, paired with a class-reference object that can
    /// construct it.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    public class EFileNotFound : ERuntimeError
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EFileNotFoundClass : ERuntimeError.ERuntimeErrorClass
        {
            public static EFileNotFoundClass Instance = new EFileNotFoundClass();
            /// <summary>
            /// Records ERuntimeError's class reference as the parent, matching the C# base class.
            /// </summary>
            public EFileNotFoundClass()
            {
                FInstanceTypeHandle = typeof(EFileNotFound).TypeHandle;
                FClassParent = ERuntimeError.ERuntimeErrorClass.Instance;
            }
            
            static EFileNotFoundClass()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFileNotFound).TypeHandle);
            }
            
            /// <summary>
            /// The three CreateObject overrides map one-to-one onto the three constructors. A call
            /// through an ERuntimeErrorClass-typed reference that holds this Instance therefore
            /// yields an EFileNotFound.
            /// </summary>
            public override object CreateObject()
            {
                object result = new EFileNotFound();
                return result;
            }
            
            public override object CreateObject(string message)
            {
                object result = new EFileNotFound(message);
                return result;
            }
            
            public override object CreateObject(string message, Exception innerException)
            {
                object result = new EFileNotFound(message, innerException);
                return result;
            }
        }

        /// <summary>
        /// Forces the System unit's class constructor before any EFileNotFound is created.
        /// </summary>
        static EFileNotFound()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }
        
        public EFileNotFound()
        {
        }
        
        public EFileNotFound(string message) : base(message)
        {
        }
        
        public EFileNotFound(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

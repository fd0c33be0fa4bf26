/*
 * Emulates a Delphi text file over a .NET TextReader and TextWriter, with Pascal-style Read and
 * Write routines for chars, strings, integers and floats. Reads require Mode to equal 55217, and
 * writes require Mode to contain all bits of 55218. When a check fails, the routine sets InOutRes
 * (104 for reads, 105 for writes) and returns a neutral value without touching the stream. The
 * numeric readers share one flow: SeekEof skips leading whitespace, a token is gathered up to the
 * next character at or below a space, and a failed parse sets 106. Write methods return this, so
 * calls chain as in WriteWideString(...).WriteLn().
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi.Units;
using System.IO;

namespace Borland.Delphi
{
    [TUnitName("Borland.Delphi.System")]
    public class Text
    {
        /// <summary>
        /// Gates every read and write: reads need exactly 55217, and writes need (Mode &amp; 55218)
        /// == 55218. Since 55217 &amp; 55218 is 55216, a Text in the read mode fails the write
        /// test. Likewise, any mode other than 55217 fails the read test.
        /// </summary>
        public ushort Mode;

        public ushort Flags;

        public ITextDeviceFactory Factory;

        /// <summary>
        /// Only Eof and Eoln test Reader for null; the other readers call it directly once the Mode
        /// check passes.
        /// </summary>
        public System.IO.TextReader Reader;

        /// <summary>
        /// The write methods use Writer without a null test once the Mode check passes; Flush is
        /// the one member that skips a null Writer.
        /// </summary>
        public System.IO.TextWriter Writer;

        public String Filename;

        /// <summary>
        /// Shared by all instances; the static constructor sets it to tlbsCRLF.
        /// </summary>
        public static TTextLineBreakStyle DefaultTextLineBreakStyle;

        public void Flush()
        {
            if (Writer != null)
            {
                Writer.Flush();
            }
        }

        /// <summary>
        /// True only when Reader exists and Peek reports -1; a null Reader counts as not at end.
        /// </summary>
        public Boolean Eof()
        {
            Boolean result = ((Reader != null && (Reader.Peek() == -1)) ? true : false);
            return result;
        }

        /// <summary>
        /// Looks at the next character without consuming it. LF, CR, Ctrl-Z and end of input all
        /// count as end of line, while a null Reader gives false.
        /// </summary>
        public Boolean Eoln()
        {
            Boolean result = false;
            if (Reader != null)
            {
                int peekChar = Reader.Peek();
                if (peekChar != -1)
                {
                    switch ((char)peekChar)
                    {
                        case '\n':
                        case '\r':
                        case '\u001a':
                            result = true;
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Consumes every character up to and including ' ' except Ctrl-Z. Returns true at Ctrl-Z,
        /// which is left unread, or at end of input. With Mode other than 55217 it calls
        /// SetInOutRes(104) and returns true.
        /// </summary>
        public Boolean SeekEof()
        {
            if ((Mode != 55217))
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
                return true;
            }
            int peekChar = Reader.Peek();
            char ch = (char)peekChar;
            while ((ch != '\u001a') && (ch <= ' ') && (peekChar != -1))
            {
                Reader.Read();
                peekChar = Reader.Peek();
                ch = (char)peekChar;
            }
            Boolean result = ((ch == '\u001a') || (peekChar == -1) ? true : false);
            return result;
        }

        /// <summary>
        /// Skips spaces and control characters on the current line without consuming the line
        /// break. Returns true at LF, CR or Ctrl-Z (left unread) or at end of input, and false when
        /// a printable character is next. With a Mode other than 55217 it sets InOutRes 104 and
        /// returns false, whereas SeekEof returns true in that case.
        /// </summary>
        public Boolean SeekEoln()
        {
            Boolean result = false;
            if ((Mode == 55217))
            {
                char ch = (char)Reader.Peek();
                while (ch <= ' ')
                {
                    switch (ch)
                    {
                        case '\n':
                        case '\r':
                        case '\u001a':
                            result = true;
                            return result;
                        default:
                            Reader.Read();
                            ch = (char)Reader.Peek();
                            break;
                    }
                }
                result = (Reader.Peek() == -1);
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
            }

            return result;
        }

        public AnsiChar ReadAnsiChar()
        {
            AnsiChar result = (AnsiChar)((byte)ReadWideChar());
            return result;
        }

        /// <summary>
        /// Consumes one character. End of input and a failed Mode check both return Ctrl-Z; only
        /// the InOutRes code set in the second case tells them apart.
        /// </summary>
        public char ReadWideChar()
        {
            char result;
            if ((Mode == 55217))
            {
                int readValue = Reader.Read();
                if (readValue == -1)
                {
                    result = '\u001a';
                }
                else
                {
                    result = (char)readValue;
                }
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
                result = '\u001a';
            }

            return result;
        }

        /// <summary>
        /// Reads one whitespace-delimited token and parses it with ValLong. Example: for input "
        /// -42 x", the two spaces are skipped, '-' becomes the first character, '4' and '2' are
        /// appended, and the space before x stops the token. ValLong's result for "-42" is
        /// returned, with " x" left unread.
        /// </summary>
        public Int32 ReadInteger()
        {
            Int32 result;
            StringBuilder sb;
            int peekChar;
            Int32 I = default(Int32);

            // When SeekEof finds data, the first character is taken here. Otherwise, with a valid
            // Mode, Read consumes the Ctrl-Z or returns -1 at end; with an invalid Mode, -1 is
            // used without reading. In both cases the token test below fails and 0 is returned.
            if (!SeekEof())
            {
                peekChar = Reader.Peek();
                Reader.Read();
            }
            else
            {
                peekChar = (Mode == 55217) ? Reader.Read() : -1;
            }
            // (ushort)-1 is 65535, not 0x1A, so the separate -1 test is still needed.
            if (((ushort)peekChar != '\u001a') && (peekChar != -1))
            {
                sb = new StringBuilder(32);
                sb.Append((char)peekChar);
                // Appends at most 32 more characters, so a token is capped at 33 and any excess
                // stays in the reader for the next call. A Peek of -1 is also <= ' ', so end of
                // input ends the token.
                for (int current = 1; current <= 32; current++)
                {
                    if (Reader.Peek() <= ' ')
                    {
                        break;
                    }
                    else
                    {
                        sb.Append((char)Reader.Read());
                    }
                }
                result = Borland.Delphi.Units.System.ValLong(sb.ToString(), ref I);
                if (I != 0)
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

        /// <summary>
        /// Same token rules as ReadInteger, parsed by ValInt64.
        /// </summary>
        public Int64 ReadInt64()
        {
            Int64 result;
            int charCnt;
            StringBuilder sb;
            int peekChar;
            int I = default(int);

            if (!SeekEof())
            {
                peekChar = Reader.Peek();
                Reader.Read();
            }
            else
            {
                peekChar = (Mode == 55217) ? Reader.Read() : -1;
            }
            if (((ushort)peekChar != '\u001a') && (peekChar != -1))
            {
                sb = new StringBuilder(32);
                sb.Append((char)peekChar);
                for (charCnt = 1; charCnt <= 32; charCnt++)
                {
                    if (Reader.Peek() <= ' ')
                    {
                        break;
                    }
                    else
                    {
                        sb.Append((char)Reader.Read());
                    }
                }
                result = Borland.Delphi.Units.System.ValInt64(sb.ToString(), ref I);
                if (I != 0)
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            else
            {
                result = 0L;
            }

            return result;
        }

        /// <summary>
        /// Same token rules as ReadInteger, parsed by ValUInt64.
        /// </summary>
        public ulong ReadUInt64()
        {
            ulong result;
            int charCnt;
            StringBuilder sb;
            int peekChar;
            int I = default(int);

            if (!SeekEof())
            {
                peekChar = Reader.Peek();
                Reader.Read();
            }
            else
            {
                peekChar = (Mode == 55217) ? Reader.Read() : -1;
            }
            if (((ushort)peekChar != '\u001a') && (peekChar != -1))
            {
                sb = new StringBuilder(32);
                sb.Append((char)peekChar);
                for (charCnt = 1; charCnt <= 32; charCnt++)
                {
                    if (Reader.Peek() <= ' ')
                    {
                        break;
                    }
                    else
                    {
                        sb.Append((char)Reader.Read());
                    }
                }

                result = Borland.Delphi.Units.System.ValUInt64(sb.ToString(), ref I);
                if (I != 0)
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            else
            {
                result = 0UL;
            }

            return result;
        }

        /// <summary>
        /// Reads the rest of the line through ReadWideString and converts it with Ansi; the line
        /// break stays unread.
        /// </summary>
        public AnsiString ReadAnsiString()
        {
            AnsiString result;

            result.Data = Borland.Delphi.Units.System.Ansi(ReadWideString());

            return result;
        }

        /// <summary>
        /// Collects characters until the next CR or LF, which stays in the reader, or until end of
        /// input. Because the break is not consumed, a second call on the same line returns an
        /// empty string, and ReadLn is needed to move on.
        /// </summary>
        public String ReadWideString()
        {
            String result;
            
            int readValue;
            StringBuilder sb;

            if ((Mode == 55217))
            {
                sb = new StringBuilder(256);
                readValue = Reader.Peek();
                while ((readValue != '\n') && (readValue != '\r'))
                {
                    readValue = Reader.Read();
                    // The loop condition alone would not stop at end of input, because -1 is
                    // neither CR nor LF; this test also keeps -1 out of the result.
                    if (readValue == -1)
                    {
                        break;
                    }
                    sb.Append((char)readValue);
                    readValue = Reader.Peek();
                }
                result = sb.ToString();
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Reads the rest of the line and keeps its first maxLen characters through AnsiCopy.
        /// AssignShortString then stores them in a 256-byte buffer with a 255 limit, and SetString
        /// copies that buffer into the result.
        /// </summary>
        public ShortString ReadShortString(int maxLen)
        {
            ShortString result;

            result.Data = new byte[256];
            ref byte[] Data = ref result.Data;
            byte[] buffer = new byte[256];
            
            Borland.Delphi.Units.System.AssignShortString(ref buffer, 255, Borland.Delphi.Units.System.AnsiCopy(ReadAnsiString().Data, 1, maxLen));
            
            Borland.Delphi.Units.System.SetString(ref Data, buffer);
            
            return result;
        }

        /// <summary>
        /// Same token flow as ReadInteger, but with up to 64 characters after the first. Parsing
        /// uses the invariant culture, so the decimal separator is always '.', and "1.5e3" gives
        /// 1500. On failure TryParse leaves result at 0 and InOutRes 106 is set.
        /// </summary>
        public Double ReadFloat()
        {
            Double result;
            Int32 strLen;
            StringBuilder sb;
            int peekChar;

            System.Globalization.NumberStyles floatStyle = (
                System.Globalization.NumberStyles.AllowDecimalPoint |
                System.Globalization.NumberStyles.AllowExponent |
                System.Globalization.NumberStyles.AllowLeadingSign |
                System.Globalization.NumberStyles.AllowLeadingWhite |
                System.Globalization.NumberStyles.AllowTrailingWhite

            );

            if (!SeekEof())
            {
                peekChar = Reader.Peek();
                Reader.Read();
            }
            else
            {
                peekChar = (Mode == 55217) ? Reader.Read() : -1;
            }
            if (((ushort)peekChar != '\u001a') && (peekChar != -1))
            {
                sb = new StringBuilder(64);
                sb.Append((char)peekChar);
                for (strLen = 1; strLen <= 64; strLen++)
                {
                    if (Reader.Peek() <= ' ')
                    {
                        break;
                    }
                    else
                    {
                        sb.Append((char)Reader.Read());
                    }
                }
                if (!Double.TryParse(sb.ToString(), floatStyle, System.Globalization.NumberFormatInfo.InvariantInfo, out result))
                {
                    Borland.Delphi.Units.System.SetInOutRes(106);
                }
            }
            else
            {
                result = 0.0d;
            }

            return result;
        }

        /// <summary>
        /// Discards everything up to and including the next line break; this is how a reader
        /// advances past the break that ReadWideString leaves unread.
        /// </summary>
        public void ReadLn()
        {
            if ((Mode == 55217))
            {
                Reader.ReadLine();
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(104);
            }
        }

        /// <summary>
        /// Widens the byte to the char with the same code, 0x00 to 0xFF.
        /// </summary>
        public Text WriteAnsiChar(AnsiChar Ch, int Width)
        {
            Text result = WriteWideChar((char)((byte)Ch), Width);
            return result;
        }

        /// <summary>
        /// Right-aligns the character in Width columns, so Width 4 writes three spaces and then Ch.
        /// A Width of 1 or less writes Ch alone.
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

            return this;
        }

        /// <summary>
        /// Writes the Pascal spellings True and False, padded like any string.
        /// </summary>
        public Text WriteBoolean(Boolean Val, Int32 Width)
        {
            Text result;

            if (Val)
            {
                result = WriteWideString("True", Width);
            }
            else
            {
                result = WriteWideString("False", Width);
            }

            return result;
        }

        public Text WriteInteger(Int32 Val, Int32 Width)
        {
            Text result = WriteWideString(Convert.ToString(Val), Width);

            return result;
        }

        /// <summary>
        /// Right-aligns S by first writing Width minus its length in spaces, so "42" with Width 5
        /// yields "   42". A string longer than Width, or a Width of 0, gets no padding and is
        /// never cut. A null S counts as length 0 and writes nothing.
        /// </summary>
        public Text WriteWideString([In] String S, Int32 Width)
        {
            if ((Mode & 55218) == 55218)
            {
                if (Width > 0)
                {
                    WriteSpaces(Width - (S?.Length ?? 0));
                }
                Writer.Write(S);
            }
            else
            {
                Borland.Delphi.Units.System.SetInOutRes(105);
            }

            return this;
        }

        public Text WriteAnsiString([In] AnsiString S, Int32 Width)
        {
            Text result = WriteWideString(Borland.Delphi.Units.System.AnsiToWide(S.Data), Width);
            return result;
        }

        public Text WriteShortString([In] ShortString s, Int32 Width)
        {
            Text result = WriteWideString(Borland.Delphi.Units.System.ShortToWide(s.Data), Width);
            return result;
        }

        /// <summary>
        /// With Prec &gt; 0, composite formatting already right-aligns to Width: 3.14159 with Width
        /// 8 and Prec 2 gives "    3.14", and WriteWideString adds nothing. Otherwise the value is
        /// written in scientific form with 14 decimals and a four-digit exponent, so 1234.5 gives
        /// "1.23450000000000E+0003", then padded to Width. Both forms use the current culture's
        /// decimal separator.
        /// </summary>
        public Text WriteFloat(Double Val, Int32 Width, Int32 Prec)
        {
            Text result;

            if (Prec > 0)
            {
                result = WriteWideString(String.Format("{0," + Width.ToString() + ":F" + Prec.ToString() + "}", Val), Width);
            }
            else
            {
                result = WriteWideString(Val.ToString("0." + Borland.Delphi.Units.System.StringOfChar('0', 14) + "E+" + Borland.Delphi.Units.System.StringOfChar('0', 4)), Width);
            }

            return result;
        }

        public Text WriteInt64(Int64 Val, Int32 Width)
        {
            Text result = WriteWideString(Convert.ToString(Val), Width);
            return result;
        }

        public Text WriteUInt64(UInt64 Val, Int32 Width)
        {
            Text result = WriteWideString(Convert.ToString(Val), Width);
            return result;
        }

        /// <summary>
        /// Ends the line with the Writer's own NewLine, then flushes so each completed line reaches
        /// the device at once.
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
        /// Zero or negative counts write nothing, which is how values wider than Width end up
        /// unpadded.
        /// </summary>
        protected internal void WriteSpaces(int Count)
        {
            if (Count > 0)
            {
                Writer.Write(new string(' ', Count));
            }
        }

        /// <summary>
        /// Forces the Borland.Delphi.Units.System class constructor to run first, so that unit is
        /// initialized before any Text member is used.
        /// </summary>
        static Text()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);

            DefaultTextLineBreakStyle = TTextLineBreakStyle.tlbsCRLF;
        }

            public Text()
            {
            }
        
        /// <summary>
        /// Forwards to TObjectHelper, like the other Delphi object members below.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// Class-level members take the metaclass as Self and forward to TObjectHelper.
        /// </summary>
        [TMethodAttribute(4u)]
        public static String ClassName(MetaText Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethodAttribute(4u)]
        public static Boolean ClassNameIs(MetaText Self, [In] String Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaText Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethodAttribute(4u)]
        public static Type ClassInfo(MetaText Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethodAttribute(4u)]
        public static Boolean InheritsFrom(MetaText Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(MetaText Self, [In] String AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethodAttribute(4u)]
        public static String MethodName(MetaText Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public System.Object FieldAddress([In] String AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref System.Object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaText : TClass
        {
            
            /// <summary>
            /// Single shared metaclass object, set by the static constructor.
            /// </summary>
            public static MetaText Instance;
            
            public MetaText()
            {
                FInstanceTypeHandle = typeof (Text).TypeHandle;
            }

            /// <summary>
            /// Instance is assigned before Text's static constructor is forced, so code reached
            /// from that constructor already sees it.
            /// </summary>
            static MetaText()
            {
                Instance = new Borland.Delphi.Text.MetaText();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Text).TypeHandle);
            }

            /// <summary>
            /// The new Text has every field at its default, including a zero Mode, so its reads and
            /// writes fail their Mode checks until Mode is set.
            /// </summary>
            public virtual object CreateInstance()
            {
                object instance = new Text();
                return instance;
            }
        }
    }
}

// Stand-in for Microsoft Word's document (Microsoft.Office.Interop.Word.Document and its collections):
// the main story is held in memory as text with per-character formatting; bookmarks, fields, tables,
// the selection and every live Range move with each edit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Formatting of one character. Paragraph values are read from the paragraph mark.</summary>
    internal class Fmt
    {
        public bool Bold, Italic, Hidden, Sub, Sup;
        public WdUnderline Underline;
        public float LineSpacing = 12, SpaceAfter, SpaceBefore, LeftIndent, FirstLineIndent;
        public int ListType, ListLevel;
        public string Style;

        public Fmt Clone() { return (Fmt)MemberwiseClone(); }

        public bool SameRun(Fmt o)
        {
            return Bold == o.Bold && Italic == o.Italic && Hidden == o.Hidden && Sub == o.Sub && Sup == o.Sup && Underline == o.Underline;
        }
    }

    /// <summary>A stretch of the story that follows edits.</summary>
    internal class Span
    {
        public int Start, End;
        public bool StickyStart; // text inserted at the start goes inside (table cells)
        public Span(int start, int end) { Start = start; End = end; }
    }

    /// <summary>What Copy or Cut puts on the clipboard.</summary>
    internal class Fragment
    {
        public string Text;
        public List<Fmt> Fmts;
        public List<KeyValuePair<string, Span>> Bookmarks = new List<KeyValuePair<string, Span>>();
        public List<KeyValuePair<string, Span>> Fields = new List<KeyValuePair<string, Span>>();
        public List<int[]> Tables = new List<int[]>(); // start, end, rows, cols
    }

    public class Document
    {
        internal const char CellMark = '\a';
        internal const char SectionMark = '\f';

        internal ApplicationClass app_;
        internal StringBuilder text_ = new StringBuilder();
        internal List<Fmt> fmts_ = new List<Fmt>();
        internal List<Bookmark> bookmarks_ = new List<Bookmark>();
        internal List<Field> fields_ = new List<Field>();
        internal List<Table> tables_ = new List<Table>();
        internal List<Variable> variables_ = new List<Variable>();
        internal List<WeakReference> ranges_ = new List<WeakReference>();
        internal Dictionary<int, int> pageStart_ = new Dictionary<int, int>();
        internal byte[] package_;
        internal string fileName_;
        internal object format_;
        Window window_;

        internal Document(ApplicationClass app)
        {
            app_ = app;
            window_ = new Window(this);
        }

        public Window ActiveWindow { get { return window_; } }
        public Application Application { get { return app_; } }
        public Bookmarks Bookmarks { get { return new Bookmarks(this, null); } }
        public Sections Sections { get { return new Sections(this); } }
        public StoryRanges StoryRanges { get { return new StoryRanges(this); } }
        public Variables Variables { get { return new Variables(this); } }

        public Range Range(ref object Start, ref object End)
        {
            return Range((object)Start, (object)End);
        }

        public Range Range(object Start, object End)
        {
            int s = Start is int ? (int)Start : 0;
            int e = End is int ? (int)End : text_.Length;
            return new Range(this, s, e);
        }

        /// <summary>
        /// Only FileName and FileFormat are used; the other arguments, which Word applies
        /// (passwords, read-only recommendation, encoding, line endings and the rest), are ignored
        /// in this stub.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            fileName_ = (string)FileName;
            format_ = FileFormat;
            DocxFile.Save(this, fileName_, format_);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only a boolean true saves here, and only after an earlier SaveAs has given a file
            // name; a WdSaveOptions value such as wdSaveChanges, which Word accepts, saves nothing
            // in this stub.
            if (SaveChanges is bool && (bool)SaveChanges && fileName_ != null)
            {
                DocxFile.Save(this, fileName_, format_);
            }
            app_.documents_.Remove(this);
            if (app_.active_ == this) app_.active_ = app_.documents_.Count > 0 ? app_.documents_[app_.documents_.Count - 1] : null;
        }

        internal int Length { get { return text_.Length; } }

        internal int Clamp(int p) { return p < 0 ? 0 : (p > text_.Length ? text_.Length : p); }

        internal Span Track(int s, int e)
        {
            Span span = new Span(Clamp(s), Clamp(e));
            ranges_.Add(new WeakReference(span));
            return span;
        }

        IEnumerable<Span> AllSpans()
        {
            List<Span> spans = new List<Span>();
            foreach (Bookmark b in bookmarks_) spans.Add(b.span_);
            foreach (Field f in fields_) spans.Add(f.span_);
            foreach (Table t in tables_) spans.Add(t.span_);
            spans.Add(window_.selection_.span_);
            ranges_.RemoveAll(delegate(WeakReference w) { return !w.IsAlive; });
            foreach (WeakReference w in ranges_)
            {
                Span s = (Span)w.Target;
                if (s != null) spans.Add(s);
            }
            return spans;
        }

        internal Fmt FmtAt(int p)
        {
            if (p >= 0 && p < fmts_.Count) return fmts_[p];
            if (p > 0 && p - 1 < fmts_.Count) return fmts_[p - 1];
            return new Fmt();
        }

        /// <summary>
        /// Replaces [s, e) with txt. New text takes the run formatting of the first replaced
        /// character, or of the one before an insertion point, never hidden and not in a list.
        /// Bookmarks, fields and tables wholly inside a replaced stretch are removed.
        /// Every other span moves; op is left for the caller to set.
        /// </summary>
        internal int Replace(int s, int e, string txt, List<Fmt> fmts, Span op)
        {
            s = Clamp(s);
            e = Clamp(e);
            if (e < s) { int t = s; s = e; e = t; }
            txt = (txt ?? string.Empty).Replace("\r\n", "\r").Replace('\n', '\r');
            int n = txt.Length;
            if (fmts == null)
            {
                Fmt baseFmt = (e > s ? FmtAt(s) : FmtAt(s - 1)).Clone();
                baseFmt.Hidden = false;
                baseFmt.ListType = 0;
                baseFmt.ListLevel = 0;
                baseFmt.Style = null;
                fmts = new List<Fmt>();
                for (int i = 0; i < n; i++) fmts.Add(baseFmt);
            }
            if (e > s)
            {
                bookmarks_.RemoveAll(delegate(Bookmark b)
                {
                    if (!Inside(b.span_, s, e)) return false;
                    ranges_.Add(new WeakReference(b.span_));
                    return true;
                });
                fields_.RemoveAll(delegate(Field f) { return Inside(f.span_, s, e); });
                tables_.RemoveAll(delegate(Table t) { return Inside(t.span_, s, e); });
            }
            int delta = n - (e - s);
            foreach (Span sp in AllSpans())
            {
                if (sp == op) continue;
                int st = sp.Start, en = sp.End;
                if (e == s)
                {
                    if (st > s || (st == s && en > s && !sp.StickyStart)) st += n;
                    if (en > s) en += n;
                }
                else
                {
                    st = st >= e ? st + delta : (st > s ? s : st);
                    en = en >= e ? en + delta : (en > s ? s : en);
                }
                sp.Start = st;
                sp.End = en;
            }
            text_.Remove(s, e - s);
            text_.Insert(s, txt);
            fmts_.RemoveRange(s, e - s);
            fmts_.InsertRange(s, fmts);
            return n;
        }

        static bool Inside(Span sp, int s, int e)
        {
            if (sp.Start == sp.End) return s < sp.Start && sp.End < e;
            return s <= sp.Start && sp.End <= e;
        }

        internal Fragment Copy(int s, int e)
        {
            Fragment f = new Fragment();
            f.Text = text_.ToString(s, e - s);
            f.Fmts = fmts_.GetRange(s, e - s);
            foreach (Bookmark b in bookmarks_)
            {
                if (s <= b.span_.Start && b.span_.End <= e)
                    f.Bookmarks.Add(new KeyValuePair<string, Span>(b.name_, new Span(b.span_.Start - s, b.span_.End - s)));
            }
            foreach (Field fd in fields_)
            {
                if (s <= fd.span_.Start && fd.span_.End <= e)
                    f.Fields.Add(new KeyValuePair<string, Span>(fd.instr_, new Span(fd.span_.Start - s, fd.span_.End - s)));
            }
            foreach (Table t in tables_)
            {
                if (s <= t.span_.Start && t.span_.End <= e)
                    f.Tables.Add(new int[] { t.span_.Start - s, t.span_.End - s, t.rows_, t.cols_ });
            }
            return f;
        }

        /// <summary>Pastes at [s, e); a pasted bookmark is created only when its name is free.</summary>
        internal void Paste(Fragment f, int s, int e, Span op)
        {
            if (f == null) return;
            Replace(s, e, f.Text, new List<Fmt>(f.Fmts), op);
            s = Clamp(s < e ? s : e);
            foreach (KeyValuePair<string, Span> b in f.Bookmarks)
            {
                if (FindBookmark(b.Key) == null)
                    bookmarks_.Add(new Bookmark(this, b.Key, s + b.Value.Start, s + b.Value.End));
            }
            foreach (KeyValuePair<string, Span> fd in f.Fields)
                fields_.Add(new Field(this, fd.Key, s + fd.Value.Start, s + fd.Value.End));
            foreach (int[] t in f.Tables)
                tables_.Add(new Table(this, s + t[0], s + t[1], t[2], t[3]));
            if (op != null)
            {
                op.Start = s;
                op.End = s + f.Text.Length;
            }
        }

        internal Bookmark FindBookmark(string name)
        {
            foreach (Bookmark b in bookmarks_)
            {
                if (string.Equals(b.name_, name, StringComparison.OrdinalIgnoreCase)) return b;
            }
            return null;
        }

        /// <summary>Start of the paragraph holding p and the end just past its mark.</summary>
        internal void ParagraphBounds(int s, int e, out int ps, out int pe)
        {
            ps = s;
            while (ps > 0 && !IsParaEnd(text_[ps - 1])) ps--;
            pe = e > s ? e : e + 1;
            if (pe > text_.Length) pe = text_.Length;
            if (pe > 0 && pe > ps && IsParaEnd(text_[pe - 1])) return;
            while (pe < text_.Length && !IsParaEnd(text_[pe])) pe++;
            if (pe < text_.Length) pe++;
        }

        internal static bool IsParaEnd(char c) { return c == '\r' || c == CellMark || c == SectionMark; }

        internal Table TableAt(int p)
        {
            foreach (Table t in tables_)
            {
                if (t.span_.Start <= p && p < t.span_.End) return t;
            }
            return null;
        }
    }

    public class Window
    {
        Document doc_;
        internal Selection selection_;
        View view_ = new View();

        internal Window(Document doc)
        {
            doc_ = doc;
            selection_ = new Selection(doc);
        }

        public bool Visible { get; set; }
        public View View { get { return view_; } }
        public Selection Selection { get { return selection_; } }
        public void Activate() { doc_.app_.active_ = doc_; }
    }

    public class View
    {
        public bool ShowHiddenText { get; set; }
        public WdViewType Type { get; set; }
    }

    public class Bookmark
    {
        Document doc_;
        internal string name_;
        internal Span span_;

        internal Bookmark(Document doc, string name, int start, int end)
        {
            doc_ = doc;
            name_ = name;
            span_ = new Span(start, end);
        }

        public string Name { get { return name_; } }
        public Range Range { get { return new Range(doc_, span_.Start, span_.End); } }
        public int Start { get { return span_.Start; } }
        public int End { get { return span_.End; } }

        public void Delete()
        {
            if (doc_.bookmarks_.Remove(this))
            {
                // a deleted bookmark keeps following the text, as its Range may still be read
                doc_.ranges_.Add(new WeakReference(span_));
            }
        }
    }

    /// <summary>The bookmarks of the document, or those enclosing or overlapping a range, in document order.</summary>
    public class Bookmarks : IEnumerable
    {
        Document doc_;
        Span range_;

        internal Bookmarks(Document doc, Span range)
        {
            doc_ = doc;
            range_ = range;
        }

        List<Bookmark> Items()
        {
            List<Bookmark> list = new List<Bookmark>();
            foreach (Bookmark b in doc_.bookmarks_)
            {
                if (range_ == null) { list.Add(b); continue; }
                int s = range_.Start, e = range_.End, bs = b.span_.Start, be = b.span_.End;
                if ((bs < e && be > s) || (s <= bs && be <= e) || (bs <= s && e <= be)) list.Add(b);
            }
            list.Sort(delegate(Bookmark a, Bookmark b)
            {
                int c = a.span_.Start.CompareTo(b.span_.Start);
                return c != 0 ? c : b.span_.End.CompareTo(a.span_.End);
            });
            return list;
        }

        public int Count { get { return Items().Count; } }
        public IEnumerator GetEnumerator() { return Items().GetEnumerator(); }

        public Bookmark Add(string Name, ref object Range)
        {
            Range r = (Range)Range;
            Bookmark old = doc_.FindBookmark(Name);
            if (old != null) doc_.bookmarks_.Remove(old);
            Bookmark b = new Bookmark(doc_, Name, r.Start, r.End);
            doc_.bookmarks_.Add(b);
            return b;
        }
    }

    public class Variable
    {
        Document doc_;
        string name_;

        internal Variable(Document doc, string name, string value)
        {
            doc_ = doc;
            name_ = name;
            Value = value;
        }

        public string Name { get { return name_; } }
        public string Value { get; set; }
        public void Delete() { doc_.variables_.Remove(this); }
    }

    public class Variables : IEnumerable
    {
        Document doc_;
        internal Variables(Document doc) { doc_ = doc; }
        public IEnumerator GetEnumerator() { return new ArrayList(doc_.variables_).GetEnumerator(); }

        public Variable Add(string Name, ref object Value)
        {
            foreach (Variable v in doc_.variables_)
            {
                if (string.Equals(v.Name, Name, StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("variable exists: " + Name);
            }
            Variable added = new Variable(doc_, Name, Value == null ? "" : Value.ToString());
            doc_.variables_.Add(added);
            return added;
        }
    }

    public class StoryRanges : IEnumerable
    {
        Document doc_;
        internal StoryRanges(Document doc) { doc_ = doc; }
        /// <summary>
        /// Only the main text story is yielded; Word also yields the header, footer, footnote and
        /// other stories a document holds.
        /// </summary>
        public IEnumerator GetEnumerator() { return new Range[] { doc_.Range(Missing.Value, Missing.Value) }.GetEnumerator(); }
    }

    public class Field
    {
        Document doc_;
        internal string instr_;
        internal Span span_;

        internal Field(Document doc, string instr, int start, int end)
        {
            doc_ = doc;
            instr_ = instr;
            span_ = new Span(start, end);
        }

        public void Select() { new Range(doc_, span_.Start, span_.End).Select(); }
    }

    public class Fields
    {
        List<Field> items_;
        internal Fields(List<Field> items) { items_ = items; }
        public int Count { get { return items_.Count; } }
        public Field this[int Index] { get { return items_[Index - 1]; } }
    }

    /// <summary>A table is a stretch of cells, each ended by a cell mark, filled row by row.</summary>
    public class Table
    {
        internal Document doc_;
        internal Span span_;
        internal int rows_, cols_;

        internal Table(Document doc, int start, int end, int rows, int cols)
        {
            doc_ = doc;
            span_ = new Span(start, end);
            span_.StickyStart = true;
            rows_ = rows;
            cols_ = cols;
        }

        public Range Range { get { return new Range(doc_, span_.Start, span_.End); } }
        public Rows Rows { get { return new Rows(this); } }

        /// <summary>Start of each cell's content and the position of its cell mark.</summary>
        internal List<int[]> Cells()
        {
            List<int[]> cells = new List<int[]>();
            int start = span_.Start;
            for (int p = span_.Start; p < span_.End; p++)
            {
                if (doc_.text_[p] == Document.CellMark)
                {
                    cells.Add(new int[] { start, p });
                    start = p + 1;
                }
            }
            return cells;
        }
    }

    public class Tables
    {
        Document doc_;
        List<Table> items_;

        internal Tables(Document doc, List<Table> items)
        {
            doc_ = doc;
            items_ = items;
        }

        public int Count { get { return items_.Count; } }
        public Table this[int Index] { get { return items_[Index - 1]; } }

        /// <summary>
        /// Unlike Word, where a table replaces a range that is not collapsed, this stub inserts at
        /// Range.Start and keeps the range's text; DefaultTableBehavior and AutoFitBehavior are
        /// ignored.
        /// </summary>
        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
        {
            int p = Range.Start;
            // Each empty cell is a single cell mark with no end-of-row marks, whereas in Word a
            // cell's text ends with a paragraph mark followed by the cell mark.
            doc_.Replace(p, p, new string(Document.CellMark, NumRows * NumColumns), null, null);
            Table t = new Table(doc_, p, p + NumRows * NumColumns, NumRows, NumColumns);
            doc_.tables_.Add(t);
            Selection sel = doc_.ActiveWindow.Selection;
            sel.span_.Start = p;
            sel.span_.End = p;
            return t;
        }
    }

    public class Rows
    {
        Table table_;
        internal Rows(Table table) { table_ = table; }
        public Row Last { get { return new Row(table_); } }
        /// <summary>
        /// Empty body: Word indents the rows, this stub changes nothing.
        /// </summary>
        public void SetLeftIndent(float LeftIndent, WdRulerStyle RulerStyle) { }
    }

    public class Row
    {
        Table table_;
        internal Row(Table table) { table_ = table; }

        public void Delete()
        {
            List<int[]> cells = table_.Cells();
            int first = cells.Count - table_.cols_;
            if (first < 0) first = 0;
            int s = first < cells.Count ? cells[first][0] : table_.span_.End;
            table_.rows_--;
            if (table_.rows_ <= 0) table_.doc_.tables_.Remove(table_);
            table_.doc_.Replace(s, table_.span_.End, "", null, null);
        }
    }

    public class Sections
    {
        Document doc_;
        internal Sections(Document doc) { doc_ = doc; }

        public int Count
        {
            get
            {
                int n = 1;
                for (int i = 0; i < doc_.text_.Length; i++) if (doc_.text_[i] == Document.SectionMark) n++;
                return n;
            }
        }

        public Section this[int Index] { get { return new Section(doc_, Index); } }
    }

    public class Section
    {
        HeadersFooters hf_;
        internal Section(Document doc, int index) { hf_ = new HeadersFooters(doc, index); }
        public HeadersFooters Headers { get { return hf_; } }
        public HeadersFooters Footers { get { return hf_; } }
    }

    public class HeadersFooters
    {
        Document doc_;
        int section_;

        internal HeadersFooters(Document doc, int section)
        {
            doc_ = doc;
            section_ = section;
        }

        public HeaderFooter this[WdHeaderFooterIndex Index] { get { return new HeaderFooter(doc_, section_); } }
    }

    public class HeaderFooter
    {
        PageNumbers pageNumbers_;
        internal HeaderFooter(Document doc, int section) { pageNumbers_ = new PageNumbers(doc, section); }
        public PageNumbers PageNumbers { get { return pageNumbers_; } }
    }

    /// <summary>Page numbering of one section; written to that section's properties on save.</summary>
    public class PageNumbers
    {
        Document doc_;
        int section_;

        internal PageNumbers(Document doc, int section)
        {
            doc_ = doc;
            section_ = section;
        }

        public bool RestartNumberingAtSection
        {
            set
            {
                if (!value) doc_.pageStart_.Remove(section_);
                else if (!doc_.pageStart_.ContainsKey(section_)) doc_.pageStart_[section_] = 1;
            }
        }

        public int StartingNumber
        {
            set { if (doc_.pageStart_.ContainsKey(section_)) doc_.pageStart_[section_] = value; }
        }
    }
}

// Stand-in for Microsoft Word's Range, Selection, Find, Font, ParagraphFormat and list formatting
// (Microsoft.Office.Interop.Word), working on the in-memory Document.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal Document doc_;
        internal Span span_;

        internal Range(Document doc, int start, int end)
        {
            doc_ = doc;
            span_ = doc.Track(start, end);
        }

        public int Start
        {
            get { return span_.Start; }
            set
            {
                span_.Start = doc_.Clamp(value);
                if (span_.End < span_.Start) span_.End = span_.Start;
            }
        }

        public int End
        {
            get { return span_.End; }
            set
            {
                span_.End = doc_.Clamp(value);
                if (span_.Start > span_.End) span_.Start = span_.End;
            }
        }

        public string Text
        {
            get { return doc_.text_.ToString(span_.Start, span_.End - span_.Start); }
            set
            {
                int s = span_.Start;
                int n = doc_.Replace(s, span_.End, value, null, span_);
                span_.Start = s;
                span_.End = s + n;
            }
        }

        public Range Duplicate { get { return new Range(doc_, span_.Start, span_.End); } }
        public Application Application { get { return doc_.app_; } }

        public Font Font
        {
            get { return new Font(doc_, span_); }
            set { Font.ApplyTo(doc_, span_, value); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(doc_, span_); }
            set { ParagraphFormat.ApplyTo(doc_, span_, value); }
        }

        public Bookmarks Bookmarks { get { return new Bookmarks(doc_, span_); } }

        public Fields Fields
        {
            get
            {
                List<Field> list = doc_.fields_.FindAll(f => span_.Start <= f.span_.Start && f.span_.End <= span_.End);
                list.Sort((a, b) => a.span_.Start.CompareTo(b.span_.Start));
                return new Fields(list);
            }
        }

        public Tables Tables
        {
            get
            {
                int s = span_.Start, e = span_.End;
                List<Table> list = doc_.tables_.FindAll(t => (t.span_.Start < e && t.span_.End > s) || (t.span_.Start <= s && s < t.span_.End));
                list.Sort((a, b) => a.span_.Start.CompareTo(b.span_.Start));
                return new Tables(doc_, list);
            }
        }

        public Paragraphs Paragraphs { get { return new Paragraphs(doc_, span_.Start, span_.End); } }
        public ListFormat ListFormat { get { return new ListFormat(doc_, span_); } }
        public Find Find { get { return new Find(doc_, span_, false); } }

        /// <summary>A style name set on the range's paragraphs.</summary>
        public object Style
        {
            get { return doc_.FmtAt(span_.Start).Style; }
            // The getter returns the style name as a string taken from the range's first
            // character, whereas Word returns a Style object.
            set { ParagraphFormat.Apply(doc_, span_, f => f.Style = value == null ? null : value.ToString()); }
        }

        public void InsertAfter(string Text)
        {
            int p = span_.End;
            int n = doc_.Replace(p, p, Text, null, span_);
            span_.End = p + n;
        }

        public void Collapse(ref object Direction)
        {
            bool toStart = Direction is WdCollapseDirection ? (WdCollapseDirection)Direction == WdCollapseDirection.wdCollapseStart
                : (Direction is int && (int)Direction == 1);
            if (toStart) span_.End = span_.Start;
            else span_.Start = span_.End;
        }

        /// <summary>
        /// The Type argument is ignored, so a section mark is always inserted; Word inserts the
        /// break kind Type names, a page break by default.
        /// </summary>
        public void InsertBreak(ref object Type)
        {
            int s = span_.Start;
            int n = doc_.Replace(s, span_.End, Document.SectionMark.ToString(), null, span_);
            span_.Start = s + n;
            span_.End = s + n;
        }

        /// <summary>
        /// Copy, Cut and Paste use a clipboard field held on the Application object, not the
        /// Windows clipboard that Word uses.
        /// </summary>
        public void Copy()
        {
            doc_.app_.clipboard_ = doc_.Copy(span_.Start, span_.End);
        }

        public void Cut()
        {
            Copy();
            int s = span_.Start;
            doc_.Replace(s, span_.End, "", null, span_);
            span_.Start = s;
            span_.End = s;
        }

        public void Paste()
        {
            doc_.Paste(doc_.app_.clipboard_, span_.Start, span_.End, span_);
        }

        public void Select()
        {
            Selection sel = doc_.ActiveWindow.Selection;
            sel.span_.Start = span_.Start;
            sel.span_.End = span_.End;
            doc_.app_.active_ = doc_;
        }
    }

    /// <summary>
    /// Only Count exists here; Word's Paragraphs collection also gives access to each paragraph.
    /// </summary>
    public class Paragraphs
    {
        int count_ = 1;

        internal Paragraphs(Document doc, int start, int end)
        {
            for (int p = start; p < end - 1; p++)
            {
                if (Document.IsParaEnd(doc.text_[p])) count_++;
            }
        }

        public int Count { get { return count_; } }
    }

    public class Selection
    {
        Document doc_;
        internal Span span_ = new Span(0, 0);
        Find find_;

        internal Selection(Document doc)
        {
            doc_ = doc;
            find_ = new Find(doc, span_, true);
        }

        public Range Range { get { return new Range(doc_, span_.Start, span_.End); } }
        public Find Find { get { return find_; } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(doc_, span_); } }

        public Tables Tables
        {
            get
            {
                List<Table> list = new List<Table>();
                Table t = doc_.TableAt(span_.Start);
                if (t != null) list.Add(t);
                return new Tables(doc_, list);
            }
        }

        public void WholeStory()
        {
            span_.Start = 0;
            span_.End = doc_.Length;
        }

        public void Copy()
        {
            doc_.app_.clipboard_ = doc_.Copy(span_.Start, span_.End);
        }

        static int IntOf(object o, int dflt)
        {
            if (o is int) return (int)o;
            if (o is Enum) return Convert.ToInt32(o);
            return dflt;
        }

        public int MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            int unit = IntOf(Unit, (int)WdUnits.wdCharacter);
            int count = IntOf(Count, 1);
            bool extend = IntOf(Extend, 0) == (int)WdMovementType.wdExtend;
            if (unit == (int)WdUnits.wdCell)
            {
                Table t = doc_.TableAt(span_.Start);
                if (t == null) return 0;
                List<int[]> cells = t.Cells();
                int i = 0;
                while (i < cells.Count && cells[i][1] < span_.Start) i++;
                i += count;
                if (i >= cells.Count) return 0;
                span_.Start = cells[i][0];
                span_.End = cells[i][1];
                return count;
            }
            if (extend)
            {
                span_.End = doc_.Clamp(span_.End + count);
            }
            else
            {
                int p = span_.Start < span_.End ? span_.End + count - 1 : span_.End + count;
                span_.Start = span_.End = doc_.Clamp(p);
            }
            return count;
        }

        /// <summary>
        /// Unit, Count and Extend are all ignored: the selection always collapses to the start of
        /// the next paragraph and 1 is returned, whereas Word moves Count units (lines by default)
        /// and can extend.
        /// </summary>
        public int MoveDown(ref object Unit, ref object Count, ref object Extend)
        {
            int p = span_.End;
            while (p < doc_.Length && !Document.IsParaEnd(doc_.text_[p])) p++;
            p = doc_.Clamp(p + 1);
            span_.Start = span_.End = p;
            return 1;
        }

        /// <summary>
        /// Unit is ignored and the end is found at the next paragraph mark or '\v', not at the end
        /// of the displayed line as Word does by default.
        /// </summary>
        public int EndKey(ref object Unit, ref object Extend)
        {
            int p = span_.End;
            while (p < doc_.Length && !Document.IsParaEnd(doc_.text_[p]) && doc_.text_[p] != '\v') p++;
            span_.End = p;
            if (IntOf(Extend, 0) != (int)WdMovementType.wdExtend) span_.Start = p;
            return 1;
        }

        /// <summary>
        /// Unit is ignored and 1 is always returned, whereas Word returns the number of units
        /// deleted.
        /// </summary>
        public int Delete(ref object Unit, ref object Count)
        {
            int s = span_.Start, e = span_.End;
            if (s == e) e = doc_.Clamp(s + IntOf(Count, 1));
            doc_.Replace(s, e, "", null, span_);
            span_.Start = span_.End = s;
            return 1;
        }

        public void TypeBackspace()
        {
            int s = span_.Start, e = span_.End;
            if (s == e)
            {
                if (s == 0) return;
                s--;
            }
            doc_.Replace(s, e, "", null, span_);
            span_.Start = span_.End = s;
        }
    }

    /// <summary>Find and replace of text, or of hidden text when the format criterion is set.</summary>
    public class Find
    {
        Document doc_;
        Span span_;
        bool selection_;
        Font font_ = new Font();
        bool found_;

        internal Find(Document doc, Span span, bool selection)
        {
            doc_ = doc;
            span_ = span;
            selection_ = selection;
        }

        public Font Font { get { return font_; } }
        public bool Found { get { return found_; } }
        public void ClearFormatting() { font_ = new Font(); }

        /// <summary>
        /// Only a plain substring search with optional case matching and a hidden-font criterion is
        /// done; MatchWholeWord, MatchWildcards, the other Match flags and Forward are ignored, and
        /// wdReplaceOne replaces nothing, unlike in Word.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string what = FindText as string ?? "";
            bool matchCase = MatchCase is bool && (bool)MatchCase;
            bool hidden = Format is bool && (bool)Format && font_.hidden_ != Font.Undefined && font_.hidden_ != 0;
            bool wrap = (Wrap is WdFindWrap || Wrap is int) && Convert.ToInt32(Wrap) == (int)WdFindWrap.wdFindContinue;
            bool all = (Replace is WdReplace || Replace is int) && Convert.ToInt32(Replace) == (int)WdReplace.wdReplaceAll;
            string with = ReplaceWith as string ?? "";
            int lo = selection_ ? 0 : span_.Start;
            int hi = selection_ ? doc_.Length : span_.End;
            if (selection_ && !wrap) lo = span_.Start;

            found_ = false;
            if (all)
            {
                List<int[]> matches = new List<int[]>();
                int from = lo;
                int[] m;
                while ((m = Next(what, from, hi, matchCase, hidden)) != null)
                {
                    matches.Add(m);
                    from = m[1] > m[0] ? m[1] : m[1] + 1;
                }
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    doc_.Replace(matches[i][0], matches[i][1], with, null, null);
                }
                found_ = matches.Count > 0;
                return found_;
            }

            int[] hit = Next(what, span_.Start, hi, matchCase, hidden);
            if (hit == null && wrap) hit = Next(what, 0, hi, matchCase, hidden);
            if (hit != null)
            {
                span_.Start = hit[0];
                span_.End = hit[1];
                found_ = true;
            }
            return found_;
        }

        int[] Next(string what, int from, int hi, bool matchCase, bool hidden)
        {
            string text = doc_.text_.ToString();
            hi = Math.Min(hi, text.Length);
            if (what.Length == 0)
            {
                if (!hidden) return null;
                for (int p = from; p < hi; p++)
                {
                    if (doc_.fmts_[p].Hidden)
                    {
                        int e = p;
                        while (e < hi && doc_.fmts_[e].Hidden) e++;
                        return new int[] { p, e };
                    }
                }
                return null;
            }
            StringComparison cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int p = from; p >= 0 && p + what.Length <= hi; )
            {
                int i = text.IndexOf(what, p, hi - p, cmp);
                if (i < 0) return null;
                bool ok = true;
                for (int k = i; hidden && k < i + what.Length; k++) ok &= doc_.fmts_[k].Hidden;
                if (ok) return new int[] { i, i + what.Length };
                p = i + 1;
            }
            return null;
        }
    }

    /// <summary>Character formatting of a range, or a detached copy (Duplicate) holding values only.</summary>
    public class Font
    {
        internal const int Undefined = 9999999;
        Document doc_;
        Span span_;
        internal int bold_ = Undefined, italic_ = Undefined, hidden_ = Undefined, sub_ = Undefined, sup_ = Undefined, underline_ = Undefined;

        public Font() { }

        internal Font(Document doc, Span span)
        {
            doc_ = doc;
            span_ = span;
        }

        /// <summary>
        /// Reads one character only, the one before a collapsed range, so mixed formatting never
        /// gives 9999999 (wdUndefined) as it does in Word.
        /// </summary>
        Fmt Read() { return doc_.FmtAt(span_.Start < span_.End ? span_.Start : span_.Start - 1); }
        static int B(bool b) { return b ? -1 : 0; }

        void Set(Action<Fmt> change)
        {
            for (int i = span_.Start; i < span_.End; i++)
            {
                Fmt f = doc_.fmts_[i].Clone();
                change(f);
                doc_.fmts_[i] = f;
            }
        }

        public Font Duplicate
        {
            get
            {
                Font f = new Font();
                f.bold_ = Bold; f.italic_ = Italic; f.hidden_ = Hidden;
                f.sub_ = Subscript; f.sup_ = Superscript; f.underline_ = (int)Underline;
                return f;
            }
        }

        public int Bold
        {
            get { return doc_ == null ? bold_ : B(Read().Bold); }
            set { if (doc_ == null) bold_ = value; else Set(f => f.Bold = value != 0); }
        }

        public int Italic
        {
            get { return doc_ == null ? italic_ : B(Read().Italic); }
            set { if (doc_ == null) italic_ = value; else Set(f => f.Italic = value != 0); }
        }

        public int Hidden
        {
            get { return doc_ == null ? hidden_ : B(Read().Hidden); }
            set { if (doc_ == null) hidden_ = value; else Set(f => f.Hidden = value != 0); }
        }

        public int Subscript
        {
            get { return doc_ == null ? sub_ : B(Read().Sub); }
            set { if (doc_ == null) sub_ = value; else Set(f => f.Sub = value != 0); }
        }

        public int Superscript
        {
            get { return doc_ == null ? sup_ : B(Read().Sup); }
            set { if (doc_ == null) sup_ = value; else Set(f => f.Sup = value != 0); }
        }

        public WdUnderline Underline
        {
            get { return doc_ == null ? (WdUnderline)underline_ : Read().Underline; }
            set { if (doc_ == null) underline_ = (int)value; else Set(f => f.Underline = value); }
        }

        internal static void ApplyTo(Document doc, Span span, Font src)
        {
            Font dst = new Font(doc, span);
            if (src.Bold != Undefined) dst.Bold = src.Bold;
            if (src.Italic != Undefined) dst.Italic = src.Italic;
            if (src.Hidden != Undefined) dst.Hidden = src.Hidden;
            if (src.Subscript != Undefined) dst.Subscript = src.Subscript;
            if (src.Superscript != Undefined) dst.Superscript = src.Superscript;
            if ((int)src.Underline != Undefined) dst.Underline = src.Underline;
        }
    }

    /// <summary>Paragraph formatting of the paragraphs a range touches, or a detached copy.</summary>
    public class ParagraphFormat
    {
        const float Undefined = 9999999f;
        Document doc_;
        Span span_;
        float lineSpacing_ = Undefined, spaceAfter_ = Undefined, spaceBefore_ = Undefined, leftIndent_ = Undefined, firstLineIndent_ = Undefined;

        internal ParagraphFormat(Document doc, Span span)
        {
            doc_ = doc;
            span_ = span;
        }

        ParagraphFormat() { }

        internal static void Apply(Document doc, Span span, Action<Fmt> change)
        {
            int ps, pe;
            doc.ParagraphBounds(span.Start, span.End, out ps, out pe);
            for (int i = ps; i < pe; i++)
            {
                Fmt f = doc.fmts_[i].Clone();
                change(f);
                doc.fmts_[i] = f;
            }
        }

        /// <summary>
        /// Values come from the first character's paragraph only, so mixed paragraphs never report
        /// 9999999 as they do in Word.
        /// </summary>
        Fmt Read() { return doc_.FmtAt(span_.Start); }

        float Get(Func<Fmt, float> read, float own) { return doc_ == null ? own : read(Read()); }

        public ParagraphFormat Duplicate
        {
            get
            {
                ParagraphFormat p = new ParagraphFormat();
                p.lineSpacing_ = LineSpacing; p.spaceAfter_ = SpaceAfter; p.spaceBefore_ = SpaceBefore;
                p.leftIndent_ = LeftIndent; p.firstLineIndent_ = FirstLineIndent;
                return p;
            }
        }

        public float LineSpacing
        {
            get { return Get(f => f.LineSpacing, lineSpacing_); }
            set { if (doc_ == null) lineSpacing_ = value; else Apply(doc_, span_, f => f.LineSpacing = value); }
        }

        public float SpaceAfter
        {
            get { return Get(f => f.SpaceAfter, spaceAfter_); }
            set { if (doc_ == null) spaceAfter_ = value; else Apply(doc_, span_, f => f.SpaceAfter = value); }
        }

        public float SpaceBefore
        {
            get { return Get(f => f.SpaceBefore, spaceBefore_); }
            set { if (doc_ == null) spaceBefore_ = value; else Apply(doc_, span_, f => f.SpaceBefore = value); }
        }

        public float LeftIndent
        {
            get { return Get(f => f.LeftIndent, leftIndent_); }
            set { if (doc_ == null) leftIndent_ = value; else Apply(doc_, span_, f => f.LeftIndent = value); }
        }

        public float FirstLineIndent
        {
            get { return Get(f => f.FirstLineIndent, firstLineIndent_); }
            set { if (doc_ == null) firstLineIndent_ = value; else Apply(doc_, span_, f => f.FirstLineIndent = value); }
        }

        /// <summary>
        /// The setter does nothing and there is no getter; in Word, Alignment can be read and
        /// aligns the paragraphs.
        /// </summary>
        public WdParagraphAlignment Alignment { set { } }

        internal static void ApplyTo(Document doc, Span span, ParagraphFormat src)
        {
            ParagraphFormat dst = new ParagraphFormat(doc, span);
            if (src.LineSpacing != Undefined) dst.LineSpacing = src.LineSpacing;
            if (src.SpaceAfter != Undefined) dst.SpaceAfter = src.SpaceAfter;
            if (src.SpaceBefore != Undefined) dst.SpaceBefore = src.SpaceBefore;
            if (src.LeftIndent != Undefined) dst.LeftIndent = src.LeftIndent;
            if (src.FirstLineIndent != Undefined) dst.FirstLineIndent = src.FirstLineIndent;
        }
    }

    /// <summary>List membership of paragraphs: 1 bullets, 2 numbers, 3 outline numbers; level from 1.</summary>
    public class ListFormat
    {
        Document doc_;
        Span span_;

        internal ListFormat(Document doc, Span span)
        {
            doc_ = doc;
            span_ = span;
        }

        public void ApplyBulletDefault(ref object DefaultListBehavior)
        {
            ParagraphFormat.Apply(doc_, span_, f => { f.ListType = 1; f.ListLevel = 1; });
        }

        /// <summary>
        /// ContinuePreviousList, ApplyTo and DefaultListBehavior are ignored, and the level is
        /// always reset to 1.
        /// </summary>
        public void ApplyListTemplate(ListTemplate ListTemplate, ref object ContinuePreviousList, ref object ApplyTo, ref object DefaultListBehavior)
        {
            ParagraphFormat.Apply(doc_, span_, f => { f.ListType = ListTemplate.type_; f.ListLevel = 1; });
        }

        public void ListIndent()
        {
            ParagraphFormat.Apply(doc_, span_, f => { if (f.ListType != 0 && f.ListLevel < 9) f.ListLevel++; });
        }

        public void ListOutdent()
        {
            ParagraphFormat.Apply(doc_, span_, f => { if (f.ListLevel > 1) f.ListLevel--; });
        }
    }

    public class ListTemplate
    {
        internal int type_;
        internal ListTemplate(int type) { type_ = type; }
    }

    public class ListTemplates
    {
        int type_;
        internal ListTemplates(int type) { type_ = type; }
        /// <summary>
        /// Index is ignored, so every template in a gallery is the same; in Word each index selects
        /// a different template.
        /// </summary>
        public ListTemplate this[object Index] { get { return new ListTemplate(type_); } }
    }

    public class ListGallery
    {
        int type_;
        internal ListGallery(int type) { type_ = type; }
        public ListTemplates ListTemplates { get { return new ListTemplates(type_); } }
    }

    public class ListGalleries
    {
        public ListGallery this[WdListGalleryType Index] { get { return new ListGallery((int)Index); } }
    }
}

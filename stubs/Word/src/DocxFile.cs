// Stand-in for Microsoft Word's file reading and writing: a .docx (through DocumentFormat.OpenXml) is read
// into the in-memory Document (paragraph text, run formatting, bookmarks, fields, document variables) and
// the Document is written back as .docx, or as RTF or HTML in their plainest form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    internal static class DocxFile
    {
        class Reader
        {
            public Document Doc;
            public Dictionary<string, int> BookmarkStarts = new Dictionary<string, int>();
            public Dictionary<string, string> BookmarkNames = new Dictionary<string, string>();
            public Stack<int[]> FieldResult = new Stack<int[]>(); // result start (-1 while in the code)
            public Stack<StringBuilder> FieldCode = new Stack<StringBuilder>();

            void Append(string s, Fmt f)
            {
                Doc.text_.Append(s);
                for (int i = 0; i < s.Length; i++) Doc.fmts_.Add(f);
            }

            public void Walk(OpenXmlElement parent)
            {
                foreach (OpenXmlElement e in parent.ChildElements)
                {
                    if (e is W.Paragraph)
                    {
                        Walk(e);
                        // Every paragraph mark gets a default Fmt, so paragraph styles, list
                        // membership, spacing and indents in the file are not loaded, unlike in
                        // Word.
                        Append("\r", new Fmt());
                    }
                    else if (e is W.Run)
                    {
                        ReadRun((W.Run)e);
                    }
                    else if (e is W.BookmarkStart)
                    {
                        W.BookmarkStart b = (W.BookmarkStart)e;
                        BookmarkNames[b.Id.Value] = b.Name.Value;
                        BookmarkStarts[b.Id.Value] = Doc.text_.Length;
                    }
                    else if (e is W.BookmarkEnd)
                    {
                        string id = ((W.BookmarkEnd)e).Id.Value;
                        if (BookmarkStarts.ContainsKey(id) && !BookmarkNames[id].StartsWith("_"))
                            Doc.bookmarks_.Add(new Bookmark(Doc, BookmarkNames[id], BookmarkStarts[id], Doc.text_.Length));
                    }
                    else if (e is W.SimpleField)
                    {
                        int start = Doc.text_.Length;
                        Walk(e);
                        Doc.fields_.Add(new Field(Doc, ((W.SimpleField)e).Instruction.Value, start, Doc.text_.Length));
                    }
                    else if (!(e is W.ParagraphProperties) && !(e is W.SectionProperties))
                    {
                        // A table in the file goes through this branch, so its cell paragraphs
                        // become ordinary paragraphs with no cell marks and no Table, unlike Word,
                        // which loads a table.
                        Walk(e);
                    }
                }
            }

            void ReadRun(W.Run run)
            {
                // Only bold, italic, hidden, underline and sub- or superscript are read; font,
                // size, colour and other run properties are dropped.
                Fmt f = new Fmt();
                W.RunProperties rp = run.RunProperties;
                if (rp != null)
                {
                    f.Bold = On(rp.Bold);
                    f.Italic = On(rp.Italic);
                    f.Hidden = On(rp.Vanish);
                    // Every underline style other than none becomes single underline, unlike Word,
                    // which keeps double, dotted and other styles.
                    f.Underline = rp.Underline != null && rp.Underline.Val != null && rp.Underline.Val.Value != W.UnderlineValues.None
                        ? WdUnderline.wdUnderlineSingle : WdUnderline.wdUnderlineNone;
                    if (rp.VerticalTextAlignment != null)
                    {
                        f.Sub = rp.VerticalTextAlignment.Val.Value == W.VerticalPositionValues.Subscript;
                        f.Sup = rp.VerticalTextAlignment.Val.Value == W.VerticalPositionValues.Superscript;
                    }
                }
                foreach (OpenXmlElement c in run.ChildElements)
                {
                    bool inCode = FieldResult.Count > 0 && FieldResult.Peek()[0] < 0;
                    if (c is W.FieldChar)
                    {
                        W.FieldCharValues type = ((W.FieldChar)c).FieldCharType.Value;
                        if (type == W.FieldCharValues.Begin)
                        {
                            FieldResult.Push(new int[] { -1 });
                            FieldCode.Push(new StringBuilder());
                        }
                        else if (type == W.FieldCharValues.Separate && FieldResult.Count > 0)
                        {
                            FieldResult.Peek()[0] = Doc.text_.Length;
                        }
                        else if (type == W.FieldCharValues.End && FieldResult.Count > 0)
                        {
                            int start = FieldResult.Pop()[0];
                            if (start < 0) start = Doc.text_.Length;
                            Doc.fields_.Add(new Field(Doc, FieldCode.Pop().ToString().Trim(), start, Doc.text_.Length));
                        }
                    }
                    else if (c is W.FieldCode)
                    {
                        if (FieldCode.Count > 0) FieldCode.Peek().Append(c.InnerText);
                    }
                    else if (inCode)
                    {
                        continue;
                    }
                    else if (c is W.Text)
                    {
                        Append(c.InnerText, f);
                    }
                    else if (c is W.TabChar)
                    {
                        Append("\t", f);
                    }
                    else if (c is W.Break || c is W.CarriageReturn)
                    {
                        Append("\v", f);
                    }
                }
            }

            static bool On(W.OnOffType o)
            {
                return o != null && (o.Val == null || o.Val.Value);
            }
        }

        public static void Load(Document doc, byte[] package)
        {
            doc.package_ = package;
            using (MemoryStream ms = new MemoryStream(package))
            using (WordprocessingDocument wd = WordprocessingDocument.Open(ms, false))
            {
                Reader reader = new Reader();
                reader.Doc = doc;
                reader.Walk(wd.MainDocumentPart.Document.Body);
                DocumentSettingsPart settings = wd.MainDocumentPart.DocumentSettingsPart;
                W.DocumentVariables vars = settings == null ? null : settings.Settings.GetFirstChild<W.DocumentVariables>();
                if (vars != null)
                {
                    foreach (W.DocumentVariable v in vars.Elements<W.DocumentVariable>())
                    {
                        doc.variables_.Add(new Variable(doc, v.Name.Value, v.Val.Value));
                    }
                }
            }
        }

        public static void Save(Document doc, string fileName, object format)
        {
            // Any format other than RTF or HTML is written as .docx here, so formats such as plain
            // text or PDF, which Word writes as such, come out as .docx in this stub.
            int fmt = format is WdSaveFormat || format is int ? Convert.ToInt32(format) : 0;
            if (fmt == (int)WdSaveFormat.wdFormatRTF)
            {
                File.WriteAllText(fileName, Rtf(doc), Encoding.ASCII);
            }
            else if (fmt == (int)WdSaveFormat.wdFormatHTML)
            {
                File.WriteAllText(fileName, Html(doc), Encoding.UTF8);
            }
            else
            {
                File.WriteAllBytes(fileName, Docx(doc));
            }
        }

        // ---- .docx ----

        static byte[] Docx(Document doc)
        {
            MemoryStream ms = new MemoryStream();
            if (doc.package_ != null)
            {
                ms.Write(doc.package_, 0, doc.package_.Length);
            }
            else
            {
                using (WordprocessingDocument created = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document, true))
                {
                    created.AddMainDocumentPart().Document = new W.Document(new W.Body());
                }
            }
            using (WordprocessingDocument wd = WordprocessingDocument.Open(ms, true))
            {
                // the document keeps its file type (a template's content type stays as it is)
                MainDocumentPart main = wd.MainDocumentPart;
                W.Body body = main.Document.Body;
                W.SectionProperties last = body.Elements<W.SectionProperties>().LastOrDefault();
                body.RemoveAllChildren();
                new Writer(doc, body, last).Write();

                DocumentSettingsPart settingsPart = main.DocumentSettingsPart;
                if (settingsPart == null && doc.variables_.Count > 0)
                {
                    settingsPart = main.AddNewPart<DocumentSettingsPart>();
                    settingsPart.Settings = new W.Settings();
                }
                if (settingsPart != null)
                {
                    settingsPart.Settings.RemoveAllChildren<W.DocumentVariables>();
                    if (doc.variables_.Count > 0)
                    {
                        W.DocumentVariables vars = new W.DocumentVariables();
                        foreach (Variable v in doc.variables_)
                        {
                            vars.Append(new W.DocumentVariable() { Name = v.Name, Val = v.Value });
                        }
                        settingsPart.Settings.Append(vars);
                    }
                    settingsPart.Settings.Save();
                }
                main.Document.Save();
            }
            return ms.ToArray();
        }

        class Writer
        {
            Document doc_;
            W.Body body_;
            W.SectionProperties last_;
            int section_ = 1;
            Dictionary<Bookmark, string> ids_ = new Dictionary<Bookmark, string>();

            public Writer(Document doc, W.Body body, W.SectionProperties last)
            {
                doc_ = doc;
                body_ = body;
                last_ = last ?? new W.SectionProperties();
            }

            public void Write()
            {
                int len = doc_.Length;
                W.Paragraph para = new W.Paragraph();
                OpenXmlElement container = para;
                Field field = null;
                for (int p = 0; p <= len; p++)
                {
                    foreach (Bookmark b in doc_.bookmarks_)
                    {
                        if (b.span_.End == p && b.span_.Start < p) para.Append(new W.BookmarkEnd() { Id = Id(b) });
                    }
                    foreach (Bookmark b in doc_.bookmarks_)
                    {
                        if (b.span_.Start == p)
                        {
                            para.Append(new W.BookmarkStart() { Id = Id(b), Name = b.name_ });
                            if (b.span_.End == p) para.Append(new W.BookmarkEnd() { Id = Id(b) });
                        }
                    }
                    if (field != null && field.span_.End == p)
                    {
                        field = null;
                        container = para;
                    }
                    if (p == len) break;
                    Table table = doc_.tables_.Find(t => t.span_.Start == p && t.span_.End > p);
                    if (table != null)
                    {
                        if (para.HasChildren) body_.Append(para);
                        body_.Append(WriteTable(table));
                        para = new W.Paragraph();
                        container = para;
                        p = table.span_.End - 1;
                        continue;
                    }
                    if (field == null)
                    {
                        field = doc_.fields_.Find(f => f.span_.Start == p && f.span_.End > p);
                        if (field != null)
                        {
                            container = new W.SimpleField() { Instruction = field.instr_ };
                            para.Append(container);
                        }
                    }
                    char c = doc_.text_[p];
                    if (c == '\r' || c == Document.SectionMark || c == Document.CellMark)
                    {
                        W.ParagraphProperties pp = ParaProps(doc_.fmts_[p], c == Document.SectionMark);
                        if (pp.HasChildren) para.PrependChild(pp);
                        body_.Append(para);
                        para = new W.Paragraph();
                        container = para;
                        field = null;
                        continue;
                    }
                    AppendChar(container, c, doc_.fmts_[p]);
                }
                if (para.HasChildren || !body_.HasChildren)
                {
                    body_.Append(para);
                }
                body_.Append(SectionProps(last_));
            }

            string Id(Bookmark b)
            {
                if (!ids_.ContainsKey(b)) ids_[b] = ids_.Count.ToString();
                return ids_[b];
            }

            W.ParagraphProperties ParaProps(Fmt f, bool sectionBreak)
            {
                W.ParagraphProperties pp = new W.ParagraphProperties();
                string style = f.Style == null ? null : f.Style.Replace(" ", "");
                if (f.ListType != 0)
                {
                    style = (f.ListType == 1 ? "ListBullet" : "ListNumber") + (f.ListLevel > 1 ? f.ListLevel.ToString() : "");
                }
                if (style != null)
                {
                    pp.Append(new W.ParagraphStyleId() { Val = style });
                }
                if (sectionBreak)
                {
                    pp.Append(SectionProps(last_));
                }
                return pp;
            }

            W.SectionProperties SectionProps(W.SectionProperties template)
            {
                W.SectionProperties sp = (W.SectionProperties)template.CloneNode(true);
                sp.RemoveAllChildren<W.PageNumberType>();
                sp.RemoveAllChildren<W.SectionType>();
                if (section_ > 1)
                {
                    // a section after a break starts on the next page
                    sp.PrependChild(new W.SectionType() { Val = W.SectionMarkValues.NextPage });
                }
                if (doc_.pageStart_.ContainsKey(section_))
                {
                    sp.Append(new W.PageNumberType() { Start = doc_.pageStart_[section_] });
                }
                section_++;
                return sp;
            }

            W.Table WriteTable(Table table)
            {
                W.Table t = new W.Table(new W.TableProperties(new W.TableBorders(
                    new W.TopBorder() { Val = W.BorderValues.Single }, new W.LeftBorder() { Val = W.BorderValues.Single },
                    new W.BottomBorder() { Val = W.BorderValues.Single }, new W.RightBorder() { Val = W.BorderValues.Single },
                    new W.InsideHorizontalBorder() { Val = W.BorderValues.Single }, new W.InsideVerticalBorder() { Val = W.BorderValues.Single })));
                W.TableGrid grid = new W.TableGrid();
                for (int c = 0; c < table.cols_; c++) grid.Append(new W.GridColumn() { Width = "2000" });
                t.Append(grid);
                List<int[]> cells = table.Cells();
                W.TableRow row = null;
                for (int i = 0; i < cells.Count; i++)
                {
                    if (i % table.cols_ == 0)
                    {
                        row = new W.TableRow();
                        t.Append(row);
                    }
                    W.TableCell cell = new W.TableCell();
                    W.Paragraph para = new W.Paragraph();
                    for (int p = cells[i][0]; p < cells[i][1]; p++)
                    {
                        if (doc_.text_[p] == '\r')
                        {
                            cell.Append(para);
                            para = new W.Paragraph();
                        }
                        else
                        {
                            AppendChar(para, doc_.text_[p], doc_.fmts_[p]);
                        }
                    }
                    cell.Append(para);
                    row.Append(cell);
                }
                return t;
            }

            static void AppendChar(OpenXmlElement container, char c, Fmt f)
            {
                W.Run run = container.LastChild as W.Run;
                if (run == null || !f.SameRun(run.Annotation<Fmt>()))
                {
                    run = new W.Run();
                    run.AddAnnotation(f);
                    W.RunProperties rp = new W.RunProperties();
                    if (f.Bold) rp.Append(new W.Bold());
                    if (f.Italic) rp.Append(new W.Italic());
                    if (f.Underline != WdUnderline.wdUnderlineNone) rp.Append(new W.Underline() { Val = W.UnderlineValues.Single });
                    if (f.Hidden) rp.Append(new W.Vanish());
                    if (f.Sub || f.Sup) rp.Append(new W.VerticalTextAlignment() { Val = f.Sub ? W.VerticalPositionValues.Subscript : W.VerticalPositionValues.Superscript });
                    if (rp.HasChildren) run.Append(rp);
                    container.Append(run);
                }
                if (c == '\t')
                {
                    run.Append(new W.TabChar());
                }
                else if (c == '\v')
                {
                    run.Append(new W.Break());
                }
                else
                {
                    W.Text text = run.LastChild as W.Text;
                    if (text == null)
                    {
                        text = new W.Text() { Space = SpaceProcessingModeValues.Preserve };
                        run.Append(text);
                    }
                    text.Text += c;
                }
            }
        }

        // ---- RTF and HTML ----

        /// <summary>Calls back per paragraph (and per table) with the runs of equal formatting.</summary>
        static void Walk(Document doc, Action<int, int> paragraph, Action<Table> table)
        {
            int start = 0;
            for (int p = 0; p < doc.Length; p++)
            {
                Table t = doc.tables_.Find(x => x.span_.Start == p && x.span_.End > p);
                if (t != null)
                {
                    if (p > start) paragraph(start, p);
                    table(t);
                    p = t.span_.End - 1;
                    start = t.span_.End;
                    continue;
                }
                if (Document.IsParaEnd(doc.text_[p]))
                {
                    paragraph(start, p);
                    start = p + 1;
                }
            }
            if (start < doc.Length) paragraph(start, doc.Length);
        }

        static void Runs(Document doc, int s, int e, Action<string, Fmt> run)
        {
            int p = s;
            while (p < e)
            {
                int q = p + 1;
                while (q < e && doc.fmts_[q].SameRun(doc.fmts_[p])) q++;
                run(doc.text_.ToString(p, q - p), doc.fmts_[p]);
                p = q;
            }
        }

        static string Rtf(Document doc)
        {
            // One fixed font and no paragraph formatting are written; only run bold, italic,
            // underline, hidden and sub- or superscript reach the RTF.
            StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Times New Roman;}}\n");
            Action<int, int> para = (s, e) =>
            {
                Runs(doc, s, e, (txt, f) =>
                {
                    sb.Append("{");
                    if (f.Bold) sb.Append("\\b");
                    if (f.Italic) sb.Append("\\i");
                    if (f.Underline != WdUnderline.wdUnderlineNone) sb.Append("\\ul");
                    if (f.Hidden) sb.Append("\\v");
                    if (f.Sub) sb.Append("\\sub");
                    if (f.Sup) sb.Append("\\super");
                    sb.Append(' ');
                    foreach (char c in txt)
                    {
                        if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                        else if (c == '\t') sb.Append("\\tab ");
                        else if (c == '\v' || c == '\r') sb.Append("\\line ");
                        else if (c > 127) sb.Append("\\u").Append((int)c).Append('?');
                        else sb.Append(c);
                    }
                    sb.Append("}");
                });
            };
            Walk(doc, (s, e) => { para(s, e); sb.Append("\\par\n"); }, t =>
            {
                List<int[]> cells = t.Cells();
                for (int r = 0; r < t.rows_; r++)
                {
                    sb.Append("\\trowd");
                    for (int c = 1; c <= t.cols_; c++) sb.Append("\\cellx").Append(c * 2000);
                    for (int c = 0; c < t.cols_ && r * t.cols_ + c < cells.Count; c++)
                    {
                        sb.Append("\\intbl ");
                        para(cells[r * t.cols_ + c][0], cells[r * t.cols_ + c][1]);
                        sb.Append("\\cell");
                    }
                    sb.Append("\\row\n");
                }
            });
            sb.Append("}");
            return sb.ToString();
        }

        static string Html(Document doc)
        {
            StringBuilder sb = new StringBuilder("<html>\n<body>\n");
            Action<int, int> para = (s, e) => Runs(doc, s, e, (txt, f) =>
            {
                if (f.Hidden) return;
                string t = System.Net.WebUtility.HtmlEncode(txt).Replace("\v", "<br/>").Replace("\r", "<br/>");
                if (f.Bold) t = "<b>" + t + "</b>";
                if (f.Italic) t = "<i>" + t + "</i>";
                if (f.Underline != WdUnderline.wdUnderlineNone) t = "<u>" + t + "</u>";
                if (f.Sub) t = "<sub>" + t + "</sub>";
                if (f.Sup) t = "<sup>" + t + "</sup>";
                sb.Append(t);
            });
            Walk(doc, (s, e) => { sb.Append("<p>"); para(s, e); sb.Append("</p>\n"); }, t =>
            {
                List<int[]> cells = t.Cells();
                sb.Append("<table border=\"1\">\n");
                for (int r = 0; r < t.rows_; r++)
                {
                    sb.Append("<tr>");
                    for (int c = 0; c < t.cols_ && r * t.cols_ + c < cells.Count; c++)
                    {
                        sb.Append("<td>");
                        para(cells[r * t.cols_ + c][0], cells[r * t.cols_ + c][1]);
                        sb.Append("</td>");
                    }
                    sb.Append("</tr>\n");
                }
                sb.Append("</table>\n");
            });
            sb.Append("</body>\n</html>\n");
            return sb.ToString();
        }
    }
}

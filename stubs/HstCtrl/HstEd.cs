// Stand-in for HstCtrl.HstEd, the voice-recognition vendor's report editor control: a UserControl
// over a RichTextBox. It loads and saves the report file (ReportXml), splits a report into jobs,
// keeps marks, text expanders, hot keys, a word-list spell check, and plays the audio as a clock
// over the WAV file's length (no sound is made).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HstCtrl
{
    public enum SplitJobResult
    {
        Success,
        CursorMustBePositionedAfterSplitTextError,
        UnknownError
    }

    public class SelectedJobChangedArgs : EventArgs
    {
        public SelectedJobChangedArgs(List<HstEd.CJobData> jobData)
        {
            SelectedJob_JobData = jobData;
        }

        public List<HstEd.CJobData> SelectedJob_JobData { get; private set; }
    }

    public delegate void SelectedJobChangedDelegate(object sender, SelectedJobChangedArgs e);

    public class HstEd : UserControl
    {
        public class CJobData
        {
            public string sGroup;
            public string sName;
            public string sValue;
            public string sType;
        }

        public class HotKeyPressedArgs : EventArgs
        {
            public HotKeyPressedArgs(string keyName)
            {
                KeyName = keyName;
            }

            public string KeyName { get; private set; }
        }

        public class KeyPressedArgs : EventArgs
        {
            public KeyPressedArgs(int keyValue)
            {
                KeyValue = keyValue;
            }

            public int KeyValue { get; private set; }
        }

        public delegate void HotKeyPressedDelegate(object source, HotKeyPressedArgs e);
        public delegate void KeyPressedDelegate(object source, KeyPressedArgs e);

        public event HotKeyPressedDelegate HotKeyPressed;
        public event KeyPressedDelegate KeyPressed;
        public event SelectedJobChangedDelegate SelectedJobChanged;

        private class Job
        {
            public string Id;
            public List<CJobData> Data = new List<CJobData>();
            public string Rtf;
            public int PreambleLength;
        }

        private class Mark
        {
            public string Name;
            public string Text;
            public int AudioPos;
        }

        private RichTextBox rtb = new RichTextBox();
        private ComboBox jobBox = new ComboBox();
        private ContextMenuStrip menu = new ContextMenuStrip();
        private ToolStripMenuItem headerMenu = new ToolStripMenuItem("Section Headers");
        private List<Job> jobs = new List<Job>();
        private int currentJob;
        private bool switchingJob;
        private List<Mark> marks = new List<Mark>();
        private Dictionary<string, Keys> hotKeys = new Dictionary<string, Keys>();
        private Dictionary<string, string> expanders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private string userDictionary;
        private bool mainDictionaryLoaded;
        private int preambleLength;
        private bool cursorAttached;
        private bool controlChars;

        // Audio clock: the position is audioBase plus the time played since the clock started.
        private long audioLength;
        private double audioBase;
        private float audioSpeed = 1;
        private Stopwatch audioClock = new Stopwatch();

        public HstEd()
        {
            jobBox.Dock = DockStyle.Top;
            jobBox.DropDownStyle = ComboBoxStyle.DropDownList;
            jobBox.Visible = false;
            jobBox.SelectedIndexChanged += new EventHandler(jobBox_SelectedIndexChanged);
            rtb.Dock = DockStyle.Fill;
            rtb.HideSelection = false;
            rtb.AcceptsTab = true;
            rtb.KeyDown += new KeyEventHandler(rtb_KeyDown);
            menu.Items.Add(headerMenu);
            rtb.ContextMenuStrip = menu;
            Controls.Add(rtb);
            Controls.Add(jobBox);
            jobs.Add(new Job { Id = "" });
        }

        internal RichTextBox Box
        {
            get { return rtb; }
        }

        public Color Color
        {
            get { return rtb.BackColor; }
            set { rtb.BackColor = value; }
        }

        public bool IsReadOnly
        {
            get { return rtb.ReadOnly; }
            set { rtb.ReadOnly = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return (ScrollBars)rtb.ScrollBars; }
            set { rtb.ScrollBars = (RichTextBoxScrollBars)value; }
        }

        /// <summary>
        /// 0 until the report is split, then the number of jobs (the first split makes 2).
        /// </summary>
        public int SplitJobCount
        {
            get { return jobs.Count > 1 ? jobs.Count : 0; }
        }

        public new bool Focus()
        {
            return rtb.Focus();
        }

        #region Keys
        /// <summary>
        /// keys is written as "CTRL + G": modifiers and one key joined by '+', in any case.
        /// </summary>
        public void RegisterHotKey(string name, string keys)
        {
            Keys k = Keys.None;
            foreach (string part in keys.Split('+'))
            {
                string p = part.Trim().ToUpper();
                if (p == "CTRL")
                {
                    k |= Keys.Control;
                }
                else if (p == "ALT")
                {
                    k |= Keys.Alt;
                }
                else if (p == "SHIFT")
                {
                    k |= Keys.Shift;
                }
                else
                {
                    k |= (Keys)Enum.Parse(typeof(Keys), p, true);
                }
            }
            hotKeys[name] = k;
        }

        private void rtb_KeyDown(object sender, KeyEventArgs e)
        {
            foreach (KeyValuePair<string, Keys> hk in hotKeys)
            {
                if (hk.Value == e.KeyData)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (HotKeyPressed != null)
                    {
                        HotKeyPressed(this, new HotKeyPressedArgs(hk.Key));
                    }
                    return;
                }
            }
            if (KeyPressed != null)
            {
                KeyPressed(this, new KeyPressedArgs(e.KeyValue));
            }
        }
        #endregion

        #region Report file and jobs
        /// <summary>
        /// Loads the report into one job named name. A preamble comes first, highlighted, until
        /// it is deleted or unhighlighted.
        /// </summary>
        public void LoadReportFile(string path, string name)
        {
            ReportXml r = ReportXml.Load(path);
            r.ShowIn(rtb);
            preambleLength = 0;
            if (r.Preamble.Length > 0)
            {
                string pre = r.Preamble + "\n";
                rtb.Select(0, 0);
                rtb.SelectedText = pre;
                preambleLength = pre.Length;
                rtb.Select(0, preambleLength);
                rtb.SelectionBackColor = Color.LightGray;
            }
            rtb.Select(preambleLength, 0);
            jobs.Clear();
            jobs.Add(new Job { Id = name, Data = r.JobData });
            currentJob = 0;
            ShowJobs();
        }

        public void SaveReportAsXml(string path)
        {
            ReportXml r = new ReportXml();
            r.Text = rtb.Text;
            r.Rtf = rtb.Rtf;
            r.JobData = jobs[currentJob].Data;
            r.Save(path);
        }

        /// <summary>
        /// Text above the cursor line stays with the current job, which takes jobData; the rest
        /// becomes the new job jobId and is shown.
        /// </summary>
        public SplitJobResult SplitJob(List<CJobData> jobData, string jobId, bool showNewJob)
        {
            try
            {
                int lineStart = rtb.GetFirstCharIndexOfCurrentLine();
                if (lineStart <= 0 || rtb.Text.Substring(0, lineStart).Trim().Length == 0)
                {
                    return SplitJobResult.CursorMustBePositionedAfterSplitTextError;
                }
                rtb.Select(0, lineStart);
                Job done = jobs[currentJob];
                done.Rtf = rtb.SelectedRtf;
                done.Data = jobData;
                done.PreambleLength = Math.Min(preambleLength, lineStart);
                preambleLength = Math.Max(0, preambleLength - lineStart);
                rtb.SelectedText = "";
                jobs.Add(new Job { Id = jobId });
                currentJob = jobs.Count - 1;
                ShowJobs();
                return SplitJobResult.Success;
            }
            catch (Exception)
            {
                return SplitJobResult.UnknownError;
            }
        }

        /// <summary>
        /// Writes every job as folder + job id (upper case) + ".XML"; the shown job takes jobData.
        /// </summary>
        public void SaveAllJobsAsFiles(string folder, List<CJobData> jobData)
        {
            jobs[currentJob].Rtf = rtb.Rtf;
            jobs[currentJob].Data = jobData;
            RichTextBox plain = new RichTextBox();
            foreach (Job j in jobs)
            {
                plain.Rtf = j.Rtf;
                ReportXml r = new ReportXml();
                r.Text = plain.Text;
                r.Rtf = j.Rtf;
                r.JobData = j.Data;
                r.Save(folder + j.Id.ToUpper() + ".XML");
            }
        }

        private void ShowJobs()
        {
            switchingJob = true;
            jobBox.Items.Clear();
            foreach (Job j in jobs)
            {
                jobBox.Items.Add(j.Id);
            }
            jobBox.SelectedIndex = currentJob;
            jobBox.Visible = jobs.Count > 1;
            switchingJob = false;
        }

        private void jobBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (switchingJob || jobBox.SelectedIndex < 0 || jobBox.SelectedIndex == currentJob)
            {
                return;
            }
            jobs[currentJob].Rtf = rtb.Rtf;
            jobs[currentJob].PreambleLength = preambleLength;
            currentJob = jobBox.SelectedIndex;
            rtb.Rtf = jobs[currentJob].Rtf;
            preambleLength = jobs[currentJob].PreambleLength;
            if (SelectedJobChanged != null)
            {
                SelectedJobChanged(this, new SelectedJobChangedArgs(jobs[currentJob].Data));
            }
        }

        public void DeletePreambleText()
        {
            if (preambleLength > 0)
            {
                rtb.Select(0, preambleLength);
                rtb.SelectedText = "";
                preambleLength = 0;
            }
        }

        public void UnHighlightPreamble()
        {
            if (preambleLength > 0)
            {
                rtb.Select(0, preambleLength);
                rtb.SelectionBackColor = rtb.BackColor;
                rtb.Select(0, 0);
                preambleLength = 0;
            }
        }
        #endregion

        #region Text
        public string GetAllText()
        {
            return rtb.Text;
        }

        public int GetCharPos()
        {
            return rtb.SelectionStart;
        }

        public void ScrollToChar(int pos)
        {
            rtb.Select(Math.Max(0, Math.Min(pos, rtb.TextLength)), 0);
            rtb.ScrollToCaret();
        }

        public void SelectAllText()
        {
            rtb.SelectAll();
        }

        public void InsertText(string text)
        {
            rtb.SelectedText = text;
        }

        /// <summary>
        /// Inserts text in the editor's plain font; RTF text keeps its own formatting.
        /// </summary>
        public void InsertNormal(string text)
        {
            if (text.StartsWith("{\\rtf"))
            {
                rtb.SelectedRtf = text;
            }
            else
            {
                rtb.SelectionFont = rtb.Font;
                rtb.SelectedText = text;
            }
        }

        public string CopySelectedTextAsText()
        {
            return rtb.SelectedText;
        }

        public string CopySelectedTextAsRtf()
        {
            return rtb.SelectionLength > 0 ? rtb.SelectedRtf : "";
        }

        public void Copy()
        {
            rtb.Copy();
        }

        public void Cut()
        {
            rtb.Cut();
        }

        public void Paste()
        {
            rtb.Paste();
        }

        public void Undo()
        {
            rtb.Undo();
        }

        public void Redo()
        {
            rtb.Redo();
        }

        public void SetZoomFactor(int percent)
        {
            rtb.ZoomFactor = percent / 100f;
        }

        /// <summary>
        /// Shows paragraph ends as a pilcrow while set; the marks are taken out when it is cleared.
        /// </summary>
        public void SetControlChars(bool show)
        {
            if (show == controlChars)
            {
                return;
            }
            controlChars = show;
            int pos = rtb.SelectionStart;
            string find = show ? "\n" : "\u00B6\n";
            string with = show ? "\u00B6\n" : "\n";
            for (int i = rtb.Text.LastIndexOf(find); i >= 0; i = i > 0 ? rtb.Text.LastIndexOf(find, i - 1) : -1)
            {
                rtb.Select(i, find.Length);
                rtb.SelectedText = with;
            }
            rtb.Select(Math.Min(pos, rtb.TextLength), 0);
        }

        public void SetAtLoggingInfo(string scribe, string scribeName)
        {
            Trace.WriteLine("HstEd user: " + scribe + " " + scribeName);
        }

        public void AddUserContextMenuItem(ToolStripMenuItem item)
        {
            menu.Items.Add(item);
        }

        public void AddSectionHeader(string header)
        {
            headerMenu.DropDownItems.Add(header, null, delegate
            {
                InsertText(header + "\n");
            });
        }
        #endregion

        #region Formatting
        private void ToggleStyle(FontStyle style)
        {
            Font f = rtb.SelectionFont ?? rtb.Font;
            rtb.SelectionFont = new Font(f, f.Style ^ style);
        }

        public void ToggleBold()
        {
            ToggleStyle(FontStyle.Bold);
        }

        public void ToggleUnderline()
        {
            ToggleStyle(FontStyle.Underline);
        }

        public void ToggleItalics()
        {
            ToggleStyle(FontStyle.Italic);
        }

        public void ToggleCase()
        {
            string s = rtb.SelectedText;
            int start = rtb.SelectionStart;
            rtb.SelectedText = s == s.ToUpper() ? s.ToLower() : s.ToUpper();
            rtb.Select(start, s.Length);
        }

        private void SelectCurrentLine()
        {
            int line = rtb.GetLineFromCharIndex(rtb.SelectionStart);
            int start = rtb.GetFirstCharIndexFromLine(line);
            int end = rtb.Text.IndexOf('\n', start);
            rtb.Select(start, (end < 0 ? rtb.TextLength : end) - start);
        }

        /// <summary>
        /// A section header is its line in bold capitals; toggling again makes it plain.
        /// </summary>
        public void ToggleSection()
        {
            SelectCurrentLine();
            Font f = rtb.SelectionFont ?? rtb.Font;
            bool on = !f.Bold;
            string s = rtb.SelectedText;
            int start = rtb.SelectionStart;
            rtb.SelectedText = on ? s.ToUpper() : s;
            rtb.Select(start, s.Length);
            rtb.SelectionFont = new Font(f, on ? f.Style | FontStyle.Bold : f.Style & ~FontStyle.Bold);
        }

        /// <summary>
        /// A subsection header is its line underlined.
        /// </summary>
        public void ToggleSubSection()
        {
            SelectCurrentLine();
            ToggleStyle(FontStyle.Underline);
        }

        public void ToggleList(bool numbered)
        {
            rtb.SelectionBullet = !rtb.SelectionBullet;
        }

        public void MoveToParagraphPrevBegin(bool select)
        {
            int pos = rtb.SelectionStart;
            int from = pos > 1 ? rtb.Text.LastIndexOf('\n', pos - 2) + 1 : 0;
            if (pos > 0 && rtb.Text[pos - 1] != '\n')
            {
                from = rtb.Text.LastIndexOf('\n', pos - 1) + 1;
            }
            MoveTo(from, pos, select);
        }

        public void MoveToSentenceBegin(bool select)
        {
            int pos = rtb.SelectionStart;
            int from = 0;
            for (int i = pos - 1; i > 0; i--)
            {
                char c = rtb.Text[i - 1];
                if (c == '\n' || ((c == '.' || c == '?' || c == '!') && rtb.Text[i] == ' '))
                {
                    from = c == '\n' ? i : i + 1;
                    break;
                }
            }
            MoveTo(from, pos, select);
        }

        private void MoveTo(int from, int pos, bool select)
        {
            rtb.Select(from, select ? pos - from : 0);
        }
        #endregion

        #region Tables
        // A table is a run of lines written "| a | b |"; a cell is the text between two bars.
        private const string EmptyCell = "    |";

        /// <summary>
        /// Inserts the table on lines of its own and puts the cursor in its first cell.
        /// </summary>
        public void TableInsert(int rows, int columns)
        {
            StringBuilder sb = new StringBuilder();
            int start = rtb.SelectionStart;
            if (start > 0 && rtb.Text[start - 1] != '\n')
            {
                sb.Append("\n");
            }
            for (int r = 0; r < rows; r++)
            {
                sb.Append("|");
                for (int c = 0; c < columns; c++)
                {
                    sb.Append(EmptyCell);
                }
                sb.Append("\n");
            }
            rtb.SelectedText = sb.ToString();
            rtb.Select(rtb.Text.IndexOf('|', start) + 1, 0);
        }

        private bool IsTableLine(int line)
        {
            string s = line >= 0 && line < rtb.Lines.Length ? rtb.Lines[line] : "";
            return s.Length > 1 && s.StartsWith("|") && s.EndsWith("|");
        }

        private int CurrentLine()
        {
            return rtb.GetLineFromCharIndex(rtb.SelectionStart);
        }

        private int CurrentCell()
        {
            int start = rtb.GetFirstCharIndexOfCurrentLine();
            return Math.Max(0, rtb.Text.Substring(start, rtb.SelectionStart - start).Split('|').Length - 2);
        }

        private void SetLine(int line, string text)
        {
            int start = rtb.GetFirstCharIndexFromLine(line);
            rtb.Select(start, rtb.Lines[line].Length);
            rtb.SelectedText = text;
        }

        private void InsertRow(int line, bool below)
        {
            if (!IsTableLine(line))
            {
                return;
            }
            int cells = rtb.Lines[line].Split('|').Length - 2;
            string row = "|" + new StringBuilder().Insert(0, EmptyCell, cells).ToString();
            int at = rtb.GetFirstCharIndexFromLine(line) + (below ? rtb.Lines[line].Length + 1 : 0);
            at = Math.Min(at, rtb.TextLength);
            bool newLine = at == rtb.TextLength && !rtb.Text.EndsWith("\n");
            rtb.Select(at, 0);
            rtb.SelectedText = newLine ? "\n" + row : row + "\n";
            rtb.Select(at + (newLine ? 2 : 1), 0);
        }

        public void TableInsertRowAbove()
        {
            InsertRow(CurrentLine(), false);
        }

        public void TableInsertRowBelow()
        {
            InsertRow(CurrentLine(), true);
        }

        public void TableDeleteRow()
        {
            int line = CurrentLine();
            if (IsTableLine(line))
            {
                int start = rtb.GetFirstCharIndexFromLine(line);
                rtb.Select(start, Math.Min(rtb.Lines[line].Length + 1, rtb.TextLength - start));
                rtb.SelectedText = "";
            }
        }

        /// <summary>
        /// Changes the cell at index cell in every line of the table around the cursor.
        /// </summary>
        private void ChangeColumn(int offset, bool delete)
        {
            int line = CurrentLine();
            if (!IsTableLine(line))
            {
                return;
            }
            int cell = CurrentCell() + offset;
            int first = line;
            while (IsTableLine(first - 1))
            {
                first--;
            }
            for (int l = first; IsTableLine(l); l++)
            {
                List<string> cells = new List<string>(rtb.Lines[l].Split('|'));
                cells.RemoveAt(cells.Count - 1);
                cells.RemoveAt(0);
                if (delete)
                {
                    if (cell < cells.Count && cells.Count > 1)
                    {
                        cells.RemoveAt(cell);
                    }
                }
                else
                {
                    cells.Insert(Math.Min(cell, cells.Count), EmptyCell.TrimEnd('|'));
                }
                SetLine(l, "|" + string.Join("|", cells.ToArray()) + "|");
            }
            rtb.Select(rtb.GetFirstCharIndexFromLine(line) + 1, 0);
        }

        public void TableInsertColumnLeft()
        {
            ChangeColumn(0, false);
        }

        public void TableInsertColumnRight()
        {
            ChangeColumn(1, false);
        }

        public void TableDeleteColumn()
        {
            ChangeColumn(0, true);
        }
        #endregion

        #region Marks
        /// <summary>
        /// Inserts text at the cursor, highlighted in argb, as a mark named name that remembers
        /// the audio position pos.
        /// </summary>
        public void InsertMark(string name, string text, int pos, int argb)
        {
            int start = rtb.SelectionStart;
            rtb.SelectedText = text;
            rtb.Select(start, text.Length);
            rtb.SelectionBackColor = Color.FromArgb(argb);
            rtb.Select(start + text.Length, 0);
            rtb.SelectionBackColor = rtb.BackColor;
            marks.Add(new Mark { Name = name, Text = text, AudioPos = pos });
        }

        /// <summary>
        /// Finds the nearest mark named name that ends after pos (or, backward, starts before it);
        /// with wrap, the search goes on from the other end of the text.
        /// </summary>
        private int FindMark(string name, int pos, bool forward, bool wrap, out Mark found)
        {
            found = null;
            int best = -1;
            string text = rtb.Text;
            foreach (Mark m in marks)
            {
                if (m.Name != name)
                {
                    continue;
                }
                for (int i = text.IndexOf(m.Text); i >= 0; i = text.IndexOf(m.Text, i + 1))
                {
                    if ((forward ? i + m.Text.Length > pos : i < pos) && (best < 0 || (forward ? i < best : i > best)))
                    {
                        best = i;
                        found = m;
                    }
                }
            }
            if (best < 0 && wrap)
            {
                return FindMark(name, forward ? -1 : text.Length + 1, forward, false, out found);
            }
            return best;
        }

        /// <summary>
        /// Selects the next (or previous) mark beyond the selection, so a selected mark is passed.
        /// </summary>
        public void MoveToMark(string name, bool forward, bool wrap)
        {
            Mark m;
            int i = FindMark(name, forward ? rtb.SelectionStart + rtb.SelectionLength : rtb.SelectionStart, forward, wrap, out m);
            if (i >= 0)
            {
                rtb.Select(i, m.Text.Length);
                rtb.ScrollToCaret();
                AudioSetPos(m.AudioPos);
            }
        }

        public void DeleteMark(string name)
        {
            Mark m;
            int i = FindMark(name, rtb.SelectionStart, true, true, out m);
            if (i >= 0)
            {
                rtb.Select(i, m.Text.Length);
                rtb.SelectedText = "";
                if (rtb.Text.IndexOf(m.Text) < 0)
                {
                    marks.Remove(m);
                }
            }
        }

        public void DeleteAllMarks(string name)
        {
            Mark m;
            while (FindMark(name, 0, true, true, out m) >= 0)
            {
                DeleteMark(name);
            }
        }
        #endregion

        #region Text expanders
        /// <summary>
        /// May be called off the UI thread: it only swaps the list.
        /// </summary>
        public void SetTextExpanders(Dictionary<string, string> list)
        {
            Dictionary<string, string> copy = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, string> kv in list)
            {
                copy[kv.Key] = kv.Value;
            }
            expanders = copy;
        }

        public void AddTextExpander(string abbrev, string text)
        {
            expanders[abbrev] = text;
        }

        /// <summary>
        /// Replaces the word just before the cursor by its expansion, if it has one.
        /// </summary>
        public void DoTextExpander(char key)
        {
            int end = rtb.SelectionStart;
            int start = end;
            while (start > 0 && !char.IsWhiteSpace(rtb.Text[start - 1]))
            {
                start--;
            }
            string text;
            if (end > start && expanders.TryGetValue(rtb.Text.Substring(start, end - start), out text))
            {
                rtb.Select(start, end - start);
                rtb.SelectedText = text;
            }
        }
        #endregion

        #region Spelling
        private void LoadWords(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string w = line.Split('/')[0].Trim();
                if (w.Length > 0 && !w.StartsWith("SET ") && !char.IsDigit(w[0]))
                {
                    words.Add(w);
                }
            }
        }

        public void LoadCustomDictionary(string path, bool replace)
        {
            if (replace)
            {
                words.Clear();
            }
            LoadWords(path);
        }

        public void LoadUserDictionary(string path)
        {
            userDictionary = path;
            LoadWords(path);
        }

        private bool Known(string w)
        {
            if (words.Contains(w) || char.IsDigit(w[0]))
            {
                return true;
            }
            foreach (string suffix in new string[] { "'s", "s", "es", "ed", "d", "ing", "ly" })
            {
                if (w.Length > suffix.Length + 1 && w.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) && words.Contains(w.Substring(0, w.Length - suffix.Length)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the words against the main dictionary (Dictionaries\en_US.dic beside the program)
        /// and the loaded ones; unknown words are offered one by one to skip or add to the user
        /// dictionary.
        /// </summary>
        public void SpellCheck()
        {
            string main = Path.Combine(Application.StartupPath, "Dictionaries", "en_US.dic");
            if (!mainDictionaryLoaded && File.Exists(main))
            {
                LoadWords(main);
                mainDictionaryLoaded = true;
            }
            string text = rtb.Text;
            for (int i = 0; i < text.Length;)
            {
                if (!char.IsLetterOrDigit(text[i]))
                {
                    i++;
                    continue;
                }
                int start = i;
                while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '\''))
                {
                    i++;
                }
                string w = text.Substring(start, i - start).Trim('\'');
                if (w.Length == 0 || Known(w))
                {
                    continue;
                }
                rtb.Select(start, w.Length);
                rtb.ScrollToCaret();
                DialogResult answer = MessageBox.Show("Not in the dictionary: " + w + Environment.NewLine + "Add it to your dictionary?", "Spell Check", MessageBoxButtons.YesNoCancel);
                if (answer == DialogResult.Cancel)
                {
                    break;
                }
                words.Add(w);
                if (answer == DialogResult.Yes && userDictionary != null)
                {
                    File.AppendAllText(userDictionary, w + Environment.NewLine);
                }
            }
            rtb.Select(rtb.SelectionStart + rtb.SelectionLength, 0);
        }
        #endregion

        #region Audio
        /// <summary>
        /// Reads the WAV header: the length is the data chunk's size over the byte rate.
        /// </summary>
        public void AudioLoadFile(string path)
        {
            AudioPause();
            audioBase = 0;
            audioLength = 0;
            using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
            {
                br.ReadBytes(12);
                int byteRate = 0;
                while (br.BaseStream.Position + 8 <= br.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(br.ReadBytes(4));
                    int size = br.ReadInt32();
                    if (id == "fmt ")
                    {
                        br.ReadBytes(8);
                        byteRate = br.ReadInt32();
                        br.ReadBytes(size - 12);
                    }
                    else if (id == "data")
                    {
                        if (byteRate > 0)
                        {
                            audioLength = (long)size * 1000 / byteRate;
                        }
                        break;
                    }
                    else
                    {
                        br.ReadBytes(size);
                    }
                }
            }
        }

        public long AudioGetLengthMsecs()
        {
            return audioLength;
        }

        public int AudioGetPos()
        {
            double pos = audioBase + audioClock.Elapsed.TotalMilliseconds * audioSpeed;
            if (pos >= audioLength)
            {
                pos = audioLength;
                AudioPause();
            }
            if (cursorAttached && audioClock.IsRunning && audioLength > 0)
            {
                rtb.Select((int)(rtb.TextLength * pos / audioLength), 0);
            }
            return (int)pos;
        }

        /// <summary>
        /// The audio position for the cursor, taking text and audio to run evenly.
        /// </summary>
        public int AudioGetPositionAtCursor()
        {
            return rtb.TextLength == 0 ? 0 : (int)(audioLength * rtb.SelectionStart / rtb.TextLength);
        }

        public bool AudioIsPlaying()
        {
            return audioClock.IsRunning;
        }

        public void AudioPlay()
        {
            if (audioLength > 0 && AudioGetPos() < audioLength)
            {
                audioClock.Start();
            }
        }

        public void AudioPause()
        {
            audioBase += audioClock.Elapsed.TotalMilliseconds * audioSpeed;
            audioClock.Reset();
            audioBase = Math.Min(audioBase, audioLength);
        }

        public void AudioSetPos(int pos)
        {
            bool playing = audioClock.IsRunning;
            audioClock.Reset();
            audioBase = Math.Max(0, Math.Min(pos, audioLength));
            if (playing)
            {
                audioClock.Start();
            }
        }

        public void AudioForward(int msecs)
        {
            AudioSetPos(AudioGetPos() + msecs);
        }

        public void AudioRewind(int msecs)
        {
            AudioSetPos(AudioGetPos() - msecs);
        }

        public void AudioSetSpeed(float speed)
        {
            AudioSetPos(AudioGetPos());
            audioSpeed = speed;
        }

        public void AttachCursorToHighlight()
        {
            cursorAttached = true;
        }

        public void DetachCursorFromHighlight()
        {
            cursorAttached = false;
        }
        #endregion
    }
}

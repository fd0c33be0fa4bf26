/*
 * Prepares a Word document for publishing work and cleans it up afterwards, using tables keyed by
 * bookmark name that the methods share. The constructor reads the document variables into
 * FieldConfig objects and calls updateBookmarkLevelInfo. It then lets each scope bookmark take the
 * config of a same-level bookmark inside it, and appends a scratch area at the document end.
 * reorderScopeBookmark hands out scope bookmarks from the deepest level up, with filtered ones
 * first in document order. removeFormattingText empties the scratch area and deletes hidden text,
 * marker strings and spacers from the document's stories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    internal partial class DocumentProcessing
    {
        private Document doc_;
        /// <summary>
        /// Range covering the "ClipBoard Area" text that appendFormattingString places at the
        /// document end; removeClipboard blanks it.
        /// </summary>
        private Range clipboard_;
        private TemplateSetting globalConfig_;
        private Hashtable fieldConfigCollection_;
        /// <summary>
        /// Range covering the second formattingSpace_ spacer, which sits right after the clipboard
        /// text.
        /// </summary>
        private Range endOfDocument_;
        /// <summary>
        /// Name-to-Bookmark cache used by getBookmark; it is filled on demand and rebuilt only when
        /// it is empty or when updateBookmarkTable is called.
        /// </summary>
        private Hashtable bookmarkCollection_ = new Hashtable();
        /// <summary>
        /// Level of each bookmark by name. Values are read both with Convert.ToInt32 and with a
        /// direct (int) cast, so they must be stored as boxed ints.
        /// </summary>
        private Hashtable bookmarkLevelInfo_ = new Hashtable();
        /// <summary>
        /// ScopeBookmarkStatus entries by scope bookmark name; addScopeBookmarkStatus throws on a
        /// second entry for the same name.
        /// </summary>
        private Hashtable scopeBookmarkStatusCollection_ = new Hashtable();
        /// <summary>
        /// Marker strings that removeFormattingText finds and deletes. The two formatting lines are
        /// removed together with layout fixes, and the spacer and bookmark-end markers by a plain
        /// replace-all.
        /// </summary>
        private readonly string normalFormattingLine_ = "This is a formatting line, will be removed";
        private readonly string tableFormattingLine_ = "This is a another formatting line for table, will be removed";
        private readonly string formattingSpace_ = "mm_formattingSpace";
        private readonly string bookmarkEndMarking_ = "mm_bkEnd";
        /// <summary>
        /// Starts at int.MinValue, so reorderScopeBookmark() returns an empty list unless a level
        /// of 1 or more has been recorded here.
        /// </summary>
        private int deepestLevel_ = int.MinValue;

        /// <summary>
        /// Order matters: field configs must be loaded before AddFieldconfigInfoForScopeBookmarks
        /// reads and extends them. That step skips every bookmark without an entry in
        /// bookmarkLevelInfo_, so updateBookmarkLevelInfo has to run before it.
        /// </summary>
        public DocumentProcessing(Document doc)
        {
            log_.debug("Entering DocumentProcessing.DocumentProcessing");
            doc_ = doc;
            globalConfig_ = new TemplateSetting(doc);
            fieldConfigCollection_ = readFieldConfig();
            updateBookmarkLevelInfo(doc.Bookmarks);
            AddFieldconfigInfoForScopeBookmarks();
            appendFormattingString();
            log_.debug("Leaving DocumentProcessing.DocumentProcessing");
        }

        public Document doc
        {
            get { return doc_; }
        }

        public TemplateSetting globalConfig
        {
            get { return globalConfig_; }
        }

        public Hashtable fieldConfigCollection
        {
            get { return fieldConfigCollection_; }
        }

        public Hashtable bookmarkLevelInfo
        {
            get { return bookmarkLevelInfo_; }
        }

        public Hashtable scopeBookmarkStatusCollection
        {
            get { return scopeBookmarkStatusCollection_; }
        }

        public Range clipboard
        {
            get { return clipboard_; }
        }

        public int deepestBookmarkLevel
        {
            get { return deepestLevel_; }
        }

        public string normalFormattingLine
        {
            get { return normalFormattingLine_; }
        }

        public string tableFormattingLine
        {
            get { return tableFormattingLine_; }
        }

        public string formattingSpace
        {
            get { return formattingSpace_; }
        }

        public string bookmarkEndMarking
        {
            get { return bookmarkEndMarking_; }
        }

        /// <summary>
        /// Leaves the document ending in spacer, "ClipBoard Area", spacer. Each InsertAfter grows
        /// its range over the inserted text, so collapsing a range to its End places the next
        /// insert right after the previous one.
        /// </summary>
        private void appendFormattingString()
        {
            log_.debug("Entering DocumentProcessing.appendFormattingString");
            Range range = doc_.Range(ref missing_, ref missing_);
            // Collapse the whole-document range to its end so the spacer is appended rather than
            // replacing anything.
            range.Start = range.End;
            range.InsertAfter(formattingSpace_);
            object clipboardStart = range.End;
            object clipboardEnd = range.End;
            // clipboard_ starts empty at the spacer's end, and InsertAfter then extends it over
            // the clipboard text.
            clipboard_ = doc_.Range(ref clipboardStart, ref clipboardEnd);
            clipboard_.InsertAfter("ClipBoard Area");
            range.Start = clipboard_.End;
            range.End = clipboard_.End;
            // Duplicate gives a separate Range object, so extending endOfDocument_ over the second
            // spacer does not move range.
            endOfDocument_ = range.Duplicate;
            endOfDocument_.InsertAfter(formattingSpace_);
            log_.debug("Leaving DocumentProcessing.appendFormattingString");
        }

        /// <summary>
        /// Blanks a range. When the range holds a table, the last row of its first table is deleted
        /// before the text is emptied. A null range is ignored.
        /// </summary>
        private void clearRange(Range range)
        {
            if (range != null)
            {
                if (range.Tables.Count > 0)
                {
                    range.Tables[1].Rows.Last.Delete();
                }
                range.Text = "";
            }
        }

        /// <summary>
        /// The first spacer, in front of the clipboard text, lies in neither range; the
        /// formattingSpace_ replace in removeFormattingText removes it.
        /// </summary>
        public void removeClipboard()
        {
            log_.debug("Entering DocumentProcessing.removeClipboard");
            clearRange(endOfDocument_);
            clearRange(clipboard_);
            log_.debug("Leaving DocumentProcessing.removeClipboard");
        }

        /// <summary>
        /// Concatenates the per-level lists from deepestLevel_ down to 1, so higher-numbered levels
        /// come first. For example, with deepest level 3 the order is level 3, then 2, then 1.
        /// </summary>
        public List<ScopeBookmark> reorderScopeBookmark()
        {
            log_.debug("Entering DocumentProcessing.reorderScopeBookmark");
            List<ScopeBookmark> result = new List<ScopeBookmark>();
            for (int level = deepestLevel_; level >= 1; level--)
            {
                List<ScopeBookmark> levelBookmarks = reorderScopeBookmark(level, doc_.Bookmarks);
                result.AddRange(levelBookmarks);
            }
            log_.debug("Leaving DocumentProcessing.reorderScopeBookmark");
            return result;
        }

        /// <summary>
        /// Returns the scope bookmarks at one level. Those with both a FilterType and a Filter
        /// config value come first, sorted by start position and numbered by priority. The rest
        /// follow in enumeration order with priority left unset. A level below 1 returns null.
        /// </summary>
        public List<ScopeBookmark> reorderScopeBookmark(int level, Bookmarks bookmarkCollection)
        {
            if (level < 1)
            {
                return null;
            }
            List<ScopeBookmark> result = new List<ScopeBookmark>();
            List<ScopeBookmark> filtered = new List<ScopeBookmark>();
            List<ScopeBookmark> unfiltered = new List<ScopeBookmark>();
            foreach (Bookmark bookmark in bookmarkCollection)
            {
                string name = bookmark.Name;
                // The prefix test here is case-sensitive.
                if (!name.StartsWith(Common.scopeTypeBookmarkPrefix))
                {
                    continue;
                }
                // A bookmark missing from the level table gets level 0 and so never matches,
                // because level is at least 1 by this point.
                int bookmarkLevel = 0;
                if (bookmarkLevelInfo_.ContainsKey(name))
                {
                    bookmarkLevel = Convert.ToInt32(bookmarkLevelInfo_[name].ToString());
                }
                if (bookmarkLevel != level)
                {
                    continue;
                }
                FieldConfig config = (FieldConfig)fieldConfigCollection_[name];
                string filterType = config != null ? config.getConfigItemInString(FConfig.FilterType) : null;
                string filter = config != null ? config.getConfigItemInString(FConfig.Filter) : null;
                if (config != null && !string.IsNullOrEmpty(filterType) && !string.IsNullOrEmpty(filter))
                {
                    ScopeBookmark scopeBookmark = new ScopeBookmark(bookmark, config, filterType, filter);
                    // Insertion keeps filtered sorted by Start, and a bookmark whose Start equals
                    // an existing one goes after it. Starts arriving as 50, 10, 30 give [50], then
                    // [10, 50], then [10, 30, 50].
                    if (filtered.Count == 0)
                    {
                        filtered.Add(scopeBookmark);
                    }
                    else
                    {
                        bool inserted = false;
                        for (int i = 0; i < filtered.Count; i++)
                        {
                            Bookmark existing = filtered[i].bookmark;
                            if (bookmark.Start < existing.Start)
                            {
                                filtered.Insert(i, scopeBookmark);
                                inserted = true;
                                break;
                            }
                        }
                        if (!inserted)
                        {
                            filtered.Add(scopeBookmark);
                        }
                    }
                }
                else
                {
                    // Config may be null here, and no filter values are passed.
                    unfiltered.Add(new ScopeBookmark(bookmark, config, null, null));
                }
            }
            // Priority is the position in start order, so 0, 1 and 2 in the example above.
            for (int i = 0; i < filtered.Count; i++)
            {
                filtered[i].priority = i;
            }
            result.AddRange(filtered);
            result.AddRange(unfiltered);
            return result;
        }

        /// <summary>
        /// Looks a bookmark up by name through bookmarkCollection_. An empty cache is rebuilt from
        /// the document, and then only an exact-case key matches. With a filled cache, a miss falls
        /// back to a case-insensitive scan of the document's bookmarks and caches the hit under its
        /// real name. Null or empty names return null.
        /// </summary>
        public Bookmark getBookmark(string name)
        {
            log_.debug("Entering DocumentProcessing.findBookmark");
            Bookmark result = null;
            if (string.IsNullOrEmpty(name))
            {
                return result;
            }
            if (bookmarkCollection_.Count == 0)
            {
                updateBookmarkTable();
                if (bookmarkCollection_.Contains(name))
                {
                    result = (Bookmark)bookmarkCollection_[name];
                }
            }
            else if (bookmarkCollection_.Contains(name))
            {
                result = (Bookmark)bookmarkCollection_[name];
            }
            else
            {
                foreach (Bookmark bookmark in doc_.Bookmarks)
                {
                    if (bookmark.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = bookmark;
                        bookmarkCollection_[result.Name] = result;
                        break;
                    }
                }
            }
            log_.debug("Leaving DocumentProcessing.findBookmark");
            return result;
        }

        /// <summary>
        /// Returns null for an unknown key; a null key makes Hashtable.ContainsKey throw.
        /// </summary>
        public FieldConfig getFieldConfig(string key)
        {
            log_.debug("Entering DocumentProcessing.findFieldConfig");
            FieldConfig result = null;
            if (fieldConfigCollection_.ContainsKey(key))
            {
                result = (FieldConfig)fieldConfigCollection_[key];
            }
            log_.debug("Leaving DocumentProcessing.findFieldConfig");
            return result;
        }

        public void addScopeBookmarkStatus(ScopeBookmarkStatus scopeBKStatus)
        {
            log_.debug("Entering DocumentProcessing.addScopeBookmarkStatus");
            // Hashtable.Add throws ArgumentException if a status for this bookmark name already
            // exists.
            scopeBookmarkStatusCollection_.Add(scopeBKStatus.scopeBookmark.Name, scopeBKStatus);
            log_.debug("Leaving DocumentProcessing.addScopeBookmarkStatus");
        }

        public ScopeBookmarkStatus getScopeBookmarkStatus(string bookmarkName)
        {
            log_.debug("Entering DocumentProcessing.getScopeBookmarkStatus");
            ScopeBookmarkStatus result = null;
            if (scopeBookmarkStatusCollection_.ContainsKey(bookmarkName))
            {
                result = (ScopeBookmarkStatus)scopeBookmarkStatusCollection_[bookmarkName];
            }
            log_.debug("Leaving DocumentProcessing.getScopeBookmarkStatus");
            return result;
        }

        /// <summary>
        /// Logs a range's start and end, plus its text when printContent is set and the text is
        /// non-empty; a null range is logged as such.
        /// </summary>
        public void printRange(string rangeName, Range rangeToBePrinted, bool printContent)
        {
            if (rangeToBePrinted == null)
            {
                log_.debug(rangeName + " RANGE IS NULL! ");
                return;
            }
            string message = string.Format("{0} : start[{1}], End[{2}]\n", rangeName, rangeToBePrinted.Start, rangeToBePrinted.End);
            if (printContent && !string.IsNullOrEmpty(rangeToBePrinted.Text))
            {
                message = string.Format("{0} RangeText = {1}\n", message, rangeToBePrinted.Text);
            }
            log_.debug(message);
        }

        /// <summary>
        /// Writes to the console rather than the logger, one line per bookmark with its start and
        /// end.
        /// </summary>
        public void printBookmarks()
        {
            Bookmarks bookmarks = doc_.Bookmarks;
            foreach (Bookmark bookmark in bookmarks)
            {
                Console.Out.WriteLine("Bookmark {0} [{1}, {2}]", bookmark.Name, bookmark.Start, bookmark.End);
            }
        }

        /// <summary>
        /// Clears the scratch area first. Then, in each non-empty story range, it deletes hidden
        /// text, the normal and table marker lines with their layout fixes, the bookmark-end
        /// markers and the spacers. Any exception is logged and stops the remaining work, which
        /// leaves later stories untouched.
        /// </summary>
        public void removeFormattingText()
        {
            log_.debug("Entering DocumentProcessing.removeFormattingText");
            try
            {
                removeClipboard();
                StoryRanges storyRanges = doc.StoryRanges;
                object emptyText = "";
                object matchCase = false;
                object matchWholeWord = false;
                object matchWildcards = false;
                object matchSoundsLike = false;
                object matchAllWordForms = false;
                object forward = true;
                // Every search wraps around the story, so each loop below keeps finding markers
                // until none remain; each hit is deleted, which is what ends the loops.
                object wrap = WdFindWrap.wdFindContinue;
                object format = true;
                object replaceWith = "";
                object replaceAll = WdReplace.wdReplaceAll;
                object replaceNone = WdReplace.wdReplaceNone;
                // Missing.Value leaves these script-specific search options at their defaults.
                object matchKashida = missing_;
                object matchDiacritics = missing_;
                object matchAlefHamza = missing_;
                object matchControl = missing_;
                doc_.ActiveWindow.Activate();
                doc_.ActiveWindow.View.ShowHiddenText = true;
                foreach (Range story in storyRanges)
                {
                    // The story is selected because every Find call below works on app.Selection.
                    story.Select();
                    if (story == null || story.Text == null || story.Text.Length <= 0)
                    {
                        continue;
                    }
                    Application app = story.Application;

                    app.Selection.Find.ClearFormatting();
                    // Empty search text with the Hidden font attribute and format on matches
                    // hidden-formatted text, and replace-all with "" removes it.
                    app.Selection.Find.Font.Hidden = 1;
                    app.Selection.Find.Execute(ref emptyText, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceWith, ref replaceAll, ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
                    // Formatting criteria are cleared again so the marker searches match
                    // regardless of font.
                    app.Selection.Find.ClearFormatting();

                    bool found = true;
                    object normalLine = normalFormattingLine_;
                    while (found)
                    {
                        // With wdReplaceNone this search only selects the marker.
                        app.Selection.Find.Execute(ref normalLine, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceWith, ref replaceNone, ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
                        object characterUnit = WdUnits.wdCharacter;
                        object lineUnit = WdUnits.wdLine;
                        object extend = WdMovementType.wdExtend;
                        object count = 1;
                        found = app.Selection.Find.Found;
                        if (found)
                        {
                            app.Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                            Range formattingLine = app.Selection.Range;
                            // Step past the marker and extend to the end of that line, selecting
                            // the text that follows it on the same line.
                            app.Selection.MoveRight(ref characterUnit, ref count, ref missing_);
                            app.Selection.EndKey(ref lineUnit, ref extend);
                            try
                            {
                                // That text takes the marker's font. Word reports true as -1, so a
                                // bold marker also sets Bold on the selection. Font errors are
                                // swallowed so the marker is still removed.
                                app.Selection.Range.Font = formattingLine.Font;
                                if (formattingLine.Font.Bold == -1)
                                {
                                    app.Selection.Range.Font.Bold = 1;
                                }
                            }
                            catch
                            {
                            }
                            // Delete the marker, then backspace to also remove the character just
                            // before the position where it stood.
                            formattingLine.Select();
                            app.Selection.Delete(ref missing_, ref missing_);
                            app.Selection.TypeBackspace();
                        }
                    }

                    object bookmarkEnd = bookmarkEndMarking_;
                    // All bookmark-end markers are replaced with empty text in one call.
                    app.Selection.Find.Execute(ref bookmarkEnd, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceWith, ref replaceAll, ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);

                    object tableLine = tableFormattingLine_;
                    found = true;
                    while (found)
                    {
                        app.Selection.Find.Execute(ref tableLine, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceWith, ref replaceNone, ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
                        object characterUnit = WdUnits.wdCharacter;
                        object count = 1;
                        object extend = WdMovementType.wdExtend;
                        found = app.Selection.Find.Found;
                        if (found)
                        {
                            app.Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                            // After the table marker is deleted, the selection is extended one
                            // character. If that character is a paragraph mark it is deleted too,
                            // so no empty paragraph is left behind.
                            app.Selection.Delete(ref missing_, ref missing_);
                            app.Selection.MoveRight(ref characterUnit, ref count, ref extend);
                            Range nextRange = app.Selection.Range;
                            if (nextRange != null && nextRange.Text != null && nextRange.Text == "\r")
                            {
                                app.Selection.Delete(ref characterUnit, ref count);
                            }
                        }
                    }

                    object space = formattingSpace_;
                    // Spacers are removed last, including the one in front of the clipboard text.
                    app.Selection.Find.Execute(ref space, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceWith, ref replaceAll, ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
                }
            }
            catch (Exception ex)
            {
                log_.error("", ex);
            }
            log_.debug("Leaving DocumentProcessing.removeFormattingText");
        }

        /// <summary>
        /// Builds one FieldConfig per document variable, keyed by the variable's name and built
        /// from its value.
        /// </summary>
        private Hashtable readFieldConfig()
        {
            log_.debug("Entering DocumentProcessing.readFieldConfig");
            Hashtable configs = new Hashtable();
            Variables variables = doc_.Variables;
            foreach (Variable variable in variables)
            {
                FieldConfig config = new FieldConfig(variable.Name, variable.Value);
                configs.Add(variable.Name, config);
            }
            log_.debug("Leaving DocumentProcessing.readFieldConfig");
            return configs;
        }

        /// <summary>
        /// Rebuilds the name cache from scratch. Call it after bookmarks change, since getBookmark
        /// only rebuilds a cache that is empty.
        /// </summary>
        public void updateBookmarkTable()
        {
            log_.debug("Entering DocumentProcessing.updateBookmarkTable");
            bookmarkCollection_.Clear();
            Bookmarks bookmarks = doc_.Bookmarks;
            foreach (Bookmark bookmark in bookmarks)
            {
                bookmarkCollection_.Add(bookmark.Name, bookmark);
            }
            log_.debug("Leaving DocumentProcessing.updateBookmarkTable");
        }

        /// <summary>
        /// Gives scope bookmarks the config of the first bookmark inside them, in enumeration
        /// order, that shares their level and is not itself a scope bookmark. If that bookmark has
        /// no config, nothing is copied. Otherwise the scope's existing FieldConfig gets its config
        /// replaced, or a new one with an empty value is registered. Example: a level-2 scope
        /// holding a level-3 field and then a level-2 field with config takes the level-2 field's
        /// config.
        /// </summary>
        private void AddFieldconfigInfoForScopeBookmarks()
        {
            log_.debug("Entering DocumentProcessing.AddFieldconfigInfoForScopeBookmarks");
            foreach (Bookmark scopeBookmark in doc_.Bookmarks)
            {
                string scopeName = scopeBookmark.Name;
                if (!scopeName.StartsWith(Common.scopeTypeBookmarkPrefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                if (!bookmarkLevelInfo_.Contains(scopeName))
                {
                    log_.debug("can't find level info for bookmark[" + scopeName + "]");
                    continue;
                }
                FieldConfig scopeConfig = getFieldConfig(scopeName);
                // The direct cast needs the level to be stored as a boxed int.
                int scopeLevel = (int)bookmarkLevelInfo_[scopeName];
                Range scopeRange = scopeBookmark.Range;
                foreach (Bookmark innerBookmark in scopeRange.Bookmarks)
                {
                    string innerName = innerBookmark.Name;
                    if (innerName.StartsWith(Common.scopeTypeBookmarkPrefix, StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }
                    if (!bookmarkLevelInfo_.Contains(innerName))
                    {
                        log_.debug("can't find level info for bookmark[" + innerName + "]");
                        continue;
                    }
                    int innerLevel = (int)bookmarkLevelInfo_[innerName];
                    if (scopeLevel != innerLevel)
                    {
                        continue;
                    }
                    FieldConfig innerConfig = getFieldConfig(innerName);
                    if (innerConfig == null)
                    {
                        // Only the first same-level inner bookmark counts, and without a config it
                        // ends the search for this scope.
                        break;
                    }
                    if (scopeConfig != null)
                    {
                        scopeConfig.config = innerConfig.config;
                        break;
                    }
                    scopeConfig = new FieldConfig(scopeName, string.Empty);
                    scopeConfig.config = innerConfig.config;
                    fieldConfigCollection_.Add(scopeName, scopeConfig);
                    break;
                }
            }
            log_.debug("Leaving DocumentProcessing.AddFieldconfigInfoForScopeBookmarks");
        }

        /// <summary>
        /// Passed for optional COM parameters so they take their defaults.
        /// </summary>
        private static object missing_ = Missing.Value;
        private static Logger log_ = Logger.getLogger(typeof(DocumentProcessing));
    }
}

/*
 * Accumulates the pieces of a generated XSLT stylesheet together with the settings used while
 * building it. Raw text lines form the main template, a separate list holds Template objects, and
 * a third list holds section filter strings. GetOutput joins the main lines and then closes an
 * xsl:text CDATA block and an xsl:template, which those lines must therefore have opened. It then
 * appends each Template's ToString, closes the stylesheet, and only at the end swaps the list
 * index placeholder for DefaultListIndex. Lines and templates must be added before GetOutput is
 * called.
 */
namespace Publish
{
    using System;
    using System.Collections.Generic;

    internal class Output
    {
        /// <summary>
        /// Top-level templates in insertion order; GetOutput emits them in this order, and
        /// IsFirstSection and GetTemplate scan them front to back.
        /// </summary>
        private List<Template> templates_;
        /// <summary>
        /// Raw stylesheet text, one entry per added line; entries are joined with no separator, so
        /// each line must carry any whitespace it needs.
        /// </summary>
        private List<string> mainTemplate_;
        /// <summary>
        /// Section filter strings; entries ending in "_Body" stay here but are left out of
        /// GetSectionFilters.
        /// </summary>
        private List<string> sections_;
        /// <summary>
        /// Starts at 0 and is written into every "***LIST INDEX GOES HERE***" placeholder by
        /// GetOutput.
        /// </summary>
        private int defaultListIndex_;
        private string ordering_;
        private bool hideSectionsWithEmptyTitles_;
        private bool hideSectionsWithEmptyBodies_;
        private bool additionalParagraphAsLinebreak_;
        private CustomLists customNumbering_;
        private string customNumberingSuffix_;
        private bool plainTextTables_;
        private Dictionary<string, string> documentProperties_;
        private string plainTextListFont_;
        /// <summary>
        /// Holds the already doubled size, or null when unset; unlike the table size it has no
        /// default.
        /// </summary>
        private string plainTextListSize_;
        private string plainTextTableFont_;
        private string plainTextTableSize_;
        
        /// <summary>
        /// The table font and size get the same defaults their setters fall back to on null or
        /// empty input; "24" is the already doubled form, the value a caller setting "12" would
        /// store. The list font and size stay null.
        /// </summary>
        internal Output()
        {
            this.templates_ = new List<Template>();
            this.mainTemplate_ = new List<string>();
            this.sections_ = new List<string>();
            this.ordering_ = "cda";
            this.customNumberingSuffix_ = "";
            this.plainTextTableFont_ = "Courier New";
            this.plainTextTableSize_ = "24";
            this.documentProperties_ = new Dictionary<string, string>();
        }

        internal int DefaultListIndex
        {
            get
            {
                return this.defaultListIndex_;
            }
            set
            {
                this.defaultListIndex_ = value;
            }
        }

        internal int SectionCount
        {
            get
            {
                return this.sections_.Count;
            }
        }

        internal int LineCount
        {
            get
            {
                return this.mainTemplate_.Count;
            }
        }

        internal string Ordering
        {
            get
            {
                return this.ordering_;
            }
            set
            {
                this.ordering_ = value;
            }
        }

        internal bool HideSectionsWithEmptyTitles
        {
            get
            {
                return this.hideSectionsWithEmptyTitles_;
            }
            set
            {
                this.hideSectionsWithEmptyTitles_ = value;
            }
        }

        internal bool HideSectionsWithEmptyBodies
        {
            get
            {
                return this.hideSectionsWithEmptyBodies_;
            }
            set
            {
                this.hideSectionsWithEmptyBodies_ = value;
            }
        }

        internal bool PlainTextTables
        {
            get
            {
                return this.plainTextTables_;
            }
            set
            {
                this.plainTextTables_ = value;
            }
        }

        internal string PlainTextListFont
        {
            get
            {
                return this.plainTextListFont_;
            }
            set
            {
                this.plainTextListFont_ = value;
            }
        }

        internal string PlainTextListSize
        {
            get
            {
                return this.plainTextListSize_;
            }
            set
            {
                // Null or empty resets the size to null rather than to a default.
                if (string.IsNullOrEmpty(value))
                {
                    this.plainTextListSize_ = null;
                }
                else
                {
                    // Convert.ToInt16 throws FormatException on text such as "10.5" and
                    // OverflowException outside -32768..32767, leaving the old value in place;
                    // otherwise the number is doubled, so "11" is stored as "22".
                    int num = Convert.ToInt16(value);
                    num *= 2;
                    this.plainTextListSize_ = Convert.ToString(num);
                }
            }
        }

        internal string PlainTextTableFont
        {
            get
            {
                return this.plainTextTableFont_;
            }
            set
            {
                // A null or empty font falls back to the constructor default instead of being
                // stored.
                if (string.IsNullOrEmpty(value))
                {
                    this.plainTextTableFont_ = "Courier New";
                }
                else
                {
                    this.plainTextTableFont_ = value;
                }
            }
        }

        internal string PlainTextTableSize
        {
            get
            {
                return this.plainTextTableSize_;
            }
            set
            {
                // Same doubling as PlainTextListSize, but empty input restores "24" instead of
                // null.
                if (string.IsNullOrEmpty(value))
                {
                    this.plainTextTableSize_ = "24";
                }
                else
                {
                    int num = Convert.ToInt16(value);
                    num *= 2;
                    this.plainTextTableSize_ = Convert.ToString(num);
                }
            }
        }

        internal bool AdditionalParagraphAsLinebreak
        {
            get
            {
                return this.additionalParagraphAsLinebreak_;
            }
            set
            {
                this.additionalParagraphAsLinebreak_ = value;
            }
        }

        internal Dictionary<string, string> DocumentProperties
        {
            get
            {
                return this.documentProperties_;
            }
        }

        internal CustomLists CustomNumbering
        {
            get
            {
                return this.customNumbering_;
            }
            set
            {
                this.customNumbering_ = value;
            }
        }

        internal string CustomNumberingSuffix
        {
            get
            {
                return this.customNumberingSuffix_;
            }
            set
            {
                // "{TAB}" becomes markup that ends the current w:t text, inserts a w:tab and opens
                // a new w:t, so ".{TAB}" is stored as ".</w:t><w:tab/><w:t>"; a null value throws
                // NullReferenceException.
                this.customNumberingSuffix_ = value.Replace("{TAB}", "</w:t><w:tab/><w:t>");
            }
        }

        /// <summary>
        /// True as soon as one filter starts with neither "Filterless" nor "-MMT-"; an empty filter
        /// list gives false.
        /// </summary>
        internal bool HasFilteredSections
        {
            get
            {
                for (int i = 0; i < this.sections_.Count; i++)
                {
                    if (!this.sections_[i].StartsWith("Filterless") && !this.sections_[i].StartsWith("-MMT-"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal void AddLine(string line)
        {
            this.mainTemplate_.Add(line);
        }

        internal void AddLines(string[] lines)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                this.mainTemplate_.Add(lines[i]);
            }
        }

        internal string GetLine(int index)
        {
            return this.mainTemplate_[index];
        }

        internal void DeleteLine(int index)
        {
            this.mainTemplate_.RemoveAt(index);
        }

        internal void AddTemplate(Template template)
        {
            this.templates_.Add(template);
        }

        internal void AddTemplates(List<Template> templates)
        {
            this.templates_.AddRange(templates);
        }

        /// <summary>
        /// Only the first template whose Type is "Section" is compared, using ==; later Section
        /// templates never are. With no Section template at all the result is true.
        /// </summary>
        internal bool IsFirstSection(Template section)
        {
            foreach (Template template in templates_)
            {
                if (template.Type.Equals("Section"))
                {
                    if (template == section)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true; //didn't find anything, must be first
        }

        internal void AddSectionFilter(string sectionFilter)
        {
            sections_.Add(sectionFilter);
        }

        /// <summary>
        /// Returns a new list in insertion order, so callers can change it without touching the
        /// stored filters.
        /// </summary>
        public List<string> GetSectionFilters()
        {
            List<string> sectionFilters = new List<string>();
            foreach (string filter in sections_)
            {
                //no _Body filters
                if (!filter.EndsWith("_Body"))
                {
                    sectionFilters.Add(filter);
                }
            }
            return sectionFilters;
        }

        /// <summary>
        /// Returns the first template matching the filter, or null when none does.
        /// </summary>
        internal Template GetTemplate(string filter)
        {
            // "Filterless" is matched by name instead of by concatenated filter: the first
            // template whose name starts with "Filterless_" and does not end with "_Body".
            if (filter.Equals("Filterless"))
            {
                foreach (Template t in templates_)
                {
                    if (t.Name.StartsWith("Filterless_") && !t.Name.EndsWith("_Body"))
                    {
                        return t;
                    }
                }
            }
            else
            {
                // Depth-first over at most three levels: each top-level template is tested before
                // its subsections, and each subsection before its own; templates nested deeper are
                // not reached.
                foreach (Template t in templates_)
                {
                    if (t.GetConcatFilter().Equals(filter))
                    {
                        return t;
                    }

                    for (int subI = 0; subI < t.SubSectionTemplateCount; subI++)
                    {
                        Template t2 = t.GetSubsectionTemplate(subI);
                        if (t2.GetConcatFilter().Equals(filter))
                        {
                            return t2;
                        }

                        for (int subSubI = 0; subSubI < t2.SubSectionTemplateCount; subSubI++)
                        {
                            Template t3 = t2.GetSubsectionTemplate(subSubI);
                            if (t3.GetConcatFilter().Equals(filter))
                            {
                                return t3;
                            }
                        }
                    }
                }
            }

            return null;
        }

        internal bool ContainsTemplate(string name)
        {
            foreach (Template t in templates_)
            {
                if (t.Name.Equals(name))
                {
                    return true;
                }
            }

            return false;
        }

        internal string GetOutput()
        {
            string output = "";
            
            foreach (string line in mainTemplate_)
            {
                output += line;
            }
            // These closing tags follow the last main line directly, so that line must leave an
            // xsl:text with an open CDATA section.
            output += "]]></xsl:text>";

            output += "</xsl:template>";

            foreach (Template t in templates_)
            {
                output += t.ToString();
            }

            output += "</xsl:stylesheet>";

            // Replacement runs over the whole result, so placeholders inside Template output are
            // filled too, not only those in the main lines.
            output = output.Replace("***LIST INDEX GOES HERE***", Convert.ToString(defaultListIndex_));

            return output;
        }

        /// <summary>
        /// Word is an alias of None, both 0; Numbering is 1 and Bulleting is 2, because implicit
        /// values continue from the member before them.
        /// </summary>
        internal enum CustomLists
        {
            None,
            Word = None,
            Numbering,
            Bulleting
        }

    }
}

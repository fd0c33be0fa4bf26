using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Publish
{
    /// <summary>
    /// This class represents an EvnoRex Publish template inside of Publish.dll
    /// </summary>
    internal class Template
    {
        /// <summary>
        /// Lines hold raw text and XSLT fragments that ToString joins with no separator. A line
        /// marked as a formatting tag stands for the formatting template it names.
        /// </summary>
        protected ArrayList lines_;
        protected ArrayList xslVariables_;
        protected string name_;
        private string type_ = "";
        private Hashtable attributes_;
        private List<Template> formattingTemplates_;
        private List<Template> subsectionTemplates_;
        private Template parentTemplate_;
        private string tableProperties_;
        private string bodyParaProperties_;
        private string defaultListFormatting_;

        //Constructors

        /// <summary>
        /// EvnoRex constructor
        /// </summary>
        internal Template()
        {
            lines_ = new ArrayList();
            attributes_ = new Hashtable();
            xslVariables_ = new ArrayList();
            formattingTemplates_ = new List<Template>();
            subsectionTemplates_ = new List<Template>();
            name_ = "";

            tableProperties_ = "";
            bodyParaProperties_ = "";
        }

        /// <summary>
        /// EvnoRex constructor - used when you have the name of the template
        /// </summary>
        /// <param name="name">The proposed template to load</param>
        internal Template(string name)
        {
            // Only the name is required. The collections start empty, and the table and paragraph
            // properties start as "", which selects their defaults.
            if (name == null)
            {
                throw new System.ArgumentNullException("Supplied name is null");
            }
            lines_ = new ArrayList();
            attributes_ = new Hashtable();
            xslVariables_ = new ArrayList();
            formattingTemplates_ = new List<Template>();
            subsectionTemplates_ = new List<Template>();
            name_ = name;

            tableProperties_ = "";
            bodyParaProperties_ = "";
        }

        /// <summary>
        /// Name of the template (getter and setter)
        /// </summary>
        internal string Name
        {
            // Name may be set to null but always reads as "".
            get
            {
                if (name_ == null)
                {
                    return "";
                }
                else
                {
                    return name_;
                }
            }
            set { name_ = value; }
        }

        internal string Type
        {
            get
            {
                // A null type reads as "".
                if (type_ == null)
                {
                    return "";
                }
                else
                {
                    return type_;
                }
            }
            set { type_ = value; }
        }

        /// <summary>
        /// Getter that returns count of the number of lines in the template
        /// </summary>
        internal int LineCount
        {
            get { return lines_.Count; }
        }

        internal int XslVariableCount
        {
            get { return xslVariables_.Count; }
        }

        internal int FormattingTemplateCount
        {
            get
            {
                if (formattingTemplates_ != null)
                {
                    return formattingTemplates_.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        internal int SubSectionTemplateCount
        {
            get
            {
                if (subsectionTemplates_ != null)
                {
                    return subsectionTemplates_.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Getter used to determine whether or not subsections exist
        /// </summary>
        internal bool HasFilteredSubSections
        {
            get
            {
                if (subsectionTemplates_ == null)
                {
                    return false;
                }
                else
                {
                    // An empty list gives false. A subsection counts as filtered when its filter
                    // is non-empty and does not start with "Filterless". The check runs against
                    // the upper-cased value GetAttribute returns, and StartsWith is
                    // case-sensitive.
                    foreach (Template sub in subsectionTemplates_)
                    {
                        //If even one subsection is not filter, return true
                        if (!sub.GetAttribute("filter").StartsWith("Filterless") && !sub.GetAttribute("filter").Equals(""))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        internal bool HasFilterlessSubSection
        {
            get
            {
                if (subsectionTemplates_ == null)
                {
                    return false;
                }
                foreach (Template sub in subsectionTemplates_)
                {
                    if (sub.GetAttribute("filter").StartsWith("Filterless") || sub.GetAttribute("filter").Equals(""))
                    {
                        return true;
                    }
                    // A subsection also counts as filterless when its filter is exactly this
                    // template's upper-cased filter followed by "-MMT-". That is the same text
                    // GetConcatFilter yields for a child with an empty filter under this template.
                    if (sub.GetAttribute("filter").Equals(this.GetAttribute("filter") + "-MMT-"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Getter to determine whether this Template is a subsection of another Template
        /// </summary>
        internal Template ParentTemplate
        {
            get { return this.parentTemplate_; }
            set { this.parentTemplate_ = value; }
        }

        /// <summary>
        /// The tableProperties used by the Template (evnoRex.xslt will use these properties instead of default if any are set)
        /// </summary>
        internal string TableProperties
        {
            get
            {
                if (this.tableProperties_.Equals(""))
                {
                    // With no table properties set, this default opens w:tbl and a complete
                    // w:tblPr but leaves w:tbl open, so the caller must close it. Setting ""
                    // restores this default. The getter calls Equals on the stored value, so it
                    // must not be set to null.
                    string tableProperties = "<w:tbl>";
                    tableProperties += "<w:tblPr>";
                    tableProperties += "<w:tblStyle w:val=\"TableGrid\"/>";
                    tableProperties += "<w:tblW w:w=\"0\" w:type=\"auto\"/>";
                    tableProperties += "<w:tblLook w:val=\"04A0\"/>";
                    tableProperties += "<w:tblBorders>";
                    tableProperties += "<w:top w:val=\"single\" w:sz=\"1\"/>";
                    tableProperties += "<w:left w:val=\"single\" w:sz=\"1\"/>";
                    tableProperties += "<w:bottom w:val=\"single\" w:sz=\"1\"/>";
                    tableProperties += "<w:right w:val=\"single\" w:sz=\"1\"/>";
                    tableProperties += "<w:insideH w:val=\"single\" w:sz=\"1\"/>";
                    tableProperties += "<w:insideV w:val=\"single\" w:sz=\"1\"/>";
                    tableProperties += "</w:tblBorders>";
                    tableProperties += "</w:tblPr>";

                    return tableProperties;
                }
                else
                {
                    return this.tableProperties_;
                }
            }
            set { this.tableProperties_ = value; }
        }

        /// <summary>
        /// The bodyParaProperties (otherwise known as the lack of properties) of this template
        /// </summary>
        internal string BodyParaProperties
        {
            get
            {
                if (this.bodyParaProperties_.Equals(""))
                {
                    // The default is only an opening paragraph tag; the caller supplies the
                    // matching close. As with TableProperties, "" selects the default and null
                    // must not be set.
                    return "<w:p>";
                }
                else
                {
                    return this.bodyParaProperties_;
                }
            }
            set { this.bodyParaProperties_ = value; }
        }

        /// <summary>
        /// String containing the string listFormatting to be passed to the evnoRex Excel reporting engine.
        /// </summary>
        internal string DefaultListFormatting
        {
            get
            {
                // The value is null until set and reads as "" until then.
                if (this.defaultListFormatting_ == null)
                {
                    return "";
                }
                return this.defaultListFormatting_;
            }
            set { this.defaultListFormatting_ = value; }
        }

        /// <summary>
        /// Appends a line to the template
        /// </summary>
        /// <param name="line">A string representing the line to be added</param>
        internal void AppendLine(string line)
        {
            if (line == null)
            {
                throw new System.ArgumentNullException("Supplied line is null");
            }
            else
            {
                lines_.Add(line);
            }
        }

        /// <summary>
        /// Method used to obtain a given line given the index
        /// </summary>
        /// <param name="index">Index of the queried line</param>
        /// <returns>String representing the line at the given index</returns>
        internal string GetLine(int index)
        {
            if (index < 0 || index > lines_.Count - 1)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            else
            {
                return (string)lines_[index];
            }
        }

        /// <summary>
        /// Deletes a line at the specified index
        /// </summary>
        /// <param name="index">The index of the line to be deleted</param>
        internal void DeleteLine(int index)
        {
            if (index < 0 || index > lines_.Count - 1)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            else
            {
                lines_.RemoveAt(index);
            }
        }

        /// <summary>
        /// Inserts a line at the specified index
        /// </summary>
        /// <param name="index">The index at which the line is to be inserted</param>
        /// <param name="line">The string to insert</param>
        internal void InsertLine(int index, string line)
        {
            // Unlike GetLine and ReplaceLine, index may equal LineCount here, which appends after
            // the last line.
            if (index < 0 || index > lines_.Count)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            else if (line == null)
            {
                throw new System.ArgumentNullException("Supplied line is null");
            }

            // An empty template accepts only index 0 here, which adds the first line.
            if (index == 0 && lines_.Count == 0)
            {
                lines_.Add(line);
            }
            else if (index == lines_.Count)
            {
                lines_.Add(line);
            }
            else
            {
                lines_.Insert(index, line);
            }
        }

        /// <summary>
        /// Replaces a line at the specified index with the specified line
        /// </summary>
        /// <param name="index">The index at which the line is to be replaced</param>
        /// <param name="line">The string to replace with</param>
        internal void ReplaceLine(int index, string line)
        {
            if (index < 0 || index > lines_.Count - 1)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            else if (index == 0 && lines_.Count == 0)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            else if (line == null)
            {
                throw new System.ArgumentNullException("Supplied line is null");
            }

            lines_[index] = line;
        }

        /// <summary>
        /// Returns the line in which the string searchTerm is located
        /// </summary>
        /// <param name="searchTerm">The string to query for</param>
        /// <returns>Integer representing the FIRST occurrence of searchTerm, -1 if not found</returns>
        internal int FindLineContaining(string searchTerm)
        {
            // Returns the first line containing searchTerm, using an ordinal, case-sensitive
            // match. An empty template or a null term gives -1.
            if (lines_.Count == 0)
            {
                return -1;
            }
            if (searchTerm == null)
            {
                return -1;
            }
            for (int i = 0; i < lines_.Count; i++)
            {
                try
                {
                    if (((string)lines_[i]).Contains(searchTerm))
                    {
                        return i;
                    }
                }
                catch (System.NullReferenceException) { }
            }
            return -1;
        }

        /// <summary>
        /// Clears the lines data (however leaves the template name alone)
        /// </summary>
        internal void ClearLines()
        {
            // Only the lines are reset. XSL variables, attributes, formatting and subsection
            // templates and the parent link are all kept.
            lines_ = new ArrayList();
        }

        /// <summary>
        /// Null, empty and exact duplicate entries are dropped, so each variable text is kept once,
        /// in first-added order. The duplicate check is case-sensitive.
        /// </summary>
        internal void AddXslVariable(string line)
        {
            if (line == null || line.Equals(""))
            {
                return;
            }
            for (int i = 0; i < xslVariables_.Count; i++)
            {
                if (((string)xslVariables_[i]).Equals(line))
                {
                    return;
                }
            }
            xslVariables_.Add(line);
        }

        internal string GetXslVariable(int index)
        {
            if (index < 0 || index > xslVariables_.Count - 1)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            return (string)xslVariables_[index];
        }

        /// <summary>
        /// Adds a template element attribute to the template
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Attribute value</param>
        internal void AddAttribute(string name, string value)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }
            else if (value == null)
            {
                throw new System.ArgumentNullException("Value cannot be null");
            }
            // Hashtable.Add throws ArgumentException when the name is already present. Use
            // ReplaceAttribute to overwrite an existing value.
            attributes_.Add(name, value);
        }

        /// <summary>
        /// Replaces a template element attribute to the template
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Attribute value</param>
        internal void ReplaceAttribute(string name, string value)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }
            else if (value == null)
            {
                throw new System.ArgumentNullException("Value cannot be null");
            }
            attributes_[name] = value;
        }

        /// <summary>
        /// Returns whether the supplied attribute is contained in the template
        /// </summary>
        /// <param name="name">The supplied attribute name</param>
        /// <returns>A boolean value represented whether the attribute is contained within the Template</returns>
        internal bool ContainsAttribute(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }
            else
            {
                return attributes_.ContainsKey(name);
            }
        }

        /// <summary>
        /// Returns the supplied attribute value, given the attribute name
        /// </summary>
        /// <param name="name">The supplied attribute name</param>
        /// <returns>A string value indicating the attribute value</returns>
        internal string GetAttribute(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }
            else if (attributes_[name] == null)
            {
                return "";
            }
            else if (name.Equals("filter"))
            {
                // Only the filter attribute is upper-cased on read, using the current culture. Any
                // comparison against a filter, including GetSubsectionTemplate(string), must use
                // upper-case text. Other attributes come back exactly as stored.
                return ((string)attributes_[name]).ToUpper();
            }
            else
            {
                return (string)attributes_[name];
            }
        }

        /// <summary>
        /// Adds a template that serves as a formatting template
        /// </summary>
        /// <param name="formattingTemplate">Template object to include in the formatting template list</param>
        internal void AddFormattingTemplate(Template formattingTemplate)
        {
            if (formattingTemplate == null)
            {
                throw new System.ArgumentNullException("Template cannot be null");
            }
            if (formattingTemplate.Name == null)
            {
                throw new System.ArgumentNullException("Template.Name cannot be null");
            }
            this.formattingTemplates_.Add(formattingTemplate);
        }

        /// <summary>
        /// Returns a formatting template when given the formatting template name
        /// </summary>
        /// <param name="name">The name of the queried formatting template</param>
        /// <returns>Template object of the queried template</returns>
        internal Template GetFormattingTemplate(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }

            // Names are compared exactly. AddFormattingTemplate allows duplicate names, so the
            // first template added with a given name wins. No match returns null.
            for (int i = 0; i < this.formattingTemplates_.Count; i++)
            {
                if (this.formattingTemplates_[i].Name.Equals(name))
                {
                    return this.formattingTemplates_[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the formatting template at the specified index
        /// </summary>
        /// <param name="index">Index of the formatting template to be returned</param>
        /// <returns>Template object at the specified index</returns>
        internal Template GetFormattingTemplate(int index)
        {
            if (index > this.formattingTemplates_.Count - 1)
            {
                throw new System.IndexOutOfRangeException("The supplied index is greater than the allowable range");
            }
            else if (index < 0)
            {
                throw new System.IndexOutOfRangeException("Index must be greater or equal to 0");
            }
            else if (this.formattingTemplates_.Count == 0)
            {
                throw new System.IndexOutOfRangeException("The list is empty");
            }
            return this.formattingTemplates_[index];
        }

        /// <summary>
        /// There is no bounds or null check here. An index outside the list makes List throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void UpdateFormattingTemplate(int index, Template template)
        {
            this.formattingTemplates_[index] = template;
        }

        /// <summary>
        /// Determines whether or not the list of formatting templates contains a particular template
        /// given the formatting template name
        /// </summary>
        /// <param name="name">The name of the formatting template to query</param>
        /// <returns>True if the queried template exists, false otherwise</returns>
        internal bool ContainsFormattingTemplate(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }
            for (int i = 0; i < this.formattingTemplates_.Count; i++)
            {
                if (this.formattingTemplates_[i].Name.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The lookup key is the two element names joined with nothing between them. For example,
        /// "A" and "B" give "AB". The same rule applies to the Xsl.Value lookups below.
        /// </summary>
        internal void InsertXslConditionalAt(int index, string parentElementName, string formatElementName, bool when)
        {
            if (parentElementName == null || formatElementName == null)
            {
                throw new System.ArgumentNullException("Element Name cannot be null");
            }
            if (index < 0 || index > this.LineCount)
            {
                throw new System.ArgumentOutOfRangeException("Index does not fit within bounds of lines array");
            }

            bool close = false;
            // A conditional placed after a line that ends in an open CDATA text must first close
            // that text with "]]></xsl:text>". Otherwise the xsl:when or xsl:if markup would be
            // written out as literal characters inside the CDATA section.
            if (index > 0 && GetLine(index - 1).EndsWith("<xsl:text disable-output-escaping=\"yes\"><![CDATA["))
            {
                close = true;
            }
            // When appending at the end, the when form is added with no closing prefix, while the
            // if form always starts by closing a text block. An appended xsl:if therefore expects
            // the previous line to have left a CDATA text open.
            if (index == this.LineCount)
            {
                if (when)
                {
                    // Each conditional ends by opening a new unescaped CDATA text. The lines after
                    // it are emitted as raw markup until a later line closes that text and
                    // supplies the matching end tag.
                    AppendLine("<xsl:when test=\"" + Xsl.Conditional.Get(parentElementName + formatElementName) + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
                else
                {
                    AppendLine("]]></xsl:text><xsl:if test=\"" + Xsl.Conditional.Get((parentElementName + formatElementName)) + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
            }
            else
            {
                if (when)
                {
                    if (close)
                    {
                        InsertLine(index, "]]></xsl:text><xsl:when test=\"" + Xsl.Conditional.Get(parentElementName + formatElementName) + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                    else
                    {
                        InsertLine(index, "<xsl:when test=\"" + Xsl.Conditional.Get(parentElementName + formatElementName) + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                }
                else
                {
                    if (close)
                    {
                        InsertLine(index, "]]></xsl:text><xsl:if test=\"" + Xsl.Conditional.Get((parentElementName + formatElementName)) + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                    else
                    {
                        InsertLine(index, "<xsl:if test=\"" + Xsl.Conditional.Get((parentElementName + formatElementName)) + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                }
            }
        }

        /// <summary>
        /// This overload edits a line of the formatting template at templateIndex, not a line of
        /// this template. The line index is checked against that formatting template's own line
        /// count.
        /// </summary>
        internal void ReplaceCdaXslValueAt(int templateIndex, int lineIndex, string parentElementName, string formatElementName)
        {
            if (parentElementName == null || formatElementName == null)
            {
                throw new System.ArgumentNullException("Element Name cannot be null");
            }
            // Both indexes are checked up front so the replacement cannot land in a different
            // formatting template or past its last line.
            if (templateIndex < 0 || templateIndex >= this.FormattingTemplateCount)
            {
                throw new System.ArgumentOutOfRangeException("Template index does not fit within bounds of formatting templates list");
            }
            if (lineIndex < 0 || lineIndex >= this.GetFormattingTemplate(templateIndex).LineCount)
            {
                throw new System.ArgumentOutOfRangeException("Line index does not fit within bounds of lines array for the specified formatting template");
            }

            this.GetFormattingTemplate(templateIndex).ReplaceLine(lineIndex, "]]></xsl:text>" + Xsl.Value.Get(parentElementName + formatElementName) + "<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
        }

        internal void ReplaceCdaXslValueAt(int lineIndex, string parentElementName, string formatElementName)
        {
            if (parentElementName == null || formatElementName == null)
            {
                throw new System.ArgumentNullException("Element Name cannot be null");
            }
            if (lineIndex < 0 || lineIndex >= this.LineCount)
            {
                throw new System.ArgumentOutOfRangeException("Line index does not fit within bounds of lines array for the specified formatting template");
            }
            // For a Section element the value is the cda:title of the parent of the current node.
            // Every other element uses the Xsl.Value lookup instead.
            if (parentElementName.Equals("Section"))
            {
                Template subctx = null;
                if (this.ParentTemplate != null)
                {
                    subctx = this.parentTemplate_;
                    if (subctx.parentTemplate_ != null)
                    {
                        subctx = subctx.parentTemplate_;
                    }
                }
                else
                {
                    subctx = this;
                }
                // Filter lookups here go to the grandparent when one exists, otherwise the parent,
                // or this template when it has no parent.
                if (subctx.ContainsAttribute("filter"))
                {
                    subctx.GetAttribute("filter");
                }

                ReplaceLine(lineIndex, "]]></xsl:text><xsl:value-of select=\"./../cda:title\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            }
            else
            {
                // A value line closes the current CDATA text, writes the value, then reopens a
                // CDATA text. It must therefore sit where the lines before and after it are inside
                // such a text block.
                ReplaceLine(lineIndex, "]]></xsl:text>" + Xsl.Value.Get(parentElementName + formatElementName) + "<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            }
        }

        internal void InsertCdaXslValueAt(int lineIndex, string parentElementName, string formatElementName)
        {
            if (parentElementName == null || formatElementName == null)
            {
                throw new System.ArgumentNullException("Element Name cannot be null");
            }
            if (lineIndex < 0 || lineIndex > this.LineCount)
            {
                throw new System.ArgumentOutOfRangeException("Index does not fit within bounds of lines array");
            }

            if (parentElementName.Equals("Section"))
            {
                Template subctx = null;
                if (this.ParentTemplate != null)
                {
                    subctx = this.parentTemplate_;
                    if (subctx.parentTemplate_ != null)
                    {
                        subctx = subctx.parentTemplate_;
                    }
                }
                else
                {
                    subctx = this;
                }
                if (subctx.ContainsAttribute("filter"))
                {
                    subctx.GetAttribute("filter");
                }
                if (subctx.ContainsAttribute("filterIsCode"))
                {
                    System.Convert.ToBoolean(subctx.GetAttribute("filterIsCode"));
                }

                // lineIndex may equal LineCount, in which case the value line is appended after
                // the last line.
                if (lineIndex == LineCount)
                {
                    AppendLine("]]></xsl:text><xsl:value-of select=\"./../cda:title\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
                else
                {
                    InsertLine(lineIndex, "]]></xsl:text><xsl:value-of select=\"./../cda:title\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
            }
            else
            {
                if (lineIndex == LineCount)
                {
                    AppendLine("]]></xsl:text>" + Xsl.Value.Get(parentElementName + formatElementName) + "<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
                else
                {
                    InsertLine(lineIndex, "]]></xsl:text>" + Xsl.Value.Get(parentElementName + formatElementName) + "<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
            }
        }

        /// <summary>
        /// Adds a template that serves as a subsection template
        /// </summary>
        /// <param name="subsectionTemplate">Template object to include in the subsection template list</param>
        internal void AddSubsectionTemplate(Template subsectionTemplate)
        {
            if (subsectionTemplate == null)
            {
                throw new System.ArgumentNullException("Template cannot be null");
            }
            if (subsectionTemplate.Name == null)
            {
                throw new System.ArgumentNullException("Template.Name cannot be null");
            }

            // The parent link is set here so that GetConcatFilter, GetFilterArray,
            // GetFilterIsCodeArray and the Section value lookups can walk upward. Assigning
            // ParentTemplate directly does not add the child to any list.
            subsectionTemplate.parentTemplate_ = this;
            // Subsections keep insertion order, which decides which one
            // GetSubsectionTemplate(string) returns first.
            this.subsectionTemplates_.Add(subsectionTemplate);
        }

        /// <summary>
        /// Returns the subsection template at the specified index
        /// </summary>
        /// <param name="index">Index of the subsection template to be returned</param>
        /// <returns>Template object at the specified index</returns>
        internal Template GetSubsectionTemplate(int index)
        {
            if (index > this.subsectionTemplates_.Count - 1)
            {
                throw new System.IndexOutOfRangeException("The supplied index is greater than the allowable range");
            }
            else if (index < 0)
            {
                throw new System.IndexOutOfRangeException("Index must be greater or equal to 0");
            }
            else if (this.subsectionTemplates_.Count == 0)
            {
                throw new System.IndexOutOfRangeException("The list is empty");
            }
            return this.subsectionTemplates_[index];
        }

        /// <summary>
        /// Returns a subsection template based on the parameter filter
        /// </summary>
        /// <param name="filter">The name of the filter to pull the subsection out by</param>
        /// <returns>Template object of the queried filter</returns>
        internal Template GetSubsectionTemplate(string filter)
        {
            if (filter == null)
            {
                throw new System.ArgumentNullException("Null filter is not permitted");
            }
            // An empty list throws here, before any search.
            if (this.subsectionTemplates_.Count == 0)
            {
                throw new System.IndexOutOfRangeException("The list is empty");
            }

            for (int i = 0; i < this.SubSectionTemplateCount; i++)
            {
                // Matching is exact against the upper-cased filter, and the first match wins. No
                // match throws IndexOutOfRangeException rather than returning null.
                if (this.subsectionTemplates_[i].GetAttribute("filter").Equals(filter))
                {
                    return this.subsectionTemplates_[i];
                }
            }
            throw new System.IndexOutOfRangeException("There were no subsections that matched the supplied filter");
        }

        /// <summary>
        /// Determines whether or not the list of subsection templates contains a particular template
        /// given the subsection template name
        /// </summary>
        /// <param name="name">The name of the subsection template to query</param>
        /// <returns>True if the queried template exists, false otherwise</returns>
        internal bool ContainsSubsectionTemplate(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("Name cannot be null");
            }
            for (int i = 0; i < this.subsectionTemplates_.Count; i++)
            {
                if (this.subsectionTemplates_[i].Name.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The result is never empty: a fully empty chain of up to three levels maps to a
        /// "Filterless" name.
        /// </summary>
        internal string GetConcatFilter()
        {
            string concatFilter = GetAttribute("filter");
            // Ancestor filters are prefixed outermost first, with "-MMT-" between levels. Filters
            // "a", "b", "c" from root to this template give "A-MMT-B-MMT-C", because GetAttribute
            // upper-cases filter values.
            for (Template tt = parentTemplate_; tt != null; tt = tt.parentTemplate_)
            {
                concatFilter = tt.GetAttribute("filter") + "-MMT-" + concatFilter;
            }
            if (concatFilter == null)
            {
                concatFilter = "";
            }
            // Chains whose filters are all empty collapse to fixed names: one level gives
            // "Filterless", two give "FilterlessSub" and three give "FilterlessSubSub". A deeper
            // all-empty chain, or one with only some levels empty, keeps its separators, for
            // example "-MMT-B".
            if (concatFilter.Equals(""))
            {
                concatFilter = "Filterless";
            }
            else if (concatFilter.Equals("-MMT-"))
            {
                concatFilter = "FilterlessSub";
            }
            else if (concatFilter.Equals("-MMT--MMT-"))
            {
                concatFilter = "FilterlessSubSub";
            }

            return concatFilter;
        }

        /// <summary>
        /// Empty filters stay in the array as "", so its length always equals the depth of the
        /// chain plus one.
        /// </summary>
        internal string[] GetFilterArray()
        {
            List<string> concatFilter = new List<string>();
            concatFilter.Add(GetAttribute("filter"));
            for (Template tt = parentTemplate_; tt != null; tt = tt.parentTemplate_)
            {
                concatFilter.Add(tt.GetAttribute("filter"));
            }
            // Filters are collected from this template upward and then reversed. Index 0 is the
            // outermost ancestor and the last entry is this template, so a child "C" under "B"
            // under root "A" gives {"A","B","C"}. GetFilterIsCodeArray uses the same order, so the
            // two arrays pair up by index.
            concatFilter.Reverse();

            return concatFilter.ToArray();
        }

        /// <summary>
        /// Each entry is the filterIsCode value of one template, ordered from the outermost
        /// ancestor to this template.
        /// </summary>
        internal bool[] GetFilterIsCodeArray()
        {
            List<bool> filters = new List<bool>();
            // Convert.ToBoolean on a string accepts only "True" or "False" (any case, surrounding
            // spaces allowed) and throws FormatException on anything else. A missing attribute
            // reads as "", so every template in the parent chain must carry filterIsCode or this
            // throws.
            filters.Add(System.Convert.ToBoolean(GetAttribute("filterIsCode")));
            for (Template tt = parentTemplate_; tt != null; tt = tt.parentTemplate_)
            {
                filters.Add(System.Convert.ToBoolean(tt.GetAttribute("filterIsCode")));
            }
            filters.Reverse();

            return filters.ToArray();
        }

        /// <summary>
        /// Returns the string representation of the lines within the supplied range (inclusive)
        /// </summary>
        /// <param name="startIndex">The beginning line index from which to start (inclusive)</param>
        /// <param name="endIndex">The terminating line index at which to stop (inclusive)</param>
        /// <returns>A string containing the lines within the specified range</returns>
        internal string GetStringRange(int startIndex, int endIndex)
        {
            // Lines are joined with no separator. With no lines every call throws, because
            // endIndex must then be at most -1 while startIndex must be at least 0.
            if (startIndex < 0)
            {
                throw new System.ArgumentOutOfRangeException("startIndex must be greater than or equal to 0");
            }
            if (endIndex > lines_.Count - 1)
            {
                throw new System.ArgumentOutOfRangeException("endIndex cannot be greater than the highest line index");
            }
            if (endIndex < startIndex)
            {
                throw new System.ArgumentOutOfRangeException("endIndex must be greater or equal to the start index");
            }

            string rangedLines = "";
            for (int i = startIndex; i <= endIndex; i++)
            {
                try
                {
                    rangedLines += lines_[i];
                }
                catch (System.NullReferenceException) { }
            }
            return rangedLines;
        }

        /// <summary>
        /// Calls the Template custom ToString override
        /// Transitions a Template object into its string representation
        /// </summary>
        /// <returns>String representing a template</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < lines_.Count; i++)
            {
                // The XSL variables are written once, between the first and second lines. A
                // template with fewer than two lines never emits them.
                if (i == 1 && XslVariableCount > 0)
                {
                    for (int j = 0; j < xslVariables_.Count; j++)
                    {
                        builder.Append(xslVariables_[j]);
                    }
                }
                // A marked formatting tag is replaced by the full rendering of the formatting
                // template it names, and that rendering applies the same rule to its own lines.
                // The name must match a template added with AddFormattingTemplate. A missing one
                // makes GetFormattingTemplate return null, and the ToString call then throws
                // NullReferenceException.
                if (Tools.IsMarkedFormattingTag((string)lines_[i]))
                {
                    Template formatTemp = GetFormattingTemplate(Tools.GetFormattingTemplateName((string)lines_[i]));
                    builder.Append(formatTemp.ToString());
                }
                else
                {
                    builder.Append(lines_[i]);
                }
            }
            return builder.ToString();
        }
    }
}

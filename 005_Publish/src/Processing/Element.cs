using System;
using System.Xml;

namespace Publish.Processing
{
    /// <summary>
    /// Base of the handlers for the template's AMP tags. The reader arrives on the tag's start
    /// marker; Process reads the tag and leaves the reader on its end marker.
    /// </summary>
    internal abstract class Element
    {
        protected XmlReader xmlReader;
        protected Output output;
        protected string uniqueNum;
        protected string elementName;
        internal Template template;

        internal Element(XmlReader reader, Output output, string uniqueNum, string elementName)
        {
            this.xmlReader = reader;
            this.output = output;
            this.uniqueNum = uniqueNum;
            this.elementName = elementName;
        }

        internal abstract XmlReader Process();

        /// <summary>
        /// Copies the attributes of the current tag into the template, overwriting ones it already holds.
        /// </summary>
        protected void ReadAttributesInto(Template temp)
        {
            while (xmlReader.MoveToNextAttribute())
            {
                if (xmlReader.Prefix.Equals("xmlns") || xmlReader.Name.Equals("xmlns"))
                {
                    continue;
                }
                temp.ReplaceAttribute(xmlReader.LocalName, xmlReader.Value);
            }
            xmlReader.MoveToElement();
        }

        /// <summary>
        /// Strips the unique number from a template name: "Author_7" gives "Author".
        /// </summary>
        protected string CleanElementName(string name)
        {
            int index = name.LastIndexOf('_');
            if (index > 0)
            {
                for (int i = index + 1; i < name.Length; i++)
                {
                    if (!Char.IsDigit(name[i]))
                    {
                        return name;
                    }
                }
                return name.Substring(0, index);
            }
            return name;
        }

        /// <summary>
        /// Reads a formatting tag (Name, Address or one of their parts) through its end marker.
        /// The first text of a part becomes the CDA value placeholder, its other text is dropped.
        /// </summary>
        protected Template buildTemplate()
        {
            string tagName = xmlReader.LocalName;
            Template temp = new Template(tagName);
            ReadAttributesInto(temp);
            bool isPart = tagName.EndsWith("Format");

            if (temp.GetAttribute("NodeType").Equals("Empty"))
            {
                if (isPart)
                {
                    temp.AppendLine("<w:r>");
                    temp.AppendLine("<w:t>");
                    temp.AppendLine(Tools.CDA_LOCATION);
                    temp.AppendLine("</w:t>");
                    temp.AppendLine("</w:r>");
                }
                else
                {
                    temp.AppendLine(Tools.CDA_LOCATION);
                }
                return temp;
            }

            bool foundText = false;
            while (xmlReader.Read())
            {
                if (xmlReader.LocalName.Equals(tagName) && Tools.IsPresentsTag(xmlReader))
                {
                    break;
                }
                if (Tools.IsPresentsFormatTag(xmlReader))
                {
                    Template part = buildTemplate();
                    part.ParentTemplate = temp;
                    temp.AppendLine(Tools.FORMAT_LOCATION + part.Name);
                    temp.AddFormattingTemplate(part);
                }
                else if (isPart && (xmlReader.NodeType == XmlNodeType.Text || xmlReader.NodeType == XmlNodeType.SignificantWhitespace))
                {
                    if (!foundText)
                    {
                        temp.AppendLine(Tools.CDA_LOCATION);
                        foundText = true;
                    }
                }
                else if (!Tools.IsPresentsTag(xmlReader))
                {
                    string line = Tools.GenerateXmlLine(xmlReader);
                    if (line != null)
                    {
                        temp.AppendLine(line);
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Puts the CDA value of each placeholder into the template and its formatting templates.
        /// </summary>
        protected virtual Template ApplyCdaXslValues(Template temp)
        {
            int line = temp.FindLineContaining(Tools.CDA_LOCATION);
            while (line > -1)
            {
                temp.ReplaceCdaXslValueAt(line, elementName, CleanElementName(temp.Name));
                line = temp.FindLineContaining(Tools.CDA_LOCATION);
            }

            for (int i = 0; i < temp.FormattingTemplateCount; i++)
            {
                Template format = temp.GetFormattingTemplate(i);
                line = format.FindLineContaining(Tools.CDA_LOCATION);
                while (line > -1)
                {
                    temp.ReplaceCdaXslValueAt(i, line, elementName, CleanElementName(format.Name));
                    line = format.FindLineContaining(Tools.CDA_LOCATION);
                }
            }
            return temp;
        }

        /// <summary>
        /// Wraps the text around a part in a test for that part: postTextConditional keeps the text
        /// after the part only when the part has a value, preTextConditional the text before it.
        /// Post conditions go first so the pre condition lines do not move them.
        /// </summary>
        protected Template ApplyXslPrePostConditionals(Template temp)
        {
            string parentName = CleanElementName(temp.Name);
            for (int i = 0; i < temp.FormattingTemplateCount; i++)
            {
                Template format = temp.GetFormattingTemplate(i);
                for (int j = 0; j < format.FormattingTemplateCount; j++)
                {
                    Template part = format.GetFormattingTemplate(j);
                    int partLine = format.FindLineContaining(Tools.FORMAT_LOCATION + part.Name);
                    if (part.GetAttribute("postTextConditional").Equals("true"))
                    {
                        int end = partLine + 1;
                        while (end < format.LineCount && !Tools.IsMarkedFormattingTag(format.GetLine(end)))
                        {
                            end++;
                        }
                        WrapInConditional(format, partLine + 1, end, parentName + part.Name);
                    }
                    partLine = format.FindLineContaining(Tools.FORMAT_LOCATION + part.Name);
                    if (part.GetAttribute("preTextConditional").Equals("true"))
                    {
                        int start = partLine;
                        while (start > 0 && !Tools.IsMarkedFormattingTag(format.GetLine(start - 1)))
                        {
                            start--;
                        }
                        WrapInConditional(format, start, partLine, parentName + part.Name);
                    }
                }
            }
            return temp;
        }

        private void WrapInConditional(Template format, int start, int end, string key)
        {
            if (end <= start)
            {
                return;
            }
            format.InsertLine(end, Tools.CDATA_END + "</xsl:if>" + Tools.CDATA_START);
            format.InsertLine(start, Tools.CDATA_END + "<xsl:if test=\"" + Xsl.Conditional.Get(key) + "\">" + Tools.CDATA_START);
        }

        /// <summary>
        /// Declares one variable per formatting template, true when the CDA holds that part, as
        /// $ParentFormat (for example $AuthorName). Variables are only declared in a template that
        /// opens an xsl:template.
        /// </summary>
        protected virtual Template ApplyXslVariables(Template temp)
        {
            if (temp.LineCount == 0 || !temp.GetLine(0).StartsWith("<xsl:template"))
            {
                return temp;
            }
            string parentName = CleanElementName(temp.Name);
            for (int i = 0; i < temp.FormattingTemplateCount; i++)
            {
                string key = parentName + CleanElementName(temp.GetFormattingTemplate(i).Name);
                temp.AddXslVariable("<xsl:variable name=\"" + key + "\" select=\"" + Xsl.Conditional.Get(key) + "\"/>");
            }
            return temp;
        }

        protected virtual Template ApplyDefaultText(Template temp)
        {
            return temp;
        }
    }
}

using System;
using System.Xml;
using System.Xml.XPath;
namespace Publish.Processing
{
    partial class NameElement : Element
    {
        internal NameElement(XmlReader reader, Output output, string uniqueNum, string elementName)
            :base(reader, output, uniqueNum, elementName)
        {
        }

        /// <summary>
        /// Only Author, Patient and RelatedEntity build a template here; any other local name still
        /// reaches AddTemplate with whatever the template field already holds.
        /// </summary>
        internal override XmlReader Process()
        {
            switch (xmlReader.LocalName)
            {
                case "Author":
                    ProcessAuthor();
                    break;
                case "Patient":
                    ProcessPatient();
                    break;
                case "RelatedEntity":
                    ProcessRelatedEntity();
                    break;
            }
            output.AddTemplate(template);
            // The reader is returned on the node where buildOutterTemplate stopped, so the caller
            // carries on after this element.
            return xmlReader;
        }

        /// <summary>
        /// The pass order is the same for Author, Patient and RelatedEntity. Priority formatting
        /// runs before default text, and variables run last.
        /// </summary>
        private void ProcessAuthor()
        {

            buildOutterTemplate();

            //apply any Xsl Conditionals to the template.
            //note that we have to make sure that we apply post
            //conditons first. Why? Because post conditions add
            //conditionals to the elements for cda. So if we applied these 
            //ahead of time then the post conditional would show up after the element
            //as it was applied and would be added in the middle of the template.
            //so we apply post first then pre condtions.
            template = ApplyXslPrePostConditionals(template);

            //need to apply the cda xsl values for essentially
            //filling out all the values inside the child elements of the formatting
            //templates. This is also needed to get the conditional properly
            //tagged to the wordml that we make.
            template = ApplyCdaXslValues(template);

            //apply the Xml Format
            template = ApplyPriorityFormatting(template);
            //apply the default text tag
            template = ApplyDefaultText(template);
            //apply any xsl variables
            template = ApplyXslVariables(template);
        }

        /// <summary>
        /// Same passes as ProcessAuthor. The participant loop template is appended only after every
        /// other pass has run on the main template.
        /// </summary>
        private void ProcessRelatedEntity()
        {
            buildOutterTemplate();

            //apply any Xsl Conditionals to the template.
            //note that we have to make sure that we apply post
            //conditons first. Why? Because post conditions add
            //conditionals to the elements for cda. So if we applied these 
            //ahead of time then the post conditional would show up after the element
            //as it was applied and would be added in the middle of the template.
            //so we apply post first then pre condtions.
            template = ApplyXslPrePostConditionals(template);

            //need to apply the cda xsl values for essentially
            //filling out all the values inside the child elements of the formatting
            //templates. This is also needed to get the conditional properly
            //tagged to the wordml that we make.
            template = ApplyCdaXslValues(template);

            //apply the Xml Format
            template = ApplyPriorityFormatting(template);
            //apply the default text tag
            template = ApplyDefaultText(template);
            //apply any xsl variables
            template = ApplyXslVariables(template);

            //need to add the loop element. we are going to
            //use the type code to determine which one we get.
            template = ApplyRELoopTemplate(template);
        }

        private void ProcessPatient()
        {
            buildOutterTemplate();

            //apply any Xsl Conditionals to the template.
            //note that we have to make sure that we apply post
            //conditons first. Why? Because post conditions add
            //conditionals to the elements for cda. So if we applied these 
            //ahead of time then the post conditional would show up after the element
            //as it was applied and would be added in the middle of the template.
            //so we apply post first then pre condtions.
            template = ApplyXslPrePostConditionals(template);

            //need to apply the cda xsl values for essentially
            //filling out all the values inside the child elements of the formatting
            //templates. This is also needed to get the conditional properly
            //tagged to the wordml that we make.
            template = ApplyCdaXslValues(template);

            //apply the Xml Format
            template = ApplyPriorityFormatting(template);
            //apply the default text tag
            template = ApplyDefaultText(template);
            //apply any xsl variables
            template = ApplyXslVariables(template);
        }

        /// <summary>
        /// This builds the outter template and calls the buildTemplate to rip through
        /// the inner formatting.
        /// </summary>
        private void buildOutterTemplate()
        {
            // The name is elementName + "_" + uniqueNum, e.g. "RelatedEntity_7". It is the
            // xsl:template name that ApplyRELoopTemplate calls, and its loop becomes
            // "RelatedEntity_7_Loop".
            template = new Template(elementName + "_" + uniqueNum);

            // Context is the node the values are read against; the loop template passes each
            // participant in as Context.
            template.AppendLine("<xsl:template name=\"" + template.Name + "\"><xsl:param name=\"Context\" />");

            // Plain WordML lines stay inside this unescaped text block. Each Name or Address
            // placeholder closes it and then reopens it.
            template.AppendLine(Tools.CDATA_START);
            ReadAttributesInto(template);
            // Reading stops at the first node whose local name equals elementName. The check runs
            // after the node is handled, so that node passes through the branches below first. At
            // end of input, Read returns false and the loop ends.
            while (xmlReader.Read())
            {
                if (Tools.IsPresentsTag(xmlReader))
                {
                    // Tags from the template namespace other than Name and Address are left out of
                    // the output.
                    if (xmlReader.LocalName.Equals("Name") || xmlReader.LocalName.Equals("Address"))
                    {
                        template.AppendLine("]]></xsl:text>");

                        Template formattingTemplate = buildTemplate();
                        formattingTemplate = ApplyCdaXslValues(formattingTemplate);

                        // A one-line formatting template has no run or text element of its own. It
                        // is wrapped according to how the last outer line starts: a closed run or
                        // a paragraph gets <w:r><w:t>, an open run gets <w:t> only, and anything
                        // else leaves it unwrapped.
                        if (formattingTemplate.LineCount == 1)
                        {
                            string lastLine = template.GetLine(template.LineCount - 1);
                            if (lastLine.StartsWith("</w:r") || lastLine.StartsWith("<w:p"))
                            {
                                formattingTemplate.InsertLine(0, "<w:r>");
                                formattingTemplate.InsertLine(1, "<w:t>");
                                // ApplyPriorityFormatting later looks up this placeholder as
                                // FORMAT_LOCATION followed by the formatting template's name.
                                template.AppendLine(string.Format("{0}{1}", Tools.FORMAT_LOCATION, formattingTemplate.Name));
                                formattingTemplate.AppendLine("</w:t>");
                                formattingTemplate.AppendLine("</w:r>");
                            }
                            else if (lastLine.StartsWith("<w:r"))
                            {
                                formattingTemplate.InsertLine(0, "<w:t>");
                                template.AppendLine(string.Format("{0}{1}", Tools.FORMAT_LOCATION, formattingTemplate.Name));
                                formattingTemplate.AppendLine("</w:t>");
                            }
                            else
                            {
                                template.AppendLine(string.Format("{0}{1}", Tools.FORMAT_LOCATION, formattingTemplate.Name));
                            }
                        }
                        else
                        {
                            template.AppendLine(string.Format("{0}{1}", Tools.FORMAT_LOCATION, formattingTemplate.Name));
                        }

                        template.AddFormattingTemplate(formattingTemplate);
                        // ApplyPriorityFormatting builds its variable and conditional names from
                        // this parent's name.
                        formattingTemplate.ParentTemplate = this.template;
                        template.AppendLine(Tools.CDATA_START);
                    }
                }
                else
                {
                    string temp = Tools.GenerateXmlLine(xmlReader);
                    if (temp != null)
                    {
                        template.AppendLine(temp);
                    }
                }
                if (xmlReader.LocalName.Equals(elementName))
                {
                    break;
                }
            }
            template.AppendLine("]]></xsl:text></xsl:template>");
        }

        /// <summary>
        /// Inner templates come from the template field, not from temp. All callers pass that same
        /// field.
        /// </summary>
        protected override Template ApplyXslVariables(Template temp)
        {
            //need to go through the inner templates and call the apply xsl variables on them.
            for (int i = 0; i < template.FormattingTemplateCount; ++i)
            {
                template.UpdateFormattingTemplate(i, base.ApplyXslVariables(template.GetFormattingTemplate(i)));
            }

            return base.ApplyXslVariables(temp);
        }

        /// <summary>
        /// Only the grandchild formatting templates are changed. A template with a defaultText is
        /// wrapped in a choose: its conditional takes the when branch, and the otherwise branch
        /// repeats its body with each xsl:value-of line replaced by the default text.
        /// </summary>
        protected override Template ApplyDefaultText(Template temp)
        {
            //we need to outer loop, which is the outer element
            //of the amp document.
            if (elementName == null)
            {
                throw new ArgumentNullException("Element Name cannot be null");
            }

            //now the next loop will go through the inner templates
            for (int i = 0; i < temp.FormattingTemplateCount; ++i)
            {
                Template format = temp.GetFormattingTemplate(i);
                //and finally we go through here adding any haveText values
                for (int j = 0; j < format.FormattingTemplateCount; ++j)
                {
                    Template text = format.GetFormattingTemplate(j);

                    if (text.ContainsAttribute("defaultText"))
                    {
                        //add the wrapper for default text
                        string defaultText = text.GetAttribute("defaultText");
                        // A null or empty defaultText leaves the template unchanged; a single
                        // space still counts as text.
                        if (defaultText != null && !defaultText.Equals(""))
                        {
                            //apply the attribute
                            //wrap the string with a conditional that tests for true or false
                            text.InsertXslConditionalAt(0, CleanElementName(template.Name), CleanElementName(text.Name), true);

                            text.InsertLine(0, "]]></xsl:text><xsl:choose>");
                            text.AppendLine("]]></xsl:text>" + "</xsl:when>"
                                + "<xsl:otherwise>" + Tools.CDATA_START);

                            //now loop through and add the mm_text value
                            for (int lineNum = text.LineCount - 1, x = 2; x < lineNum; ++x)
                            {
                                // x starts at 2 and stops before the last line, so the first two
                                // lines and the closing when line are not copied. The bound is
                                // fixed before the loop, so lines appended here are never copied
                                // again.
                                if (text.GetLine(x).Contains("<xsl:value-of"))
                                {

                                    text.AppendLine(defaultText);
                                }
                                else
                                {
                                    text.AppendLine(text.GetLine(x));
                                }
                            }

                            text.AppendLine("]]></xsl:text></xsl:otherwise></xsl:choose>" + Tools.CDATA_START);
                        }
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Wraps every inner formatting template in a choose that first tests the
        /// formatting variable, then the flat conditional with the combined cda value,
        /// and finally falls back to the default text when one is given.
        /// </summary>
        private Template ApplyPriorityFormatting(Template temp)
        {
            // Each formatting template becomes a three-way choose. First comes its own variable,
            // then the flat conditional, which prints the combined cda value with the formatting
            // of the first part present. Last is an optional default branch.
            for (int i = 0; i < temp.FormattingTemplateCount; ++i)
            {
                Template format = temp.GetFormattingTemplate(i);
                string formatName = CleanElementName(format.Name);
                string parentName = CleanElementName(format.ParentTemplate.Name);
                int originalLineCount = 0;

                //only close the text block if the outer template left one open
                if (temp.GetLine(temp.FindLineContaining(Tools.FORMAT_LOCATION + formatName) - 1).EndsWith(Tools.CDATA_END))
                {
                    format.InsertLine(0, "<xsl:choose>");
                }
                else
                {
                    format.InsertLine(0, Tools.CDATA_END + "<xsl:choose>");
                }
                // The variable name is the cleaned parent name followed directly by the cleaned
                // format name, with no separator.
                format.InsertLine(1, "<xsl:when test=\"$" + parentName + formatName + "\">" + Tools.CDATA_START);
                originalLineCount = format.LineCount;
                format.AppendLine(Tools.CDATA_END + "</xsl:when>");
                format.AppendLine("<xsl:when test=\"" + Publish.Xsl.Conditional.GetFlat(parentName + formatName) + "\">" + Tools.CDATA_START);

                //find the first part that is present to borrow its formatting
                string[] partNames = formatName.Equals("Name")
                    ? new string[] { "LastFormat", "FirstFormat", "MiddleFormat", "PrefixFormat", "SuffixFormat" }
                    : new string[] { "Line1Format", "Line2Format", "CityFormat", "StateFormat", "ZipFormat" };
                // The first part found in this order lends its formatting; Last comes before First
                // for names. Any format not named "Name" is treated as an address. The steps below
                // expect at least one of these parts to be present.
                Template firstPart = null;
                foreach (string partName in partNames)
                {
                    firstPart = format.GetFormattingTemplate(partName);
                    if (firstPart != null)
                    {
                        break;
                    }
                }

                //find the paragraph that holds the first part
                Template paragraphTemplate = null;
                int paragraphLine = firstPart.FindLineContaining("<w:p>");
                if (paragraphLine < 0)
                {
                    paragraphLine = firstPart.FindLineContaining("<w:p ");
                }
                if (paragraphLine >= 0)
                {
                    paragraphTemplate = firstPart;
                }
                else
                {
                    int partLine = format.FindLineContaining(Tools.FORMAT_LOCATION + firstPart.Name);
                    for (int lineNum = partLine; lineNum > 0; --lineNum)
                    {
                        string line = format.GetLine(lineNum);
                        if (line.Equals("<w:p>") || line.StartsWith("<w:p "))
                        {
                            paragraphLine = lineNum;
                            paragraphTemplate = format;
                            break;
                        }
                        if (line.StartsWith(Tools.FORMAT_LOCATION))
                        {
                            Template sibling = format.GetFormattingTemplate(line.Substring(Tools.FORMAT_LOCATION.Length));
                            for (int siblingLine = sibling.LineCount - 1; siblingLine > 0; --siblingLine)
                            {
                                string siblingText = sibling.GetLine(siblingLine);
                                if (siblingText.Equals("<w:p>") || siblingText.StartsWith("<w:p "))
                                {
                                    paragraphLine = siblingLine;
                                    paragraphTemplate = sibling;
                                    break;
                                }
                            }
                            if (paragraphTemplate != null)
                            {
                                break;
                            }
                        }
                    }
                }

                //copy the paragraph start and its properties
                if (paragraphLine > -1)
                {
                    // This copies the paragraph start and its properties, stopping at the first
                    // run, placeholder or closed text block. With no paragraph found, none is
                    // opened here or closed at 378.
                    for (int lineNum = paragraphLine; lineNum < paragraphTemplate.LineCount; ++lineNum)
                    {
                        string line = paragraphTemplate.GetLine(lineNum);
                        if (line.StartsWith("<w:r ") || line.Equals("<w:r>") || line.StartsWith(Tools.FORMAT_LOCATION) || line.StartsWith(Tools.CDATA_END))
                        {
                            break;
                        }
                        format.AppendLine(line);
                    }
                }

                //copy the run start and its properties
                int runLine = firstPart.FindLineContaining("<w:r>");
                if (runLine < 0)
                {
                    runLine = firstPart.FindLineContaining("<w:r ");
                }
                // This copies the run start and its properties up to the text element, so the
                // combined value keeps the part's run formatting.
                for (int lineNum = runLine; lineNum < firstPart.LineCount; ++lineNum)
                {
                    if (firstPart.GetLine(lineNum).StartsWith("<w:t ") || firstPart.GetLine(lineNum).Equals("<w:t>"))
                    {
                        break;
                    }
                    format.AppendLine(firstPart.GetLine(lineNum));
                }

                format.AppendLine("<w:t>");
                format.InsertCdaXslValueAt(format.LineCount, parentName, formatName);
                format.AppendLine("</w:t>");
                format.AppendLine("</w:r>");
                if (paragraphLine > -1)
                {
                    format.AppendLine("</w:p>");
                }
                format.AppendLine(Tools.CDATA_END + "</xsl:when>");

                bool hasDefaultText = false;
                bool hasBlankDefaultText = false;
                // A default other than "" or " " brings back the original body in the otherwise
                // branch. A lone " " gives an empty paragraph only when the outer template has a
                // table cell and no paragraph, since a cell needs one. With no default at all, no
                // otherwise branch is added.
                for (int j = 0; j < format.FormattingTemplateCount; ++j)
                {
                    string defaultText = format.GetFormattingTemplate(j).GetAttribute("defaultText");
                    if (!defaultText.Equals("") && !defaultText.Equals(" "))
                    {
                        hasDefaultText = true;
                    }
                    if (defaultText.Equals(" "))
                    {
                        hasBlankDefaultText = true;
                    }
                }

                if (hasBlankDefaultText || hasDefaultText)
                {
                    format.AppendLine("<xsl:otherwise>" + Tools.CDATA_START);
                    if (hasDefaultText)
                    {
                        for (int lineNum = 2; lineNum < originalLineCount; ++lineNum)
                        {
                            format.AppendLine(format.GetLine(lineNum));
                        }
                    }
                    else if (temp.FindLineContaining("<w:tc>") > -1 && temp.FindLineContaining("<w:p>") <= -1 && temp.FindLineContaining("<w:p ") <= -1)
                    {
                        //a table cell needs at least an empty paragraph
                        format.AppendLine("<w:p/>");
                    }
                    format.AppendLine(Tools.CDATA_END + "</xsl:otherwise>");
                }
                format.AppendLine("</xsl:choose>");
                temp.UpdateFormattingTemplate(i, format);
            }
            return temp;
        }

        /// <summary>
        /// Adds a template that calls this template for every participant,
        /// filtered by the type code when one is given.
        /// </summary>
        private Template ApplyRELoopTemplate(Template temp)
        {
            if (temp == null)
            {
                throw new ArgumentNullException("template cannot be null");
            }

            // An empty type selects every participant. Type "REF" gives the filter
            // [@typeCode='REF'].
            string typeFilter = temp.GetAttribute("type");
            if (!typeFilter.Equals(""))
            {
                typeFilter = "[@typeCode='" + typeFilter + "']";
            }

            // The loop is a separate xsl:template appended after the main one has been closed.
            temp.AppendLine("<xsl:template name=\"" + temp.Name + "_Loop\">");
            temp.AppendLine("<xsl:for-each select=\"/cda:ClinicalDocument/cda:participant" + typeFilter + "\">");
            temp.AppendLine("<xsl:call-template name=\"" + temp.Name + "\">");
            temp.AppendLine("<xsl:with-param name=\"Context\" select=\".\" />");
            temp.AppendLine("</xsl:call-template>");
            temp.AppendLine("</xsl:for-each>");
            temp.AppendLine("</xsl:template>");
            return temp;
        }
    }
}

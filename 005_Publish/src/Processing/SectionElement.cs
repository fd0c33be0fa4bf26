/*
 * Builds XSL named templates that turn cda:section content into WordprocessingML, driven by a
 * section-definition element read from a shared XmlReader. Process first builds the section's
 * Template by reading forward: buildOutterTemplate collects raw markup and leaves marker lines,
 * while EvaluateTag hands TitleFormat, BodyFormat, EnumerationFormat and TableFormat tags to the
 * Process* helpers and recurses for SubSection and SubSubSection tags. Process then runs
 * PostProcess over the outer template and two levels of subsections. PostProcess rewrites each
 * template with ApplyCdaXslValues, then adds a companion "_Body" template through
 * AddSectionBodyXsl, and registers both with the shared Output. Every helper advances the same
 * reader, so the order of calls decides what each one sees. Output also carries state across
 * sections, such as the filters already built and the list-numbering, font and spacing options.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using Publish.Xsl;


namespace Publish.Processing
{
    /// <summary>
    /// Keeps the Template built for one section element in the inherited template field.
    /// HasTemplate and TemplateFilter give meaningful answers only after Process has run;
    /// TemplateFilter dereferences template and so throws when Process left it null.
    /// </summary>
    internal class SectionElement : Element
    {
        /// <summary>
        /// All setup is delegated to the base Element; the reader is expected to sit on the
        /// section's start element when Process is later called.
        /// </summary>
        internal SectionElement(XmlReader reader, Output output, String uniqueNum, String elementName)
            : base(reader, output, uniqueNum, elementName)
        {
        }



        /// <summary>
        /// False before Process runs, and also when Process skipped the section because its filter
        /// had already been built.
        /// </summary>
        internal bool HasTemplate
        {
            // Reads the same field Process assigns, so a skipped duplicate section reports no
            // template here.
            get { return !(template == null); }
        }



        /// <summary>
        /// Returns the concatenated filter string, which is the key Output uses to detect sections
        /// that were already built.
        /// </summary>
        internal String TemplateFilter
        {
            get { return template.GetConcatFilter(); }
        }



        /// <summary>
        /// Builds the section template, then post-processes it three levels deep: the section, its
        /// subsections and their subsections. Templates nested any deeper are collected but not
        /// passed to PostProcess here. The returned reader is the same instance, now advanced past
        /// the section.
        /// </summary>
        internal override XmlReader Process()
        {
            // A null parent marks this as a top-level section; ApplyCdaXslValues later uses the
            // ParentTemplate chain to work out child-section depth.
            this.template = buildOutterTemplate(null);

            // Null means the filter was a duplicate. The reader has already been moved to this
            // section's end marker, or to the end of input, so the caller can go on reading.
            if (this.template == null)
            {
                return this.xmlReader;
            }

            // do the outer section
            this.PostProcess(this.template);

            // do the subsections
            for (int i = 0; i < template.SubSectionTemplateCount; i++)
            {
                // Each subsection is post-processed before its own children, so output.AddTemplate
                // receives parents before children within each branch.
                this.PostProcess(this.template.GetSubsectionTemplate(i));
                
                // do the subsubsections
                for (int j = 0; j < this.template.GetSubsectionTemplate(i).SubSectionTemplateCount; j++)
                {
                    // The nested template is fetched again on each pass; GetSubsectionTemplate(i)
                    // is not cached.
                    this.PostProcess(this.template.GetSubsectionTemplate(i).GetSubsectionTemplate(j));
                }
            }

            // Returns the shared reader so the caller keeps reading from where this section ended.
            return this.xmlReader;
        }



        /// <summary>
        /// Does the CDA XSL processing to the template and adds it to the MML output
        /// </summary>
        /// <param name="template"></param>
        private void PostProcess(Template template)
        {
            // Only templates holding at least one formatting template (title, body, enumeration or
            // textAfterSection) are rewritten. A template with none is registered as collected,
            // with its marker lines left unreplaced.
            if (template.FormattingTemplateCount > 0)
            {
                // ApplyCdaXslValues edits the template in place and returns it. It must run before
                // AddSectionBodyXsl, because it sets BodyParaProperties and DefaultListFormatting,
                // which the body template copies.
                template = this.ApplyCdaXslValues(template);

                // creates a new XSL file
                this.AddSectionBodyXsl(template);
            }

            // The section template is added after its "_Body" companion, so Output receives the
            // body template first.
            output.AddTemplate(template);
        }



        /// <summary>
        /// Builds the Template for this section
        /// </summary>
        private Template buildOutterTemplate(Template parentTemplate)
        {
            // The reader must be positioned on the section's start element. Its LocalName is saved
            // as type, and the general loop later stops on the next node with that same name,
            // which is the section's end marker.
            Template temp = new Template();
            temp.ParentTemplate = parentTemplate;
            // Nested SubSection or SubSubSection tags have other local names, so they do not end
            // this section's loop.
            String type = this.xmlReader.LocalName;
            temp.Type = type;
            this.ReadAttributesInto(temp);

            // get rid of the funky whitespace
            if (temp.GetAttribute("filterIsCode").Equals("true"))
                temp.ReplaceAttribute("filter", temp.GetAttribute("filter").Trim().Replace(' ', '\u00CF'));

            // add the start xsl
            temp.Name = Tools.MakeXslSafeTemplateName(temp.GetConcatFilter());

            // section output xsl
            String output = "<xsl:template name=\"output_Section_" + temp.Name.Replace(' ', '_') + "\">";
            // These parameters must match the with-param lists that ApplyCdaXslValues emits when
            // it calls section templates. Title and the three boolean variables are evaluated once
            // per call, and the emitted XPath tests reuse them.
            output += "<xsl:param name=\"Context\" />";
            output += "<xsl:param name=\"FilterTitle\" />";
            output += "<xsl:param name=\"FilterCode\" />";
            output += "<xsl:param name=\"SectionDepth\" />";
            output += "<xsl:param name=\"Filterless\" />";
            output += "<xsl:param name=\"Format\" />";
            output += "<xsl:param name=\"SectionIndex\" />";
            output += "<xsl:param name=\"SectionPosition\" />";
            output += "<xsl:param name=\"LastSection\" />";

            // Title comes from the section's cda:title through an extension function; HasTitle
            // below is true when it is non-empty.
            output += "<xsl:variable name=\"Title\" select=\"mm:GetTitle($Context/cda:title)\"/>";
            // HasSubSections is true when child components hold visible content text. Content
            // whose styleCode contains HIDDEN or BOOKMARK is ignored, after upper-casing, and so
            // are components whose section code equals the literal in the test.
            output += "<xsl:variable name=\"HasSubSections\" select=\"string-length(string-join($Context/cda:component[not(cda:section/cda:code/@code='9001')]//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0\"/>";
            output += "<xsl:variable name=\"HasTitle\" select=\"string-length($Title)>0\"/>";
            // HasBodyText uses the same visibility rule, applied to the section's own cda:text
            // only.
            output += "<xsl:variable name=\"HasBodyText\" select=\"string-length(string-join($Context/cda:text//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0\"/>";
            temp.AppendLine(output);
            // From here to the closing line added at the end of this method, lines are raw
            // WordprocessingML inside this CDATA text block, apart from explicit CDATA breaks.
            temp.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");

            // we do not parse solely because things like codeless sections may not have a code
            if (this.output.GetSectionFilters().Contains(temp.GetConcatFilter()))
            {
                // A filter Output already holds is not built again. temp is dropped and the reader
                // skips to this section's end marker. Nested *Section start and end markers are
                // tracked on a stack, so a nested section's end does not stop the skip early.
                temp = null;
                Stack<String> subSectionTags = new Stack<String>();
                // The loop looks only at nodes whose LocalName ends in "Section" and reads their
                // NodeType attribute to tell starts from ends.
                while (this.xmlReader.Read())
                {
                    if (this.xmlReader.LocalName.EndsWith("Section"))
                    {
                        // Trace: Start of a subsection pushes (depth 1), its end pops (depth 0),
                        // and the next end marker, with the stack empty, is this section's own
                        // end, so null is returned.
                        if (this.xmlReader.GetAttribute("NodeType").Equals("Start"))
                            subSectionTags.Push("a");
                        else if (subSectionTags.Count > 0)
                            subSectionTags.Pop();
                        else
                            return null;
                    }
                }
                // Reached only when input runs out before the matching end marker.
                return null;
            }
            else
                this.output.AddSectionFilter(temp.GetConcatFilter());

            // general parsing loop
            while (this.xmlReader.Read())
            {
                // This is the section's end marker, since the start element was consumed before
                // this loop began.
                if (this.xmlReader.LocalName.Equals(type))
                {
                    break;
                }
                // tag parsing mode
                else if (Tools.IsPresentsTag(this.xmlReader))
                {
                    // parse the formats for this section
                    Template formatTemp = this.EvaluateTag(temp);

                    // EvaluateTag returns non-null only after building a subsection. From then on,
                    // the rest of the section is handled by the inner loop, and the outer loop
                    // stops at the break below.
                    if (formatTemp != null)
                    {
                        // Collects markup that follows a subsection inside the parent section. The
                        // template is attached to that subsection, and ApplyCdaXslValues appends
                        // it after the subsection's output.
                        Template textAfterTemp = new Template("textAfterSection");

                        // read until we reach the next section or a subsection
                        while (this.xmlReader.Read())
                        {
                            // A node named tc ends the capture. The reader is advanced to the next
                            // recognised tag, left on it, and the collected text is attached.
                            if (this.xmlReader.LocalName.Equals("tc"))
                            {
                                while (!Tools.IsPresentsTag(this.xmlReader))
                                    this.xmlReader.Read();

                                // The reader is left on the recognised tag, and the outer loop is
                                // also exited by the break further down.
                                formatTemp.AddFormattingTemplate(textAfterTemp);
                                break;
                            }
                            else if (this.xmlReader.LocalName.Equals(type))
                            {
                                // The section's end marker closes the capture for the last
                                // subsection.
                                formatTemp.AddFormattingTemplate(textAfterTemp);
                                break;
                            }
                            // if we run into another text format then add it and continue
                            else if (Tools.IsPresentsTag(this.xmlReader))
                            {
                                // A further tag attaches the text gathered so far to the current
                                // subsection, then evaluates the new tag against the section. A
                                // new textAfterSection template starts for whatever follows.
                                formatTemp.AddFormattingTemplate(textAfterTemp);
                                formatTemp = this.EvaluateTag(temp);

                                // we need a new textAfterTemp
                                textAfterTemp = new Template("textAfterSection");
                            }
                            else
                            {
                                // capture the rest
                                String s = Tools.GenerateXmlLine(this.xmlReader);
                                // GenerateXmlLine can return null for nodes it does not render;
                                // those are dropped.
                                if (s != null)
                                    textAfterTemp.AppendLine(s);
                            }
                        }
                        // Reached once the first subsection has been handled, since the inner loop
                        // has consumed the rest of the section.
                        break;
                    }
                }
                else
                {
                    // Markup before any subsection goes into the section template, unless an
                    // enumeration format is already present, as the comment below explains.
                    String s = Tools.GenerateXmlLine(this.xmlReader);

                    // there is no need to add parts from the content because
                    // we are going to apply things from each content node to 
                    // the formats.  Enumerations and tables are an exception
                    // but they are not added here.
                    if (s != null && !temp.ContainsFormattingTemplate("EnumerationFormat")
                        && !temp.ContainsFormattingTemplate("TableEnumerationFormat"))
                        temp.AppendLine(s);
                }
            }

            // add the close of the section template
            if (temp != null)
                temp.AppendLine("]]></xsl:text></xsl:template>");

            // The returned template's last line closes the CDATA block and the named template.
            // ApplyCdaXslValues inserts subsection dispatch and trailing markup just before that
            // line, and may replace it.
            return temp;
        }



        /// <summary>
        /// evaluates the tag and returns the template that might be generated by the tag
        /// </summary>
        /// <param name="parentTemplate"></param>
        /// <returns></returns>
        private Template EvaluateTag(Template parentTemplate)
        {
            // TitleFormat and BodyFormat leave a marker line in the parent before ProcessParagraph
            // runs. ApplyCdaXslValues finds these markers by text and replaces them with XSL.
            if (this.xmlReader.LocalName.Equals("TitleFormat"))
            {
                // ProcessParagraph may insert paragraph-level lines just before this marker,
                // because it inserts at the parent's LineCount - 1.
                parentTemplate.AppendLine("***FORMAT GOES HERE***TitleFormat");
                this.ProcessParagraph(parentTemplate);
            }
            else if (this.xmlReader.LocalName.Equals("BodyFormat"))
            {
                parentTemplate.AppendLine("***FORMAT GOES HERE***BodyFormat");
                this.ProcessParagraph(parentTemplate);
            }
            else if (this.xmlReader.LocalName.Equals("EnumerationFormat"))
            {
                // Enumeration and table formats leave no marker; they add a formatting template or
                // table properties to the parent instead.
                this.ProcessEnumeration(parentTemplate);
            }
            else if (this.xmlReader.LocalName.Equals("TableFormat"))
            {
                // ProcessTable writes its attributes into the section template itself, not into a
                // separate template.
                this.ProcessTable(parentTemplate);
            }
            else if (this.xmlReader.LocalName.Equals("SubSection"))
            {
                // Recursion passes the current template as the parent. A SubSection inside a
                // SubSection therefore nests one level deeper, whatever its tag name.
                Template template = this.buildOutterTemplate(parentTemplate);
                if (template != null)
                    parentTemplate.AddSubsectionTemplate(template);

                return template;
            }
            else if (this.xmlReader.LocalName.Equals("SubSubSection"))
            {
                // Handled the same as SubSection. The tag name does not set depth; the parent
                // passed in does.
                Template template = this.buildOutterTemplate(parentTemplate);
                if (template != null)
                    parentTemplate.AddSubsectionTemplate(template);

                return template;
            }
            // Unrecognised tags and all four format tags return null. Only subsection tags return
            // a template, which buildOutterTemplate uses to attach text that follows.
            return null;
        }



        private void ProcessParagraph(Template parentTemplate)
        {
            // The formatting template is named after the tag, so ApplyCdaXslValues and
            // AddSectionBodyXsl can look it up as "TitleFormat" or "BodyFormat".
            Template temp = null;
            if (this.xmlReader.LocalName.Equals("TitleFormat"))
                temp = new Template("TitleFormat");
            else
                temp = new Template("BodyFormat");
            temp.ParentTemplate = parentTemplate;
            // Among the attributes read here is NodeType; "Empty" marks a format tag with no
            // content.
            this.ReadAttributesInto(temp);

            bool foundText = false;
            // foundFirstContent marks that the first w:r has been copied into temp. addParaTags
            // marks that paragraph-level lines were pushed into the parent, which then needs a
            // closing </w:p>.
            bool foundFirstContent = false;
            bool addParaTags = false;

            // An Empty format skips scanning and falls through to the default paragraph below.
            if (!temp.GetAttribute("NodeType").Equals("Empty"))
            {
                while (this.xmlReader.Read())
                {
                    // we are at the end of the TitleFormat
                    if (Tools.IsPresentsFormatTag(this.xmlReader))
                    {
                        break;
                    }
                    if (!foundText)
                    {
                        // Scanning starts at the first w:r or w:p. Before that, other nodes are
                        // read and ignored.
                        if (this.xmlReader.Name.Equals("w:r") || this.xmlReader.Name.Equals("w:p"))
                        {
                            do
                            {
                                // The end of the format can also appear inside the inner scan, for
                                // example with a paragraph that has no text.
                                if (Tools.IsPresentsFormatTag(this.xmlReader))
                                    break;
                                if (this.xmlReader.Name.Equals("w:t"))
                                {
                                    // The source's literal w:t content is dropped and replaced by
                                    // XSL. A title emits outputText over $Context/cda:title. A
                                    // body emits styleCode-driven bold, italic and underline, then
                                    // outputText of the current node.
                                    if (temp.Name.Equals("TitleFormat"))
                                    {
                                        temp.AppendLine("<w:t>");
                                        temp.AppendLine("]]></xsl:text>");
                                        temp.AppendLine("<xsl:call-template name=\"outputText\">");
                                        temp.AppendLine("<xsl:with-param name=\"text\" select=\"$Context/cda:title\"/>");
                                        temp.AppendLine("</xsl:call-template>");
                                        temp.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        temp.AppendLine("</w:t>");
                                        temp.AppendLine("</w:r>");
                                    }
                                    else
                                    {
                                        // The bold, italic and underline tests are case-sensitive
                                        // contains checks on styleCode, while the visibility test
                                        // upper-cases it first.
                                        temp.AppendLine("<w:rPr>]]></xsl:text>");
                                        temp.AppendLine("<xsl:if test=\"contains(./@styleCode, 'bold')\" ><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        temp.AppendLine("<w:b/>]]></xsl:text>");
                                        temp.AppendLine("</xsl:if>");
                                        temp.AppendLine("<xsl:if test=\"contains(./@styleCode, 'italic')\" ><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        temp.AppendLine("<w:i/>]]></xsl:text>");
                                        temp.AppendLine("</xsl:if>");
                                        temp.AppendLine("<xsl:if test=\"contains(./@styleCode, 'underline')\" ><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        temp.AppendLine("<w:u w:val=\"single\"/>]]></xsl:text>");
                                        temp.AppendLine("</xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        temp.AppendLine("</w:rPr>");
                                        temp.AppendLine("<w:t xml:space=\"preserve\">]]></xsl:text>");
                                        temp.AppendLine("<xsl:if test=\"not(contains(upper-case(./@styleCode), 'BOOKMARK') or contains(upper-case(./@styleCode), 'HIDDEN'))\" >");
                                        temp.AppendLine("<xsl:call-template name=\"outputText\">");
                                        temp.AppendLine("<xsl:with-param name=\"text\" select=\".\"/>");
                                        temp.AppendLine("</xsl:call-template>");
                                        temp.AppendLine("</xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        temp.AppendLine("</w:t>");
                                        temp.AppendLine("</w:r>");
                                    }

                                    // After the first w:t the do-loop stops. The outer loop keeps
                                    // reading to the format end but copies nothing more, so later
                                    // runs in the source paragraph are discarded.
                                    foundText = true;
                                    break;
                                }
                                else if (foundFirstContent)
                                {
                                    // Once a run has started, the run properties that follow are
                                    // copied into the formatting template so they apply to the
                                    // generated text.
                                    temp.AppendLine(Tools.GenerateXmlLine(this.xmlReader));
                                }
                                else if (this.xmlReader.Name.Equals("w:r"))
                                {
                                    // The first w:r starts the formatting template's content.
                                    temp.AppendLine(Tools.GenerateXmlLine(this.xmlReader));
                                    foundFirstContent = true;
                                }
                                else
                                {
                                    // Lines before the first run, such as w:p and w:pPr, go into
                                    // the parent just before its last line, the marker, so the
                                    // paragraph opening comes before the format in the section
                                    // template.
                                    parentTemplate.InsertLine(parentTemplate.LineCount - 1, Tools.GenerateXmlLine(this.xmlReader));
                                    addParaTags = true;
                                }
                            } while (this.xmlReader.Read());
                            // Propagates the inner loop's stop at the format end to the outer
                            // loop.
                            if (Tools.IsPresentsFormatTag(this.xmlReader))
                                break;
                        }
                    }
                }
            }

            // With no w:t found, any partial lines are discarded and Tools.defaultParagraph
            // supplies the markup, told whether this is a title.
            if (!foundText)
            {
                temp.ClearLines();
                temp.AppendLine(Tools.defaultParagraph(temp.Name.Equals("TitleFormat")));
            }

            // The paragraph opening was moved into the parent, so its close is appended after the
            // marker there too.
            if (addParaTags)
            {
                parentTemplate.AppendLine("</w:p>");
            }

            // Attached to the parent so ApplyCdaXslValues and AddSectionBodyXsl can fetch it by
            // name.
            parentTemplate.AddFormattingTemplate(temp);
        }



        private void ProcessEnumeration(Template parentTemplate)
        {
            // Unlike the paragraph formats, this template gets its ParentTemplate only when it is
            // actually added, which needs list properties to have been found.
            Template temp = new Template("EnumerationFormat");

            this.ReadAttributesInto(temp);

            // An Empty enumeration adds nothing, so the section carries no EnumerationFormat and
            // AddSectionBodyXsl falls back to default list markup.
            if (!temp.GetAttribute("NodeType").Equals("Empty"))
            {
                bool foundText = false;
                while (this.xmlReader.Read())
                {
                    // don't process empty paragraphs, go to the next tag
                    if (this.xmlReader.Name.Equals("w:p") && this.xmlReader.IsEmptyElement)
                    {
                        this.xmlReader.Read();
                    }

                    // Scanning restarts at each paragraph until one yields list properties.
                    // ClearLines discards what the previous paragraph collected.
                    if (this.xmlReader.Name.Equals("w:p") || this.xmlReader.Name.Equals("w:pPr"))
                    {
                        if (!foundText)
                        {
                            temp.ClearLines();
                            // When the reader meets w:pPr first, the paragraph start was already
                            // passed into the section template. If the section's last line is an
                            // open <w:p...> it is moved here; otherwise a bare <w:p> is
                            // synthesised.
                            if (this.xmlReader.Name.Equals("w:pPr"))
                            {
                                // A self-closing last line is excluded, since it is a complete
                                // empty paragraph and not this one's opening.
                                String bline = parentTemplate.GetLine(parentTemplate.LineCount - 1);
                                if (bline.StartsWith("<w:p") && !bline.EndsWith("/>"))
                                {
                                    temp.AppendLine(bline);
                                    parentTemplate.DeleteLine(parentTemplate.LineCount - 1);
                                }
                                else
                                    temp.AppendLine("<w:p>");
                            }

                            temp.AppendLine(Tools.GenerateXmlLine(this.xmlReader));
                            // read the rest of the paragraph looking for the numId
                            while (this.xmlReader.Read())
                            {
                                // With custom numbering, the whole w:numPr block is skipped, so
                                // Word numbering is dropped, but it still counts as list
                                // properties found. The do-loop stops at the numPr end element,
                                // and one more read steps past it.
                                if (this.output.CustomNumbering != Output.CustomLists.None && this.xmlReader.Name.EndsWith("w:numPr"))
                                {
                                    foundText = true;
                                    do
                                    {
                                        this.xmlReader.Read();
                                    }
                                    while (!this.xmlReader.Name.EndsWith("w:numPr") || this.xmlReader.NodeType != XmlNodeType.EndElement);
                                    // The read after the numPr end puts the reader on the next
                                    // sibling before the remaining checks.
                                    this.xmlReader.Read();
                                }

                                // skip over this attribute
                                if (this.xmlReader.Name.Equals("wx:t"))
                                {
                                    this.xmlReader.Read();
                                }

                                // The fixed level is replaced by the XSL value of $ListDepth, so
                                // nesting decides the level when the template runs.
                                if (this.xmlReader.Name.Equals("w:ilvl"))
                                {
                                    this.xmlReader.Read();
                                    temp.AppendLine("<w:ilvl w:val=\"]]></xsl:text><xsl:value-of select=\"$ListDepth\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[\"/>");
                                    foundText = true;
                                }
                                if (this.xmlReader.Name.Equals("w:numId"))
                                {
                                    // Worked example: a generated line ending "/>", such as
                                    // <w:numId w:val="3"/>, loses its last two characters. Then
                                    // itemIndex and sectionIndex attributes filled by XSL are
                                    // added, plus continue copied from the section's
                                    // continualNumbering attribute, and the tag is closed again.
                                    String line = Tools.GenerateXmlLine(this.xmlReader);
                                    this.xmlReader.Read();
                                    // Dropping exactly two characters depends on GenerateXmlLine
                                    // ending a self-closing tag with "/>".
                                    line = line.Substring(0, line.Length - 2);
                                    line += " itemIndex=\"]]></xsl:text>";
                                    line += "<xsl:value-of select=\"$ListItemIndex\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                                    line += "\" sectionIndex=\"]]></xsl:text>";
                                    line += "<xsl:value-of select=\"$SectionIndex\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                                    line += "\" continue=\"";
                                    line += parentTemplate.GetAttribute("continualNumbering") + "\" />";
                                    temp.AppendLine(line);
                                }
                                // The first w:t ends the list item. Its text becomes a loop over
                                // the item's cda:content children with the hidden and bookmark
                                // filter, and the run and paragraph are closed here.
                                if (this.xmlReader.Name.Equals("w:t"))
                                {
                                    temp.AppendLine("<w:t>");
                                    temp.AppendLine("]]></xsl:text>");
                                    temp.AppendLine("<xsl:for-each select=\"./cda:content\">");
                                    temp.AppendLine("<xsl:if test=\"not(contains(upper-case(./@styleCode), 'HIDDEN') or contains(upper-case(./@styleCode), 'BOOKMARK'))\" >");
                                    temp.AppendLine("<xsl:call-template name=\"outputText\">");
                                    temp.AppendLine("<xsl:with-param name=\"text\" select=\".\"/>");
                                    temp.AppendLine("</xsl:call-template>");
                                    temp.AppendLine("</xsl:if>");
                                    temp.AppendLine("</xsl:for-each>");
                                    temp.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                    temp.AppendLine("</w:t>");
                                    temp.AppendLine("</w:r>");
                                    temp.AppendLine("</w:p>");
                                    break;
                                }
                                else if ((this.xmlReader.Name.Equals("w:p") && this.xmlReader.NodeType == XmlNodeType.EndElement)
                                    || this.xmlReader.LocalName.Equals("EnumerationFormat"))
                                {
                                    // A paragraph end, or the format end, without any w:t gets a
                                    // synthesised run with the same content loop, so the item
                                    // still prints its text.
                                    temp.AppendLine("<w:r>");
                                    temp.AppendLine("<w:t>");
                                    temp.AppendLine("]]></xsl:text>");
                                    temp.AppendLine("<xsl:for-each select=\"./cda:content\">");
                                    temp.AppendLine("<xsl:if test=\"not(contains(upper-case(./@styleCode), 'HIDDEN') or contains(upper-case(./@styleCode), 'BOOKMARK'))\" >");
                                    temp.AppendLine("<xsl:call-template name=\"outputText\">");
                                    temp.AppendLine("<xsl:with-param name=\"text\" select=\".\"/>");
                                    temp.AppendLine("</xsl:call-template>");
                                    temp.AppendLine("</xsl:if>");
                                    temp.AppendLine("</xsl:for-each>");
                                    temp.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                    temp.AppendLine("</w:t>");
                                    temp.AppendLine("</w:r>");
                                    temp.AppendLine("</w:p>");
                                    break;
                                }
                                else
                                {
                                    // Other nodes in the paragraph, such as w:pPr children and
                                    // w:r, are copied as they are.
                                    temp.AppendLine(Tools.GenerateXmlLine(this.xmlReader));
                                }
                            }
                        }
                    }

                    // this denotes the end of the tag so we need to stop here
                    if (Tools.IsPresentsFormatTag(this.xmlReader))
                    {
                        // Covers the case where the inner scan stopped on the format end marker.
                        break;
                    }
                }

                // add the enumeration
                if (foundText)
                {
                    parentTemplate.AddFormattingTemplate(temp);
                    temp.ParentTemplate = parentTemplate;

                    // Custom outline list numbers
                    if (this.output.CustomNumbering != Output.CustomLists.None &&
                        this.output.PlainTextListSize != null && this.output.PlainTextListFont != null)
                    {
                        // The three strings are whole replacement tags. Lines starting with the
                        // matching tag name are swapped for them, or they are inserted when
                        // missing.
                        String intendedRFonts = "<w:rFonts w:ascii=\"" + this.output.PlainTextListFont +
                            "\" w:hAnsi=\"" + this.output.PlainTextListFont +
                            "\" w:cs=\"" + this.output.PlainTextListFont + "\" />";
                        String intendedSZ = "<w:sz w:val=\"" + this.output.PlainTextListSize + "\" />";
                        String intendedSZCS = "<w:szCs w:val=\"" + this.output.PlainTextListSize + "\" />";

                        // Despite its name, hasRPR tests for a <w:pPr> line. When none exists, an
                        // empty pair is inserted after the first line containing "<w:p".
                        bool hasRPR = temp.FindLineContaining("<w:pPr>") > -1;
                        if (!hasRPR)
                        {
                            // The closing tag is inserted first and the opening tag at the same
                            // index, so the result reads <w:pPr> then </w:pPr>.
                            int start = temp.FindLineContaining("<w:p");
                            temp.InsertLine(start + 1, "</w:pPr>");
                            temp.InsertLine(start + 1, "<w:pPr>");
                        }

                        // FindLineContaining returns the first matching index, or -1, as the
                        // checks in this method assume.
                        int pprStart = temp.FindLineContaining("<w:pPr>");
                        int pprEnd = temp.FindLineContaining("</w:pPr>");

                        // add the rPr if it does not exist in the pPr
                        bool hasRPRInPPR = false;
                        // Looks for a paragraph-mark rPr inside the pPr; if none is found, an
                        // empty one is inserted directly after <w:pPr>.
                        for (int i = pprStart; i < pprEnd; i++)
                        {
                            if (temp.GetLine(i).Equals("<w:rPr>"))
                            {
                                hasRPRInPPR = true;
                                break;
                            }
                        }

                        // Same reversed insert order, giving <w:rPr></w:rPr> right after <w:pPr>.
                        if (!hasRPRInPPR)
                        {
                            temp.InsertLine(pprStart + 1, "</w:rPr>");
                            temp.InsertLine(pprStart + 1, "<w:rPr>");
                        }

                        // Recomputed because the inserts above shifted the closing tag.
                        pprEnd = temp.FindLineContaining("</w:pPr>");

                        bool foundRPRFonts = false;
                        bool foundRPRSZ = false;
                        bool foundRPRSZCS = false;
                        int insertLine = -1;

                        // add the rPr replacements do not add if is does not exist
                        for (int i = pprStart; i < pprEnd; i++)
                        {
                            // The scan covers the whole pPr range. A "<w:sz" prefix also matches
                            // "<w:szCs", hence the extra test. insertLine records the last <w:rPr>
                            // line.
                            String myLine = temp.GetLine(i);

                            if (myLine.StartsWith("<w:rFonts"))
                            {
                                foundRPRFonts = true;
                                temp.ReplaceLine(i, intendedRFonts);
                            }
                            else if (myLine.StartsWith("<w:sz") && !myLine.StartsWith("<w:szCs"))
                            {
                                foundRPRSZ = true;
                                temp.ReplaceLine(i, intendedSZ);
                            }
                            else if (myLine.StartsWith("<w:szCs"))
                            {
                                foundRPRSZCS = true;
                                temp.ReplaceLine(i, intendedSZCS);
                            }
                            else if (myLine.Equals("<w:rPr>"))
                            {
                                insertLine = i;
                            }
                        }

                        // Each missing tag goes in at insertLine + 1, in the order szCs, sz,
                        // rFonts, so the final order under <w:rPr> is rFonts, sz, szCs.
                        if (!foundRPRSZCS)
                        {
                            temp.InsertLine(insertLine + 1, intendedSZCS);
                        }

                        if (!foundRPRSZ)
                        {
                            temp.InsertLine(insertLine + 1, intendedSZ);
                        }

                        if (!foundRPRFonts)
                        {
                            temp.InsertLine(insertLine + 1, intendedRFonts);
                        }

                        // Recomputed after the inserts, then the lines after the paragraph
                        // properties are scanned for the run.
                        pprEnd = temp.FindLineContaining("</w:pPr>");

                        // The loop below does not break, so each of these ends up as the last
                        // matching line after the pPr, in practice the text run's properties.
                        int rprStart = -1;
                        int rprEnd = -1;
                        int runStart = -1;

                        // find the run start and the run properties
                        for (int i = pprEnd; i < temp.LineCount; i++)
                        {
                            String myLine = temp.GetLine(i);
                            if (myLine.Equals("<w:rPr>"))
                            {
                                rprStart = i;
                            }
                            else if (myLine.Equals("</w:rPr>"))
                            {
                                rprEnd = i;
                            }
                            else if (myLine.Equals("<w:r>") || myLine.StartsWith("<w:r "))
                            {
                                runStart = i;
                            }
                        }

                        // if the rPr was not found insert it
                        if (rprStart == -1)
                        {
                            // When the run has no rPr, an empty pair is inserted right after the
                            // run start, and the bounds are set to that pair.
                            temp.InsertLine(runStart + 1, "</w:rPr>");
                            temp.InsertLine(runStart + 1, "<w:rPr>");
                            rprStart = runStart + 1;
                            rprEnd = runStart + 2;
                        }

                        // go though the rPr and set the attributes
                        foundRPRFonts = false;
                        foundRPRSZ = false;
                        foundRPRSZCS = false;
                        // Same replace pass as above, but limited to the run's rPr, so the list
                        // font and size apply to the item text as well as to the paragraph mark.
                        for (int i = rprStart; i < rprEnd; i++)
                        {
                            String myLine = temp.GetLine(i);

                            if (myLine.StartsWith("<w:rFonts"))
                            {
                                foundRPRFonts = true;
                                temp.ReplaceLine(i, intendedRFonts);
                            }
                            else if (myLine.StartsWith("<w:sz") && !myLine.StartsWith("<w:szCs"))
                            {
                                foundRPRSZ = true;
                                temp.ReplaceLine(i, intendedSZ);
                            }
                            else if (myLine.StartsWith("<w:szCs"))
                            {
                                foundRPRSZCS = true;
                                temp.ReplaceLine(i, intendedSZCS);
                            }
                        }

                        // set the ones that do not exist
                        if (!foundRPRSZCS)
                        {
                            // Reversed inserts again give rFonts, sz, szCs directly after the
                            // run's <w:rPr>.
                            temp.InsertLine(rprStart + 1, intendedSZCS);
                        }

                        if (!foundRPRSZ)
                        {
                            temp.InsertLine(rprStart + 1, intendedSZ);
                        }

                        if (!foundRPRFonts)
                        {
                            temp.InsertLine(rprStart + 1, intendedRFonts);
                        }
                    }
                }
            }
        }



        private void ProcessTable(Template parentTemplate)
        {
            // The table attributes, including type and configuration, land on the section
            // template. ApplyCdaXslValues later reads type from there to choose plain-text table
            // handling.
            this.ReadAttributesInto(parentTemplate);

            // if this shit is not a microsoft word table then produce the other format
            if (!parentTemplate.GetAttribute("type").Equals("word") && !parentTemplate.GetAttribute("type").Equals(""))
            {
                // A non-Word table type registers dynamic templates named from the section name.
                // It also sets Output's PlainTextTables flag; an empty type counts as a Word
                // table.
                output.AddTemplate(PlainTextTables.GetDynamicTemplates(this.output,
                   parentTemplate.Name.Replace(' ', '_'),
                    parentTemplate.GetAttribute("type"),
                    parentTemplate.GetAttribute("configuration")));
                this.output.PlainTextTables = true;
            }

            // The Empty check is a text search on the rendered current tag, not an attribute
            // lookup.
            if (!Tools.GenerateXmlLine(this.xmlReader).Contains("Empty"))
            {
                // foundText here means a table was captured; only the first non-empty w:tbl or
                // w:tblPr starts a capture.
                bool foundText = false;
                String temp = "";
                while (this.xmlReader.Read())
                {
                    // don't process empty tables, go to the next tag
                    if (this.xmlReader.Name.Equals("w:tbl") || this.xmlReader.Name.Equals("w:tblPr"))
                    {
                        // A self-closing w:tbl or w:tblPr is ignored. When capture starts at
                        // w:tblPr, a <w:tbl> opener is prepended so the stored text begins a
                        // table.
                        if (!foundText && !this.xmlReader.IsEmptyElement)
                        {
                            foundText = true;
                            if (this.xmlReader.Name.Equals("w:tblPr"))
                                temp += "<w:tbl>";

                            // Table-level markup, such as tblPr and the grid, is concatenated into
                            // one string with no line breaks.
                            temp += Tools.GenerateXmlLine(this.xmlReader);
                            // read the rest of the table up to its rows
                            bool foundRow = false;
                            String line = "";
                            while (this.xmlReader.Read())
                            {
                                // Each node is rendered. Lines are appended only until the first
                                // w:tr, so rows from the sample table are left out of the stored
                                // text.
                                line = Tools.GenerateXmlLine(this.xmlReader);

                                // this means that we are now processing rows not the tbl itself
                                if (line.StartsWith("<w:tr ") || line.Equals("<w:tr>"))
                                {
                                    // Matches both "<w:tr>" and "<w:tr " with attributes; from
                                    // this point nothing more is appended.
                                    foundRow = true;
                                }

                                if (!foundRow)
                                {
                                    temp += line;
                                }

                                // The capture stops at the table end or the format marker; the
                                // outer loop then stops at the format tag.
                                if (this.xmlReader.LocalName.Equals("TableFormat")
                                    || (this.xmlReader.Name.Equals("w:tbl") && this.xmlReader.NodeType == XmlNodeType.EndElement))
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // this denotes the end of the tag so we need to stop here
                    if (Tools.IsPresentsFormatTag(this.xmlReader))
                    {
                        break;
                    }
                }

                // store the table properties
                if (foundText)
                {
                    // AddSectionBodyXsl writes TableProperties at the first cell of the first row,
                    // so it must hold the opening w:tbl and its properties.
                    parentTemplate.TableProperties = temp;
                }
            }
        }



        /// <summary>
        /// Rewrites a section template in place into final XSL and returns the same instance. It
        /// reads options, splits the markup around the Title and Body markers into title_para,
        /// body_para, body_after_para and paragraph-property strings. It then replaces the markers
        /// with xsl:choose logic, appends subsection dispatch for the chosen ordering, and may wrap
        /// everything in hide conditions.
        /// </summary>
        protected override Template ApplyCdaXslValues(Template temp)
        {
            bool childAsParagraph = false;
            bool normalizeParagraphIndentation = false;
            bool paragraphSubsectionsWithTitle = false;
            // SectionDepth is not the runtime $SectionDepth. It is the literal written into
            // emitted "$SectionDepth=N" tests, so child-as-paragraph markup fires only at the
            // matching depth.
            int SectionDepth = 0;
            
            // paraSpacing defaults to "1". An itemSpacing of n adds n - 1 line breaks or empty
            // paragraphs between items, so 1 adds none.
            String itemSpacingRaw = temp.GetAttribute("paraSpacing");
            if (itemSpacingRaw.Equals(""))
                itemSpacingRaw = "1";
            // Convert.ToInt16 throws FormatException for non-numeric text and OverflowException
            // outside the short range.
            int itemSpacing = Convert.ToInt16(itemSpacingRaw);
            
            // These flags say whether ProcessParagraph attached a title or body format; the marker
            // indices below are -1 when a marker is absent.
            bool hasTitleFormat = temp.ContainsFormattingTemplate("TitleFormat");
            bool hasBodyFormat = temp.ContainsFormattingTemplate("BodyFormat");

            bool addTitlePreText = false;
            bool addTitlePostText = false;
            bool addBodyPreText = false;
            bool addBodyPostText = false;

            // Both indices go stale as lines are inserted or deleted, which is why the markers are
            // searched for again before splicing.
            int titleFormatStartIndex = temp.FindLineContaining("***FORMAT GOES HERE***TitleFormat");
            int bodyFormatStartIndex = temp.FindLineContaining("***FORMAT GOES HERE***BodyFormat");

            String title_indent = "";
            String title_para = "";
            String body_indent = "";
            String body_run_prop_runstart = "";
            String body_para = "";
            String body_after_para = "";
            String title_run_prop_runstart = "";
            // title_end_para is the paragraph close used throughout. In child-as-paragraph mode it
            // becomes a depth-conditional close.
            String title_end_para = "</w:p>";

            if (temp.ContainsAttribute("continualNumbering"))
            {
                Convert.ToBoolean(temp.GetAttribute("continualNumbering"));
            }
            // Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException
            // on other text.
            if (temp.ContainsAttribute("normalizeParagraphIndentation"))
            {
                normalizeParagraphIndentation = Convert.ToBoolean(temp.GetAttribute("normalizeParagraphIndentation"));
            }
            if (temp.ContainsAttribute("startSubsectionsOnSameLineAsTitle"))
            {
                paragraphSubsectionsWithTitle = Convert.ToBoolean(temp.GetAttribute("startSubsectionsOnSameLineAsTitle"));
            }

            // setup the logic for when the child section should start on a new line
            if (temp.ParentTemplate != null && temp.ParentTemplate.GetAttribute("childSectionAsParagraph").Equals("true"))
            {
                // The parent renders children as paragraphs, so this section's paragraph marks are
                // tied to depth -1 in the emitted tests.
                childAsParagraph = true;
                SectionDepth = -1;
            }
            else if (temp.GetAttribute("childSectionAsParagraph").Equals("true"))
            {
                // The option on this section itself: depth 0 at top level, 1 with a parent, 2 with
                // a grandparent.
                childAsParagraph = true;

                if (temp.ParentTemplate != null)
                {
                    SectionDepth = 1;
                    if (temp.ParentTemplate.ParentTemplate != null)
                    {
                        SectionDepth = 2;
                    }
                }
            }

            // add the start of XSL logic
            if (childAsParagraph)
            {
                // With SectionDepth 1, for example, the close becomes a CDATA break, <xsl:if
                // test="$SectionDepth=1">, </w:p>, then the if's close and a reopened CDATA. The
                // paragraph is therefore ended only when the runtime depth matches.
                title_end_para = "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                title_end_para += "</w:p>";
                title_end_para += "]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
            }

            if (titleFormatStartIndex == -1)
            {
                // With no title marker, index 1, the CDATA opener, stands in as the title
                // position, so the loops bounded by it start just after the header.
                titleFormatStartIndex = 1;
            }

            if (hasTitleFormat)
            {
                // defaultText is the text printed when the title is missing. When it is empty or a
                // single space, the conditional pre/post flags are considered; here they only
                // record whether the attributes exist.
                title_indent = temp.GetFormattingTemplate("TitleFormat").GetAttribute("defaultText");
                if (title_indent.Equals("") || title_indent.Equals(" "))
                {
                    // Only presence is tested here; the attribute values are parsed as booleans
                    // further down.
                    addTitlePreText = temp.GetFormattingTemplate("TitleFormat")
                        .ContainsAttribute("preTextConditional");
                    addTitlePostText = temp.GetFormattingTemplate("TitleFormat")
                        .ContainsAttribute("postTextConditional");
                }
            }

            if (hasBodyFormat)
            {
                body_indent = temp.GetFormattingTemplate("BodyFormat").GetAttribute("defaultText");
                if (body_indent.Equals("") || body_indent.Equals(" "))
                {
                    addBodyPreText = temp.GetFormattingTemplate("BodyFormat")
                        .ContainsAttribute("preTextConditional");
                    addBodyPostText = temp.GetFormattingTemplate("BodyFormat")
                        .ContainsAttribute("postTextConditional");
                }
            }

            String body_post_cond = "";
            String body_pre_cond = "";

            if (addTitlePreText)
            {
                // The attribute value now decides the flag, so preTextConditional="false" switches
                // it off again.
                addTitlePreText = Convert.ToBoolean(temp.GetFormattingTemplate("TitleFormat")
                    .GetAttribute("preTextConditional"));
            }

            if (addTitlePostText)
            {
                addTitlePostText = Convert.ToBoolean(temp.GetFormattingTemplate("TitleFormat")
                    .GetAttribute("postTextConditional"));
                // body_post_cond is an XPath fragment appended to the first-item tests of the body
                // loop, making them also require a title.
                if (addTitlePostText)
                    body_post_cond = " and $HasTitle";
            }

            if (addBodyPreText)
            {
                addBodyPreText = Convert.ToBoolean(temp.GetFormattingTemplate("BodyFormat")
                    .GetAttribute("preTextConditional"));
                // This fragment makes the first-item tests also require body text or subsections.
                if (addBodyPreText)
                    body_post_cond = " and ($HasBodyText or $HasSubSections)";
            }

            if (addBodyPostText)
            {
                addBodyPostText = Convert.ToBoolean(temp.GetFormattingTemplate("BodyFormat")
                    .GetAttribute("postTextConditional"));
                // body_pre_cond is added to the last-item tests that print the after-body markup.
                if (addBodyPostText)
                    body_pre_cond = " and ($HasBodyText or $HasSubSections)";
            }

            // grab the title format preceding paragraph XSL 
            if (hasTitleFormat)
            {
                // Starts at 2 to skip the header and the CDATA opener. It gathers the markup the
                // parent holds before the title marker, normally the title's paragraph opening.
                for (int i = 2; i < temp.FindLineContaining("***FORMAT GOES HERE***TitleFormat"); i++)
                {
                    title_para += temp.GetLine(i);
                }
                if (childAsParagraph)
                {
                    // Wraps the gathered paragraph boundaries in depth conditions.
                    title_para = this.InsertParagraphConds(title_para, SectionDepth);
                }
            }

            // grab the body format following paragraph XSL
            if (hasBodyFormat)
            {
                // Everything after the body marker, up to the line ending in </xsl:template>, is
                // moved into body_after_para. j is not advanced because DeleteLine shifts the next
                // line into place.
                int j = bodyFormatStartIndex + 1;
                while (j < temp.LineCount)
                {
                    if (temp.GetLine(j).EndsWith("</xsl:template>"))
                        break;
                    body_after_para += temp.GetLine(j);
                    // The template closing line stays, so later inserts at LineCount - 1 still
                    // land before it.
                    temp.DeleteLine(j);
                }

                // A trailing </w:p> is removed because body_print adds its own paragraph close.
                if (body_after_para.EndsWith("</w:p>"))
                    body_after_para = body_after_para.Substring(0, body_after_para.Length - "</w:p>".Length);

                // The first four characters of the last tag are compared. A self-closing <w:p
                // .../> at the end becomes an open tag, for example <w:p w:rsidR="x"/> becomes
                // <w:p w:rsidR="x">.
                if (body_after_para.EndsWith("/>") && body_after_para.Substring(body_after_para.LastIndexOf("<"), 4).Equals("<w:p"))
                {
                    body_after_para = body_after_para.Substring(0, body_after_para.Length - 2) + ">";
                }

                // A doubled leading close is reduced to one copy.
                if (body_after_para.StartsWith(title_end_para + title_end_para))
                {
                    body_after_para = body_after_para.Substring(title_end_para.Length);
                }

                if (childAsParagraph)
                {
                    body_after_para = this.InsertParagraphConds(body_after_para, SectionDepth);
                }
            }

            // update the body_after_para
            if (body_after_para.Contains("</w:tc>"))
            {
                // update the title_run_prop_runstart
                int x = body_after_para.IndexOf("</w:tc>");
                // Everything from the first </w:tc> onward becomes title_run_prop_runstart, the
                // table tail. For "A</w:tc></w:tr>", body_after_para keeps "A" and the tail is
                // "</w:tc></w:tr>"; y works out equal to x.
                title_run_prop_runstart = body_after_para.Substring(x);
                int y = body_after_para.Length - title_run_prop_runstart.Length;
                body_after_para = body_after_para.Substring(0, y);
            }

            if (string.IsNullOrEmpty(title_run_prop_runstart))
            {
                // A title paragraph that opens a table but left no tail gets a fixed cell, row and
                // table close.
                if (title_para.Contains("<w:tbl>"))
                {
                    title_run_prop_runstart = "</w:tc></w:tr></w:tbl>";
                }
            }

            // A trailing paragraph close is removed so body_print controls when paragraphs end.
            if (body_after_para.EndsWith(title_end_para))
            {
                body_after_para = body_after_para.Substring(0, body_after_para.Length - title_end_para.Length);
            }

            // copy in all values from the end of the title to the end of the body
            int t1, t2;
            // Walks back from just before the body marker toward the title marker for the last
            // paragraph start. From there it collects lines until a run start, giving the body
            // paragraph opening. Example lines <w:p>, <w:pPr>, <w:jc w:val="left"/>, </w:pPr> give
            // "<w:p><w:pPr><w:jc w:val="left"/></w:pPr>".
            for (t1 = bodyFormatStartIndex - 1; t1 > titleFormatStartIndex; t1--)
            {
                if (temp.GetLine(t1).StartsWith("<w:p ") || temp.GetLine(t1).StartsWith("<w:p>"))
                {
                    for (t2 = t1; t2 < bodyFormatStartIndex; t2++)
                    {
                        if (temp.GetLine(t2).StartsWith("<w:r ") || temp.GetLine(t2).Equals("<w:r>"))
                            break;
                        else
                            body_run_prop_runstart += temp.GetLine(t2);
                    }
                    break;
                }
            }

            // if we grab nothing then the template is not well formed
            int z1, z2;
            // Second source: with a title present, the title's paragraph opening before its
            // marker. Collection also stops at a CDATA-closing line so no XSL is copied in.
            if (hasTitleFormat && body_run_prop_runstart.Equals(""))
            {
                for (z1 = titleFormatStartIndex - 1; z1 > 0; z1--)
                {
                    if (temp.GetLine(z1).StartsWith("<w:p ") || temp.GetLine(z1).StartsWith("<w:p>"))
                    {
                        for (z2 = z1; z2 < titleFormatStartIndex; z2++)
                        {
                            if (temp.GetLine(z2).StartsWith("<w:r ") || temp.GetLine(z2).Equals("<w:r>") || temp.GetLine(z2).Equals("]]></xsl:text>"))
                                break;
                            else
                            {
                                body_run_prop_runstart += temp.GetLine(z2);
                            }
                        }
                        break;
                    }
                }
            }

            if (body_run_prop_runstart.Equals(""))
            {
                String dummy = temp.GetLine(1);

                if (dummy.StartsWith("<xsl:text disable-output-escaping=\"yes\"><![CDATA[<w:p"))
                {
                    // <w:r> and <w:r  (w:r<space)
                    int runStart = dummy.IndexOf("<w:r ");
                    // The larger of the two IndexOf results is kept. A missing form (-1) yields to
                    // the one present; when both are present the later one wins.
                    if (runStart < dummy.IndexOf("<w:r>"))
                        runStart = dummy.IndexOf("<w:r>");

                    if (runStart > -1)
                        body_run_prop_runstart = dummy.Substring("<xsl:text disable-output-escaping=\"yes\"><![CDATA[".Length,
                            runStart - "<xsl:text disable-output-escaping=\"yes\"><![CDATA[".Length);
                    else
                        body_run_prop_runstart = dummy.Substring("<xsl:text disable-output-escaping=\"yes\"><![CDATA[".Length);
                }
            }

            // update the runstart
            temp.BodyParaProperties = body_run_prop_runstart;
            // Both properties get the plain paragraph opening, before the depth wrapping and
            // indentation change below. AddSectionBodyXsl copies them for list items, spacing
            // paragraphs and table cells.
            temp.DefaultListFormatting = body_run_prop_runstart;


            // section logic
            if (childAsParagraph)
            {
                // In child-as-paragraph mode, starting a body paragraph becomes conditional on the
                // runtime depth.
                body_run_prop_runstart = "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[" + body_run_prop_runstart;
                body_run_prop_runstart += "]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
            }

            // normalize the indentation
            if (normalizeParagraphIndentation)
            {
                // Removes the w:hanging attribute and its quoted value. <w:ind w:left="720"
                // w:hanging="360"/> becomes <w:ind w:left="720" />, where endHanging is the
                // closing quote of the value.
                int hangingStart = body_run_prop_runstart.IndexOf("w:hanging");
                if (hangingStart > 0)
                {
                    int endHanging = body_run_prop_runstart.IndexOf('"', hangingStart + "w:hanging=\"".Length);
                    body_run_prop_runstart = body_run_prop_runstart.Substring(0, hangingStart)
                        + body_run_prop_runstart.Substring(endHanging + 1);
                }
            }

            // copy content into the body_para variable
            for (int k = bodyFormatStartIndex - 1; k > titleFormatStartIndex; k--)
            {
                // The lines strictly between the title and body markers become body_para and are
                // removed from the template. They are prepended, so their original order is kept.
                body_para = temp.GetLine(k) + body_para;
                temp.DeleteLine(k);
            }

            if (childAsParagraph)
            {
                // Paragraph boundaries in body_para are wrapped in depth conditions, the same as
                // for title_para.
                body_para = this.InsertParagraphConds(body_para, SectionDepth);
            }

            // splice in the title_para and body_para
            if (hasTitleFormat)
            {
                // Searched for again because lines before the title marker may have shifted. A
                // missing marker skips the title splice.
                titleFormatStartIndex = temp.FindLineContaining("***FORMAT GOES HERE***TitleFormat");
                if (titleFormatStartIndex != -1)
                {
                    String temp2 = "";
                    if (body_para.Contains("</w:p>") && !title_indent.Equals(" "))
                    {
                        temp.ReplaceLine(1, "<xsl:choose><xsl:when test=\"$HasTitle\">" + temp.GetLine(1));
                        temp2 = "</xsl:when><xsl:otherwise><xsl:text disable-output-escaping=\"yes\"><![CDATA[" + body_run_prop_runstart + "]]></xsl:text></xsl:otherwise></xsl:choose>";
                    }
                    // The markup before the title is made conditional when pre-text is requested,
                    // under cda ordering, or when Output reports this as the first section under
                    // another ordering.
                    if (addTitlePreText || this.output.Ordering == "cda" || (this.output.Ordering != "cda" && this.output.IsFirstSection(temp)))
                    {
                        int n;
                        for (n = 1; n < titleFormatStartIndex; n++)
                        {
                            if (temp.GetLine(n).Equals("<w:r>") || temp.GetLine(n).StartsWith("<w:r ")
                                || temp.GetLine(n).StartsWith("</w:p>")
                                    || (temp.GetLine(n).StartsWith("<w:p ") && temp.GetLine(n).EndsWith("/>")))
                            {
                                if (temp.GetLine(n).StartsWith("<w:p ") && temp.GetLine(n).EndsWith("/>"))
                                {
                                    // A self-closing paragraph is split into <w:p ...> and </w:p>.
                                    // This shifts the marker by one, and n is advanced past the
                                    // inserted close.
                                    String p = temp.GetLine(n).Substring(0, temp.GetLine(n).Length - 2) + ">";
                                    temp.ReplaceLine(n, p);
                                    temp.InsertLine(n + 1, "</w:p>");
                                    titleFormatStartIndex++;
                                    n++;
                                }

                                String temp3 = "<xsl:if test=\"";

                                if (this.output.Ordering == "cda" || (this.output.Ordering != "cda" && this.output.IsFirstSection(temp)))
                                {
                                    // The test is false only for the first top-level section, at
                                    // position 1 and depth 0, so leading spacing markup is dropped
                                    // there. > is written as &gt;.
                                    temp3 += "(number($SectionPosition) &gt; 1 or number($SectionDepth) &gt; 0)";
                                    if (addTitlePreText)
                                        temp3 += " and ";
                                }

                                if (addTitlePreText)
                                    temp3 += "$HasTitle";

                                temp3 += "\">";

                                // Inserting before the marker shifts it by one. The if's close
                                // then goes in at the old index + 1, just before the marker,
                                // leaving the marker two lines lower.
                                temp.InsertLine(n, "]]></xsl:text>" + temp2 + temp3 + "<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                temp.InsertLine(titleFormatStartIndex + 1, "]]></xsl:text></xsl:if>");
                                titleFormatStartIndex += 2;
                                break;
                            }
                        }
                        // No run, paragraph close or empty paragraph came before the marker, so
                        // the CDATA is simply closed there along with temp2.
                        if (n == titleFormatStartIndex)
                        {
                            temp.InsertLine(titleFormatStartIndex++, "]]></xsl:text>" + temp2);
                        }
                    }
                    else
                    {
                        // Without a condition, the CDATA before the title is just closed so
                        // title_print can follow as XSL.
                        temp.InsertLine(titleFormatStartIndex++, "]]></xsl:text>" + temp2);
                    }

                    String title_print = "";

                    // With a defaultText, the title prints as a choose. Without a title, the
                    // TitleFormat markup is used with its $Title output call replaced by the
                    // defaultText, optionally preceded by pre-text markup. With a title, the
                    // TitleFormat markup is printed unchanged.
                    if (!title_indent.Equals(""))
                    {
                        title_print += "<xsl:choose>";
                        title_print += "<xsl:when test=\"not($HasTitle)\">";
                        title_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        if (addTitlePreText && !title_indent.Equals(" "))
                        {
                            // p1 is the nearest paragraph start before the marker. p2 is where the
                            // inner loop stops, defaulting to two lines before the marker.
                            // GetStringRange copies that span into the no-title branch.
                            int p1 = -1;
                            int p2 = -1;
                            for (int i = titleFormatStartIndex - 1; i > 1; i--)
                            {
                                if (temp.GetLine(i).StartsWith("<w:p ") || temp.GetLine(i).Equals("<w:p>"))
                                {
                                    p1 = i;
                                    for (int j = i; j < titleFormatStartIndex - 1; j++)
                                    {
                                        if (temp.GetLine(j).StartsWith("w:r ") || temp.GetLine(j).Equals("<w:r>"))
                                        {
                                            p2 = j;
                                            break;
                                        }
                                        if (p2 == -1)
                                        {
                                            p2 = titleFormatStartIndex - 2;
                                        }
                                    }
                                    break;
                                }
                            }
                            title_print += temp.GetStringRange(p1, p2);
                        }
                        // The Replace matches only that exact call-template text, so a TitleFormat
                        // built with a different select keeps its call unchanged.
                        String t = temp.GetFormattingTemplate("TitleFormat").ToString();
                        t = t.Replace("]]></xsl:text><xsl:call-template name=\"outputText\"><xsl:with-param name=\"text\" select=\"$Title\"/></xsl:call-template><xsl:text disable-output-escaping=\"yes\"><![CDATA["
                            , title_indent);
                        title_print += t;
                        title_print += "]]></xsl:text>";
                        title_print += "</xsl:when>";
                        title_print += "<xsl:otherwise>";
                        title_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        title_print += temp.GetFormattingTemplate("TitleFormat").ToString();
                        title_print += "]]></xsl:text>";
                        title_print += "</xsl:otherwise>";
                        title_print += "</xsl:choose>";
                    }
                    else
                    {
                        // With no defaultText, the title is printed only when $HasTitle.
                        title_print += "<xsl:if test=\"$HasTitle\">";
                        title_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        title_print += temp.GetFormattingTemplate("TitleFormat").ToString();
                        title_print += "]]></xsl:text>";
                        title_print += "</xsl:if>";
                    }

                    // The title marker line becomes the whole title XSL.
                    temp.ReplaceLine(titleFormatStartIndex, title_print);

                    // add the additional paragraph tags
                    if (childAsParagraph)
                    {
                        // In child-as-paragraph mode, each paragraph boundary in the template is
                        // wrapped in a depth test. Whenever lines are inserted before the title
                        // line, titleFormatStartIndex is shifted to keep pointing at it.
                        int i = 1;
                        while (i < temp.LineCount)
                        {
                            if (temp.GetLine(i).StartsWith("<w:p"))
                            {
                                // A self-closing paragraph is wrapped whole: opener at i, tag
                                // moves to i + 1, close at i + 2, then i jumps by 3 past all of
                                // them.
                                if (temp.GetLine(i).EndsWith("/>"))
                                {
                                    if (i < titleFormatStartIndex)
                                    {
                                        titleFormatStartIndex += 2;
                                    }

                                    temp.InsertLine(i, "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth
                                        + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                    temp.InsertLine(i + 2, "]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                    i += 3;
                                }
                                else
                                {
                                    // An open paragraph is wrapped from its tag up to the first
                                    // run start or CDATA break, so only the opening and its
                                    // properties depend on depth.
                                    if (i < titleFormatStartIndex)
                                    {
                                        titleFormatStartIndex++;
                                    }

                                    temp.InsertLine(i, "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth
                                        + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                    i += 2;
                                    while (i < temp.LineCount)
                                    {
                                        if (temp.GetLine(i).Equals("<w:r>") || temp.GetLine(i).StartsWith("<w:r ")
                                            || temp.GetLine(i).StartsWith("]]></xsl:text>"))
                                        {
                                            if (i < titleFormatStartIndex)
                                            {
                                                titleFormatStartIndex++;
                                            }

                                            temp.InsertLine(i, "]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                            i += 2;
                                            break;
                                        }
                                        else
                                            i++;
                                    }
                                }
                            }
                            else if (temp.GetLine(i).StartsWith("</w:p>"))
                            {
                                // A paragraph close is wrapped the same way as a self-closing
                                // paragraph.
                                if (i < titleFormatStartIndex)
                                {
                                    titleFormatStartIndex += 2;
                                }

                                temp.InsertLine(i, "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth
                                    + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                temp.InsertLine(i + 2, "]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                i += 3;
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }
            }

            if (hasBodyFormat)
            {
                // Searched for again after the title splice and deletions shifted lines.
                bodyFormatStartIndex = temp.FindLineContaining("***FORMAT GOES HERE***BodyFormat");
                String body_print = "";

                // The body prints as a choose. When $HasBodyText, it loops over cda:text's child
                // elements that contain visible content text; otherwise it takes the no-body
                // branch built further down.
                body_print += "<xsl:choose>";
                body_print += "<xsl:when test=\"$HasBodyText\">";
                body_print += "<xsl:for-each select=\"$Context/cda:text/child::element()[string-length(string-join(.//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0]\">";
                
                // defaultText is read again here. If the attribute is absent, the value from the
                // earlier read stays.
                if (temp.GetFormattingTemplate("BodyFormat").ContainsAttribute("defaultText"))
                    body_indent = temp.GetFormattingTemplate("BodyFormat").GetAttribute("defaultText");

                // With nothing between title and body, a body paragraph opens only for later
                // paragraph items. A first non-paragraph item, such as a list or table, first
                // closes the title paragraph.
                if (body_para.Equals(""))
                {
                    body_print += "<xsl:if test=\"not(position()=1) and local-name()='paragraph'\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += body_run_prop_runstart;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:if>";

                    // Lists and tables open their own paragraphs, so the shared title paragraph
                    // must be closed before them.
                    body_print += "<xsl:if test=\"position()=1 and not(local-name()='paragraph')\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += title_end_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:if>";
                }
                else if (body_para.Contains("<w:r ") || body_para.Contains("<w:r>"))
                {
                    body_print += "<xsl:choose>";
                    // xsl:choose takes the first true when. With an empty body_post_cond, these
                    // first two branches catch every first item, and later position()=1 branches
                    // act only when the condition made these false.
                    body_print += "<xsl:when test=\"position()=1 and not(local-name()='paragraph')" + body_post_cond + "\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    bool foundFlag = false;
                    // pprIndex is the later of the last "<w:p " and the last "<w:p>". -1 means
                    // body_para has no paragraph start.
                    int pprIndex = body_para.LastIndexOf("<w:p ");
                    if (pprIndex < body_para.LastIndexOf("<w:p>"))
                        pprIndex = body_para.LastIndexOf("<w:p>");

                    if (!childAsParagraph)
                    {
                        if (pprIndex != -1)
                        {
                            // If text follows the last paragraph start, body_para is printed
                            // whole. Otherwise the trailing empty paragraph opening is cut off,
                            // and foundFlag stops the extra title close further down.
                            if (body_para.LastIndexOf("<w:t>") > pprIndex)
                            {
                                body_print += body_para;
                            }
                            else
                            {
                                body_print += body_para.Substring(0, pprIndex);
                                foundFlag = true;
                            }
                        }
                        else
                        {
                            body_print += body_para;
                        }
                    }
                    else
                    {
                        body_print += body_para;
                    }
                    
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";
                    body_print += "<xsl:when test=\"position()=1" + body_post_cond + "\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += body_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";
                    // With a single-space defaultText and post-text, extra no-title branches print
                    // body_para from its first "</w:p></w:tc>" onward, dropping the title cell's
                    // content. z of -1 means from the start.
                    if (title_indent.Equals(" "))
                    {
                        if (addTitlePostText)
                        {
                            body_print += "<xsl:when test=\"position()=1 and not(local-name()='paragraph') and not($HasTitle)\">";
                            body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                            // z is the position of the first cell-closing sequence; both branches
                            // below use it.
                            int z = body_para.IndexOf("</w:p></w:tc>");
                            if (pprIndex != -1)
                            {
                                if (body_para.LastIndexOf("<w:t>") > pprIndex)
                                {
                                    body_print += body_para.Substring(z > -1 ? z : 0);
                                }
                                else
                                {
                                    String temp2 = body_para.Substring(0, pprIndex);
                                    int e = temp2.IndexOf("</w:p></w:tc>");
                                    body_print += temp2.Substring(e > -1 ? e : 0);
                                }
                            }
                            else
                            {
                                body_print += body_para.Substring(z > -1 ? z : 0);
                            }
                            
                            body_print += "]]></xsl:text>";
                            body_print += "</xsl:when>";
                            body_print += "<xsl:when test=\"position()=1 and not($HasTitle)\">";
                            body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                            body_print += body_para.Substring(z > -1 ? z : 0);
                            body_print += "]]></xsl:text>";
                            body_print += "</xsl:when>";
                        }
                    }

                    // Later paragraph items each open a new body paragraph.
                    body_print += "<xsl:when test=\"not(position()=1) and local-name()='paragraph'\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += body_run_prop_runstart;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";
                    // Reached for a first non-paragraph item only when body_post_cond made the
                    // earlier first-item branches false; it closes the title paragraph.
                    body_print += "<xsl:when test=\"position()=1 and not(local-name()='paragraph')\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += title_end_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";

                    body_print += "</xsl:choose>";

                    // When body_para was not trimmed, a first non-paragraph item with a title
                    // closes the title paragraph after the choose.
                    if (!foundFlag)
                    {
                        body_print += "<xsl:if test=\"position()=1 and not(local-name()='paragraph') and $HasTitle\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        body_print += title_end_para;
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:if>";
                    }
                }
                else
                {
                    // body_para has content but no run, for example only paragraph properties.
                    body_print += "<xsl:choose>";
                    body_print += "<xsl:when test=\"position()=1 and local-name()='paragraph'" + body_post_cond + "\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += body_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";
                    body_print += "<xsl:when test=\"position()=1 and not(local-name()='paragraph')" + body_post_cond + "\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";

                    int test = -1;
                    if (childAsParagraph)
                    {
                        // In child-as-paragraph mode, body_para is cut before its last
                        // depth-condition opener, which InsertParagraphConds placed around the
                        // last paragraph start.
                        if (body_para.IndexOf("</w:p>") > -1)
                        {
                            // LastIndexOf finds the start of the last conditional block.
                            int spliceEnd = body_para.LastIndexOf("]]></xsl:text><xsl:if test");
                            body_print += body_para.Substring(0, spliceEnd);
                        }
                        else
                        {
                            body_print += body_para;
                        }
                    }
                    else if (body_para.IndexOf("</w:p>") > -1)
                    {
                        // test is the later of the two paragraph-start forms. It stays -1 in the
                        // other branches, which the no-title branch below checks.
                        test = body_para.LastIndexOf("<w:p ");
                        if (test < body_para.LastIndexOf("<w:p>"))
                            test = body_para.LastIndexOf("<w:p>");
                        body_print += body_para.Substring(0, test);
                    }
                    else if (body_para.Contains("<w:r ") || body_para.Contains("<w:r>"))
                    {
                        // With runs but no paragraph close, the title paragraph is closed after
                        // body_para.
                        body_print += body_para + title_end_para;
                    }
                    
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";

                    // With a single-space defaultText and post-text, no-title branches print only
                    // from the first cell close onward, for paragraph and non-paragraph first
                    // items.
                    if (title_indent.Equals(" ") && addTitlePostText != false)
                    {
                        body_print += "<xsl:when test=\"position()=1 and local-name()='paragraph' and not($HasTitle)\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        
                        if (body_para.IndexOf("</w:p></w:tc>") > -1)
                            body_print += body_para.Substring(body_para.IndexOf("</w:p></w:tc>"));

                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:when>";

                        body_print += "<xsl:when test=\"position()=1 and not(local-name()='paragraph') and not($HasTitle)\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        if (body_para.IndexOf("</w:p>") > -1 && test > -1)
                        {
                            String temp2 = body_para.Substring(0, test);
                            if (temp2.IndexOf("</w:p></w:tc>") > -1)
                                body_print += temp2.Substring(temp2.IndexOf("</w:p></w:tc>"));
                        }
                        else if (body_para.Contains("<w:r ") || body_para.Contains("<w:r>"))
                        {
                            if (body_para.IndexOf("</w:p></w:tc>") > -1)
                                body_print += body_para.Substring(body_para.IndexOf("</w:p></w:tc>")) + "</w:p>";
                        }
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:when>";
                    }
                    else if (addTitlePostText && body_para.IndexOf("</w:p>") > -1)
                    {
                        // The first non-paragraph item without a title closes the title paragraph.
                        body_print += "<xsl:when test=\"position()=1 and not(local-name()='paragraph') and not($HasTitle)\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        body_print += title_end_para;
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:when>";

                        // This empty when deliberately matches first paragraph items without a
                        // title, so the paragraph-opening branch below does not run for them.
                        body_print += "<xsl:when test=\"position()=1 and local-name()='paragraph' and not($HasTitle)\">";
                        body_print += "</xsl:when>";
                    }

                    // Other paragraph items open a body paragraph.
                    body_print += "<xsl:when test=\"local-name()='paragraph'\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += body_run_prop_runstart;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:when>";
                    body_print += "</xsl:choose>";
                }

                // add table logic if needed
                if (!temp.GetAttribute("type").Equals("word") && !temp.GetAttribute("type").Equals(""))
                {
                    // For a non-Word table type, table children go to the PlainTextTable_ template
                    // named from the section name, and other children to apply-templates.
                    body_print += "<xsl:choose>";
                    body_print += "<xsl:when test=\"local-name() = 'table'\">";
                    body_print += "<xsl:call-template name=\"PlainTextTable_" + temp.Name.Replace(' ', '_') + " \"/>";
                    body_print += "</xsl:when>";
                    body_print += "<xsl:otherwise>";
                }

                // apply templates
                body_print += "<xsl:apply-templates select=\".\">";
                // Each visible child is rendered through apply-templates with a blank Type,
                // ListDepth -1 and zero trNum and tdNum. The section-level parameters pass through
                // unchanged.
                body_print += "<xsl:with-param name=\"Context\" select=\".\"/>";
                body_print += "<xsl:with-param name=\"FilterTitle\" select=\"$FilterTitle\"/>";
                body_print += "<xsl:with-param name=\"FilterCode\" select=\"$FilterCode\"/>";
                body_print += "<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>";
                body_print += "<xsl:with-param name=\"Type\" select=\"' '\"/>";
                body_print += "<xsl:with-param name=\"ListDepth\" select=\"-1\"/>";
                body_print += "<xsl:with-param name=\"trNum\" select=\"0\"/>";
                body_print += "<xsl:with-param name=\"tdNum\" select=\"0\"/>";
                body_print += "<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>";
                body_print += "<xsl:with-param name=\"Format\" select=\"$Format\"/>";
                body_print += "<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>";
                body_print += "<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>";
                body_print += "<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>";
                body_print += "</xsl:apply-templates>";

                if (!temp.GetAttribute("type").Equals("word") && !temp.GetAttribute("type").Equals(""))
                {
                    body_print += "</xsl:otherwise>";
                    body_print += "</xsl:choose>";
                }

                // With no after-body markup, each paragraph item ends by closing its paragraph.
                if (body_after_para.Equals(""))
                {
                    body_print += "<xsl:if test=\"local-name()='paragraph'\">";
                    // In line-break mode, itemSpacing 3 adds two <w:r><w:br/></w:r> runs before
                    // the close. They are skipped on the last item unless subsections follow.
                    if (this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                    {
                        body_print += "<xsl:if test=\"not(position()=last()) or $HasSubSections\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        for (int i = 1; i < itemSpacing; i++)
                            body_print += "<w:r><w:br/></w:r>";
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:if>";
                    }
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += title_end_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:if>";
                }
                else
                {
                    // correctly parse the body after
                    String pAfter = body_after_para;

                    // After-body markup that begins with a paragraph close has the close dropped.
                    // Otherwise a body paragraph opening is put in front so the markup forms a
                    // complete paragraph.
                    if (body_after_para.StartsWith(title_end_para))
                    {
                        pAfter = body_after_para.Substring(title_end_para.Length);
                    }
                    else
                    {
                        // pAfter is used only after non-paragraph items, which have no open
                        // paragraph of their own.
                        pAfter = body_run_prop_runstart + pAfter;
                    }

                    // handling for body after
                    if (!pAfter.Equals(""))
                    {
                        // The after-body markup prints once, after the last item, and not in the
                        // last section; this branch is for a list or table ending the body.
                        body_print += "<xsl:if test=\"position()=last() and not(local-name()='paragraph')" + body_pre_cond + " and not($LastSection)\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        body_print += pAfter + title_end_para;
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:if>";
                    }

                    if (!body_after_para.Equals(title_end_para))
                    {
                        // For a last paragraph item, the raw after-body markup continues the open
                        // paragraph, unless it is only a paragraph close.
                        body_print += "<xsl:if test=\"position()=last() and local-name()='paragraph'" + body_pre_cond + " and not($LastSection)\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        body_print += body_after_para;
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:if>";
                    }

                    // In line-break mode, a non-paragraph item gets its own paragraph holding the
                    // break runs; paragraph items put the breaks in their open paragraph.
                    if (this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                    {
                        body_print += "<xsl:if test=\"not(position()=last()) or $HasSubSections\">";
                        body_print += "<xsl:if test=\"not(local-name()='paragraph')\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        body_print += body_run_prop_runstart;
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:if>";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        for (int i = 1; i < itemSpacing; i++)
                            body_print += "<w:r><w:br/></w:r>";
                        body_print += "]]></xsl:text>";
                        body_print += "<xsl:if test=\"not(local-name()='paragraph')\">";
                        body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                        body_print += title_end_para;
                        body_print += "]]></xsl:text>";
                        body_print += "</xsl:if>";
                        body_print += "</xsl:if>";

                    }

                    // The open body paragraph of each paragraph item is closed after the
                    // after-body handling.
                    body_print += "<xsl:if test=\"local-name()='paragraph'\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    body_print += title_end_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:if>";
                }

                // In paragraph-spacing mode, itemSpacing - 1 empty paragraphs follow each item
                // except the last, unless subsections follow. For example, 2 adds one
                // opening-and-close pair.
                if (!this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                {
                    if (childAsParagraph)
                    {
                        body_print += "<xsl:if test=\"$SectionDepth=" + SectionDepth + "\">";
                    }

                    body_print += "<xsl:if test=\"not(position()=last()) or $HasSubSections\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";

                    // Each spacing paragraph reuses the body opening and close. In
                    // child-as-paragraph mode both already carry depth tests.
                    for (int i = 1; i < itemSpacing; i++)
                        body_print += body_run_prop_runstart + title_end_para;
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:if>";

                    if (childAsParagraph)
                    {
                        body_print += "</xsl:if>";
                    }
                }

                // Closes the item loop and the $HasBodyText branch.
                body_print += "</xsl:for-each>";
                body_print += "</xsl:when>";

                // The otherwise branch handles sections with no visible body text.
                body_print += "<xsl:otherwise>";

                // this is where we do the NoBody version
                if (addTitlePostText)
                {
                    // With title post-text, body_para prints only when the title is non-empty,
                    // trimmed before its last table-cell close or, outside child-as-paragraph
                    // mode, before a trailing paragraph close that follows the text.
                    body_print += "<xsl:if test=\"string-length($Title)>0\">";
                    body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";

                    if (body_indent.Equals(" "))
                    {
                        int x = body_para.LastIndexOf("</w:p></w:tc");
                        if (x != -1)
                        {
                            body_print += body_para.Substring(0, x);
                        }
                        else
                        {
                            body_print += body_para;
                        }
                    }
                    else
                    {
                        // x is the last paragraph close; it is compared against the last text
                        // start to decide whether to cut.
                        int x = body_para.LastIndexOf(title_end_para);

                        if (!childAsParagraph)
                        {
                            if (x > body_para.LastIndexOf("<w:t>") || x > body_para.LastIndexOf("<w:t "))
                            {
                                body_print += body_para.Substring(0, x);
                            }
                            else
                            {
                                body_print += body_para;
                            }
                        }
                        else
                        {
                            body_print += body_para;
                        }
                    }
                    body_print += "]]></xsl:text>";
                    body_print += "</xsl:if>";

                }

                // Reopens raw text for the default-text or bare-markup output that follows.
                body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";

                if (!body_indent.Equals(""))
                {
                    // m1 is the last cell-closing sequence and m2 the last cell start. For a
                    // single-space defaultText in a table, only the markup from the cell close
                    // through the next paragraph start tag is printed.
                    int m1 = body_para.LastIndexOf("</w:p></w:tc");
                    int m2 = body_para.LastIndexOf("<w:tc>");
                    if (body_indent.Equals(" ") && m1 > -1)
                    {
                        // The same later-of-two-forms choice as above, searched from the last cell
                        // start.
                        int x = body_para.IndexOf("<w:p ", m2);
                        if (x < body_para.IndexOf("<w:p>", m2))
                        {
                            x = body_para.IndexOf("<w:p>", m2);
                        }
                        if (x != -1)
                        {
                            // end is the '>' closing that paragraph start tag, so the substring
                            // ends with the complete tag.
                            int end = body_para.IndexOf('>', x);
                            body_print += body_para.Substring(m1, end + 1 - m1);
                        }
                        else
                        {
                            body_print += body_para;
                        }
                    }
                    else
                    {
                        body_print += body_para;
                    }

                    // build the run
                    String body_format_template = temp.GetFormattingTemplate("BodyFormat").ToString();
                    // The default-text run copies the BodyFormat run from its start up to, but not
                    // including, its last <w:rPr>, which is the styleCode-driven block
                    // ProcessParagraph generated. The defaultText then goes in a plain w:t.
                    int z1b = body_format_template.IndexOf("<w:r ");
                    if (z1b == -1)
                        z1b = body_format_template.IndexOf("<w:r>");
                    int z2b = body_format_template.LastIndexOf("<w:rPr>");
                    body_print += body_format_template.Substring(z1b, z2b - z1b);
                    body_print += "<w:t>";
                    body_print += body_indent;
                    body_print += "</w:t></w:r>";

                    if (body_indent.Equals(" "))
                    {
                        // With a single-space defaultText, only the after-body markup from its
                        // last paragraph close onward is printed, behind a depth opener in
                        // child-as-paragraph mode.
                        int p = body_after_para.LastIndexOf("</w:p>");
                        if (p > -1)
                        {
                            // the section end
                            if (childAsParagraph)
                            {
                                body_print += "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                            }
                            body_print += body_after_para.Substring(body_after_para.LastIndexOf("</w:p>"));
                        }
                    }
                    else
                    {
                        body_print += body_after_para;
                    }

                    // A paragraph close is added unless the table tail already closes one or the
                    // printed text already ends with one.
                    if (!title_run_prop_runstart.Contains("</w:p>") && !body_print.EndsWith("</w:p>"))
                    {
                        body_print += title_end_para;
                    }
                }
                else
                {
                    // With no defaultText, body_para is suppressed under title post-text or body
                    // pre-text, and the after-body markup under body post-text.
                    if (!addTitlePostText && !addBodyPreText)
                    {
                        body_print += body_para;
                    }

                    if (!addBodyPostText)
                    {
                        body_print += body_after_para;
                    }

                    // The final close is left out when the template's last line already ends a
                    // paragraph or row, when a table tail exists, or when subsections start on the
                    // title line.
                    if (!temp.GetLine(temp.LineCount - 1).EndsWith("</w:p>]]></xsl:text></xsl:template>")
                        && title_run_prop_runstart.Length <= 0
                        && !temp.GetLine(temp.LineCount - 1).EndsWith("</w:tr>]]></xsl:text></xsl:template>")
                        && !paragraphSubsectionsWithTitle)
                    {
                        body_print += title_end_para;
                    }
                }
                body_print += "]]></xsl:text>";
                body_print += "</xsl:otherwise>";
                body_print += "</xsl:choose>";
                body_print += "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                // The body marker line becomes the whole body XSL, which ends by reopening a CDATA
                // block for the lines that follow.
                bodyFormatStartIndex = temp.FindLineContaining("***FORMAT GOES HERE***BodyFormat");
                temp.ReplaceLine(bodyFormatStartIndex, body_print);
            }
            else
            {
                // Without a BodyFormat, title_print ended as XSL, so a CDATA opener is inserted
                // after it to return to raw text.
                temp.InsertLine(titleFormatStartIndex + 1, "<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            }
            
            if (!hasTitleFormat)
            {
                temp.DeleteLine(1);
            }

            // figure out the new SubSections
            StringBuilder sb = new StringBuilder();
            // The subsection dispatch is built as one string, starting by closing the current
            // CDATA block.
            sb.Append("]]></xsl:text>");
            if (childAsParagraph && !paragraphSubsectionsWithTitle)
            {
                // In child-as-paragraph mode without same-line subsections, a body paragraph opens
                // when subsections exist. This if stays open until after the dispatch.
                sb.Append("<xsl:if test=\"$HasSubSections\" >");
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                sb.Append(body_run_prop_runstart);
                sb.Append("]]></xsl:text>");
            }
            else if (childAsParagraph)
            {
                if (paragraphSubsectionsWithTitle)
                {
                    // With same-line subsections, the paragraph opens only when both subsections
                    // and body text exist, and the if closes at once.
                    sb.Append("<xsl:if test=\"$HasSubSections and $HasBodyText\" >");
                    sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    sb.Append(body_run_prop_runstart);
                    sb.Append("]]></xsl:text>");
                    sb.Append("</xsl:if>");
                }
            }

            // create for each loops based on which sections are to be displayed,
            // built by the ordering
            switch (this.output.Ordering)
            {
                // pulls the sections in the same order that they come in
                case "cda":
                    // cda ordering sends each child section, in document order, to output_Sections
                    // with depth + 1 and Filterless true.
                    sb.Append("<xsl:for-each select=\"$Context/cda:component/cda:section\">");
                    sb.Append("<xsl:call-template name=\"output_Sections\">");
                    sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                    // Filters accumulate per level. A parent FilterTitle 'X' and a child titled
                    // Allergies give 'X-MMT-ALLERGIES'; an untitled child adds '-MMT-0'.
                    // FilterCode uses the code the same way.
                    sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then (concat(string($FilterTitle),'-MMT-', '0')) else (concat(string($FilterTitle),'-MMT-',upper-case(./cda:title/text())))\"/>");
                    sb.Append("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then (concat(string($FilterCode),'-MMT-', '0')) else (concat(string($FilterCode),'-MMT-',./cda:code/@code))\"/>");
                    sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth+1\"/>");
                    sb.Append("<xsl:with-param name=\"Filterless\" select=\"true()\"/>");
                    sb.Append("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
                    // SectionIndex is dotted, so parent '1' at position 2 gives '1.2'.
                    sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex), '.', string(position()))\"/>");
                    sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                    sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                    sb.Append("</xsl:call-template>");
                    sb.Append("</xsl:for-each>");
                    break;
                // we try to follow the order of any subsections
                // in which the templates have them defined
                case "grouping":
                    // first iterate through the section templates
                    for (int i = 0; i < temp.SubSectionTemplateCount; i++)
                    {
                        Template subTemp = temp.GetSubsectionTemplate(i);
                        String filtersString = subTemp.GetAttribute("filter");
                        // The split undoes the separator joining from buildOutterTemplate, so a
                        // code filter "A B" yields two loops.
                        String[] filters = filtersString.Split('\u00CF');

                        foreach (String filter in filters)
                        {
                            if (String.IsNullOrEmpty(filter))
                            {
                                // An empty filter selects all child sections, passing false
                                // instead of true to the sibling function.
                                sb.Append("<xsl:for-each select=\"mm:GetSiblings(/,$Context/cda:component/cda:section, false())\">");
                            }
                            else
                            {
                                sb.Append("<xsl:for-each select=\"mm:GetSiblings(/,$Context/cda:component/cda:section[upper-case(cda:title)='" + filter + "' or cda:code/@code='" + filter + "'], true())\">");
                            }

                            // With groupFormatting false, only the first section in each group
                            // uses the subsection's template; the rest use this section's own
                            // template one level deeper.
                            if (subTemp.GetAttribute("groupFormatting").Equals("false"))
                            {
                                sb.Append("<xsl:choose>");
                                sb.Append("<xsl:when test=\"position()=1\">");
                            }

                            // The subsection template is called directly at depth 0, with Format
                            // set to its filter and the separator replaced by '_' in SectionIndex.
                            sb.Append("<xsl:call-template name=\"output_Section_" + subTemp.Name + "\">");
                            sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                            sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"''\"/>");
                            sb.Append("<xsl:with-param name=\"FilterCode\" select=\"''\"/>");
                            sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"0\"/>");
                            sb.Append("<xsl:with-param name=\"Filterless\" select=\"''\"/>");
                            sb.Append("<xsl:with-param name=\"Format\" select=\"'" + subTemp.GetConcatFilter() + "'\"/>");
                            sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex),'.', '" + subTemp.GetConcatFilter().Replace('\u00CF', '_') + "', '.', string(position()))\"/>");
                            sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                            sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                            sb.Append("</xsl:call-template>");

                            if (subTemp.GetAttribute("groupFormatting").Equals("false"))
                            {
                                sb.Append("</xsl:when>");
                                sb.Append("<xsl:otherwise>");

                                // Later members of a group go through this section's template with
                                // accumulated filters and depth + 1.
                                sb.Append("<xsl:call-template name=\"output_Section_" + temp.Name + "\">");
                                sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                                sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then (concat(string($FilterTitle),'-MMT-', '0')) else (concat(string($FilterTitle),'-MMT-',upper-case(./cda:title/text())))\"/>");
                                sb.Append("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then (concat(string($FilterCode),'-MMT-', '0')) else (concat(string($FilterCode),'-MMT-',./cda:code/@code))\"/>");
                                sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth+1\"/>");
                                sb.Append("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
                                sb.Append("<xsl:with-param name=\"Format\" select=\"'" + temp.GetConcatFilter() + "'\"/>");
                                sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex),'.', '" + temp.GetConcatFilter().Replace('\u00CF', '_') + "', '.', string(position()))\"/>");
                                sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                                sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                                sb.Append("</xsl:call-template>");

                                sb.Append("</xsl:otherwise>");
                                sb.Append("</xsl:choose>");
                            }

                            sb.Append("</xsl:for-each>");
                        }
                    }

                    // Without a filterless subsection template, a final loop sends all child
                    // sections to output_Sections.
                    if (!temp.HasFilterlessSubSection)
                    {
                        sb.Append("<xsl:for-each select=\"$Context/cda:component/cda:section\">");
                        sb.Append("<xsl:call-template name=\"output_Sections\">");
                        sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                        sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then (concat(string($FilterTitle),'-MMT-', '0')) else (concat(string($FilterTitle),'-MMT-',upper-case(./cda:title/text())))\"/>");
                        sb.Append("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then (concat(string($FilterCode),'-MMT-', '0')) else (concat(string($FilterCode),'-MMT-',./cda:code/@code))\"/>");
                        sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth+1\"/>");
                        sb.Append("<xsl:with-param name=\"Filterless\" select=\"true()\"/>");
                        if (temp.GetAttribute("groupFormatting").Equals("true"))
                        {
                            sb.Append("<xsl:with-param name=\"Format\" select=\"'" + temp.GetConcatFilter() + "'\"/>");
                        }
                        else
                        {
                            // Format here depends on groupFormatting: this section's filter when
                            // true, otherwise a depth-based filterless name.
                            sb.Append("<xsl:with-param name=\"Format\" select=\"if($SectionDepth=0) then ('FilterlessSub') else ('FilterlessSubSub')\"/>");
                        }
                        sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex), '.', 'Filterless', '.', string(position()))\"/>");
                        sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                        sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                        sb.Append("</xsl:call-template>");
                        sb.Append("</xsl:for-each>");
                    }
                    break;
                // we try to order any subsections by the order of
                // the template tags supported, but the order is 
                // now by the tags themselves not merely in the orig
                // document order like the grouping does
                case "template":
                    // first iterate through the section templates
                    for (int i = 0; i < temp.SubSectionTemplateCount; i++)
                    {
                        Template subTemp = temp.GetSubsectionTemplate(i);

                        // Template ordering follows the subsection templates in order. A
                        // filterless subsection is emitted in place as a loop over all child
                        // sections.
                        if (subTemp.GetConcatFilter().Equals("FilterlessSub")
                            || subTemp.GetConcatFilter().Equals("FilterlessSubSub"))
                        {
                            sb.Append("<xsl:for-each select=\"$Context/cda:component/cda:section\">");
                            sb.Append("<xsl:call-template name=\"output_Sections\">");
                            sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                            sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then (concat(string($FilterTitle),'-MMT-', '0')) else (concat(string($FilterTitle),'-MMT-',upper-case(./cda:title/text())))\"/>");
                            sb.Append("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then (concat(string($FilterCode),'-MMT-', '0')) else (concat(string($FilterCode),'-MMT-',./cda:code/@code))\"/>");
                            sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth+1\"/>");
                            sb.Append("<xsl:with-param name=\"Filterless\" select=\"true()\"/>");
                            sb.Append("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
                            sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex), '.', 'Filterless', '.', string(position()))\"/>");
                            sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                            sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                            sb.Append("</xsl:call-template>");
                            sb.Append("</xsl:for-each>");

                            continue;
                        }

                        // Each filter selects sections whose upper-cased title or code equals it,
                        // exactly as in grouping but without the sibling function.
                        String filtersString = subTemp.GetAttribute("filter");
                        String[] filters = filtersString.Split('\u00CF');

                        foreach (String filter in filters)
                        {
                            if (String.IsNullOrEmpty(filter))
                            {
                                sb.Append("<xsl:for-each select=\"$Context/cda:component/cda:section\">");
                            }
                            else
                            {
                                sb.Append("<xsl:for-each select=\"$Context/cda:component/cda:section[upper-case(cda:title)='" + filter + "' or cda:code/@code='" + filter + "']\">");
                            }

                            sb.Append("<xsl:call-template name=\"output_Sections\">");
                            sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                            sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then (concat(string($FilterTitle),'-MMT-', '0')) else (concat(string($FilterTitle),'-MMT-',upper-case(./cda:title/text())))\"/>");
                            sb.Append("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then (concat(string($FilterCode),'-MMT-', '0')) else (concat(string($FilterCode),'-MMT-',./cda:code/@code))\"/>");
                            sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth+1\"/>");

                            // Only the empty-filter loop marks its sections as filterless.
                            if (String.IsNullOrEmpty(filter))
                            {
                                sb.Append("<xsl:with-param name=\"Filterless\" select=\"true()\"/>");
                            }
                            else
                            {
                                sb.Append("<xsl:with-param name=\"Filterless\" select=\"false()\"/>");
                            }

                            sb.Append("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
                            sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex),'.', '" + filter + "', '.', string(position()))\"/>");
                            sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                            sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                            sb.Append("</xsl:call-template>");

                            sb.Append("</xsl:for-each>");
                        }
                    }

                    if (!temp.HasFilterlessSubSection)
                    {
                        // The same catch-all loop as in grouping, keeping the caller's Format.
                        sb.Append("<xsl:for-each select=\"$Context/cda:component/cda:section\">");
                        sb.Append("<xsl:call-template name=\"output_Sections\">");
                        sb.Append("<xsl:with-param name=\"Context\" select=\".\"/>");
                        sb.Append("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then (concat(string($FilterTitle),'-MMT-', '0')) else (concat(string($FilterTitle),'-MMT-',upper-case(./cda:title/text())))\"/>");
                        sb.Append("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then (concat(string($FilterCode),'-MMT-', '0')) else (concat(string($FilterCode),'-MMT-',./cda:code/@code))\"/>");
                        sb.Append("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth+1\"/>");
                        sb.Append("<xsl:with-param name=\"Filterless\" select=\"true()\"/>");
                        sb.Append("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
                        sb.Append("<xsl:with-param name=\"SectionIndex\" select=\"concat(string($SectionIndex), '.', 'Filterless', '.', string(position()))\"/>");
                        sb.Append("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                        sb.Append("<xsl:with-param name=\"LastSection\" select=\"position() = last()\"/>");
                        sb.Append("</xsl:call-template>");
                        sb.Append("</xsl:for-each>");
                    }
                    break;
            }

            // Reopens raw text after the dispatch.
            sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            if (childAsParagraph)
            {
                sb.Append("]]></xsl:text>");
                // In child-as-paragraph mode, the shared paragraph closes after the subsections
                // when there was no body text, or when both body text and subsections exist.
                sb.Append("<xsl:if test=\"not($HasBodyText) or ($HasBodyText and $HasSubSections)\">");
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                sb.Append(title_end_para);
                sb.Append("]]></xsl:text>");
                sb.Append("</xsl:if>");
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");

                // This closes the $HasSubSections if opened at the start of the dispatch.
                if (!paragraphSubsectionsWithTitle)
                {
                    sb.Append("]]></xsl:text>");
                    sb.Append("</xsl:if>");
                    sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
            }
            // Inserted before the last line, the template close, so the subsections print at the
            // end of the section.
            temp.InsertLine(temp.LineCount - 1, sb.ToString());

            if (!String.IsNullOrEmpty(title_run_prop_runstart))
            {
                // The table tail cut from the after-body markup goes after the subsections,
                // closing the cell, row or table that the title opened.
                temp.InsertLine(temp.LineCount - 1, title_run_prop_runstart);
            }

            if (temp.ContainsFormattingTemplate("textAfterSection") && !temp.ParentTemplate.GetAttribute("childSectionAsParagraph").Equals("true"))
            {
                // Text after this subsection, captured by buildOutterTemplate, is appended unless
                // the parent renders children as paragraphs.
                String after = temp.GetFormattingTemplate("textAfterSection").ToString();

                if (!title_run_prop_runstart.Equals(""))
                {
                    // With a table tail, leading markup is trimmed. If the first "<w:p " tag is
                    // self-closing, everything through it goes; otherwise everything through the
                    // first paragraph close goes.
                    int xtcstart = after.IndexOf(title_end_para);
                    int wordpstart = after.IndexOf("<w:p ");
                    int tagend = -1;
                    if (wordpstart > -1)
                    {
                        // tagend is the '>' of the first paragraph tag; the character before it
                        // decides whether the tag is self-closing.
                        tagend = after.IndexOf(">", wordpstart);
                    }
                    if (tagend != -1)
                    {
                        if (after.Substring(tagend - 1, 1).Equals("/"))
                        {
                            after = after.Substring(tagend + 1);
                        }
                        else
                        {
                            after = after.Substring(xtcstart + title_end_para.Length);
                        }
                    }
                }

                temp.InsertLine(temp.LineCount - 1, after);
            }

            // Hiding applies only when the matching defaultText is empty or a single space, so a
            // section with a placeholder text is never hidden.
            bool hideBody = this.output.HideSectionsWithEmptyBodies && (body_indent.Equals("") || body_indent.Equals(" "));
            bool hideTitle = this.output.HideSectionsWithEmptyTitles && (title_indent.Equals("") || title_indent.Equals(" "));

            if (hideBody && hideTitle)
            {
                // The condition opens right after the header line, so it wraps the whole section
                // output.
                temp.InsertLine(1, "<xsl:if test=\"$HasTitle and ($HasBodyText or $HasSubSections)\">");
            }
            else if (hideBody)
            {
                temp.InsertLine(1, "<xsl:if test=\"$HasBodyText or $HasSubSections\">");
            }
            else if (hideTitle)
            {
                temp.InsertLine(1, "<xsl:if test=\"$HasTitle\">");
            }

            if (hideTitle || hideBody)
            {
                // The whole last line is replaced with a CDATA close, the if close and the
                // template close.
                temp.ReplaceLine(temp.LineCount - 1, "]]></xsl:text></xsl:if></xsl:template>");
            }

            // The same instance is returned after in-place editing.
            return temp;
        }



        private void AddSectionBodyXsl(Template section)
        {
            // filter is passed as FilterTitle and FilterCode to the List and Table calls this
            // template emits.
            String filter = section.GetConcatFilter();
            bool hasBodyFormat = section.ContainsFormattingTemplate("BodyFormat");
            // This reads itemSpacing, not the paraSpacing attribute ApplyCdaXslValues uses, and it
            // also defaults to "1".
            String itemSpacingRaw = section.GetAttribute("itemSpacing");

            
            if (itemSpacingRaw.Equals(""))
                itemSpacingRaw = "1";
            // Convert.ToInt16 throws on non-numeric or out-of-range text; 1 adds no extra spacing.
            int itemSpacing = Convert.ToInt16(itemSpacingRaw);

            // get the body run properities

            String format = "";

            // The body format's markup is the per-content run pattern; without one, the title
            // format's markup is used.
            if (hasBodyFormat)
                format = section.GetFormattingTemplate("BodyFormat").ToString();
            else
                format = section.GetFormattingTemplate("TitleFormat").ToString();

            String runstart = "";

            // Empty markup falls back to the default paragraph and a bare run start.
            if (format.Equals(""))
            {
                format = Tools.defaultParagraph(false);
                runstart = "<w:r>";
            }
            else
            {
                // Custom Outline Lists
                int rStart = format.IndexOf("<w:r ");
                if (rStart == -1)
                    rStart = format.IndexOf("<w:r>");
                // runstart spans from the run's start tag to the first "<w:t", so it covers the
                // run opening and its properties.
                int tStart = format.IndexOf("<w:t");

                // rStart is the first "<w:r " or, failing that, "<w:r>".
                runstart = format.Substring(rStart, tStart - rStart);

                // With custom numbering and both a list font and size set, those values are forced
                // into runstart's properties.
                if (this.output.CustomNumbering != Output.CustomLists.None &&
                    this.output.PlainTextListFont != null && this.output.PlainTextListSize != null)
                {
                    if (runstart.Contains("w:rPr"))
                    {
                        String intendedRFonts = "<w:rFonts w:ascii=\"" + this.output.PlainTextListFont +
                            "\" w:hAnsi=\"" + this.output.PlainTextListFont +
                            "\" w:cs=\"" + this.output.PlainTextListFont + "\" />";
                       
                        
                        // Index 0 is the run tag itself, so a match must lie past it. An existing
                        // rFonts tag is replaced through its '>'; otherwise the tag goes in before
                        // </w:rPr>.
                        int startFont = runstart.IndexOf("<w:rFonts");
                        if (startFont > 0)
                        {
                            int endFont = runstart.IndexOf('>', startFont);
                            runstart = runstart.Substring(0, startFont) + intendedRFonts + runstart.Substring(endFont + 1);
                        }
                        else
                        {
                            int end = runstart.IndexOf("</w:rPr>");
                            runstart = runstart.Insert(end, intendedRFonts);
                        }
                        
                        // "<w:sz w:val=" does not match "<w:szCs", so this touches only the plain
                        // size. Only the quoted value changes: w:val="20" with size 24 becomes
                        // w:val="24".
                        int szStart = runstart.IndexOf("<w:sz w:val=");
                        if (szStart > 0)
                        {
                            int valStart = runstart.IndexOf('"', szStart) + 1;
                            int endVal = runstart.IndexOf('"', valStart);

                            runstart = runstart.Substring(0, valStart) + this.output.PlainTextListSize + runstart.Substring(endVal);
                        }
                        else
                        {
                            int end = runstart.IndexOf("</w:rPr>");
                            runstart = runstart.Insert(end, "<w:sz w:val=\"" + this.output.PlainTextListSize + "\" />");
                        }

                        // The complex-script size gets the same value-only replacement.
                        int idStart = runstart.IndexOf("<w:szCs w:val=");
                        if (idStart > 0)
                        {
                            int valStart = runstart.IndexOf('"', idStart) + 1;
                            int endVal = runstart.IndexOf('"', valStart);

                            runstart = runstart.Substring(0, valStart) + this.output.PlainTextListSize + runstart.Substring(endVal);
                        }
                        else
                        {
                            int end = runstart.IndexOf("</w:rPr>");
                            runstart = runstart.Insert(end, "<w:szCs w:val=\"" + this.output.PlainTextListSize + "\" />");
                        }
                    }
                    else
                    {
                        // A run without properties gets a full rPr right after its start tag, so
                        // "<w:r>" becomes "<w:r><w:rPr>…</w:rPr>".
                        int end = runstart.IndexOf(">");
                        String rRPr = "<w:rPr>";
                        {
                            // the listed body run has no rPr tag, so add one
                            #region No rPr tag

                            rRPr = "<w:rPr>";
                            rRPr += "<w:rFonts w:ascii=\"" + this.output.PlainTextListFont +
                                "\" w:hAnsi=\"" + this.output.PlainTextListFont +
                                "\" w:cs=\"" + this.output.PlainTextListFont + "\" />";
                            rRPr += "<w:sz w:val=\"" + this.output.PlainTextListSize + "\" />";
                            rRPr += "<w:szCs w:val=\"" + this.output.PlainTextListSize + "\" />";
                            rRPr += "</w:rPr>";
                            runstart = runstart.Insert(end + 1, rRPr);

                            #endregion
                        }
                    }
                }
            }

            // The companion template is named output_Section_ plus the section name and "_Body".
            // It takes list and table parameters that the section template does not.
            Template template = new Template(section.Name + "_Body");
            template.AppendLine("<xsl:template name=\"output_Section_" + template.Name + "\">");
            template.AppendLine("<xsl:param name=\"Context\" />");
            template.AppendLine("<xsl:param name=\"SectionDepth\" />");
            template.AppendLine("<xsl:param name=\"Type\" />");
            template.AppendLine("<xsl:param name=\"ListDepth\" />");
            template.AppendLine("<xsl:param name=\"trNum\" />");
            template.AppendLine("<xsl:param name=\"tdNum\" />");
            template.AppendLine("<xsl:param name=\"trLast\" />");
            template.AppendLine("<xsl:param name=\"tdLast\" />");
            template.AppendLine("<xsl:param name=\"Filterless\" />");
            template.AppendLine("<xsl:param name=\"Format\" />");
            template.AppendLine("<xsl:param name=\"SectionIndex\" />");
            template.AppendLine("<xsl:param name=\"SectionPosition\" />");
            template.AppendLine("<xsl:param name=\"LastSection\" />");
            template.AppendLine("<xsl:param name=\"ListItemIndex\" />");
            template.AppendLine("<xsl:param name=\"ListItemLast\" />");

            // $Type selects the branch: 'paragraph', 'list' or 'table'.
            template.AppendLine("<xsl:choose>"); // start of the content selector

            // For a paragraph, each cda:content child emits the format markup; that markup holds
            // its own CDATA breaks around the XSL calls.
            template.AppendLine("<xsl:when test=\"$Type='paragraph'\">"); // start of paragraph
            template.AppendLine("<xsl:for-each select=\"./cda:content\" >");
            // format is the body or title markup, or the default paragraph when that is empty.
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + format + "]]></xsl:text>");
            template.AppendLine("</xsl:for-each>");
            template.AppendLine("</xsl:when>"); // end of paragraph

            // A list walks its child elements: paragraphs become list items, a nested list
            // recurses, and anything else is handled as a table.
            template.AppendLine("<xsl:when test=\"$Type='list'\">"); // start of top level list item
            template.AppendLine("<xsl:for-each select=\"./child::element()\">");
            template.AppendLine("<xsl:choose>");
            template.AppendLine("<xsl:when test=\"local-name()='paragraph'\"><xsl:text disable-output-escaping=\"yes\"><![CDATA["); // start of list of paragraphs
            if (section.ContainsFormattingTemplate("EnumerationFormat"))
            {
                // With an enumeration format, its lines are copied. A repeatTab call indented by
                // $ListDepth goes before the w:t line, and with custom numbering the first child
                // adds the index, for Numbering, and the suffix.
                Template temp = section.GetFormattingTemplate("EnumerationFormat");
                for (int i = 0; i < temp.LineCount; i++)
                {
                    // The w:t line written by ProcessEnumeration is where the tabs and the custom
                    // number go.
                    if (temp.GetLine(i).StartsWith("<w:t"))
                    {
                        template.AppendLine("]]></xsl:text>");
                        template.AppendLine("<xsl:call-template name=\"repeatTab\">");
                        template.AppendLine("<xsl:with-param name=\"amount\" select=\"$ListDepth\"/>");
                        template.AppendLine("</xsl:call-template>");
                        template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                        template.AppendLine(temp.GetLine(i));
                        // The number and suffix are written only for the first child
                        // (position()=1); Numbering also writes $ListItemIndex.
                        if (this.output.CustomNumbering != Output.CustomLists.None)
                        {
                            template.AppendLine("]]></xsl:text>");
                            template.AppendLine("<xsl:if test=\"position()=1\">");
                            if (this.output.CustomNumbering == Output.CustomLists.Numbering)
                                template.AppendLine("<xsl:value-of select=\"$ListItemIndex\"/>");
                            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                            template.AppendLine(this.output.CustomNumberingSuffix);
                            template.AppendLine("]]></xsl:text>");
                            template.AppendLine("</xsl:if>");
                            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                        }
                    }
                    else if (temp.GetLine(i).StartsWith("</w:p>"))
                    {
                        // Line-break spacing goes before the paragraph close and is left out on
                        // the last item of a top-level list.
                        if (this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                        {
                            template.AppendLine("]]></xsl:text>");
                            template.AppendLine("<xsl:if test=\"not($ListItemIndex = $ListItemLast) or $ListDepth > 0\">");
                            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                            for (int j = 1; j < itemSpacing; j++)
                                template.AppendLine("<w:r><w:br/></w:r>");
                            template.AppendLine("]]></xsl:text>");
                            template.AppendLine("</xsl:if>");
                            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                        }

                        template.AppendLine("</w:p>");

                        // Paragraph spacing adds empty paragraphs after the close, using the
                        // BodyParaProperties set by ApplyCdaXslValues.
                        if (!this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                        {
                            template.AppendLine("]]></xsl:text>");
                            template.AppendLine("<xsl:if test=\"not($ListItemIndex = $ListItemLast) or $ListDepth > 0\">");
                            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                            for (int j = 1; j < itemSpacing; j++)
                                template.AppendLine(section.BodyParaProperties + "</w:p>");
                            template.AppendLine("]]></xsl:text>");
                            template.AppendLine("</xsl:if>");
                            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                        }
                    }
                    else
                    {
                        template.AppendLine(temp.GetLine(i));
                    }
                }
            }
            else
            {
                // Without an enumeration format, the list item starts with the default paragraph
                // opening from ApplyCdaXslValues; numbering properties are written only for the
                // first child.
                template.AppendLine(section.DefaultListFormatting);
                template.AppendLine("]]></xsl:text>");
                template.AppendLine("<xsl:if test=\"position()=1\">");
                template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                template.AppendLine("<w:pPr>");
                // Word numbering uses the ListParagraph style, an ilvl from $ListDepth, and a
                // numId placeholder with item, section and continue attributes.
                if (this.output.CustomNumbering == Output.CustomLists.None)
                {
                    template.AppendLine("<w:pStyle w:val=\"ListParagraph\"/>");
                    template.AppendLine("<w:numPr>");
                    template.AppendLine("<w:ilvl w:val=\"]]></xsl:text><xsl:value-of select=\"$ListDepth\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[\"/>");
                    // The numId value is the literal placeholder text, followed by the same extra
                    // attributes ProcessEnumeration writes.
                    String line = "<w:numId w:val=\"***LIST INDEX GOES HERE***\"";
                    line += " itemIndex=\"]]></xsl:text>";
                    line += "<xsl:value-of select=\"$ListItemIndex\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    line += "\" sectionIndex=\"]]></xsl:text>";
                    line += "<xsl:value-of select=\"$SectionIndex\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
                    line += "\" continue=\"";
                    line += section.GetAttribute("continualNumbering") + "\" />";
                    template.AppendLine(line);
                    template.AppendLine("</w:numPr>");
                }
                template.AppendLine("</w:pPr>");
                // Custom numbering writes a run holding tabs, the optional index and the suffix as
                // text in place of Word numbering.
                if (this.output.CustomNumbering != Output.CustomLists.None)
                {
                    template.AppendLine(runstart);
                    template.AppendLine("]]></xsl:text>");
                    template.AppendLine("<xsl:call-template name=\"repeatTab\">");
                    template.AppendLine("<xsl:with-param name=\"amount\" select=\"$ListDepth\"/>");
                    template.AppendLine("</xsl:call-template>");
                    template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    template.AppendLine("<w:t xml:space=\"preserve\">");
                    template.AppendLine("]]></xsl:text>");
                    if (this.output.CustomNumbering == Output.CustomLists.Numbering)
                        template.AppendLine("<xsl:value-of select=\"$ListItemIndex\"/>");
                    template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    template.AppendLine(this.output.CustomNumberingSuffix);
                    template.AppendLine("</w:t></w:r>");
                }
                template.AppendLine("]]></xsl:text>");
                template.AppendLine("</xsl:if>");
                // Each content child becomes a run using runstart, printing its text unless
                // styleCode marks it hidden or bookmark.
                template.AppendLine("<xsl:for-each select=\"./cda:content\" ><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                template.AppendLine(runstart);
                template.AppendLine("<w:t xml:space=\"preserve\">]]></xsl:text>");
                // The upper-case test makes the hidden and bookmark check case-insensitive.
                template.AppendLine("<xsl:if test=\"not(contains(upper-case(./@styleCode), 'HIDDEN') or contains(upper-case(./@styleCode), 'BOOKMARK'))\" >");
                template.AppendLine("<xsl:call-template name=\"outputText\">");
                template.AppendLine("<xsl:with-param name=\"text\" select=\".\"/>");
                template.AppendLine("</xsl:call-template>");
                template.AppendLine("</xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                template.AppendLine("</w:t>");
                template.AppendLine("</w:r>]]></xsl:text>");
                template.AppendLine("</xsl:for-each><xsl:text disable-output-escaping=\"yes\"><![CDATA[");

                // The same line-break spacing rule as the enumeration path.
                if (this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                {
                    template.AppendLine("]]></xsl:text>");
                    template.AppendLine("<xsl:if test=\"not($ListItemIndex = $ListItemLast) or $ListDepth > 0\">");
                    template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    for (int j = 1; j < itemSpacing; j++)
                        template.AppendLine("<w:r><w:br/></w:r>");
                    template.AppendLine("]]></xsl:text>");
                    template.AppendLine("</xsl:if>");
                    template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }

                // The list item paragraph closes here, after any break runs.
                template.AppendLine("</w:p>");

                // The same empty-paragraph spacing rule as the enumeration path.
                if (!this.output.AdditionalParagraphAsLinebreak && itemSpacing > 1)
                {
                    template.AppendLine("]]></xsl:text>");
                    template.AppendLine("<xsl:if test=\"not($ListItemIndex = $ListItemLast) or $ListDepth > 0\">");
                    template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    for (int j = 1; j < itemSpacing; j++)
                        template.AppendLine(section.BodyParaProperties + "</w:p>");
                    template.AppendLine("]]></xsl:text>");
                    template.AppendLine("</xsl:if>");
                    template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                }
            }
            template.AppendLine("]]></xsl:text>");
            template.AppendLine("</xsl:when>"); // end of list of paragraphs
            // A nested list first emits an empty list paragraph, if it is the first child, then
            // calls the List template with the same $ListDepth.
            template.AppendLine("<xsl:when test=\"local-name()='list'\">"); // start of recursing
            template.AppendLine("<xsl:if test=\"position()=1\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            if (section.ContainsFormattingTemplate("EnumerationFormat"))
            {
                // The enumeration lines are copied up to the w:t line, then closed with a single
                // space of text.
                Template temp = section.GetFormattingTemplate("EnumerationFormat");
                for (int i = 0; i < temp.LineCount; i++)
                {
                    template.AppendLine(temp.GetLine(i));
                    if (temp.GetLine(i).StartsWith("<w:t"))
                    {
                        template.AppendLine(" ");
                        template.AppendLine("</w:t>");
                        template.AppendLine("</w:r>");
                        template.AppendLine("</w:p>");
                        break;
                    }
                }
            }
            else
            {
                // Default form: an empty numbered paragraph using the placeholder numId.
                template.AppendLine(section.DefaultListFormatting);
                template.AppendLine("<w:pPr>");
                template.AppendLine("<w:pStyle w:val=\"ListParagraph\"/>");
                template.AppendLine("<w:numPr>");
                template.AppendLine("<w:ilvl w:val=\"]]></xsl:text><xsl:value-of select=\"$ListDepth\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[\"/>");
                template.AppendLine("<w:numId w:val=\"***LIST INDEX GOES HERE***\"/>");
                template.AppendLine("</w:numPr>");
                template.AppendLine("</w:pPr>");
                template.AppendLine("<w:r>");
                template.AppendLine("<w:t> ");
                template.AppendLine("</w:t>");
                template.AppendLine("</w:r>");
                template.AppendLine("</w:p>");
            }
            template.AppendLine("]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            // List is called with Type 'list'; the filter goes in as a quoted string literal.
            template.AppendLine("<xsl:call-template name=\"List\">");
            template.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"Type\" select=\"'list'\"/>");
            template.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trNum\"/>");
            template.AppendLine("<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>");
            template.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template.AppendLine("</xsl:call-template>");
            template.AppendLine("</xsl:when>"); // end of recursing
            // A child that is neither paragraph nor list is treated as a table, after the same
            // empty list paragraph.
            template.AppendLine("<xsl:otherwise> <!-- table -->"); // start of tables
            template.AppendLine("<xsl:if test=\"position()=1\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            if (section.ContainsFormattingTemplate("EnumerationFormat"))
            {
                Template temp = section.GetFormattingTemplate("EnumerationFormat");
                for (int i = 0; i < temp.LineCount; i++)
                {
                    template.AppendLine(temp.GetLine(i));
                    if (temp.GetLine(i).StartsWith("<w:t"))
                    {
                        template.AppendLine(" ");
                        template.AppendLine("</w:t>");
                        template.AppendLine("</w:r>");
                        template.AppendLine("</w:p>");
                        break;
                    }
                }
            }
            else
            {
                // table list
                template.AppendLine("<w:p>");
                template.AppendLine("<w:pPr>");
                template.AppendLine("<w:pStyle w:val=\"ListParagraph\"/>");
                template.AppendLine("<w:numPr>");
                template.AppendLine("<w:ilvl w:val=\"]]></xsl:text><xsl:value-of select=\"$ListDepth\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[\"/>");
                template.AppendLine("<w:numId w:val=\"***LIST INDEX GOES HERE***\"/>");
                template.AppendLine("</w:numPr>");
                template.AppendLine("</w:pPr>");
                template.AppendLine("<w:r>");
                template.AppendLine("<w:t> ");
                template.AppendLine("</w:t>");
                template.AppendLine("</w:r>");
                template.AppendLine("</w:p>");
            }
            template.AppendLine("]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            template.AppendLine("<xsl:call-template name=\"Table\">");
            template.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"Type\" select=\"'table'\"/>");
            template.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trNum\"/>");
            template.AppendLine("<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>");
            template.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template.AppendLine("</xsl:call-template>");
            template.AppendLine("</xsl:otherwise>");
            template.AppendLine("</xsl:choose>");
            template.AppendLine("</xsl:for-each>");
            template.AppendLine("</xsl:when>"); // end of list
            // The table branch emits one cell per call: row start when tdNum is 1, and table start
            // on the first cell of the first row.
            template.AppendLine("<xsl:when test=\"$Type='table'\">"); // start of tr
            template.AppendLine("<xsl:if test=\"$trNum=1 and $tdNum=1\">");
            // TableProperties comes from ProcessTable: the w:tbl opening and its properties,
            // without rows.
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + section.TableProperties + "]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            // A new row opens when this is the first cell of the row.
            template.AppendLine("<xsl:if test=\"$tdNum=1\">"); // start of tr if
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[<w:tr>]]></xsl:text>");
            template.AppendLine("</xsl:if>"); // end of tr if
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[<w:tc>]]></xsl:text>");

            // A cell with no child elements still gets an empty paragraph.
            template.AppendLine("<xsl:if test=\"count(./child::element()) = 0\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + section.BodyParaProperties + "</w:p>]]></xsl:text>");
            template.AppendLine("</xsl:if>");

            template.AppendLine("<xsl:for-each select=\"./child::element()\">");
            template.AppendLine("<xsl:choose>");
            template.AppendLine("<xsl:when test=\"local-name()='content'\">"); // start of tc as paragraph
            // tc as paragraph
            template.AppendLine("<xsl:if test=\"position()=1 or not(preceding-sibling::element()/local-name() = 'content')\">");
            // A cell's content elements share a paragraph. One opens when the element is first, or
            // when no earlier sibling is content.
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + section.BodyParaProperties + "]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + format + "]]></xsl:text>");
            // It closes when the element is last, or when no later sibling is content.
            template.AppendLine("<xsl:if test=\"position()=last() or not(following-sibling::element()/local-name() = 'content')\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</w:p>]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            template.AppendLine("</xsl:when>"); // end of tc as paragraph
            
            // A paragraph child becomes its own paragraph, with each content rendered through the
            // format markup.
            template.AppendLine("<xsl:when test=\"local-name()='paragraph'\">"); // start of tc as mixed content
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + section.BodyParaProperties + "]]></xsl:text>");
            template.AppendLine("<xsl:for-each select=\"cda:content\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + format + "]]></xsl:text>");
            template.AppendLine("</xsl:for-each>"); 
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</w:p>]]></xsl:text>");
            template.AppendLine("</xsl:when>"); // end of tc as mixed content
            // A list or table inside a cell recurses with the same parameters as the list branch.
            template.AppendLine("<xsl:when test=\"local-name()='list'\">");// start of tc as list
            template.AppendLine("<xsl:call-template name=\"List\">");
            template.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"Type\" select=\"'list'\"/>");
            template.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trNum\"/>");
            template.AppendLine("<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>");
            template.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template.AppendLine("</xsl:call-template>");
            template.AppendLine("</xsl:when>"); // end of tc as list 
            template.AppendLine("<xsl:otherwise> <!-- table -->"); // start of tc as table
            template.AppendLine("<xsl:call-template name=\"Table\">");
            template.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"'" + filter + "'\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"Type\" select=\"'table'\"/>");
            template.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>");
            template.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trNum\"/>");
            template.AppendLine("<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>");
            template.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template.AppendLine("</xsl:call-template>");
            template.AppendLine("</xsl:otherwise>"); // end of tc as table
            template.AppendLine("</xsl:choose>");
            template.AppendLine("</xsl:for-each>");
            // The cell always closes. The row closes when $tdLast, and the table when both $trLast
            // and $tdLast.
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</w:tc>]]></xsl:text>");
            template.AppendLine("<xsl:if test=\"$tdLast\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</w:tr>]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            // The table close needs both flags, so only the last cell of the last row ends the
            // table.
            template.AppendLine("<xsl:if test=\"$trLast and $tdLast\">");
            template.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</w:tbl>]]></xsl:text>");
            template.AppendLine("</xsl:if>");
            template.AppendLine("</xsl:when>"); // end of tr
            template.AppendLine("</xsl:choose>");// end of the content selector
            template.AppendLine("</xsl:template>");

            // Registered before the section template itself, because PostProcess calls this first.
            this.output.AddTemplate(template);
        }



        /// <summary>
        /// Inserts the conditional tags for the paragraphs that
        /// have to be readded between the section format
        /// </summary>
        private string InsertParagraphConds(String text, int SectionDepth)
        {
            // insert new lines
            String Closer2 = "]]></xsl:text><xsl:if test=\"$SectionDepth=" + SectionDepth + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
            // Closer2 closes CDATA and opens the "$SectionDepth=N" if; Opener2 closes that if and
            // reopens CDATA. They are used as named, whatever the names suggest.
            String Opener2 = "]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[";
            // len is the combined length of the two inserted strings; it is used to step past
            // them.
            int len = Closer2.Length + Opener2.Length;


            // Every </w:p> is wrapped first, so paragraph closes depend on the runtime depth.
            String returnText = text.Replace("</w:p>", Closer2 + "</w:p>" + Opener2);

            // Each paragraph start is then wrapped from its tag to its first run. Example:
            // "<w:p><w:r>x</w:r>C</w:p>O" becomes "C<w:p>O<w:r>x</w:r>C</w:p>O", where C is
            // Closer2 and O is Opener2.
            int start = 0;
            while (true)
            {
                // find the next w:p tag
                int wpIndex = returnText.IndexOf("<w:p", start);
                if (wpIndex > -1)
                {
                    // find the r
                    int wrIndex = returnText.IndexOf("<w:r ", wpIndex);
                    // The "<w:r " form is tried first, then "<w:r>".
                    if (wrIndex < 0)
                        wrIndex = returnText.IndexOf("<w:r>", wpIndex);
                    // Opener2 is inserted at the later index first, so wpIndex stays valid for the
                    // Closer2 insert before it.
                    if (wrIndex > 0)
                    {
                        returnText = returnText.Insert(wrIndex, Opener2);
                        returnText = returnText.Insert(wpIndex, Closer2);
                    }
                    else
                    {
                        // With no run after the last paragraph start, the condition stays open to
                        // the end of the text, and Opener2 is appended there.
                        returnText += Opener2;
                        returnText = returnText.Insert(wpIndex, Closer2);
                        break;
                    }

                    // Both inserts came before the run tag, shifting it by len, so the search
                    // resumes at that run tag.
                    start = wrIndex + len;
                }
                else
                {
                    break;
                }
            }

            // Returns the rewritten text; the input string is not modified.
            return returnText;
        }

    }
}

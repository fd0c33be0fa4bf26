/*
 * Turns a WordprocessingML package string into XSL stylesheet text, then encrypts that text and
 * returns the bytes. Generate reads the XML node by node. It copies ordinary markup into an Output
 * buffer and hands recognised tags to EvaluateTag, which runs an element processor and writes a
 * hook that closes the surrounding CDATA text block, calls XSL and reopens it. Along the way it
 * adds a default list definition and custom document properties, creating the numbering or
 * custom-properties part if the package lacks it. After reading, the templates chosen by
 * Output.Ordering are appended, and the text is cleaned up and 3DES-encrypted.
 */
using System;
using System.Collections.Generic;
using CdsLib;
using SyteLio;
using Publish.Processing;
using System.Xml;
using System.Reflection;

namespace Publish
{

    /// <summary>
    /// Holds one piece of state, foundFirstSection_, which EvaluateTag reads and sets across every
    /// tag of a Generate run.
    /// </summary>
    class Generator
    {
        /// <summary>
        /// Set by the first "cda"-ordered Section that has a template, so only that Section writes
        /// the CdaSectionOrdering call. Generate never resets it, so the value carries over to
        /// later calls on the same instance.
        /// </summary>
        private bool foundFirstSection_ = false;

        /// <summary>
        /// Returns the 3DES-encrypted UTF-8 bytes of the finished stylesheet. uiVersion is passed
        /// to the XSL header and also written out as a document property.
        /// </summary>
        public Byte[] Generate(string wordML, string uiVersion)
        {
            // Each flag makes sure its block is injected at most once, whichever of the two
            // insertion points reaches it first.
            bool hasDefaultList = false;
            bool hasDocProps = false;

            // Preprocessing runs on the raw string before it is parsed, so every later step sees
            // the rewritten markup.
            wordML = PreProcessWml.PreProcess(wordML);
            XmlReader xmlReader = Tools.ConvertToXmlReader(wordML);

            // Navigate to the start of the wordprocessingML-document
            while (xmlReader.Read())
            {
                // Matches the local name only, so any element called package stops the skip. Nodes
                // before it are dropped. If none is found, the reader ends at EOF and the main
                // loop reads nothing.
                if (xmlReader.LocalName.Equals("package"))    // Start of the wordprocessingML-Document
                {
                    break;
                }
            }

            // Analyze the presence of Output tags and builds XSL for the Transformation
            Output output = new Output();
            // The header has to be written before the package start element, which the next line
            // copies from the node the reader stopped on.
            Xsl.DynamicTemplates.GenerateXslHeader(output, uiVersion);
            output.AddLine(Tools.GenerateXmlLine(xmlReader));

            // Starts at 1 and rises with each closing abstractNum, so it stays one above the
            // number seen. For example, two abstractNum elements leave it at 3, and the default
            // list then gets index 3.
            int abstractNumCount = 1;

            while (xmlReader.Read())
            {
                // Recognised tags are turned into XSL by EvaluateTag. Every other node is copied
                // as text.
                if (Tools.IsPresentsTag(xmlReader))
                {
                    EvaluateTag(xmlReader, output);
                }
                else
                {
                    // The checks below compare exact strings, so they depend on the text this call
                    // produces for each node.
                    string xmlString = Tools.GenerateXmlLine(xmlReader);

                    if (xmlString.Equals("</w:abstractNum>"))
                    {
                        abstractNumCount += 1;
                    }

                    //if we've reached the end of the doc and the default list hasn't been added yet then add it
                    if (xmlString.Equals("</pkg:package>"))
                    {
                        // A whole numbering part is created only if no abstractNum was seen at
                        // all. Otherwise the default list goes into the existing numbering part at
                        // its first num element.
                        if ((hasDefaultList == false) && (abstractNumCount == 1))
                        {
                            output.AddLine("<pkg:part pkg:name=\"/word/numbering.xml\" pkg:contentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml\">");
                            output.AddLine("<pkg:xmlData>");
                            output.AddLine("<w:numbering xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">");

                            // In this branch abstractNumCount is still 1, so the default list
                            // takes index 1. DefaultListIndex records that index on the Output.
                            output.AddLines(Xsl.DynamicTemplates.GetDefaultListCode(abstractNumCount));
                            output.DefaultListIndex = abstractNumCount;

                            output.AddLine("</w:numbering>");
                            output.AddLine("</pkg:xmlData>");
                            output.AddLine("</pkg:part>");

                            hasDefaultList = true;
                        }

                        // Reached only if no existing Properties element was met earlier. In this
                        // new part the property ids start at 2.
                        if (hasDocProps == false)
                        {
                            output.AddLine("<pkg:part pkg:name=\"/docProps/custom.xml\" pkg:contentType=\"application/vnd.openxmlformats-officedocument.custom-properties+xml\" pkg:padding=\"256\">");
                            output.AddLine("<pkg:xmlData>");
                            output.AddLine("<Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/custom-properties\" xmlns:vt=\"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes\">");

                            addDocProperties(output, 2, uiVersion);

                            output.AddLine("</Properties>");
                            output.AddLine("</pkg:xmlData>");
                            output.AddLine("</pkg:part>");
                            hasDocProps = true;
                        }

                        // The closing package tag is written after the injected parts so that they
                        // end up inside the package.
                        output.AddLine(xmlString);
                    }
                    else if ((hasDefaultList == false) && (abstractNumCount > 1) && (xmlString.StartsWith("<w:num ")))
                    {
                        // WordprocessingML puts num elements after the abstractNum definitions, so
                        // inserting the default list just before the first num keeps it among the
                        // definitions. It takes the index one above the existing ones.
                        output.AddLines(Xsl.DynamicTemplates.GetDefaultListCode(abstractNumCount));
                        output.DefaultListIndex = abstractNumCount;
                        hasDefaultList = true;
                        output.AddLine(xmlString);
                    }
                    else if ((hasDocProps == false) && xmlString.StartsWith("<Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/custom-properties"))
                    {
                        // The opening Properties tag is written first so the generated properties
                        // land inside it. Their ids start at 3000 here, not at 2 as in a new part.
                        output.AddLine(xmlString);
                        addDocProperties(output, 3000, uiVersion);
                        hasDocProps = true;
                    }
                    else
                    {
                        output.AddLine(xmlString);
                    }
                }
            }

            // All markup has been copied by now. What follows only appends templates to the
            // Output.
            xmlReader.Close();

            // An Ordering value other than the three cases adds no templates.
            switch (output.Ordering)
            {
                case "cda":
                    output.AddTemplate(Xsl.StaticTemplates.CdaToDateTime());
                    output.AddTemplate(Xsl.StaticTemplates.OutputText());
                    // The paragraph, list, table and section templates are added only when at
                    // least one Section tag was processed.
                    if (output.SectionCount > 0)
                    {
                        output.AddTemplate(Xsl.StaticTemplates.Paragraph());
                        output.AddTemplate(Xsl.StaticTemplates.List());
                        output.AddTemplate(Xsl.StaticTemplates.Table());
                        output.AddTemplate(Xsl.StaticTemplates.TestForSectionMatch());
                        output.AddTemplate(Xsl.StaticTemplates.CdaSectionOrdering(output.HideSectionsWithEmptyBodies, output.HideSectionsWithEmptyTitles));
                        output.AddTemplate(Xsl.StaticTemplates.GetTitle());
                        output.AddTemplate(Xsl.StaticTemplates.RepeatTab());

                        //Template for section ordering (either for document order or 'lumpy' order)
                        output.AddTemplate(Xsl.DynamicTemplates.SectionChooser(output, false));
                        // Two section chooser templates are added, one built with false and one
                        // with true.
                        output.AddTemplate(Xsl.DynamicTemplates.SectionChooser(output, true));
                    }
                    // The plain-text table templates and RepeatChar are added whether or not
                    // sections exist.
                    if (output.PlainTextTables)
                    {
                        output.AddTemplate(Xsl.PlainTextTables.GetStaticTemplates());
                        output.AddTemplate(Xsl.StaticTemplates.RepeatChar());
                    }
                    break;
                // Adds the same templates as "cda".
                case "template":
                    // Create the Templates
                    output.AddTemplate(Xsl.StaticTemplates.CdaToDateTime());
                    output.AddTemplate(Xsl.StaticTemplates.OutputText());
                    if (output.SectionCount > 0)
                    {
                        output.AddTemplate(Xsl.StaticTemplates.Paragraph());
                        output.AddTemplate(Xsl.StaticTemplates.List());
                        output.AddTemplate(Xsl.StaticTemplates.Table());
                        output.AddTemplate(Xsl.StaticTemplates.TestForSectionMatch());
                        output.AddTemplate(Xsl.StaticTemplates.CdaSectionOrdering(output.HideSectionsWithEmptyBodies, output.HideSectionsWithEmptyTitles));
                        output.AddTemplate(Xsl.StaticTemplates.GetTitle());
                        output.AddTemplate(Xsl.StaticTemplates.RepeatTab());

                        //Template for section ordering (either for document order or 'lumpy' order)
                        output.AddTemplate(Xsl.DynamicTemplates.SectionChooser(output, false));
                        output.AddTemplate(Xsl.DynamicTemplates.SectionChooser(output, true));
                    }
                    if (output.PlainTextTables)
                    {
                        output.AddTemplate(Xsl.PlainTextTables.GetStaticTemplates());
                        output.AddTemplate(Xsl.StaticTemplates.RepeatChar());
                    }
                    break;
                // Grouping uses GetSiblings and the filtered, group-output and grouping chooser
                // templates, in place of TestForSectionMatch and CdaSectionOrdering.
                case "grouping":
                    // Create the Templates
                    output.AddTemplate(Xsl.StaticTemplates.CdaToDateTime());
                    output.AddTemplate(Xsl.StaticTemplates.OutputText());
                    if (output.SectionCount > 0)
                    {
                        output.AddTemplate(Xsl.StaticTemplates.Paragraph());
                        output.AddTemplate(Xsl.StaticTemplates.List());
                        output.AddTemplate(Xsl.StaticTemplates.Table());
                        output.AddTemplate(Xsl.StaticTemplates.GetSiblings());
                        output.AddTemplate(Xsl.StaticTemplates.GetTitle());
                        output.AddTemplate(Xsl.StaticTemplates.RepeatTab());

                        //Template for document ordering
                        output.AddTemplate(Xsl.DynamicTemplates.TestForFiltered(output));
                        // OutputGroups can return several templates, so they are added as a
                        // collection.
                        output.AddTemplates(Xsl.DynamicTemplates.OutputGroups(output));
                        output.AddTemplate(Xsl.DynamicTemplates.SectionChooserGrouping(output, false));
                        output.AddTemplate(Xsl.DynamicTemplates.SectionChooserGrouping(output, true));
                    }
                    if (output.PlainTextTables)
                    {
                        output.AddTemplate(Xsl.PlainTextTables.GetStaticTemplates());
                        output.AddTemplate(Xsl.StaticTemplates.RepeatChar());
                    }
                    break;
            }

            // GetOutput combines the written lines and the templates into one string.
            wordML = output.GetOutput();
            // Strips a CDATA text block that ends up empty when one hook directly follows another.
            // Only this exact one-line form is matched.
            wordML = wordML.Replace("<xsl:text disable-output-escaping=\"yes\"><![CDATA[]]></xsl:text>", "");
            // The line endings are changed before encoding, so the encrypted bytes hold CRLF line
            // breaks.
            wordML = wordML.Replace("\n", "\r\n");
            // The text is encoded as UTF-8, then encrypted with a key that generateKey derives
            // from a constant string.
            byte[] b = SyteLio.CryptoTools.encrypt3des(System.Text.Encoding.UTF8.GetBytes(wordML), SyteLio.CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER"));
            return b;
        }

        /// <summary>
        /// Writes custom properties with consecutive pid values starting at pid: first one per
        /// DocumentProperties entry, then uiVersion, compileEngineVersion and renderEngineVersion.
        /// For example, with pid 2 and two entries, the entries get 2 and 3 and the fixed
        /// properties get 4, 5 and 6.
        /// </summary>
        private void addDocProperties(Output output, int pid, string uiVersion)
        {
            foreach (var key in output.DocumentProperties.Keys)
            {
                output.AddLine("<property fmtid=\"{D5CDD505-2E9C-101B-9397-08002B2CF9AE}\" pid=\"" + Convert.ToString(pid) + "\" name=\"" + key + "\">");
                // Each value closes the CDATA text so that xsl:value-of is evaluated when the
                // stylesheet runs, then reopens it for the closing tags.
                output.AddLine("<vt:lpwstr>]]></xsl:text>");
                // The stored value goes into select as an XPath expression, so the property takes
                // whatever that expression yields against the source document.
                output.AddLine("<xsl:value-of select=\"" + output.DocumentProperties[key] + "\"/>");
                output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</vt:lpwstr>");
                output.AddLine("</property>");

                pid += 1;
            }

            output.AddLine("<property fmtid=\"{D5CDD505-2E9C-101B-9397-08002B2CF9AE}\" pid=\"" + Convert.ToString(pid) + "\" name=\"uiVersion\">");
            output.AddLine("<vt:lpwstr>]]></xsl:text>");
            // The single quotes make uiVersion a string literal, not an XPath expression.
            output.AddLine("<xsl:value-of select=\"'" + uiVersion + "'\"/>");
            output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</vt:lpwstr>");
            output.AddLine("</property>");

            pid += 1;

            output.AddLine("<property fmtid=\"{D5CDD505-2E9C-101B-9397-08002B2CF9AE}\" pid=\"" + Convert.ToString(pid) + "\" name=\"compileEngineVersion\">");
            output.AddLine("<vt:lpwstr>]]></xsl:text>");
            output.AddLine("<xsl:value-of select=\"'" + Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + "'\"/>");
            output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</vt:lpwstr>");
            output.AddLine("</property>");

            pid += 1;

            output.AddLine("<property fmtid=\"{D5CDD505-2E9C-101B-9397-08002B2CF9AE}\" pid=\"" + Convert.ToString(pid) + "\" name=\"renderEngineVersion\">");
            output.AddLine("<vt:lpwstr>]]></xsl:text>");
            // The quoted text is written as the property value as it stands.
            output.AddLine("<xsl:value-of select=\"'***RENDERENGINEVERSION***'\"/>");
            output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</vt:lpwstr>");
            output.AddLine("</property>");
        }

        /// <summary>
        /// Chooses an element processor by local name, giving each a fresh unique number.
        /// Conditional and ConditionBlock return early. For other tags, the code after the switch
        /// writes a call-template hook: Section gets ordering-specific handling, RelatedEntity
        /// calls a "_Loop" template, AMP gets no hook, and the rest call tagName_unique.
        /// </summary>
        private void EvaluateTag(XmlReader xmlReader, Output output)
        {
            string tagName = xmlReader.LocalName;

            SectionElement section = null;
            SimpleElement simple = null;
            NameElement name = null;
            ConditionBlockElement condBlock = null;

            // Tags are handled one by one
            string unique = Tools.GetUniqueNum();

            switch (tagName)
            {
                case "AMP":
                    AMPElement amp = new AMPElement(xmlReader, output, unique, "AMP");
                    xmlReader = amp.Process();
                    break;
                case "Section":
                    section = new SectionElement(xmlReader, output, unique, "Section");
                    xmlReader = section.Process();
                    break;
                case "Date":
                    simple = new SimpleElement(xmlReader, output, unique, "Date");
                    xmlReader = simple.Process();
                    break;
                case "DocTitle":
                    simple = new SimpleElement(xmlReader, output, unique, "DocTitle");
                    xmlReader = simple.Process();
                    break;
                case "Author":
                    name = new NameElement(xmlReader, output, unique, "Author");
                    xmlReader = name.Process();
                    break;
                case "Patient":
                    name = new NameElement(xmlReader, output, unique, "Patient");
                    xmlReader = name.Process();
                    break;
                case "MRN":
                    simple = new SimpleElement(xmlReader, output, unique, "MRN");
                    xmlReader = simple.Process();
                    break;
                case "DOB":
                    simple = new SimpleElement(xmlReader, output, unique, "DOB");
                    xmlReader = simple.Process();
                    break;
                case "MT":
                    simple = new SimpleElement(xmlReader, output, unique, "MT");
                    xmlReader = simple.Process();
                    break;
                case "CustomProperty":
                    simple = new SimpleElement(xmlReader, output, unique, "CustomProperty");
                    xmlReader = simple.Process();
                    break;
                case "XPath":
                    simple = new SimpleElement(xmlReader, output, unique, "XPath");
                    xmlReader = simple.Process();
                    break;
                case "RelatedEntity":
                    name = new NameElement(xmlReader, output, unique, "RelatedEntity");
                    xmlReader = name.Process();
                    break;
                case "Conditional":
                    // A "Start" node opens an xsl:if that tests the path attribute. Any other
                    // NodeType closes the most recent if, so Start and end markers must pair up
                    // and nest properly.
                    string nodeType = xmlReader.GetAttribute("NodeType").Trim();
                    if (nodeType.Equals("Start"))
                    {
                        string path = xmlReader.GetAttribute("path").Trim();
                        output.AddLine("]]></xsl:text><xsl:if test=\"" + path + "\"><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                    else
                    {
                        output.AddLine("]]></xsl:text></xsl:if><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                    // Returns here so that the hook-writing code after the switch is skipped.
                    return;
                case "ConditionBlock":
                    condBlock = new ConditionBlockElement(xmlReader, output, unique, "ConditionBlock");
                    xmlReader = condBlock.Process();
                    // Returns without writing a hook, just like Conditional.
                    return;
            }

            if (tagName.Equals("Section"))
            {
                // A Section without a template writes nothing here.
                if (section.HasTemplate)
                {
                    if (output.Ordering.Equals("grouping"))
                    {
                        // Under grouping, each Section calls the output group template named after
                        // its own template.
                        output.AddLine("]]></xsl:text><xsl:call-template name=\"Output_Group_" + section.template.Name + "\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                    }
                    else
                    {
                        if (output.Ordering.Equals("cda"))
                        {
                            // Under "cda", only the first Section with a template writes the
                            // CdaSectionOrdering call. Later ones write nothing.
                            if (!this.foundFirstSection_)
                            {
                                this.foundFirstSection_ = true;

                                Template sectionFinder = new Template("output_Sections");
                                output.AddLine("]]></xsl:text><xsl:call-template name=\"CdaSectionOrdering\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                            }
                        }
                        else
                        {
                            // Under other orderings, a filter that starts with "Filterless" also
                            // calls CdaSectionOrdering instead of listing named sections.
                            if (section.TemplateFilter.StartsWith("Filterless"))
                            {
                                output.AddLine("]]></xsl:text><xsl:call-template name=\"CdaSectionOrdering\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                            }
                            else
                            {
                                // Each piece of the split filter is a section name, matched below
                                // against either the upper-cased title or the code. A title match
                                // therefore needs an upper-case name.
                                string[] sectionNames = section.TemplateFilter.Split(Convert.ToChar(0xcf));
                                string templateString = "";

                                for (int x = 0; x < sectionNames.Length; x++)
                                {
                                    string sectionName = sectionNames[x];

                                    templateString += "count($a" + unique + "_" + Convert.ToString(x) + ")";
                                    if ((x > 0) && (x < sectionNames.Length - 1))
                                    {
                                        templateString += " + ";
                                    }

                                    string NestedStructure1 = "";
                                    string NestedStructure2 = "";
                                    // Adds a predicate that requires some content text, leaving
                                    // out content whose styleCode contains HIDDEN or BOOKMARK and
                                    // nested components with the section code given.
                                    if (output.HideSectionsWithEmptyBodies)
                                    {
                                        NestedStructure1 = " and (string-length(string-join(cda:text//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0 or string-length(string-join(cda:component[not(cda:section/cda:code/@code='9001')]//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0)";
                                    }
                                    if (output.HideSectionsWithEmptyTitles)
                                    {
                                        // The comparison is escaped because it ends up inside an
                                        // XSL attribute value.
                                        NestedStructure2 = " and (string-length(normalize-space(cda:title)) &gt; 0)";
                                    }

                                    // Closes the CDATA text so the XSL elements below are real XSL
                                    // and not literal text.
                                    output.AddLine("]]></xsl:text>");
                                    // The variable holds the top-level body sections whose
                                    // upper-cased title or whose code equals the name, with any
                                    // hide predicates added. Each name x gets its own variable,
                                    // a<unique>_x.
                                    output.AddLine("<xsl:variable name=\"a" + unique + "_" + Convert.ToString(x) + "\" select=\"/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/cda:section[upper-case(cda:title)='" + sectionName + "' or cda:code/@code='" + sectionName + "'" + NestedStructure1 + NestedStructure2 + "]\"/>");
                                    // Calls output_Sections once for each matched section, in
                                    // document order.
                                    output.AddLine("<xsl:for-each select=\"$a" + unique + "_" + Convert.ToString(x) + "\">");
                                    output.AddLine("<xsl:call-template name=\"output_Sections\">");
                                    output.AddLine("<xsl:with-param name=\"Context\" select=\".\"/>");
                                    // An empty title or code is passed as '0', and a non-empty one
                                    // is upper-cased.
                                    output.AddLine("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then ('0') else (upper-case(./cda:title/text()))\"/>");
                                    output.AddLine("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then ('0') else (upper-case(./cda:code/@code))\"/>");
                                    output.AddLine("<xsl:with-param name=\"SectionDepth\" select=\"0\"/>");
                                    output.AddLine("<xsl:with-param name=\"Filterless\" select=\"false()\"/>");
                                    output.AddLine("<xsl:with-param name=\"Format\" select=\"''\"/>");
                                    // position() gives the section's place among the matches for
                                    // this name. For a name MEDS, the second match gets "MEDS.2".
                                    output.AddLine("<xsl:with-param name=\"SectionIndex\" select=\"concat('" + sectionName + "', '.', string(position()))\"/>");
                                    output.AddLine("</xsl:call-template>");
                                    output.AddLine("</xsl:for-each>");
                                    if (section.template.ContainsAttribute("inTable") && !section.template.ToString().Contains("<w:tc"))
                                    {
                                        // InTable templates can't work unless they're in a parent table, so we have to add one here.
                                        output.AddLine("<xsl:variable name=\"a" + unique + "_all\" select=\"/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/cda:section[upper-case(cda:title)='" + sectionName + "' or cda:code/@code='" + sectionName + "'" + NestedStructure1 + NestedStructure2 + "]\"/>");
                                        // When the name matched no section, a paragraph with one
                                        // preserved space is written in place of the section
                                        // output.
                                        output.AddLine("<xsl:if test=\"count($a" + unique + "_all) = 0\">");
                                        output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                        output.AddLine("<w:p><w:r><w:t xml:space=\"preserve\"> </w:t></w:r></w:p>");
                                        output.AddLine("]]></xsl:text>");
                                        output.AddLine("</xsl:if>");
                                    }
                                    // Reopens the CDATA text for the next name or for the markup
                                    // that follows.
                                    output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                }
                            }
                        }
                    }
                }
            }
            else if (tagName.Equals("RelatedEntity"))
            {
                // RelatedEntity calls its "_Loop" template, not the plain tagName_unique one.
                output.AddLine("]]></xsl:text><xsl:call-template name=\"" + tagName + "_" + unique + "_Loop\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            }
            else if (!tagName.Equals("AMP"))
            {
                // Every other tag except AMP calls the template named by tag and unique number,
                // for example "Date_" followed by the number.
                output.AddLine("]]></xsl:text><xsl:call-template name=\"" + tagName + "_" + unique + "\"/><xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            }
        }
    }
}

/*
 * Generates the text of an XSLT 2.0 stylesheet, plus WordprocessingML list markup, for turning an
 * HL7 CDA document into Word XML. The cda prefix is bound to urn:hl7-org:v3. GenerateXslHeader
 * writes the stylesheet opening straight into an Output. SectionChooser, SectionChooserGrouping,
 * OutputGroups and TestForFiltered each return Template objects holding generated named templates
 * or an xsl:function. All of them are driven by the filter strings from Output.GetSectionFilters
 * and by the templates Output.GetTemplate returns for those strings. In a filter string, "-MMT-"
 * separates section depth levels and 'Ï' separates alternative names at one level, which the two
 * Build helpers expand into XPath or-expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Publish.Xsl
{
    /// <summary>
    /// Has no fields: every method works only from its arguments, appending text to Template or
    /// Output objects. GenerateXslHeader's text has to precede anything meant to sit inside the
    /// root template it opens.
    /// </summary>
    internal static class DynamicTemplates
    {
        /// <summary>
        /// Builds the named template output_Sections, or output_Sections_Bodies when bodies is
        /// true, which picks the output_Section_ template to call for the current section from
        /// $FilterTitle, $FilterCode and $SectionDepth. Filtered top-level sections are tested
        /// first, one xsl:when each, descending through up to two levels of subsection templates.
        /// Anything that matches none of them falls into an otherwise built from the Filterless,
        /// FilterlessSub and FilterlessSubSub templates. Because xsl:choose runs the first true
        /// when, the order of GetSectionFilters decides which of two overlapping filters wins.
        /// </summary>
        internal static Template SectionChooser(Output output, bool bodies)
        {
            Template template;
            // Built once and pasted into every generated call-template, so each called section
            // template receives the chooser's own parameter values unchanged.
            string paramString;

            // The bodies variant declares extra list and table position parameters (Type,
            // ListDepth, trNum, tdNum, trLast, tdLast, ListItemIndex, ListItemLast), but its
            // paramString does not pass FilterTitle or FilterCode onward. The plain variant passes
            // those two and none of the list or table ones.
            if (bodies)
            {
                template = new Template("output_Sections_Bodies");
                template.AppendLine("<xsl:template name=\"output_Sections_Bodies\">");
                template.AppendLine("<xsl:param name=\"Context\" />");
                template.AppendLine("<xsl:param name=\"FilterTitle\" />");
                template.AppendLine("<xsl:param name=\"FilterCode\" />");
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

                // Under XSLT 2.0, every output_Section_..._Body template this chooser calls has to
                // declare each parameter passed here. Adding or removing a with-param therefore
                // means changing those templates as well.
                paramString = "<xsl:with-param name=\"Context\" select=\"$Context\"/>";
                paramString += "<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>";
                paramString += "<xsl:with-param name=\"Type\" select=\"$Type\"/>";
                paramString += "<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>";
                paramString += "<xsl:with-param name=\"trNum\" select=\"$trNum\"/>";
                paramString += "<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>";
                paramString += "<xsl:with-param name=\"trLast\" select=\"$trLast\"/>";
                paramString += "<xsl:with-param name=\"tdLast\" select=\"$tdLast\"/>";
                paramString += "<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>";
                paramString += "<xsl:with-param name=\"Format\" select=\"$Format\"/>";
                paramString += "<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>";
                paramString += "<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>";
                paramString += "<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>";
                paramString += "<xsl:with-param name=\"ListItemIndex\" select=\"$ListItemIndex\"/>";
                paramString += "<xsl:with-param name=\"ListItemLast\" select=\"$ListItemLast\"/>";
            }
            else
            {
                template = new Template("output_Sections");
                template.AppendLine("<xsl:template name=\"output_Sections\">");
                template.AppendLine("<xsl:param name=\"Context\" />");
                template.AppendLine("<xsl:param name=\"FilterTitle\" />");
                template.AppendLine("<xsl:param name=\"FilterCode\" />");
                template.AppendLine("<xsl:param name=\"SectionDepth\" />");
                template.AppendLine("<xsl:param name=\"Filterless\" />");
                template.AppendLine("<xsl:param name=\"Format\" />");
                template.AppendLine("<xsl:param name=\"SectionIndex\" />");
                template.AppendLine("<xsl:param name=\"SectionPosition\" />");
                template.AppendLine("<xsl:param name=\"LastSection\" />");

                paramString = "<xsl:with-param name=\"Context\" select=\"$Context\"/>";
                paramString += "<xsl:with-param name=\"FilterTitle\" select=\"$FilterTitle\"/>";
                paramString += "<xsl:with-param name=\"FilterCode\" select=\"$FilterCode\"/>";
                paramString += "<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>";
                paramString += "<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>";
                paramString += "<xsl:with-param name=\"Format\" select=\"$Format\"/>";
                paramString += "<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>";
                paramString += "<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>";
                paramString += "<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>";
            }

            // Guards the whole body. Nothing is output when $FilterCode is '9001' or holds '9001'
            // as one of its -MMT- separated parts (alone, last, first or in the middle). Nothing
            // is output either when $Filterless is false or empty and both $FilterCode and
            // $FilterTitle are '0'. Example: $FilterCode 'A-MMT-9001' matches the ends-with test,
            // so the section is skipped.
            template.AppendLine("<xsl:if test=\"not($FilterCode='9001' or ends-with($FilterCode, '-MMT-9001') or starts-with($FilterCode, '9001-MMT-') or contains($FilterCode, '-MMT-9001-MMT-')) and not(not($Filterless) and $FilterCode='0' and $FilterTitle='0')\">");
            // Opens the choose whose whens are the filtered sections. Its otherwise opens after
            // the loop, and both close just before the final xsl:if, so these three
            // HasFilteredSections checks must stay in step for the markup to balance.
            if (output.HasFilteredSections)
            {
                template.AppendLine("<xsl:choose>");
            }

            Template sectionTemplate, subsectionTemplate, subsubsectionTemplate;
            int subIndex;
            // Each of these holds the last child template with an empty filter attribute, which
            // becomes the fallback layout for nested content that matches no child filter.
            Template dummySubsectionTemplate;
            Template dummySubsubsectionTemplate;
            int dummyIndex;

            // Each filter string doubles as the key Output.GetTemplate uses to find its section
            // template.
            foreach (string filter in output.GetSectionFilters())
            {
                sectionTemplate = output.GetTemplate(filter);

                // Only top-level filtered sections get a when of their own here. Filters
                // containing -MMT- are reached through their parent's subsection templates, and
                // the Filterless ones are handled after the loop.
                if (!filter.Contains("-MMT-") && !filter.StartsWith("Filterless"))
                {
                    #region Section Filter

                    // The test ORs one depth-1 mm:TestForSectionMatch call per 'Ï'-separated
                    // alternative; for example, filter 'AÏB' yields one call for 'A' and one for
                    // 'B'.
                    template.AppendLine("<xsl:when test=\"" + BuildMultipleFilterTest(filter, 1) + "\">");
                    template.AppendLine("<xsl:choose>");
                    #region Section Filter + Section
                    // Depth 0 is the matched section itself. Any greater depth is content nested
                    // under it and goes to the otherwise branch, which chooses a subsection
                    // layout.
                    template.AppendLine("<xsl:when test=\"$SectionDepth=0\">");

                    // With "template" ordering, the call runs only when $Filterless has a false
                    // effective boolean value, such as an empty string.
                    if (output.Ordering.Equals("template"))
                    {
                        template.AppendLine("<xsl:if test=\"not($Filterless)\">");
                    }

                    // A template without formatting templates leaves this when empty. The section
                    // then produces no output at this depth rather than falling through to another
                    // branch.
                    if (sectionTemplate.FormattingTemplateCount > 0)
                    {
                        if (bodies)
                        {
                            // The _Body suffix picks the body variant of the section template;
                            // every call below follows the same naming rule.
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "_Body\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }
                        else
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }
                    }

                    // Closes the xsl:if opened under the same condition above; both checks must
                    // agree or the generated markup is unbalanced.
                    if (output.Ordering.Equals("template"))
                    {
                        template.AppendLine("</xsl:if>");
                    }

                    template.AppendLine("</xsl:when>");
                    #endregion

                    template.AppendLine("<xsl:otherwise>");

                    // Nested content chooses among this section's subsection templates. A section
                    // without any reuses its own layout further down.
                    if (sectionTemplate.SubSectionTemplateCount > 0)
                    {
                        template.AppendLine("<xsl:choose>");
                        // Reset for each section, so that an empty-filter subsection from one
                        // section never becomes the fallback of another. If several subsections
                        // have empty filters, the last one in the loop wins.
                        dummySubsectionTemplate = null;

                        for (dummyIndex = 0; dummyIndex < sectionTemplate.SubSectionTemplateCount; dummyIndex++)
                        {
                            subsectionTemplate = sectionTemplate.GetSubsectionTemplate(dummyIndex);

                            // A subsection with an empty filter attribute stands for every nested
                            // section. It gets no test of its own and serves only as the otherwise
                            // fallback.
                            if (subsectionTemplate.GetAttribute("filter").Equals(""))
                            {
                                #region SubSection + FilterlessSub
                                dummySubsectionTemplate = subsectionTemplate;
                                // This when can never be true. It keeps the xsl:choose valid,
                                // because XSLT requires at least one xsl:when even when every
                                // subsection has an empty filter.
                                template.AppendLine("<xsl:when test=\"false()\"/>");
                                #endregion
                            }
                            else
                            {
                                #region SubSubSection
                                // The depth-2 test pairs every parent alternative with every
                                // subsection alternative. For example, concatenated filter
                                // 'AÏB-MMT-C' produces calls for 'A-MMT-C' and 'B-MMT-C'.
                                template.AppendLine("<xsl:when test=\"" + BuildMultipleFilterTest(subsectionTemplate.GetConcatFilter(), 2) + "\">");
                                template.AppendLine("<xsl:choose>");
                                #region SubSubSection + SubSection
                                // Depth 1 is the subsection itself. Deeper content chooses among
                                // its sub-subsections in the otherwise branch.
                                template.AppendLine("<xsl:when test=\"$SectionDepth=1\">");

                                if (output.Ordering.Equals("template") && !subsectionTemplate.GetAttribute("filter").Equals(""))
                                {
                                    template.AppendLine("<xsl:if test=\"not($Filterless)\">");
                                }

                                if (subsectionTemplate.FormattingTemplateCount > 0)
                                {
                                    if (bodies)
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + subsectionTemplate.Name + "_Body\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    else
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + subsectionTemplate.Name + "\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                }

                                if (output.Ordering.Equals("template") && !subsectionTemplate.GetAttribute("filter").Equals(""))
                                {
                                    template.AppendLine("</xsl:if>");
                                }

                                template.AppendLine("</xsl:when>");
                                #endregion

                                template.AppendLine("<xsl:otherwise>");
                                // Reset for each subsection, so the fallback sub-subsection always
                                // belongs to the subsection being emitted.
                                dummySubsubsectionTemplate = null;

                                if (subsectionTemplate.SubSectionTemplateCount > 0)
                                {
                                    // Each filtered sub-subsection becomes a when. The otherwise
                                    // after the loop is always written so that unmatched content
                                    // still gets a layout.
                                    template.AppendLine("<xsl:choose>");

                                    for (subIndex = 0; subIndex < subsectionTemplate.SubSectionTemplateCount; subIndex++)
                                    {
                                        subsubsectionTemplate = subsectionTemplate.GetSubsectionTemplate(subIndex);

                                        // Same handling one level deeper: the last empty-filter
                                        // sub-subsection becomes the fallback and is given only a
                                        // never-true when.
                                        if (subsubsectionTemplate.GetAttribute("filter").Equals(""))
                                        {
                                            #region SubSubSection + SubSubSection = FilterlessSubSub
                                            dummySubsubsectionTemplate = subsubsectionTemplate;
                                            template.AppendLine("<xsl:when test=\"false()\"/>");
                                            #endregion
                                        }
                                        else
                                        {
                                            #region SubSubSection + SubSubSection
                                            // Depth-3 test: every combination of the three
                                            // 'Ï'-separated name lists becomes one call. For
                                            // example, 2 × 1 × 2 alternatives give 4 calls joined
                                            // with or.
                                            template.AppendLine("<xsl:when test=\"" + BuildMultipleFilterTest(subsubsectionTemplate.GetConcatFilter(), 3) + "\">");

                                            // Here the Filterless guard depends on the
                                            // concatenated filter. One ending in '-MMT-', meaning
                                            // an empty last level, is output even when $Filterless
                                            // is true.
                                            if (output.Ordering.Equals("template") && !subsubsectionTemplate.GetConcatFilter().EndsWith("-MMT-"))
                                            {
                                                template.AppendLine("<xsl:if test=\"not($Filterless)\">");
                                            }

                                            if (subsubsectionTemplate.FormattingTemplateCount > 0)
                                            {
                                                if (bodies)
                                                {
                                                    template.AppendLine("<xsl:call-template name=\"output_Section_" + subsubsectionTemplate.Name + "_Body\">");
                                                    template.AppendLine(paramString);
                                                    template.AppendLine("</xsl:call-template>");
                                                }
                                                else
                                                {
                                                    template.AppendLine("<xsl:call-template name=\"output_Section_" + subsubsectionTemplate.Name + "\">");
                                                    template.AppendLine(paramString);
                                                    template.AppendLine("</xsl:call-template>");
                                                }
                                            }

                                            if (output.Ordering.Equals("template") && !subsubsectionTemplate.GetConcatFilter().EndsWith("-MMT-"))
                                            {
                                                template.AppendLine("</xsl:if>");
                                            }

                                            template.AppendLine("</xsl:when>");
                                            #endregion
                                        }
                                    }

                                    // A nested section that matches no sub-subsection filter uses
                                    // the last empty-filter sub-subsection layout if there is one,
                                    // and otherwise falls back to the subsection's own layout.
                                    template.AppendLine("<xsl:otherwise>");

                                    if (dummySubsubsectionTemplate != null)
                                    {
                                        if (bodies)
                                        {
                                            template.AppendLine("<xsl:call-template name=\"output_Section_" + dummySubsubsectionTemplate.Name + "_Body\">");
                                            template.AppendLine(paramString);
                                            template.AppendLine("</xsl:call-template>");
                                        }
                                        else
                                        {
                                            template.AppendLine("<xsl:call-template name=\"output_Section_" + dummySubsubsectionTemplate.Name + "\">");
                                            template.AppendLine(paramString);
                                            template.AppendLine("</xsl:call-template>");
                                        }
                                    }
                                    else if (subsectionTemplate.FormattingTemplateCount > 0)
                                    {
                                        if (bodies)
                                        {
                                            template.AppendLine("<xsl:call-template name=\"output_Section_" + subsectionTemplate.Name + "_Body\">");
                                            template.AppendLine(paramString);
                                            template.AppendLine("</xsl:call-template>");
                                        }
                                        else
                                        {
                                            template.AppendLine("<xsl:call-template name=\"output_Section_" + subsectionTemplate.Name + "\">");
                                            template.AppendLine(paramString);
                                            template.AppendLine("</xsl:call-template>");
                                        }
                                    }

                                    template.AppendLine("</xsl:otherwise>");
                                    template.AppendLine("</xsl:choose>");
                                }
                                else if (dummySubsubsectionTemplate != null)
                                {
                                    if (bodies)
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + dummySubsubsectionTemplate.Name + "_Body\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    else
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + dummySubsubsectionTemplate.Name + "\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                }
                                else if (subsectionTemplate.FormattingTemplateCount > 0)
                                {
                                    if (bodies)
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + subsectionTemplate.Name + "_Body\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    else
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + subsectionTemplate.Name + "\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                }


                                // Closes, in this order, the subsection's otherwise, its depth
                                // choose, and then the when opened with its filter test.
                                template.AppendLine("</xsl:otherwise>");
                                template.AppendLine("</xsl:choose>");
                                #endregion
                                template.AppendLine("</xsl:when>");
                            }
                        }

                        #region FilterlessSub
                        // Nested content under a filtered section that matches no subsection
                        // filter uses the last empty-filter subsection's layout, or else the
                        // section's own layout if it has formatting. With neither, nothing is
                        // output.
                        template.AppendLine("<xsl:otherwise>");

                        if (dummySubsectionTemplate != null)
                        {
                            if (bodies)
                            {
                                template.AppendLine("<xsl:call-template name=\"output_Section_" + dummySubsectionTemplate.Name + "_Body\">");
                                template.AppendLine(paramString);
                                template.AppendLine("</xsl:call-template>");
                            }
                            else
                            {
                                template.AppendLine("<xsl:call-template name=\"output_Section_" + dummySubsectionTemplate.Name + "\">");
                                template.AppendLine(paramString);
                                template.AppendLine("</xsl:call-template>");
                            }
                        }
                        else if (sectionTemplate.FormattingTemplateCount > 0)
                        {
                            if (bodies)
                            {
                                template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "_Body\">");
                                template.AppendLine(paramString);
                                template.AppendLine("</xsl:call-template>");
                            }
                            else
                            {
                                template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "\">");
                                template.AppendLine(paramString);
                                template.AppendLine("</xsl:call-template>");
                            }
                        }
                        #endregion

                        template.AppendLine("</xsl:otherwise>");
                        template.AppendLine("</xsl:choose>");
                    }
                    else if (sectionTemplate.FormattingTemplateCount > 0)
                    {
                        if (bodies)
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "_Body\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }
                        else
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }
                    }

                    // Closes the depth otherwise, the depth choose and the section's filter when,
                    // in that order.
                    template.AppendLine("</xsl:otherwise>");
                    template.AppendLine("</xsl:choose>");
                    template.AppendLine("</xsl:when>");

                    #endregion
                }
            }

            // Everything after this point handles sections that matched no filtered when. Without
            // filtered sections, it is emitted directly inside the guard xsl:if, with no
            // surrounding choose.
            if (output.HasFilteredSections)
            {
                template.AppendLine("<xsl:otherwise>");
            }



            // Any of these lookups may come back empty. The section template is checked just
            // below, the subsection one before its branch, and the sub-subsection one before its
            // call.
            Template filterlessSectionTemplate = output.GetTemplate("Filterless");
            Template filterlessSubsectionTemplate = output.GetTemplate("FilterlessSub");
            Template filterlessSubsubsectionTemplate = output.GetTemplate("FilterlessSubSub");

            // Without a Filterless template, sections that match no filter produce no output at
            // all.
            if (filterlessSectionTemplate != null)
            {
                #region Section Filterless

                #region Section Filterless + Section

                // Only a Filterless template with subsections needs a depth test. Without
                // subsections, it is called for every depth.
                if (filterlessSectionTemplate.SubSectionTemplateCount > 0)
                {
                    template.AppendLine("<xsl:choose>");
                    // The filterless section's own layout is used only at depth 0.
                    template.AppendLine("<xsl:when test=\"$SectionDepth=0\">");
                }

                if (bodies)
                {
                    template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSectionTemplate.Name + "_Body\">");
                    template.AppendLine(paramString);
                    template.AppendLine("</xsl:call-template>");
                }
                else
                {
                    template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSectionTemplate.Name + "\">");
                    template.AppendLine(paramString);
                    template.AppendLine("</xsl:call-template>");
                }

                if (filterlessSectionTemplate.SubSectionTemplateCount > 0)
                {
                    template.AppendLine("</xsl:when>");
                }
                #endregion

                // Deeper content under a filterless section tests filtered subsections first. It
                // then falls back to the FilterlessSub layout or, failing that, the Filterless
                // one.
                if (filterlessSectionTemplate.SubSectionTemplateCount > 0)
                {
                    template.AppendLine("<xsl:otherwise>");

                    // The inner choose exists only when there are filtered subsections to test.
                    // The same flag guards its otherwise and its closing tags further down.
                    if (filterlessSectionTemplate.HasFilteredSubSections)
                    {
                        template.AppendLine("<xsl:choose>");
                    }

                    Template tempSubsection;

                    for (int subsectionIndex = 0; subsectionIndex < filterlessSectionTemplate.SubSectionTemplateCount; subsectionIndex++)
                    {
                        tempSubsection = filterlessSectionTemplate.GetSubsectionTemplate(subsectionIndex);

                        // The FilterlessSub child is skipped here; it is emitted later from the
                        // template stored under the 'FilterlessSub' key.
                        if (!tempSubsection.GetConcatFilter().Equals("FilterlessSub")) 
                        {
                            #region SubSection Filter
                            // Matches at depth 2 against the subsection's concatenated filter, so
                            // the parent level of that filter is part of the test.
                            template.AppendLine("<xsl:when test=\"" + BuildMultipleFilterTest(tempSubsection.GetConcatFilter(), 2) + "\">");

                            // A depth choose is opened only if this subsection has children.
                            // Otherwise its own layout serves every depth below the section.
                            if (tempSubsection.SubSectionTemplateCount > 0)
                            {
                                template.AppendLine("<xsl:choose>");
                                #region SubSection Filter + Subsection
                                template.AppendLine("<xsl:when test=\"$SectionDepth=1\">");
                            }

                            if (tempSubsection.FormattingTemplateCount > 0)
                            {
                                if (bodies)
                                {
                                    template.AppendLine("<xsl:call-template name=\"output_Section_" + tempSubsection.Name + "_Body\">");
                                    template.AppendLine(paramString);
                                    template.AppendLine("</xsl:call-template>");
                                }
                                else
                                {
                                    template.AppendLine("<xsl:call-template name=\"output_Section_" + tempSubsection.Name + "\">");
                                    template.AppendLine(paramString);
                                    template.AppendLine("</xsl:call-template>");
                                }
                            }

                            if (tempSubsection.SubSectionTemplateCount > 0)
                            {
                                template.AppendLine("</xsl:when>");
                                #endregion
                                #region SubSection Filter + SubsubSection
                                template.AppendLine("<xsl:otherwise>");

                                // Opened only when there are filtered children. The closing
                                // otherwise and choose further down test the same flag, and
                                // unmatched content is written directly when there are none.
                                if (tempSubsection.HasFilteredSubSections)
                                {
                                    template.AppendLine("<xsl:choose>");
                                }

                                Template tempSubsubsection;

                                // The children come from the template registered under the
                                // subsection's concatenated filter, which is looked up again both
                                // in the loop condition and on each pass.
                                for (int subsubsectionIndex = 0; subsubsectionIndex < output.GetTemplate(tempSubsection.GetConcatFilter()).SubSectionTemplateCount; subsubsectionIndex++)
                                {
                                    tempSubsubsection = output.GetTemplate(tempSubsection.GetConcatFilter()).GetSubsectionTemplate(subsubsectionIndex);

                                    // A child whose concatenated filter is 'FilterlessSubSub' gets
                                    // no when; the fallback after the loop covers unmatched
                                    // children.
                                    if (!tempSubsubsection.GetConcatFilter().Equals("FilterlessSubSub"))
                                    {
                                        #region SubSection + SubSubSection
                                        template.AppendLine("<xsl:when test=\"" + BuildMultipleFilterTest(tempSubsubsection.GetConcatFilter(), 3) + "\">");

                                        if (tempSubsubsection.FormattingTemplateCount > 0)
                                        {
                                            if (bodies)
                                            {
                                                template.AppendLine("<xsl:call-template name=\"output_Section_" + tempSubsubsection.Name + "_Body\">");
                                                template.AppendLine(paramString);
                                                template.AppendLine("</xsl:call-template>");
                                            }
                                            else
                                            {
                                                template.AppendLine("<xsl:call-template name=\"output_Section_" + tempSubsubsection.Name + "\">");
                                                template.AppendLine(paramString);
                                                template.AppendLine("</xsl:call-template>");
                                            }
                                        }

                                        template.AppendLine("</xsl:when>");
                                        #endregion
                                    }
                                }

                                if (tempSubsection.HasFilteredSubSections)
                                {
                                    template.AppendLine("<xsl:otherwise>");
                                }

                                // Unmatched depth-3 content uses the subsection's filterless child
                                // if it has one, else the subsection's own layout when that has
                                // formatting.
                                if (tempSubsection.HasFilterlessSubSection)
                                {
                                    #region SubSection + FilterlessSubSub

                                    // The filterless child is stored under the subsection's filter
                                    // attribute followed by '-MMT-'; for example, filter 'A' gives
                                    // the key 'A-MMT-'.
                                    Template filterlessSubsubsectionTemplate2 = output.GetTemplate(tempSubsection.GetAttribute("filter") + "-MMT-");

                                    if (bodies)
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsubsectionTemplate2.Name + "_Body\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    else
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsubsectionTemplate2.Name + "\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    #endregion
                                }
                                else if (tempSubsection.FormattingTemplateCount > 0)
                                {
                                    #region Subsection
                                    if (bodies)
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + tempSubsection.Name + "_Body\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    else
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + tempSubsection.Name 
                                            + "\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    #endregion
                                }

                                // Closes the otherwise and choose opened earlier under the same
                                // HasFilteredSubSections test.
                                if (tempSubsection.HasFilteredSubSections)
                                {
                                    template.AppendLine("</xsl:otherwise>");
                                    template.AppendLine("</xsl:choose>");
                                }

                                template.AppendLine("</xsl:otherwise>");
                                template.AppendLine("</xsl:choose>");
                                #endregion
                            }

                            template.AppendLine("</xsl:when>");
                            #endregion 
                        }
                    }

                    // A FilterlessSub template handles subsections that match no filter. It is
                    // called at depth 1, and deeper content tests FilterlessSub's filtered
                    // children before falling back to FilterlessSubSub or to FilterlessSub itself.
                    if (filterlessSubsectionTemplate != null)
                    {
                        #region FilterlessSub

                        // This otherwise is needed only when the choose before the subsection loop
                        // was opened.
                        if (filterlessSectionTemplate.HasFilteredSubSections)
                        {
                            template.AppendLine("<xsl:otherwise>");
                        }

                        #region FilterlessSub + Subsection
                        // This depth choose is always emitted, even when FilterlessSub has no
                        // children.
                        template.AppendLine("<xsl:choose>");
                        template.AppendLine("<xsl:when test=\"$SectionDepth=1\">");

                        if (bodies)
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsectionTemplate.Name + "_Body\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }
                        else
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsectionTemplate.Name 
                                + "\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }

                        template.AppendLine("</xsl:when>");
                        #endregion

                        #region FilterlessSub + SubsubSection
                        template.AppendLine("<xsl:otherwise>");

                        if (filterlessSubsectionTemplate.HasFilteredSubSections)
                        {
                            template.AppendLine("<xsl:choose>");
                        }

                        Template tempFilterlessSubsubsection;

                        for (int subsubsectionIndex = 0;
                            subsubsectionIndex < filterlessSubsectionTemplate.SubSectionTemplateCount;
                            subsubsectionIndex++)
                        {
                            tempFilterlessSubsubsection = filterlessSubsectionTemplate.GetSubsectionTemplate(subsubsectionIndex);
                            // 'FilterlessSubSub' itself gets no when; it serves as the fallback
                            // after the loop.
                            if (!tempFilterlessSubsubsection.GetConcatFilter().Equals("FilterlessSubSub"))
                            {
                                #region SubSubSection
                                template.AppendLine("<xsl:when test=\"" + BuildMultipleFilterTest(tempFilterlessSubsubsection.GetConcatFilter(), 3) + "\">");

                                if (tempFilterlessSubsubsection.FormattingTemplateCount > 0)
                                {
                                    if (bodies)
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + tempFilterlessSubsubsection.Name
                                            + "_Body\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                    else
                                    {
                                        template.AppendLine("<xsl:call-template name=\"output_Section_" + tempFilterlessSubsubsection.Name
                                           + "\">");
                                        template.AppendLine(paramString);
                                        template.AppendLine("</xsl:call-template>");
                                    }
                                }

                                template.AppendLine("</xsl:when>");
                                #endregion
                            }
                        }

                        if (filterlessSubsectionTemplate.HasFilteredSubSections)
                        {
                            template.AppendLine("<xsl:otherwise>");
                        }

                        // Depth 3 and deeper under FilterlessSub uses the FilterlessSubSub
                        // template if one exists, otherwise FilterlessSub's own layout. These
                        // calls do not check FormattingTemplateCount.
                        if (filterlessSubsubsectionTemplate != null)
                        {
                            #region FilterlessSubsub
                            if (bodies)
                            {
                                template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsubsectionTemplate.Name
                                    + "_Body\">");
                                template.AppendLine(paramString);
                                template.AppendLine("</xsl:call-template>");
                            }
                            else
                            {
                                template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsubsectionTemplate.Name
                                    + "\">");
                                template.AppendLine(paramString);
                                template.AppendLine("</xsl:call-template>");
                            }
                            #endregion
                        } 
                        else if (bodies)
                        {
                            #region FilterlessSub
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsectionTemplate.Name
                                + "_Body\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                            #endregion
                        }
                        else
                        {
                            #region FilterlessSub
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSubsectionTemplate.Name + "\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                            #endregion
                        }

                        if (filterlessSubsectionTemplate.HasFilteredSubSections)
                        {
                            template.AppendLine("</xsl:otherwise>");
                            template.AppendLine("</xsl:choose>");
                        }

                        template.AppendLine("</xsl:otherwise>");
                        template.AppendLine("</xsl:choose>");
                        #endregion

                        // Closes the otherwise opened at the start of this branch. The choose
                        // itself is closed after the if-else.
                        if (filterlessSectionTemplate.HasFilteredSubSections)
                        {
                            template.AppendLine("</xsl:otherwise>");
                        }
                        #endregion
                    }
                    else if (filterlessSectionTemplate.HasFilteredSubSections) // FilterlessSub is not defined but FilterlessSection has filtered subsections
                    {
                        #region Filter Section + FilterlessSub

                        // Subsections matching no filter fall back to the filterless section's own
                        // layout. This otherwise pairs with the choose opened before the
                        // subsection loop.
                        template.AppendLine("<xsl:otherwise>");

                        if (bodies)
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSectionTemplate.Name + "_Body\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }
                        else
                        {
                            template.AppendLine("<xsl:call-template name=\"output_Section_" + filterlessSectionTemplate.Name
                                + "\">");
                            template.AppendLine(paramString);
                            template.AppendLine("</xsl:call-template>");
                        }

                        template.AppendLine("</xsl:otherwise>");
                        #endregion
                    }

                    // Closes the choose opened under the same flag before the subsection loop.
                    if (filterlessSectionTemplate.HasFilteredSubSections)
                    {
                        template.AppendLine("</xsl:choose>");
                    }

                    template.AppendLine("</xsl:otherwise>");
                    template.AppendLine("</xsl:choose>");
                }
                #endregion
            }

            // Closes the otherwise and choose opened for the filtered sections.
            if (output.HasFilteredSections)
            {
                template.AppendLine("</xsl:otherwise>");
                template.AppendLine("</xsl:choose>");
            }
            
            
            // Closes the guard xsl:if and the named template, so the returned Template holds one
            // complete template.
            template.AppendLine("</xsl:if>");
            template.AppendLine("</xsl:template>");            

            return template;
        }

        /// <summary>
        /// Returns one named template, Output_Group_&lt;Name&gt;, per top-level filter. Filters
        /// containing '-MMT-' are skipped, as are those that start with 'Filterless' and end with
        /// 'Sub'. Each template collects the matching body sections through mm:GetSiblings and
        /// calls an output_Section_ template for each one, at SectionDepth 0 with empty
        /// FilterTitle, FilterCode and Filterless.
        /// </summary>
        internal static List<Template> OutputGroups(Output output)
        {
            List<Template> templates = new List<Template>();
            Template sectionTemplate;
            Template groupTemplate;
            string contentTest, titleTest;

            foreach (string filters in output.GetSectionFilters())
            {
                if (!filters.Contains("-MMT-"))
                {
                    // Example: 'Filterless' passes, while 'FilterlessSub' and 'FilterlessSubSub'
                    // both end with 'Sub' and are skipped; any filter not starting with
                    // 'Filterless' passes.
                    if (!filters.StartsWith("Filterless") || !filters.EndsWith("Sub"))
                    {

                        sectionTemplate = output.GetTemplate(filters);
                        // The Template object is keyed by the filter string, while the generated
                        // XSL name uses the section template's Name.
                        groupTemplate = new Template(filters);

                        groupTemplate.AppendLine("<xsl:template name=\"Output_Group_" + sectionTemplate.Name + "\">");

                        // Each 'Ï'-separated alternative gets its own siblings variable and loop,
                        // in the order the alternatives appear, all inside the same named
                        // template. For example, 'AÏB' outputs the A sections and then the B
                        // sections.
                        foreach (string filter in filters.Split('Ï'))
                        {
                            contentTest = "";
                            titleTest = "";

                            //
                            // build group condition based on empty sections setting (don't show groups that have no sections)
                            //

                            if (output.HideSectionsWithEmptyBodies)
                            {
                                // Keeps a section only if some cda:content text joins to a
                                // non-empty string. That text comes from its narrative, or from
                                // components whose section code is not '9001', and only from
                                // content whose styleCode contains neither HIDDEN nor BOOKMARK in
                                // any case.
                                contentTest = " and (string-length(string-join(cda:text//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0 or string-length(string-join(cda:component[not(cda:section/cda:code/@code='9001')]//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0)";
                            }

                            if (output.HideSectionsWithEmptyTitles)
                            {
                                // Keeps a section only if its title has characters left after
                                // normalize-space, so a whitespace-only title counts as empty.
                                titleTest = " and (string-length(normalize-space(cda:title)) &gt; 0)";
                            }

                            // A template with an empty filter attribute passes false() as the
                            // third mm:GetSiblings argument; any other template passes true(). The
                            // selection starts from the top-level body sections, filtered by
                            // SectionTest and the optional content and title tests.
                            if (sectionTemplate.GetAttribute("filter").Equals(""))
                            {
                                groupTemplate.AppendLine("<xsl:variable name=\"siblings\" select=\"mm:GetSiblings(/, " +
                                    "/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                    "cda:section[" + SectionTest(filter) + contentTest + titleTest + "], " +
                                    "false())\"/>");
                            }
                            else
                            {
                                groupTemplate.AppendLine("<xsl:variable name=\"siblings\" select=\"mm:GetSiblings(/, " +
                                    "/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                    "cda:section[" + SectionTest(filter) + contentTest + titleTest + "], " +
                                    "true())\"/>");
                            }

                            // LastSection holds the sibling count. It is compared with position()
                            // below so that only the last sibling gets true.
                            groupTemplate.AppendLine("<xsl:variable name=\"LastSection\" select=\"count($siblings)\"/>");

                            groupTemplate.AppendLine("<xsl:for-each select=\"$siblings\">");
                            // Sections with code '9001' are skipped, but position() still counts
                            // them. SectionPosition and SectionIndex can therefore have gaps, and
                            // if the last sibling is skipped, no output section receives a true
                            // LastSection.
                            groupTemplate.AppendLine("<xsl:if test=\"not(./cda:code/@code='9001')\">");

                            groupTemplate.AppendLine("<xsl:choose>");
                            // The first sibling always uses the group's own section template.
                            groupTemplate.AppendLine("<xsl:when test=\"position()=1\">");

                            groupTemplate.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "\">");
                            // Context is the current sibling. FilterTitle, FilterCode and
                            // Filterless are empty strings, whose effective boolean value is
                            // false.
                            groupTemplate.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
                            groupTemplate.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"''\"/>");
                            groupTemplate.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"''\"/>");
                            groupTemplate.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"0\"/>");
                            groupTemplate.AppendLine("<xsl:with-param name=\"Filterless\" select=\"''\"/>");
                            // Format carries the concatenated filter, the same value
                            // SectionChooserGrouping compares against string($Format).
                            groupTemplate.AppendLine("<xsl:with-param name=\"Format\" select=\"'" + sectionTemplate.GetConcatFilter() + "'\"/>");
                            // SectionIndex is the concatenated filter, a dot and the position; for
                            // example, filter 'A' and the third sibling give 'A.3'.
                            groupTemplate.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"concat('" + sectionTemplate.GetConcatFilter() + "', '.', string(position()))\"/>");
                            groupTemplate.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                            groupTemplate.AppendLine("<xsl:with-param name=\"LastSection\" select=\"position() = $LastSection\"/>");
                            groupTemplate.AppendLine("</xsl:call-template>");

                            groupTemplate.AppendLine("</xsl:when>");
                            groupTemplate.AppendLine("<xsl:otherwise>");

                            // Later siblings reuse the group's template only when its
                            // groupFormatting attribute is exactly 'true'. Otherwise they are
                            // rendered with the Filterless template and carry its Format and
                            // SectionIndex instead.
                            if (sectionTemplate.GetAttribute("groupFormatting").Equals("true"))
                            {
                                groupTemplate.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name
                                    + "\">");
                                groupTemplate.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"''\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"''\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"0\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"Filterless\" select=\"''\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"Format\" select=\"'" + sectionTemplate.GetConcatFilter() + "'\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"concat('" + sectionTemplate.GetConcatFilter() + "', '.', string(position()))\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"LastSection\" select=\"position() = $LastSection\"/>");
                                groupTemplate.AppendLine("</xsl:call-template>");
                            }
                            else
                            {
                                groupTemplate.AppendLine("<xsl:call-template name=\"output_Section_" 
                                    + output.GetTemplate("Filterless").Name + "\">");
                                groupTemplate.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"''\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"''\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"0\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"Filterless\" select=\"''\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"Format\" select=\"'" + output.GetTemplate("Filterless").GetConcatFilter() + "'\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"concat('" + output.GetTemplate("Filterless").GetConcatFilter() + "', '.', string(position()))\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
                                groupTemplate.AppendLine("<xsl:with-param name=\"LastSection\" select=\"position() = $LastSection\"/>");
                                groupTemplate.AppendLine("</xsl:call-template>");
                            }

                            groupTemplate.AppendLine("</xsl:otherwise>");
                            groupTemplate.AppendLine("</xsl:choose>");

                            groupTemplate.AppendLine("</xsl:if>");
                            groupTemplate.AppendLine("</xsl:for-each>");

                            // For a template with an inTable attribute whose text contains no
                            // '<w:tc', an empty group writes a paragraph holding one preserved
                            // space instead of writing nothing.
                            if (sectionTemplate.ContainsAttribute("inTable") && !sectionTemplate.ToString().Contains("<w:tc"))
                            {
                                groupTemplate.AppendLine("<xsl:if test=\"count($siblings) = 0\">");
                                groupTemplate.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
                                groupTemplate.AppendLine("<w:p><w:r><w:t xml:space=\"preserve\"> </w:t></w:r></w:p>");
                                groupTemplate.AppendLine("]]></xsl:text>");
                                groupTemplate.AppendLine("</xsl:if>");
                            }
                        }

                        // Closed after all alternatives, so a single template covers every
                        // 'Ï'-separated name of the filter.
                        groupTemplate.AppendLine("</xsl:template>");

                        templates.Add(groupTemplate);
                    }
                }
            }

            return templates;
        }

        /// <summary>
        /// Builds the same named template as SectionChooser, output_Sections or
        /// output_Sections_Bodies, but picks the section template only by comparing string($Format)
        /// with each filter's concatenated filter, the value OutputGroups passes as Format. No
        /// filter, depth or guard tests are made, and with no otherwise, a $Format that matches
        /// nothing outputs nothing.
        /// </summary>
        internal static Template SectionChooserGrouping(Output output, bool bodies)
        {
            Template template;
            string paramString;

            if (bodies)
            {
                template = new Template("output_Sections_Bodies");
                template.AppendLine("<xsl:template name=\"output_Sections_Bodies\">");
                template.AppendLine("<xsl:param name=\"Context\" />");
                template.AppendLine("<xsl:param name=\"FilterTitle\" />");
                template.AppendLine("<xsl:param name=\"FilterCode\" />");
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

                paramString = "<xsl:with-param name=\"Context\" select=\"$Context\"/>";
                paramString += "<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>";
                paramString += "<xsl:with-param name=\"Type\" select=\"$Type\"/>";
                paramString += "<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>";
                paramString += "<xsl:with-param name=\"trNum\" select=\"$trNum\"/>";
                paramString += "<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>";
                paramString += "<xsl:with-param name=\"trLast\" select=\"$trLast\"/>";
                paramString += "<xsl:with-param name=\"tdLast\" select=\"$tdLast\"/>";
                paramString += "<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>";
                paramString += "<xsl:with-param name=\"Format\" select=\"$Format\"/>";
                paramString += "<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>";
                paramString += "<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>";
                paramString += "<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>";
                paramString += "<xsl:with-param name=\"ListItemIndex\" select=\"$ListItemIndex\"/>";
                paramString += "<xsl:with-param name=\"ListItemLast\" select=\"$ListItemLast\"/>";
            }
            else
            {
                template = new Template("output_Sections");
                template.AppendLine("<xsl:template name=\"output_Sections\">");
                template.AppendLine("<xsl:param name=\"Context\" />");
                template.AppendLine("<xsl:param name=\"FilterTitle\" />");
                template.AppendLine("<xsl:param name=\"FilterCode\" />");
                template.AppendLine("<xsl:param name=\"SectionDepth\" />");
                template.AppendLine("<xsl:param name=\"Filterless\" />");
                template.AppendLine("<xsl:param name=\"Format\" />");
                template.AppendLine("<xsl:param name=\"SectionIndex\" />");
                template.AppendLine("<xsl:param name=\"SectionPosition\" />");
                template.AppendLine("<xsl:param name=\"LastSection\" />");

                paramString = "<xsl:with-param name=\"Context\" select=\"$Context\"/>";
                paramString += "<xsl:with-param name=\"FilterTitle\" select=\"$FilterTitle\"/>";
                paramString += "<xsl:with-param name=\"FilterCode\" select=\"$FilterCode\"/>";
                paramString += "<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>";
                paramString += "<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>";
                paramString += "<xsl:with-param name=\"Format\" select=\"$Format\"/>";
                paramString += "<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>";
                paramString += "<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>";
                paramString += "<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>";
            }

            // A Filterless template must exist, because its members are read immediately.
            Template filterless = output.GetTemplate("Filterless");
            // formattingflSub is true when Filterless has its own filterless subsection. Only then
            // is that child read, and formattingFlSubSub records whether it in turn has a
            // filterless child.
            bool formattingflSub = filterless.HasFilterlessSubSection;
            bool formattingFlSubSub = false;

            if (formattingflSub)
            {
                // The subsection found under the empty string replaces the local reference; the
                // Filterless template itself is not used again.
                filterless = filterless.GetSubsectionTemplate("");
                formattingFlSubSub = filterless.HasFilterlessSubSection;
            }

            template.AppendLine("<xsl:choose>");

            Template sectionTemplate;
            string tempfilter;

            // One when per filter, in GetSectionFilters order; xsl:choose runs the first that
            // matches.
            foreach (string filter in output.GetSectionFilters())
            {
                sectionTemplate = output.GetTemplate (filter);
                tempfilter = sectionTemplate.GetConcatFilter();

                // The appended text closes the quoted literal and adds more comparisons inside the
                // same test. Example: without a FilterlessSub layout, the test becomes
                // string($Format)='Filterless' or string($Format)='FilterlessSub' or
                // string($Format)='FilterlessSubSub', so deeper filterless formats fall back to
                // the Filterless template.
                if (tempfilter.Equals("Filterless"))
                {
                    if (!formattingflSub)
                    {
                        tempfilter = tempfilter + "' or string($Format)='FilterlessSub" + "' or string($Format)='FilterlessSubSub";
                    }
                }
                else if (filter.Equals("FilterlessSub") && !formattingFlSubSub)
                {
                    // In the same way, FilterlessSub takes over 'FilterlessSubSub' when no deeper
                    // filterless layout exists. This branch is chosen on the filter key, whereas
                    // the one above uses the concatenated filter.
                    tempfilter = tempfilter + "' or string($Format)='FilterlessSubSub";
                }

                template.AppendLine("<xsl:when test=\"string($Format)='" + tempfilter + "'\">");

                if (bodies)
                {
                    template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "_Body\">");
                }
                else
                {
                    template.AppendLine("<xsl:call-template name=\"output_Section_" + sectionTemplate.Name + "\">");
                }


                template.AppendLine(paramString);
                template.AppendLine("</xsl:call-template>");
                template.AppendLine("</xsl:when>");
            }

            template.AppendLine("</xsl:choose>");
            template.AppendLine("</xsl:template>");

            return template;
        }

        /// <summary>
        /// Generates the xsl:function mm:TestForSectionMatch with parameters Root and Context. It
        /// returns true() as soon as Context matches the XPath built for any filter not starting
        /// with 'Filterless', and false() otherwise. Filters with '-MMT-' levels are included, so
        /// nested sections can match too.
        /// </summary>
        internal static Template TestForFiltered(Output output)
        {
            Template test = new Template("TestForFiltered");

            test.AppendLine("<xsl:function name=\"mm:TestForSectionMatch\">");
            test.AppendLine("<xsl:param name=\"Root\"/>");
            test.AppendLine("<xsl:param name=\"Context\"/>");
            test.AppendLine("<xsl:choose>");

            // Order does not change the result here, because every when returns the same true().
            foreach (string filter in output.GetSectionFilters())
            {
                if (!filter.StartsWith("Filterless"))
                {
                    // Each filter's XPath walks from $Root down to the body sections and compares
                    // them with $Context; BuildMultipleFilterXPath gives the path shapes.
                    test.AppendLine("<xsl:when test=\"" + BuildMultipleFilterXPath(filter) + "\">");
                    test.AppendLine("<xsl:sequence select=\"true()\"/>");
                    test.AppendLine("</xsl:when>");
                }
            }

            test.AppendLine("<xsl:otherwise>");
            test.AppendLine("<xsl:sequence select=\"false()\"/>");
            test.AppendLine("</xsl:otherwise>");

            test.AppendLine("</xsl:choose>");
            test.AppendLine("</xsl:function>");

            return test;
        }

        /// <summary>
        /// Writes the start of the stylesheet into output: the XML declaration, a processing
        /// instruction marking the result for Word, and the xsl:stylesheet element with the cda, mm
        /// and xsl prefixes. It then adds the output and whitespace settings and opens the root
        /// template, which defines the uiVersion and engineVersion variables.
        /// </summary>
        internal static void GenerateXslHeader(Output output, string uiVersion)
        {
            // Starts as null, but C# string concatenation treats null as empty, so the first +=
            // yields just its own fragment.
            string xslNamespaceDeclaration = null;

            output.AddLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + Environment.NewLine);
            output.AddLine("<?mso-application progid=\"Word.Document\"?>" + Environment.NewLine);

            xslNamespaceDeclaration += "<xsl:stylesheet version=\"2.0\" ";
            xslNamespaceDeclaration += "xmlns:cda=\"urn:hl7-org:v3\" ";
            xslNamespaceDeclaration += "xmlns:mm=\"http://welrevan.com/cdaExtensions\" ";
            xslNamespaceDeclaration += "xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">";

            output.AddLine(xslNamespaceDeclaration);
            output.AddLine("<xsl:output method=\"xml\" version=\"1.0\" encoding=\"UTF-8\"/>");
            output.AddLine("<xsl:preserve-space elements=\"*\"/>");
            // cda:title is the only element whose whitespace-only text nodes are stripped; every
            // other element keeps them through preserve-space.
            output.AddLine("<xsl:strip-space elements=\"cda:title\"/>");
            output.AddLine("<xsl:template match=\"/\">");

            // uiVersion is placed inside a single-quoted XPath string literal, so it must not
            // contain an apostrophe.
            output.AddLine("<xsl:variable name=\"uiVersion\" select=\"'" + uiVersion + "'\"/>");
            // engineVersion is the executing assembly's version written with all four components,
            // e.g. 1.2.0.0.
            output.AddLine("<xsl:variable name=\"engineVersion\" select=\"'" +
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + "'\"/>");

            // Opens an unescaped CDATA text block and leaves it, the root template and the
            // stylesheet all open. Text added after this call has to close them in reverse order
            // for the stylesheet to be well-formed.
            output.AddLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
        }
        /// <summary>
        /// Returns the lines of a WordprocessingML bullet list definition: a w:abstractNum with
        /// nine levels, followed by a w:num that points at it. listcount sets the ids, with
        /// abstractNumId listcount - 1 and numId listcount; for example, 3 gives abstractNumId 2
        /// and numId 3.
        /// </summary>
        internal static string[] GetDefaultListCode(int listcount)
        {
            // Fixed size: four opening entries, twelve entries per level, the closing tag, and
            // three entries for the w:num element.
            string[] tempArray = new string[117];

            // A count of zero is treated as 1, giving abstractNumId 0 and numId 1 instead of -1
            // and 0.
            if (listcount == 0)
            {
                listcount = 1; 
            }

            tempArray[0] = "<w:abstractNum w:abstractNumId=\"" + Convert.ToString(listcount - 1) + "\">";
            tempArray[1] = "<w:nsid w:val=\"00EB7210\"/>";
            tempArray[2] = "<w:multiLevelType w:val=\"hybridMultilevel\"/>";
            tempArray[3] = "<w:tmpl w:val=\"666EFD18\"/>";
            // Every level has the same twelve-entry shape, with ilvl running from 0 to 8. The left
            // indent grows by 720 per level (720, 1440, … 6480) over a fixed 360 hanging indent,
            // and the bullet font cycles Symbol, Courier New, Wingdings.
            tempArray[4] = "<w:lvl w:ilvl=\"0\" w:tplc=\"4E6CF1C6\">";
            tempArray[5] = "<w:start w:val=\"1\"/>";
            tempArray[6] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[7] = "<w:lvlText w:val=\"·\"/>";
            tempArray[8] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[9] = "<w:pPr>";
            tempArray[10] = "<w:ind w:left=\"720\" w:hanging=\"360\"/>";
            tempArray[11] = "</w:pPr>";
            tempArray[12] = "<w:rPr>";
            tempArray[13] = "<w:rFonts w:ascii=\"Symbol\" w:hAnsi=\"Symbol\" w:hint=\"default\"/>";
            tempArray[14] = "</w:rPr>";
            tempArray[15] = "</w:lvl>";
            tempArray[16] = "<w:lvl w:ilvl=\"1\" w:tplc=\"04090003\" w:tentative=\"1\">";
            tempArray[17] = "<w:start w:val=\"1\"/>";
            tempArray[18] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[19] = "<w:lvlText w:val=\"o\"/>";
            tempArray[20] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[21] = "<w:pPr>";
            tempArray[22] = "<w:ind w:left=\"1440\" w:hanging=\"360\"/>";
            tempArray[23] = "</w:pPr>";
            tempArray[24] = "<w:rPr>";
            tempArray[25] = "<w:rFonts w:ascii=\"Courier New\" w:hAnsi=\"Courier New\" w:cs=\"Courier New\" w:hint=\"default\"/>";
            tempArray[26] = "</w:rPr>";
            tempArray[27] = "</w:lvl>";
            tempArray[28] = "<w:lvl w:ilvl=\"2\" w:tplc=\"04090005\" w:tentative=\"1\">";
            tempArray[29] = "<w:start w:val=\"1\"/>";
            tempArray[30] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[31] = "<w:lvlText w:val=\"·\"/>";
            tempArray[32] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[33] = "<w:pPr>";
            tempArray[34] = "<w:ind w:left=\"2160\" w:hanging=\"360\"/>";
            tempArray[35] = "</w:pPr>";
            tempArray[36] = "<w:rPr>";
            tempArray[37] = "<w:rFonts w:ascii=\"Wingdings\" w:hAnsi=\"Wingdings\" w:hint=\"default\"/>";
            tempArray[38] = "</w:rPr>";
            tempArray[39] = "</w:lvl>";
            tempArray[40] = "<w:lvl w:ilvl=\"3\" w:tplc=\"04090001\" w:tentative=\"1\">";
            tempArray[41] = "<w:start w:val=\"1\"/>";
            tempArray[42] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[43] = "<w:lvlText w:val=\"·\"/>";
            tempArray[44] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[45] = "<w:pPr>";
            tempArray[46] = "<w:ind w:left=\"2880\" w:hanging=\"360\"/>";
            tempArray[47] = "</w:pPr>";
            tempArray[48] = "<w:rPr>";
            tempArray[49] = "<w:rFonts w:ascii=\"Symbol\" w:hAnsi=\"Symbol\" w:hint=\"default\"/>";
            tempArray[50] = "</w:rPr>";
            tempArray[51] = "</w:lvl>";
            tempArray[52] = "<w:lvl w:ilvl=\"4\" w:tplc=\"04090003\" w:tentative=\"1\">";
            tempArray[53] = "<w:start w:val=\"1\"/>";
            tempArray[54] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[55] = "<w:lvlText w:val=\"o\"/>";
            tempArray[56] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[57] = "<w:pPr>";
            tempArray[58] = "<w:ind w:left=\"3600\" w:hanging=\"360\"/>";
            tempArray[59] = "</w:pPr>";
            tempArray[60] = "<w:rPr>";
            tempArray[61] = "<w:rFonts w:ascii=\"Courier New\" w:hAnsi=\"Courier New\" w:cs=\"Courier New\" w:hint=\"default\"/>";
            tempArray[62] = "</w:rPr>";
            tempArray[63] = "</w:lvl>";
            tempArray[64] = "<w:lvl w:ilvl=\"5\" w:tplc=\"04090005\" w:tentative=\"1\">";
            tempArray[65] = "<w:start w:val=\"1\"/>";
            tempArray[66] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[67] = "<w:lvlText w:val=\"·\"/>";
            tempArray[68] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[69] = "<w:pPr>";
            tempArray[70] = "<w:ind w:left=\"4320\" w:hanging=\"360\"/>";
            tempArray[71] = "</w:pPr>";
            tempArray[72] = "<w:rPr>";
            tempArray[73] = "<w:rFonts w:ascii=\"Wingdings\" w:hAnsi=\"Wingdings\" w:hint=\"default\"/>";
            tempArray[74] = "</w:rPr>";
            tempArray[75] = "</w:lvl>";
            tempArray[76] = "<w:lvl w:ilvl=\"6\" w:tplc=\"04090001\" w:tentative=\"1\">";
            tempArray[77] = "<w:start w:val=\"1\"/>";
            tempArray[78] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[79] = "<w:lvlText w:val=\"·\"/>";
            tempArray[80] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[81] = "<w:pPr>";
            tempArray[82] = "<w:ind w:left=\"5040\" w:hanging=\"360\"/>";
            tempArray[83] = "</w:pPr>";
            tempArray[84] = "<w:rPr>";
            tempArray[85] = "<w:rFonts w:ascii=\"Symbol\" w:hAnsi=\"Symbol\" w:hint=\"default\"/>";
            tempArray[86] = "</w:rPr>";
            tempArray[87] = "</w:lvl>";
            tempArray[88] = "<w:lvl w:ilvl=\"7\" w:tplc=\"04090003\" w:tentative=\"1\">";
            tempArray[89] = "<w:start w:val=\"1\"/>";
            tempArray[90] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[91] = "<w:lvlText w:val=\"o\"/>";
            tempArray[92] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[93] = "<w:pPr>";
            tempArray[94] = "<w:ind w:left=\"5760\" w:hanging=\"360\"/>";
            tempArray[95] = "</w:pPr>";
            tempArray[96] = "<w:rPr>";
            tempArray[97] = "<w:rFonts w:ascii=\"Courier New\" w:hAnsi=\"Courier New\" w:cs=\"Courier New\" w:hint=\"default\"/>";
            tempArray[98] = "</w:rPr>";
            tempArray[99] = "</w:lvl>";
            tempArray[100] = "<w:lvl w:ilvl=\"8\" w:tplc=\"04090005\" w:tentative=\"1\">";
            tempArray[101] = "<w:start w:val=\"1\"/>";
            tempArray[102] = "<w:numFmt w:val=\"bullet\"/>";
            tempArray[103] = "<w:lvlText w:val=\"·\"/>";
            tempArray[104] = "<w:lvlJc w:val=\"left\"/>";
            tempArray[105] = "<w:pPr>";
            tempArray[106] = "<w:ind w:left=\"6480\" w:hanging=\"360\"/>";
            tempArray[107] = "</w:pPr>";
            tempArray[108] = "<w:rPr>";
            tempArray[109] = "<w:rFonts w:ascii=\"Wingdings\" w:hAnsi=\"Wingdings\" w:hint=\"default\"/>";
            tempArray[110] = "</w:rPr>";
            tempArray[111] = "</w:lvl>";
            tempArray[112] = "</w:abstractNum>";
            // The w:num uses numId listcount and refers back to the abstract definition above
            // through abstractNumId listcount - 1.
            tempArray[114] = "<w:num w:numId=\"" + Convert.ToString(listcount) + "\">";
            tempArray[115] = "<w:abstractNumId w:val=\"" + Convert.ToString(listcount - 1) + "\"/>";
            tempArray[116] = "</w:num>";

            return tempArray;
        }

        private static string BuildMultipleFilterXPath(string filters)
        {
            string test = "";
            // Example: 'AÏB-MMT-C' gives splits ['AÏB', 'C'], so filterParts is [A, B] and
            // subsectionFilterParts is [C]. Split always returns at least one element, and levels
            // past the third are ignored.
            string[] splits = filters.Split(new string[] { "-MMT-" }, StringSplitOptions.None);
            string[] filterParts = new string[0];
            string[] subsectionFilterParts = new string[0];
            string[] subsubsectionFilterParts = new string[0];

            if (splits.Length > 0)
            {
                filterParts = splits[0].Split('Ï');
                if (splits.Length > 1)
                {
                    subsectionFilterParts = splits[1].Split('Ï');
                    if (splits.Length > 2)
                    {
                        subsubsectionFilterParts = splits[2].Split('Ï');
                    }
                }
            }

            List<string> tests = new List<string>();

            // The number of levels comes from the '-MMT-' parts in the string itself, not from a
            // parameter as in BuildMultipleFilterTest.
            foreach (string name in filterParts)
            {
                if (splits.Length > 1)
                {
                    foreach (string name2 in subsectionFilterParts)
                    {
                        if (splits.Length > 2)
                        {
                            foreach (string name3 in subsubsectionFilterParts)
                            {
                                // An empty name at the first or second level drops that level's
                                // predicate, so any section there matches. The predicate for the
                                // last level present is always written.
                                if (name.Equals("") && name2.Equals(""))
                                {
                                    #region ""-""-name
                                    // Each test compares the selected sections with $Context using
                                    // an XPath 2.0 general comparison. It is true when any
                                    // selected section's atomized value equals one from $Context.
                                    tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                        "cda:section/cda:component/cda:section/cda:component/cda:section[cda:code/@code='" + 
                                        name3 + "' or upper-case(cda:title)='" + name3 + "']=$Context");
                                    #endregion
                                }
                                else if (name.Equals("") && !name2.Equals(""))
                                {
                                    #region ""-name2-name3
                                    tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                        "cda:section/cda:component/cda:section[cda:code/@code='" + name2 + 
                                        "' or upper-case(cda:title)='" + name2 + "']/cda:component/cda:section[" +
                                        "cda:code/@code='" + name3 + "' or upper-case(cda:title)='" + name3 +
                                        "']=$Context");
                                    #endregion
                                }
                                else if (!name.Equals("") && name2.Equals(""))
                                {
                                    #region name-""-name3
                                    tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                        "cda:section[cda:code/@code='" + name + "' or upper-case(cda:title)='" + name +
                                        "']/cda:component/cda:section/cda:component/cda:section[cda:code/@code='" + name3 +
                                        "' or upper-case(cda:title)='" + name3 + "']=$Context");
                                    #endregion
                                }
                                else
                                {
                                    #region name-name2-name3
                                    tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                        "cda:section[cda:code/@code='" + name + "' or upper-case(cda:title)='" + name +
                                        "']/cda:component/cda:section[cda:code/@code='" + name2 +
                                        "' or upper-case(cda:title)='" + name2 + "']/cda:component/cda:section[" +
                                        "cda:code/@code='" + name3 + "' or upper-case(cda:title)='" + name3 +
                                        "']=$Context");
                                    #endregion
                                }
                            }
                        }
                        else
                        {
                            if (name.Equals(""))
                            {
                                #region ""-name2
                                tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                    "cda:section/cda:component/cda:section[cda:code/@code='" + name2 +
                                    "' or upper-case(cda:title)='" + name2 + "']=$Context");
                                #endregion
                            }
                            else
                            {
                                #region name-name2
                                tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                                    "cda:section[cda:code/@code='" + name + "' or upper-case(cda:title)='" + name +
                                    "']/cda:component/cda:section[cda:code/@code='" + name2 +
                                    "' or upper-case(cda:title)='" + name2 + "']=$Context");
                                #endregion
                            }
                        }
                    }
                }
                else
                {
                    #region name
                    tests.Add("$Root/cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/" +
                            "cda:section[cda:code/@code='" + name + "' or upper-case(cda:title)='" + name +
                            "']=$Context");
                    #endregion
                }
            }

            // Joins the tests with ' or '; for example, 'AÏB-MMT-C' yields the A-then-C path test
            // or the B-then-C path test.
            for (int index = 0; index < tests.Count; index++)
            {
                if (index > 0)
                {
                    test += " or ";
                }

                test += tests[index];
            }

            return test;
        }

        /// <summary>
        /// Builds the tests used in SectionChooser's when clauses. It splits on '-MMT-' and 'Ï' as
        /// BuildMultipleFilterXPath does, but each combination becomes a call
        /// mm:TestForSectionMatch($FilterTitle, $FilterCode, 'names', depth). In that call, names
        /// rejoins the chosen alternatives with '-MMT-'. Here depth, not the string, decides how
        /// many levels are combined.
        /// </summary>
        private static string BuildMultipleFilterTest(string filters, int depth)
        {
            string test = "";
            string[] splits = filters.Split(new string[] { "-MMT-" }, StringSplitOptions.None);
            string[] filterParts = new string[0];
            string[] subsectionFilterParts = new string[0];
            string[] subsubsectionFilterParts = new string[0];

            if (splits.Length > 0)
            {
                filterParts = splits[0].Split('Ï');
                if (splits.Length > 1)
                {
                    subsectionFilterParts = splits[1].Split('Ï');
                    if (splits.Length > 2)
                    {
                        subsubsectionFilterParts = splits[2].Split('Ï');
                    }
                }
            }

            List<string> tests = new List<string>();

            foreach (string name in filterParts)
            {
                // Example: 'AÏB-MMT-C' with depth 2 gives mm:TestForSectionMatch($FilterTitle,
                // $FilterCode, 'A-MMT-C', 2), or-joined with the same call for 'B-MMT-C'. With
                // depth 1, only the first level is used, giving one call each for 'A' and 'B'.
                if (depth > 1)
                {
                    // If depth asks for a level the string lacks, that level's array stays empty.
                    // This name then adds no call, and the whole result can be an empty string.
                    foreach (string name2 in subsectionFilterParts)
                    {
                        if (depth > 2)
                        {
                            foreach (string name3 in subsubsectionFilterParts)
                            {
                                tests.Add("mm:TestForSectionMatch($FilterTitle, $FilterCode, '" + name + "-MMT-" + name2 + "-MMT-" + name3 + "', " + Convert.ToString(depth) + ")");
                            }
                        }
                        else
                        {
                            tests.Add("mm:TestForSectionMatch($FilterTitle, $FilterCode, '" + name + "-MMT-" + name2 + 
                                "', " + Convert.ToString(depth) + ")");
                        }
                    }
                }
                else
                {
                    tests.Add("mm:TestForSectionMatch($FilterTitle, $FilterCode, '" + name + "', " + Convert.ToString(depth) + ")");
                }
            }

            for (int index = 0; index < tests.Count; index++)
            {
                if (index > 0)
                {
                    test += " or ";
                }

                test += tests[index];
            }

            return test;
        }
        
        private static string SectionTest(string filter)
        {
            // Upper-casing first makes the 'filterless' check below case-insensitive, and makes
            // the name match codes and titles in any case.
            filter = filter.ToUpper();

            if (filter.Equals("") || filter.ToLower().Equals("filterless"))
            {
                // Used alone, cda:section[1] is a positional predicate that picks the first
                // cda:section in each component. With content or title tests appended, it becomes
                // 1 and (...), where the number counts as true.
                return "1";
            }

            return "cda:code/upper-case(@code)='" + filter + "' or upper-case(cda:title)='" + filter + "'";
        }

        /// <summary>
        /// Returns the first child of parent whose concatenated filter is 'FilterlessSub' or ends
        /// with '-MMT-'. It returns parent itself when no child matches, including when parent has
        /// no children.
        /// </summary>
        private static Template FindFilterless(Template parent)
        {
            for (int index = 0; index < parent.SubSectionTemplateCount; index++)
            {
                Template temp = parent.GetSubsectionTemplate(index);
                if (temp.GetConcatFilter().Equals("FilterlessSub") || temp.GetConcatFilter().EndsWith("-MMT-"))
                {
                    return temp;
                }
            }

            return parent;
        }
    }
}

/*
 * Builds fixed XSLT 2.0 templates and functions, each returned as a new Template named after its
 * content, for a stylesheet that walks CDA clinical documents. CdaSectionOrdering loops over
 * top-level sections and calls output_Sections. Paragraph, List and Table each pass the same
 * parameter set on to output_Sections_Bodies, changing only Context, Type and the list or table
 * position values. The mm-prefixed functions and the outputText and repeatTab templates are
 * helpers for token-based section matching, runs of sibling sections, CDA timestamp conversion,
 * repeated characters or Word tabs, line breaks as Word breaks, and blank-title suppression. Every
 * template or function called by name here must be present in the same stylesheet for it to
 * compile.
 */
namespace Publish.Xsl
{
    using System;

    internal static class StaticTemplates
    {
        /// <summary>
        /// requiresBody and requiresTitle each add an " and ..." clause to the section predicate,
        /// so with both false only sections whose code is not 9001 are visited.
        /// </summary>
        internal static Template CdaSectionOrdering(bool requiresBody, bool requiresTitle)
        {
            Template template1 = new Template("CdaSectionOrdering");
            template1.AppendLine("<xsl:template name=\"CdaSectionOrdering\" match=\"cda:ClinicalDocument\">");
            string text1 = "";
            string text2 = "";
            if (requiresBody)
            {
                // A section is kept only if some cda:content text whose styleCode contains neither
                // HIDDEN nor BOOKMARK, in any case, is non-empty. That text may be in the
                // section's own text or in nested components whose section code is not 9001.
                text1 = " and (string-length(string-join(cda:text//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0 or string-length(string-join(cda:component[not(cda:section/cda:code/@code='9001')]//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0)";
            }
            if (requiresTitle)
            {
                // The title must be non-empty after normalize-space, so a title of only spaces
                // counts as missing; > is written as &gt; inside the attribute.
                text2 = " and (string-length(normalize-space(cda:title)) &gt; 0)";
            }
            template1.AppendLine("<xsl:for-each select=\"./cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/cda:section[not(cda:code/@code='9001') " + text1 + text2 + "]\">");
            template1.AppendLine("<xsl:call-template name=\"output_Sections\">");
            template1.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            // An empty title or code is passed as '0' rather than ''. Non-empty ones are
            // upper-cased, so later comparisons ignore case.
            template1.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"if (string(./cda:title/text()) = '') then ('0') else (upper-case(./cda:title/text()))\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"if (string(./cda:code/@code) = '') then ('0') else (upper-case(./cda:code/@code))\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"0\"/>");
            template1.AppendLine("<xsl:with-param name=\"Filterless\" select=\"true()\"/>");
            // position() counts only the filtered sections, so the third section kept yields
            // 'Filterless.3' even if sections with code 9001 came before it.
            template1.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"concat('Filterless', '.', string(position()))\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"position()\"/>");
            template1.AppendLine("<xsl:with-param name=\"LastSection\" select=\"false()\"/>");
            template1.AppendLine("</xsl:call-template>");
            template1.AppendLine("</xsl:for-each>");
            template1.AppendLine("</xsl:template>");
            return template1;
        }

        /// <summary>
        /// Forwards every received parameter unchanged to output_Sections_Bodies, replacing only
        /// Context with the paragraph's cda:content children and Type with 'paragraph'.
        /// </summary>
        internal static Template Paragraph()
        {
            Template template1 = new Template("Paragraph");
            template1.AppendLine("<xsl:template name=\"Paragraph\" match=\"cda:paragraph\">");
            template1.AppendLine("<xsl:param name=\"Context\" />");
            template1.AppendLine("<xsl:param name=\"FilterTitle\" />");
            template1.AppendLine("<xsl:param name=\"FilterCode\" />");
            template1.AppendLine("<xsl:param name=\"SectionDepth\" />");
            template1.AppendLine("<xsl:param name=\"Type\" />");
            template1.AppendLine("<xsl:param name=\"ListDepth\" />");
            template1.AppendLine("<xsl:param name=\"trNum\" />");
            template1.AppendLine("<xsl:param name=\"tdNum\" />\t");
            template1.AppendLine("<xsl:param name=\"Filterless\" />\t");
            template1.AppendLine("<xsl:param name=\"Format\" />\t");
            template1.AppendLine("<xsl:param name=\"SectionIndex\" />\t");
            template1.AppendLine("<xsl:param name=\"SectionPosition\" />\t");
            template1.AppendLine("<xsl:param name=\"LastSection\" />\t");

            template1.AppendLine("<xsl:call-template name=\"output_Sections_Bodies\">");
            template1.AppendLine("<xsl:with-param name=\"Context\" select=\"./cda:content\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"$FilterTitle\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"$FilterCode\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template1.AppendLine("<xsl:with-param name=\"Type\" select=\"'paragraph'\"/>");
            template1.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>");
            template1.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trNum\"/>");
            template1.AppendLine("<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>");
            template1.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template1.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template1.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template1.AppendLine("</xsl:call-template>");
            template1.AppendLine("</xsl:template>");
            return template1;
        }

        internal static Template List()
        {
            Template template1 = new Template("List");
            template1.AppendLine("<xsl:template name=\"List\" match=\"cda:list\">");
            template1.AppendLine("<xsl:param name=\"Context\" />");
            template1.AppendLine("<xsl:param name=\"FilterTitle\" />");
            template1.AppendLine("<xsl:param name=\"FilterCode\" />");
            template1.AppendLine("<xsl:param name=\"SectionDepth\" />");
            template1.AppendLine("<xsl:param name=\"Type\" />");
            template1.AppendLine("<xsl:param name=\"ListDepth\" />");
            template1.AppendLine("<xsl:param name=\"trNum\" />");
            template1.AppendLine("<xsl:param name=\"tdNum\" />\t");
            template1.AppendLine("<xsl:param name=\"Filterless\" />\t");
            template1.AppendLine("<xsl:param name=\"Format\" />\t");
            template1.AppendLine("<xsl:param name=\"SectionIndex\" />\t");
            template1.AppendLine("<xsl:param name=\"SectionPosition\" />\t");
            template1.AppendLine("<xsl:param name=\"LastSection\" />\t");

            // Items are kept only if they hold visible content text by the same HIDDEN and
            // BOOKMARK rule as CdaSectionOrdering, and position() and last() count only kept
            // items. With three items where the middle one has only hidden text, the call runs
            // twice, with ListItemIndex 1 and 2 and ListItemLast 2.
            template1.AppendLine("<xsl:for-each select=\"./cda:item[string-length(string-join(.//cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(),''))>0]\">");
            template1.AppendLine("<xsl:call-template name=\"output_Sections_Bodies\">");
            template1.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"$FilterTitle\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"$FilterCode\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template1.AppendLine("<xsl:with-param name=\"Type\" select=\"'list'\"/>");
            // ListDepth is passed on as one more than received, so each pass through this template
            // deepens it by one.
            template1.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth+1\"/>");
            template1.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trNum\"/>");
            template1.AppendLine("<xsl:with-param name=\"tdNum\" select=\"$tdNum\"/>");
            template1.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template1.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template1.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template1.AppendLine("<xsl:with-param name=\"ListItemIndex\" select=\"position()\"/>");
            template1.AppendLine("<xsl:with-param name=\"ListItemLast\" select=\"last()\"/>");
            template1.AppendLine("</xsl:call-template>");
            template1.AppendLine("</xsl:for-each>");
            template1.AppendLine("</xsl:template>");
            return template1;
        }

        /// <summary>
        /// Visits only rows under cda:tbody, then each cell of a row, calling
        /// output_Sections_Bodies once per cell with Type 'table'.
        /// </summary>
        internal static Template Table()
        {
            Template template1 = new Template("Table");
            template1.AppendLine("<xsl:template name=\"Table\" match=\"cda:table\">");
            template1.AppendLine("<xsl:param name=\"Context\" />");
            template1.AppendLine("<xsl:param name=\"FilterTitle\" />");
            template1.AppendLine("<xsl:param name=\"FilterCode\" />");
            template1.AppendLine("<xsl:param name=\"SectionDepth\" />");
            template1.AppendLine("<xsl:param name=\"Type\" />");
            template1.AppendLine("<xsl:param name=\"ListDepth\" />");
            template1.AppendLine("<xsl:param name=\"trNum\" />");
            template1.AppendLine("<xsl:param name=\"tdNum\" />\t");
            template1.AppendLine("<xsl:param name=\"Filterless\" />\t");
            template1.AppendLine("<xsl:param name=\"Format\" />\t");
            template1.AppendLine("<xsl:param name=\"SectionIndex\" />\t");
            template1.AppendLine("<xsl:param name=\"SectionPosition\" />\t");
            template1.AppendLine("<xsl:param name=\"LastSection\" />\t");

            template1.AppendLine("<xsl:for-each select=\"./cda:tbody/cda:tr\">");
            // The row number and last-row flag are captured before the inner loop, because inside
            // it position() and last() refer to cells, not rows.
            template1.AppendLine("<xsl:variable name=\"trCur\" select=\"position()\"/>");
            template1.AppendLine("<xsl:variable name=\"trEnd\" select=\"position()=last()\"/>");
            template1.AppendLine("<xsl:for-each select=\"./cda:td\">");
            template1.AppendLine("<xsl:call-template name=\"output_Sections_Bodies\">");
            template1.AppendLine("<xsl:with-param name=\"Context\" select=\".\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterTitle\" select=\"$FilterTitle\"/>");
            template1.AppendLine("<xsl:with-param name=\"FilterCode\" select=\"$FilterCode\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionDepth\" select=\"$SectionDepth\"/>");
            template1.AppendLine("<xsl:with-param name=\"Type\" select=\"'table'\"/>");
            template1.AppendLine("<xsl:with-param name=\"ListDepth\" select=\"$ListDepth\"/>");
            template1.AppendLine("<xsl:with-param name=\"trNum\" select=\"$trCur\"/>");
            template1.AppendLine("<xsl:with-param name=\"tdNum\" select=\"position()\"/>");
            template1.AppendLine("<xsl:with-param name=\"trLast\" select=\"$trEnd\"/>");
            // trLast and tdLast are booleans; in a body of 2 rows by 3 cells, the cell in row 2,
            // column 3 gets trNum 2, tdNum 3 and both flags true.
            template1.AppendLine("<xsl:with-param name=\"tdLast\" select=\"position()=last()\"/>");
            template1.AppendLine("<xsl:with-param name=\"Filterless\" select=\"$Filterless\"/>");
            template1.AppendLine("<xsl:with-param name=\"Format\" select=\"$Format\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionIndex\" select=\"$SectionIndex\"/>");
            template1.AppendLine("<xsl:with-param name=\"SectionPosition\" select=\"$SectionPosition\"/>");
            template1.AppendLine("<xsl:with-param name=\"LastSection\" select=\"$LastSection\"/>");
            template1.AppendLine("</xsl:call-template>");
            template1.AppendLine("</xsl:for-each>");
            template1.AppendLine("</xsl:for-each>");
            template1.AppendLine("</xsl:template>");
            return template1;
        }

        /// <summary>
        /// Returns true when the test string's token at testDepth is empty, or equals the title
        /// token or the code token at the same depth. Tokens are separated by '-MMT-' and counted
        /// from 1.
        /// </summary>
        internal static Template TestForSectionMatch()
        {
            Template template1 = new Template("TestForSectionMatch");
            template1.AppendLine("<xsl:function name=\"mm:TestForSectionMatch\">");
            template1.AppendLine("<xsl:param name=\"filterTitles\"/>");
            template1.AppendLine("<xsl:param name=\"filterCodes\"/>");
            template1.AppendLine("<xsl:param name=\"test\"/>");
            template1.AppendLine("<xsl:param name=\"testDepth\"/>");

            template1.AppendLine("<xsl:variable name=\"titleToken\" select=\"string(tokenize($filterTitles, '-MMT-')[$testDepth])\"/>");
            template1.AppendLine("<xsl:variable name=\"codeToken\" select=\"string(tokenize($filterCodes, '-MMT-')[$testDepth])\"/>");
            // string() of an empty sequence is '', so a depth past the last test token also counts
            // as a match. For test 'A-MMT-B' at depth 2 the token is 'B', which matches when the
            // second title token or the second code token is 'B'.
            template1.AppendLine("<xsl:variable name=\"testToken\" select=\"string(tokenize($test, '-MMT-')[$testDepth])\"/>");

            template1.AppendLine("<xsl:choose>");
            template1.AppendLine("<xsl:when test=\"$testToken=''\">");
            template1.AppendLine("<xsl:sequence select=\"true()\"/>");
            template1.AppendLine("</xsl:when>");
            template1.AppendLine("<xsl:when test=\"$testToken=$titleToken\">");
            template1.AppendLine("<xsl:sequence select=\"true()\"/>");
            template1.AppendLine("</xsl:when>");
            template1.AppendLine("<xsl:when test=\"$testToken=$codeToken\">");
            template1.AppendLine("<xsl:sequence select=\"true()\"/>");
            template1.AppendLine("</xsl:when>");
            template1.AppendLine("<xsl:otherwise>");
            template1.AppendLine("<xsl:sequence select=\"false()\"/>");
            template1.AppendLine("</xsl:otherwise>");
            template1.AppendLine("</xsl:choose>");

            template1.AppendLine("</xsl:function>");
            return template1;
        }

        internal static Template OutputText()
        {
            Template template1 = new Template("OutputText");
            template1.AppendLine("<xsl:template name=\"outputText\">");
            template1.AppendLine("<xsl:param name=\"text\"/>");
            // After XML parsing the pattern reads as a line feed, <br/> or <br>, so the text is
            // split at any of these.
            template1.AppendLine("<xsl:variable name=\"split\" select=\"tokenize($text, '(&#xA;)|(&lt;br/&gt;)|(&lt;br&gt;)')\"/>");
            template1.AppendLine("<xsl:for-each select=\"$split\">");
            template1.AppendLine("<xsl:if test=\"not(position()=1)\">");
            // Each piece after the first is preceded by unescaped markup that closes the current
            // w:t, adds a w:br and opens a space-preserving w:t, so 'a<br/>b' becomes a, the break
            // markup, then b. The caller must already be inside an open w:t for the result to stay
            // well formed.
            template1.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[</w:t><w:br/><w:t xml:space=\"preserve\">]]></xsl:text>");
            template1.AppendLine("</xsl:if>");
            template1.AppendLine("<xsl:value-of select=\".\"/>");
            template1.AppendLine("</xsl:for-each>");
            template1.AppendLine("</xsl:template>");
            return template1;
        }

        internal static Template RepeatChar()
        {
            Template template1 = new Template("RepeatChar");
            template1.AppendLine("<!-- returns a string of x number of a specific char -->");
            template1.AppendLine("<xsl:function name=\"mm:repeatChar\">");
            template1.AppendLine("<xsl:param name=\"char\"/>");
            template1.AppendLine("<xsl:param name=\"amount\"/>");
            // $amount[1] takes the first item if a sequence is passed, and recursion stops at
            // zero: amount 3 with '-' gives '---', and zero or a negative amount gives nothing.
            template1.AppendLine("<xsl:if test=\"$amount[1] > 0\">");
            template1.AppendLine("<xsl:value-of select=\"concat( $char , mm:repeatChar($char, $amount[1] - 1) )\"/>");
            template1.AppendLine("</xsl:if>");
            template1.AppendLine("</xsl:function>");
            return template1;
        }

        internal static Template RepeatTab()
        {
            // The Template name starts with a lower-case letter, unlike the others here, so
            // exact-name lookups must use "repeatTab".
            Template template1 = new Template("repeatTab");
            template1.AppendLine("<!-- outputs a string of x number of a word tabs -->");
            template1.AppendLine("<xsl:template name=\"repeatTab\">");
            template1.AppendLine("<xsl:param name=\"amount\"/>");
            template1.AppendLine("<xsl:if test=\"$amount[1] > 0\">");
            // Emits one unescaped w:tab per recursion step, so amount 2 yields two tab elements
            // and zero or less yields none.
            template1.AppendLine("<xsl:text disable-output-escaping=\"yes\"><![CDATA[<w:tab/>]]></xsl:text>");
            template1.AppendLine("<xsl:call-template name=\"repeatTab\">");
            template1.AppendLine("<xsl:with-param name=\"amount\" select=\"$amount[1] - 1\"/>");
            template1.AppendLine("</xsl:call-template>");
            template1.AppendLine("</xsl:if>");
            template1.AppendLine("</xsl:template>");
            return template1;
        }

        /// <summary>
        /// Turns a CDA timestamp of the form YYYYMMDDHHMMSS, possibly shortened, into a
        /// YYYY-MM-DDTHH:MM:SS string.
        /// </summary>
        internal static Template CdaToDateTime()
        {
            Template template1 = new Template("CdaToDateTime");
            template1.AppendLine("<xsl:function name=\"mm:cdaToDateTime\">");
            template1.AppendLine("<xsl:param name=\"cdaDate\"/>");
            // Year '0000' becomes '0001', and month or day '00' becomes '01'; hours and minutes
            // are copied as given. A four-character value gains '-01-01T00:00:00', an
            // eight-character one gains 'T00:00:00', a twelve-character one gains ':00' for
            // seconds, and an empty value yields '0001-01-01T00:00:00'.
            template1.AppendLine("<xsl:value-of select=\"if (string-length($cdaDate) &gt; 0) then (concat(if (substring($cdaDate,1,4)='0000') then ('0001') else (substring($cdaDate,1,4)) , if (string-length($cdaDate) &gt; 4) then (concat('-' , if (substring($cdaDate,5,2)='00') then ('01') else (substring($cdaDate,5,2)), '-' , if (substring($cdaDate,7,2)='00') then ('01')else substring($cdaDate,7,2), 'T' , if (string-length($cdaDate) &gt; 8) then (concat(substring($cdaDate,9,2) , ':' , substring($cdaDate,11,2) , ':' , if (string-length($cdaDate) &gt; 12) then (substring($cdaDate,13,2)) else ('00'))) else ('00:00:00'))) else ('-01-01T00:00:00'))) else ('0001-01-01T00:00:00')\"/>");
            template1.AppendLine("</xsl:function>");
            return template1;
        }

        /// <summary>
        /// Returns the first Context section followed by sections found recursively after its
        /// parent. The walk stops before the first later section for which mm:TestForSectionMatch
        /// with Root is true, and First set to true lets the starting section through even if it
        /// matches.
        /// </summary>
        internal static Template GetSiblings()
        {
            Template template1 = new Template("GetSiblings");
            template1.AppendLine("<xsl:function name=\"mm:GetSiblings\">");
            template1.AppendLine("<xsl:param name=\"Root\"/>");
            template1.AppendLine("<xsl:param name=\"Context\"/>");
            template1.AppendLine("<xsl:param name=\"First\"/>");
            template1.AppendLine("<xsl:if test=\"count($Context)>0\">");
            template1.AppendLine("<xsl:if test=\"$First or not(mm:TestForSectionMatch($Root, $Context[1]))\">");
            // Only $Context[1] is used per step. The recursive call receives the cda:section
            // children of every following sibling of the parent and again takes just the first, so
            // the walk moves one component at a time until the list empties or a match ends it.
            template1.AppendLine("<xsl:sequence select=\"$Context[1], mm:GetSiblings($Root, $Context[1]/../following-sibling::*/cda:section, false())\"/>");
            template1.AppendLine("</xsl:if>");
            template1.AppendLine("</xsl:if>");
            template1.AppendLine("</xsl:function>");
            return template1;
        }

        /// <summary>
        /// Returns an empty result for a title that is empty or only whitespace, and the title's
        /// string value otherwise.
        /// </summary>
        internal static Template GetTitle()
        {
            Template template1 = new Template("GetTitle");
            template1.AppendLine("<xsl:function name=\"mm:GetTitle\">");
            template1.AppendLine("<xsl:param name=\"title\"/>");
            template1.AppendLine("<xsl:choose>");
            template1.AppendLine("<xsl:when test=\"normalize-space($title) = ''\"/>");
            template1.AppendLine("<xsl:otherwise>");
            template1.AppendLine("<xsl:value-of select=\"$title\"/>");
            template1.AppendLine("</xsl:otherwise>");
            template1.AppendLine("</xsl:choose>");
            template1.AppendLine("</xsl:function>");
            return template1;
        }
    }
}

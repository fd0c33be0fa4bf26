/*
 * Generates XSLT 2.0 markup that renders the rows of a CDA table as a fixed-width text table, with
 * each output line as its own WordprocessingML paragraph. GetDynamicTemplates parses a column
 * configuration and a style name, then builds a per-filter table template and a recursive per-line
 * cell template. Both templates embed the shared startRow string, which GetDynamicTemplates first
 * refills with the configured font and size, so that step must run before either template is
 * built. GetStaticTemplates builds the filter-independent functions those templates call:
 * mm:buildOutput wraps each cell's text into lines through mm:wrapCell and mm:shrinkToLastSpace,
 * mm:getRowHeight finds the tallest cell, and the three align functions pad a line to its column's
 * width. Columns line up because frame rows and text lines both spend each column's configured
 * Width in characters, plus one border character between columns.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Publish.Xsl
{
    /// <summary>
    /// All members are static; startRow is the only field reassigned, and the character fields are
    /// read by PlainTextTableStart and OutputCell when they build markup.
    /// </summary>
    static class PlainTextTables
    {
        /// <summary>
        /// Border style chosen from the type string in GetDynamicTemplates. SPACES, ASCII and FANCY
        /// draw top, middle and bottom frame rows plus vertical dividers from their own character
        /// set. BORDERLESS and WORD draw no frame rows and put no divider characters between cells,
        /// so only padding separates the columns.
        /// </summary>
        internal enum TableType
        {
            SPACES,
            ASCII,
            FANCY,
            BORDERLESS,
            WORD
        }
        #region Constants
        /// <summary>
        /// Fancy style: double-line box-drawing characters for the outer frame and single-line ones
        /// for the inner dividers, with the edge junctions mixing both so the inner lines meet the
        /// outer frame.
        /// </summary>
        static char FANCY_VERTICAL =            '║';
        static char FANCY_HORIZONTAL =          '═';
        static char FANCY_VERTICAL_CENTER =     '│';
        static char FANCY_HORIZONTAL_CENTER =   '─';
        static char FANCY_LOWER_LEFT =          '╚';
        static char FANCY_UPPER_LEFT =          '╔';
        static char FANCY_UPPER_RIGHT =         '╗';
        static char FANCY_LOWER_RIGHT =         '╝';
        static char FANCY_LEFT_CROSS =          '╟';
        static char FANCY_RIGHT_CROSS =         '╢';
        static char FANCY_UPPER_CROSS =         '╤';
        static char FANCY_LOWER_CROSS =         '╧';
        static char FANCY_CENTER_CROSS =        '┼';

        /// <summary>
        /// ASCII style, selected by the "127" type string: the two top corners are spaces, the
        /// bottom corners and the left and right edge junctions are '|', and every inner junction
        /// is '+'.
        /// </summary>
        static char ASCII_VERTICAL =            '|';
        static char ASCII_HORIZONTAL =          '-';
        static char ASCII_VERTICAL_CENTER =     '|';
        static char ASCII_HORIZONTAL_CENTER =   '-';
        static char ASCII_LOWER_LEFT =          '|';
        static char ASCII_UPPER_LEFT =          ' ';
        static char ASCII_UPPER_RIGHT =         ' ';
        static char ASCII_LOWER_RIGHT =         '|';
        static char ASCII_LEFT_CROSS =          '|';
        static char ASCII_RIGHT_CROSS =         '|';
        static char ASCII_UPPER_CROSS =         '+';
        static char ASCII_LOWER_CROSS =         '+';
        static char ASCII_CENTER_CROSS =        '+';

        /// <summary>
        /// Spaces style: every position is a space, so frame rows and dividers still take up their
        /// columns and the text lands where it would in a drawn table, but nothing visible is
        /// printed.
        /// </summary>
        static char SPACES_VERTICAL =            ' ';
        static char SPACES_HORIZONTAL =          ' ';
        static char SPACES_VERTICAL_CENTER =     ' ';
        static char SPACES_HORIZONTAL_CENTER =   ' ';
        static char SPACES_LOWER_LEFT =          ' ';
        static char SPACES_UPPER_LEFT =          ' ';
        static char SPACES_UPPER_RIGHT =         ' ';
        static char SPACES_LOWER_RIGHT =         ' ';
        static char SPACES_LEFT_CROSS =          ' ';
        static char SPACES_RIGHT_CROSS =         ' ';
        static char SPACES_UPPER_CROSS =         ' ';
        static char SPACES_LOWER_CROSS =         ' ';
        static char SPACES_CENTER_CROSS =        ' ';
        #endregion

        /// <summary>
        /// Opening markup of one output line: a paragraph with no space after and single line
        /// spacing (240 with the auto rule), then a run whose w:t preserves runs of spaces. ^FONT^
        /// and ^SIZE^ are placeholders; w:sz counts half-points, so a size of "20" gives 10 point.
        /// Column widths are counted in characters, so the text only lines up in a fixed-width
        /// font.
        /// </summary>
        static String startRow = "<w:p>" +
                                         "<w:pPr>" +
                                             "<w:spacing w:after=\"0\" w:line=\"240\" w:lineRule=\"auto\"/>" +
                                             "<w:rPr>" +
                                                 "<w:rFonts w:ascii=\"^FONT^\" w:hAnsi=\"^FONT^\" w:cs=\"^FONT^\"/>" +
                                                 "<w:sz w:val=\"^SIZE^\"/>" +
                                                 "<w:szCs w:val=\"^SIZE^\"/>" +
                                             "</w:rPr>" +
                                         "</w:pPr>" +
                                         "<w:r>" + 
                                             "<w:rPr>" + 
                                                 "<w:rFonts w:ascii=\"^FONT^\" w:hAnsi=\"^FONT^\" w:cs=\"^FONT^\"/>" + 
                                                 "<w:sz w:val=\"^SIZE^\"/>" + 
                                                 "<w:szCs w:val=\"^SIZE^\"/>" + 
                                             "</w:rPr>" + 
                                             "<w:t xml:space=\"preserve\">";

        /// <summary>
        /// Closes the text, run and paragraph opened by startRow; every line the templates emit
        /// sits between startRow and endRow.
        /// </summary>
        static String endRow = "</w:t></w:r></w:p>";

        #region Method: GetDynamicTemplates
        /*
         * O/P: template containing entire plain text table implemetation
         */
        internal static Template GetDynamicTemplates(Output output, String filter, String type, String configuration)
        {
            // restore the row start with placeholders, then fill in the font and size
            startRow = "<w:p>" +
                           "<w:pPr>" +
                               "<w:spacing w:after=\"0\" w:line=\"240\" w:lineRule=\"auto\"/>" +
                               "<w:rPr>" +
                                   "<w:rFonts w:ascii=\"^FONT^\" w:hAnsi=\"^FONT^\" w:cs=\"^FONT^\"/>" +
                                   "<w:sz w:val=\"^SIZE^\"/>" +
                                   "<w:szCs w:val=\"^SIZE^\"/>" +
                               "</w:rPr>" +
                           "</w:pPr>" +
                           "<w:r>" +
                               "<w:rPr>" +
                                   "<w:rFonts w:ascii=\"^FONT^\" w:hAnsi=\"^FONT^\" w:cs=\"^FONT^\"/>" +
                                   "<w:sz w:val=\"^SIZE^\"/>" +
                                   "<w:szCs w:val=\"^SIZE^\"/>" +
                               "</w:rPr>" +
                               "<w:t xml:space=\"preserve\">";
            // The reassignment above is needed because startRow is shared static state: once
            // replaced, the placeholders are gone, so a later call with another font would
            // otherwise keep the first call's values. Replace swaps every occurrence, here six
            // font and four size placeholders.
            startRow = startRow.Replace("^FONT^", output.PlainTextTableFont);
            startRow = startRow.Replace("^SIZE^", output.PlainTextTableSize);

            TableType enumType;
            // Matching is exact and case-sensitive: "space", "127", "fancy" and "borderless" pick
            // their styles, and any other string, "Space" included, falls through to WORD.
            if (type.Equals("space"))
                enumType = TableType.SPACES;
            else if (type.Equals("127"))
                enumType = TableType.ASCII;
            else if (type.Equals("fancy"))
                enumType = TableType.FANCY;
            else if (type.Equals("borderless"))
                enumType = TableType.BORDERLESS;
            else
                enumType = TableType.WORD;
            // Both templates built below read this same column list and embed startRow, so they
            // must be built after startRow is filled in above.
            List<TableRow> rows = ParseConfig(configuration);
            // The Template is named PlainTextTables_ plus the filter; the XSL template to call
            // inside it is named PlainTextTable_ plus the filter, and outputCell_ plus the filter
            // is the recursive helper that template calls.
            Template t = new Template("PlainTextTables_" + filter);
            t.AppendLine(PlainTextTableStart(filter, enumType, rows));
            t.AppendLine(OutputCell(filter, enumType, rows));
            return t;
        }
        #endregion

        #region Enum: Align
        /// <summary>
        /// Horizontal placement of text within a column's text width; OutputCell writes it into the
        /// stylesheet as the words LEFT, CENTER or RIGHT.
        /// </summary>
        internal enum Align
        {
            LEFT,
            CENTER,
            RIGHT
        }
        #endregion

        #region Struct: TableRow
        /// <summary>
        /// Settings for one configured column, parsed by ParseConfig from one '#'-separated entry.
        /// </summary>
        struct TableRow
        {
            /// <summary>
            /// Total characters the column takes on every line, padding included; the text itself
            /// gets Width minus twice Padding, so 20 with Padding 2 leaves 16.
            /// </summary>
            public int Width;
            /// <summary>
            /// Spaces printed on each side of the text, between the text and the dividers.
            /// </summary>
            public int Padding;
            public Align Alignment;
        }
        #endregion

        #region Method: GetStaticTemplates
        /*
         * O/P: returns the static(same regardless of config) functions/templates of the plain text table
         */
        internal static Template GetStaticTemplates()
        {
            // These functions do not depend on filter, style or configuration, so one copy can
            // serve every dynamic table template, which calls them by their mm: names.
            Template t = new Template("StaticPlainTextTables");
            t.AppendLine(BuildOutput());
            t.AppendLine(GetRowHeight());
            t.AppendLine(WrapCell());
            t.AppendLine(ShrinkToLastSpace());
            t.AppendLine(AlignLeft());
            t.AppendLine(AlignCenter());
            t.AppendLine(AlignRight());
            return t;
        }
        #endregion

        #region Method: PlainTextTableStart
        /*
         * I/P: filter(template name), type(border style), column configuration
         * O/P: template calls to start the table, sets up the top of the table, then call OutputCell to drop in the cda data
         * 
         */
        private static String PlainTextTableStart(String filter, TableType type, List<TableRow> rows)
        {
            // Builds the entry template. It declares per-column text widths, paddings and the
            // style's border characters as XSL variables, then draws the top frame. For each tbody
            // row it calls the cell template and draws a separator between rows, then finishes
            // with the bottom frame. The context node must be the table element holding cda:tbody;
            // rows outside tbody are not read.
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:template name=\""+"PlainTextTable_" + filter+"\">");
            // maxWidths holds one item per configured column with its text width, Width minus
            // twice Padding, read in XSL as $maxWidths/item[n] counting from 1. For the
            // configuration "20;L;2#8;R;1" the items are 16 and 6.
            sb.Append("<xsl:variable name=\"maxWidths\">");
            for (int i = 0; i < rows.Count; i++)
            {
                sb.Append("<item>");
                sb.Append(Convert.ToString(rows[i].Width - rows[i].Padding * 2));
                sb.Append("</item>");
            }
            sb.Append("</xsl:variable>");

            // padding holds each column's Padding in the same order. Its item count also clamps
            // column positions, so cells past the last configured column reuse that column's
            // settings; with two configured columns, a fourth cell uses item 2.
            sb.Append("<xsl:variable name=\"padding\">");
            for (int i = 0; i < rows.Count; i++)
            {
                sb.Append("<item>");
                sb.Append(Convert.ToString(rows[i].Padding));
                sb.Append("</item>");
            }
            sb.Append("</xsl:variable>");

            // Each drawn style defines the same eleven variable names, and the frame-drawing
            // markup below refers only to these names, so a new drawn style needs all eleven.
            // Vertical dividers on text lines are not variables; OutputCell writes those
            // characters directly.
            if (type == TableType.ASCII)
            {
                sb.Append("<xsl:variable name=\"TopBottomBar\" select=\"'"+ASCII_HORIZONTAL+"'\"/>");
                sb.Append("<xsl:variable name=\"CenterBar\" select=\"'" + ASCII_HORIZONTAL_CENTER + "'\"/>");
                sb.Append("<xsl:variable name=\"UpperLeftCorner\" select=\"'" + ASCII_UPPER_LEFT + "'\"/>");
                sb.Append("<xsl:variable name=\"LowerLeftCorner\" select=\"'" + ASCII_LOWER_LEFT + "'\"/>");
                sb.Append("<xsl:variable name=\"UpperRightCorner\" select=\"'" + ASCII_UPPER_RIGHT + "'\"/>");
                sb.Append("<xsl:variable name=\"LowerRightCorner\" select=\"'" + ASCII_LOWER_RIGHT + "'\"/>");
                sb.Append("<xsl:variable name=\"BottomCross\" select=\"'" + ASCII_LOWER_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"TopCross\" select=\"'" + ASCII_UPPER_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"LeftCross\" select=\"'" + ASCII_LEFT_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"RightCross\" select=\"'" + ASCII_RIGHT_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"CenterCross\" select=\"'" + ASCII_CENTER_CROSS + "'\"/>");
            }
            else if (type == TableType.FANCY)
            {
                sb.Append("<xsl:variable name=\"TopBottomBar\" select=\"'" + FANCY_HORIZONTAL + "'\"/>");
                sb.Append("<xsl:variable name=\"CenterBar\" select=\"'" + FANCY_HORIZONTAL_CENTER+ "'\"/>");
                sb.Append("<xsl:variable name=\"UpperLeftCorner\" select=\"'" + FANCY_UPPER_LEFT + "'\"/>");
                sb.Append("<xsl:variable name=\"LowerLeftCorner\" select=\"'" + FANCY_LOWER_LEFT + "'\"/>");
                sb.Append("<xsl:variable name=\"UpperRightCorner\" select=\"'" + FANCY_UPPER_RIGHT + "'\"/>");
                sb.Append("<xsl:variable name=\"LowerRightCorner\" select=\"'" + FANCY_LOWER_RIGHT + "'\"/>");
                sb.Append("<xsl:variable name=\"BottomCross\" select=\"'" + FANCY_LOWER_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"TopCross\" select=\"'" + FANCY_UPPER_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"LeftCross\" select=\"'" + FANCY_LEFT_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"RightCross\" select=\"'" + FANCY_RIGHT_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"CenterCross\" select=\"'" + FANCY_CENTER_CROSS + "'\"/>");
            }
            else if (type == TableType.SPACES)
            {
                sb.Append("<xsl:variable name=\"TopBottomBar\" select=\"'" + SPACES_HORIZONTAL + "'\"/>");
                sb.Append("<xsl:variable name=\"CenterBar\" select=\"'" + SPACES_HORIZONTAL_CENTER + "'\"/>");
                sb.Append("<xsl:variable name=\"UpperLeftCorner\" select=\"'" + SPACES_UPPER_LEFT + "'\"/>");
                sb.Append("<xsl:variable name=\"LowerLeftCorner\" select=\"'" + SPACES_LOWER_LEFT + "'\"/>");
                sb.Append("<xsl:variable name=\"UpperRightCorner\" select=\"'" + SPACES_UPPER_RIGHT + "'\"/>");
                sb.Append("<xsl:variable name=\"LowerRightCorner\" select=\"'" + SPACES_LOWER_RIGHT + "'\"/>");
                sb.Append("<xsl:variable name=\"BottomCross\" select=\"'" + SPACES_LOWER_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"TopCross\" select=\"'" + SPACES_UPPER_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"LeftCross\" select=\"'" + SPACES_LEFT_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"RightCross\" select=\"'" + SPACES_RIGHT_CROSS + "'\"/>");
                sb.Append("<xsl:variable name=\"CenterCross\" select=\"'" + SPACES_CENTER_CROSS + "'\"/>");
            }
            else if (type == TableType.BORDERLESS)
            {
                // Borderless defines the corners and junctions as empty strings and no bars; the
                // frame rows that would use them are skipped below for this style, as they are for
                // WORD.
                sb.Append("<xsl:variable name=\"UpperLeftCorner\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"LowerLeftCorner\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"UpperRightCorner\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"LowerRightCorner\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"BottomCross\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"TopCross\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"LeftCross\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"RightCross\" select=\"''\"/>");
                sb.Append("<xsl:variable name=\"CenterCross\" select=\"''\"/>");
            }

            // Top frame row, written once per table. Each column gets its configured Width in
            // bars, with a junction between columns. In fancy style with widths 10 and 6 this
            // prints ╔, ten ═, ╤, six ═, ╗: 19 characters, the same length as the text lines. The
            // number of columns drawn comes from the cells of the first tbody row.
            if (type != TableType.BORDERLESS && type != TableType.WORD)
            {
                // The paragraph markup is output with escaping disabled so it comes out as
                // elements rather than literal text; the corner and bars that follow land inside
                // its w:t.
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA["+startRow+"]]></xsl:text>"); // top of the table
                sb.Append("<xsl:value-of select=\"$UpperLeftCorner\"/>");
                sb.Append("<xsl:for-each select=\"./cda:tbody/cda:tr[1]/cda:td\">"); // runs once for each cell(in the first row)
                sb.Append("<xsl:variable name=\"pos\" select=\"if (position() &gt; count($padding/item)) then (count($padding/item)) else (position())\"/>"); // gets the position increments, maxing at the max position possible (governed by the paddings array)
                // The count passed to mm:repeatChar is the text width plus twice the padding,
                // which equals the column's configured Width, the same span its text lines fill.
                sb.Append("<xsl:value-of select=\"mm:repeatChar($TopBottomBar, $maxWidths/item[$pos] + ($padding/item[$pos] * 2))\"/>");
                // No junction after the last cell; the right corner closes the row instead.
                sb.Append("<xsl:if test=\"not( position() = last() )\">");
                sb.Append("<xsl:value-of select=\"$TopCross\"/>");
                sb.Append("</xsl:if>");
                sb.Append("</xsl:for-each>");
                sb.Append("<xsl:value-of select=\"$UpperRightCorner\"/>");
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + endRow + "]]></xsl:text>");
            }



            // Each tbody row becomes one or more text lines. buildOutput wraps every cell into
            // lines against the column widths, and getRowHeight takes the largest line count, so
            // the cell template prints that many lines and shorter cells are filled with spaces.
            sb.Append("<xsl:for-each select=\"./cda:tbody/cda:tr\">");
            sb.Append("<xsl:call-template name=\"outputCell_" + filter + "\">"); // call the first output cell that's recursive at the end
            sb.Append("<xsl:with-param name=\"cellLines\" select=\"mm:buildOutput(. , $maxWidths)\"/>"); // get the cells contents
            // getRowHeight receives the same wrapped output, computed again from the row, starting
            // at cell 1 with a running maximum of 0.
            sb.Append("<xsl:with-param name=\"rowHeight\" select=\"mm:getRowHeight( mm:buildOutput(. , $maxWidths), 1, 0 )\"/>");
            sb.Append("<xsl:with-param name=\"maxWidths\" select=\"$maxWidths\"/>");
            sb.Append("<xsl:with-param name=\"padding\" select=\"$padding\"/>");
            // currentLine starts at 1; the cell template prints that line of every cell, then
            // calls itself for the next line.
            sb.Append("<xsl:with-param name=\"currentLine\" select=\"1\"/>");
            sb.Append("</xsl:call-template>");

            // print the cross for the middle
            sb.Append("<xsl:if test=\"not( position() = last() )\">"); // skip the cross on the last row
            // Separator between rows, drawn with CenterBar and inner junctions. Here the context
            // is the tr, so the separator follows the current row's cells, while the top and
            // bottom frames follow the first row; rows with different cell counts therefore give
            // separators of different lengths.
            if (type != TableType.BORDERLESS && type != TableType.WORD)
            {
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA["+startRow+"]]></xsl:text>");
                sb.Append("<xsl:value-of select=\"$LeftCross\"/>");
                sb.Append("<xsl:for-each select=\"./cda:td\">"); // runs once for each cell
                sb.Append("<xsl:variable name=\"pos\" select=\"if (position() &gt; count($padding/item)) then (count($padding/item)) else (position())\"/>"); // gets the position increments, maxing at the max position possible (governed by the paddings array)
                sb.Append("<xsl:value-of select=\"mm:repeatChar($CenterBar, $maxWidths/item[$pos] + ($padding/item[$pos] * 2) )\"/>");
                sb.Append("<xsl:if test=\"not( position() = last() )\">");
                sb.Append("<xsl:value-of select=\"$CenterCross\"/>");
                sb.Append("</xsl:if>");
                sb.Append("</xsl:for-each>");
                sb.Append("<xsl:value-of select=\"$RightCross\"/>");
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA["+endRow+"]]></xsl:text>");
            }
            sb.Append("</xsl:if>");//end of if
            sb.Append("</xsl:for-each>"); // runs once for each row in tbody


            // print the bottom
            if (type != TableType.BORDERLESS && type != TableType.WORD)
            {
                // The bottom frame mirrors the top: it uses the same per-column bar counts from
                // the first row, with the lower corners and BottomCross in place of the upper
                // ones.
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA["+startRow+"]]></xsl:text>");
                sb.Append("<xsl:value-of select=\"$LowerLeftCorner\"/>");
                sb.Append("<xsl:for-each select=\"./cda:tbody/cda:tr[1]/cda:td\">"); // runs once for each cell(in the first row)
                sb.Append("<xsl:variable name=\"pos\" select=\"if (position() &gt; count($padding/item)) then (count($padding/item)) else (position())\"/>"); // gets the position increments, maxing at the max position possible (governed by the paddings array)
                sb.Append("<xsl:value-of select=\"mm:repeatChar($TopBottomBar, $maxWidths/item[$pos] + ($padding/item[$pos] * 2))\"/>");
                sb.Append("<xsl:if test=\"not( position() = last() )\">");
                sb.Append("<xsl:value-of select=\"$BottomCross\"/>");
                sb.Append("</xsl:if>");
                sb.Append("</xsl:for-each>");
                sb.Append("<xsl:value-of select=\"$LowerRightCorner\"/>");
                sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[" + endRow + "]]></xsl:text>");
            }
            sb.Append("</xsl:template>");
            return sb.ToString();
        }
        #endregion

        #region Method: BuildOutput
        private static String BuildOutput()
        {
            // Generates mm:buildOutput, which turns one tr into an output element with one cell
            // per td, each holding one line element per wrapped line, such as output containing
            // cell with lines "hello" and "world". getRowHeight and the cell template both index
            // into this structure.
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:function name=\"mm:buildOutput\">");
            sb.Append("<xsl:param name=\"rowContext\"/>");
            sb.Append("<xsl:param name=\"maxWidths\"/>");
            sb.Append("<output>");
            sb.Append("<xsl:for-each select=\"$rowContext/cda:td\">"); // go through cells in the row
            sb.Append("<cell>");
            // Cell text joins the direct text nodes of the td's cda:content children, skipping any
            // whose styleCode contains HIDDEN or BOOKMARK in any letter case. Text placed directly
            // in the td, or nested deeper inside a content element, is not picked up. position()
            // is the td's place in its row, used as the column index for the width lookup.
            sb.Append("<xsl:for-each select=\"mm:wrapCell( string-join(./cda:content[not(contains(upper-case(@styleCode), 'HIDDEN') or contains(upper-case(@styleCode), 'BOOKMARK'))]/text(), '') , $maxWidths, position() )\">");
            sb.Append("<line>");
            sb.Append("<xsl:value-of select=\".\"/>");
            sb.Append("</line>");
            sb.Append("</xsl:for-each>");
            sb.Append("</cell>");
            sb.Append("</xsl:for-each>");
            sb.Append("</output>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: GetRowHeight
        private static String GetRowHeight()
        {
            // Generates mm:getRowHeight, a recursive maximum over the line counts of a buildOutput
            // result's cells, taking a 1-based cell index and the largest count so far. For cells
            // of 2, 5 and 3 lines, (1,0) recurses with (2,2), then (3,5); on the last cell 3 is
            // not larger, so 5 is returned.
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:function name=\"mm:getRowHeight\">");
            sb.Append("<xsl:param name=\"cellLines\"/> <!-- pass in the td elements -->");
            sb.Append("<xsl:param name=\"currentRow\"/><!--start with 1 -->");
            sb.Append("<xsl:param name=\"largestHeight\"/> <!-- start with 0 -->");
            sb.Append("<xsl:variable name=\"cellHeight\" select=\"count( $cellLines/cell[$currentRow]/* ) \"/>");
            sb.Append("<xsl:choose>");
            // Recursion ends only when the index equals the cell count, so the row must have at
            // least one cell.
            sb.Append("<xsl:when test=\"count($cellLines/cell) = $currentRow\"> <!--check if we're on the last cell -->");
            sb.Append("<xsl:choose>");
            sb.Append("<xsl:when test=\"$cellHeight &gt; $largestHeight\"> <!-- check if last one is the largest -->"); // &gt; means >
            sb.Append("<xsl:value-of select=\"$cellHeight\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise>");
            sb.Append("<xsl:value-of select=\"$largestHeight\"/> <!-- return the largest found -->");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise> <!-- not on last cell -->");
            sb.Append("<xsl:choose>");
            sb.Append("<xsl:when test=\"$cellHeight &gt; $largestHeight\"> <!-- check if this one is the largest, use it as the new largestheight -->");
            sb.Append("<xsl:value-of select=\"mm:getRowHeight($cellLines, $currentRow + 1, $cellHeight)\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise> <!-- this one was smaller, just use the same largestHeight and check next cell -->");
            sb.Append("<xsl:value-of select=\"mm:getRowHeight($cellLines, $currentRow + 1, $largestHeight)\"/>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: WrapCell
        private static String WrapCell()
        {
            // Generates mm:wrapCell, which splits a cell's text into lines no longer than the
            // column's text width and recurses on the rest after each line. If the character after
            // the first width characters is a space, the slice is taken whole; if the slice holds
            // no space, the word is hyphenated; otherwise the slice is cut back to its last space.
            StringBuilder sb = new StringBuilder();
            sb.Append("<!-- returns a sequence, each element is a separate horizonal line of data set to the max width -->");
            sb.Append("<xsl:function name=\"mm:wrapCell\">");
            sb.Append("<xsl:param name=\"cellData\"/>");
            sb.Append("<xsl:param name=\"maxWidths\"/>");
            sb.Append("<xsl:param name=\"position\"/>");
            // check if position is within the bounds of our array and use the last element if we're past it
            sb.Append("<xsl:variable name=\"currentMaxWidth\">");
            sb.Append("<xsl:choose>");
            sb.Append("<xsl:when test=\"$position &gt; count($maxWidths/item)\">");
            sb.Append("<xsl:value-of select=\"$maxWidths/item[last()]\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise>");
            sb.Append("<xsl:value-of select=\"$maxWidths/item[$position]\"/>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:variable>");
            sb.Append("<xsl:choose>");
            // Text no longer than the width is returned as one line, so an empty cell still yields a
            // single empty line.
            sb.Append("<xsl:when test=\"string-length($cellData) &lt;= $currentMaxWidth\">"); // if not more than max width return it
            sb.Append("<xsl:sequence select=\"$cellData\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise>"); // we're past our max width so we lop off the front and find the 1st space
            sb.Append("<xsl:variable name=\"sub\" select=\"substring($cellData, 1, $currentMaxWidth)\"/>");
            sb.Append("<xsl:choose>");
            // With width 5, "abcde fg" has a space at position 6, so this yields "abcde" and
            // continues from position 7 with "fg", dropping the space.
            sb.Append("<xsl:when test=\"substring($cellData, $currentMaxWidth+1, 1) = ' ' \"> <!-- check if next char was a space, if so then we got a good run already -->");
            sb.Append("<xsl:sequence select=\"$sub, mm:wrapCell(substring($cellData,$currentMaxWidth+2), $maxWidths, $position) \"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:when test=\"not( contains($sub, ' ') )\"> <!-- check if there are no spaces and hyphenate -->");
            // With width 5, "abcdefgh" yields "abcd-" and continues from position 5 with "efgh",
            // since the hyphen takes the fifth character's place. Each step advances width minus 1
            // characters, so the text only gets shorter here with a width of at least 2.
            sb.Append("<xsl:sequence select=\"concat(substring($sub, 1, $currentMaxWidth - 1), '-') , mm:wrapCell(substring($cellData, $currentMaxWidth), $maxWidths, $position)\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise><!-- need to shrink the substring down to the first space(but remove the space) -->");
            // With width 10, "hello world again" has 'd' at position 11 and a space inside "hello
            // worl". Shrinking gives "hello", and the rest starts at its length plus 2, position
            // 7, skipping the space. "world again" then splits the same way into "world" and
            // "again".
            sb.Append("<xsl:variable name=\"shrunk\" select=\"mm:shrinkToLastSpace(substring($cellData, 1, $currentMaxWidth))\"/>");
            sb.Append("<xsl:sequence select=\"$shrunk , mm:wrapCell(substring($cellData, string-length($shrunk) +2), $maxWidths, $position) \"/>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: ShrinkToLastSpace
        private static String ShrinkToLastSpace()
        {
            // Generates mm:shrinkToLastSpace, which drops one trailing character per call until
            // the last character is a space, then returns what precedes it: "ab cd e" becomes "ab
            // cd". wrapCell calls it only on a slice known to contain a space, which is what lets
            // the recursion stop.
            StringBuilder sb = new StringBuilder();
            sb.Append("<!-- finds the last space and shortens the data so that it includes everything up to (but not including) that space -->");
            sb.Append("<xsl:function name=\"mm:shrinkToLastSpace\">");
            sb.Append("<xsl:param name=\"cellData\"/>");
            sb.Append("<xsl:choose>");
            sb.Append("<xsl:when test=\"substring($cellData, string-length($cellData)) = ' '  \"> <!-- found it -->");
            sb.Append("<xsl:value-of select=\"substring($cellData, 1, string-length($cellData) -1)\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise> <!-- remove a character and look again -->");
            sb.Append("<xsl:value-of select=\"mm:shrinkToLastSpace(substring($cellData, 1, string-length($cellData) -1))\"/>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: AlignLeft
        /*
         * I/P: data to align, the max String width of each row(where the current data is at)
         * O/P: returns the formatted result which is left aligned
        */
        private static String AlignLeft()
        {
            // Generates mm:alignLeft: the text followed by spaces up to the column's text width,
            // so "ab" at width 5 becomes "ab" plus three spaces.
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:function name=\"mm:alignLeft\">");
            sb.Append("<xsl:param name=\"cellData\"/>");
            sb.Append("<xsl:param name=\"currentMaxWidth\"/>");
            sb.Append("<xsl:value-of select=\"concat( $cellData , mm:repeatChar(' ', $currentMaxWidth - string-length($cellData)) )\"/>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: AlignCenter
        /*
         * I/P: data to align, the max String width of each row(where the current data is at)
         * O/P: returns the formatted result which is center aligned
         */
        private static String AlignCenter()
        {
            // Generates mm:alignCenter, which gives the left side the larger half of an odd
            // remainder. "ab" at width 7 leaves 5, so 3 spaces go before (ceiling) and 2 after
            // (floor); an even remainder is split equally.
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:function name=\"mm:alignCenter\">");
            sb.Append("<xsl:param name=\"cellData\"/>");
            sb.Append("<xsl:param name=\"currentMaxWidth\"/>");
            sb.Append("<xsl:value-of select=\"concat( mm:repeatChar(' ', ceiling(($currentMaxWidth - string-length($cellData)) div 2)) , $cellData , mm:repeatChar(' ', floor(($currentMaxWidth - string-length($cellData)) div 2)) )\"/>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: AlignRight
        /*
         * I/P: data to align, the max String width of each row(where the current data is at)
         * O/P: returns the formatted result which is right aligned
         */
        private static String AlignRight()
        {
            // Generates mm:alignRight: spaces first, then the text, so "ab" at width 5 becomes
            // three spaces then "ab".
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:function name=\"mm:alignRight\">");
            sb.Append("<xsl:param name=\"cellData\"/>");
            sb.Append("<xsl:param name=\"currentMaxWidth\"/>");
            sb.Append("<xsl:value-of select=\"concat( mm:repeatChar(' ', $currentMaxWidth - string-length($cellData)) , $cellData )\"/>");
            sb.Append("</xsl:function>");
            return sb.ToString();
        }
        #endregion

        #region Method: OutputCell
        /*
         * I/P: filter(template name), type(border style), column configuration
         */
        private static String OutputCell(String filter, TableType type, List<TableRow> rows)
        {
            // Builds the outputCell template, which prints one text line of a row per call. For
            // each cell it writes a divider, left padding, the cell's line number currentLine
            // aligned to its column's text width, and right padding. It then calls itself with the
            // next line number until rowHeight lines are done, so a row of height 3 becomes three
            // paragraphs.
            StringBuilder sb = new StringBuilder();
            sb.Append("<xsl:template name=\""+"outputCell_" + filter+"\">");
            sb.Append("<xsl:param name=\"cellLines\"/>");
            sb.Append("<xsl:param name=\"rowHeight\"/>");
            sb.Append("<xsl:param name=\"maxWidths\"/>");
            sb.Append("<xsl:param name=\"padding\"/>");
            sb.Append("<xsl:param name=\"currentLine\"/>");
            sb.Append("<xsl:variable name=\"tdCount\" select=\"count($cellLines)\"/>");

            // alignment holds each configured column's alignment as the word LEFT, CENTER or
            // RIGHT, in column order; every Align value maps to one of the three words.
            sb.Append("<xsl:variable name=\"alignment\">");
            for (int i = 0; i < rows.Count; i++)
            {
                sb.Append("<item>");
                if (rows[i].Alignment == Align.LEFT)
                    sb.Append("LEFT");
                else if (rows[i].Alignment == Align.CENTER)
                    sb.Append("CENTER");
                else if (rows[i].Alignment == Align.RIGHT)
                    sb.Append("RIGHT");
                sb.Append("</item>");
            }
            sb.Append("</xsl:variable>");

            // Iterates the cell elements of the buildOutput result, which match the row's td
            // elements one to one.
            sb.Append("<xsl:for-each select=\"$cellLines/cell\">"); // runs once for each cell
            sb.Append("<xsl:variable name=\"pos\" select=\"if (position() &gt; count($padding/item)) then (count($padding/item)) else (position())\"/>"); // gets the position increments, maxing at the max position possible (governed by the paddings array)
            sb.Append("<xsl:choose>");
            // The first cell opens the line's paragraph and writes the outer left divider, while
            // other cells write the inner divider. For BORDERLESS and WORD no character is
            // appended, so only padding separates cells.
            sb.Append("<xsl:when test=\"position() = 1\">");
            sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA["+startRow);
            if (type == TableType.ASCII)
                sb.Append(ASCII_VERTICAL);
            else if (type == TableType.FANCY)
                sb.Append(FANCY_VERTICAL);
            else if (type == TableType.SPACES)
                sb.Append(SPACES_VERTICAL);

            sb.Append("]]></xsl:text>");
            sb.Append("<xsl:value-of select=\"mm:repeatChar(' ', $padding/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise>");
            sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            if (type == TableType.ASCII)
                sb.Append(ASCII_VERTICAL_CENTER);
            else if (type == TableType.FANCY)
                sb.Append(FANCY_VERTICAL_CENTER);
            else if (type == TableType.SPACES)
                sb.Append(SPACES_VERTICAL_CENTER);

            sb.Append("]]></xsl:text>");
            sb.Append("<xsl:value-of select=\"mm:repeatChar(' ', $padding/item[$pos])\"/>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");
            // posAlignment is the unclamped column number, so cells past the configured columns
            // find no alignment item and fall to the otherwise branch.
            sb.Append("<xsl:variable name=\"posAlignment\" select=\"position()\"/>");
            sb.Append("<xsl:choose>");
            sb.Append("<xsl:when test=\"$alignment/item[$posAlignment] = 'LEFT'\">");
            // line[$currentLine] is empty for a cell with fewer lines than the row; the align
            // function then counts its length as 0 and returns a full width of spaces, keeping the
            // dividers aligned.
            sb.Append("<xsl:value-of select=\"mm:alignLeft(./line[$currentLine], $maxWidths/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:when test=\"$alignment/item[$posAlignment] = 'CENTER'\">");
            sb.Append("<xsl:value-of select=\"mm:alignCenter(./line[$currentLine], $maxWidths/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:when test=\"$alignment/item[$posAlignment] = 'RIGHT'\">");
            sb.Append("<xsl:value-of select=\"mm:alignRight(./line[$currentLine], $maxWidths/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise>");
            sb.Append("<!-- check the last defined column as a default for when there are extra columns in cda -->");
            sb.Append("<xsl:choose>");
            sb.Append("<xsl:when test=\"$alignment/item[count($alignment)] = 'LEFT'\">");
            sb.Append("<xsl:value-of select=\"mm:alignLeft(./line[$currentLine], $maxWidths/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:when test=\"$alignment/item[count($alignment)] = 'CENTER'\">");
            sb.Append("<xsl:value-of select=\"mm:alignCenter(./line[$currentLine], $maxWidths/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:when test=\"$alignment/item[count($alignment)] = 'RIGHT'\">");
            sb.Append("<xsl:value-of select=\"mm:alignRight(./line[$currentLine], $maxWidths/item[$pos])\"/>");
            sb.Append("</xsl:when>");
            sb.Append("</xsl:choose>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");


            sb.Append("<xsl:choose>");
            // After the last cell's right padding come the outer right divider and endRow, closing
            // the paragraph the first cell opened; other cells end with their right padding only.
            sb.Append("<xsl:when test=\"position() = last()\">");
            sb.Append("<xsl:value-of select=\"mm:repeatChar(' ', $padding/item[$pos])\"/>");
            sb.Append("<xsl:text disable-output-escaping=\"yes\"><![CDATA[");
            if (type == TableType.ASCII)
                sb.Append(ASCII_VERTICAL);
            else if (type == TableType.FANCY)
                sb.Append(FANCY_VERTICAL);
            else if (type == TableType.SPACES)
                sb.Append(SPACES_VERTICAL);
            sb.Append(endRow+"]]></xsl:text>");
            sb.Append("</xsl:when>");
            sb.Append("<xsl:otherwise>");
            sb.Append("<xsl:value-of select=\"mm:repeatChar(' ', $padding/item[$pos])\"/>");
            sb.Append("</xsl:otherwise>");
            sb.Append("</xsl:choose>");

            sb.Append("</xsl:for-each>"); // output cell done

            // the recursive part
            sb.Append("<xsl:if test=\"$currentLine &lt; $rowHeight\">"); // continue recursion if we have more lines to output
            // cellLines, widths and paddings are passed on unchanged, and only currentLine grows.
            // The test comes after the line is printed, so at least one line is written even when
            // rowHeight is 1 or less.
            sb.Append("<xsl:call-template name=\"outputCell_" + filter + "\">");
            sb.Append("<xsl:with-param name=\"cellLines\" select=\"$cellLines\"/>");
            sb.Append("<xsl:with-param name=\"rowHeight\" select=\"$rowHeight\"/>");
            sb.Append("<xsl:with-param name=\"maxWidths\" select=\"$maxWidths\"/>");
            sb.Append("<xsl:with-param name=\"padding\" select=\"$padding\"/>");
            sb.Append("<xsl:with-param name=\"currentLine\" select=\"$currentLine + 1\"/>");
            sb.Append("</xsl:call-template>");
            sb.Append("</xsl:if>");
            sb.Append("</xsl:template>");
            return sb.ToString();
        }
        #endregion

        #region Method: ParseConfig
        /// <summary>
        /// Parses the column configuration: '#'-separated entries, each written as
        /// width;alignment;padding. "20;L;2#8;R;1" gives two columns: 20 wide, left aligned,
        /// padding 2; and 8 wide, right aligned, padding 1. Entries keep their order, which becomes
        /// the column order in the output.
        /// </summary>
        private static List<TableRow> ParseConfig(String configuration)
        {
            char HASH = '#';
            char DELIM = ';';
            List<TableRow>rows = new List<TableRow>();
            string[] tempRows = configuration.Split(HASH);
            TableRow temp;
            foreach(string s in tempRows)
            {
                // Each entry needs at least three ';' fields; fewer throws
                // IndexOutOfRangeException, and extra fields are ignored.
                string[] col = s.Split(DELIM);
                temp = new TableRow();
                // Convert.ToInt16 throws FormatException for non-numeric text, including the empty
                // entry left by an empty configuration or a trailing '#', and OverflowException
                // outside -32768 to 32767.
                temp.Width = Convert.ToInt16(col[0]);
                temp.Alignment = ParseAlignment(col[1]);
                temp.Padding = Convert.ToInt16(col[2]);
                rows.Add(temp);
            }
            return rows;
        }
        #endregion

        #region Method: ParseAlignment
        /// <summary>
        /// Codes match exactly and case-sensitively: "L", "C" or "R"; anything else, "l" included,
        /// yields LEFT.
        /// </summary>
        private static Align ParseAlignment(String align)
        {
            if (align.Equals("L"))
                return Align.LEFT;
            else if (align.Equals("C"))
                return Align.CENTER;
            else if (align.Equals("R"))
                return Align.RIGHT;
            else
                return Align.LEFT;
        }
        #endregion
    }
}

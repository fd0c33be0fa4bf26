/*
 * Shared helpers for generating XSL that builds WordML output. They provide marker strings and the
 * CDATA text wrappers, ready-made WordML run and paragraph snippets, and a process-wide counter
 * that makes template names unique. They also turn the current XmlReader node into one line of
 * markup, test reader nodes and lines for marker tags, and build the XmlReader that ConvertOutput
 * and the element processors read from.
 */
using System;
using Publish.Format.Section;
using Publish.Format;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;

namespace Publish
{
    static class Tools
    {
        internal const string AMP_NAMESPACE_URI = "http://www.welrevan.com/AMP.xsd";

        /// <summary>
        /// Placeholder text. FORMAT_LOCATION is written on its own line, directly followed by a
        /// formatting template's name, wherever that template's output belongs in the parent
        /// template.
        /// </summary>
        internal const string CDA_LOCATION = "***CDA GOES HERE***";
        internal const string FORMAT_LOCATION = "***FORMAT GOES HERE***";

        internal const string DEFAULT_LIST_INDEX = "***LIST INDEX GOES HERE***";
        /// <summary>
        /// Starts with a space so it can be appended right after an element name as an attribute.
        /// </summary>
        internal const string MARKED_LIST_DEF = " amp:TEMP=\"***MARKED***\"";

        internal const string RENDER_ENGINE_VERSION = "***RENDERENGINEVERSION***";

        /// <summary>
        /// One counter for the whole process, shared by GetUniqueNum and MakeXslSafeTemplateName.
        /// </summary>
        internal static UInt16 uniqueNum_ = (UInt16)0;
        /// <summary>
        /// Every CDATA_START must be closed by a CDATA_END. Between them, WordML is copied to the
        /// result as unescaped text, and XSL instructions may only appear outside such a pair.
        /// </summary>
        internal const string CDATA_START = "<xsl:text disable-output-escaping=\"yes\"><![CDATA[";
        internal const string CDATA_END = "]]></xsl:text>";

        /// <summary>
        /// This is a delimiter that used in many of the XSL transforms. This
        /// character should be unique enough / low chance of being used as
        /// an actual transcription text.
        /// </summary>
        internal const char SECTION_FILTER_DELIM = '\xCF';  // Ï
        /// <summary>
        /// This is the default paragraph. It's just the typical wordml text. If any special
        /// elements are added then they can be added.
        /// </summary>
        internal static string defaultParagraph(bool TitleFormat)
        {
            // Both variants assume they are inserted inside an open CDATA text block. The title
            // variant ends with the block closed, after a literal paragraph. The run variant opens
            // the block again at the end.
            string paraWML = "";
            // Title variant: a whole paragraph whose text comes from $Context/cda:title through
            // the outputText template.
            if (TitleFormat)
            {
                paraWML += "<w:p>";
                paraWML += "<w:r>";
                paraWML += "<w:t>"+CDATA_END;
                paraWML += "<xsl:call-template name=\"outputText\">";
                paraWML += "<xsl:with-param name=\"text\" select=\"$Context/cda:title\"/>";
                paraWML += "</xsl:call-template>";
                paraWML += "</w:t>";
                paraWML += "</w:r>";
                paraWML += "</w:p>";
            }
            else
            {
                // Run variant, with no paragraph around it. Bold, italic and underline are set
                // from the context node's styleCode, and the text is left out when styleCode
                // contains HIDDEN or BOOKMARK in any case.
                paraWML += "<w:r>";
                paraWML += "<w:rPr>"+CDATA_END;
                paraWML += "<xsl:if test=\"contains(./@styleCode, 'bold')\" >" + CDATA_START;
                paraWML += "<w:b/>" + CDATA_END;
                paraWML += "</xsl:if>";
                paraWML += "<xsl:if test=\"contains(./@styleCode, 'italic')\" >" + CDATA_START;
                paraWML += "<w:i/>" + CDATA_END;
                paraWML += "</xsl:if>";
                paraWML += "<xsl:if test=\"contains(./@styleCode, 'underline')\" >" + CDATA_START;
                paraWML += "<w:u w:val=\"single\"/>" + CDATA_END;
                //End of font choices
                paraWML += "</xsl:if>" + CDATA_START;
                paraWML += "</w:rPr>";
                paraWML += "<w:t xml:space=\"preserve\">" + CDATA_END;
                paraWML += "<xsl:if test=\"not(contains(upper-case(./@styleCode), 'HIDDEN') or contains(upper-case(./@styleCode), 'BOOKMARK'))\" >";
                paraWML += "<xsl:call-template name=\"outputText\">";
                paraWML += "<xsl:with-param name=\"text\" select=\".\"/>";
                paraWML += "</xsl:call-template>";
                paraWML += "</xsl:if>";
                paraWML += CDATA_START + "</w:t>";
                paraWML += "</w:r>";
            }
            return paraWML;
        }

        /// <summary>
        /// A new string is built on every get. The markup matches defaultParagraph(false), except
        /// that the text block is closed right after &lt;w:r&gt;.
        /// </summary>
        internal static string defaultTableParagraph
        {
            get
            {
                string paraWML = "";
                paraWML += "<w:r>" + "]]></xsl:text>";
                paraWML += "<w:rPr>" + CDATA_END;
                paraWML += "<xsl:if test=\"contains(./@styleCode, 'bold')\" >" + CDATA_START;
                paraWML += "<w:b/>" + CDATA_END;
                paraWML += "</xsl:if>";
                paraWML += "<xsl:if test=\"contains(./@styleCode, 'italic')\" >" + CDATA_START;
                paraWML += "<w:i/>" + CDATA_END;
                paraWML += "</xsl:if>";
                paraWML += "<xsl:if test=\"contains(./@styleCode, 'underline')\" >" + CDATA_START;
                paraWML += "<w:u w:val=\"single\"/>" + CDATA_END;
                //End of font choices
                paraWML += "</xsl:if>" + CDATA_START;
                paraWML += "</w:rPr>";
                paraWML += "<w:t xml:space=\"preserve\">" + CDATA_END;
                paraWML += "<xsl:if test=\"not(contains(upper-case(./@styleCode), 'HIDDEN') or contains(upper-case(./@styleCode), 'BOOKMARK'))\" >";
                paraWML += "<xsl:call-template name=\"outputText\">";
                paraWML += "<xsl:with-param name=\"text\" select=\".\"/>";
                paraWML += "</xsl:call-template>";
                paraWML += "</xsl:if>";
                paraWML += CDATA_START + "</w:t>";
                paraWML += "</w:r>";
                return paraWML;
            }
        }
        /// <summary>
        /// returns the unique num.
        /// </summary>
        /// <returns></returns>
        internal static string GetUniqueNum()
        {
            // After 65535 the counter wraps to 0 and "0" is returned. Otherwise it is incremented
            // first, so a fresh counter first gives "1".
            if (uniqueNum_ == UInt16.MaxValue)
            {
                uniqueNum_ = (UInt16)0;
                return Convert.ToString(uniqueNum_);
            }
            return Convert.ToString(++uniqueNum_);
        }

        /// <summary>
        /// This function takes an element name or section name and parses out all non
        /// word characters. This can be used by XmlReader or by templates
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        internal static string MakeXslSafeTemplateName(string filter)
        {
            // Each character that is neither a letter nor a digit becomes an underscore, so the
            // length stays the same. With the counter at 4, "Doc Title-2" gives "Doc_Title_2_5".
            for (int i = 0; i < filter.Length; ++i)
            {
                char letter = Convert.ToChar(filter.Substring(i, 1));
                if (!Char.IsLetter(letter) && !Char.IsNumber(letter))
                {
                    filter = filter.Substring(0, i) + "_" + filter.Substring(i + 1, filter.Length - i - 1);
                }
            }

            return filter + "_" + GetUniqueNum();
        }

        /// <summary>
        /// This function does the convesion for XmlReaders.
        /// </summary>
        /// <param name="reader">the reader to convert from</param>
        /// <returns>the string represenation</returns>
        internal static string GenerateXmlLine(XmlReader reader)
        {
            // Returns null for nodes that should produce no line: those with an empty name, such
            // as whitespace, XML declarations, w:proofErr elements, and elements with an attribute
            // value containing "mm_dm".
            string line = "";
            string nodeText = reader.Name;
            string nodeValue = reader.Value;
            // Read before the attribute loop, because once the reader sits on an attribute,
            // IsEmptyElement no longer describes the element.
            bool emptyElement = reader.IsEmptyElement;

            // "&" is replaced first so the entities added by the later replacements are not
            // escaped again; "a<b" becomes "a&lt;b".
            nodeValue = nodeValue.Replace("&", "&amp;").Replace(">", "&gt;").Replace("<", "&lt;").Replace("'", "&apos;").Replace("\"", "&quot;");


            // Text and significant whitespace come back as their escaped value alone. End elements
            // come back as a closing tag.
            if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.SignificantWhitespace)
            {
                line = nodeValue;
                return line;
            }
            else if (nodeText.Length < 1 || reader.NodeType == XmlNodeType.XmlDeclaration)
            {
                return null;
            }
            if (nodeText.Equals("w:proofErr"))
            {
                return null;
            }
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                line = "</" + nodeText + ">";
                return line;
            }

            line = "<";
            line += nodeText;
            // Once this loop ends, the reader is positioned on the element's last attribute, not
            // on the element itself.
            while (reader.MoveToNextAttribute())
            {
                // Double quotes inside a value become single quotes, so the value cannot end the
                // double-quoted attribute early.
                nodeValue = reader.Value.Replace("&", "&amp;").Replace("\"", "'").Replace(">", "&gt;").Replace("<", "&lt;");

                line += " " + reader.Name + "=\"" + nodeValue + "\"";

                if (nodeValue.Contains("mm_dm"))//temporary fix for nogtags
                {
                    return null;
                }
            }
            if (emptyElement)
            {
                line += "/>";
            }
            else
            {
                line += ">";
            }
            return line;
        }

        /// <summary>
        /// A node counts as a marker tag when it is in the AMP namespace, or when its prefixed name
        /// is exactly "w:customXml". An exception while reading counts as false.
        /// </summary>
        internal static bool IsPresentsTag(XmlReader reader)
        {
            try
            {
                // chose to use the namespace uris because they are more resiliant
                if (reader.NamespaceURI.Equals(AMP_NAMESPACE_URI))
                {
                    return true;
                }
                else if (reader.Name.Equals("w:customXml"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// True only for AMP-namespace elements whose local name ends in "Format", for example
        /// "NameFormat".
        /// </summary>
        internal static bool IsPresentsFormatTag(XmlReader reader)
        {
            try
            {
                // chose to use the namespace uris because they are more resiliant
                if (reader.NamespaceURI.Equals(AMP_NAMESPACE_URI))
                {
                    if (reader.LocalName.EndsWith("Format"))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Tests whether a template line is a formatting placeholder line. A null line gives false.
        /// </summary>
        internal static bool IsMarkedFormattingTag(string line)
        {
            try
            {
                return line.StartsWith(FORMAT_LOCATION);
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against five element names. A null name gives false.
        /// </summary>
        internal static bool IsSimpleElement(string elementName)
        {
            try
            {
                return (elementName.Equals("MRN") ||
                   elementName.Equals("MT") ||
                   elementName.Equals("DocTitle") ||
                   elementName.Equals("ADT") ||
                   elementName.Equals("XPath")
                   );
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Strips the placeholder prefix without checking it, so FORMAT_LOCATION + "Name_3" gives
        /// "Name_3". A null line or a line shorter than the prefix becomes an ArgumentException.
        /// </summary>
        internal static string GetFormattingTemplateName(string line)
        {
            string name = null;
            int startOfname = FORMAT_LOCATION.Length;
            try
            {
                name = line.Substring(startOfname);
            }
            catch (Exception e)
            {
                throw new ArgumentException("Could not parse element name", e);
            }
            return name;
        }

        internal static XmlReader ConvertToXmlReader(string str)
        {

            #region convert the string to a memory stream
            //will throw an exception if null. That's exactly what we want.
            MemoryStream memStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str));
            #endregion

            #region convert the memory stream to an xml reader
            // Whitespace is kept so that significant whitespace reaches GenerateXmlLine, and
            // character checks are off so invalid XML characters do not stop parsing. Document
            // conformance requires exactly one root element.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = false;
            settings.IgnoreProcessingInstructions = true;
            settings.CheckCharacters = false;
            // Disposing or closing the returned reader also closes the memory stream behind it.
            settings.CloseInput = true;
            settings.ValidationType = ValidationType.None;
            settings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.None;
            settings.ConformanceLevel = ConformanceLevel.Document;

            XmlReader reader = XmlReader.Create(memStream, settings);
            #endregion
            return reader;
        }
    }
}

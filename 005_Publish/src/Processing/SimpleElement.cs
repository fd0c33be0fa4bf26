/*
 * Builds one named xsl:template for a single tag and adds it to the output. Its body is the tag's
 * WordML copied line by line from the reader inside CDATA, with the CDA value in place of the
 * first text. The reader advances only through the tag's own end marker, so the caller continues
 * from that point.
 */
using System.Xml;

namespace Publish.Processing
{
    /// <summary>
    /// Handles the tags that print one CDA value (Date, DocTitle, MRN, DOB, MT, XPath) and
    /// CustomProperty. The tag's content keeps its formatting; its first text is replaced by the
    /// value. An Empty tag prints the value in a plain run.
    /// </summary>
    internal class SimpleElement : Element
    {
        internal SimpleElement(XmlReader reader, Output output, string uniqueNum, string elementName)
            : base(reader, output, uniqueNum, elementName)
        {
        }

        internal override XmlReader Process()
        {
            // The name joins the element and the unique number, so Date with number 3 gives the
            // template name Date_3.
            template = new Template(elementName + "_" + uniqueNum);
            ReadAttributesInto(template);

            string value;
            if (elementName.Equals("XPath"))
            {
                value = "<xsl:value-of select=\"" + template.GetAttribute("path") + "\"/>";
            }
            else if (elementName.Equals("MT"))
            {
                // For MT, the value is an xsl:value-of of @MT wrapped in the Xsl.ForEach.MT loop.
                value = Xsl.ForEach.MT + "<xsl:value-of select=\"@MT\"/>" + Xsl.ForEach.EndForEach;
            }
            else if (elementName.Equals("CustomProperty"))
            {
                // CustomProperty prints nothing; it only records its name and path in the output's
                // document properties.
                output.DocumentProperties[template.GetAttribute("name")] = template.GetAttribute("path");
                value = "";
            }
            else
            {
                // Any other element name goes through Xsl.Value.Path, which throws an
                // ArgumentException for a key it does not know.
                value = Xsl.Value.Get(elementName);
            }
            // The value closes the CDATA before the XSL instruction and reopens it afterwards, so
            // the instruction is not treated as copied text.
            string valueLine = Tools.CDATA_END + value + Tools.CDATA_START;

            template.AppendLine("<xsl:template name=\"" + template.Name + "\">");
            template.AppendLine(Tools.CDATA_START);

            bool foundText = false;
            if (!template.GetAttribute("NodeType").Equals("Empty"))
            {
                while (xmlReader.Read())
                {
                    if (xmlReader.LocalName.Equals(elementName) && Tools.IsPresentsTag(xmlReader))
                    {
                        break;
                    }
                    // Only the first text node gets the value. If the tag's text is split over two
                    // runs, the value appears once and the later text is dropped.
                    if (xmlReader.NodeType == XmlNodeType.Text || xmlReader.NodeType == XmlNodeType.SignificantWhitespace)
                    {
                        if (!foundText)
                        {
                            template.AppendLine(valueLine);
                            foundText = true;
                        }
                    }
                    else if (!Tools.IsPresentsTag(xmlReader))
                    {
                        string line = Tools.GenerateXmlLine(xmlReader);
                        if (line != null)
                        {
                            template.AppendLine(line);
                        }
                    }
                }
            }

            // If no text was found, either because the tag is Empty or because its content has no
            // text, the value goes into a new run.
            if (!foundText && !elementName.Equals("CustomProperty"))
            {
                template.AppendLine("<w:r><w:t xml:space=\"preserve\">" + valueLine + "</w:t></w:r>");
            }

            // This closes the CDATA opened after the xsl:template start line.
            template.AppendLine(Tools.CDATA_END + "</xsl:template>");
            output.AddTemplate(template);

            return xmlReader;
        }
    }
}

using System.Xml;

namespace Publish.Processing
{
    /// <summary>
    /// A block of the template written only when the XPath in its path attribute holds for the
    /// CDA. It is written in place into the main template.
    /// </summary>
    internal class ConditionBlockElement : Element
    {
        internal ConditionBlockElement(XmlReader reader, Output output, string uniqueNum, string elementName)
            : base(reader, output, uniqueNum, elementName)
        {
        }

        internal override XmlReader Process()
        {
            template = new Template(elementName + "_" + uniqueNum);
            ReadAttributesInto(template);

            if (template.GetAttribute("NodeType").Equals("Empty"))
            {
                return xmlReader;
            }

            output.AddLine(Tools.CDATA_END + "<xsl:if test=\"" + template.GetAttribute("path") + "\">" + Tools.CDATA_START);
            while (xmlReader.Read())
            {
                if (xmlReader.LocalName.Equals(elementName) && Tools.IsPresentsTag(xmlReader))
                {
                    break;
                }
                if (!Tools.IsPresentsTag(xmlReader))
                {
                    string line = Tools.GenerateXmlLine(xmlReader);
                    if (line != null)
                    {
                        output.AddLine(line);
                    }
                }
            }
            output.AddLine(Tools.CDATA_END + "</xsl:if>" + Tools.CDATA_START);

            return xmlReader;
        }
    }
}

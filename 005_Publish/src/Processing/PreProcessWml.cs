/*
 * Works in three passes over one loaded XmlDocument: it deletes comments and proofErr elements
 * anywhere in the tree, replaces each customXml element whose w:uri is the AMP namespace with AMP
 * marker elements, and returns the changed document's OuterXml. Each pass first copies the
 * SelectNodes result into a list and edits the tree only after that, so nodes are never removed or
 * moved during the query's enumeration.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Publish.Processing
{
    static class PreProcessWml
    {
        private const string WORDML_NAMESPACE_URI = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// Readies a flat WordML template for the Generator: drops the nodes it writes nothing for
        /// (whitespace between tags, comments, proofing marks) and turns Word's custom XML tags of
        /// the AMP schema into AMP start/end markers (an Empty marker when the tag holds nothing).
        /// </summary>
        public static string PreProcess(string wordML)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With PreserveWhitespace false, whitespace-only text between tags is discarded while
            // loading, so nothing has to remove it afterwards.
            xmlDocument.PreserveWhitespace = false;
            xmlDocument.LoadXml(wordML);

            List<XmlNode> dropped = new List<XmlNode>();
            foreach (XmlNode node in xmlDocument.SelectNodes("//comment() | //*[local-name()='proofErr']"))
            {
                dropped.Add(node);
            }
            foreach (XmlNode node in dropped)
            {
                node.ParentNode.RemoveChild(node);
            }

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
            nsmgr.AddNamespace("w", WORDML_NAMESPACE_URI);
            // An AMP tag nested inside another AMP tag is also in this list; when its outer tag is
            // handled, it is moved up a level, and because ParentNode is read again when its own
            // turn comes, it is replaced in its new place.
            List<XmlElement> tags = new List<XmlElement>();
            foreach (XmlElement tag in xmlDocument.SelectNodes("//w:customXml[@w:uri='" + Tools.AMP_NAMESPACE_URI + "']", nsmgr))
            {
                tags.Add(tag);
            }
            foreach (XmlElement tag in tags)
            {
                // The w:element value becomes the marker's local name in the AMP namespace; an
                // element value of Author gives an amp:Author marker.
                string name = tag.GetAttribute("element", WORDML_NAMESPACE_URI);
                XmlElement start = xmlDocument.CreateElement("amp", name, Tools.AMP_NAMESPACE_URI);
                // Each w:attr becomes an attribute with no namespace on the start marker; if two
                // w:attr have the same name, the later value wins.
                foreach (XmlElement attr in tag.SelectNodes("w:customXmlPr/w:attr", nsmgr))
                {
                    start.SetAttribute(attr.GetAttribute("name", WORDML_NAMESPACE_URI), attr.GetAttribute("val", WORDML_NAMESPACE_URI));
                }
                // The properties are removed before HasChildNodes is checked, so a tag holding
                // only customXmlPr counts as empty and gets a single Empty marker.
                XmlNode properties = tag.SelectSingleNode("w:customXmlPr", nsmgr);
                if (properties != null)
                {
                    tag.RemoveChild(properties);
                }

                XmlNode parent = tag.ParentNode;
                parent.InsertBefore(start, tag);
                if (tag.HasChildNodes)
                {
                    start.SetAttribute("NodeType", "Start");
                    // Moving FirstChild before the tag, one at a time, keeps the children in their
                    // original order between the Start and End markers.
                    while (tag.HasChildNodes)
                    {
                        parent.InsertBefore(tag.FirstChild, tag);
                    }
                    XmlElement end = xmlDocument.CreateElement("amp", name, Tools.AMP_NAMESPACE_URI);
                    end.SetAttribute("NodeType", "End");
                    parent.InsertBefore(end, tag);
                }
                else
                {
                    start.SetAttribute("NodeType", "Empty");
                }
                parent.RemoveChild(tag);
            }

            return xmlDocument.OuterXml;
        }
    }
}

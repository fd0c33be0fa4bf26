using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace Publish.Processing
{
    static class PostProcessWml
    {
        /// <summary>
        /// Examines the wordML and updates numbering ids and continues to provide section numbering that starts off where the previous section left off.
        /// </summary>
        public static string ListRenumbering(string wordML)
        {
            //Add the wordprocessingml namespace
            int insertIndex = wordML.IndexOf("<pkg:package ") + "<pkg:package ".Length;
            // Declares the w prefix on the package root so the w: nodes parse. This requires
            // "<pkg:package " to be present.
            wordML = wordML.Insert(insertIndex, "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" ");

            //Convert the wordML to an XmlReader
            XmlReader xmlReader = Tools.ConvertToXmlReader(wordML);

            //Convert the XmlReader to an XmlDocument
            XmlDocument xmlDocument = new XmlDocument();
            // Loaded into a DOM so numId nodes can be replaced in place while the iterator walks
            // them.
            xmlDocument.Load(xmlReader);

            //Create the XpathNavigator for the xmlDocument
            XPathNavigator nav = xmlDocument.CreateNavigator();

            //Create a namespacemanager with a handle to pkg and w (wordprocessingml)
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nav.NameTable);
            nsmgr.AddNamespace("pkg", "http://schemas.microsoft.com/office/2006/xmlPackage");
            nsmgr.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

            //Create a hashtable to hold the relationships of numIds and the next Id that should be used
            Hashtable numHash = new Hashtable();

            //Iterate through all of the numPr nodes
            XPathNodeIterator numNodes = nav.Select("/pkg:package/pkg:part[@pkg:name='/word/document.xml']/pkg:xmlData/w:document/w:body//w:numPr[w:numId/@sectionIndex]", nsmgr);
            // Only numPr whose numId carries sectionIndex, within the document part, are
            // renumbered.
            while (numNodes.MoveNext())
            {
                XmlNamespaceManager nsmgr1 = new System.Xml.XmlNamespaceManager(numNodes.Current.NameTable);
                nsmgr1.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                nsmgr1.AddNamespace("pkg", "http://schemas.microsoft.com/office/2006/xmlPackage");

                // ilvl/@w:val must exist and be an integer.
                int intIlvl = numNodes.Current.SelectSingleNode("w:ilvl/@w:val", nsmgr1).ValueAsInt;
                XPathNavigator numIdNode = numNodes.Current.SelectSingleNode("w:numId", nsmgr1);
                string strNumId = numIdNode.GetAttribute("val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                string strItemIndex = numIdNode.GetAttribute("itemIndex", "");
                string strSectionIndex = numIdNode.GetAttribute("sectionIndex", "");
                string strContinue = numIdNode.GetAttribute("continue", "");

                // A missing continue attribute counts as false, and the comparison ignores case.
                if (String.IsNullOrEmpty(strContinue))
                    strContinue = "false";

                //if we are dealing with the first item in the list and the numing level is the top level of the list
                if ((strItemIndex.Equals("1") == true) && (intIlvl == 0))
                {
                    //If the hash table already contains the section index:
                    //Either grab the next id and replace it
                    //or increment by 1 and grab the next id and replace it
                    //else replace it with a new id
                    if (numHash.ContainsKey(strSectionIndex) == true)
                    {
                        if (strContinue.ToLower().Equals("true") == true)
                        {
                            // The replacement element carries only w:val, so itemIndex,
                            // sectionIndex and continue are dropped.
                            numIdNode.ReplaceSelf("<w:numId w:val=\"" + Convert.ToString(numHash[strSectionIndex]) + "\"/>");
                        }
                        else
                        {
                            // Otherwise the next id restarts the list, e.g. 300 becomes 301.
                            numHash[strSectionIndex] = Convert.ToInt32(numHash[strSectionIndex]) + 1;
                            numIdNode.ReplaceSelf("<w:numId w:val=\"" + Convert.ToString(numHash[strSectionIndex]) + "\"/>");
                        }
                    }
                    else
                    {
                        // The first item of a new section gets numId times 100, e.g. 3 gives 300,
                        // or one past the highest id already used in that hundred.
                        int newIndex = GetNewIndex(numHash, Convert.ToInt16(strNumId) * 100);
                        numHash.Add(strSectionIndex, newIndex);
                        numIdNode.ReplaceSelf("<w:numId w:val=\"" + Convert.ToString(newIndex) + "\"/>");
                    }
                }
                else
                {
                    //replace it with the ID from the hash that matches the section index
                    numIdNode.ReplaceSelf("<w:numId w:val=\"" + Convert.ToString(numHash[strSectionIndex]) + "\"/>");
                }
            }

            string newWordml = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
            newWordml += "<?mso-application progid=\"Word.Document\"?>";
            newWordml += nav.OuterXml;

            //return the string representation of the updated wordML
            return newWordml;
        }

        /// <summary>
        /// Looks at the list ids that have been used so far and returns the next greatest "hundredth"
        /// </summary>
        /// <param name="hash">A Hashtable of list ids and their current index</param>
        /// <param name="index">The current index being used, i.e. start multi level lists at 100s then sublists will automatically have 101, 102, etc</param>
        /// <returns>The next greatest "hundredth" index</returns>
        private static int GetNewIndex(Hashtable hash, int index)
        {
            // Collects stored ids with the same digit count that share all but the last two digits
            // with index. Example: index 300 with 300 and 302 stored returns 303, and no match
            // returns index itself.
            List<int> items = new List<int>();
            //Get all list ids of the current index integer length whose first characters all match the current index
            String istr = Convert.ToString(index);
            foreach (Object value in hash.Values)
            {
                String valstr = Convert.ToString(value);
                if (valstr.Length == istr.Length && valstr.Substring(0, istr.Length - 2).Equals(istr.Substring(0, istr.Length - 2)))
                {
                    items.Add(Convert.ToInt32(valstr));
                }
            }
            //Get the list id with the greatest value
            int greatestIndex = 0;
            foreach (int item in items)
            {
                if (item > greatestIndex)
                {
                    greatestIndex = item;
                }
            }
            //Add 1
            if (greatestIndex == 0)
                return index;
            else
                return greatestIndex + 1;
        }
    }
}

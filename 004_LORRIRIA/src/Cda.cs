/*
 * Wraps an HL7 CDA XML document: it loads the document, merges runs of unstyled content elements,
 * answers header queries and can split sections at upper-case headings. Every lookup uses one
 * shared namespace manager that binds the cda, mm and trcr prefixes. Most getters try a primary
 * path and then an alternative one. When nothing matches they return null, an EntityName with no
 * fields set, or DateTime(0). getSections walks the section tree one level at a time, and
 * createSectionsForPseudoSubSection uses it to turn headings inside top-level paragraphs into new
 * subsections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Xml.Xsl;

namespace LORRIRIA
{
    public class Cda
    {

        /// <summary>
        /// One logger shared by all instances; errors caught inside the class are reported here
        /// instead of being thrown to callers.
        /// </summary>
        private static readonly Logger log_ = Logger.getLogger(typeof(Cda));

        /// <summary>
        /// Replaced wholesale by the XmlDocument constructor, the XmlDoc setter and
        /// applyStyleSheet; every query reads whichever document is current at call time.
        /// </summary>
        private XmlDocument xmlDoc_;

        /// <summary>
        /// Built once in initialize against the first document's name table and kept when xmlDoc_
        /// is replaced later; every XPath in this class depends on its cda, mm and trcr prefixes.
        /// </summary>
        private XmlNamespaceManager xmlnsManager_;

        /// <summary>
        /// Placed between a styled run's text and its styleCode value in the encoded strings that
        /// createSectionsForPseudoSubSection builds and buildContentNodeFromBodyContent decodes.
        /// </summary>
        private readonly string mm_styleCode_seperator_ = "mm_styleCode_sep";

        /// <summary>
        /// Opens and closes each styled run in those encoded strings. Its leading space splits it
        /// from the preceding text when words are split on whitespace, and TrimBodyContent keeps
        /// that space when a body begins with the marker.
        /// </summary>
        private readonly string mm_content_hasStyleCode_ = " mm_content_hasStyleCode";

        /// <summary>
        /// Read to detect forced styling on content elements and written back onto rebuilt ones.
        /// </summary>
        private readonly string styleCodeAttribute_ = "styleCode";
        
        /// <summary>
        /// Word separators for heading detection; consecutive separators produce empty entries,
        /// which both scanners skip as words.
        /// </summary>
        private readonly char[] seperator_ = { ' ', '\t', '\n', '\r' };

        /// <summary>
        /// Leaves an empty document with the namespace manager set up, for loadCdaFromString or the
        /// XmlDoc setter to fill.
        /// </summary>
        public Cda()
        {
            initialize();
        }

        /// <summary>
        /// A missing file or a load error is only logged, so the constructor does not throw for
        /// them and callers must inspect XmlDoc for content; condenseCda runs only after a
        /// successful load.
        /// </summary>
        public Cda(string fileName)
        {
            log_.debug("Entering Cda Constuctor");
            initialize();
            if (File.Exists(fileName))
            {
                try
                {
                    xmlDoc_.Load(fileName);
                    condenseCda();
                }
                catch (Exception e)
                {
                    log_.error("Load Cda file failed", e);
                }
            }
            else
            {
                log_.error("Cda file not exists");
            }
            log_.debug("Leaving Cda Constuctor");
        }

        /// <summary>
        /// The Stream, TextReader and XmlReader constructors follow the file constructor: null
        /// input or a load error is logged and not thrown, and condensing follows only a successful
        /// load.
        /// </summary>
        public Cda(Stream inStream)
        {
            log_.debug("Entering Cda Constuctor");
            initialize();
            if (inStream != null)
            {
                try
                {
                    xmlDoc_.Load(inStream);
                    condenseCda();
                }
                catch (Exception e)
                {
                    log_.error("Load Cda file failed", e);
                }
            }
            else
            {
                log_.error("Cda file not exists");
            }
            log_.debug("Leaving Cda Constuctor");
        }

        public Cda(TextReader txtReader)
        {
            log_.debug("Entering Cda Constuctor");
            initialize();
            if (txtReader != null)
            {
                try
                {
                    xmlDoc_.Load(txtReader);
                    condenseCda();
                }
                catch (Exception e)
                {
                    log_.error("Load Cda file failed", e);
                }
            }
            else
            {
                log_.error("Cda file not exists");
            }
            log_.debug("Leaving Cda Constuctor");
        }

        public Cda(XmlReader xmlReader)
        {
            log_.debug("Entering Cda Constuctor");
            initialize();
            if (xmlReader != null)
            {
                try
                {
                    xmlDoc_.Load(xmlReader);
                    condenseCda();
                }
                catch (Exception e)
                {
                    log_.error("Load Cda file failed", e);
                }
            }
            else
            {
                log_.error("Cda file not exists");
            }
            log_.debug("Leaving Cda Constuctor");
        }

        /// <summary>
        /// Adopts the caller's document object itself, so condenseCda merges content elements
        /// inside that caller-held document. The whitespace and resolver settings made by
        /// initialize apply to the replaced placeholder, not to xd.
        /// </summary>
        public Cda(XmlDocument xd)
        {
            log_.debug("Entering Cda Constuctor");
            initialize();
            this.xmlDoc_ = xd;
            condenseCda();
            log_.debug("Leaving Cda Constuctor");
        }


        /// <summary>
        /// Setting this swaps in another document without running condenseCda.
        /// </summary>
        public XmlDocument XmlDoc
        {
            get
            {
                return xmlDoc_;
            }
            set
            {
                xmlDoc_ = value;
            }
        }



        private void initialize()
        {
            log_.debug("Entering Cda.initialize");
            xmlDoc_ = new XmlDocument();
            // Keeps whitespace-only text as nodes, which condenseCda moves into merged content and
            // createSectionsForPseudoSubSection checks by node type.
            xmlDoc_.PreserveWhitespace = true;
            // With no resolver, external DTDs and entities referenced by a loaded document are not
            // fetched.
            xmlDoc_.XmlResolver = null;
            xmlnsManager_ = new XmlNamespaceManager(xmlDoc_.NameTable);
            // These prefixes belong to this manager only; any XPath passed in by callers must use
            // the same prefixes to match.
            xmlnsManager_.AddNamespace("cda", "urn:hl7-org:v3");
            xmlnsManager_.AddNamespace("mm", "http://welrevan.com/cdaExtensions");
            xmlnsManager_.AddNamespace("trcr", "http://www.trcr.com/cdaExtensions");
            log_.debug("Leaving Cda.initialize");
        }

        /// <summary>
        /// Loads into the existing document without calling condenseCda, unlike the constructors; a
        /// null or empty string leaves the current content untouched, and a parse error is logged.
        /// </summary>
        public void loadCdaFromString(string xmlString)
        {
            log_.debug("Entering Cda.loadCdaFromString");
            if (!string.IsNullOrEmpty(xmlString))
            {
                try
                {
                    xmlDoc_.LoadXml(xmlString);
                }
                catch (Exception e)
                {
                    log_.error("Load Cda string failed", e);
                }
            }
            log_.debug("Leaving Cda.loadCdaFromString");
        }

        /// <summary>
        /// Lets callers run their own XPath with the cda, mm and trcr prefixes against nodes this
        /// class returns.
        /// </summary>
        public XmlNamespaceManager getXmlnsManager()
        {
            log_.debug("Entering/Leaving Cda.getXmlnsManager");
            return xmlnsManager_;
        }



        /// <summary>
        /// Apply a style sheet to transform Cda document to a desired format
        /// </summary>
        public bool applyStyleSheet(string StyleSheetFileName)
        {
            log_.debug("Entering Cda.applyStyleSheet(string StyleSheetFileName)");
            bool result = false;
            // A missing stylesheet returns false before the document is touched.
            if (!File.Exists(StyleSheetFileName))
            {
                return result;
            }
            try
            {

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(StyleSheetFileName);
                // The document makes a round trip through two temporary files: it is saved,
                // transformed from file to file, and the output is reloaded into xmlDoc_. The
                // transform result therefore becomes the document and is not condensed again.
                string tmpInFileName = Path.GetTempFileName();
                string tmpOutFileName = Path.GetTempFileName();


                xmlDoc_.Save(tmpInFileName);
                xslt.Transform(tmpInFileName, tmpOutFileName);

                xmlDoc_.Load(tmpOutFileName);


                File.Delete(tmpInFileName);
                File.Delete(tmpOutFileName);

                // True only when the load, the transform and the reload all completed; any
                // exception along the way is logged and false is returned.
                result = true;
            }
            catch (Exception e)
            {
                log_.error("Failed apply style sheet", e);
            }
            log_.debug("Leaving Cda.applyStyleSheet(string StyleSheetFileName)");
            return result;
        }

        /// <summary>
        /// Wraps SelectSingleNode with the shared namespace manager. An invalid expression,
        /// including the empty string that several getters pass as their alternative path, is
        /// logged and yields null, which callers treat as not found.
        /// </summary>
        public XmlNode selectSingleNode(string xPath)
        {
            log_.debug("Entering Cda.selectSingleNode");
            XmlNode curNode = null;
            try
            {
                log_.debug("XPath : " + xPath);
                curNode = xmlDoc_.SelectSingleNode(xPath, xmlnsManager_);

            }
            catch (Exception e)
            {
                log_.error("SelectSingleNode failed ", e);
            }

            log_.debug("Leaving Cda.selectSingleNode");
            return curNode;
        }

        /// <summary>
        /// Returns null rather than an empty list when the expression fails, so callers check for
        /// null as well as for a zero Count.
        /// </summary>
        public XmlNodeList selectNodes(string xPath)
        {
            log_.debug("Entering Cda.selectNodes");
            XmlNodeList curNodes = null;
            try
            {
                log_.debug("XPath : " + xPath);
                curNodes = xmlDoc_.SelectNodes(xPath, xmlnsManager_);
            }
            catch (Exception e)
            {
                log_.error("SelectNodes failed ", e);
            }
            log_.debug("Entering Cda.selectNodes");
            return curNodes;
        }



        /// <summary>
        /// Tries the nested assignedAuthorChoice/Person form first and the assignedPerson form
        /// second.
        /// </summary>
        public EntityName getAuthorName()
        {
            log_.debug("Entering Cda.getAuthorName");
            string xpath = "/cda:ClinicalDocument/cda:author/cda:assignedAuthor/cda:assignedAuthorChoice/cda:Person/cda:name";
            string xpathAlternative = "/cda:ClinicalDocument/cda:author/cda:assignedAuthor/cda:assignedPerson/cda:name";
            EntityName entityName = getEntityName(xpath, xpathAlternative);

            log_.debug("Leaving Cda.getAuthorName");
            return entityName;
        }


        /// <summary>
        /// Tries the patientPatient element first, then patient.
        /// </summary>
        public EntityName getPatientName()
        {
            log_.debug("Entering Cda.getPatientName");
            string xpath = "/cda:ClinicalDocument/cda:recordTarget/cda:patientRole/cda:patientPatient/cda:name";
            string xpathAlternative = "/cda:ClinicalDocument/cda:recordTarget/cda:patientRole/cda:patient/cda:name";
            EntityName entityName = getEntityName(xpath, xpathAlternative);
            log_.debug("Leaving Cda.getPatientName");
            return entityName;
        }



        /// <summary>
        /// There is no alternative path; the empty string makes the fallback lookup fail quietly to
        /// null, so a missing name yields an EntityName with none of its fields set.
        /// </summary>
        public EntityName getlegalAuthenticatorName()
        {
            log_.debug("Entering Cda.getlegalAuthenticatorName");
            string xpath = "/cda:ClinicalDocument/cda:legalAuthenticator/cda:assignedEntity/cda:assignedPerson/cda:name";
            EntityName entityName = getEntityName(xpath, string.Empty);
            log_.debug("Leaving Cda.getlegalAuthenticatorName");
            return entityName;
        }

        public EntityName getAuthenticatorName()
        {
            log_.debug("Entering Cda.getAuthenticatorName");
            string xpath = "/cda:ClinicalDocument/cda:authenticator/cda:assignedEntity/cda:assignedPerson/cda:name";
            EntityName entityName = getEntityName(xpath, string.Empty);
            log_.debug("Leaving Cda.getAuthenticatorName");
            return entityName;
        }

        /// <summary>
        /// Reads the first given, middle, family, suffix and prefix child of the name node, and
        /// suffix is stored as Title. A name with two given elements keeps only the first. When
        /// neither path matches, no field of the returned EntityName is assigned here.
        /// </summary>
        private EntityName getEntityName(string xpath, string xpathAlternative)
        {
            log_.debug("Entering Cda.getAuthorName");
            XmlNode curNode = selectSingleNode(xpath);

            if (curNode == null)
            {
                curNode = selectSingleNode(xpathAlternative);
            }

            EntityName entityName = new EntityName();

            if (curNode != null)
            {
                XmlNode curNode1 = curNode.SelectSingleNode("./cda:given", xmlnsManager_);
                entityName.GivenName = curNode1 == null ? null : curNode1.InnerText;

                XmlNode curNode2 = curNode.SelectSingleNode("./cda:middle", xmlnsManager_);
                entityName.MiddleName = curNode2 == null ? null : curNode2.InnerText;

                XmlNode curNode3 = curNode.SelectSingleNode("./cda:family", xmlnsManager_);
                entityName.FamilyName = curNode3 == null ? null : curNode3.InnerText;

                XmlNode curNode4 = curNode.SelectSingleNode("./cda:suffix", xmlnsManager_);
                entityName.Title = curNode4 == null ? null : curNode4.InnerText;

                XmlNode curNode5 = curNode.SelectSingleNode("./cda:prefix", xmlnsManager_);
                entityName.Prefix = curNode5 == null ? null : curNode5.InnerText;
            }
            else
            {
                log_.debug("Node not found");
            }
            log_.debug("Leaving Cda.getEntityName");
            return entityName;
        }



        private string getInnerText(string xpath, string xpathAlternative)
        {
            log_.debug("Entering Cda.getInnerText");
            string innerText = null;
            XmlNode curNode = selectSingleNode(xpath);

            if (curNode == null)
            {
                curNode = selectSingleNode(xpathAlternative);
            }

            if (curNode != null)
            {
                innerText = curNode.InnerText;
            }
            else
            {
                log_.debug("Node not found");
            }
            log_.debug("Leaving Cda.getInnerText");
            return innerText;
        }



        public string getCustodian()
        {
            log_.debug("Entering Cda.getCustodian");
            string xpath = "/cda:ClinicalDocument/cda:custodian/cda:assignedCustodian/cda:representedOrganization/cda:name";
            string innerText = getInnerText(xpath, string.Empty);
            log_.debug("Leaving Cda.getCustodian");
            return innerText;
        }




        /// <summary>
        /// Reads the value attribute of the MedRecNo property in the 'ADT Data' group, trying the
        /// mm extension namespace first and the same structure under trcr second.
        /// </summary>
        public string getMRN()
        {
            log_.debug("Entering Cda.getMRN");
            string xpath = "/cda:ClinicalDocument/mm:customerADT/mm:propertyGroup[@name='ADT Data']/mm:property[@key='MedRecNo']/@value";
            string xpathAlternative = "/cda:ClinicalDocument/trcr:customerADT/trcr:propertyGroup[@name='ADT Data']/trcr:property[@key='MedRecNo']/@value";
            string mrn = getInnerText(xpath, xpathAlternative);
            log_.debug("Leaving Cda.getMRN");
            return mrn;
        }

        public string getTitle()
        {
            log_.debug("Entering Cda.getTitle");
            string xpath = "/cda:ClinicalDocument/cda:title";
            string title = getInnerText(xpath, string.Empty);
            log_.debug("Leaving Cda.getTitle");
            return title;
        }

        public string getLanguageCode()
        {
            log_.debug("Entering Cda.getLanguageCode");
            string xpath = "/cda:ClinicalDocument/cda:languageCode/@code";
            string lanCode = getInnerText(xpath, string.Empty);
            log_.debug("Leaving Cda.getLanguageCode");
            return lanCode;
        }

        public string getConfidentialityCode()
        {
            log_.debug("Entering Cda.getConfidentialityCode");
            string xpath = "/cda:ClinicalDocument/cda:confidentialityCode/@code";
            string confidentialityCode = getInnerText(xpath, string.Empty);
            log_.debug("Leaving Cda.getConfidentialityCode");
            return confidentialityCode;
        }



        /// <summary>
        /// Both arguments are spliced between single quotes inside the XPath, so a value containing
        /// an apostrophe gives an invalid expression, which selectSingleNode logs and turns into
        /// null.
        /// </summary>
        public string getADT(string propertyGroup, string property)
        {
            log_.debug("Entering Cda.getADT");
            string xpath = "/cda:ClinicalDocument/mm:customerADT/mm:propertyGroup[@name='" + propertyGroup + "']/mm:property[@key='" + property + "']/@value";
            string xpathAlternative = "/cda:ClinicalDocument/trcr:customerADT/trcr:propertyGroup[@name='" + propertyGroup + "']/trcr:property[@key='" + property + "']/@value";
            string value = getInnerText(xpath, xpathAlternative);
            log_.debug("Leaving Cda.getADT");
            return value;
        }

        /// <summary>
        /// Makes four lookups in a fixed order: grouped mm, grouped trcr, ungrouped mm, ungrouped
        /// trcr. Within each lookup the first matching property in document order wins, so a key
        /// repeated in several groups returns the first group's value.
        /// </summary>
        public string getADT(string property)
        {
            log_.debug("Entering Cda.getADT");
            string value = null;
            string xpath1 = "/cda:ClinicalDocument/mm:customerADT/mm:propertyGroup/mm:property[@key='" + property + "']/@value";
            string xpathAlternative1 = "/cda:ClinicalDocument/trcr:customerADT/trcr:propertyGroup/trcr:property[@key='" + property + "']/@value";
            string xpath2 = "/cda:ClinicalDocument/mm:customerADT/mm:property[@key='" + property + "']/@value";
            string xpathAlternative2 = "/cda:ClinicalDocument/trcr:customerADT/trcr:property[@key='" + property + "']/@value";
            XmlNode curNode = selectSingleNode(xpath1);
            if (curNode == null)
            {
                curNode = selectSingleNode(xpathAlternative1);
            }
            if (curNode == null)
            {
                curNode = selectSingleNode(xpath2);
            }
            if (curNode == null)
            {
                curNode = selectSingleNode(xpathAlternative2);
            }

            if (curNode != null)
            {
                string curValue = curNode.InnerText;
                if (curValue != null)
                {
                    value = curValue;
                }
            }
            else
            {
                log_.debug("Node not found");
            }
            log_.debug("Leaving Cda.getADT");
            return value;
        }

        /// <summary>
        /// Returns DateTime(0), tick zero, when no node matches or the value cannot be parsed.
        /// dateLength is written only when a node is found, and it gets the raw length before
        /// trimming, while parsing uses the trimmed value: one leading space plus 8 digits parses
        /// as yyyyMMdd but reports 9.
        /// </summary>
        private DateTime getDate(string xpath, string xpathAlternative, ref int dateLength)
        {
            log_.debug("Entering Cda.getDate");
            DateTime dateValue = new DateTime(0);
            XmlNode curNode = selectSingleNode(xpath);

            if (curNode == null)
            {
                curNode = selectSingleNode(xpathAlternative);
            }

            if (curNode != null)
            {
                string curValue = curNode.InnerText;
                if (curValue != null)
                {
                    dateValue = parseDateString(curValue.Trim());
                    dateLength = curValue.Length;
                }
            }
            else
            {
                log_.debug("Node not found");
            }
            log_.debug("Entering Cda.getDate");
            return dateValue;
        }

        /// <summary>
        /// dateLength reports the precision found, from 4 for a year up to 14 for seconds; callers
        /// must initialize it, because it is left untouched when effectiveTime is absent.
        /// </summary>
        public DateTime getReportDate(ref int dateLength)
        {
            log_.debug("Entering Cda.getReportDate");
            string xpath = "/cda:ClinicalDocument/cda:effectiveTime/@value";
            DateTime dateValue = getDate(xpath, string.Empty, ref dateLength);
            log_.debug("Leaving Cda.getReportDate");
            return dateValue;
        }

        public DateTime getCopyTime(ref int dateLength)
        {
            log_.debug("Entering Cda.getCopyTime");
            string xpath = "/cda:ClinicalDocument/cda:copyTime/@value";
            DateTime dateValue = getDate(xpath, string.Empty, ref dateLength);
            log_.debug("Leaving Cda.getCopyTime");
            return dateValue;
        }


        /// <summary>
        /// Tries patientPatient, then patient, as getPatientName does.
        /// </summary>
        public DateTime getPatientDOB(ref int dateLength)
        {
            log_.debug("Entering Cda.getPatientDOB");
            string xpath = "/cda:ClinicalDocument/cda:recordTarget/cda:patientRole/cda:patientPatient/cda:birthTime/@value";
            string xpathAlternative = "/cda:ClinicalDocument/cda:recordTarget/cda:patientRole/cda:patient/cda:birthTime/@value";
            DateTime dateValue = getDate(xpath, xpathAlternative, ref dateLength);
            log_.debug("Leaving Cda.getPatientDOB");
            return dateValue;
        }

        /// <summary>
        /// Collects the text of every dataEnterer signatureText in document order; an empty list
        /// means none were found or the query failed.
        /// </summary>
        public List<string> getMTList()
        {
            log_.debug("Entering Cda.getMTList");
            List<string> transcriptionists = new List<string>();
            string xpath = "/cda:ClinicalDocument/cda:dataEnterer/cda:signatureText";
            XmlNodeList curNodeList = selectNodes(xpath);

            if (curNodeList != null)
            {
                for (int i = 0; i < curNodeList.Count; i++)
                {
                    XmlNode curNode = curNodeList[i];
                    if (curNode != null && curNode.InnerText != null)
                    {
                        transcriptionists.Add(curNode.InnerText);
                    }
                }
            }
            else
            {
                log_.debug("Node not found");
            }

            log_.debug("Leaving Cda.getMTList");
            return transcriptionists;
        }

        /// <summary>
        /// The literal vf#, in any letter case, is shorthand for the mm:legacyId element. Any other
        /// path is tried as given and then again with every unprefixed step placed in the cda
        /// namespace.
        /// </summary>
        public string getCustomised(string xpath)
        {
            log_.debug("Entering Cda.getCustomised");
            string innerText = null;
            if (xpath.Equals("vf#", StringComparison.InvariantCultureIgnoreCase))
            {
                xpath = @"/cda:ClinicalDocument/mm:legacyId";
            }
            XmlNode curNode = selectSingleNode(xpath);

            if (curNode != null)
            {
                innerText = curNode.InnerText;
            }
            else
            {
                // Existing cda: and mm: steps are masked first so they do not gain a second
                // prefix. /cda:ClinicalDocument/title becomes ===cda:===ClinicalDocument/title,
                // then ===cda:===ClinicalDocument/cda:title, then /cda:ClinicalDocument/cda:title.
                xpath = xpath.Replace(@"/cda:", @"===cda:===");
                xpath = xpath.Replace(@"/mm:", @"===mm:===");
                xpath = xpath.Replace(@"/", @"/cda:");
                xpath = xpath.Replace(@"===cda:===", @"/cda:");
                xpath = xpath.Replace(@"===mm:===", @"/mm:");

                curNode = selectSingleNode(xpath);
                if (curNode != null)
                {
                    innerText = curNode.InnerText;
                }
            }


            log_.debug("Leaving Cda.getCustomised");
            return innerText;
        }



        /// <summary>
        /// XPath / selects the document node itself, not the ClinicalDocument element, which is why
        /// the depth-1 paths in getSections start with ./cda:ClinicalDocument.
        /// </summary>
        public XmlNode getRootNode()
        {
            log_.debug("Entering Cda.getRootNode");
            XmlNode rootNode = selectSingleNode("/");
            log_.debug("Leaving Cda.getRootNode");
            return rootNode;
        }

        /// <summary>
        /// Get the sections below the given node at the given level
        /// </summary>
        public List<Section> getSections(XmlNode startingNode, int depth)
        {
            log_.debug("Entering Cda.getSections");
            log_.debug(string.Format("Section Level : {0}", depth));
            List<Section> lists = new List<Section>();
            string xpath1, xpath2, xpathAlternative1, xpathAlternative2;
            // Depth 1 expects the document node from getRootNode. It uses the
            // bodyChoice/StructuredBody layout if that yields any section and the structuredBody
            // layout otherwise. Any other depth expects a section node and reads its direct
            // component/section children.
            if (depth == 1)
            {
                xpathAlternative1 = "./cda:ClinicalDocument/cda:component/cda:bodyChoice/cda:StructuredBody/cda:component/cda:section";
                xpathAlternative2 = "./cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/cda:section";

                XmlNodeList temp = startingNode.SelectNodes(xpathAlternative1, xmlnsManager_);
                if (temp != null && temp.Count > 0)
                {
                    xpath1 = xpathAlternative1;
                }
                else
                {
                    xpath1 = xpathAlternative2;
                }
            }
            else
            {
                xpath1 = "./cda:component/cda:section";
            }

            // Applied to each found section to see whether it has nested sections, which sets
            // isRoot.
            xpath2 = "./cda:component/cda:section";

            XmlNodeList curNodeList = startingNode.SelectNodes(xpath1, xmlnsManager_);

            if (curNodeList != null)
            {
                for (int i = 0; i < curNodeList.Count; i++)
                {
                    XmlNode curNode = curNodeList[i];

                    XmlNode sectionTitle = curNode.SelectSingleNode("./cda:title", xmlnsManager_);
                    string title = (sectionTitle == null ? null : sectionTitle.InnerText);

                    XmlNode sectionCode = curNode.SelectSingleNode("./cda:code", xmlnsManager_);
                    // code comes from the code attribute of cda:code, while languageCode,
                    // confidentialityCode and id take the element's text content, which is empty
                    // when those elements carry only attributes.
                    string code = (sectionCode == null || sectionCode.Attributes.GetNamedItem("code") == null ? null : sectionCode.Attributes.GetNamedItem("code").InnerText);

                    XmlNode sectionLanguageCode = curNode.SelectSingleNode("./cda:languageCode", xmlnsManager_);
                    string languageCode = (sectionLanguageCode == null ? null : sectionLanguageCode.InnerText);

                    XmlNode sectionConfidentialityCode = curNode.SelectSingleNode("./cda:confidentialityCode", xmlnsManager_);
                    string confidentialityCode = (sectionConfidentialityCode == null ? null : sectionConfidentialityCode.InnerText);

                    XmlNode sectionId = curNode.SelectSingleNode("./cda:id", xmlnsManager_);
                    string id = (sectionId == null ? null : sectionId.InnerText);

                    XmlNode body = curNode.SelectSingleNode("./cda:text", xmlnsManager_);

                    XmlNodeList temp = curNode.SelectNodes(xpath2, xmlnsManager_);

                    bool isRoot = (temp != null && temp.Count > 0 ? true : false);

                    // The index is the position among all matched section nodes, including those
                    // filtered out below, so the indexes in the returned list can skip numbers.
                    Section section = new Section(i, title, code, languageCode, confidentialityCode, id, body, curNode, isRoot);
                    // A section is dropped only when its title is missing or blank, its text is
                    // missing or blank, and it has no child sections; a parent section with
                    // neither title nor text is still kept.
                    if (!((sectionTitle == null || string.IsNullOrEmpty(sectionTitle.InnerText.Trim())) &&
                        (body == null || string.IsNullOrEmpty(body.InnerText.Trim())) && !isRoot))
                    {
                        lists.Add(section);
                    }
                }
            }
            else
            {
                log_.debug("Node not found");
            }
            log_.debug("Leaving Cda.getSections");
            return lists;
        }

        /// <summary>
        /// Picks the format by exact length: 4 yyyy, 6 yyyyMM, 8 yyyyMMdd, 10 adds hours, 12
        /// minutes and 14 seconds. Any other length, such as a value with fractional seconds or a
        /// timezone offset, returns DateTime(0) without a warning; only a value of a supported
        /// length in the wrong form is logged.
        /// </summary>
        public DateTime parseDateString(string dateString)
        {
            log_.debug("Entering Cda.parseDateString");
            DateTime dateValue = new DateTime(0);
            try
            {
                if (dateString.Length == 4)
                {
                    dateValue = XmlConvert.ToDateTime(dateString, "yyyy");
                }
                else if (dateString.Length == 6)
                {
                    dateValue = XmlConvert.ToDateTime(dateString, "yyyyMM");
                }
                else if (dateString.Length == 8)
                {
                    dateValue = XmlConvert.ToDateTime(dateString, "yyyyMMdd");
                }
                else if (dateString.Length == 10)
                {
                    dateValue = XmlConvert.ToDateTime(dateString, "yyyyMMddHH");
                }
                else if (dateString.Length == 12)
                {
                    dateValue = XmlConvert.ToDateTime(dateString, "yyyyMMddHHmm");
                }
                else if (dateString.Length == 14)
                {
                    dateValue = XmlConvert.ToDateTime(dateString, "yyyyMMddHHmmss");
                }
            }
            catch (FormatException FE)
            {
                log_.warning("Error parsing date '" + dateString + "'", FE);
            }
            log_.debug("Leaving Cda.parseDateString");
            return dateValue;
        }


        /// <summary>
        /// Condenses the subtree under each element child of the document; non-element children
        /// such as the XML declaration or comments are skipped.
        /// </summary>
        public void condenseCda()
        {
            log_.debug("Entering Cda.condenseCda()");
            XmlNodeList childNodes = xmlDoc_.ChildNodes;

            for (int i = 0; i < childNodes.Count; i++)
            {
                XmlNode childNode = childNodes[i];
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    condenseCda(childNode);
                }
            }

            log_.debug("Leaving Cda.condenseCda()");
        }

        /// <summary>
        /// Merges adjacent unstyled content children of currentNode only when currentNode's own
        /// parent is named paragraph, text, td or item, in any case and any namespace. Because the
        /// test looks at the parent, the content children of a paragraph are merged when that
        /// paragraph sits inside a text, td, item or paragraph element.
        /// </summary>
        private void condenseCda(XmlNode currentNode)
        {
            log_.debug("Entering Cda.condenseCda(XmlNode currentNode)");
            if (currentNode == null)
            {
                return;
            }
            XmlNode parentNode = currentNode.ParentNode;
            // Children are copied to a list first because the merge below moves and removes them,
            // which would disturb iteration over the live ChildNodes collection.
            List<XmlNode> childNodes = new List<XmlNode>();
            foreach (XmlNode childNode in currentNode.ChildNodes)
            {
                childNodes.Add(childNode);
            }

            // for paragraph/text nodes, combine them together if direct child node is content node
            // and content nodes are sibbling nodes

            if (parentNode != null)
            {
                if (parentNode.LocalName.Equals("paragraph", StringComparison.InvariantCultureIgnoreCase) ||
                    parentNode.LocalName.Equals("text", StringComparison.InvariantCultureIgnoreCase) ||
                    parentNode.LocalName.Equals("td", StringComparison.InvariantCultureIgnoreCase) ||
                    parentNode.LocalName.Equals("item", StringComparison.InvariantCultureIgnoreCase))
                {
                    // reset the reference node 
                    XmlNode referNode = null;
                    // referNode is the first unstyled content element of the current run.
                    // Non-content siblings never end a run; they are moved into referNode along
                    // with the text.
                    for (int i = 0; i < childNodes.Count; i++)
                    {
                        XmlNode childNode = childNodes[i];
                        if (childNode != null && childNode.NodeType == XmlNodeType.Element &&
                        childNode.LocalName.Equals("content", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A styleCode attribute marks forced styling, which has to stay a
                            // separate element, so it ends the current run.
                            XmlNode styleCodeNode = childNode.Attributes.GetNamedItem(styleCodeAttribute_);
                            if (styleCodeNode != null)
                            {
                                // foreced style in sentense
                                // need to reset reference node
                                referNode = null;
                            }
                            else
                            {
                                // not forced style in sentense
                                if (referNode == null)
                                {
                                    referNode = childNodes[i];
                                }
                                else
                                {
                                    // Content holding child elements cannot be flattened to text
                                    // without losing them, so it ends the run and stays in place;
                                    // the next plain content element starts a new run.
                                    XmlNodeList temp = childNode.ChildNodes;
                                    bool hasElementeNode = false;
                                    foreach (XmlNode element in temp)
                                    {
                                        if (element != null && element.NodeType == XmlNodeType.Element)
                                        {
                                            referNode = null;
                                            hasElementeNode = true;
                                            break;
                                        }
                                    }
                                    if (!hasElementeNode)
                                    {
                                        // <content>Blood </content><content>pressure</content>
                                        // becomes <content>Blood pressure</content>. Nodes
                                        // between the two are moved into the first, so the
                                        // text keeps its order.
                                        while (referNode.NextSibling != null && referNode.NextSibling != childNode)
                                        {
                                            // AppendChild detaches the sibling first, so
                                            // referNode.NextSibling advances on each pass until
                                            // childNode is next; with three plain content
                                            // elements, the second and the third both end up
                                            // inside the first.
                                            referNode.AppendChild(referNode.NextSibling);
                                        }
                                        // Only childNode's text is carried over; any other
                                        // attribute on it, such as an ID, is lost when it is
                                        // removed.
                                        referNode.AppendChild(referNode.OwnerDocument.CreateTextNode(childNode.InnerText));
                                        childNode.ParentNode.RemoveChild(childNode);
                                    }
                                }
                            }
                        } // end child
                    }
                } // end parent node condition
            }

            // Children are listed again after merging so that removed content elements are not
            // visited; the recursion reaches each remaining element child, merged ones included.
            childNodes.Clear();
            foreach (XmlNode childNode in currentNode.ChildNodes)
            {
                childNodes.Add(childNode);
            }
            for (int i = 0; i < childNodes.Count; i++)
            {
                XmlNode childNode = childNodes[i];
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    condenseCda(childNode);
                }
            }


            log_.debug("Leaving Cda.condenseCda(XmlNode currentNode)");
        }


        /// <summary>
        /// Create and insert a subseciton including the new section with header and content
        /// to the given parent node repesenting a section
        /// </summary>
        private XmlNode buildAndInsertSubSection(XmlNode parentSectionNode, string headerContent, string bodyContent)
        {
            // Builds component, section, title and text/paragraph elements in the parent section's
            // namespace and fills the paragraph from the encoded body string.
            log_.debug("Entering Cda.buildAndInsertSubSection");
            XmlElement title = xmlDoc_.CreateElement("title", parentSectionNode.NamespaceURI);

            title.InnerText = headerContent;

            // parsing bodyContent
            // find the startingStyleCode tag and find the ending styleCode tag
            // concatenate the text from starting style tage to ending style tag as paragraph
            // between starting and ending style, insert stylecode on paragraph element

            List<XmlElement> listOfContentNodes = this.buildContentNodeFromBodyContent(bodyContent, parentSectionNode.NamespaceURI);

            XmlElement paragraph = xmlDoc_.CreateElement("paragraph", parentSectionNode.NamespaceURI);
            for (int i = 0; i < listOfContentNodes.Count; i++)
            {
                XmlNode contentNode = listOfContentNodes[i];
                paragraph.AppendChild(contentNode);
            }

            XmlElement text = xmlDoc_.CreateElement("text", parentSectionNode.NamespaceURI);

            text.AppendChild(paragraph);

            // create a new section 
            XmlElement section = xmlDoc_.CreateElement("section", parentSectionNode.NamespaceURI);

            section.AppendChild(title);
            section.AppendChild(text);

            XmlElement component = xmlDoc_.CreateElement("component", parentSectionNode.NamespaceURI);
            component.AppendChild(section);

            // The new component goes after the parent's first text child, or after the last
            // component following it. Each new component is itself such a component, so successive
            // calls place subsections in call order. Without a text child nothing is inserted, and
            // the returned paragraph stays detached.
            XmlNode firstNodeFound = null;
            XmlNode lastNodeFound = null;

            foreach (XmlNode childNode in parentSectionNode.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    if (firstNodeFound == null)
                    {
                        if (childNode.LocalName.Equals("text", StringComparison.InvariantCultureIgnoreCase))
                        {
                            firstNodeFound = childNode;
                            lastNodeFound = childNode;
                        }
                    }
                    if (firstNodeFound != null)
                    {
                        if (childNode.LocalName.Equals("component", StringComparison.InvariantCultureIgnoreCase))
                        {
                            lastNodeFound = childNode;
                        }
                    }
                }
            }

            if (lastNodeFound != null)
            {
                parentSectionNode.InsertAfter(component, lastNodeFound);
            }
            log_.debug("Leaving Cda.buildAndInsertSubSection");
            // Returned so that createSectionsForPseudoSubSection can append the following plain
            // paragraphs beside it inside the new section's text.
            return paragraph;
        }


        private List<XmlElement> buildContentNodeFromBodyContent(string bodyContent, string NamespaceURI)
        {
            // Decodes the marker format into content elements. Splitting A + marker + B +
            // separator + bold + marker + C on the marker gives A, B-separator-bold and C. These
            // become content A, content B with styleCode bold, and content C.
            log_.debug("Entering Cda.buildContentNodeFromBodyContent");

            List<XmlElement> contentNodeList = new List<XmlElement>();
            if (string.IsNullOrEmpty(bodyContent))
            {
                return contentNodeList;
            }

            bool hasStyleCodeInText = (bodyContent.IndexOf(mm_content_hasStyleCode_) >= 0);
            if (!hasStyleCodeInText)
            {
                XmlElement content = xmlDoc_.CreateElement("content", NamespaceURI);
                content.InnerText = bodyContent;
                contentNodeList.Add(content);
            }
            else
            {
                string[] seperatorContentStyleCode = { mm_content_hasStyleCode_ };
                string[] seperatorStyleCodeValue = { mm_styleCode_seperator_ };

                string[] splitedString = bodyContent.Split(seperatorContentStyleCode, StringSplitOptions.None);
                // Pieces are read in pairs at indexes 0 and 1, 2 and 3, and so on: even indexes
                // hold unstyled text and odd ones styled runs. Empty pieces, such as the one
                // between two touching styled runs, create no element.
                for (int i = 1; i < splitedString.Length; i += 2)
                {
                    string contentWithoutStyle = splitedString[i - 1];
                    string contentWithStyle = splitedString[i];

                    if (!string.IsNullOrEmpty(contentWithoutStyle))
                    {
                        XmlElement content = xmlDoc_.CreateElement("content", NamespaceURI);
                        content.InnerText = contentWithoutStyle;
                        contentNodeList.Add(content);
                    }
                    if (!string.IsNullOrEmpty(contentWithStyle))
                    {
                        string[] splitedString1 = contentWithStyle.Split(seperatorStyleCodeValue, StringSplitOptions.None);
                        // Anything after a second separator is ignored; a styled run with no
                        // separator is logged and dropped.
                        if (splitedString1.Length >= 2)
                        {
                            string textWithStyle = splitedString1[0];
                            string styleCode = splitedString1[1];

                            if (!string.IsNullOrEmpty(textWithStyle))
                            {
                                XmlElement content = xmlDoc_.CreateElement("content", NamespaceURI);
                                content.InnerText = textWithStyle;
                                content.SetAttribute(styleCodeAttribute_, styleCode);
                                contentNodeList.Add(content);
                            }
                        }
                        else
                        {
                            log_.error("Error parsing content string");
                        }
                    }
                }

                // An odd count leaves a trailing unstyled piece that the pair loop never reached;
                // with an even count the last piece was already handled as a styled run.
                if (splitedString.Length % 2 == 1)
                {
                    string lastContentWithoutStyle = splitedString[splitedString.Length - 1];
                    if (!string.IsNullOrEmpty(lastContentWithoutStyle))
                    {
                        XmlElement content = xmlDoc_.CreateElement("content", NamespaceURI);
                        content.InnerText = lastContentWithoutStyle;
                        contentNodeList.Add(content);
                    }
                }

            }
            log_.debug("Leaving Cda.buildContentNodeFromBodyContent");
            return contentNodeList;
        }

        /// <summary>
        /// Create new sections for "fake" sub-section
        /// </summary>
        public void createSectionsForPseudoSubSection()
        {
            // Examines only top-level sections, and within them only the paragraph elements
            // directly under each section's body. After a heading splits a section, later
            // paragraphs without headings move into the newest subsection; needToFollow and
            // sectionParagraphNode start fresh for each section.
            log_.debug("Entering Cda.creatSectionsForFakeSubSection");

            // get top level sections, that's all we care about
            List<Section> topLevelSections = this.getSections(getRootNode(), 1);

            for (int i = 0; i < topLevelSections.Count; i++)
            {
                Section section = topLevelSections[i];
                // get the body, try to check every "paragraph" node
                XmlNode body = section.Body;
                if (body == null)
                {
                    continue;
                }
                // Copied to a list in the loop header because the loop removes paragraphs and
                // moves them into other sections while it iterates.
                XmlNodeList paragraphList = body.SelectNodes(@"./cda:paragraph", xmlnsManager_);
                bool needToFollow = false;
                XmlNode sectionParagraphNode = null;
                // if a paragraph node has a block of "fake" sub-section, 
                // need to break the root section into multiple sections
                // and all the paragraph node follow the current section 
                // until meet next paragraph node with "fake" sub-section
                foreach (XmlNode paragraphNode in paragraphList.Cast<XmlNode>().ToList())
                {
                    // The plain InnerText serves only as a quick test for an upper-case token
                    // ending in a colon; the real parse runs on the marked text built below. A
                    // lone colon passes this test but is rejected by parseFakeSubsection, so such
                    // a paragraph stays unchanged.
                    if (countFakeSubSections(paragraphNode.InnerText) == 0)
                    {
                        if (needToFollow && sectionParagraphNode != null)
                        {
                            // ParentNode is the text element of the most recently built
                            // subsection, so the paragraph is appended at its end and paragraph
                            // order is kept.
                            sectionParagraphNode.ParentNode.AppendChild(paragraphNode);
                            sectionParagraphNode = paragraphNode;
                        }
                    }
                    else
                    {
                        // Set even when parsing finds nothing, but paragraphs move only once a
                        // subsection exists.
                        needToFollow = true;

                        string txt = string.Empty;
                        // collect all txt from content nodes, keeping their style codes,
                        // rather than using paragraphNode.InnerText
                        XmlNodeList paragraphContentNodes = paragraphNode.ChildNodes;
                        foreach (XmlNode paragraphContentNode in paragraphContentNodes)
                        {
                            // Content children and direct text add to txt; whitespace before
                            // the first or after the last child only lays out the XML and, like
                            // other child nodes, is left out.
                            if (paragraphContentNode != null && paragraphContentNode.LocalName.Equals("content", StringComparison.InvariantCultureIgnoreCase))
                            {
                                XmlNode styleCodeAttribute = paragraphContentNode.Attributes.GetNamedItem(styleCodeAttribute_);
                                if (styleCodeAttribute != null)
                                {
                                    // A styled run is written as marker, text, separator,
                                    // styleCode, marker, so its style survives the split and
                                    // buildContentNodeFromBodyContent can restore it.
                                    txt += mm_content_hasStyleCode_ + paragraphContentNode.InnerText + mm_styleCode_seperator_ + styleCodeAttribute.Value + mm_content_hasStyleCode_;
                                }
                                else
                                {
                                    txt += paragraphContentNode.InnerText;
                                }
                            }
                            else if (paragraphContentNode != null && (paragraphContentNode.NodeType == XmlNodeType.Text ||
                                paragraphContentNode.NodeType == XmlNodeType.CDATA ||
                                ((paragraphContentNode.NodeType == XmlNodeType.Whitespace ||
                                paragraphContentNode.NodeType == XmlNodeType.SignificantWhitespace) &&
                                paragraphContentNode.PreviousSibling != null && paragraphContentNode.NextSibling != null)))
                            {
                                txt += paragraphContentNode.InnerText;
                            }
                        }


                        string textWithoutStyle = string.Empty;
                        // Headings and bodies come back with the markers still in them, and
                        // buildContentNodeFromBodyContent decodes those markers again when
                        // rebuilding content.
                        List<string> splitedString = this.parseFakeSubsection(paragraphNode, ref textWithoutStyle, txt);

                        // The list alternates title and body; textWithoutStyle is whatever
                        // preceded the first title. RemoveAll below clears the paragraph's
                        // attributes as well as its children.
                        if (splitedString.Count > 0)
                        {
                            // replace txt in paragraph node with styling info
                            paragraphNode.RemoveAll();
                            // if the "fake" sub-session is at the begining
                            if (string.IsNullOrEmpty(textWithoutStyle))
                            {
                                // nothing is left in this paragraph node
                                // remove it
                                paragraphNode.ParentNode.RemoveChild(paragraphNode);
                            }
                            else
                            {
                                // retrieve styled content into paragraphNode
                                List<XmlElement> contentNodeList = this.buildContentNodeFromBodyContent(textWithoutStyle, section.sectionNode.NamespaceURI);
                                for (int j = 0; j < contentNodeList.Count; j++)
                                {
                                    XmlNode contentNode = contentNodeList[j];
                                    paragraphNode.AppendChild(contentNode);
                                }
                            }

                            // for each matching "fake" sub-section, add a subsection and put the txt/title in
                            string bodyContent = string.Empty;
                            string headerContent = string.Empty;
                            // Each title and body pair makes one subsection; sectionParagraphNode
                            // ends at the last one's paragraph, so later plain paragraphs follow
                            // it.
                            for (int j = 1; j < splitedString.Count; j += 2)
                            {
                                headerContent = splitedString[j - 1];
                                bodyContent = splitedString[j];
                                sectionParagraphNode = buildAndInsertSubSection(section.sectionNode, headerContent, bodyContent);

                            }
                        }
                    }
                }
            }
            log_.debug("Leaving Cda.creatSectionsForFakeSubSection");
        }

        /// <summary>
        /// Trim the style code
        /// </summary>
        private string TrimBodyContent(string bodyContent)
        {
            // Removes leading whitespace while keeping a leading marker intact: text not starting
            // with the marker is TrimStart-ed, and marker followed by two spaces and Text becomes
            // marker plus Text. Text that starts with the marker directly followed by a non-space
            // comes back unchanged.
            if (string.IsNullOrEmpty(bodyContent))
            {
                return bodyContent;
            }
            if (!bodyContent.StartsWith(mm_content_hasStyleCode_))
            {
                bodyContent = bodyContent.TrimStart();
            }
            else if (bodyContent.StartsWith(mm_content_hasStyleCode_ + " "))
            {
                int index = bodyContent.IndexOf(mm_content_hasStyleCode_, 0) + mm_content_hasStyleCode_.Length;
                bodyContent = mm_content_hasStyleCode_ + (bodyContent.Substring(index, bodyContent.Length - index)).TrimStart();
            }
            return bodyContent;
        }

        /// <summary>
        /// Counts whitespace-separated tokens that end with a colon and equal their upper-case
        /// form: HISTORY: and 12: count, History: does not.
        /// </summary>
        private int countFakeSubSections(string txt)
        {
            int fakeSubSectionCount = 0;
            string[] splittedArray = txt.Split(seperator_);
            for (int i = 0; i < splittedArray.Length; i++)
            {
                if (splittedArray[i] != null && splittedArray[i].Length > 0)
                {
                    string splittedTxt = splittedArray[i];
                    if (splittedTxt.EndsWith(":") && splittedTxt == splittedTxt.ToUpper())
                    {
                        fakeSubSectionCount++;
                    }
                }
            }
            return fakeSubSectionCount;
        }

        /// <summary>
        /// Parse a paragraph node to recognize if it has "fake" sub sections
        /// </summary>
        /// <param name="paragraphNode">XML node represent a paragraph</param>
        /// <param name="normalParagraphContent">Normal content of given paragraph</param>
        /// <param name="txt">whole txt in the paragraph</param>
        private List<string> parseFakeSubsection(XmlNode paragraphNode, ref string normalParagraphContent, string txt)
        {

            // Returns headings and bodies alternately, headings without their colon. For txt 'Seen
            // today. HISTORY OF ILLNESS: cough. PLAN: rest', HISTORY and OF are collected because
            // each is followed by an upper-case token, and ILLNESS: completes 'HISTORY OF
            // ILLNESS:' (19 characters). normalParagraphContent becomes 'Seen today. ' (12
            // characters), and startIndex becomes 12 + 19 = 31.
            log_.debug("Entering Cda.parseFakeSubsection");

            List<string> lists = new List<string>();
            // Without any colon there can be no heading, so the list comes back empty and
            // normalParagraphContent is left as the caller set it.
            if (txt.IndexOf(":") < 0)
            {
                return lists;
            }

            try
            {
                if (!string.IsNullOrEmpty(txt))
                {
                    int fakeSubSection = 0;// a flag for a"fake" sub-session 
                    int startIndex = 0;
                    int endIndex = 0;
                    string fakeContent = string.Empty;
                    string titleMultiWords = null;
                    string fakeContentTitle = string.Empty;
                    string[] splitedArray = txt.Split(seperator_);
                    for (int i = 0; i < splitedArray.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(splitedArray[i]))
                        {
                            string splittedTxt = splitedArray[i];
                            // An upper-case word that contains letters and does not end in a colon
                            // or full stop may start or continue a multi-word heading. It is kept
                            // only when the next token is also upper-case; an empty token from
                            // doubled whitespace counts as upper-case, and a word in the last
                            // position leaves the collected words as they are.
                            if (splittedTxt == splittedTxt.ToUpper() &&
                                !splittedTxt.EndsWith(":") && !splittedTxt.EndsWith(".") &&
                                (splittedTxt.ToLower() != splittedTxt.ToUpper()))
                            {
                                if (i + 1 < splitedArray.Length)
                                {
                                    string nextSplittedTxt = splitedArray[i + 1];
                                    // make sure the next word is upper case, too
                                    // However, this next word could be the end of the title together with a colon
                                    // so we currently don't check if its end with colon, but we need to extract 
                                    // the end of the term from whole txt
                                    if (nextSplittedTxt != nextSplittedTxt.ToUpper())
                                    {
                                        titleMultiWords = null;
                                    }
                                    else
                                    {
                                        if (titleMultiWords == null)
                                        {
                                            titleMultiWords = splittedTxt;
                                        }
                                        else
                                        {
                                            titleMultiWords = titleMultiWords + " " + splittedTxt;
                                        }
                                    }
                                }
                            }
                            else if (splittedTxt.EndsWith(":") && splittedTxt.Length > 1 && splittedTxt == splittedTxt.ToUpper())
                            {
                                // Collected words are joined with single spaces, so the heading is
                                // found in txt only if the original words were separated by
                                // exactly one space; otherwise IndexOf returns -1 and the
                                // resulting exception empties the list.
                                if (!string.IsNullOrEmpty(titleMultiWords))
                                {
                                    splittedTxt = titleMultiWords + " " + splittedTxt;
                                    titleMultiWords = null;
                                }
                                fakeContentTitle = splittedTxt;
                                if (fakeSubSection == 0)
                                {
                                    // for the non-fake sub-session content
                                    // only save for the first fake title case
                                    normalParagraphContent = txt.Substring(0, txt.IndexOf(fakeContentTitle, 0));
                                }
                                else if (fakeSubSection > 0)
                                {
                                    // found any fake sub-session
                                    // add the fake content to lists
                                    endIndex = txt.IndexOf(fakeContentTitle, endIndex);
                                    // In the example, PLAN: is found at 39 when searching from 30,
                                    // so the body is txt.Substring(31, 8), ' cough. ', trimmed to
                                    // 'cough. '; startIndex then becomes 39 + 5 = 44.
                                    fakeContent = txt.Substring(startIndex, endIndex - startIndex);

                                    // trim the surplus style code
                                    fakeContent = TrimBodyContent(fakeContent);


                                    lists.Add(fakeContent);
                                }
                                startIndex = txt.IndexOf(fakeContentTitle, endIndex) + fakeContentTitle.Length;
                                endIndex = startIndex - 1;

                                // Drops the trailing colon, so 'PLAN:' is listed as 'PLAN'.
                                fakeContentTitle = fakeContentTitle.Remove(fakeContentTitle.Length - 1, 1);
                                lists.Add(fakeContentTitle);
                                fakeSubSection++;
                            }
                            else
                            {
                                // Any other non-empty token, such as a lower-case word, breaks off
                                // a multi-word heading in progress.
                                titleMultiWords = null;
                            }
                        }// end of splitedArray[i].Trim() not empty
                    } // end of splitedArray[i]

                    // The last body runs to the end of txt: in the example Substring(44) is '
                    // rest', trimmed to 'rest', giving HISTORY OF ILLNESS, 'cough. ', PLAN, rest.
                    // A heading at the very end gets an empty body, so the pairs stay complete.
                    if (fakeSubSection > 0)
                    {
                        if ((txt.Length - startIndex) > 0)
                        {
                            fakeContent = txt.Substring(startIndex, txt.Length - startIndex);
                            fakeContent = TrimBodyContent(fakeContent);
                            lists.Add(fakeContent);
                        }
                        else
                        {
                            lists.Add("");
                        }
                    }
                } // end of !string.IsNullOrEmpty(txt)
            }
            catch (Exception e)
            {
                // Any exception from the index arithmetic is logged, and an empty list is
                // returned so the paragraph stays as it is.
                log_.error("", e);
                lists.Clear();
            }
            log_.debug("Leaving Cda.parseFakeSubsection");
            return lists;
        } // end of parseFakeSubsection;




    }
}

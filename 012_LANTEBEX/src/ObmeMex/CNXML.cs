namespace ObmeMex
{
    using System;
    using System.Xml;

    /// <summary>
    /// The XML request to the host web server for a report's layout file, and its answer:
    /// &lt;request command="GETDSFFILE"&gt; with scribe, site, report id and two strings;
    /// &lt;response status="OK"&gt; with filename and fileurl.
    /// </summary>
    public class CNXML
    {
        public string Scribe { get; set; }
        public string Site { get; set; }
        public string Report_id { get; set; }
        public string String1 { get; set; }
        public string String2 { get; set; }
        public string Filename { get; set; }
        public string Fileurl { get; set; }

        public string XMLGetDSFFile()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement request = doc.CreateElement("request");
            request.SetAttribute("command", "GETDSFFILE");
            doc.AppendChild(request);
            this.AddElement(request, "scribe", this.Scribe);
            this.AddElement(request, "site", this.Site);
            this.AddElement(request, "report_id", this.Report_id);
            this.AddElement(request, "string1", this.String1);
            this.AddElement(request, "string2", this.String2);
            return doc.OuterXml;
        }

        private void AddElement(XmlElement parent, string name, string value)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            e.InnerText = value ?? string.Empty;
            parent.AppendChild(e);
        }

        /// <summary>
        /// False for no answer, an answer that is not XML, or one without status OK, a file name and
        /// its URL.
        /// </summary>
        public bool ParseXMLRequest(string response)
        {
            this.Filename = string.Empty;
            this.Fileurl = string.Empty;
            if (string.IsNullOrEmpty(response))
            {
                return false;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);
                XmlElement root = doc.DocumentElement;
                if (root.GetAttribute("status") != "OK")
                {
                    CNGlobal.DebugLog("CNXML: " + root.InnerText);
                    return false;
                }
                XmlNode name = root.SelectSingleNode("filename");
                XmlNode url = root.SelectSingleNode("fileurl");
                this.Filename = name == null ? string.Empty : name.InnerText;
                this.Fileurl = url == null ? string.Empty : url.InnerText;
            }
            catch (XmlException ex)
            {
                CNGlobal.DebugLog("CNXML: " + ex.Message);
                return false;
            }
            return this.Filename.Length > 0 && this.Fileurl.Length > 0;
        }
    }
}

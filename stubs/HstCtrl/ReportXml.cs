// Stand-in for the vendor's report file format, shared by HstEd and the renderer. A report is
// <Report><Preamble/><Text/><Rtf/><JobData Group Name Value Type/>*</Report>: Text is the plain
// text, Rtf (written on save) keeps the formatting and wins over Text when both are present. The
// Preamble is only read: on save it is part of the text.
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace HstCtrl
{
    internal class ReportXml
    {
        public string Preamble = "";
        public string Text = "";
        public string Rtf = "";
        public List<HstEd.CJobData> JobData = new List<HstEd.CJobData>();

        public static ReportXml Load(string path)
        {
            ReportXml r = new ReportXml();
            XElement root = XDocument.Load(path).Root;
            r.Preamble = (string)root.Element("Preamble") ?? "";
            r.Text = (string)root.Element("Text") ?? "";
            r.Rtf = (string)root.Element("Rtf") ?? "";
            foreach (XElement j in root.Elements("JobData"))
            {
                r.JobData.Add(new HstEd.CJobData { sGroup = (string)j.Attribute("Group"), sName = (string)j.Attribute("Name"), sValue = (string)j.Attribute("Value"), sType = (string)j.Attribute("Type") });
            }
            return r;
        }

        /// <summary>
        /// Puts the report in the box: its Rtf, else its plain text.
        /// </summary>
        public void ShowIn(RichTextBox rtb)
        {
            if (Rtf.Length > 0)
            {
                rtb.Rtf = Rtf;
            }
            else
            {
                rtb.Text = Text;
            }
        }

        public void Save(string path)
        {
            XElement root = new XElement("Report", new XElement("Text", Text), new XElement("Rtf", Rtf));
            foreach (HstEd.CJobData j in JobData)
            {
                root.Add(new XElement("JobData", new XAttribute("Group", j.sGroup ?? ""), new XAttribute("Name", j.sName ?? ""), new XAttribute("Value", j.sValue ?? ""), new XAttribute("Type", j.sType ?? "")));
            }
            new XDocument(root).Save(path);
        }
    }
}

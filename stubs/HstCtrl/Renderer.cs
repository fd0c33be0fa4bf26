// Stand-in for Hst.Tools.Render, the vendor's report renderer. The layout (.dsf) is
// <Layout><Header/><Footer/></Layout>; the output is the header lines in bold, the report's text
// with its formatting, then the footer lines.
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using HstCtrl;

namespace Hst.Tools.Render
{
    public enum OutputFileType
    {
        Rtf
    }

    public class Renderer
    {
        public void ConvertXmlDocumentToFile(string xmlFile, string layoutFile, string outputFile, OutputFileType type, bool overwrite, object options)
        {
            ReportXml report = ReportXml.Load(xmlFile);
            XElement layout = XDocument.Load(layoutFile).Root;
            string header = ((string)layout.Element("Header") ?? "").Trim();
            string footer = ((string)layout.Element("Footer") ?? "").Trim();

            using (RichTextBox rtb = new RichTextBox())
            {
                report.ShowIn(rtb);
                if (header.Length > 0)
                {
                    rtb.Select(0, 0);
                    rtb.SelectedText = header + "\n\n";
                    rtb.Select(0, header.Length);
                    rtb.SelectionFont = new Font(rtb.Font, FontStyle.Bold);
                }
                if (footer.Length > 0)
                {
                    rtb.Select(rtb.TextLength, 0);
                    rtb.SelectedText = "\n\n" + footer;
                }
                rtb.SaveFile(outputFile, RichTextBoxStreamType.RichText);
            }
        }
    }
}

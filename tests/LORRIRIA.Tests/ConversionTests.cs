using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace LORRIRIA.Tests
{
    /// <summary>Conversions through the command line on the template and CDA documents in data/.</summary>
    public class ConversionTests
    {
        [Fact]
        public void SingleConversionFillsTheTemplate()
        {
            using (TestData d = new TestData())
            {
                string output = d.Cli("-template", d.Template(), "-cdaFile", "report1.xml", "-out", "out/report1.docx");
                Assert.Contains("Completed in", output);
                List<string> p = TestData.Paragraphs(d["out/report1.docx"]);
                Assert.Equal(new[] { "Consultation report", "Patient: Jane Roe", "Author: Dr. Smith", "Date: 07/04/2023" }, p.Take(4));
                // the filtered Allergies scope comes first, the other sections follow in CDA order
                Assert.Equal(new[] { "Allergies", "History", "Vitals", "Plan", "Notes" }, p.Where(x => new[] { "Allergies", "History", "Vitals", "Plan", "Notes" }.Contains(x)));
                Assert.Contains("Seen for a cough. No fever.", p);
                Assert.Contains("Pulse | 72 | Temp | 37.1", p);
                Assert.Equal("End of report", p.Last());
                Assert.DoesNotContain(p, x => x.Contains("«") || x.Contains("mm_"));
                using (WordprocessingDocument wd = WordprocessingDocument.Open(d["out/report1.docx"], false))
                {
                    W.Body body = wd.MainDocumentPart.Document.Body;
                    Assert.True(body.Descendants<W.Run>().Single(r => r.InnerText == "No fever.").RunProperties.Bold != null);
                    Assert.Equal(new[] { "Penicillin", "Peanuts" }, body.Elements<W.Paragraph>()
                        .Where(x => x.ParagraphProperties != null && x.ParagraphProperties.ParagraphStyleId != null && x.ParagraphProperties.ParagraphStyleId.Val == "ListBullet")
                        .Select(x => x.InnerText));
                    Assert.Empty(wd.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>());
                }
            }
        }
    }
}

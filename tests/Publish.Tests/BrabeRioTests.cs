/*
 * Exercises the BrabeRio renderer end to end. A template written as WordprocessingML custom XML is
 * compiled to bytes, a CDA document is rendered through it, and the tests check the text, document
 * properties, package parts and bug-report entries that come out. Most tests reuse the template
 * compiled once from data/template.xml; others build a small template with Package, Tag and
 * Section and compile it themselves. Each test instance gets its own temporary directory for
 * compiled templates, outputs and bug reports, and Dispose removes it. Bug reports are read back
 * by decrypting them with CryptoTools and unzipping the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using AMP;
using ICSharpCode.SharpZipLib.Zip;
using SyteLio;
using Xunit;

namespace Publish.Tests
{
    // One class: BrabeRio's compiled stylesheets are static and shared, so its tests run one at a time.
    public class BrabeRioTests : IDisposable
    {
        /// <summary>
        /// Test data is looked up next to the test assembly, so template.xml and cda.xml must be
        /// copied to the output folder.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        /// <summary>
        /// Both sample files are read once when the class is first used. If either is missing, the
        /// type initializer throws and every test in the class fails.
        /// </summary>
        static readonly string TemplateXml = File.ReadAllText(Path.Combine(Data, "template.xml"));
        static readonly string CdaXml = File.ReadAllText(Path.Combine(Data, "cda.xml"));
        /// <summary>
        /// Static cache behind Compiled. It stays null until first asked for and then holds the
        /// same bytes for every later test.
        /// </summary>
        static byte[] compiled;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into a fresh directory
        /// named with a GUID and cannot see another test's files.
        /// </summary>
        readonly string dir;

        public BrabeRioTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "publish-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive delete, so whatever files a test left behind go with the directory.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Compiles template.xml on first use and returns the cached bytes afterwards. The third
        /// argument ends up as the uiVersion document property, as the CustomProperty test shows
        /// with "2.5".
        /// </summary>
        static byte[] Compiled
        {
            get
            {
                if (compiled == null)
                    compiled = new BrabeRio().CompileAMPTemplate(TemplateXml, null, "1.0");
                return compiled;
            }
        }

        /// <summary>
        /// Sends the CDA as UTF-8 bytes to the byte-array Render and decodes the result as UTF-8.
        /// The null third argument asks for no bug report; the BugReport tests pass a file path
        /// there instead.
        /// </summary>
        static string Render(string cda, byte[] template)
        {
            return Encoding.UTF8.GetString(new BrabeRio().Render(Encoding.UTF8.GetBytes(cda), template, null));
        }

        // A template holding only the given body, in Word's custom XML form.
        static string Package(string body)
        {
            // Wraps the body in a flat XML package holding a single /word/document.xml part, which
            // is enough for CompileAMPTemplate to read.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><pkg:package xmlns:pkg=\"http://schemas.microsoft.com/office/2006/xmlPackage\">"
                + "<pkg:part pkg:name=\"/word/document.xml\" pkg:contentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"><pkg:xmlData>"
                + "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>"
                + "</pkg:xmlData></pkg:part></pkg:package>";
        }

        static string Tag(string element, string attributes, string content)
        {
            // An empty attributes string leaves out w:customXmlPr altogether. Otherwise the given
            // w:attr elements go inside it, ahead of the tag's content.
            return "<w:customXml w:uri=\"http://www.welrevan.com/AMP.xsd\" w:element=\"" + element + "\">"
                + (attributes == "" ? "" : "<w:customXmlPr>" + attributes + "</w:customXmlPr>") + content + "</w:customXml>";
        }

        /// <summary>
        /// Reads every entry in order and stores its bytes decoded as UTF-8 under the entry name. A
        /// repeated name keeps the last entry's text.
        /// </summary>
        static Dictionary<string, string> Unzip(byte[] zip)
        {
            Dictionary<string, string> entries = new Dictionary<string, string>();
            ZipInputStream zis = new ZipInputStream(new MemoryStream(zip));
            ZipEntry entry;
            while ((entry = zis.GetNextEntry()) != null)
            {
                MemoryStream ms = new MemoryStream();
                zis.CopyTo(ms);
                entries[entry.Name] = Encoding.UTF8.GetString(ms.ToArray());
            }
            return entries;
        }

        /// <summary>
        /// Bug reports are zip archives encrypted with triple DES, so they are decrypted with a key
        /// from CryptoTools.generateKey before being unzipped.
        /// </summary>
        static Dictionary<string, string> ReadBugReport(string path)
        {
            return Unzip(CryptoTools.decrypt3des(File.ReadAllBytes(path), CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER")));
        }

        [Fact]
        public void Example_CompilesTemplateAndRendersCdaValuesIntoWordML()
        {
            string amp = Path.Combine(dir, "t.amp");
            string output = Path.Combine(dir, "out.xml");
            // The example program returns 0 on success. "compile" takes the template path and the
            // output path for the compiled template.
            Assert.Equal(0, PublishExample.Program.Main(new string[] { "compile", Path.Combine(Data, "template.xml"), amp }));
            // "render" takes the CDA path, the compiled template and the output path. An .xml
            // output gets the flat package form checked below.
            Assert.Equal(0, PublishExample.Program.Main(new string[] { "render", Path.Combine(Data, "cda.xml"), amp, output }));

            string wml = File.ReadAllText(output);
            Assert.Contains("<?mso-application progid=\"Word.Document\"?><pkg:package ", wml);
            // The CDA timestamp comes out as MM/dd/yyyy, the same format
            // FormatCdaDate_FormatsACdaTimestamp checks.
            Assert.Contains("<w:t>03/15/2024</w:t>", wml);
            // Matching from ">" accepts a w:t start tag with or without attributes such as
            // xml:space.
            Assert.Contains(">MRN12345</w:t>", wml);
            Assert.Contains("<w:t>John</w:t>", wml);
            Assert.Contains("<w:t>Smith</w:t>", wml);
            Assert.Contains("<w:t>RESTRICTED</w:t>", wml);
            Assert.Contains(">History</w:t>", wml);
            Assert.Contains(">Patient reports a dry cough.</w:t>", wml);
            // These strings must not reach the output.
            Assert.DoesNotContain("01/01/2000", wml);
            Assert.DoesNotContain(">Last<", wml);
            Assert.DoesNotContain(">Title<", wml);
        }

        [Fact]
        public void Example_RendersDocx()
        {
            string amp = Path.Combine(dir, "t.amp");
            string output = Path.Combine(dir, "out.docx");
            // The cached compiled bytes stand in for running the compile step here.
            File.WriteAllBytes(amp, Compiled);
            // The same render command as in the test above, but with a .docx output path. It
            // produces a zip package instead of flat XML.
            Assert.Equal(0, PublishExample.Program.Main(new string[] { "render", Path.Combine(Data, "cda.xml"), amp, output }));

            Dictionary<string, string> parts = Unzip(File.ReadAllBytes(output));
            Assert.Contains("[Content_Types].xml", parts.Keys);
            Assert.Contains("<w:t>Smith</w:t>", parts["word/document.xml"]);
        }

        [Fact]
        public void Render_TakesTemplatePassedAsText()
        {
            // This overload takes the CDA as a string and the template as text, so the compiled
            // bytes are passed decoded as UTF-8.
            byte[] wml = new BrabeRio().Render(CdaXml, Encoding.UTF8.GetString(Compiled), null);
            Assert.Contains("<w:t>Smith</w:t>", Encoding.UTF8.GetString(wml));
        }

        [Fact]
        public void TestTemplate_AcceptsCompiledAndRejectsCorrupt()
        {
            BrabeRio brabeRio = new BrabeRio();
            // A valid template yields true.
            Assert.True(brabeRio.testTemplate(Compiled));

            byte[] corrupt = (byte[])Compiled.Clone();
            // Overwrites the 40 bytes at offsets 40 to 79 with 'A'. The check is expected to throw
            // on this input, not to return false.
            for (int i = 40; i < 80; i++)
                corrupt[i] = (byte)'A';
            Assert.ThrowsAny<Exception>(() => brabeRio.testTemplate(corrupt));

            // Encrypted with the same key, so decryption succeeds. The content is plain
            // WordprocessingML rather than a stylesheet, and testTemplate throws on it as well.
            byte[] notXslt = CryptoTools.encrypt3des(Encoding.UTF8.GetBytes("<w:document xmlns:w=\"urn:x\"/>"), CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER"));
            Assert.ThrowsAny<Exception>(() => brabeRio.testTemplate(notXslt));
        }

        [Fact]
        public void Conditional_LeavesOutItsBlockWhenThePathIsFalse()
        {
            // Changing the confidentiality code from R to N makes the template's conditional
            // false. The check for the family name shows that the rest of the document still
            // renders.
            string wml = Render(CdaXml.Replace("<confidentialityCode code=\"R\"/>", "<confidentialityCode code=\"N\"/>"), Compiled);
            Assert.DoesNotContain("RESTRICTED", wml);
            Assert.Contains("<w:t>Smith</w:t>", wml);
        }

        [Fact]
        public void Author_NameWithoutPartsIsPrintedWithTheLastNameFormatting()
        {
            // Replaces the structured given and family name with one plain string. The test then
            // checks that this whole string is rendered as a run whose w:rPr has w:b.
            string cda = CdaXml.Replace("<name><given>John</given><family>Smith</family></name>", "<name>Dr. John Smith</name>");
            string wml = Render(cda, Compiled);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(wml);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            XmlNode run = doc.SelectSingleNode("//w:r[w:t='Dr. John Smith']", ns);
            Assert.NotNull(run);
            Assert.NotNull(run.SelectSingleNode("w:rPr/w:b", ns));
        }

        [Fact]
        public void Author_MissingPartDropsItsConditionalTextAndPrintsItsDefault()
        {
            // Gives the LastFormat tag preTextConditional and defaultText attributes, and turns
            // the one-space separator run into ", " so that it can be told apart in the output.
            // Replace changes every matching occurrence in template.xml.
            string template = TemplateXml
                .Replace("w:element=\"LastFormat\">", "w:element=\"LastFormat\"><w:customXmlPr><w:attr w:name=\"preTextConditional\" w:val=\"true\"/><w:attr w:name=\"defaultText\" w:val=\"Unknown\"/></w:customXmlPr>")
                .Replace("<w:t xml:space=\"preserve\"> </w:t>", "<w:t xml:space=\"preserve\">, </w:t>");
            // Compiled separately because the template differs from the cached one.
            byte[] amp = new BrabeRio().CompileAMPTemplate(template, null, "1.0");

            string withFamily = Render(CdaXml, amp);
            Assert.Contains(">, </w:t>", withFamily);
            Assert.Contains("<w:t>Smith</w:t>", withFamily);
            Assert.DoesNotContain("Unknown", withFamily);

            // With the family element removed, the ", " text before the last name is dropped and
            // the default text "Unknown" is printed in its place.
            string withoutFamily = Render(CdaXml.Replace("<family>Smith</family>", ""), amp);
            Assert.DoesNotContain(">, </w:t>", withoutFamily);
            Assert.Contains("Unknown", withoutFamily);
        }

        [Fact]
        public void Patient_AddressIsReadFromThePatientRole()
        {
            // A Patient > Address > CityFormat nesting. The CDA gets an addr element inserted as
            // the first child of patientRole, so the city can only come from there.
            string template = Package("<w:p>" + Tag("Patient", "", Tag("Address", "", Tag("CityFormat", "", "<w:r><w:t>City</w:t></w:r>"))) + "</w:p>");
            string cda = CdaXml.Replace("<patientRole>", "<patientRole><addr><city>Springfield</city></addr>");
            Assert.Contains("<w:t>Springfield</w:t>", Render(cda, new BrabeRio().CompileAMPTemplate(template, null, "1.0")));
        }

        [Fact]
        public void CustomProperty_IsWrittenToTheDocumentProperties()
        {
            // A CustomProperty tag has no content; its name and its XPath, which uses the cda and
            // mm prefixes, go in attributes.
            string template = Package("<w:p>" + Tag("CustomProperty", "<w:attr w:name=\"name\" w:val=\"PatientMRN\"/><w:attr w:name=\"path\" w:val=\"/cda:ClinicalDocument/mm:customerADT//mm:property[@key='MedRecNo']/@value\"/>", "") + "</w:p>");
            // Compiled with version "2.5" so that the uiVersion property asserted below can be
            // told apart from the default "1.0" used elsewhere.
            string wml = Render(CdaXml, new BrabeRio().CompileAMPTemplate(template, null, "2.5"));
            // \s* lets any whitespace or line breaks fall between the property element and its
            // vt:lpwstr value.
            Assert.Matches("name=\"PatientMRN\">\\s*<vt:lpwstr>MRN12345</vt:lpwstr>", wml);
            Assert.Matches("name=\"uiVersion\">\\s*<vt:lpwstr>2.5</vt:lpwstr>", wml);
        }

        [Fact]
        public void RenderFromFile_CompilesATemplateAgainAfterItFailedToCompile()
        {
            string cda = Path.Combine(Data, "cda.xml");
            string amp = Path.Combine(dir, "t.amp");
            // The file first holds encrypted WordprocessingML that is not a stylesheet, so
            // RenderFromFile throws.
            File.WriteAllBytes(amp, CryptoTools.encrypt3des(Encoding.UTF8.GetBytes("<w:document xmlns:w=\"urn:x\"/>"), CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER")));
            BrabeRio brabeRio = new BrabeRio();
            Assert.ThrowsAny<Exception>(() => brabeRio.RenderFromFile(cda, amp, null));

            // The same path is then overwritten with a valid template. Rendering again on the same
            // instance must succeed, so the earlier failure is not reused for this path.
            File.WriteAllBytes(amp, Compiled);
            Assert.Contains("<w:t>Smith</w:t>", Encoding.UTF8.GetString(brabeRio.RenderFromFile(cda, amp, null)));
        }

        /// <summary>
        /// Shared body tag holding one paragraph, used by the section tests below.
        /// </summary>
        static readonly string BodyFormat = Tag("BodyFormat", "", "<w:p><w:r><w:t>Body</w:t></w:r></w:p>");

        /// <summary>
        /// Builds a Section tag with the given filter, the filterIsCode flag and groupFormatting
        /// set to true. Its content starts with a TitleFormat paragraph.
        /// </summary>
        static string Section(string filter, bool filterIsCode, string content)
        {
            return Tag("Section", "<w:attr w:name=\"filter\" w:val=\"" + filter + "\"/><w:attr w:name=\"filterIsCode\" w:val=\"" + (filterIsCode ? "true" : "false") + "\"/><w:attr w:name=\"groupFormatting\" w:val=\"true\"/>",
                Tag("TitleFormat", "", "<w:p><w:r><w:t>Title</w:t></w:r></w:p>") + content);
        }

        [Fact]
        public void HiddenEmptyBodies_ChildSectionWithAHyphenatedCodeRendersInEveryOrdering()
        {
            // The CDA section's text becomes empty, and a child section with code 11348-0 and text
            // of its own is nested inside it.
            string cda = CdaXml.Replace("<text><paragraph><content>Patient reports a dry cough.</content></paragraph></text>",
                "<text/><component><section><code code=\"11348-0\"/><title>Past History</title><text><paragraph><content>No surgeries.</content></paragraph></text></section></component>");
            // Each of the three sectionOrdering values is compiled and rendered separately. With
            // hideSectionsWithEmptyBody on, the child section's text must still appear in every
            // one of them.
            foreach (string ordering in new string[] { "cda", "template", "grouping" })
            {
                string template = Package(Tag("AMP", "<w:attr w:name=\"sectionOrdering\" w:val=\"" + ordering + "\"/><w:attr w:name=\"hideSectionsWithEmptyBody\" w:val=\"true\"/>", "")
                    + Section("10164-2", true, BodyFormat) + Section("", false, BodyFormat) + "<w:sectPr/>");
                Assert.Contains(">No surgeries.</w:t>", Render(cda, new BrabeRio().CompileAMPTemplate(template, null, "1.0")));
            }
        }

        [Fact]
        public void Section_BodyFormatRunWithoutTextKeepsWhatFollowsTheSection()
        {
            // The BodyFormat run holds only a w:tab and no w:t. The paragraph after the section
            // must still come out.
            string template = Package(Tag("AMP", "<w:attr w:name=\"sectionOrdering\" w:val=\"cda\"/>", "")
                + Section("", false, Tag("BodyFormat", "", "<w:p><w:r><w:tab/></w:r></w:p>"))
                + "<w:p><w:r><w:t>Signed</w:t></w:r></w:p><w:sectPr/>");
            string wml = Render(CdaXml, new BrabeRio().CompileAMPTemplate(template, null, "1.0"));
            Assert.Contains(">Patient reports a dry cough.</w:t>", wml);
            Assert.Contains("<w:t>Signed</w:t>", wml);
        }

        [Fact]
        public void Section_ListIdsFrom328AreRenumbered()
        {
            string template = Package(Tag("AMP", "<w:attr w:name=\"sectionOrdering\" w:val=\"cda\"/>", "")
                + Section("", false, BodyFormat + Tag("EnumerationFormat", "", "<w:p><w:pPr><w:numPr><w:ilvl w:val=\"0\"/><w:numId w:val=\"328\"/></w:numPr></w:pPr><w:r><w:t>Item</w:t></w:r></w:p>"))
                + "<w:sectPr/>");
            // The same one-item list is used in both sections.
            string list = "<text><list><item><content>one</content></item></list></text>";
            // The replacement closes the first section and opens a second one titled Plan, so the
            // CDA holds two sections with one list each.
            string cda = CdaXml.Replace("<text><paragraph><content>Patient reports a dry cough.</content></paragraph></text>",
                list + "</section></component><component><section><title>Plan</title>" + list);
            string wml = Render(cda, new BrabeRio().CompileAMPTemplate(template, null, "1.0"));
            // The template's numId 328 comes out as 328 followed by two digits, 32800 and 32801,
            // one for each of the two lists.
            Assert.Contains("<w:numId w:val=\"32800\"", wml);
            Assert.Contains("<w:numId w:val=\"32801\"", wml);
        }

        [Fact]
        public void Section_TableOfAnUnknownTypeIsWrittenAsPlainText()
        {
            string template = Package(Tag("AMP", "<w:attr w:name=\"sectionOrdering\" w:val=\"cda\"/>", "")
                + Section("", false, BodyFormat
                    + Tag("TableFormat", "<w:attr w:name=\"type\" w:val=\"Word\"/><w:attr w:name=\"configuration\" w:val=\"10;L;0#10;L;0\"/>", ""))
                + "<w:sectPr/>");
            string cda = CdaXml.Replace("<paragraph><content>Patient reports a dry cough.</content></paragraph>",
                "<table><tbody><tr><td><content>Creatinine</content></td><td><content>1.1</content></td></tr></tbody></table>");
            string wml = Render(cda, new BrabeRio().CompileAMPTemplate(template, null, "1.0"));
            // Cell texts are run together and followed by a space: "Creatinine" and "1.1" become
            // "Creatinine1.1 ".
            Assert.Contains(">Creatinine1.1 ", wml);
        }

        [Fact]
        public void UpgradeCDA_ReturnsTheDocument()
        {
            XmlDocument cda = new XmlDocument();
            cda.LoadXml(CdaXml);
            // The upgraded result keeps the ClinicalDocument root and its title text.
            XmlDocument upgraded = BrabeRio.UpgradeCDA(cda);
            Assert.Equal("ClinicalDocument", upgraded.DocumentElement.LocalName);
            Assert.Equal("Consultation Note", upgraded.DocumentElement["title"].InnerText);
        }

        [Fact]
        public void SaxonXpath_EvaluatesWithTheCdaAndExtensionPrefixes()
        {
            // The cda and mm prefixes are bound inside SaxonXpath. The caller passes only the
            // XPath, and string() makes it return the attribute's value.
            Assert.Equal("MRN12345", BrabeRio.SaxonXpath(CdaXml, "string(/cda:ClinicalDocument/mm:customerADT//mm:property/@value)"));
        }

        [Fact]
        public void FormatCdaDate_FormatsACdaTimestamp()
        {
            // "20240315103000" is read as yyyyMMddHHmmss and comes out as "03/15/2024"; the time
            // part is dropped.
            Assert.Equal("03/15/2024", BrabeRio.FormatCdaDate("20240315103000"));
        }

        [Fact]
        public void BugReport_HoldsEveryStepWhenAsked()
        {
            string bug = Path.Combine(dir, "bug.zip");
            // Passing a file path as the third argument writes an encrypted bug report of the
            // render to that path.
            new BrabeRio().Render(Encoding.UTF8.GetBytes(CdaXml), Compiled, bug);

            Dictionary<string, string> entries = ReadBugReport(bug);
            // Every entry listed here must be present in the archive, named with its step number
            // as a prefix.
            foreach (string name in new string[] { "0-inputCda.xml", "1-cdaCleaner.xsl", "2-cleanedCda.xml", "4-cda2word.xsl", "5-outputWml.xml", "6-postProcessor.xsl", "7-postProcessedWml.xml", "8-finalOutputWml.xml", "renderingStats.txt" })
                Assert.Contains(name, entries.Keys);
            // The final-output entry holds the rendered document, and error.txt is only written
            // when the render fails.
            Assert.Contains("<w:t>Smith</w:t>", entries["8-finalOutputWml.xml"]);
            Assert.DoesNotContain("error.txt", entries.Keys);
        }

        [Fact]
        public void BugReport_OfAFailedRenderHoldsTheError()
        {
            string bug = Path.Combine(dir, "bug.zip");
            // The unclosed start tag makes the CDA unreadable, so Render throws. It still writes
            // the bug report before the exception reaches the test.
            Assert.ThrowsAny<Exception>(() => new BrabeRio().Render(Encoding.UTF8.GetBytes("<ClinicalDocument"), Compiled, bug));

            Dictionary<string, string> entries = ReadBugReport(bug);
            Assert.Contains("error.txt", entries.Keys);
            Assert.Contains("0-inputCda.xml", entries.Keys);
        }
    }
}

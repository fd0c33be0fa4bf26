/*
 * Runs the converter's command line through TestData on template and CDA files, then reads the
 * produced documents back and checks paragraph text, section-title order, list styles, run
 * formatting and output format. Each test works in its own TestData scratch folder, which is
 * disposed at the end of the test, so no test sees another's files. TitlesIn narrows the
 * paragraphs to the known section titles, and WriteCda writes a small CDA with only the sections a
 * test needs. Most tests convert report1.xml, changing one thing at a time: template settings
 * passed to d.Template as name/value pairs, plugins, output format or list options.
 */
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
        /// <summary>
        /// Both "Vitals"/"Vital Signs" and "Plan"/"Care Plan" are listed so that sections renamed
        /// by a plugin or a section mapping still count as titles.
        /// </summary>
        static readonly string[] Titles = { "Allergies", "History", "Vitals", "Vital Signs", "Plan", "Care Plan", "Notes" };

        /// <summary>
        /// Keeps only the paragraphs whose whole text equals a title, in document order; a body
        /// line that merely contains a title word is dropped, while a repeated title is kept, so a
        /// doubled section shows up in the asserted sequence.
        /// </summary>
        static List<string> TitlesIn(List<string> paragraphs)
        {
            return paragraphs.Where(p => Titles.Contains(p)).ToList();
        }

        /// <summary>Writes a CDA with the given sections to c.xml in the scratch folder.</summary>
        static string WriteCda(TestData d, string sections)
        {
            // The root carries the urn:hl7-org:v3 default namespace used by CDA documents; the
            // caller passes whole component elements, which are placed inside structuredBody.
            File.WriteAllText(d["c.xml"], "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><component><structuredBody>" + sections + "</structuredBody></component></ClinicalDocument>");
            // Returns the name relative to the scratch folder, the same form the other tests pass
            // as -cdaFile.
            return "c.xml";
        }

        [Fact]
        public void SingleConversionFillsTheTemplate()
        {
            using (TestData d = new TestData())
            {
                // The -out path is relative here and the result is then read back through the
                // scratch folder indexer; "Completed in" is expected in the console output.
                string output = d.Cli("-template", d.Template(), "-cdaFile", "report1.xml", "-out", "out/report1.docx");
                Assert.Contains("Completed in", output);
                string doc = d["out/report1.docx"];
                List<string> p = TestData.Paragraphs(doc);
                // The first four paragraphs are the header fields; the CDA date 20230704 in
                // report1.xml must come out as 07/04/2023.
                Assert.Equal(new[] { "Consultation report", "Patient: Jane Roe", "Author: Dr. Smith", "Date: 07/04/2023" }, p.Take(4));
                // the filtered Allergies scope comes first, the other sections follow in CDA order
                Assert.Equal(new[] { "Allergies", "History", "Vitals", "Plan", "Notes" }, TitlesIn(p));
                // Takes the two paragraphs right after the History title, so the section body must
                // keep its two CDA paragraphs as separate paragraphs.
                Assert.Equal(new[] { "Seen for a cough. No fever.", "Smoker for ten years." }, p.SkipWhile(x => x != "History").Skip(1).Take(2));
                // The Vitals table cells are expected as one string with " | " between them, the
                // way TestData.Paragraphs returns a table row.
                Assert.Contains("Pulse | 72 | Temp | 37.1", p);
                // Without the pseudo-subsection plugin, the DIET: text stays on the same line as
                // the plan; the plugin tests below expect a line break there instead.
                Assert.Contains("Rest and fluids. DIET: Soft food only.", p);
                Assert.Equal("End of report", p.Last());
                // No merge-field placeholder and no mm_ bookmark or setting text may remain in the
                // output.
                Assert.DoesNotContain(p, x => x.Contains("«") || x.Contains("mm_"));
                // The allergy entries must be styled as bullets.
                Assert.Equal(new[] { "Penicillin", "Peanuts" }, TestData.Styled(doc, "ListBullet"));
                // the subsection has no scope of its own in the template: it follows the body after a line break
                Assert.Equal(new[] { "Cough", "Fatigue\nSocial: Lives alone." }, TestData.Styled(doc, "ListNumber"));
                // The nested item "dry" must get the second-level numbered style.
                Assert.Equal(new[] { "dry" }, TestData.Styled(doc, "ListNumber2"));
                using (WordprocessingDocument wd = WordprocessingDocument.Open(doc, false))
                {
                    // The CDA's bold styling must reach the Word run; Single also fails if "No
                    // fever." is split across runs or appears twice.
                    Assert.NotNull(wd.MainDocumentPart.Document.Body.Descendants<W.Run>().Single(r => r.InnerText == "No fever.").RunProperties.Bold);
                    // No document variables may remain in the output's settings part.
                    Assert.Empty(wd.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>());
                }
            }
        }

        [Fact]
        public void SingleConversionSavesTheAskedFormat()
        {
            using (TestData d = new TestData())
            {
                // Here -out is an absolute path, and -format rtf selects RTF output.
                d.Cli("-template", d.Template(), "-cdaFile", "report1.xml", "-out", d["report1.rtf"], "-format", "rtf");
                string rtf = File.ReadAllText(d["report1.rtf"]);
                // The RTF must hold the bold run as a {\b ...} group and at least one table cell.
                Assert.StartsWith("{\\rtf1", rtf);
                Assert.Contains("{\\b No fever.}", rtf);
                Assert.Contains("\\cell", rtf);
            }
        }

        [Fact]
        public void AnUnreadableDateIsLoggedAsAWarningAtTheDefaultLevel()
        {
            using (TestData d = new TestData())
            {
                // Replacing a zero with the letter O makes the date unparseable while the rest of
                // report1.xml stays valid.
                File.WriteAllText(d["c.xml"], File.ReadAllText(d["report1.xml"]).Replace("20230704", "2023O704"));
                d.Cli("-template", d.Template(), "-cdaFile", "c.xml", "-out", d["o.docx"]);
                // No log-level option is passed, so the warning must appear at the default level
                // in the log returned by TestData.LastLog.
                Assert.Contains("[Warning] Error parsing date '2023O704'", TestData.LastLog());
            }
        }

        [Fact]
        public void NestedScopeTakesTheSubsections()
        {
            using (TestData d = new TestData())
            {
                // mm_scopeSub (level 2) in the section scope, which now ends past its last paragraph mark
                string template = d.Template(new[] {
                    "<w:bookmarkEnd w:id=\"10\"/><w:bookmarkEnd w:id=\"8\"/></w:p>",
                    "<w:bookmarkEnd w:id=\"10\"/></w:p><w:p><w:bookmarkStart w:id=\"12\" w:name=\"mm_scopeSub\"/><w:bookmarkStart w:id=\"13\" w:name=\"mm_fieldSubTitle\"/>"
                    + "<w:fldSimple w:instr=\" MERGEFIELD SectionTitle \"><w:r><w:t>T</w:t></w:r></w:fldSimple><w:bookmarkEnd w:id=\"13\"/></w:p>"
                    + "<w:p><w:bookmarkStart w:id=\"14\" w:name=\"mm_fieldSubBody\"/><w:fldSimple w:instr=\" MERGEFIELD SectionBody \"><w:r><w:rPr><w:vanish/></w:rPr><w:t>B</w:t></w:r></w:fldSimple>"
                    + "<w:bookmarkEnd w:id=\"14\"/><w:bookmarkEnd w:id=\"12\"/></w:p>",
                    "<w:p><w:r><w:t>End of report", "<w:p><w:bookmarkEnd w:id=\"8\"/><w:r><w:t>End of report" },
                    "mm_fieldSubTitle", "Name\nSectionTitle", "mm_fieldSubBody", "Name\nSectionBody");
                // The standard template is edited so that bookmark 8 ends in the End of report
                // paragraph and an mm_scopeSub scope holds subsection title and body fields; the
                // trailing pairs give those two field bookmarks their field names.
                d.Cli("-template", template, "-cdaFile", "report1.xml", "-out", d["o.docx"]);
                List<string> p = TestData.Paragraphs(d["o.docx"]);
                // The Social subsection under Fatigue now gets its own title and body paragraphs,
                // instead of being appended after a line break as in the first test.
                Assert.Equal(new[] { "Fatigue", "Social", "Lives alone." }, p.SkipWhile(x => x != "Fatigue").Take(3));
                // the sections without subsections lose the copy of the subsection scope
                Assert.Equal(new[] { "Allergies", "History", "Vitals", "Plan", "Notes" }, TitlesIn(p));
                // The placeholder text T of the subsection title field must not survive in any
                // paragraph.
                Assert.DoesNotContain("T", p);
            }
        }

        [Fact]
        public void ListWithOutMultipleWritesOneFilePerCda()
        {
            using (TestData d = new TestData())
            {
                // The second entry has spaces on both sides, so the list reader must trim each
                // line.
                File.WriteAllLines(d["list.txt"], new[] { d["report1.xml"], "  " + d["report2.xml"] + "  " });
                // With -outMultiple 1 and no -out, each CDA gets its own output next to it, named
                // after it with a .doc extension.
                string output = d.Cli("-template", d.Template(), "-cdaFileList", "list.txt", "-outMultiple", "1");
                Assert.Contains("Processing CDA file : " + d["report2.xml"], output);
                Assert.Contains("Patient: Jane Roe", TestData.Paragraphs(d["report1.doc"]));
                Assert.Contains("Patient: Max Doe", TestData.Paragraphs(d["report2.doc"]));
            }
        }

        [Fact]
        public void ListConcatenatesIntoOneDocument()
        {
            using (TestData d = new TestData())
            {
                File.WriteAllLines(d["list.txt"], new[] { d["report1.xml"], d["report2.xml"] });
                // mm_multiDocPageBreak gives each CDA its own section, and -restartPageNum 3 sets
                // the starting page number of the second section.
                d.Cli("-template", d.Template("mm_multiDocPageBreak", "True"), "-cdaFileList", "list.txt", "-out", d["all.docx"], "-restartPageNum", "3");
                List<string> p = TestData.Paragraphs(d["all.docx"]);
                // Each patient appears exactly once, in list order.
                Assert.Equal(new[] { "Patient: Jane Roe", "Patient: Max Doe" }, p.Where(x => x.StartsWith("Patient:")));
                Assert.Contains("Cough resolved.", p);
                Assert.DoesNotContain(p, x => x.Contains("«"));
                using (WordprocessingDocument wd = WordprocessingDocument.Open(d["all.docx"], false))
                {
                    W.SectionProperties[] sections = wd.MainDocumentPart.Document.Body.Descendants<W.SectionProperties>().ToArray();
                    // There are two CDAs, so there are two sections, and only the second carries
                    // the restart value 3.
                    Assert.Equal(2, sections.Length);
                    Assert.Equal(3, sections[1].GetFirstChild<W.PageNumberType>().Start.Value);
                }
            }
        }

        [Fact]
        public void PluginsOfEachKindPreprocessTheCda()
        {
            using (TestData d = new TestData())
            {
                // Plugins are joined with | and each is written as #kind#:argument: an XSLT file,
                // a .NET class given as assembly path, namespace and class name, and a built-in
                // given by name.
                string plugins = "#xsl#:" + d["retitle.xslt"] + "|#net#:" + Path.Combine(TestData.Bin, "LORRIRIA.Tests.dll")
                    + ",LORRIRIA.Tests,FamilyNamePlugin|#blt#:createSectionsForPseudoSubSection";
                d.Cli("-template", d.Template(), "-cdaFile", "report1.xml", "-out", d["o.docx"], "-plugin", plugins);
                List<string> p = TestData.Paragraphs(d["o.docx"]);
                // One check per plugin: the retitled Vitals section, the family name upper-cased
                // by FamilyNamePlugin, and the built-in's line break before DIET:.
                Assert.Contains("Vital Signs", p);
                Assert.Contains("Patient: Jane ROE", p);
                Assert.Contains("Rest and fluids. \nDIET: Soft food only.", p);
            }
        }

        [Fact]
        public void TemplatePluginsRunBeforeFilling()
        {
            using (TestData d = new TestData())
            {
                // The template's mm_plugins setting replaces -plugin here, and the expected split
                // must be the same.
                d.Cli("-template", d.Template("mm_plugins", "#blt#:condenseCda|#blt#:createSectionsForPseudoSubSection"),
                    "-cdaFile", "report1.xml", "-out", d["o.docx"]);
                Assert.Contains("Rest and fluids. \nDIET: Soft food only.", TestData.Paragraphs(d["o.docx"]));
            }
        }

        [Fact]
        public void TemplateSettingsChangeTheResult()
        {
            using (TestData d = new TestData())
            {
                // mm_ignoreSections removes Vitals, mm_mapSections renames plan to Care Plan,
                // mm_delEmptyBodySec is set, and the body field's Enumerations setting sends list
                // items to the CustomList style.
                string template = d.Template("mm_delEmptyBodySec", "True", "mm_ignoreSections", "Vitals", "mm_mapSections", "plan:Care Plan",
                    "mm_fieldSectionBody", "Name\nSectionBody\nEnumerations\nCustom List");
                d.Cli("-template", template, "-cdaFile", "report1.xml", "-out", d["o.docx"]);
                List<string> p = TestData.Paragraphs(d["o.docx"]);
                Assert.Equal(new[] { "Allergies", "History", "Care Plan" }, TitlesIn(p));
                Assert.DoesNotContain("Pulse | 72 | Temp | 37.1", p);
                // Every list level goes into the one custom style, so the nested "dry" sits
                // between the first-level items in document order.
                Assert.Equal(new[] { "Cough", "dry", "Fatigue\nSocial: Lives alone." }, TestData.Styled(d["o.docx"], "CustomList"));
            }
        }

        [Fact]
        public void KeepSectionOrderMovesFilteredSectionsIntoCdaOrder()
        {
            using (TestData d = new TestData())
            {
                // With mm_keepSectionOrder, Allergies moves to its CDA position after History, and
                // its entries still get the bullet style.
                d.Cli("-template", d.Template("mm_keepSectionOrder", "True"), "-cdaFile", "report1.xml", "-out", d["o.docx"]);
                List<string> p = TestData.Paragraphs(d["o.docx"]);
                Assert.Equal(new[] { "History", "Allergies", "Vitals", "Plan", "Notes" }, TitlesIn(p));
                Assert.Equal(new[] { "Penicillin", "Peanuts" }, TestData.Styled(d["o.docx"], "ListBullet"));
            }
        }

        /// <summary>
        /// One case has a null-flavored code but a title, and the other has a code value but no
        /// title; both must still be converted.
        /// </summary>
        [Theory]
        [InlineData("<code nullFlavor=\"UNK\"/><title>Plan</title>")]
        [InlineData("<code code=\"1\"/>")]
        public void SectionWithoutCodeValueOrTitleIsConverted(string head)
        {
            using (TestData d = new TestData())
            {
                // A single section whose body is one paragraph with one content element.
                string cda = WriteCda(d, "<component><section>" + head + "<text><paragraph><content>Rest.</content></paragraph></text></section></component>");
                d.Cli("-template", d.Template(), "-cdaFile", cda, "-out", d["o.docx"]);
                Assert.Contains("Rest.", TestData.Paragraphs(d["o.docx"]));
            }
        }

        [Fact]
        public void UnstyledRunsAreJoinedInOrderAndKeepTheirMarkup()
        {
            using (TestData d = new TestData())
            {
                // The nested bold content and the whitespace between content elements must be
                // joined into one paragraph, with the spaces kept.
                string cda = WriteCda(d, "<component><section><title>Plan</title><text><paragraph><content>BP <content styleCode=\"Bold\">high</content></content> <content>today.</content></paragraph></text></section></component>");
                d.Cli("-template", d.Template(), "-cdaFile", cda, "-out", d["o.docx"]);
                Assert.Contains("BP high today.", TestData.Paragraphs(d["o.docx"]));
                using (WordprocessingDocument wd = WordprocessingDocument.Open(d["o.docx"], false))
                {
                    // The inner content's Bold styleCode must become the run's Bold property.
                    Assert.NotNull(wd.MainDocumentPart.Document.Body.Descendants<W.Run>().Single(r => r.InnerText == "high").RunProperties.Bold);
                }
            }
        }

        [Fact]
        public void PseudoSubsectionSplitKeepsAllText()
        {
            using (TestData d = new TestData())
            {
                // History has plain text before a PLAN: label in the same paragraph, and Notes has
                // DIET: and the two-space label HEART  RATE: inside one content element.
                string cda = WriteCda(d, "<component><section><title>History</title><text><paragraph>Seen today. <content>PLAN: rest</content></paragraph></text></section></component>"
                    + "<component><section><title>Notes</title><text><paragraph><content>Stable. DIET: soft HEART  RATE: 72</content></paragraph></text></section></component>");
                d.Cli("-template", d.Template(), "-cdaFile", cda, "-out", d["o.docx"], "-plugin", "#blt#:createSectionsForPseudoSubSection");
                List<string> p = TestData.Paragraphs(d["o.docx"]);
                // A line break is inserted before PLAN:, and the text before it keeps its trailing
                // space.
                Assert.Contains("Seen today. \nPLAN: rest", p);
                // Notes comes through unchanged: no text is lost or reordered.
                Assert.Contains("Stable. DIET: soft HEART  RATE: 72", p);
            }
        }
    }
}

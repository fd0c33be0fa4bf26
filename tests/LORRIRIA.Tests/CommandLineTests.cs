/*
 * Runs the command-line tool as a separate mono process through TestData and checks its printed
 * output, its newest log file and the files it leaves in a scratch folder. Each test makes its own
 * TestData. Cli fails the test on a non-zero exit code, so these error cases must still exit with
 * 0 and are recognised only by their text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace LORRIRIA.Tests
{
    /// <summary>The command line (003) run as a user runs it: mono CommandLineTool.exe ...</summary>
    public class CommandLineTests
    {
        [Fact]
        public void UnknownOptionPrintsUsage()
        {
            using (TestData d = new TestData())
            {
                string output = d.Cli("-bogus", "x");
                // The message is matched without its closing quote, so only the opening quote and
                // the option name as given must appear.
                Assert.Contains("unknown option '-bogus", output);
                Assert.Contains("-cdaFileList", output);
                Assert.DoesNotContain("Template     :", output);
            }
        }

        [Fact]
        public void MissingTemplateIsReportedAndStops()
        {
            using (TestData d = new TestData())
            {
                // The indexer only builds a path inside the scratch folder and creates nothing, so
                // this template file does not exist.
                string missing = d["missing-template.docx"];
                string output = d.Cli("-template", missing, "-cdaFile", "report1.xml", "-out", "o.docx");
                Assert.DoesNotContain("Completed in", output);
                // The error is looked for in the newest file of the shared log folder rather than
                // in standard output.
                Assert.Contains("File not found: " + missing, TestData.LastLog());
                // "o.docx" is relative and resolves against the scratch folder, which Run uses as
                // the working directory.
                Assert.False(File.Exists(d["o.docx"]));
            }
        }

        [Fact]
        public void MissingOutputOptionStops()
        {
            using (TestData d = new TestData())
            {
                string output = d.Cli("-template", d.Template(), "-cdaFile", "report1.xml");
                Assert.Contains("ouput file is not specified", output);
                Assert.DoesNotContain("Completed in", output);
            }
        }

        [Fact]
        public void ListConcatenationSkipsAMissingFirstFile()
        {
            using (TestData d = new TestData())
            {
                // The list's first entry names no real file; both reports after it must still
                // appear, in list order.
                File.WriteAllLines(d["list.txt"], new[] { d["missing.xml"], d["report1.xml"], d["report2.xml"] });
                d.Cli("-template", d.Template(), "-cdaFileList", "list.txt", "-out", d["all.docx"]);
                List<string> p = TestData.Paragraphs(d["all.docx"]);
                // Only the "Patient:" paragraphs are compared, so other template text does not
                // affect the check.
                Assert.Equal(new[] { "Patient: Jane Roe", "Patient: Max Doe" }, p.Where(x => x.StartsWith("Patient:")));
            }
        }

        [Fact]
        public void InstallerRunsWithoutWord()
        {
            using (TestData d = new TestData())
            {
                // installutil reads an argument starting with '/' as an option, so the path is relative
                string output = d.RunIn(TestData.Bin, "/usr/lib/mono/4.5/installutil.exe", "LORRIRIA.dll");
                Assert.Contains("OnCommitted", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}

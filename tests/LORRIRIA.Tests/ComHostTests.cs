/*
 * Runs ComHost.exe once per test class through the HostRun fixture, on a template, a single CDA
 * report, a list of two reports, a CDS report and an output folder, and keeps every "label: value"
 * line it prints. Each test then checks the value of one label and the files in the shared output
 * folder, so all of them read the same run and do not depend on their order. Only the test for an
 * output folder given without a trailing separator makes a fresh TestData and runs the host again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace LORRIRIA.Tests
{
    /// <summary>The COM converter (013) through the host example, run once on the test data.</summary>
    public class ComHostTests : IClassFixture<ComHostTests.HostRun>
    {
        public class HostRun : IDisposable
        {
            public readonly TestData Data = new TestData();
            public readonly Dictionary<string, string> Lines = new Dictionary<string, string>();
            public readonly string Out;

            public HostRun()
            {
                // The folder is passed with a trailing separator; a separate test covers the form
                // without one.
                Out = Data["out"] + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(Out);
                // The list file names the two reports, one per line, for batch conversion.
                File.WriteAllLines(Data["list.txt"], new[] { Data["report1.xml"], Data["report2.xml"] });
                string output = Data.Run(Path.Combine(TestData.Bin, "ComHost.exe"),
                    Data.Template(), Data["report1.xml"], Data["list.txt"], Data["report2.cds.xml"], Out);
                foreach (string line in output.Split('\n'))
                {
                    int colon = line.IndexOf(": ");
                    // Splits at the first ": ", so a value may contain further colons; a later
                    // line with the same label overwrites an earlier one, and lines without a
                    // label are skipped.
                    if (colon > 0) Lines[line.Substring(0, colon)] = line.Substring(colon + 2).Trim();
                }
            }

            public void Dispose() { Data.Dispose(); }
        }

        HostRun run_;

        public ComHostTests(HostRun run) { run_ = run; }

        [Fact]
        public void ChosenTemplateConvertsASingleFile()
        {
            Assert.Equal("True", run_.Lines["chooseTemplate"]);
            Assert.Equal("1", run_.Lines["singleConvert"]);
            Assert.Contains("Rest and fluids. \nDIET: Soft food only.", TestData.Paragraphs(Path.Combine(run_.Out, "single.docx")));
        }

        [Fact]
        public void ConvertWithoutTemplateOrInputFails()
        {
            // -2 and -1 tell a missing template from a missing CDA input, and neither run writes
            // early.docx.
            Assert.Equal("-2", run_.Lines["singleConvert (no template)"]);
            Assert.Equal("-1", run_.Lines["singleConvert (missing cda)"]);
            Assert.False(File.Exists(Path.Combine(run_.Out, "early.docx")));
        }

        [Fact]
        public void RemovedPluginsNoLongerApply()
        {
            Assert.Equal("True", run_.Lines["addAdditionalPlugins"]);
            Assert.Equal("1", run_.Lines["singleConvert (rtf)"]);
            Assert.Contains("Rest and fluids. DIET: Soft food only.", File.ReadAllText(Path.Combine(run_.Out, "single.rtf")));
        }

        [Fact]
        public void BatchConvertWritesIntoTheFolder()
        {
            Assert.Equal("1", run_.Lines["batchConvert"]);
            Assert.Contains("Patient: Max Doe", TestData.Paragraphs(Path.Combine(run_.Out, "report2.doc")));
        }

        [Fact]
        public void BatchConvertWritesIntoAFolderNamedWithoutSeparator()
        {
            using (TestData d = new TestData())
            {
                File.WriteAllLines(d["list.txt"], new[] { d["report2.xml"] });
                d.Run(Path.Combine(TestData.Bin, "ComHost.exe"), d.Template(), d["report1.xml"], d["list.txt"], d["report2.cds.xml"], d["out"]);
                // report2.xml becomes report2.doc inside the folder, so the separator is supplied
                // when the folder name lacks it.
                Assert.Contains("Patient: Max Doe", TestData.Paragraphs(Path.Combine(d["out"], "report2.doc")));
            }
        }

        [Fact]
        public void BatchConvertAndConcatenateWritesOneDocument()
        {
            Assert.Equal("1", run_.Lines["batchConvertAndContatenate"]);
            List<string> p = TestData.Paragraphs(Path.Combine(run_.Out, "all.docx"));
            Assert.Contains("Patient: Jane Roe", p);
            Assert.Contains("Patient: Max Doe", p);
        }

        [Fact]
        public void CdsDocumentIsConvertedThroughItsCda()
        {
            Assert.Equal("1", run_.Lines["singleConvertFromCds"]);
            // The CDS input leaves a .Cda.xml file beside it, the intermediate through which it is
            // converted.
            Assert.True(File.Exists(run_.Data["report2.cds.Cda.xml"]));
            Assert.Contains("Patient: Max Doe", TestData.Paragraphs(Path.Combine(run_.Out, "cds.docx")));
        }

        [Fact]
        public void CreateCdaReadsEveryInputKind()
        {
            foreach (string kind in new[] { "file", "stream", "text reader", "xml reader", "xml document" })
            {
                // The same document read through all five input kinds must give the same title
                // each time.
                Assert.Equal("Consultation Note", run_.Lines["createCda(" + kind + ")"]);
            }
            Assert.Equal("1", run_.Lines["singleConvert (Cda)"]);
            Assert.Contains("Rest and fluids. \nDIET: Soft food only.", TestData.Paragraphs(Path.Combine(run_.Out, "cda.docx")));
        }

        [Fact]
        public void LogLevelDebugWritesDebugLines()
        {
            Assert.Equal("Debug", run_.Lines["setLogLevel"]);
            // TestData.LastLog reads the log the host wrote; at Debug level, method entries appear
            // in it.
            Assert.Contains("[Debug] Entering Cda2WordConverter.singleConvert", TestData.LastLog());
        }

        [Fact]
        public void WordIsShutDown()
        {
            Assert.Equal("True", run_.Lines["getWordInstance"]);
            Assert.Equal("done", run_.Lines["shutDownWord"]);
            Assert.Contains("Shutting down MsWord", TestData.LastLog());
        }
    }
}

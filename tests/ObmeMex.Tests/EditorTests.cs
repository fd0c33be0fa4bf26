/*
 * Runs the editor driver through named scenarios, each on a fresh sample tree, and checks what it
 * prints, its exit code, and the files and table rows it leaves. Each test creates a Tree in a
 * using block so that its folder is deleted afterwards. Run fills Output, and Printed matches that
 * output one whole line at a time. Output is also passed as the assertion message, so a failure
 * shows the full transcript. Some tests change the tree before the run, for example by deleting
 * SYS.ADT, updating a table or moving a site folder. Row checks read the REPORTS table after the
 * process has exited.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace ObmeMex.Tests
{
    /// <summary>
    /// The editor starts on a report, edits it and saves it.
    /// </summary>
    public class EditorTests
    {
        [Fact]
        public void StartShowsReportTextRdsPanelAndLabels()
        {
            using (Tree t = new Tree())
            {
                // Tree.NotDone is ObmeMex's 999 reduced to 8 bits (999 & 0xFF = 231), because that
                // is how it arrives as a process exit code.
                Assert.Equal(Tree.NotDone, t.Run("start"));
                // Line ends in the report text are printed as '/', so this one printed line holds
                // the preamble and both sections.
                Assert.True(t.Printed("text: dictated by doctor smith/HISTORY OF PRESENT ILLNESS:/The patient reports chest pain for two days./PLAN:/Follow up in one week."), t.Output);
                Assert.True(t.Printed("field TXT_PTNAME TextEdit = DOE, JOHN"), t.Output);
                // The expected date is formatted by ToShortDateString in the test process, so it
                // matches only while the driver formats with the same culture.
                Assert.True(t.Printed("field DT_BIRTHDT DateEdit = " + new DateTime(1970, 5, 1).ToShortDateString()), t.Output);
                Assert.True(t.Printed("field EBTN_DIAG ButtonEdit = HTN"), t.Output);
                Assert.True(t.Printed("prompts: Patient Name, Medical Record (F1), Account (F1), Birth Date, Provider (F1), Address Code, Address, Diagnosis, Job"), t.Output);
                Assert.True(t.Printed("lblJob = J100") && t.Printed("lblOriginalJob = J099") && t.Printed("lblAudioLength = 00:02"), t.Output);
                Assert.True(t.Printed("reporttype = HP") && t.Printed("lblReportTypeDescription = HISTORY AND PHYSICAL"), t.Output);
            }
        }

        [Fact]
        public void StartsWithoutTheSysTable()
        {
            using (Tree t = new Tree())
            {
                // SYS.ADT is deleted so that start must still fill the fields without that table.
                File.Delete(Path.Combine(t.Root, "system", "shared", "SYS.ADT"));
                Assert.Equal(Tree.NotDone, t.Run("start"));
                Assert.True(t.Printed("field TXT_PTNAME TextEdit = DOE, JOHN"), t.Output);
            }
        }

        [Fact]
        public void PreloadEndsAtOnceWithoutWindow()
        {
            using (Tree t = new Tree())
            {
                // With a null scenario, Run starts ObmeMex.exe itself instead of the driver.
                // /PRELOAD must end with the 999 code and leave no USERSETTINGS.INI, which the
                // settings test shows is written on close.
                Assert.Equal(Tree.NotDone, t.Run(null, "http://127.0.0.1:1/", "/PRELOAD"));
                Assert.False(File.Exists(Path.Combine(t.User, "USERSETTINGS.INI")));
            }
        }

        [Fact]
        public void SaveSpellChecksSavesXmlAndReportRowWithExitZero()
        {
            using (Tree t = new Tree())
            {
                // A completed save exits with 0, not the 231 that start leaves.
                Assert.Equal(0, t.Run("save"));
                Assert.True(t.Printed("msg: Spell Check | Not in the dictionary: smith Add it to your dictionary?"), t.Output);
                // Single fails if the save wrote no XML file for site A1 and key K100, or more
                // than one.
                string xml = File.ReadAllText(Directory.GetFiles(t.Reports, "REPORT-A1-K100-*.XML").Single());
                Assert.Contains("<Text>HISTORY OF PRESENT ILLNESS:", xml);
                DataRow r = t.Report("K100");
                Assert.Equal("CC", r["EDITORTYPE"]);
                Assert.Equal("DIAG=DM", r["USERFLDS"]);
                // The 14 is the space count traced in StatisticsShowAndStoreTheCounts: 17 spaces
                // in all minus the 3 in the preamble.
                Assert.Equal(14, r["SPACES"]);
                Assert.Equal(0, r["INCMARKERS"]);
            }
        }

        [Fact]
        public void EmptyRequiredFieldStopsSaveAndCancelOfChangedReportExitsOne()
        {
            using (Tree t = new Tree())
            {
                // The scenario cancels after the failed check, and cancelling a changed report
                // exits with 1.
                Assert.Equal(1, t.Run("required"));
                Assert.True(t.Printed("msg: Verify Report Data | Patient Name is required."), t.Output);
                // EDITORTYPE still being DBNull shows the row was not written; a successful save
                // sets it to "CC".
                Assert.Equal(DBNull.Value, t.Report("K100")["EDITORTYPE"]);
            }
        }

        [Fact]
        public void LookupsFillTheFieldsAndValidateWritesTheRow()
        {
            using (Tree t = new Tree())
            {
                // The exit code is not checked here, only the printed fields and the written row.
                t.Run("lookups");
                Assert.True(t.Printed("field TXT_DOCTOR TextEdit = D200"), t.Output);
                Assert.True(t.Printed("field TXT_MRUN TextEdit = MR200") && t.Printed("field TXT_ACCTNO TextEdit = AC200"), t.Output);
                Assert.True(t.Printed("field DT_BIRTHDT DateEdit = " + new DateTime(1980, 3, 4).ToShortDateString()), t.Output);
                Assert.True(t.Printed("field EBTN_ADDRCODE ButtonEdit = AD1"), t.Output);
                Assert.True(t.Printed("field TXT_ADDRESS TextEdit = City Clinic/100 MAIN ST/SPRINGFIELD/IL/62701/555-0100/"), t.Output);
                Assert.True(t.Printed("field EBTN_DIAG ButtonEdit = DM"), t.Output);
                Assert.True(t.Printed("reporttype = CON CONSULTATION"), t.Output);
                DataRow r = t.Report("K100");
                Assert.Equal("DOE, JANE", r["PTNAME"]);
                Assert.Equal("D200", r["DOCTOR"]);
            }
        }

        [Fact]
        public void TypedMrunIsCheckedInTheSitesMpiTable()
        {
            using (Tree t = new Tree())
            {
                string sites = Path.Combine(t.Root, "system", "sites");
                // MPISITE is set to M1 and the A1 site folder is renamed to M1, so the typed MRUN
                // can only be resolved under the M1 folder.
                Tree.Exec(Path.Combine(t.Root, "system", "shared"), "UPDATE SITES SET [MPISITE] = 'M1'");
                Directory.Move(Path.Combine(sites, "A1"), Path.Combine(sites, "M1"));
                t.Run("validatempi");
                Assert.True(t.Printed("field TXT_PTNAME TextEdit = DOE, JANE") && t.Printed("field TXT_ACCTNO TextEdit = AC200"), t.Output);
            }
        }

        [Fact]
        public void InsertTextParagraphAndTableMenusActOnTheEditor()
        {
            using (Tree t = new Tree())
            {
                t.Run("insert");
                // Assert.Contains is used instead of Printed because the inserted pieces join the
                // existing text on one output line.
                Assert.Contains("two days.Heart regular rhythm. <INC 00:00:00 check> John Smith MD Dr. Jones City Clinic/100 MAIN ST/SPRINGFIELD/IL/62701/555-0100//PLAN:", t.Output);
                Assert.True(t.Printed("clipboard: °") && t.Printed("found: PLAN"), t.Output);
                Assert.True(t.Printed("style: Italic, Underline"), t.Output);
                Assert.Contains("text: DICTATED BY DOCTOR SMITH/", t.Output);
                Assert.Contains("week./|    |    |/|    |    |/", t.Output);
                // "week./|    |/" is not a substring of the two-column line checked above, so this
                // assertion proves a second, narrower table state was printed.
                Assert.Contains("week./|    |/", t.Output);
            }
        }

        [Fact]
        public void ProviderNamesAreInsertedWhenTheAbbreviationListEndsWithANewline()
        {
            using (Tree t = new Tree())
            {
                // The ABBREV value ends with Environment.NewLine, and the expected insertion is
                // the same as in the plain insert test.
                Tree.Exec(Path.Combine(t.Root, "system", "shared"), "UPDATE SYS SET [ABBREV] = 'Md=MD" + Environment.NewLine + "'");
                t.Run("insert");
                Assert.Contains("<INC 00:00:00 check> John Smith MD Dr. Jones City Clinic/", t.Output);
            }
        }

        [Fact]
        public void AudioButtonsSpeedZoomAndHotKeys()
        {
            using (Tree t = new Tree())
            {
                t.Run("audio");
                string expected = string.Join("\n", new string[] { "length = 2000", "playing = True", "playing = False", "pos = 2000", "pos = 0", "pos = 2000", "speed = 2", "zoom = 1.5" });
                // The expected lines are joined with "\n" and "\r" is removed from Output, so the
                // sequence must appear unbroken whatever line ends the driver prints.
                Assert.Contains(expected, t.Output.Replace("\r", ""));
                Assert.True(t.Printed("bold = True") && t.Printed("mark:  <INC 00:00:02 > "), t.Output);
                Assert.Contains("two days. <INC 00:00:02 > /PLAN:/Follow up in one week.City Clinic/", t.Output);
            }
        }

        [Fact]
        public void UserSettingsAreWrittenOnCloseAndReadAtNextStart()
        {
            using (Tree t = new Tree())
            {
                // Both runs use the same tree: the first prints indexes 10 and 3, and the second
                // prints 8 and 1, which were written when the first run closed.
                t.Run("settings");
                Assert.True(t.Printed("speedindex = 10 zoomindex = 3"), t.Output);
                t.Run("settings");
                Assert.True(t.Printed("speedindex = 8 zoomindex = 1"), t.Output);
            }
        }
    }
}

/*
 * Checks report tools used beside the editor: print preview with a served layout, helper launches,
 * splitting, statistics, expand types, the foot pedal and search. Like the editor tests, each test
 * builds its own Tree and runs one driver scenario. It then reads Output, a log under system/logs,
 * the REPORTS rows or the user's EXPANDTYPE table. Helper launches are verified through a single
 * log file in the MTRSDHELPER folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace ObmeMex.Tests
{
    /// <summary>
    /// Print preview, helper calls, split, statistics, expand types, foot pedal, search.
    /// </summary>
    public class ReportToolsTests
    {
        static string HelperLog(Tree t)
        {
            // Single throws if the folder holds zero log files or several.
            return File.ReadAllText(Directory.GetFiles(Path.Combine(t.Root, "system", "logs", "MTRSDHELPER")).Single());
        }

        [Fact]
        public void PrintPreviewRendersTheReportWithTheServedLayout()
        {
            using (Tree t = new Tree())
            {
                string layouts = Path.Combine(t.Dir, "layouts");
                Directory.CreateDirectory(layouts);
                // The layout file is named for site A1 and report type HP.
                File.WriteAllText(Path.Combine(layouts, "A1_HP.dsf"), "<Layout><Header>CITY HOSPITAL</Header><Footer>SIGNED</Footer></Layout>");
                int port = Tree.FreePort();
                MtWebServer.Server server = new MtWebServer.Server(port, layouts);
                server.Start();
                try
                {
                    t.Run("preview", "http://127.0.0.1:" + port + "/");
                }
                finally
                {
                    // Stopping the server in finally keeps it from outliving the test even if Run
                    // throws.
                    server.Stop();
                }
                string log = HelperLog(t);
                Assert.Contains("PREVIEW ReportID=K100 LoginID=s1login Site=A1 FolderLocation=P1 ", log);
                Assert.Contains("temp.rtf CITY HOSPITAL /  / dictated by doctor smith / HISTORY OF PRESENT ILLNESS:", log);
                Assert.Contains("Follow up in one week. /  /  / SIGNED", log);
            }
        }

        [Fact]
        public void ReportAndUserMenusStartTheHelperWithTheirSwitches()
        {
            using (Tree t = new Tree())
            {
                t.Run("helper");
                // Empty entries from the split on '\n' are dropped, then the first nine characters
                // of each line are cut off before comparing.
                string[] lines = HelperLog(t).Split('\n').Where(l => l.Length > 0).Select(l => l.Substring(9).Trim()).ToArray();
                // Assert.Equal on arrays also checks order, so the five menus must launch the
                // helper in this sequence, each with the same switches.
                Assert.Equal(new string[] { "PREVIOUS", "CCLIST", "INSTRUCTIONS", "NOTES", "EXPANDTYPE" }.Select(s => s + " ReportID=K100 LoginID=s1login Site=A1 FolderLocation=P1").ToArray(), lines);
            }
        }

        [Fact]
        public void SplitSavesTheJobsUnderTheirReportKeys()
        {
            using (Tree t = new Tree())
            {
                Assert.Equal(0, t.Run("split"));
                // The split part gets key K100S1 and holds the PLAN section, while K100 keeps the
                // chest pain text.
                Assert.True(t.Printed("reportkey = K100S1 jobs = 2"), t.Output);
                Assert.True(t.Printed("text: PLAN:/Follow up in one week."), t.Output);
                Assert.True(t.Printed("switched reportkey = K100 fields = 9") && t.Printed("switched reportkey = K100S1"), t.Output);
                Assert.Contains("PLAN:", File.ReadAllText(Directory.GetFiles(t.Reports, "REPORT-A1-K100S1-*.XML").Single()));
                Assert.Contains("chest pain", File.ReadAllText(Directory.GetFiles(t.Reports, "REPORT-A1-K100-*.XML").Single()));
                DataRow r = t.Report("K100S1");
                Assert.Equal("J100", r["CNETJOB"]);
                Assert.Equal(true, r["SPLITDOC"]);
                // The 4 is the space count of "Follow up in one week."; "PLAN:" has none.
                Assert.Equal(4, r["SPACES"]);
            }
        }

        [Fact]
        public void StatisticsShowAndStoreTheCounts()
        {
            using (Tree t = new Tree())
            {
                t.Run("stats");
                // 126 characters (4 line ends, 17 spaces): 109 without spaces.
                Assert.True(t.Printed("stats: 126 109 17"), t.Output);
                // Saved without the 25-character preamble "dictated by doctor smith\n" (3 spaces).
                DataRow r = t.Report("K100");
                // 126 characters minus the 25-character preamble is 101, and 101 minus the 14
                // remaining spaces is 87.
                Assert.Equal(87, r["VBCHARS"]);
                Assert.Equal(14, r["SPACES"]);
                Assert.Equal(0, r["RETURNS"]);
            }
        }

        [Fact]
        public void ExpandTypesQuickAddLookupAndExpander()
        {
            using (Tree t = new Tree())
            {
                t.Run("expand");
                Assert.True(t.Printed("msg:  | cp was added to your ExpandType"), t.Output);
                // EXPANDTYPE is read from the user folder, and Single requires exactly one cp
                // entry.
                DataRow row = Tree.Rows(t.User, "SELECT * FROM EXPANDTYPE").Select("ABBREV = 'cp'").Single();
                Assert.Equal("chest pain", row["SHORTTEXT"]);
                Assert.Contains("week.history of present illness history of present illness chest pain", t.Output);
            }
        }

        [Fact]
        public void FootPedalMissingIsLoggedAndThePedalIniMapsThePedals()
        {
            using (Tree t = new Tree())
            {
                // The run uses /DEBUG, and exactly one Concord log is then expected to record the
                // missing joystick.
                t.Run("start", "http://127.0.0.1:1/", "/DEBUG");
                string log = File.ReadAllText(Directory.GetFiles(Path.Combine(t.Root, "system", "logs", "Concord")).Single());
                Assert.Contains("No joystick/Gamepad found.", log);

                File.WriteAllText(Path.Combine(t.Bin, "footpedal.events"), "");
                // Config is passed to the driver as XDG_CONFIG_HOME, so the pedal scenario reads
                // this ini and prints the middle pedal as FAST FORWARD.
                File.WriteAllText(Path.Combine(t.Config, "IxdeLio", "IxdelioFootPedal.ini"), "[main]\nMiddlePedal=FAST FORWARD\n");
                t.Run("pedal");
                Assert.True(t.Printed("pos = 2000 center = FAST FORWARD"), t.Output);
            }
        }

        [Fact]
        public void SearchItemOpensItsLinkWithTheSelectedText()
        {
            // The link is a program under BIN, so opening it can be seen here.
            using (Tree t = new Tree())
            {
                // The path is the "SEARCH/Q=" link given to SampleTree.Make followed by the
                // selected text "chest". The script writes opened.txt beside itself.
                string opener = Path.Combine(t.Bin, "SEARCH", "Q=chest");
                Directory.CreateDirectory(Path.GetDirectoryName(opener));
                File.WriteAllText(opener, "#!/bin/sh\necho opened > \"$(dirname \"$0\")/opened.txt\"\n");
                // The script needs the execute bit set so that opening the link can run it.
                System.Diagnostics.Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
                t.Run("search");
                Assert.True(t.Printed("item = Search-WEB"), t.Output);
                // opened.txt may appear after Run returns, so the test polls up to 50 times at 100
                // ms each, about 5 seconds.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(t.Bin, "SEARCH", "opened.txt")); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.True(File.Exists(Path.Combine(t.Bin, "SEARCH", "opened.txt")), t.Output);
            }
        }
    }
}

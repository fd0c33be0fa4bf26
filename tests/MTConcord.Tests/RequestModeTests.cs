/*
 * Runs MTConcord.exe in its request modes against a fresh HostTree and checks what each run leaves
 * behind. This covers the exit code, the .Done result file and its .bak copy, the request and
 * .Inprocess files being gone, the files in the service folder, and the day's log file and log
 * table. A request is an INI file in the queue; the job's audio or document sits beside it under
 * the same base name. Results are read with IniFile under upper-case section names even where the
 * request wrote lower case.
 */
using System;
using System.IO;
using Advantage.Data.Provider;
using Xunit;

namespace MTConcord.Tests
{
    /// <summary>
    /// Each test starts MTConcord.exe as the host does and reads what it leaves behind.
    /// </summary>
    public class RequestModeTests : IDisposable
    {
        private readonly HostTree tree = new HostTree();

        public void Dispose()
        {
            tree.Dispose();
        }

        [Fact]
        public void DictatorId_RegistersAndExitsWithTheServiceCode()
        {
            // The mode switch comes first, then named values as /NAME=value; HostTree.Run joins
            // them without quoting.
            string[] args = { "/DICTATORID", "/SITE=7", "/AUTHOR=DR9", "/FIRSTNAME=Ann", "/LASTNAME=Lee" };

            // The exit code carries the service's result: 1 is the new dictator number.
            Assert.Equal(1, tree.Run(args));
            string record = File.ReadAllText(tree.ServiceFile("dictators", "1.txt"));
            Assert.Contains("ClientDictatorID=DR9", record);
            Assert.Contains("FirstName=Ann", record);
            Assert.Contains("LastName=Lee", record);

            // Already registered at this site: -8, given back as 8.
            Assert.Equal(8, tree.Run(args));
        }

        [Fact]
        public void Create_SubmitsTheJobAndWritesDoneAndBak()
        {
            // Dictator 1 at site 7 with score 90, which comes back in the .Done file as provider
            // quality 0.9.
            tree.Dictator(1, 7, 90);
            // The service's next job number is 12345678: it must come back whole, not as 1.234568E+07.
            Directory.CreateDirectory(tree.ServiceFile("jobs", "12345677"));
            // The request's minimum of 0.5 is under the dictator's 0.9, so the job goes through.
            string req = tree.Request("r1", "[jobs]\ncc_site_code=7\ncc_provider_code=1\nminimum_provider_quality=0.5\ncn_job_no=J1\ncc_worktype_code=2\n");
            // The audio is looked up beside the request under its base name with the .WAV
            // extension.
            File.WriteAllBytes(Path.Combine(tree.Queue, "r1.WAV"), new byte[] { 1, 2, 3 });

            tree.Run("/CREATE", "/FILENAME=" + req);

            IniFile done = new IniFile(Path.ChangeExtension(req, ".Done"));
            // Read as a string, so the number must be written exactly as 12345678, not in exponent
            // form.
            Assert.Equal("12345678", done.GetString("JOBS", "CC_JOB_NO", ""));
            Assert.Equal("0.9", done.GetString("JOBS", "cc_provider_quality", ""));
            Assert.Equal("0", done.GetString("JOBS", "status", ""));
            Assert.Equal("PROCESSED", done.GetString("JOBS", "status_desc", ""));
            // On success the request and its .Inprocess file are gone, and a .bak copy of .Done is
            // left.
            Assert.True(File.Exists(Path.ChangeExtension(req, ".Done") + ".bak"));
            Assert.False(File.Exists(req));
            Assert.False(File.Exists(Path.ChangeExtension(req, ".Inprocess")));
            Assert.True(File.Exists(tree.ServiceFile("jobs", "12345678", "audio.wav")));
            Assert.Contains("ClientJobID=J1", File.ReadAllText(tree.ServiceFile("jobs", "12345678", "job.txt")));

            // Without its WAV the job fails with the service's transfer error.
            string req2 = tree.Request("r2", "[JOBS]\ncc_site_code=7\ncc_provider_code=1\ncn_job_no=J2\ncc_worktype_code=2\n");
            // req2 has no r2.WAV beside it, so the audio transfer fails.
            tree.Run("/CREATE", "/FILENAME=" + req2);
            IniFile failed = new IniFile(Path.ChangeExtension(req2, ".Done"));
            // A failed job gets status 1, FAILED, and an error message built from the service code
            // and its text.
            Assert.Equal("1", failed.GetString("JOBS", "status", ""));
            Assert.Equal("FAILED", failed.GetString("JOBS", "status_desc", ""));
            Assert.Equal("Error -64 - Failed to transfer audio file", failed.GetString("JOBS", "errormsg", ""));
        }

        [Fact]
        public void Create_WritesAJobNumberAboveFloatPrecisionWhole()
        {
            tree.Dictator(1, 7, 90);
            // The next job number is 16777217, which a float holds as 16777216.
            Directory.CreateDirectory(tree.ServiceFile("jobs", "16777216"));
            string req = tree.Request("r3", "[JOBS]\ncc_site_code=7\ncc_provider_code=1\ncn_job_no=J3\ncc_worktype_code=2\n");
            File.WriteAllBytes(Path.Combine(tree.Queue, "r3.WAV"), new byte[] { 1, 2, 3 });

            tree.Run("/CREATE", "/FILENAME=" + req);

            IniFile done = new IniFile(Path.ChangeExtension(req, ".Done"));
            Assert.Equal("16777217", done.GetString("JOBS", "CC_JOB_NO", ""));
            // The audio must also land under the exact number, not the rounded one.
            Assert.True(File.Exists(tree.ServiceFile("jobs", "16777217", "audio.wav")));
        }

        [Fact]
        public void Check_FetchesDraftOrSchedulesOrDeclinesBelowMinimum()
        {
            // Dictator 1 scores 80 and dictator 2 scores 40, so against a 0.5 minimum the first
            // passes and the second fails.
            tree.Dictator(1, 7, 80);
            tree.Dictator(2, 7, 40);
            // Job 5 has no draft yet; job 6, from dictator 2, already has one.
            string job5 = tree.Job(5, 1, null);
            tree.Job(6, 2, "<doc>draft six</doc>");
            string check5 = "[STATUS]\ncc_job_no=5\ncc_provider_code=1\nminimum_quality=0.5\n";

            string req = tree.Request("c1", check5);
            tree.Run("/CHECK", "/FILENAME=" + req);
            IniFile done = new IniFile(Path.ChangeExtension(req, ".Done"));
            // With no draft the job is SCHEDULED with status 0, and the service's -2 error is
            // still written.
            Assert.Equal("SCHEDULED", done.GetString("STATUS", "status_desc", ""));
            Assert.Equal("0", done.GetString("STATUS", "status", ""));
            Assert.Equal("Error -2 - VR draft not available", done.GetString("STATUS", "errormsg", ""));

            // Once the draft exists, the same check request, under a new name, fetches it.
            File.WriteAllText(Path.Combine(job5, "draft.xml"), "<doc>draft five</doc>");
            req = tree.Request("c2", check5);
            tree.Run("/CHECK", "/FILENAME=" + req);
            done = new IniFile(Path.ChangeExtension(req, ".Done"));
            Assert.Equal("PROCESSED", done.GetString("STATUS", "status_desc", ""));
            Assert.Equal("0.8", done.GetString("STATUS", "cc_provider_quality", ""));
            // The draft is copied beside the request with the .XML extension.
            Assert.Equal("<doc>draft five</doc>", File.ReadAllText(Path.ChangeExtension(req, ".XML")));
            Assert.True(File.Exists(Path.ChangeExtension(req, ".Done") + ".bak"));

            req = tree.Request("c3", "[STATUS]\ncc_job_no=6\ncc_provider_code=2\nminimum_quality=0.5\n");
            tree.Run("/CHECK", "/FILENAME=" + req);
            done = new IniFile(Path.ChangeExtension(req, ".Done"));
            // Job 6's dictator scores 0.4, under the 0.5 minimum, so no draft copy is made and the
            // service records a declined.xml.
            Assert.Equal("QUALITY_FAILURE", done.GetString("STATUS", "status_desc", ""));
            Assert.Equal("Error -8 - Failed Minimum Author Score", done.GetString("STATUS", "errormsg", ""));
            Assert.False(File.Exists(Path.ChangeExtension(req, ".XML")));
            Assert.True(File.Exists(tree.ServiceFile("jobs", "6", "declined.xml")));
        }

        [Fact]
        public void Adapt_SendsTheFinalizedDocument()
        {
            // The score starts at 0, so the 75 checked later can only come from this adapt.
            tree.Dictator(1, 7, 0);
            tree.Job(5, 1, "one two three four");
            string req = tree.Request("a1", "[REVIEWED]\ncc_job_no=5\n");
            // The finished document is found beside the request under its base name with the .CDA
            // extension.
            File.WriteAllText(Path.Combine(tree.Queue, "a1.CDA"), "one two 3 four");

            tree.Run("/ADAPT", "/FILENAME=" + req);

            IniFile done = new IniFile(Path.ChangeExtension(req, ".Done"));
            Assert.Equal("0", done.GetString("REVIEWED", "status", ""));
            Assert.Equal("PROCESSED", done.GetString("REVIEWED", "status_desc", ""));
            Assert.Equal("one two 3 four", File.ReadAllText(tree.ServiceFile("jobs", "5", "final.xml")));
            // Three of the draft's four words kept: the dictator's score becomes 75.
            Assert.Contains("Score=75", File.ReadAllText(tree.ServiceFile("dictators", "1.txt")));
        }

        [Fact]
        public void Adapt_WritesAFailedSendToTheReviewedSection()
        {
            tree.Dictator(1, 7, 0);
            tree.Job(5, 1, "one two three four");
            // No a2.CDA beside the request: the service refuses the send.
            string req = tree.Request("a2", "[REVIEWED]\ncc_job_no=5\n");

            tree.Run("/ADAPT", "/FILENAME=" + req);

            IniFile done = new IniFile(Path.ChangeExtension(req, ".Done"));
            Assert.Equal("1", done.GetString("REVIEWED", "status", ""));
            Assert.Equal("FAILED", done.GetString("REVIEWED", "status_desc", ""));
            // Only a non-empty error message is required; its text is left open.
            Assert.NotEqual("", done.GetString("REVIEWED", "errormsg", ""));
        }

        [Fact]
        public void UnknownMode_Exits110AndLogsToFileAndTable()
        {
            // Without a mode switch the run exits with 110.
            Assert.Equal(110, tree.Run("/FILENAME=x.req"));
            // Both the log file and the log table are named by the day as yyMMdd.
            string day = DateTime.Now.ToString("yyMMdd");
            string log = File.ReadAllText(Path.Combine(tree.Root, "system", "logs", "MTCONCORD", day + ".LOG"));
            Assert.Contains("110 - One or more arguments are not correct.", log);
            // The table holds the message upper-cased, at level 0 and with BAD false.
            Assert.Equal(1, LogTableRows(day, "110 - ONE OR MORE ARGUMENTS ARE NOT CORRECT."));

            // /BYPASSLOG keeps the line out of the table, not out of the file.
            Assert.Equal(110, tree.Run("/BYPASSLOG"));
            // Two runs give two lines in the day's file, yet the table still holds a single row.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(tree.Root, "system", "logs", "MTCONCORD", day + ".LOG")).Length);
            Assert.Equal(1, LogTableRows(day, "110 - ONE OR MORE ARGUMENTS ARE NOT CORRECT."));
        }

        private int LogTableRows(string day, string msg)
        {
            // The log folder itself is the data source, and each day is a table within it.
            using (AdsConnection conn = new AdsConnection("ServerType=REMOTE;Data Source = " + Path.Combine(tree.Root, "System", "Logs", "MTCONCORD")))
            {
                conn.Open();
                // The day is put into the statement as the table name; the message is passed as
                // the :msg parameter.
                AdsCommand cmd = new AdsCommand("SELECT COUNT(*) FROM [" + day + "] WHERE MSG = :msg AND LEVEL = '0' AND BAD = False", conn);
                cmd.Parameters.Add(new AdsParameter("msg", msg));
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}

/*
 * Starts the program as its own mono process from TestFolder's BIN, with OLYDVMGR_VOLUME set to
 * its volume, and checks the exit code, the WAV written and the day's log. Exit codes tell the
 * outcomes apart: 0 for success, 202 for an SDK error on a missing input, and 113, 111 and 110 for
 * argument errors.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace FileDownloadSDK_Sample.Tests
{
    /// <summary>The batch program as it is started: mono FileDownloadSDK_Sample.exe /INPUT=.. /OUTPUT=..</summary>
    public class ProgramTests
    {
        private static int Run(TestFolder folder, params string[] args)
        {
            // CodeBase, not Location: xunit runs a shadow copy without the stand-in beside it.
            string exe = new Uri(typeof(TelbeTix).Assembly.CodeBase).LocalPath;
            // Arguments are joined with spaces and not quoted, so an argument containing a space
            // would reach the program as two.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + String.Join(" ", args));
            info.WorkingDirectory = folder.Bin;
            info.UseShellExecute = false;
            info.EnvironmentVariables["OLYDVMGR_VOLUME"] = folder.Volume;
            using (Process process = Process.Start(info))
            {
                // Waits at most 60 seconds, so a hang fails the test instead of blocking the run.
                Assert.True(process.WaitForExit(60000), "the program did not end");
                return process.ExitCode;
            }
        }

        [Fact]
        public void Convert_WritesWavOfTheRecordingAndExitsZero()
        {
            using (TestFolder folder = new TestFolder())
            {
                string wav = Path.Combine(folder.Root, "out.wav");
                Assert.Equal(0, Run(folder, "/INPUT=" + folder.DssFile, "/OUTPUT=" + wav));

                byte[] data = File.ReadAllBytes(wav);
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(data, 0, 4));
                Assert.Equal("WAVE", System.Text.Encoding.ASCII.GetString(data, 8, 4));
                // Offset 40 of the WAV header holds the data chunk size: the 3000 payload bytes of
                // the .dss follow a 44-byte header, giving 3044 bytes in all.
                Assert.Equal(3000, BitConverter.ToInt32(data, 40));
                Assert.Equal(44 + 3000, data.Length);
                // Payload byte 5 is 35, the 5 * 7 that TestFolder.Dss wrote, so the payload is
                // copied unchanged after the header.
                Assert.Equal((byte)(5 * 7), data[44 + 5]);
                Assert.Contains("0 - The operation completed successfully.", folder.LogText());
            }
        }

        [Fact]
        public void MissingInput_Exits202AndLogsTheSdkError()
        {
            using (TestFolder folder = new TestFolder())
            {
                string missing = Path.Combine(folder.Root, "none.dss");
                Assert.Equal(202, Run(folder, "/INPUT=" + missing, "/OUTPUT=" + Path.Combine(folder.Root, "out.wav")));

                string log = folder.LogText();
                Assert.Contains("Error.FdSelectFile: " + missing + " File does not exist!", log);
                Assert.Contains("202 - FileDownloadDSKResult Error.", log);
                Assert.False(File.Exists(Path.Combine(folder.Root, "out.wav")));
            }
        }

        [Fact]
        public void Arguments_NoneGives113_MissingOutputGives111_UnknownGives110()
        {
            using (TestFolder folder = new TestFolder())
            {
                Assert.Equal(113, Run(folder));
                Assert.Equal(111, Run(folder, "/INPUT=" + folder.DssFile));
                // /SPEED is not a known switch, so the run stops with 110 even though input and
                // output are given.
                Assert.Equal(110, Run(folder, "/INPUT=" + folder.DssFile, "/OUTPUT=x.wav", "/SPEED=2"));
                Assert.Contains("113 - This was stated without arguments.", folder.LogText());
            }
        }
    }
}

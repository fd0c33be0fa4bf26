using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MTConcord.Tests
{
    /// <summary>
    /// A host tree made for one test: ROOT/BIN/ADS.ini, ROOT/system/voicerec/CONCORD/GlobalSettings.ini
    /// whose BaseURL names the service stand-in's folder ROOT/service, and a request folder.
    /// MTConcord upper-cases the working folder before it takes its root from it, so the tree lies
    /// under an all-upper-case path: /TMP/MTCONCORD-&lt;ID&gt;/ROOT.
    /// </summary>
    public sealed class HostTree : IDisposable
    {
        private readonly string top;
        public readonly string Root;
        public readonly string Bin;
        public readonly string Service;
        public readonly string Queue;

        public HostTree()
        {
            top = Path.Combine(Path.GetTempPath().ToUpper(), "MTCONCORD-" + Guid.NewGuid().ToString("N").ToUpper());
            Root = Path.Combine(top, "ROOT");
            Bin = Path.Combine(Root, "BIN");
            Service = Path.Combine(Root, "service");
            Queue = Path.Combine(Root, "queue");
            string settings = Path.Combine(Root, "system", "voicerec", "CONCORD");
            Directory.CreateDirectory(Bin);
            Directory.CreateDirectory(Queue);
            Directory.CreateDirectory(settings);
            Directory.CreateDirectory(Path.Combine(Service, "dictators"));
            File.WriteAllText(Path.Combine(Bin, "ADS.ini"), "[ixdelio]\nDataDictionaryName=ixdelioshared.add\n");
            File.WriteAllText(Path.Combine(settings, "GlobalSettings.ini"),
                "[Concord]\nUserName=mt\nPassword=secret\nBaseURL=file://" + Service + "\n");
            File.WriteAllText(Path.Combine(Service, "account.txt"), "UserName=mt\nPassword=secret\n");
        }

        /// <summary>
        /// Starts MTConcord.exe from BIN, as the host does, and returns its exit code.
        /// </summary>
        public int Run(params string[] args)
        {
            // CodeBase, not Location: the test runner may run a shadow copy without the stand-ins.
            string exe = new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath;
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + String.Join(" ", args));
            psi.WorkingDirectory = Bin;
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000), "MTConcord did not end");
                return p.ExitCode;
            }
        }

        public string Request(string name, string text)
        {
            string path = Path.Combine(Queue, name + ".req");
            File.WriteAllText(path, text);
            return path;
        }

        public void Dictator(int id, int site, int score)
        {
            File.WriteAllText(Path.Combine(Service, "dictators", id + ".txt"),
                "SiteID=" + site + "\nClientDictatorID=DR" + id + "\nFirstName=Ann\nLastName=Lee\nScore=" + score + "\nVRMode=1\n");
        }

        /// <summary>
        /// A job at the service; with a draft text, recognition has made its draft.
        /// </summary>
        public string Job(int id, int dictator, string draft)
        {
            string folder = Path.Combine(Service, "jobs", id.ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "job.txt"), "SiteID=7\nDictatorID=" + dictator + "\nClientJobID=J" + id + "\nVR=1\n");
            if (draft != null)
                File.WriteAllText(Path.Combine(folder, "draft.xml"), draft);
            return folder;
        }

        public string ServiceFile(params string[] parts)
        {
            return Path.Combine(Service, Path.Combine(parts));
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(top, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Advantage.Data.Provider;
using ObmeMexSample;

namespace ObmeMex.Tests
{
    /// <summary>
    /// A sample tree in a folder /TMP/OBMEMEX-&lt;ID&gt; (removed on Dispose; /TMP, which other test
    /// projects use at the same time, stays) with the test driver in BIN. ObmeMex upper-cases the folder it starts from, so the whole
    /// absolute path is upper case. The driver is started from BIN, so ObmeMex finds its root as it
    /// does when the host starts it.
    /// </summary>
    public class Tree : IDisposable
    {
        public string Dir;
        public string Root;
        public string Bin;
        public string Config;
        public string Output = "";

        public Tree()
        {
            Dir = Path.Combine(Top, "OBMEMEX-" + Guid.NewGuid().ToString("N").ToUpper());
            Root = Path.Combine(Dir, "ROOT");
            Config = Path.Combine(Dir, "cfg");
            SampleTree.Make(Root, "SEARCH/Q=", Path.Combine(Config, "IxdeLio"));
            Bin = Path.Combine(Root, "BIN");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObmeMexDriver.exe"), Path.Combine(Bin, "ObmeMexDriver.exe"), true);
        }

        const string Top = "/TMP";

        public string Reports
        {
            get { return Path.Combine(Root, "system", "users", SampleTree.Scribe, SampleTree.Private); }
        }

        public string User
        {
            get { return Path.Combine(Root, "system", "users", SampleTree.Scribe); }
        }

        /// <summary>
        /// ObmeMex's exit code 999 as a process exit code here (8 bits).
        /// </summary>
        public const int NotDone = 999 & 0xFF;

        /// <summary>
        /// Runs a driver scenario (or, with scenario null, ObmeMex.exe itself) on the sample report
        /// and returns the exit code; the printed lines are in Output.
        /// </summary>
        public int Run(string scenario, string hostUrl = "http://127.0.0.1:1/", params string[] extra)
        {
            List<string> args = new List<string>();
            args.Add(Path.Combine(Bin, scenario == null ? "ObmeMex.exe" : "ObmeMexDriver.exe"));
            if (scenario != null)
            {
                args.Add(scenario);
            }
            args.AddRange(SampleTree.Args(hostUrl));
            args.AddRange(extra);
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Join(" ", args.Select(a => "\"" + a + "\"").ToArray()));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.WorkingDirectory = Bin;
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Config;
            using (Process p = Process.Start(psi))
            {
                Output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        public bool Printed(string line)
        {
            return Output.Split('\n').Any(l => l.TrimEnd('\r') == line);
        }

        /// <summary>
        /// The rows of a table, read through the Advantage stand-in.
        /// </summary>
        public static DataTable Rows(string folder, string sql)
        {
            DataTable table = new DataTable();
            using (AdsConnection conn = new AdsConnection("ServerType=LOCAL;Data Source = " + folder))
            {
                conn.Open();
                new AdsDataAdapter(new AdsCommand(sql, conn)).Fill(table);
            }
            return table;
        }

        public static void Exec(string folder, string sql)
        {
            using (AdsConnection conn = new AdsConnection("ServerType=LOCAL;Data Source = " + folder))
            {
                conn.Open();
                new AdsCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public DataRow Report(string key)
        {
            return Rows(Reports, "SELECT * FROM REPORTS").Select("REPORTKEY = '" + key + "'").Single();
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

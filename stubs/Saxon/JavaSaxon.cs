// Part of the Saxon.Api stand-in: starts Java Saxon-HE for one compile, transform or query.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Saxon.Api
{
    internal static class JavaSaxon
    {
        internal static string JarPath
        {
            get
            {
                string jar = Environment.GetEnvironmentVariable("SAXON_JAR");
                return string.IsNullOrEmpty(jar) ? "/usr/share/java/Saxon-HE.jar" : jar;
            }
        }

        internal static void Run(List<string> args)
        {
            StringBuilder line = new StringBuilder("-cp " + Quote(JarPath));
            foreach (string arg in args)
                line.Append(" ").Append(Quote(arg));

            ProcessStartInfo psi = new ProcessStartInfo("java", line.ToString());
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;
            psi.CreateNoWindow = true;

            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> stdout = p.StandardOutput.ReadToEndAsync();
                string stderr = p.StandardError.ReadToEnd();
                p.WaitForExit();
                stdout.Wait();
                if (p.ExitCode != 0)
                    throw new Exception("Saxon: " + stderr.Trim());
            }
        }

        private static string Quote(string arg)
        {
            return "\"" + arg.Replace("\"", "\\\"") + "\"";
        }

        internal sealed class WorkDir : IDisposable
        {
            private string path;

            internal WorkDir()
            {
                path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "saxon-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(path);
            }

            internal string PathOf(string name) { return System.IO.Path.Combine(path, name); }

            internal string Write(string name, byte[] content)
            {
                string file = PathOf(name);
                File.WriteAllBytes(file, content);
                return file;
            }

            public void Dispose()
            {
                try { Directory.Delete(path, true); }
                catch (IOException) { }
            }
        }
    }
}

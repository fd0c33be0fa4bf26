using System;
using System.IO;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FileDownloadSDK_Sample.Tests
{
    /// <summary>
    /// A temporary batch root (ROOT/BIN, as the program expects to run from) and a recorder
    /// volume with folder A holding one small .dss file. The program logs under the upper-cased
    /// root (CNGlobal), which is removed as well.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public readonly string Root;
        public readonly string Bin;
        public readonly string Volume;
        public readonly string DssFile;

        public TestFolder(int payloadSize = 3000)
        {
            Root = Path.Combine(Path.GetTempPath(), "fdsdk" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Bin = Path.Combine(Root, "BIN");
            Volume = Path.Combine(Root, "volume");
            Directory.CreateDirectory(Bin);
            Directory.CreateDirectory(Path.Combine(Volume, "A"));
            DssFile = Path.Combine(Volume, "A", "rec0001.dss");
            File.WriteAllBytes(DssFile, Dss("JSMITH", "00000042", "250314093000", "250314093130", "000130", payloadSize));
        }

        public string LogFolder
        {
            get { return Path.Combine(Root.ToUpper(), "system", "logs", "MTCONVERTDSS"); }
        }

        public string LogText()
        {
            string file = Path.Combine(LogFolder, DateTime.Now.ToString("yyMMdd") + ".LOG");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        /// <summary>A DSS file: the 1024-byte header with the fields the stand-in reads, then payload bytes.</summary>
        public static byte[] Dss(string author, string job, string start, string end, string length, int payloadSize)
        {
            byte[] data = new byte[1024 + payloadSize];
            data[0] = 2;
            Encoding.ASCII.GetBytes("dss").CopyTo(data, 1);
            Encoding.ASCII.GetBytes(author.PadRight(16)).CopyTo(data, 12);
            Encoding.ASCII.GetBytes(job).CopyTo(data, 28);
            Encoding.ASCII.GetBytes(start).CopyTo(data, 38);
            Encoding.ASCII.GetBytes(end).CopyTo(data, 50);
            Encoding.ASCII.GetBytes(length).CopyTo(data, 62);
            for (int i = 0; i < payloadSize; i++)
            {
                data[1024 + i] = (byte)(i * 7);
            }
            return data;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
            string upper = Root.ToUpper();
            if (upper != Root && Directory.Exists(upper))
            {
                Directory.Delete(upper, true);
                // Remove the upper-cased temp folder too when nothing else is in it.
                string parent = Path.GetDirectoryName(upper);
                try
                {
                    if (Directory.Exists(parent) && Directory.GetFileSystemEntries(parent).Length == 0)
                    {
                        Directory.Delete(parent);
                    }
                }
                catch (IOException)
                {
                    // Another test's tree arrived in it meanwhile.
                }
            }
        }
    }
}

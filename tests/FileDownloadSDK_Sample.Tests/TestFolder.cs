using System;
using System.IO;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FileDownloadSDK_Sample.Tests
{
    /// <summary>
    /// A temporary batch root (ROOT/BIN, as the program expects to run from) and a recorder
    /// volume with folder A holding one small .dss file. CNGlobal upper-cases the working folder
    /// before it takes its root from it, so the tree lies under an all-upper-case path:
    /// /TMP/FDSDK-&lt;ID&gt;, and the log lands in it.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public readonly string Root;
        public readonly string Bin;
        public readonly string Volume;
        public readonly string DssFile;

        public TestFolder(int payloadSize = 3000)
        {
            Root = Path.Combine(Path.GetTempPath().ToUpper(), "FDSDK-" + Guid.NewGuid().ToString("N").ToUpper());
            Bin = Path.Combine(Root, "BIN");
            Volume = Path.Combine(Root, "volume");
            Directory.CreateDirectory(Bin);
            Directory.CreateDirectory(Path.Combine(Volume, "A"));
            DssFile = Path.Combine(Volume, "A", "rec0001.dss");
            File.WriteAllBytes(DssFile, Dss("JSMITH", "00000042", "250314093000", "250314093130", "000130", payloadSize));
        }

        public string LogText()
        {
            string file = Path.Combine(Root, "system", "logs", "MTCONVERTDSS", DateTime.Now.ToString("yyMMdd") + ".LOG");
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
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

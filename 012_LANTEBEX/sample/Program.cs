/*
 * Checks the command line, builds the sample tree under the given root, then prints the command
 * that starts ObmeMex with the sample arguments. It returns 2 on bad usage and 0 once the tree is
 * made.
 */
using System;
using System.IO;

namespace ObmeMexSample
{
    static class Program
    {
        /// <summary>
        /// ObmeMexSample.exe ROOT [HOSTURL]: makes the sample tree and prints the start command.
        /// </summary>
        static int Main(string[] args)
        {
            // Rejects a root whose absolute path changes when upper-cased: /tmp/obmex fails, while
            // /TMP/OBMEX passes.
            if (args.Length < 1 || Path.GetFullPath(args[0]) != Path.GetFullPath(args[0]).ToUpper())
            {
                Console.WriteLine("usage: mono ObmeMexSample.exe <ROOT> [http://127.0.0.1:<port>/]");
                Console.WriteLine("(ObmeMex upper-cases the folder it starts from: ROOT's absolute path must be upper case, e.g. /TMP/OBMEX/ROOT)");
                return 2;
            }
            string root = Path.GetFullPath(args[0]);
            string hostUrl = args.Length > 1 ? args[1] : "http://127.0.0.1:8080/";
            SampleTree.Make(root, hostUrl + "search?q=", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IxdeLio"));
            Console.WriteLine("xvfb-run -a mono " + Path.Combine(root, "BIN", "ObmeMex.exe") + " " + string.Join(" ", SampleTree.Args(hostUrl)));
            return 0;
        }
    }
}

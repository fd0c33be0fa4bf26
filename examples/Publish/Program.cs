/*
 * Runs one of two steps and writes the resulting bytes to a file: compile turns a template file
 * into a compiled template, render combines a CDA file with a compiled template.
 */
using System;
using System.IO;
using AMP;

namespace PublishExample
{
    /// <summary>
    /// Does the COM host's part for AMP.BrabeRio.
    /// Usage: PublishExample.exe compile &lt;template.xml&gt; &lt;out.amp&gt;
    ///        PublishExample.exe render &lt;cda.xml&gt; &lt;in.amp&gt; &lt;out.xml|out.docx&gt; [bugreport]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Subcommand names match case-sensitively; too few arguments fall through to the usage
            // text and exit code 2.
            if (args.Length >= 3 && args[0].Equals("compile"))
            {
                BrabeRio brabeRio = new BrabeRio();
                byte[] amp = brabeRio.CompileAMPTemplate(File.ReadAllText(args[1]), null, "1.0");
                File.WriteAllBytes(args[2], amp);
                return 0;
            }
            if (args.Length >= 4 && args[0].Equals("render"))
            {
                BrabeRio brabeRio = new BrabeRio();
                // Only a .docx target, in any letter case, switches OutputFormat; any other name
                // keeps the format the object starts with.
                if (args[3].EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
                {
                    brabeRio.OutputFormat = BrabeRio.Format.DocX;
                }
                // The optional fifth argument is passed on as given, or null when absent.
                byte[] document = brabeRio.RenderFromFile(args[1], args[2], args.Length > 4 ? args[4] : null);
                File.WriteAllBytes(args[3], document);
                return 0;
            }
            Console.Error.WriteLine("usage: PublishExample compile <template.xml> <out.amp>");
            Console.Error.WriteLine("       PublishExample render <cda.xml> <in.amp> <out.xml|out.docx> [bugreport]");
            return 2;
        }
    }
}

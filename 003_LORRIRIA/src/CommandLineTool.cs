/*
 * Parses command-line options as name/value pairs and checks that the input files exist. It then
 * hands the work to Cda2WordConverter in one of three ways: a single conversion, a batch joined
 * into one output, or a batch saved as separate files. Plugins are registered before any
 * conversion starts. MsWord.shutdown runs in the finally block, so Word is closed whether the
 * conversion succeeds or throws. The total elapsed time is printed at the end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LORRIRIA
{
    class CommandLineTool
    {
        /// <summary>
        /// show usage message
        /// </summary>
        private static void usage()
        {
            Console.Out.WriteLine(" Parameters:");
            Console.Out.WriteLine("-template        wordTemplate             (path to word template)");
            Console.Out.WriteLine("-cdaFile         cdaDocument              (path to cda document)");
            Console.Out.WriteLine("-out             outputFile               (path to output file)");
            Console.Out.WriteLine("-format          fileFormat               (output file format, default = word2000)");
            Console.Out.WriteLine("-cdaFileList     A list of cdaDocuments   (path to cda document list)");
            Console.Out.WriteLine("-outMultiple     save multiple files      (default =0, this option should work with cdaFileList)");
            Console.Out.WriteLine("-restartPageNum  restart the page number with specified starting number for each renderering result");
            Console.Out.WriteLine("-plugin          plugins to preprocessing the cda document");
            Console.Out.WriteLine("                 There are three type of plugins. XSLT stlyle sheet, DotNet library and built-in function");
            Console.Out.WriteLine("                 The grammar for XSLT plugin is           #xsl#:xsltFilePath");
            Console.Out.WriteLine("                 The grammar for DotNet lib plugin is     #net#:libFilePath,namespace,className");
            Console.Out.WriteLine("                 The grammar for built in func plugin is  #blt#:functionName");
            Console.Out.WriteLine("                 You could concatenate the parameters by '|'");
            Console.Out.WriteLine("                 e.g.  #xsl#:c:\\stylesheet\\initCap.xslt|#net#:c:\\dotNetLib\\boldSectionBody.dll,CommonTool|#blt#:createSectionsForPseudoSubSection");
            // Ends the process with exit code 0, so an unknown option stops the program here and
            // no conversion runs.
            Environment.Exit(0);
        }

        /// <summary>
        /// Parse the command line parameter and convert documents
        /// </summary>
        /// <param name="args"></param>
        [MTAThread]
        static void Main(string[] args)
        {
            DateTime start = DateTime.Now;

            //Setting up default value
            String template       = null;
            String out_file       = null;
            string cdaFile        = null;
            string cdaList        = null;
            // Used when -format is not given.
            string format         = "doc"; //default =word2000
            String pluginString   = null;
            int saveMultiple      = 0;
            // Stays -1 when -restartPageNum is absent, and it reaches only the concatenating batch
            // conversion.
            int restartPageNumber = -1;
            // Stays true unless a CDA list is given together with a nonzero -outMultiple value.
            bool singleOutput     = true;  //is single output, will be derived from saveMultiple

            //Parse the parameter
            int i;
            // Steps by two because every option must be followed by its value; for example, "-out
            // a.doc" uses args[0] and args[1].
            for (i = 0; i < args.Length; i = i + 2)
            {
                // ToLower makes option names case-insensitive, so "-Template" and "-TEMPLATE" both
                // match.
                if (string.Compare(args[i].ToLower(), "-template") == 0)
                {
                    template = args[i + 1];
                }
                else if (string.Compare(args[i].ToLower(), "-cdafile") == 0)
                {
                    cdaFile = args[i + 1];
                }
                else if (string.Compare(args[i].ToLower(), "-cdafilelist") == 0)
                {
                    cdaList = args[i + 1];
                }
                else if (string.Compare(args[i].ToLower(), "-out") == 0)
                {
                    out_file = args[i + 1];
                }
                else if (string.Compare(args[i].ToLower(), "-format") == 0)
                {
                    format = args[i + 1];
                }
                else if (string.Compare(args[i].ToLower(), "-outmultiple") == 0)
                {
                    // Any nonzero number, for example 1 or 5, later selects separate output files;
                    // a non-numeric value makes Convert.ToInt32 throw before the try block below.
                    saveMultiple = Convert.ToInt32(args[i + 1]);
                }
                else if (string.Compare(args[i].ToLower(), "-restartpagenum") == 0)
                {
                    restartPageNumber = Convert.ToInt32(args[i + 1]);
                }
                else if (string.Compare(args[i].ToLower(), "-plugin") == 0)
                {
                    pluginString = args[i + 1];
                }
                else
                {
                    Console.Out.WriteLine("unknown option '" + args[i]);
                    usage();
                }
            }
            Console.Out.WriteLine("Template     :" + template);
            Console.Out.WriteLine("Result       :" + out_file);
            Console.Out.WriteLine("Cda file     :" + cdaFile);
            Console.Out.WriteLine("Cda list     :" + cdaList);
            Console.Out.WriteLine("Format       :" + format);
            Console.Out.WriteLine("Out Multiple :" + saveMultiple);
            Console.Out.WriteLine("Restart page#:" + restartPageNumber);
            Console.Out.WriteLine("Plugin       :" + pluginString);

            //Check if the file exists
            Cda2WordConverter.checkFileExistance(template, true);
            // When both -cdaFileList and -cdaFile are given, the list takes precedence and the
            // single file is neither checked nor converted.
            if (cdaList != null)
            {
                Cda2WordConverter.checkFileExistance(cdaList, true);
                // Only the list mode can produce multiple outputs, so -outMultiple has no effect
                // on a single CDA file.
                if (saveMultiple != 0) singleOutput = false;
            }
            else
                Cda2WordConverter.checkFileExistance(cdaFile, true);

            // In separate-file batch mode -out may be omitted, and batchConvert then receives null
            // as its output path.
            if (singleOutput && out_file == null)
            {
                Console.Out.WriteLine("ouput file is not specified");
                // Exits before the try block is entered, so the finally block that shuts down Word
                // does not run on this path.
                Environment.Exit(0);
            }

            // Failures inside this block are reported and then the program continues to the timing
            // output instead of terminating.
            try
            {
                //Add additional plugins
                Cda2WordConverter.addAdditionalPlugins(pluginString);

                //Single conversion or batch conversion
                if (cdaList != null)
                {
                    // Each entry read from the list file is a CDA document path that is processed
                    // in list order.
                    List<string> cdaArray = Cda2WordConverter.readCdaList(cdaList);
                    // The single-output batch writes all documents into out_file and restarts page
                    // numbering when restartPageNumber is set.
                    if (singleOutput)
                        Cda2WordConverter.batchConvertAndContatenate(cdaArray, template, out_file, format, restartPageNumber);
                    else
                        Cda2WordConverter.batchConvert(cdaArray, template, null, format);
                }
                else
                {
                    Cda2WordConverter.singleConvert(cdaFile, template, out_file, format);
                }
            }
            catch (Exception exp)
            {
                // Writes only the stack trace, without the exception message, to standard error.
                Console.Error.WriteLine(exp.StackTrace);
                Console.Out.WriteLine("Render failed");
            }
            finally
            {
                // Shutdown Office.
                MsWord.shutdown();
            }

            //Show the completion time
            DateTime end = System.DateTime.Now;
            // Subtracting the two DateTime values yields a TimeSpan, and it is printed even after
            // a failed render.
            Console.Out.WriteLine("Completed in " + (end - start));

        }

        /// <summary>
        /// Static logger created when the type is initialized.
        /// </summary>
        private static Logger log_ = Logger.getLogger(typeof(CommandLineTool));
    }
}

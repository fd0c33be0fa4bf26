/*
 * Turns a clinical document into a Word document by running it through a chain of Saxon XSLT
 * stages: an update stylesheet, a decrypted template stylesheet, a post-processing stylesheet, and
 * then C# list renumbering. The result is returned as UTF-8 WordML or as docx. A static
 * constructor builds the processor, document builder, XPath compiler and the two fixed stylesheets
 * once, and every instance shares them. Each stage stores its input or output in a field, so
 * writeBugreport can zip whatever exists into numbered entries and then encrypt the archive.
 * RenderFromFile keeps the compiled template in ampEngine_ under lastTemplatePath_, so a repeat
 * call with the same path skips decryption and compilation. CompileAMPTemplate generates the
 * stylesheet from WordML instead.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using Saxon.Api;
using System.Xml.Schema;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using SyteLio;
using Publish;
using Publish.Processing;
using Publish.Properties;
using System.Reflection;

namespace AMP
{
    [System.Serializable]
    [Guid("C69647B9-3614-47d3-9BAB-752528496BA9")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
    public class BrabeRio
    {
        [System.Serializable]
        [ComVisible(true)]
        public enum Format { WordXMLDocument, DocX };

        /// <summary>
        /// Read only by the final switch in the private Render; both constructors set it to
        /// WordXMLDocument.
        /// </summary>
        private Format outputFormat_;

        private WSJobControlImplService jobControl;

        /// <summary>
        /// Shared by every transform and XPath call; it builds each input document with the
        /// whitespace policy set in the static constructor.
        /// </summary>
        private static DocumentBuilder docBuild;
        private static XsltCompiler xsltCompiler;
        private static XPathCompiler xpathCompiler;
        /// <summary>
        /// Compiled once from resources and reused by UpgradeCDA and by every Render call on any
        /// instance.
        /// </summary>
        private static XsltTransformer updateCdaSaxon;
        private static XsltTransformer postProcessSaxon;
        /// <summary>
        /// Compiled template for this instance; it stays after a call, so a later Render with
        /// reuseLastTemplate true can run it without decrypting or compiling again.
        /// </summary>
        private XsltTransformer ampEngine_;

        /// <summary>
        /// Raw input bytes, saved before any stage runs so the report still holds the input when
        /// the first stage fails.
        /// </summary>
        private byte[] cdaForBugReport;
        /// <summary>
        /// Static text of the update stylesheet, written to the report as entry 1-cdaCleaner.xsl.
        /// </summary>
        private static string cleanerForBugreport = "";
        /// <summary>
        /// Decrypted or generated stylesheet bytes; written as entry 4-cda2word.xsl and returned by
        /// CompileAMPTemplate.
        /// </summary>
        private byte[] xsltForBugReport;
        private static string PostProcesserForBugreport = "";
        /// <summary>
        /// Set by the public entry points; the private Render measures the overall rendering time
        /// from it.
        /// </summary>
        private DateTime startOverall;

        /// <summary>
        /// If set to ConvertDocsToWordXML it will insert dummy handlers for all WORD documents before creating a WordXMLDocument
        /// </summary>
        public Format OutputFormat
        {
            get { return outputFormat_; }
            set { outputFormat_ = value; }
        }

        public string CdsServer
        {
            get { return ""; }
            set { ;}
        }

        public string Domain
        {
            get { return ""; }
            set { ;}
        }

        public string UserName
        {
            get { return ""; }
            set { ;}
        }

        public string Password
        {
            get { return ""; }
            set { ;}
        }

        /// <summary>
        /// Order matters: the compilers must exist before the two resource stylesheets are
        /// compiled, and xsltCompiler takes its base URI from docBuild.
        /// </summary>
        static BrabeRio()
        {
            Processor sproc = new Processor();
            docBuild = sproc.NewDocumentBuilder();
            docBuild.BaseUri = new Uri("http://www.bla.com/bla.xml");
            // Text nodes that hold only whitespace are removed from every document these methods
            // build.
            docBuild.WhitespacePolicy = WhitespacePolicy.StripAll;
            xpathCompiler = sproc.NewXPathCompiler();
            // Lets expressions passed to SaxonXpath use the cda and mm prefixes.
            xpathCompiler.DeclareNamespace("cda", "urn:hl7-org:v3");
            xpathCompiler.DeclareNamespace("mm", "http://welrevan.com/cdaExtensions");

            xsltCompiler = sproc.NewXsltCompiler();
            xsltCompiler.BaseUri = docBuild.BaseUri;

            //new code for speed gains
            cleanerForBugreport = Resources.UpdateCDA_r2b2_to_r2;
            PostProcesserForBugreport = Resources.PostProcessing;

            //compile cleaner
            updateCdaSaxon = xsltCompiler.Compile(stringToStream(cleanerForBugreport)).Load();

            //compile postprocessor
            postProcessSaxon = xsltCompiler.Compile(stringToStream(PostProcesserForBugreport)).Load();
        }


        /// <summary>
        /// "-1" means no cached template; RenderFromFile compares it with the template file name to
        /// decide whether ampEngine_ can be reused.
        /// </summary>
        string lastTemplatePath_ = "-1";

        //Strings for bugreports
        string cdaCleanForBugreport = "";
        /// <summary>
        /// These strings hold the stage outputs for the report. clearStrings resets them, but
        /// Render does not, so a stage that does not run leaves the value from an earlier call.
        /// </summary>
        string wmlForBugReport = "";
        string outputForBugreport = "";
        string listNumberingOutputForBugReport = "";
        string postProcessedOutputForBugreport = "";
        string renderStats = "";

        /// <summary>
        /// Constructor to create a new BrabeRio object.
        /// </summary>
        public BrabeRio(string cdsServer, string domain, string userName, string password)
        {
            // Both constructors only set the default output format.
            OutputFormat = Format.WordXMLDocument;
        }

        /// <summary>
        /// Constructor to create a new BrabeRio object.
        /// </summary>
        public BrabeRio()
        {
            OutputFormat = Format.WordXMLDocument;
        }

        /// <summary>
        /// Compile A WelreVan Publish template. (The inverse function from Render)
        /// </summary>
        /// <param name="wordTemplateXml">The template to compile</param>
        /// <param name="debugDestination">The destination to write the bugreport to</param>
        /// <returns>The compiled template</returns>
        public byte[] CompileAMPTemplate(string wordTemplateXml, string debugDestination, string uiVersion)
        {
            // Clears the per-call strings so the report reflects only this compile.
            clearStrings();
            Exception cachedEx = null;

            // Errors are held back so the bug report is written before the exception reaches the
            // caller.
            try
            {
                wmlForBugReport = wordTemplateXml;
                xsltForBugReport = getXslt(wordTemplateXml, uiVersion);
            }
            catch (Exception ex)
            { 
                cachedEx = ex;
            }

            try
            {
                // Deleting the old file first means writeBugreport finds nothing to merge, so the
                // report holds only this call's data.
                if (File.Exists(debugDestination))
                {
                    File.Delete(debugDestination);
                }

                writeBugreport(debugDestination, cachedEx);
            }
            catch (Exception) { };
            
            if (cachedEx != null)
                throw(cachedEx);

            // Returns the generated stylesheet as plain bytes; this method does not encrypt it.
            return xsltForBugReport;
        }

        /// <summary>
        /// Render the specified Clinical Document into a Word ML document
        /// </summary>
        public byte[] Render(string CDA, string AMPTemplate, string debugDestination)
        {
            // Resetting lastTemplatePath_ matters because this call replaces ampEngine_; otherwise
            // a later RenderFromFile could reuse a template that is no longer loaded.
            startOverall = DateTime.Now;
            lastTemplatePath_ = "-1";
            renderStats = "Engine version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + Environment.NewLine;
            // Both strings go in as UTF-8 bytes, and the template is always decrypted and
            // compiled.
            return Render(Encoding.UTF8.GetBytes(CDA), Encoding.UTF8.GetBytes(AMPTemplate), debugDestination, false);
        }

        /// <summary>
        /// Render the specified Clinical Document into a Word ML document
        /// </summary>
        public byte[] Render(byte[] CDA, byte[] AMPTemplate, string debugDestination)
        {
            startOverall = DateTime.Now;
            lastTemplatePath_ = "-1";
            renderStats = "Engine version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + Environment.NewLine;
            return Render(CDA, AMPTemplate, debugDestination, false);
        }

        /// <summary>
        /// Reads both files and renders, skipping the template read when its path matches the last
        /// successful call.
        /// </summary>
        public byte[] RenderFromFile(string CdaFileName, string AMPTemplateFileName, string debugDestination)
        {
            renderStats = "Engine version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + Environment.NewLine;

            startOverall = DateTime.Now;
            DateTime tempTime = DateTime.Now;

            byte[] CDA = null;
            byte[] AMPTemplate = null;

            try
            {
                tempTime = DateTime.Now;
                CDA = File.ReadAllBytes(CdaFileName);
                // Each step adds its elapsed milliseconds as one line of the stats.
                renderStats += "Read CDA from file: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;
            }
            catch (Exception e)
            {
                throw new Exception("Could not read Cda", e);
            }

            // The cache is keyed only by path, so a template file changed on disk between calls
            // with the same name is not reread; the null template is never read on the reuse path.
            if (lastTemplatePath_.Equals(AMPTemplateFileName))
            {
                renderStats += "Read template from file: <skipped>" + Environment.NewLine;
                return Render(CDA, null, debugDestination, true);
            }
            
            try
            {
                tempTime = DateTime.Now;
                AMPTemplate = File.ReadAllBytes(AMPTemplateFileName);
                renderStats += "Read template from file: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;
            }
            catch (Exception e)
            {
                throw new Exception("Could not read AMP Template", e);
            }

            // Cleared before rendering and set only after Render returns, so a render that throws
            // leaves no cached path and the next call recompiles.
            lastTemplatePath_ = "-1";
            byte[] result = Render(CDA, AMPTemplate, debugDestination, false);
            lastTemplatePath_ = AMPTemplateFileName;
            return result;
        }

        /// <summary>
        /// Checks that the template decrypts and compiles
        /// </summary>
        /// <param name="template"></param>
        /// <returns>true if the template compiled</returns>
        public bool testTemplate(byte[] template)
        {
            // Decrypts with the same key derivation Render uses; a failure to decrypt or compile
            // throws, so the method returns true or raises an exception.
            byte[] xsltBytes = CryptoTools.decrypt3des(template, CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER"));
            // The compiled transformer is discarded, and ampEngine_ is left unchanged.
            xsltCompiler.Compile(new MemoryStream(xsltBytes)).Load();
            return true;
        }

        /// <summary>
        /// Upgrades a CDA document using the update stylesheet
        /// </summary>
        /// <param name="cda">the CDA document needing conversion</param>
        /// <returns>the converted CDA document</returns>
        public static XmlDocument UpgradeCDA(XmlDocument cda)
        {
            XmlDocument document = new XmlDocument();
            // Serializes the document, runs the shared update stylesheet on the text and parses
            // the result into a new XmlDocument.
            document.LoadXml(SaxonTransform(cda.OuterXml, updateCdaSaxon));
            return document; 
        }

        /// <summary>
        /// Runs an xpath expression on the given xml content.
        /// </summary>
        /// <param name="xml">the xml string to run the xpath on</param>
        /// <param name="xpath">the xpath to be used on the string</param>
        public static string SaxonXpath(string xml, string xpath)
        {
            // The expression is compiled again on every call.
            XPathSelector sel = xpathCompiler.Compile(xpath).Load();

            sel.ContextItem = (XdmItem)docBuild.Build(stringToStream(xml));
            XdmValue results = sel.Evaluate();

            // Returns the text form of the whole result value.
            return results.ToString();
        }

        /// <summary>
        /// Formats the passed in date using the date stylesheet.
        /// </summary>
        /// <param name="dateString">the date string that is to be reformated</param>
        public static string FormatCdaDate(string dateString)
        {
            string DateStylesheet = Resources.DateStylesheet;
            // The date is placed into the stylesheet text, so a new stylesheet is compiled for
            // every call.
            DateStylesheet = DateStylesheet.Replace("DATEGOESHERE", dateString);
            XsltTransformer dateTransform = xsltCompiler.Compile(stringToStream(DateStylesheet)).Load();

            //this is dumb.  BUT it is the simplest way i can think of to pass it the date string and then execute the transform.
            string dateXml = "<?xml version='1.0'?>\n<test/>";
            return SaxonTransform(dateXml, dateTransform);
        }

        /// <summary>
        /// Takes the template and puts the version number in so it doesn't have to clutter the log.
        /// </summary>
        /// <param name="AMPTemplate">template to inject</param>
        /// <returns>the injected template</returns>
        private byte[] InjectVersionNumber(byte[] AMPTemplate)
        {
            string temp = Encoding.UTF8.GetString(AMPTemplate);
            // Replaces each marker with the four-part assembly version; Render calls it after
            // decrypting the template.
            temp = temp.Replace("***RENDERENGINEVERSION***", Assembly.GetExecutingAssembly().GetName().Version.ToString(4));

            byte[] bytes = Encoding.UTF8.GetBytes(temp);
            
            return bytes;
        }

        /// <summary>
        /// Render the specified document into a Word ML document
        /// </summary>
        private byte[] Render(byte[] CDA, byte[] AMPTemplate, string debugDestination, bool reuseLastTemplate)
        {
            DateTime tempTime;

            //gotta define this here to save it for the log
            Exception cachedEx = null;

            //super try to capture all exceptions for bugreport
            try
            {
                // Each stage takes a fresh start time, and its duration is appended to
                // renderStats.
                tempTime = DateTime.Now;
                //clean cda from new text guid
                cdaForBugReport = CDA;
                // Stage one runs the update stylesheet on the raw bytes; every later stage works
                // on its output.
                cdaCleanForBugreport = SaxonTransform(CDA, updateCdaSaxon);
                renderStats += "Execute update cda: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;

                //  if we're not reusing the last template, we'll need to rebuild our transform
                if (reuseLastTemplate)
                {
                    renderStats += "Decrypt main stylesheet: <skipped>" + Environment.NewLine;
                    renderStats += "Compile main stylesheet: <skipped>" + Environment.NewLine;
                }
                else
                {
                    //decrypt word template and compile it
                    tempTime = DateTime.Now;
                    // Overwrites xsltForBugReport, so the report holds the decrypted stylesheet
                    // with the version injected.
                    xsltForBugReport = CryptoTools.decrypt3des(AMPTemplate, CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER"));
                    xsltForBugReport = this.InjectVersionNumber(xsltForBugReport);
                    renderStats += "Decrypt main stylesheet: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;

                    tempTime = DateTime.Now;
                    // Stored in ampEngine_ so RenderFromFile can reuse it on the next call with
                    // the same path.
                    ampEngine_ = xsltCompiler.Compile(new MemoryStream(xsltForBugReport)).Load();
                    renderStats += "Compile main stylesheet: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;
                }

                tempTime = DateTime.Now;
                //execute word template
                outputForBugreport = SaxonTransform(cdaCleanForBugreport, ampEngine_);
                renderStats += "Execute main stylesheet: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;

                tempTime = DateTime.Now;
                //postprocess word
                postProcessedOutputForBugreport = SaxonTransform(outputForBugreport, postProcessSaxon);
                renderStats += "Execute postProcess stylesheet: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;

                tempTime = DateTime.Now;
                //do c# listnumbering
                listNumberingOutputForBugReport = PostProcessWml.ListRenumbering(postProcessedOutputForBugreport);
                renderStats += "Execute listNumbering c#: " + System.Convert.ToString((DateTime.Now.Subtract(tempTime)).TotalMilliseconds) + Environment.NewLine;


                // Measured from startOverall, which the public entry points set, so it includes
                // file reading in RenderFromFile.
                renderStats += "OVERALL RENDERING TIME: " + System.Convert.ToString((DateTime.Now.Subtract(startOverall)).TotalMilliseconds);

            }
            catch (Exception e) { cachedEx = e;}
            finally
            {
                //write the bugReport
                writeBugreport(debugDestination, cachedEx);

                //rethrow the exception if possible
                if (cachedEx != null)
                {
                    // Wraps the stage's exception, and it is thrown after the report is written.
                    throw new Exception("An error occurred during rendering", cachedEx);
                }
            }

            switch (OutputFormat)
            {
                case Format.WordXMLDocument:
                    UTF8Encoding encoding = new UTF8Encoding();
                    // The final WordML string encoded as UTF-8.
                    return encoding.GetBytes(listNumberingOutputForBugReport);
                case Format.DocX:
                    // For docx, ConvertOutput builds the package from the same final WordML
                    // string.
                    return ConvertOutput.ToDocx(listNumberingOutputForBugReport);
                default:
                    // Reached only when OutputFormat holds a value outside the two enum members.
                    return null;
            }
        }

        private byte[] getXslt(string wordML, string uiVersion)
        {
            // The Generator builds the stylesheet bytes from the WordML and the UI version, and
            // the result is also kept for the report.
            Generator defaultGenerator = new Generator();

            xsltForBugReport = defaultGenerator.Generate(wordML, uiVersion);
            return xsltForBugReport;
        }

        /// <summary>
        /// Taken verbatim from XslUtil2.java
        /// </summary>
        static string SaxonTransform(string xmlInput, XsltTransformer xsltTrans)
        {
            StringWriter sw = new StringWriter();
            Serializer serializer = new Serializer();
            serializer.SetOutputWriter(sw);

            // Shared transformers are changed here on every call, because the context node is
            // replaced before each run.
            xsltTrans.InitialContextNode = docBuild.Build(stringToStream(xmlInput));

            // The serialized result collects in the StringWriter, and its text is returned.
            xsltTrans.Run(serializer);

            return sw.ToString();
        }

        /// <summary>
        /// Transforms the given xml bytes with the given transformer
        /// </summary>
        static string SaxonTransform(byte[] xmlInput, XsltTransformer xsltTrans)
        {
            StringWriter sw = new StringWriter();
            Serializer serializer = new Serializer();
            serializer.SetOutputWriter(sw);

            // Builds the input straight from the bytes, with no string round trip.
            xsltTrans.InitialContextNode = docBuild.Build(new MemoryStream(xmlInput));

            xsltTrans.Run(serializer);

            return sw.ToString();
        }

        /// <summary>
        /// Helper function to convert text into streaming form
        /// </summary>
        static MemoryStream stringToStream(string str)
        {
            // Encodes the text as UTF-8 bytes for the document builder and stylesheet compiler.
            byte[] strBytes = Encoding.UTF8.GetBytes(str);
            MemoryStream strStream;

            strStream = new MemoryStream(strBytes);

            return strStream;
        }

        /// <summary>
        /// Helper C# (not xslt) class that writes out bugreports for die hard devs
        /// </summary>
        void writeBugreport(string bugreportFilename, Exception ex)
        {
            // A null destination turns off reporting completely.
            if (bugreportFilename == null)
                return;

            //open existing, if it exists for string proper names with zip file
            ICSharpCode.SharpZipLib.Zip.ZipInputStream zis = null;
            StreamReader sr = null;
            try
            {
                // Phase one reads an existing report file as a zip and fills only the fields that
                // are still empty, so values from this call win over saved ones. Any read error is
                // ignored.
                if (File.Exists(bugreportFilename))
                {
                    zis = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(new FileStream(bugreportFilename, FileMode.Open));
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = null;
                    sr = new StreamReader(zis);
                    while ((ze = zis.GetNextEntry()) != null)
                    {
                        // The entry names match those written below, so each stage's output lands
                        // back in the field that produced it.
                        if (ze.Name.Equals("0-inputCda.xml") && (cdaForBugReport == null || cdaForBugReport.Length == 0))
                            cdaForBugReport = Encoding.UTF8.GetBytes(sr.ReadToEnd());
                        if (ze.Name.Equals("1-cdaCleaner.xsl") && String.IsNullOrEmpty(cleanerForBugreport))
                            cleanerForBugreport = sr.ReadToEnd();
                        if (ze.Name.Equals("2-cleanedCda.xml") && String.IsNullOrEmpty(cdaCleanForBugreport))
                            cdaCleanForBugreport = sr.ReadToEnd();
                        if (ze.Name.Equals("3-inputWml.xml") && String.IsNullOrEmpty(wmlForBugReport))
                            wmlForBugReport = sr.ReadToEnd();
                        if (ze.Name.Equals("4-cda2word.xsl") && (xsltForBugReport == null || xsltForBugReport.Length == 0))
                            xsltForBugReport = Encoding.UTF8.GetBytes(sr.ReadToEnd());
                        if (ze.Name.Equals("5-outputWml.xml") && String.IsNullOrEmpty(outputForBugreport))
                            outputForBugreport = sr.ReadToEnd();
                        if (ze.Name.Equals("6-postProcessor.xsl") && String.IsNullOrEmpty(PostProcesserForBugreport))
                            PostProcesserForBugreport = sr.ReadToEnd();
                        if (ze.Name.Equals("7-postProcessedWml.xml") && String.IsNullOrEmpty(postProcessedOutputForBugreport))
                            postProcessedOutputForBugreport = sr.ReadToEnd();
                        if (ze.Name.Equals("8-finalOutputWml.xml") && String.IsNullOrEmpty(listNumberingOutputForBugReport))
                            listNumberingOutputForBugReport = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            { 
                //just incase the file is somehow corrupted
            }
            finally { if (zis != null) { sr.Close();  zis.Close(); } }


            //Write new bugreport with all saved files
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream zos = null;
            try
            {
                // Phase two: Create truncates any existing file, and the archive is rebuilt from
                // the fields.
                zos = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Open(bugreportFilename, FileMode.Create));
                // Level 9 is the strongest compression.
                zos.SetLevel(9);
                // A single writer serves all entries, so each one is flushed before the next
                // PutNextEntry; otherwise buffered text would end up in the following entry.
                StreamWriter sw = new StreamWriter(zos);
                if (cdaForBugReport != null && cdaForBugReport.Length != 0)
                {
                    //cda
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("0-inputCda.xml");
                    zos.PutNextEntry(ze);
                    // WriteLine adds a trailing newline to each entry's content.
                    sw.WriteLine(Encoding.UTF8.GetString(cdaForBugReport));
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(cleanerForBugreport))
                {
                    //cleaner
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("1-cdaCleaner.xsl");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(cleanerForBugreport);
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(cdaCleanForBugreport))
                {
                    //cleaned cda
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("2-cleanedCda.xml");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(cdaCleanForBugreport);
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(wmlForBugReport))
                {
                    //template
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("3-inputWml.xml");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(wmlForBugReport);
                    sw.Flush();
                }
                if (xsltForBugReport != null && xsltForBugReport.Length != 0)
                {
                    //compiled template
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("4-cda2word.xsl");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(Encoding.UTF8.GetString(xsltForBugReport));
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(outputForBugreport))
                {
                    //output before clean up
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("5-outputWml.xml");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(outputForBugreport);
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(PostProcesserForBugreport))
                {
                    // postprocessor stylesheet
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("6-postProcessor.xsl");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(PostProcesserForBugreport);
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(postProcessedOutputForBugreport))
                {
                    // postprocessed output
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("7-postProcessedWml.xml");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(postProcessedOutputForBugreport);
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(listNumberingOutputForBugReport))
                {
                    // listNumbering output
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("8-finalOutputWml.xml");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(listNumberingOutputForBugReport);
                    sw.Flush();
                }
                // The error entry holds the message and stack trace of the exception passed in;
                // for Render this is the inner stage exception.
                if (ex != null)
                {
                    //error
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("error.txt");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(ex.Message);
                    sw.WriteLine(ex.StackTrace);
                    sw.Flush();
                }
                if (!String.IsNullOrEmpty(renderStats))
                {
                    //output renderStats
                    ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry("renderingStats.txt");
                    zos.PutNextEntry(ze);
                    sw.WriteLine(renderStats);
                    sw.Flush();
                }
                // Errors while writing entries are ignored so that reporting never fails the
                // render; the finally block still finishes and closes the archive.
                sw.Close();
            }
            catch (Exception)
            { 
            } //im gonna ignore this one because we dont want failure to bugreport to fail the process
            finally { if (zos != null) { zos.Finish(); zos.Close(); } }

            //bugreports are now encyrpted
            try
            {
                // Phase three reads the finished zip back, encrypts it with the template key
                // derivation and overwrites the file. A failure here is ignored.
                byte[] fileBytes = File.ReadAllBytes(bugreportFilename);
                byte[] cryptBytes = CryptoTools.encrypt3des(fileBytes, CryptoTools.generateKey("TEMPLATE_KEY_PLACEHOLDER"));
                File.WriteAllBytes(bugreportFilename, cryptBytes);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets the per-call strings and the input bytes; xsltForBugReport and the static
        /// stylesheet texts are left unchanged.
        /// </summary>
        private void clearStrings()
        {
            cdaForBugReport = null;
            cdaCleanForBugreport = "";
            wmlForBugReport = "";
            outputForBugreport = "";
            listNumberingOutputForBugReport = "";
            postProcessedOutputForBugreport = "";
            renderStats = "";
        }

    }
}

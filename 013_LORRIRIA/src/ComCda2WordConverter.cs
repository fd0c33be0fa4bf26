/*
 * Exposes a COM-visible wrapper around the static Cda2WordConverter routines, which turn CDA XML
 * documents into Word output files using a template. A client first calls chooseTemplate. It
 * stores the template path, the only instance state, and every conversion method returns -2 until
 * it has succeeded. Conversion methods turn outcomes into integer codes: 1 for success, -1 for a
 * missing input file or null Cda, -2 for no template, -3 for any exception (which is logged), and
 * -4 when a single conversion reports failure. The remaining members forward plugin, Word, logging
 * and Cda construction calls to other classes.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

using  Word = Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    [Guid("92256F0B-5F66-48ce-AD51-8088A11DAF85")]
    [ProgId("LORRIRIA.ComCda2WordConverter")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComCda2WordConverter : IComCda2WordConverter
    {
        /// <summary>
        /// Set only by a successful chooseTemplate. It stays null until then, so each conversion
        /// method returns -2.
        /// </summary>
        private string templateFileName_;

        /// <summary>
        /// COM clients need a public parameterless constructor to create this class through its
        /// ProgId.
        /// </summary>
        public ComCda2WordConverter()
        {
        }
        
        /// <summary>
        /// When the file check fails this returns false and keeps any earlier template. A later
        /// successful call replaces it.
        /// </summary>
        public bool chooseTemplate(string templateFileName)
        {
            if(!Cda2WordConverter.checkFileExistance(templateFileName, false)) {
                return false;
            }
            templateFileName_ = templateFileName;
            return true;
        }
        
        /// <param name="pluginDesc">format: {namespace qualified type name},{assembly_name},{file_name of assembly},fileformat</param>
        public bool addAdditionalPlugins(string pluginDesc)
        {
            // The description is passed straight through, with no parsing or validation in this
            // class.
            return Cda2WordConverter.addAdditionalPlugins(pluginDesc);
        }
        
        public void removeAdditionalPlugins()
        {
            // This is a static call, so its effect is not scoped to this instance.
            Cda2WordConverter.removeAdditionalPlugins();
        }
        
        /// <param name="fileFormat">If it is empty, the default file format mapping is applied</param>
        public int singleConvert(string cdaFileName, string fileNameOut, string fileFormat)
        {
            // The input check runs before the template check, so a missing file gives -1 even when
            // no template was chosen.
            if(!Cda2WordConverter.checkFileExistance(cdaFileName, false)) {
                return -1;
            }
            if(templateFileName_ == null) {
                return -2;
            }
            try {
                // Resets the template's attributes, such as read-only, before every conversion. An
                // exception here, for example from a template deleted after chooseTemplate, is
                // caught and returns -3.
                System.IO.File.SetAttributes(templateFileName_, System.IO.FileAttributes.Normal);
                if(Cda2WordConverter.singleConvert(cdaFileName, templateFileName_, fileNameOut, fileFormat)) {
                    // Runs only after a reported success, and any exception it raises still turns
                    // the result into -3.
                    System.IO.File.SetAttributes(fileNameOut, System.IO.FileAttributes.Normal);
                    
                    return 1;
                }
                else {
                    return -4;
                }
            }
            catch(System.Exception ex) {
                // The exception is logged with an empty message and not rethrown, so callers see
                // only the code.
                log_.error("", ex);
                return -3;
            }
        }
        
        public int singleConvert(Cda cda, string fileNameOut, string fileFormat)
        {
            // With no input file involved, a null Cda is the -1 case.
            if(cda == null) {
                return -1;
            }
            if(templateFileName_ == null) {
                return -2;
            }
            try {
                System.IO.File.SetAttributes(templateFileName_, System.IO.FileAttributes.Normal);
                // Uses the in-memory Cda overload of Cda2WordConverter.singleConvert, so no CDA
                // file is read here.
                if(Cda2WordConverter.singleConvert(cda, templateFileName_, fileNameOut, fileFormat)) {
                    System.IO.File.SetAttributes(fileNameOut, System.IO.FileAttributes.Normal);
                    return 1;
                }
                else {
                    return -4;
                }
            } catch(System.Exception ex) {
                log_.error("", ex);
                return -3;
            }
        }
        
        /// <param name="fileFormat">If it is empty, the default file format mapping is applied</param>
        public int singleConvertFromCds(string cdsFileName, string fileNameOut, string fileFormat)
        {
            // The CDS edit file must exist, because it is converted to CDA before the usual
            // single-file path.
            if(!Cda2WordConverter.checkFileExistance(cdsFileName, false)) {
                return -1;
            }
            if(templateFileName_ == null) {
                return -2;
            }
            
            try {
                // A CdaTools instance set to VER_1_1 parses the CDS stream into a CDA XmlDocument.
                SyteLio.CdaTools cdaTools = new SyteLio.CdaTools(SyteLio.CdaTools.Version.VER_1_1);
                XmlDocument xd;
                // The using block closes the stream before the intermediate file is written, even
                // if the conversion throws.
                using(System.IO.FileStream fs = System.IO.File.OpenRead(cdsFileName)) {
                    xd = cdaTools.convertCdsEditToCda(fs);
                }
                // The file extension is replaced by ".Cda.xml", so "scan.xml" becomes
                // "scan.Cda.xml" and the name always differs from the CDS input.
                // The intermediate file is left on disk.
                string cdaFileName = System.IO.Path.ChangeExtension(cdsFileName, ".Cda.xml");
                // XmlDocument.Save overwrites any existing file with that name.
                xd.Save(cdaFileName);
                System.IO.File.SetAttributes(templateFileName_, System.IO.FileAttributes.Normal);
                if(Cda2WordConverter.singleConvert(cdaFileName, templateFileName_, fileNameOut, fileFormat)) {
                    System.IO.File.SetAttributes(fileNameOut, System.IO.FileAttributes.Normal);
                    return 1;
                }
                else {
                    return -4;
                }
            }
            catch(System.Exception ex) {
                log_.error("", ex);
                return -3;
            }
        }
        
        /// <summary>
        /// Returns 1 whenever no exception escapes. Nothing returned by
        /// Cda2WordConverter.batchConvert is examined, so the batch methods have no -4 case.
        /// </summary>
        public int batchConvert(string cdaFileList, string fileFormat)
        {
            // cdaFileList names a list file, which readCdaList turns into the CDA paths to
            // convert.
            if(!Cda2WordConverter.checkFileExistance(cdaFileList, false)) {
                return -1;
            }
            if(templateFileName_ == null) {
                return -2;
            }
            try {
                System.IO.File.SetAttributes(templateFileName_, System.IO.FileAttributes.Normal);
                List<string> cdaFiles = Cda2WordConverter.readCdaList(cdaFileList);
                // An empty output directory is passed, so Cda2WordConverter decides where the
                // output goes.
                Cda2WordConverter.batchConvert(cdaFiles, templateFileName_, "", fileFormat);
            }
            catch(System.Exception ex) {
                log_.error("", ex);
                return -3;
            }
            return 1;
        }
        
        public int batchConvert(string cdaFileList, string fileFormat, string outputDirectory)
        {
            if(!Cda2WordConverter.checkFileExistance(cdaFileList, false)) {
                return -1;
            }
            if(templateFileName_ == null) {
                return -2;
            }
            
            try {
                System.IO.File.SetAttributes(templateFileName_, System.IO.FileAttributes.Normal);
                List<string> cdaFiles = Cda2WordConverter.readCdaList(cdaFileList);
                // Works like the two-argument overload, but passes the caller's output directory
                // on.
                Cda2WordConverter.batchConvert(cdaFiles, templateFileName_, outputDirectory, fileFormat);
            } catch(System.Exception ex) {
                log_.error("", ex);
                return -3;
            }
            return 1;
        }
        
        /// <summary>
        /// Converts every listed file into the single document fileNameOut, using the same return
        /// codes as batchConvert.
        /// </summary>
        public int batchConvertAndContatenate(string cdaFileList, string fileNameOut, string fileFormat)
        {
            if(!Cda2WordConverter.checkFileExistance(cdaFileList, false)) {
                return -1;
            }
            if(templateFileName_ == null) {
                return -2;
            }
            try {
                System.IO.File.SetAttributes(templateFileName_, System.IO.FileAttributes.Normal);
                List<string> cdaFiles = Cda2WordConverter.readCdaList(cdaFileList);
                // All files go into fileNameOut; page numbers run on (-1).
                Cda2WordConverter.batchConvertAndContatenate(cdaFiles, templateFileName_, fileNameOut, fileFormat, -1);
                System.IO.File.SetAttributes(fileNameOut, System.IO.FileAttributes.Normal);
            } catch(System.Exception ex) {
                log_.error("", ex);
                return -3;
            }
            return 1;
        }
        
        public Word.ApplicationClass getWordInstance()
        {
            // Gives the caller the Word application object from MsWord.getWordInstance.
            return MsWord.getWordInstance();
        }
        
        public void shutDownWord()
        {
            // Does not clear templateFileName_, so a chosen template stays set.
            MsWord.shutdown();
        }

        public void setLogLevel(LogLevel level)
        {
            // Logger.setLogLevel is static, so the level applies beyond this instance.
            Logger.setLogLevel(level);
        }

        public Cda createCda(string fileName)
        {
            // Each createCda overload wraps the matching Cda constructor. COM clients can then
            // build a Cda for singleConvert(Cda, ...) without constructing it directly.
            return new Cda(fileName);
        }

        public Cda createCda(System.IO.Stream inStream)
        {
            return new Cda(inStream);
        }

        public Cda createCda(System.IO.TextReader txtReader)
        {
            return new Cda(txtReader);
        }

        public Cda createCda(System.Xml.XmlReader xmlReader)
        {
            return new Cda(xmlReader);
        }

        public Cda createCda(System.Xml.XmlDocument xd)
        {
            return new Cda(xd);
        }

        public void createSectionsForPseudoSubSection(Cda cda)
        {
            // A null Cda is ignored without any error.
            if(cda != null) {
                cda.createSectionsForPseudoSubSection();
            }
        }

        public bool applyStyleSheet(Cda cda, string StyleSheetFileName)
        {
            // Returns false both for a null Cda and when applyStyleSheet reports failure, so
            // callers cannot tell the two apart.
            bool ret = false;
            if(cda != null) {
                ret = cda.applyStyleSheet(StyleSheetFileName);
            }
            return ret;
        }

        /// <summary>
        /// One logger shared by all instances, used by the catch blocks of the conversion methods.
        /// </summary>
        private static Logger log_ = Logger.getLogger(typeof(ComCda2WordConverter));
    }
    
    
}

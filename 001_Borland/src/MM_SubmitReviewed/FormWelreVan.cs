/*
 * Runs one hidden, unattended submission when its timer fires. Run takes the request file from
 * command-line argument 1 and turns on logging when argument 2 compares equal to "True". It
 * renames the file to a .inprocess name, reads job values from it, and calls SubmitReviewed to
 * upload the CDA XML file through the job control service. The outcome goes to a .done INI file
 * with Status 0 or 1, and log lines go to a .log file, both named after CN_Job_No in the request
 * file's folder. Those paths depend on strReviewedPath and CN_Job_No being set first.
 */
namespace MM_SubmitReviewed
{
    #region Using directives.
    using SyteLio;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    #endregion
    
    [global::Borland.Delphi.TUnitName("MM_SubmitReviewed")]
    public class FormWelreVan : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer Timer1;
        
        internal string MM_Job_No; 
        internal string CN_Job_No;
        internal string CDA_File_Name;
        internal string ErrorMsg;
        internal bool blnLogActions;
        internal string strLogFile;
        
        internal uWelreVanFunc.uWelreVanFunctions frmWelreVanFunc;
        public string strReviewedPath;
        
        /// <summary>
        /// Builds the minimized form, hidden from the taskbar, and wires the timer; the timer is
        /// enabled in the constructor, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick1);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 61);
            this.Name = "FormWelreVan";
            this.ShowInTaskbar = false;
            this.Text = "MTSubmitReviewed";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }

        /// <summary>
        /// Disabling the timer first keeps Run from starting again on a later tick; Close ends the
        /// form once Run returns.
        /// </summary>
        private void Timer1_Tick1(object sender, EventArgs e)
        {
            this.Timer1.Enabled = false;
            this.Run();
            this.Close();
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null) components.Dispose();
            base.Dispose(Disposing);
        }

        #region Functions that Run from the INI file.

        /// <summary>
        /// Does nothing unless argument 2 turned logging on. Each call opens the file, appends one
        /// line of date-time, CN_Job_No and message separated by " , ", and closes it, appending if
        /// the file exists and creating it otherwise. Until ReadIniFile sets CN_Job_No it is null,
        /// which string.Concat treats as empty, so early messages go to a file named .log in
        /// strReviewedPath.
        /// </summary>
        internal void AppendLog(string str)
        {
            if (blnLogActions)
            {
                Borland.Delphi.Text logFile = null;

                Borland.Delphi.Units.System.AssignFile(ref logFile, string.Concat(strReviewedPath, CN_Job_No, ".log"));
                
                strLogFile = string.Concat(strReviewedPath, CN_Job_No, ".log");
                string path = strLogFile;
                bool fileExists = global::System.IO.File.Exists(path);
                if (fileExists)
                {
                    Borland.Delphi.Units.System.Append(logFile); 
                }
                else
                {
                    Borland.Delphi.Units.System.Rewrite(logFile); 
                }

                Borland.Delphi.TDateTime dt = Borland.Delphi.TDateTime.Now();
                // Width 0 adds no padding. WriteWideString returns the Text so WriteLn can follow,
                // and WriteLn flushes the line before CloseFile.
                logFile.WriteWideString(string.Concat(
                        Borland.Vcl.Units.SysUtils.DateTimeToStr(dt), " , ",
                        CN_Job_No,
                        " , ", str), 0).WriteLn();
                Borland.Delphi.Units.System.CloseFile(logFile); 
            }
        }

        /// <summary>
        /// Reads three values from section Reviewed, each defaulting to an empty string. On any
        /// exception the message is stored in ErrorMsg and logged rather than rethrown, so Run
        /// carries on with whatever fields were already set.
        /// </summary>
        internal void ReadIniFile(string strFile)
        {
            try
            {
                Borland.Vcl.TIniFile IniFile = new Borland.Vcl.TIniFile(strFile);

                MM_Job_No = IniFile.ReadString("Reviewed", "MM_Job_No", "");
                CN_Job_No = IniFile.ReadString("Reviewed", "CN_Job_No", "");
                CDA_File_Name = IniFile.ReadString("Reviewed", "CDA_File_Name", "");
                
                // Make sure the CDA File Name does not have a path
                string filename = CDA_File_Name;
                // Backslashes become the platform separator first, so GetFileName strips any
                // folder part on any platform; sub\doc.xml becomes doc.xml. The file is then
                // looked for only in strReviewedPath.
                string filename1 = global::System.IO.Path.GetFileName(filename.Replace('\\', global::System.IO.Path.DirectorySeparatorChar));
                CDA_File_Name = filename1;
                
                IniFile.Free();
            }
            catch (Exception e)
            {
                Exception e1 = e;
                ErrorMsg = e1.Message;
                AppendLog(e1.Message);
            }
        }

        internal void Run()
        {
            try
            {
                string filename = null;
                if (Borland.Delphi.Units.System.StringCompare(Borland.Delphi.Units.System.ParamStr(1), "") != 0)
                {
                    filename = Borland.Delphi.Units.System.ParamStr(1);
                }

                // See if we need to log the operations...
                if (Borland.Delphi.Units.System.StringCompare(Borland.Delphi.Units.System.ParamStr(2), "True") == 0)
                {
                    blnLogActions = true;
                }
                
                // Determine the path of the file
                strReviewedPath = Borland.Vcl.Units.SysUtils.ExtractFilePath(filename);
                
                // The functions object gets the request file's folder; SubmitReviewed later asks
                // it for the job control service.
                frmWelreVanFunc = new uWelreVanFunc.uWelreVanFunctions(strReviewedPath);
                
                string didFileName;
                string newFileName;
                
                string filename1 = global::System.IO.Path.GetFileName(filename);
                didFileName = filename1;
                // Keeps the name up to the first dot, so job.req.ini becomes job and the working
                // file is job.inprocess in the same folder.
                didFileName = Borland.Delphi.Units.System.Copy(didFileName, 1, Borland.Delphi.Units.System.Pos(".", didFileName) - 1);
                didFileName = String.Concat(strReviewedPath, didFileName, ".inprocess");

                // See if the file Exists...
                bool fileExists = System.IO.File.Exists(filename);
                // A missing request file returns at once, so no log line, no .done file and no
                // "Process complete" line are written.
                if (!fileExists)
                {
                    return;
                }

                // Any leftover .inprocess file is deleted before the rename takes that name, and
                // the request is then read from its new name.
                Borland.Vcl.Units.SysUtils.DeleteFile(didFileName);
                Borland.Vcl.Units.SysUtils.RenameFile(filename, didFileName);

                // Get the parameters from the INI file
                newFileName = didFileName;
                
                ReadIniFile(newFileName);

                // Now call Agent API...
                AppendLog("Opening " + newFileName);
                // SubmitReviewed already writes a .done file, and the one written below replaces
                // it, now with the returned value as MM_Job_No. An empty result or "nil" gives
                // Status 1; any other job number gives Status 0.
                MM_Job_No = SubmitReviewed();
                
                AppendLog("Creating .done file...");
                if (Borland.Delphi.Units.System.StringCompare(MM_Job_No, "") == 0
                    || Borland.Delphi.Units.System.StringCompare(MM_Job_No, "nil") == 0)
                {
                    WriteIniFile(strReviewedPath + CN_Job_No + ".done", "1");
                }                
                else
                {
                    WriteIniFile(strReviewedPath + CN_Job_No + ".done", "0");
                }
            }
            catch (Exception e)
            {
                Exception e1 = e;
                ErrorMsg = e1.Message;
                // Any exception still produces a .done file with Status 1 and the message in
                // ErrorMsg.
                WriteIniFile(strReviewedPath + CN_Job_No + ".done", "1");
                AppendLog(e1.Message);
            }
            AppendLog("Process complete");
        }

        /// <summary>
        /// Writes the four values into strFile plus .tmp, then deletes strFile and renames the
        /// temporary file onto it after Free, so the target name is taken over in one rename.
        /// ErrorMsg keeps its default null unless an earlier step stored a message.
        /// </summary>
        internal void WriteIniFile(string strFile, string strStatus)
        {
            try
            {
                string TmpReviewedFile = String.Concat(strFile, ".tmp");
                
                Borland.Vcl.TIniFile FoundIniFile = new Borland.Vcl.TIniFile(TmpReviewedFile);

                FoundIniFile.WriteString("Reviewed", "MM_Job_No", MM_Job_No);
                FoundIniFile.WriteString("Reviewed", "CN_Job_No", CN_Job_No);
                FoundIniFile.WriteString("Reviewed", "Status", strStatus);
                FoundIniFile.WriteString("Reviewed", "ErrorMsg", ErrorMsg);
                
                FoundIniFile.Free();

                Borland.Vcl.Units.SysUtils.DeleteFile(strFile);
                Borland.Vcl.Units.SysUtils.RenameFile(TmpReviewedFile, strFile);
            }
            catch (Exception e)
            {
                Exception e1 = e;
                ErrorMsg = e1.Message;
                AppendLog(e1.Message);
            }
        }
        #endregion

        /// <summary>
        /// The timer only ticks once the form's message loop runs, so Run starts after the form is
        /// created, not inside the constructor.
        /// </summary>
        public FormWelreVan()
        {
            InitializeComponent();
            
            Timer1.Enabled = true;
        }

        #region MM Submit Reviewed Call.

        /// <summary>
        /// Returns the new job number on success, "nil" when the service returns no ObjectId, and
        /// an empty string when anything throws. Each of these paths also writes the .done file
        /// with Status 0 or 1.
        /// </summary>
        public string SubmitReviewed()
        {
            WSJobControlImplService frmMMJobControl = null;

            XmlDocument xmldoc;
            XmlTextReader xmlRead;
            CdsDocument xmlCDSDoc;
            string newJobNo;
            
            try
            {
                // The service comes from the functions object built in Run. The remote job id is
                // built from MM_Job_No read from the request file and is used by both
                // saveEditedDocument and finalizeJob.
                frmMMJobControl = frmWelreVanFunc.OpenJobControlService();

                // Create WelreVan Job Id
                ObjectId rmtJobId = ObjectIdTools.construct(MM_Job_No);

                // Read the XML file and create a CDS Document
                AppendLog("Reading CDA File: " + strReviewedPath + CDA_File_Name);

                xmldoc = new XmlDocument();
                xmlRead = new XmlTextReader(strReviewedPath + CDA_File_Name);
                xmlRead.WhitespaceHandling = WhitespaceHandling.None;
                // With XmlResolver null, external DTDs and entities referenced by the file are not
                // fetched. WhitespaceHandling.None drops whitespace-only nodes, so OuterXml below
                // carries no formatting whitespace.
                xmlRead.XmlResolver = null;
                xmldoc.Load(xmlRead);

                // Create the CDS Document to upload to WELREVAN
                xmlCDSDoc = new CdsDocument();
                // The whole document is sent as one XML string.
                xmlCDSDoc.content = xmldoc.OuterXml;

                AppendLog("Uploading CDA File: " + strReviewedPath + CDA_File_Name);
                
                // Submit the CDA XML File
                ObjectId objId = frmMMJobControl.saveEditedDocument(rmtJobId, xmlCDSDoc);
                
                if (objId != null)
                {
                    // Get the new Job Id number from the return object
                    newJobNo = ObjectIdTools.toString(objId);
                    
                    // The original job, not the new one, is finalized, and only after a non-null
                    // ObjectId came back.
                    frmMMJobControl.finalizeJob(rmtJobId);
                    WriteIniFile(strReviewedPath + CN_Job_No + ".done", "0");
                }
                else
                {
                    newJobNo = "nil";
                    ErrorMsg = "No new job id assigned.";
                    WriteIniFile(strReviewedPath + CN_Job_No + ".done", "1");	
                }
            }
            catch (Exception e)
            {
                Exception e1 = e;
                newJobNo = "";
                ErrorMsg = e1.Message;
                AppendLog(e1.Message);
                
                // Write the done file
                WriteIniFile(strReviewedPath + CN_Job_No + ".done", "1");	
            }
            
            // frmMMJobControl is still null here if OpenJobControlService threw.
            Borland.Delphi.TObjectHelper.Free(frmMMJobControl);
            return newJobNo;
        }

        #endregion

        static FormWelreVan()
        {
            // Forces the MM_SubmitReviewed unit's class constructor before the form is first used.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::MM_SubmitReviewed.Units.MM_SubmitReviewed).TypeHandle);
        }

        /// <summary>
        /// Class-reference object for the form; CreateObject builds a new FormWelreVan, whose
        /// constructor starts the timer.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class FormClass : Borland.Delphi.TClass
        {
            public static FormClass Instance = new FormClass();
            public FormClass()
            {
                FInstanceTypeHandle = typeof(FormWelreVan).TypeHandle;
            }
            
            static FormClass()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FormWelreVan).TypeHandle);
            }
            
            public virtual object CreateObject()
            {
                object result = new FormWelreVan();
                return result;
            }
        }
    }
}

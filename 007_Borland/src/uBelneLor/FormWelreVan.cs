/*
 * Runs a one-shot, hidden job processor: the form starts minimized and off the taskbar, and its
 * timer's first tick calls Run and then closes the form. Run takes a job file path and a logging
 * flag from the command line, renames the job file to .inprocess, and loads its [Jobs] keys
 * through ReadIniFile. It then creates any missing customer, facility, department and author
 * records through the uWelreVanFunctions object, retrying each creation. Next it sets the author's
 * status, reads the author quality, and calls SubmitAudio to upload the audio and save the job.
 * Results go through WriteIniFile into a .done file with Status 1 or 0, while AppendLog adds
 * timestamped lines to a per-job .log file when logging is on.
 */
using System;
using System.ComponentModel;

using Borland.Delphi;
using Borland.Vcl;
using SyteLio;

namespace uBelneLor
{
    public class FormWelreVan : System.Windows.Forms.Form
    {
        /// <summary>
        /// Class reference for FormWelreVan: it records the type handle and creates new form
        /// instances.
        /// </summary>
        public class MetaFormWelreVan : Borland.Delphi.TClass
        {
            // constants & fields
            public static MetaFormWelreVan Instance = new MetaFormWelreVan();
            // constructors & destructors
            public MetaFormWelreVan()
            {
                // Stores FormWelreVan's type handle so this class reference stands for that form
                // type.
                FInstanceTypeHandle = typeof(FormWelreVan).TypeHandle;
            }
            static MetaFormWelreVan()
            {
                // Forces FormWelreVan's static constructor to run first, which in turn runs the
                // uBelneLor unit's class constructor.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FormWelreVan).TypeHandle);
            }
            // methods
            public virtual object CreateInstance()
            {
                // The form's constructor enables Timer1, so building an instance also sets up the
                // single job run on the first tick.
                var form = new FormWelreVan();
                return form;
            }
        }
        /// <summary>
        /// Job, provider, patient and organisation values loaded by ReadIniFile from the job file's
        /// [Jobs] section; Run passes the MM_ number fields by ref to the create calls, and several
        /// are written back to the .done file.
        /// </summary>
        internal string MM_Provider_Code;
        internal string CN_Provider_Code;
        internal string Provider_FName;
        internal string Provider_MInit;
        internal string Provider_LName;
        internal string Provider_Title;
        internal string Minimum_Provider_Quality;
        internal string Author_Trainee;
        internal string MM_Job_No;
        internal string CN_Job_No;
        internal string Audio_File_Name;
        internal string Audio_Type;
        internal string Patient_FName;
        internal string Patient_MInit;
        internal string Patient_LName;
        internal string Patient_Title;
        internal string MM_Company_No;
        internal string MM_Customer_No;
        internal string MM_Facility_No;
        internal string MM_Department_No;
        internal string CN_Serial_No;
        internal string CN_Serial_Name;
        internal string CN_Site_Code;
        internal string CN_Site_Name;
        internal string CN_Department_Code;
        /// <summary>
        /// Last error text: Run clears it at the start, each failing step sets it, and WriteIniFile
        /// stores it as the ErrorMsg key.
        /// </summary>
        internal string ErrorMsg;
        /// <summary>
        /// Author quality as text, set by Run from getAuthorQuality and written to the .done file.
        /// </summary>
        internal string MM_Provider_Quality;
        /// <summary>
        /// True only when the second command-line argument is exactly "True"; while it is false
        /// AppendLog does nothing.
        /// </summary>
        internal bool blnLogActions;
        /// <summary>
        /// Service helper built in Run from JobsPath; all record lookups, creations and service
        /// connections go through it, and Run reads its ErrorMsg after each lookup to decide
        /// whether to stop.
        /// </summary>
        internal uWelreVanFunc.uWelreVanFunctions frmWelreVanFunc;
        /// <summary>
        /// Directory of the job file with its trailing separator, e.g. C:\jobs\ for
        /// C:\jobs\12345.job; it prefixes the .log, .inprocess, .done and audio file names.
        /// </summary>
        internal string JobsPath;
        /// <summary>
        /// Set in Run from Author_Trainee; when true, SubmitAudio saves the job but does not start
        /// it.
        /// </summary>
        internal bool blnTrainee;
        internal string MM_Worktype_Code;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer Timer1;
        /// <summary>
        /// Timer1 is owned by components, so Dispose releases it; its Interval stays at the
        /// default, so the first tick comes soon after the form starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // FormWelreVan
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 70);
            this.Name = "FormWelreVan";
            this.ShowInTaskbar = false;
            this.Text = "BelneLor";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.FormWelreVan_Load);
        }
        private void Timer1_Tick(object sender, System.EventArgs e)
        {
            // Turning the timer off before Run keeps the tick from firing again, so the job is
            // handled once.
            Timer1.Enabled = false;
            Run();
            // Close runs after Run in every case, including early returns and handled errors.
            this.Close();
        }
        private void FormWelreVan_Load(object sender, System.EventArgs e)
        {
        }
        protected override void Dispose(bool Disposing)
        {
            // components owns Timer1, so disposing the container also releases the timer.
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }
        internal void AppendLog(string str)
        {
            Text LogFile;
            // With blnLogActions false the call has no effect at all.
            if (blnLogActions)
            {
                // Log path is JobsPath + job number + .log, e.g. C:\jobs\12345.log; while JobsPath
                // is still unset, String.Concat treats it as empty and the name has no directory.
                string LogFileName = String.Concat(JobsPath, CN_Job_No, ".log");
                Borland.Delphi.Units.System.AssignFile(out LogFile, LogFileName);
                // Existing logs are opened for appending and new ones are created with Rewrite;
                // each IOResult call reads and clears the I/O error status left by the step before
                // it, and its value is ignored.
                if (System.IO.File.Exists(LogFileName))
                {
                    Borland.Delphi.Units.System.Append(LogFile);
                    Borland.Delphi.Units.System.IOResult();
                }
                else
                {
                    Borland.Delphi.Units.System.Rewrite(LogFile);
                    Borland.Delphi.Units.System.IOResult();
                }
                TDateTime Now = TDateTime.Now();
                // Writes one line in the form "<date time> , <job number> , <message>" and ends it
                // with WriteLn.
                LogFile.WriteWideString(String.Concat(Borland.Vcl.Units.SysUtils.DateTimeToStr(Now), " , ", CN_Job_No, " , ", str), 0).WriteLn();
                Borland.Delphi.Units.System.IOResult();
                // The file is closed on every call, so each entry opens and closes the log again.
                Borland.Delphi.Units.System.CloseFile(LogFile);
                Borland.Delphi.Units.System.IOResult();
            }
        }
        /// <summary>
        /// Reads each job value from the [Jobs] section of strFile with an empty default, except
        /// the patient first and last names, which default to "Unknown" and "Patient".
        /// </summary>
        internal void ReadIniFile(string strFile)
        {
            TIniFile inf;
            try
            {
                inf = new TIniFile(strFile);
                MM_Provider_Code = inf.ReadString("Jobs", "MM_Provider_Code", "");
                CN_Provider_Code = inf.ReadString("Jobs", "CN_Provider_Code", "");
                Provider_FName = inf.ReadString("Jobs", "Provider_FName", "");
                Provider_MInit = inf.ReadString("Jobs", "Provider_MInit", "");
                Provider_LName = inf.ReadString("Jobs", "Provider_LName", "");
                Provider_Title = inf.ReadString("Jobs", "Provider_Title", "");
                Minimum_Provider_Quality = inf.ReadString("Jobs", "Minimum_Provider_Quality", "");
                Author_Trainee = inf.ReadString("Jobs", "Author_Trainee", "");
                // Run has already set CN_Job_No from the file name, so the file's own CN_Job_No is
                // used only when that gave an empty string, e.g. for a name with no dot.
                if (String.IsNullOrEmpty(CN_Job_No))
                    CN_Job_No = inf.ReadString("Jobs", "CN_Job_No", "");
                Audio_File_Name = inf.ReadString("Jobs", "Audio_File_Name", "");
                // Backslashes become the platform separator so that GetFileName strips any
                // directory: D:\rec\a.wav becomes a.wav, which SubmitAudio later joins to
                // JobsPath.
                Audio_File_Name = System.IO.Path.GetFileName(Audio_File_Name.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                Audio_Type = inf.ReadString("Jobs", "Audio_Type", "");
                Patient_FName = inf.ReadString("Jobs", "Patient_FName", "Unknown");
                Patient_MInit = inf.ReadString("Jobs", "Patient_MInit", "");
                Patient_LName = inf.ReadString("Jobs", "Patient_LName", "Patient");
                Patient_Title = inf.ReadString("Jobs", "Patient_Title", "");
                MM_Company_No = inf.ReadString("Jobs", "MM_Company_No", "");
                MM_Customer_No = inf.ReadString("Jobs", "MM_Customer_No", "");
                MM_Facility_No = inf.ReadString("Jobs", "MM_Facility_No", "");
                MM_Department_No = inf.ReadString("Jobs", "MM_Department_No", "");
                CN_Serial_No = inf.ReadString("Jobs", "CN_Serial_No", "");
                CN_Serial_Name = inf.ReadString("jobs", "CN_Serial_Name", "");
                CN_Site_Code = inf.ReadString("Jobs", "CN_Site_Code", "");
                CN_Site_Name = inf.ReadString("jobs", "CN_Site_Name", "");
                CN_Department_Code = inf.ReadString("jobs", "CN_Department_Code", "");
                // After trimming, a site code of only spaces counts as empty when Run decides
                // whether to create a facility.
                CN_Site_Code = Borland.Vcl.Units.SysUtils.Trim(CN_Site_Code);
                CN_Department_Code = Borland.Vcl.Units.SysUtils.Trim(CN_Department_Code);
                MM_Worktype_Code = inf.ReadString("Jobs", "MM_Worktype_Code", "");
                inf.Free();
            }
            catch (Exception E)
            {
                // On any exception the fields read so far keep their values and Free is skipped;
                // Run does not check ErrorMsg afterwards and goes on with whatever was loaded.
                Exception e = E;

                ErrorMsg = e.Message;
                AppendLog(e.Message);
            }
        }
        /// <summary>
        /// Each failure before SubmitAudio writes the .done file with Status 1 and returns, which
        /// skips the final "Process complete" entry; only normal completion and the catch path
        /// reach it.
        /// </summary>
        internal void Run()
        {
            ErrorMsg = "";
            try
            {
                {
                    string JobFileName = "";
                    // An empty first argument leaves JobFileName empty, and the File.Exists check
                    // below then ends the run.
                    if (!String.IsNullOrEmpty(Borland.Delphi.Units.System.ParamStr(1)))
                        JobFileName = Borland.Delphi.Units.System.ParamStr(1);
                    if (Borland.Delphi.Units.System.ParamStr(2) == "True")
                        blnLogActions = true;
                    else
                        blnLogActions = false;
                    CN_Job_No = System.IO.Path.GetFileName(JobFileName);
                    // Keeps the text before the first dot: 12345.job gives 12345 and a.b.job gives
                    // a; with no dot, Pos returns 0 and Copy with length -1 yields an empty
                    // string.
                    CN_Job_No = Borland.Delphi.Units.System.Copy(CN_Job_No, 1, Borland.Delphi.Units.System.Pos(".", CN_Job_No) - 1);
                    // This entry is written before JobsPath is set, so its log file name has no
                    // directory.
                    AppendLog("Beginning process...");
                    JobsPath = Borland.Vcl.Units.SysUtils.ExtractFilePath(JobFileName);
                    frmWelreVanFunc = new uWelreVanFunc.uWelreVanFunctions(JobsPath);
                    var BaseFileName = System.IO.Path.GetFileName(JobFileName);
                    var RenamedFile = BaseFileName;
                    RenamedFile = Borland.Delphi.Units.System.Copy(RenamedFile, 1, Borland.Delphi.Units.System.Pos(".", RenamedFile) - 1);
                    // E.g. C:\jobs\12345.job becomes C:\jobs\12345.inprocess.
                    RenamedFile = String.Concat(JobsPath, RenamedFile, ".inprocess");
                    // A missing job file ends the run here, before any rename and without a .done
                    // file.
                    if (!System.IO.File.Exists(JobFileName))
                    {
                        return;
                    }
                    // Any earlier .inprocess file for this job is deleted so the rename can take
                    // its name; after the rename the original job file name no longer exists.
                    Borland.Vcl.Units.SysUtils.DeleteFile(RenamedFile);
                    Borland.Vcl.Units.SysUtils.RenameFile(JobFileName, RenamedFile);
                    var FileName = RenamedFile;
                    ReadIniFile(FileName);
                    AppendLog(String.Concat("Opening ", FileName));
                    // Each of the four record steps runs only when its MM_ value is empty after
                    // reading the job file.
                    if (String.IsNullOrEmpty(MM_Customer_No))
                    {
                        AppendLog(String.Concat("Creating customer: ", CN_Serial_No));
                        // nAttempt counts calls: the first call plus up to two retries 5 seconds
                        // apart, so at most three calls and about 10 seconds of waiting.
                        int nAttempt = 1;
                        ObjectId Customer = frmWelreVanFunc.CreateCustomer(CN_Serial_No, CN_Serial_Name, ref MM_Customer_No);
                        while (Customer == null && nAttempt < 3)
                        {
                            AppendLog("Failed to create customer.  Retrying...");
                            System.Threading.Thread.Sleep(5000);
                            Customer = frmWelreVanFunc.CreateCustomer(CN_Serial_No, CN_Serial_Name, ref MM_Customer_No);
                            nAttempt = nAttempt + 1;
                        }
                        // A null result after the last attempt ends the job with Status 1, with
                        // the helper's ErrorMsg added to the message.
                        if (Customer == null)
                        {
                            ErrorMsg = String.Concat("Failed to create the MM customer number: ", frmWelreVanFunc.ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                    }
                    // Facility creation also needs a site code; with CN_Site_Code empty this step
                    // is skipped even when MM_Facility_No is empty.
                    if (String.IsNullOrEmpty(MM_Facility_No) && !String.IsNullOrEmpty(CN_Site_Code))
                    {
                        AppendLog(String.Concat("Creating facility: ", CN_Site_Code));
                        int nAttempt = 1;
                        AppendLog(String.Concat("Calling frmWelreVanFunc.GetCustomerID(", CN_Serial_No, ")"));
                        // The customer is looked up by serial number rather than taken from the
                        // step above, so this also works when MM_Customer_No came from the job
                        // file.
                        ObjectId Customer = frmWelreVanFunc.GetCustomerID(CN_Serial_No);
                        AppendLog(String.Concat("GetCustomerID = ", ObjectIdTools.toString(Customer)));
                        // Lookup failure is judged by frmWelreVanFunc.ErrorMsg, not by the
                        // returned ID.
                        if (!String.IsNullOrEmpty(frmWelreVanFunc.ErrorMsg))
                        {
                            ErrorMsg = String.Concat("GetCustomerID error: ", frmWelreVanFunc.ErrorMsg);
                            AppendLog(ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                        AppendLog(String.Concat("Calling CreateFacility(", ObjectIdTools.toString(Customer), ", ", CN_Site_Code, ", ", CN_Site_Name, ", ", MM_Facility_No, ")"));
                        ObjectId Facility = frmWelreVanFunc.CreateFacility(Customer, CN_Site_Code, CN_Site_Name, ref MM_Facility_No);
                        AppendLog(String.Concat("FacilityID = ", ObjectIdTools.toString(Facility)));
                        // Same three-call limit as the customer step; the log line above shows
                        // only the first attempt's result.
                        while (Facility == null && nAttempt < 3)
                        {
                            AppendLog("Failed to create facility.  Retrying...");
                            System.Threading.Thread.Sleep(5000);
                            Facility = frmWelreVanFunc.CreateFacility(Customer, CN_Site_Code, CN_Site_Name, ref MM_Facility_No);
                            nAttempt = nAttempt + 1;
                        }
                        if (Facility == null)
                        {
                            ErrorMsg = String.Concat("Failed to create the MM facility number: ", frmWelreVanFunc.ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                    }
                    if (String.IsNullOrEmpty(MM_Department_No))
                    {
                        AppendLog(String.Concat("Creating department: ", CN_Department_Code));
                        int nAttempt = 1;
                        // The facility is found by serial number and site code; the site code may
                        // be empty here when the facility step was skipped.
                        var Facility = frmWelreVanFunc.GetFacilityID(CN_Serial_No, CN_Site_Code);
                        if (!String.IsNullOrEmpty(frmWelreVanFunc.ErrorMsg))
                        {
                            ErrorMsg = String.Concat("GetFacilityID error: ", frmWelreVanFunc.ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                        ObjectId Department = frmWelreVanFunc.CreateDepartment(Facility, CN_Department_Code, ref MM_Department_No);
                        while (Department == null && nAttempt < 3)
                        {
                            AppendLog("Failed to create department.  Retrying...");
                            System.Threading.Thread.Sleep(5000);
                            Department = frmWelreVanFunc.CreateDepartment(Facility, CN_Department_Code, ref MM_Department_No);
                            nAttempt = nAttempt + 1;
                        }
                        if (Department == null)
                        {
                            ErrorMsg = String.Concat("Failed to create the MM department: ", frmWelreVanFunc.ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                    }
                    if (String.IsNullOrEmpty(MM_Provider_Code))
                    {
                        AppendLog(String.Concat("Create author: ", CN_Provider_Code));
                        int nAttempt = 1;
                        // The department is found by serial number, site code and department code,
                        // and the new author is created under it.
                        var Department = frmWelreVanFunc.GetDepartmentID(CN_Serial_No, CN_Site_Code, CN_Department_Code);
                        if (!String.IsNullOrEmpty(frmWelreVanFunc.ErrorMsg))
                        {
                            ErrorMsg = String.Concat("GetDepartmentID error: ", frmWelreVanFunc.ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                        // The ref argument is typed object, so the code is boxed in ProviderCode
                        // and read back with "as string", which yields null if anything other than
                        // a string comes back.
                        object ProviderCode = MM_Provider_Code;
                        ObjectId Author = frmWelreVanFunc.CreateAuthorProfile(Department, CN_Provider_Code, Provider_FName, Provider_MInit, Provider_LName, Provider_Title, ref ProviderCode);
                        MM_Provider_Code = ProviderCode as string;
                        // This entry is logged after the first attempt even when Author is null.
                        AppendLog(String.Concat("Author ID created: ", MM_Provider_Code));
                        while (Author == null && nAttempt < 3)
                        {
                            AppendLog("Failed to create author.  Retrying...");
                            System.Threading.Thread.Sleep(5000);
                            // Each retry starts from the code left by the previous attempt.
                            ProviderCode = MM_Provider_Code;
                            Author = frmWelreVanFunc.CreateAuthorProfile(Department, CN_Provider_Code, Provider_FName, Provider_MInit, Provider_LName, Provider_Title, ref ProviderCode);
                            MM_Provider_Code = ProviderCode as string;
                            nAttempt = nAttempt + 1;
                        }
                        if (Author == null)
                        {
                            ErrorMsg = String.Concat("Failed to create the MM provider number: ", frmWelreVanFunc.ErrorMsg);
                            WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                            return;
                        }
                    }
                    AppendLog("Retrieving doctor quality...");
                    // An author code is needed from here on, whether it came from the job file or
                    // from the create step.
                    if (String.IsNullOrEmpty(MM_Provider_Code))
                    {
                        ErrorMsg = "MM_Provider_Code is nil in BelneLor";
                        WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                        return;
                    }
                    var objAuthor = ObjectIdTools.construct(MM_Provider_Code);
                    if (objAuthor == null)
                    {
                        ErrorMsg = "objAuthor is nil after call to ObjectIDTools.Construct";
                        WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                        return;
                    }
                    var ac = frmWelreVanFunc.OpenAuthorControlService();
                    AppendLog("Setting author priviledges...");
                    // Only the exact text "1" marks a trainee (Quality status, blnTrainee true);
                    // any other value, including empty, gives Veteran status.
                    if (Author_Trainee == "1")
                    {
                        ac.setAuthorStatus(objAuthor, AuthorStatus.Quality);
                        blnTrainee = true;
                    }
                    else
                    {
                        ac.setAuthorStatus(objAuthor, AuthorStatus.Veteran);
                        blnTrainee = false;
                    }
                    var provQ = ac.getAuthorQuality(objAuthor);
                    // ffGeneral with 15 digits gives the shortest general form, e.g. 0.85 stays
                    // "0.85" and 90 becomes "90".
                    var qual = Borland.Vcl.Units.SysUtils.FloatToStrF(provQ, TFloatFormat.ffGeneral, 15, 0);
                    MM_Provider_Quality = qual;
                    // The author control service is released before the upload, and SubmitAudio
                    // opens its own services.
                    TObjectHelper.Free(ac);
                    AppendLog("Uploading audio...");
                    MM_Job_No = SubmitAudio();
                    AppendLog("Creating .DONE file...");
                    // SubmitAudio returns an empty string on any failure, so Status is 1 when no
                    // job number came back and 0 otherwise.
                    if (String.IsNullOrEmpty(MM_Job_No))
                        WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                    else
                        WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "0");
                }
            }
            catch (Exception E)
            {
                // An exception in any step above still produces a .done file with Status 1; the
                // message is logged after it, then "Process complete" follows.
                Exception e = E;

                ErrorMsg = e.Message;
                WriteIniFile(String.Concat(JobsPath, CN_Job_No, ".done"), "1");
                AppendLog(e.Message);
            }
            AppendLog("Process complete");
        }
        /// <summary>
        /// Writes the result fields and strStatus to strFile.tmp, then deletes strFile and renames
        /// the temp file to it, so the .done name appears only after its content is fully written.
        /// </summary>
        internal void WriteIniFile(string strFile, string strStatus)
        {
            TIniFile inf;
            try
            {
                var tempName = String.Concat(strFile, ".tmp");
                inf = new TIniFile(tempName);
                inf.WriteString("Jobs", "MM_Job_No", MM_Job_No);
                inf.WriteString("Jobs", "CN_Job_No", CN_Job_No);
                inf.WriteString("Jobs", "Status", strStatus);
                inf.WriteString("Jobs", "CN_Provider_Code", CN_Provider_Code);
                inf.WriteString("Jobs", "MM_Provider_Code", MM_Provider_Code);
                inf.WriteString("Jobs", "MM_Provider_Quality", MM_Provider_Quality);
                inf.WriteString("Jobs", "MM_Customer_No", MM_Customer_No);
                inf.WriteString("Jobs", "MM_Facility_No", MM_Facility_No);
                inf.WriteString("Jobs", "MM_Department_No", MM_Department_No);
                inf.WriteString("Jobs", "Minimum_Provider_Quality", Minimum_Provider_Quality);
                inf.WriteString("Jobs", "ErrorMsg", ErrorMsg);
                inf.Free();
                Borland.Vcl.Units.SysUtils.DeleteFile(strFile);
                Borland.Vcl.Units.SysUtils.RenameFile(tempName, strFile);
            }
            catch (Exception E)
            {
                Exception e = E;

                // On failure the write error replaces ErrorMsg and is logged, and the caller gets
                // no other signal.
                ErrorMsg = e.Message;
                AppendLog(e.Message);
            }
        }
        public FormWelreVan()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Enabling the timer here means each new instance handles its job once it starts
            // getting ticks.
            Timer1.Enabled = true;
        }
        /// <summary>
        /// Uploads the job's audio file under the author's id, saves a job that links it with the
        /// patient name and optional worktype, starts it unless the author is a trainee, and
        /// returns the new job id as text, or an empty string on any exception.
        /// </summary>
        public string SubmitAudio()
        {
            Job jb;
            JobInfo ji;
            ObjectId media = null;
            string s;
            ObjectId oidSession;
            JobStatus jbstatus;
            WSJobControlImplService jbcontrol = default;
            WSAuthorControlImplService authorcontrol = default;
            MediaTools theMediaService = null;
            try
            {
                jbcontrol = null;
                authorcontrol = null;
                theMediaService = null;
                jbcontrol = frmWelreVanFunc.OpenJobControlService();
                authorcontrol = frmWelreVanFunc.OpenAuthorControlService();
                // The author's id built from MM_Provider_Code serves both as the upload's session
                // argument and as the job's author.
                oidSession = ObjectIdTools.construct(MM_Provider_Code);
                var extid = CN_Job_No;
                AppendLog(String.Concat("Uploading audio file: ", Audio_File_Name));
                theMediaService = frmWelreVanFunc.OpenMediaService();
                // Audio_Type must exactly match one of five case-sensitive names; GSM_WAV maps to
                // the WAV_GSM610 format.
                if (Audio_Type == "WAV")
                    media = theMediaService.uploadAudio(String.Concat(JobsPath, Audio_File_Name), MediaTools.WAV, oidSession, extid);
                if (Audio_Type == "WAV_ADPCM")
                    media = theMediaService.uploadAudio(String.Concat(JobsPath, Audio_File_Name), MediaTools.WAV_ADPCM, oidSession, extid);
                if (Audio_Type == "OLYMPUS_DSS")
                    media = theMediaService.uploadAudio(String.Concat(JobsPath, Audio_File_Name), MediaTools.OLYMPUS_DSS, oidSession, extid);
                if (Audio_Type == "RHET32")
                    media = theMediaService.uploadAudio(String.Concat(JobsPath, Audio_File_Name), MediaTools.RHET32, oidSession, extid);
                if (Audio_Type == "GSM_WAV")
                    media = theMediaService.uploadAudio(String.Concat(JobsPath, Audio_File_Name), MediaTools.WAV_GSM610, oidSession, extid);
                // Any other type leaves media null, and this exception sends control to the catch,
                // which returns an empty string.
                if (media == null)
                    throw new Exception(String.Concat("No audio uploaded for Audio_Type: ", Audio_Type));
                AppendLog("Audio file uploaded successfully");
                AppendLog("Creating job...");
                jb = new Job();
                jb.externalId = CN_Job_No;
                jb.media = media;
                jb.author = oidSession;
                // Dictation time is taken from the local clock at submission.
                jb.dictationTime = TimeTools.construct(System.DateTime.Now);
                ji = new JobInfo();
                ji.patientName = EntityNameTools.construct(Patient_FName, Patient_MInit, Patient_LName, Patient_Title);
                // The worktype is attached only when the code is non-blank after trimming, and the
                // untrimmed code is the value stored.
                if (!String.IsNullOrEmpty(Borland.Vcl.Units.SysUtils.Trim(MM_Worktype_Code)))
                {
                    ji.worktype = new CodedValue();
                    ((SimpleCode)ji.worktype).code = MM_Worktype_Code;
                    ji.worktype.displayName = MM_Worktype_Code;
                    ((SimpleCode)ji.worktype).codeSystem = "WorktypeContext";
                    AppendLog(String.Concat("MM_Worktype_Code = ", ((SimpleCode)ji.worktype).code));
                }
                else
                {
                    AppendLog("MM_Worktype_Code = NIL");
                }
                jb.jobInfo = ji;
                AppendLog("Moving to WelreVan processing queue");
                jbstatus = jbcontrol.saveJob(jb);
                // Trainee jobs are saved but not started.
                if (!blnTrainee)
                    jbcontrol.startJob(jbstatus.jobId);
                s = ObjectIdTools.toString(jbstatus.jobId);
            }
            catch (Exception E)
            {
                Exception e = E;

                s = "";
                ErrorMsg = e.Message;
                AppendLog(e.Message);
            }
            // The services are released on both the success path and the error path.
            TObjectHelper.Free(jbcontrol);
            TObjectHelper.Free(theMediaService);
            TObjectHelper.Free(authorcontrol);
            return s;
        }
        /// <summary>
        /// Runs the uBelneLor unit's class constructor before the form type is first used.
        /// </summary>
        static FormWelreVan()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uBelneLor.Units.uBelneLor).TypeHandle);
        }
    }
}

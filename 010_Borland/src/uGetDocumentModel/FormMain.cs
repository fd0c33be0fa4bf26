/*
 * Fetches a document model for one job file named on the command line and reports the outcome in
 * files beside it. The form starts minimized and hidden from the taskbar; its constructor enables
 * Timer1, whose first tick disables the timer, calls Run once and closes the form. Run clears
 * stale .inprocess, .docModel and .done files, renames the job file to .inprocess, reads its ini
 * keys, queries the services from uWelreVanFunctions, writes the model content to .docModel and
 * then writes a .done ini with status 0, or status 1 after an exception. AppendLog records each
 * step in a per-job .log file.
 */
using uWelreVanFunc;
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace uGetDocumentModel
{
	[Borland.Delphi.TUnitName("uGetDocumentModel")]
	public class FormMain : System.Windows.Forms.Form
	{
		#region Borland Implementation

		/* "The class FormMain" */
		[System.Runtime.InteropServices.ComVisibleAttribute(false), System.CLSCompliantAttribute(false)]
		public class FormMainClass : Borland.Delphi.DelphiObjectClass
		{
			static FormMainClass() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FormMain).TypeHandle); 	}
			public FormMainClass() 
			{ 
				FInstanceTypeHandle = typeof(FormMain).TypeHandle; 
			}
			public static uGetDocumentModel.FormMain.FormMainClass Prototype  = new FormMain.FormMainClass();
			public virtual object CreateInstance ( ) // c'tor
			{
				object result = new FormMain();
				return result;
			}
		}
		#endregion

		#region field Strings

		/* "strict private var components: TComponent" */
		private System.ComponentModel.IContainer components;
		#endregion

		#region field TimerTimer1

		/* "strict private var Timer1: TTimer" */
		private System.Windows.Forms.Timer Timer1;
		#endregion
		#region field CN_Job_No

		/// <summary>
		/// The job file name up to its first '.', for example "12345" for "12345.job"; it names the
		/// .log and .done files.
		/// </summary>
		internal string CN_Job_No;
		#endregion
		#region field MM_Job_No

		/// <summary>
		/// Read from the [docmodel] section of the job file; Run turns it into the ObjectId for the
		/// job status query.
		/// </summary>
		internal string MM_Job_No;
		#endregion
		#region field MM_Worktype_Code

		/// <summary>
		/// Worktype code from the job file, sent as both code and displayName of the worktype
		/// value.
		/// </summary>
		internal string MM_Worktype_Code;
		#endregion
		#region field MM_DocModel_Desc

		/// <summary>
		/// Set as "code: displayName" of the returned model's worktype and written to the .done
		/// file.
		/// </summary>
		internal string MM_DocModel_Desc;
		#endregion
		#region field ErrorMsg

		/// <summary>
		/// Message of the last caught exception; WriteIniFile stores it under ErrorMsg.
		/// </summary>
		internal string ErrorMsg;
		#endregion
		#region field blnLogActions

		/// <summary>
		/// Set only from argument 2; while it is false, AppendLog writes nothing.
		/// </summary>
		internal bool blnLogActions;
		#endregion
		#region field frmWelreVanFunc

		internal uWelreVanFunc.uWelreVanFunctions frmWelreVanFunc;
		#endregion

		#region field Strings

		/* "public var strStatusPath : string" */
		public System.String strStatusPath;
		#endregion


		#region Methods

		#region Strict private methods

		/* "procedure TFormMain.InitializeComponent()" */
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 70);
			this.Name = "FormMain";
			this.ShowInTaskbar = false;
			this.Text = "MTGetDocumentModel";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
		}

		/* "procedure TFormMain.Timer1_Tick(sender: TObject; e: System.EventArgs)" */
		private void Timer1_Tick(object sender, System.EventArgs e)
		{
			// Disabling first keeps the timer from firing again, so Run executes only once before
			// Close ends the form.
			this.Timer1.Enabled = false;
			this.Run();
			this.Close();
		}
		#endregion

		#region Overrides

		/* "procedure TFormMain.Dispose(Disposing: System.Boolean)" */
		protected override void Dispose(System.Boolean Disposing)
		{
			// components owns Timer1, so disposing it disposes the timer as well.
			if (Disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(Disposing);
		}
		#endregion
		#region Strict private methods

		/* "procedure TFormMain.AppendLog(str: string)" */
		internal void AppendLog(System.String str)
		{
			Borland.Delphi.Text AppendLogFile = null;
			if (this.blnLogActions)
			{
				// The log path is the status directory plus the job number: C:\jobs\ and "12345"
				// give C:\jobs\12345.log.
				Borland.Delphi.Units.System.AssignFile(ref AppendLogFile, this.strStatusPath + this.CN_Job_No + ".log");
				// Append keeps earlier lines and Rewrite creates the file on first use; opening
				// and closing per message puts each entry on disk before the next step runs.
				if (System.IO.File.Exists(this.strStatusPath + this.CN_Job_No + ".log"))
				{
					Borland.Delphi.Units.System.Append(AppendLogFile);
					Borland.Delphi.Units.System.IOTest();
				}
				else
				{
					Borland.Delphi.Units.System.Rewrite(AppendLogFile);
					Borland.Delphi.Units.System.IOTest();
				}
				Borland.Delphi.TDateTime theTimestamp = Borland.Delphi.TDateTime.Now();
				// One line per call: timestamp, job number and message separated by " , ".
				AppendLogFile.WriteWideString(Borland.Vcl.Units.SysUtils.DateTimeToStr(theTimestamp) + " , " + this.CN_Job_No + " , " + str, 0).WriteLn();
				Borland.Delphi.Units.System.IOTest();
				Borland.Delphi.Units.System.CloseFile(AppendLogFile);
				Borland.Delphi.Units.System.IOTest();
			}
		}

		/* "procedure TFormMain.ReadIniFile(strFile: string)" */
		internal void ReadIniFile(System.String strFile)
		{
			try
			{
				Borland.Vcl.TIniFile theIniFile = new Borland.Vcl.TIniFile(strFile);
				// A job number taken from the file name wins; the ini value is used only when
				// CN_Job_No is still empty.
				if (Borland.Delphi.Units.System.WStrCmp(this.CN_Job_No, "") == 0)
				{
					this.CN_Job_No = theIniFile.ReadString("docmodel", "CN_Job_No", "");
				}
				this.MM_Job_No = theIniFile.ReadString("docmodel", "MM_Job_No", "");
				this.MM_Worktype_Code = theIniFile.ReadString("docmodel", "MM_Worktype_Code", "");
				theIniFile.Free();
			}
			catch (Exception e)
			{
				// Errors are logged and kept in ErrorMsg rather than raised, so Run carries on
				// with whatever keys were read.
				Borland.Delphi.Units.System.CurrentException = e;
				Exception theMsg = e;
				this.ErrorMsg = theMsg.Message;
				this.AppendLog(theMsg.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}

		/* "procedure TFormMain.Run()" */
		internal void Run()
		{
			SyteLio.CodedValue lWorktype;
            SyteLio.DocumentModel theModel;
			SyteLio.CodedValue lDomain;
			SyteLio.ObjectId MM_Job_ID;
			System.String theFile;
			SyteLio.WSDocumentModelRepositoryImplService doc;
			SyteLio.WSJobControlImplService job;

			System.String strFileName, FullFileName = null, strJobNo, strDocModelFile, theTempFile, strFullOutputFile, theDirectory = null;
			SyteLio.JobStatus theJobStatus;
			SyteLio.ObjectId theDocId;
			try
			{
					// Argument 1 is the job file path, and its directory becomes the status path
					// for the log and result files.
					if (Borland.Delphi.Units.System.WStrCmp(Borland.Delphi.Units.System.ParamStr(1), "") != 0)
					{
						FullFileName = Borland.Delphi.Units.System.ParamStr(1);
						this.strStatusPath = Borland.Vcl.Units.SysUtils.ExtractFilePath(Borland.Delphi.Units.System.ParamStr(1));
					}
					if (Borland.Delphi.Units.System.WStrCmp(Borland.Delphi.Units.System.ParamStr(2), "True") == 0)
					{
						this.blnLogActions = true;
					}
					strFileName = System.IO.Path.GetFileName(FullFileName);
					this.CN_Job_No = strFileName;
					// Copies up to the character before the first '.': in "12345.job" the '.' is
					// at position 6, so five characters, "12345", remain.
					this.CN_Job_No = Borland.Delphi.Units.System.Copy(this.CN_Job_No, 1, Borland.Delphi.Units.System.Pos(".", this.CN_Job_No) - 1);
					this.strStatusPath = Borland.Vcl.Units.SysUtils.ExtractFilePath(FullFileName);

					this.frmWelreVanFunc = new uWelreVanFunc.uWelreVanFunctions(this.strStatusPath);

					strFileName = System.IO.Path.GetFileName(FullFileName);
					strJobNo = strFileName;
					strJobNo = Borland.Delphi.Units.System.Copy(strJobNo, 1, Borland.Delphi.Units.System.Pos(".", strJobNo) - 1);
					strFullOutputFile = this.strStatusPath + strJobNo + ".inprocess";

					// A missing job file ends Run right after logging, with no .done file; the
					// return also skips the final "Process complete" log line.
					if (System.IO.File.Exists(FullFileName) == false)
					{
						this.AppendLog(FullFileName + " not found!");
						Borland.Delphi.Units.System.CurrentException = null;
						return;
					}

					//Delete output file if already exists...
					if (System.IO.File.Exists(strFullOutputFile) == true)
					{
						this.AppendLog(strFullOutputFile + " already exists.  Deleting file.");
						Borland.Vcl.Units.SysUtils.DeleteFile(strFullOutputFile);
					}

                    strFileName = System.IO.Path.GetFileName(FullFileName);
                    strDocModelFile = strFileName;
                    strDocModelFile = Borland.Delphi.Units.System.Copy(strDocModelFile, 1, Borland.Delphi.Units.System.Pos(".", strDocModelFile) - 1);
					strDocModelFile = this.strStatusPath + strDocModelFile + ".docModel";

					// Results left by an earlier run are removed, so only this run's output can be
					// seen.
					if (System.IO.File.Exists(strDocModelFile) == true)
					{
						this.AppendLog(strDocModelFile + " already exists.  Deleting file.");
						Borland.Vcl.Units.SysUtils.DeleteFile(strDocModelFile);
					}

					// Builds the .done path from the status path and job number: C:\jobs\12345.inprocess
					// gives C:\jobs\12345.done.
					theTempFile = this.strStatusPath + strJobNo;
					theTempFile = theTempFile + ".done";
					if (System.IO.File.Exists(theTempFile) == true)
					{
						this.AppendLog(theTempFile + " already exists.  Deleting file.");
						Borland.Vcl.Units.SysUtils.DeleteFile(theTempFile);
					}

					this.AppendLog("Renaming file from " + FullFileName + " to " + strFullOutputFile);
					// From here on the job exists only under the .inprocess name, which the later
					// steps read.
					Borland.Vcl.Units.SysUtils.RenameFile(FullFileName, strFullOutputFile);
					theFile = strFullOutputFile;
					theDirectory = Borland.Vcl.Units.SysUtils.ExtractFilePath(FullFileName);

                    this.AppendLog("Renamed file from " + FullFileName + " to " + strFullOutputFile);

					this.AppendLog("Opening " + theFile);
					// The renamed file is read as an ini file and supplies MM_Job_No and
					// MM_Worktype_Code.
					this.ReadIniFile(theFile);

					job = frmWelreVanFunc.OpenJobControlService();

					// The ObjectId is built from the MM_Job_No string, and the returned job status
					// supplies the document id for the model lookup.
					MM_Job_ID = SyteLio.ObjectIdTools.construct(this.MM_Job_No);

					theJobStatus = job.getStatus(MM_Job_ID);
					theDocId = theJobStatus.documentId;
					
					lWorktype = new SyteLio.CodedValue();
					lWorktype.code = this.MM_Worktype_Code;
					lWorktype.codeSystem = "WorktypeContext";
					lWorktype.displayName = this.MM_Worktype_Code;

					lDomain = new SyteLio.CodedValue();
					lDomain.code = "UnknownDomain";

					this.AppendLog(strStatusPath + CN_Job_No + " Worktype: " + this.MM_Worktype_Code);
					doc = frmWelreVanFunc.OpenDocumentModelService();
					// getMatchingCompleteModel receives the document id, the worktype and the
					// domain; if VerifyDocModel throws, nothing is written and the catch writes
					// status 1.
					theModel = doc.getMatchingCompleteModel(theDocId, lWorktype, lDomain);
					frmWelreVanFunc.VerifyDocModel(theModel.content);
					MM_DocModel_Desc = theModel.worktype.code + ": " + theModel.worktype.displayName;

					// The model file is written before the .done file, so a .done with status 0
					// always follows a completed .docModel.
					WriteToFile(strDocModelFile, theModel.content);  
					
					this.WriteIniFile(theDirectory + this.CN_Job_No + ".done", "0");
					this.AppendLog(strStatusPath + CN_Job_No + " DocumentModel Desc: " + this.MM_DocModel_Desc);
			}
			catch (Exception e)
			{
				Borland.Delphi.Units.System.CurrentException = e;
				Exception theMsg = e;
				this.AppendLog(theMsg.Message);
				this.ErrorMsg = theMsg.Message;
				// A failure anywhere in the steps above still produces a .done file, with status 1
				// and ErrorMsg holding the message.
				this.WriteIniFile(theDirectory + this.CN_Job_No + ".done", "1");
				Borland.Delphi.Units.System.CurrentException = null;
			}
			this.AppendLog("Process complete");
		}

		/* "procedure TFormMain.WriteIniFile(strFile: string; strStatus: string)" */
		internal void WriteIniFile(System.String strFile, System.String strStatus)
		{
			Borland.Vcl.TIniFile theIniFile;

			try
			{
				// Writing to a .tmp file and renaming it over the target means the .done file
				// appears only once all five keys are written.
				System.String tmpFile = strFile + ".tmp";
				this.AppendLog("Creating " + strFile + ".");
				theIniFile = new Borland.Vcl.TIniFile(tmpFile);
				theIniFile.WriteString("docmodel", "MM_Job_No", this.MM_Job_No);
				theIniFile.WriteString("docmodel", "CN_Job_No", this.CN_Job_No);
				theIniFile.WriteString("docmodel", "MM_DocModel_Desc", this.MM_DocModel_Desc);
				theIniFile.WriteString("docmodel", "ErrorMsg", this.ErrorMsg);
				theIniFile.WriteString("docmodel", "status", strStatus);
				theIniFile.Free();
				Borland.Vcl.Units.SysUtils.DeleteFile(strFile);
				Borland.Vcl.Units.SysUtils.RenameFile(tmpFile, strFile);
				this.AppendLog(strFile + " created.  Status = " + strStatus);
			}
			catch (Exception e)
			{
				Borland.Delphi.Units.System.CurrentException = e;
				Exception theMsg = e;
				this.ErrorMsg = theMsg.Message;
				this.AppendLog(theMsg.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}

		internal void WriteToFile(string  filePath, string text)
		{
			// Any existing file is deleted first, and File.CreateText then writes the text as
			// UTF-8.
			if (System.IO.File.Exists(filePath) == true)
			{       
               Borland.Vcl.Units.SysUtils.DeleteFile(filePath);              
			}
		    System.IO.StreamWriter fileStream = System.IO.File.CreateText(filePath);
            try
            {
				fileStream.Write(text);
            }               
			finally
			{
				// The finally block closes the writer even when Write throws, so the file is not
				// left open.
				fileStream.Close();
			}
		}
		#endregion
		#endregion

		#region Constructors & destructors

		/// <summary>
		/// Runs the uGetDocumentModel unit class constructor before FormMain is first used.
		/// </summary>
		static FormMain() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uGetDocumentModel.Units.uGetDocumentModel).TypeHandle); }

		/* "constructor TFormMain.Create(AOwner: Borland.Vcl.Classes.TComponent)" */
		public FormMain()
		{
			// InitializeComponent creates Timer1, so it has to run before the timer is enabled.
			this.InitializeComponent();
			this.Timer1.Enabled = true;
		}
		#endregion
	}
}

/*
 * Processes one job status file unattended: the minimized form's timer fires once, Run does the
 * work, and the form closes. Run names the job after the file given as command-line argument 1,
 * renames that file to .inprocess, loads its Status section and may cancel the job. It then
 * queries the job's state through SyteLio services, saves the editing or typing document as .xml
 * and .docModel, and reports the outcome in a .done file with Status 0 or 1. GetJobStatus sets
 * objJobID, jobStatus and MM_Expected_Job_Quality, which later steps read, so it must run before
 * them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;

namespace uGetDocument
{
	[TUnitName("uGetDocument")]
	public class FormMain : Form
	{
		private IContainer components;
		private Timer Timer1;
		/// <summary>
		/// Job name taken from the job file name before its first dot; it also names the .log,
		/// .xml, .docModel and .done files.
		/// </summary>
		internal string CN_Job_No;
		internal string MM_Job_No;
		internal string Minimum_Quality;
		internal string Author_Trainee;
		/// <summary>
		/// Reset to 0 by each GetJobStatus call and filled only for PROCESSED jobs. Run compares it
		/// against Minimum_Quality, and it is written to the .done file.
		/// </summary>
		internal double MM_Expected_Job_Quality;
		internal string MM_Worktype_Code;
		internal string MM_DocModel_Desc;
		internal string Cancel_Flag;
		/// <summary>
		/// Holds the message of the latest caught exception, written to the .done file's ErrorMsg
		/// key.
		/// </summary>
		internal string ErrorMsg;
		/// <summary>
		/// True only when command-line argument 2 is exactly "True"; otherwise AppendLog does
		/// nothing.
		/// </summary>
		internal bool blnLogActions;
		internal string strLogFile;
		internal SyteLio.ObjectId objJobID;
		/// <summary>
		/// Last status returned by GetJobStatus. CreateFiles reads its documentId, so GetJobStatus
		/// must have run first.
		/// </summary>
		internal SyteLio.JobStatus jobStatus;
		internal string strStatusDesc;
		internal uWelreVanFunc.uWelreVanFunctions frmWelreVanFunc;
		/// <summary>
		/// Directory part of the job file path; every output file is built as strStatusPath +
		/// CN_Job_No + extension.
		/// </summary>
		public string strStatusPath;
		
		/// <summary>
		/// No Interval is set, so the timer uses the Windows Forms default of 100 ms.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 70);
            this.Name = "FormMain";
            this.ShowInTaskbar = false;
            this.Text = "MTGetDocument";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
		}

		/// <summary>
		/// Disables the timer first so Run executes only once; the form closes when Run returns,
		/// whatever the outcome.
		/// </summary>
		private void Timer1_Tick(object sender, EventArgs e)
		{
			Timer1.Enabled = false;
			Run();
			Close();
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Appends one line of the form "&lt;date time&gt; , &lt;CN_Job_No&gt; , &lt;message&gt;"
		/// to strStatusPath + CN_Job_No + ".log", creating the file if it does not exist. Each call
		/// opens and closes the file, so earlier lines are kept if the process stops. The IOResult
		/// values are discarded.
		/// </summary>
		internal void AppendLog(string str)
		{
			bool fileExists = default(bool);
			if (blnLogActions)
			{
				Borland.Delphi.Text logFile = default(Borland.Delphi.Text);
				Borland.Delphi.Units.System.AssignFile(ref logFile, strStatusPath + CN_Job_No + ".log");
				strLogFile = strStatusPath + CN_Job_No + ".log";
				string path = strLogFile;
				fileExists = File.Exists(path);
				if (fileExists)
				{
					Borland.Delphi.Units.System.Append(logFile);
					Borland.Delphi.Units.System.IOResult();
				}
				else
				{
					Borland.Delphi.Units.System.Rewrite(logFile);
					Borland.Delphi.Units.System.IOResult();
				}

				TDateTime aTime = TDateTime.Now();
				// Width 0 means no padding; WriteLn also flushes the line.
				logFile.WriteWideString(SysUtils.DateTimeToStr(aTime) + " , " + CN_Job_No + " , " + str, 0).WriteLn();

				Borland.Delphi.Units.System.IOResult();
				Borland.Delphi.Units.System.CloseFile(logFile);
				Borland.Delphi.Units.System.IOResult();
			}
		}

		/// <summary>
		/// Looks up the service-side id for CN_Job_No and cancels the job if one is found; an
		/// unknown job is skipped without a log line. Returns null on success, or an empty string
		/// after an exception, whose message goes to ErrorMsg and the log. Run ignores the returned
		/// value.
		/// </summary>
		internal string CancelJob()
		{
            SyteLio.WSJobControlImplService jobControlService;
			Exception e;
			SyteLio.ObjectId jobId;
			string CancelJob_result = default(string);
			try
			{
				AppendLog("Job being manually cancelled by user settings.");
                jobControlService = null;
                jobControlService = frmWelreVanFunc.OpenJobControlService();
				jobId = jobControlService.getJobId(this.CN_Job_No);
				if ((jobId != null))
				{
					jobControlService.cancelJob(jobId);
				}
			}
			catch (Exception _e1)
			{
				Borland.Delphi.Units.System.CurrentException = _e1;
				e = _e1;
				CancelJob_result = "";
				ErrorMsg = e.Message;
				AppendLog(e.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return CancelJob_result;
		}

		/// <summary>
		/// Builds objJobID from the job number and maps the service's numeric state to a name: 3
		/// gives "PROCESSED", -1 gives "FAILED", and any unlisted state returns null. There is no
		/// try block, so service errors reach Run's catch, which writes a .done file with Status 1.
		/// </summary>
		internal string GetJobStatus(string strMM_Job_No)
		{
			SyteLio.WSJobControlImplService jobControlService = frmWelreVanFunc.OpenJobControlService();
			objJobID = null;
			objJobID = SyteLio.ObjectIdTools.construct(strMM_Job_No);
			jobStatus = jobControlService.getStatus(objJobID);
			// Reset before the state test so a value from an earlier call cannot pass the quality
			// check.
			MM_Expected_Job_Quality = 0D;
			string GetJobStatus_result = default(string);
			if ((jobStatus.state == 1))
			{
				GetJobStatus_result = "DEFINED";
			}
			else if ((jobStatus.state == 2))
			{
				GetJobStatus_result = "SCHEDULED";
			}
			else if ((jobStatus.state == 3))
			{
				GetJobStatus_result = "PROCESSED";
				MM_Expected_Job_Quality = jobStatus.expectedQuality;
			}
			else if ((jobStatus.state == 4))
			{
				GetJobStatus_result = "REVIEWED";
			}
			else if ((jobStatus.state == 5))
			{
				GetJobStatus_result = "CANCELLED";
			}
			else if ((jobStatus.state == 6))
			{
				GetJobStatus_result = "FINALIZED";
			}
			else if ((jobStatus.state == -1))
			{
				GetJobStatus_result = "FAILED";
			}
			return GetJobStatus_result;
		}

		/// <summary>
		/// Loads the job fields from the Status section, with missing keys read as empty strings.
		/// CN_Job_No is read only while it is still empty, so the value Run derived from the file
		/// name is kept. On an exception, the remaining fields keep their previous values and the
		/// error is logged.
		/// </summary>
		internal void ReadIniFile(string strFile)
		{
			try
			{
				TIniFile aIniFile = new TIniFile(strFile);
				if (Borland.Delphi.Units.System.WStrCmp(CN_Job_No, "") == 0)
				{
					CN_Job_No = aIniFile.ReadString("Status", "CN_Job_No", "");
				}
				MM_Job_No = aIniFile.ReadString("Status", "MM_Job_No", "");
				Minimum_Quality = aIniFile.ReadString("Status", "Minimum_Quality", "");
				Author_Trainee = aIniFile.ReadString("Status", "Author_Trainee", "");
				Cancel_Flag = aIniFile.ReadString("Status", "Cancel_Flag", "");
				MM_Worktype_Code = aIniFile.ReadString("Status", "MM_Worktype_Code", "");
				aIniFile.Free();
			}
			catch (Exception _e1)
			{
				Borland.Delphi.Units.System.CurrentException = _e1;
				Exception e = _e1;
				ErrorMsg = e.Message;
				AppendLog(e.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}

		internal void Run()
		{
			Exception e;
			SyteLio.CdsDocumentSet documentCDSSet;
            SyteLio.WSJobControlImplService jobControlService;
			string strJobFile = default(string);
			string sourcePath = default(string);
			try
			{
				if ((Borland.Delphi.Units.System.WStrCmp(Borland.Delphi.Units.System.ParamStr(1), "") != 0))
				{
					strJobFile = Borland.Delphi.Units.System.ParamStr(1);
					strStatusPath = SysUtils.ExtractFilePath(Borland.Delphi.Units.System.ParamStr(1));
				}
				if ((Borland.Delphi.Units.System.WStrCmp(Borland.Delphi.Units.System.ParamStr(2), "True") == 0))
				{
					blnLogActions = true;
				}
				string tempStr;
				string tempFileName;
				tempFileName = Path.GetFileName(strJobFile);
				CN_Job_No = tempFileName;
				// Example: job file C:\jobs\123.job gives CN_Job_No "123", and the steps below use
				// C:\jobs\123.inprocess and C:\jobs\123.done.
				CN_Job_No = Borland.Delphi.Units.System.Copy(CN_Job_No, 1, Borland.Delphi.Units.System.Pos(".", CN_Job_No) - 1);
				strStatusPath = SysUtils.ExtractFilePath(strJobFile);
				frmWelreVanFunc = new uWelreVanFunc.uWelreVanFunctions(strStatusPath);
				tempStr = Path.GetFileName(strJobFile);
				tempStr = Borland.Delphi.Units.System.Copy(tempStr, 1, Borland.Delphi.Units.System.Pos(".", tempStr) - 1);
				tempStr = strStatusPath + tempStr + ".inprocess";
				// When the job file is missing, Run returns before the final "Process complete"
				// line and writes no .done file.
				if (!File.Exists(strJobFile))
				{
					AppendLog(strJobFile + " not found!");
					Borland.Delphi.Units.System.CurrentException = null;
					return;
				}
				// Leftover .inprocess and .done files are removed first so the rename and the
				// later .done write target free names.
				if (File.Exists(tempStr))
				{
					AppendLog(tempStr + " already exists.  Deleting file.");
					SysUtils.DeleteFile(tempStr);
				}
				tempFileName = strStatusPath + CN_Job_No;
				tempFileName = tempFileName + ".done";
				if (File.Exists(tempFileName))
				{
					AppendLog(tempFileName + " already exists.  Deleting file.");
					SysUtils.DeleteFile(tempFileName);
				}
				AppendLog("Renaming file from " + strJobFile + " to " + tempStr);
				SysUtils.RenameFile(strJobFile, tempStr);
				string strSourceLogFile = tempStr;
				sourcePath = SysUtils.ExtractFilePath(strJobFile);
				AppendLog("Renamed file from " + strJobFile + " to " + tempStr);
				AppendLog("Opening " + strSourceLogFile);
				// The renamed .inprocess file is read as an INI file, so the job file must carry a
				// [Status] section.
				ReadIniFile(strSourceLogFile);
				// The comparison with TRUE is case-sensitive, and cancelling does not stop
				// processing: the status is still queried and reported.
				if ((Borland.Delphi.Units.System.WStrCmp(Cancel_Flag, "TRUE") == 0))
				{
					CancelJob();
					AppendLog("Job cancelled by user request.");
				}
				strStatusDesc = GetJobStatus(MM_Job_No);
				AppendLog("Found to have a status of: " + strStatusDesc);
				// An Author_Trainee of "0" takes the quality path; any other value, including
				// empty, fetches the typing document and reports Status 0.
				if ((Borland.Delphi.Units.System.WStrCmp(Author_Trainee, "0") == 0))
				{
					if ((Borland.Delphi.Units.System.WStrCmp(strStatusDesc, "PROCESSED") == 0))
					{
						jobControlService = frmWelreVanFunc.OpenJobControlService();
						// Example: an expected quality of 0.92 against Minimum_Quality "0.9" saves
						// the editing document with Status 0. A quality of 0.85 saves the typing
						// document, sets QUALITY_FAILURE and reports Status 1. A Minimum_Quality
						// that StrToFloat cannot convert ends in the catch below.
						if ((MM_Expected_Job_Quality >= Borland.Vcl.Units.SysUtils.StrToFloat(Minimum_Quality)))
						{
							AppendLog("Retrieving editting document...");
							documentCDSSet = jobControlService.getEditingDocument(objJobID, (SyteLio.ObjectId)null);
							CreateFiles(documentCDSSet);
							WriteIniFile(sourcePath + CN_Job_No + ".done", "0");
						}
						else
						{
							strStatusDesc = "QUALITY_FAILURE";
							AppendLog("Did not meet minimum quality standard.");
							documentCDSSet = jobControlService.getTypingDocument(objJobID, (SyteLio.ObjectId)null);
							CreateFiles(documentCDSSet);
							WriteIniFile(sourcePath + CN_Job_No + ".done", "1");
						}
					}
					else
					{
						// Any state other than PROCESSED is reported as Status 1, and Run returns
						// without the final log line.
						WriteIniFile(sourcePath + CN_Job_No + ".done", "1");
						Borland.Delphi.Units.System.CurrentException = null;
						return;
					}
				}
				else
				{
					// Uses the objJobID that GetJobStatus set above.
					jobControlService = frmWelreVanFunc.OpenJobControlService();
					documentCDSSet = jobControlService.getTypingDocument(objJobID, (SyteLio.ObjectId)null);
					CreateFiles(documentCDSSet);
					AppendLog("Doctor in training, retrieving blank template.");
					WriteIniFile(sourcePath + CN_Job_No + ".done", "0");
				}
			}
			catch (Exception _e2)
			{
				// ErrorMsg is set before WriteIniFile so the .done file's ErrorMsg key carries
				// this message.
				Borland.Delphi.Units.System.CurrentException = _e2;
				e = _e2;
				AppendLog(e.Message);
				ErrorMsg = e.Message;
				WriteIniFile(sourcePath + CN_Job_No + ".done", "1");
				Borland.Delphi.Units.System.CurrentException = null;
			}
			AppendLog("Process complete");
		}

        /// <summary>
        /// Writes all status keys to strFile + ".tmp", then deletes strFile and renames the
        /// temporary file onto it. The .done file therefore appears under its final name only after
        /// every key is written. Errors are logged and stored in ErrorMsg rather than rethrown.
        /// </summary>
        internal void WriteIniFile(string strFile, string strStatus)
		{
            TIniFile aIniFile;
            Exception e;
            try
			{
				string strTempFile = strFile + ".tmp";
				AppendLog("Creating " + strFile + ".");
				aIniFile = new TIniFile(strTempFile);
				aIniFile.WriteString("Status", "MM_Job_No", MM_Job_No);
				aIniFile.WriteString("Status", "CN_Job_No", CN_Job_No);
				aIniFile.WriteString("Status", "Status", strStatus);
				aIniFile.WriteString("Status", "Status_Desc", strStatusDesc);
				double _temp = MM_Expected_Job_Quality;
				// General format with 15 significant digits, so 0.92 is written as "0.92".
				string _temp2 = SysUtils.FloatToStrF(_temp, TFloatFormat.ffGeneral, 15, 0);
				aIniFile.WriteString("Status", "MM_Expected_Job_Quality", _temp2);
				aIniFile.WriteString("Status", "Author_Trainee", Author_Trainee);
				aIniFile.WriteString("Status", "ErrorMsg", ErrorMsg);
				aIniFile.WriteString("Status", "MM_Docmodel_Desc", MM_DocModel_Desc);
				aIniFile.Free();
				SysUtils.DeleteFile(strFile);
				SysUtils.RenameFile(strTempFile, strFile);
				AppendLog(strFile + " created.  Status = " + strStatus);
			}
			catch (Exception _e1)
			{
				Borland.Delphi.Units.System.CurrentException = _e1;
				e = _e1;
				ErrorMsg = e.Message;
				AppendLog(e.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}

		/// <summary>
		/// Saves the first document of the set as strStatusPath + CN_Job_No + ".xml". It then asks
		/// the document model service for the model matching jobStatus.documentId and the job's
		/// worktype, verifies it, and saves it as .docModel. Failures in the XML part reach the
		/// caller, while failures in the model lookup are only logged and leave MM_DocModel_Desc
		/// unchanged.
		/// </summary>
		internal void CreateFiles(SyteLio.CdsDocumentSet documentCDSSet)
		{
			SyteLio.CdsDocument document = documentCDSSet.documents[0];
			XmlDocument x;
			x = new XmlDocument();
			// With no resolver, external resources referenced by the content are not fetched;
			// PreserveWhitespace keeps the text layout in the saved file.
			x.XmlResolver = null;
			x.PreserveWhitespace = true;
			x.LoadXml(document.content);
			x.Save(strStatusPath + CN_Job_No + ".xml");
			AppendLog(strStatusPath + CN_Job_No + ".xml created.");

			SyteLio.ObjectId docId = jobStatus.documentId;
			// The worktype context pairs MM_Worktype_Code with the code system "WorktypeContext";
			// the preferred domain is the fixed code "UnknownDomain".
			SyteLio.CodedValue worktypeContext = new SyteLio.CodedValue();
			((SyteLio.SimpleCode)worktypeContext).code = MM_Worktype_Code;
			((SyteLio.SimpleCode)worktypeContext).codeSystem = "WorktypeContext";
			worktypeContext.displayName = MM_Worktype_Code;
			SyteLio.CodedValue preferredDomain;
			preferredDomain = new SyteLio.CodedValue();
			((SyteLio.SimpleCode)preferredDomain).code = "UnknownDomain";
			AppendLog(strStatusPath + CN_Job_No + " Worktype: " + MM_Worktype_Code);
			try
			{
				{ SyteLio.WSDocumentModelRepositoryImplService _temp3 = frmWelreVanFunc.OpenDocumentModelService(); SyteLio.DocumentModel aDocModel = _temp3.getMatchingCompleteModel(docId, worktypeContext, preferredDomain);
                    frmWelreVanFunc.VerifyDocModel(aDocModel.content);
                    // Example: a worktype with code "CARD" and display name "Cardiology" gives
                    // "CARD: Cardiology".
                    MM_DocModel_Desc = ((SyteLio.SimpleCode)aDocModel.worktype).code + ": " + aDocModel.worktype.displayName;
                    WriteToFile(strStatusPath + CN_Job_No + ".docModel", aDocModel.content);
                    AppendLog(strStatusPath + CN_Job_No + " DocumentModel Desc: " + MM_DocModel_Desc);
                }
			}
			catch (Exception _e2)
			{
				Borland.Delphi.Units.System.CurrentException = _e2;
				Exception eIn = _e2;
				AppendLog(eIn.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}

		/// <summary>
		/// Replaces any existing file with text, written by File.CreateText as UTF-8. The finally
		/// block closes the writer even when Write throws.
		/// </summary>
		internal void WriteToFile(string filePath, string text)
		{
			if (File.Exists(filePath))
			{
				SysUtils.DeleteFile(filePath);
			}
			StreamWriter aStreamWriter = File.CreateText(filePath);
			try
			{
				aStreamWriter.Write(text);
			}
			finally
			{
				aStreamWriter.Close();
			}
		}

		/// <summary>
		/// Enabling the timer after InitializeComponent makes Run start on the first tick, once the
		/// message loop is running.
		/// </summary>
		public FormMain()
			: base()
		{
			InitializeComponent();
			Timer1.Enabled = true;
		}

		/// <summary>
		/// Forces the uGetDocument unit's class constructor to run before FormMain is first used.
		/// </summary>
		static FormMain()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (uGetDocument.Units.uGetDocument).TypeHandle);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaFormMain : TClass
		{
			public static MetaFormMain Instance;
			
			public MetaFormMain()
			{
                FInstanceTypeHandle = typeof(FormMain).TypeHandle;
			}

            /// <summary>
            /// Instance is set before FormMain's static constructor is forced, so code reached from
            /// that constructor already sees it.
            /// </summary>
            static MetaFormMain()
            {
                Instance = new FormMain.MetaFormMain();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (FormMain).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                object instance = new FormMain();
                return instance;
            }
		}
	}
}

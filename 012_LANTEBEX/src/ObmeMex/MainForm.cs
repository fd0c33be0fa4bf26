/*
 * Runs a report editing window. The constructor loads dictionaries, global settings, report data,
 * hot keys, the foot pedal and the saved window layout, then starts timerRun. Its tick calls
 * LoadDocument, which copies the report XML and voice file to a freshly stamped name, loads them
 * into HstCtrl1 and starts the timer that polls the audio position. Most state is in CNGlobal
 * fields shared with the partial's handlers: gReportKey, gComcordXMLFile, gSplitDoc,
 * gAudioCompleted, and dResult, which every modal lookup dialog leaves its answer in. Saving and
 * splitting both verify and store the data-entry fields before writing anything else.
 */
namespace ObmeMex
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using DevExpress.XtraEditors.Controls;
	using Microsoft.Win32;
	using System.IO;
	using System.Diagnostics;
	using System.Text;
	using HstCtrl;
	using Hst.Tools.Render;
	using SharpDX.DirectInput;

	public partial class MainForm : Form
    {
        /// <summary>
        /// Created with the form. StartFootPedal uses it to list input devices and to open the
        /// pedal as a Joystick.
        /// </summary>
        SharpDX.DirectInput.DirectInput directInput = new SharpDX.DirectInput.DirectInput();
        /// <summary>
        /// Stays Guid.Empty until a device whose product name contains "FOOT" is found. Empty means
        /// no pedal, so no joystick and no polling timer are created.
        /// </summary>
        Guid footpedalGuid = System.Guid.Empty;

        /// <summary>
        /// One CNDefFields per data-entry field line. Every generated control stores its index into
        /// this list in its Tag, and every handler uses that index to find the field.
        /// </summary>
        private List<CNDefFields> DEFlds;
        /// <summary>
        /// Set by ReadFields once the field controls exist. The doctor-code Leave validators do
        /// nothing until then.
        /// </summary>
        private bool FinishedLoadingRDS = false;
        /// <summary>
        /// Holds the single modeless find dialog. The dialog's Closed handler resets it to null, so
        /// the next DoFind opens a new one instead of surfacing a disposed form.
        /// </summary>
        FindDialog _findReplace = null;
        /// <summary>
        /// Null unless StartFootPedal found and acquired a pedal. OnTimedFootPedalEvent reads
        /// buffered data from it.
        /// </summary>
        private Joystick joystick;
        private System.Timers.Timer aTimer;

        /// <summary>
        /// The embedded dictionary files are written to disk before InitializeComponent builds the
        /// editor. Global environment and system-table data are read before the context-menu search
        /// links are built.
        /// </summary>
        public MainForm(string[] args)
        {
            CNGlobal.traceData("start");
            ExtractDictionaries();
            this.InitializeComponent();
            //-- set the global environment
            CNGlobal.InitializeEnvironmentVariables();
            CNData.ReadLocalSysTableData();

            CreateMenuItems();

            // Command-line parsing comes before the user dictionary and before the gPreLoad test
            // below, which decides whether a document is opened at all.
            CNGlobal.GetCmdParam(args);

            CreateCustomDictionary("en_US_custom.txd");
            // In normal mode every per-report step runs. ReadReportInformation must come before
            // LoadSectionHeaders because the header lookup key is built from rRept_Type, which
            // that read fills.
            if (CNGlobal.gPreLoad == false)
            {
                CNData.SiteOverRidesAndIncompleteMarker(CNGlobal.gSiteCode);
                CNData.ReadLocalUserTableData();
                this.RegisterHotHeys();
                this.ReadReportInformation();
                this.StartFootPedal();
                this.LoadSectionHeaders();
                // Assigning the two combo box indices here fires their change handlers, so the
                // saved zoom and audio speed are applied to the editor straight away.
                this.SetUserSettings();
                this.GetAudioSettings();
                // Subscribed here rather than in the designer. The handler marks the document
                // dirty and runs text expansion on space and punctuation keys.
                this.HstCtrl1.KeyPressed += HstCtrl1_KeyPressed;
                // timerRun_Tick stops the timer before calling LoadDocument, so the document loads
                // once, after the constructor returns and the message loop is running.
                this.timerRun.Start();
                HstCtrl1.Focus();
            }
            else
            {
                // Preload mode shows nothing and closes at once. FormClosing then skips
                // SaveUserSettings because gPreLoad is true, so the saved layout is not
                // overwritten.
                this.WindowState = FormWindowState.Minimized;
                this.Close();
            }

        }

        /// <summary>
        /// Adds one editor context-menu item per entry in CNGlobal.mywebSearchLinks, captioned
        /// "Search-" plus the link name. An empty list adds no items.
        /// </summary>
        private void CreateMenuItems()
        {
            ToolStripMenuItem[] items = new ToolStripMenuItem[CNGlobal.mywebSearchLinks.Count];

            for (int i = 0; i < CNGlobal.mywebSearchLinks.Count; i++)
            {
                items[i] = new ToolStripMenuItem();
                items[i].Name = CNGlobal.mywebSearchLinks[i]._Name;
                items[i].Text = "Search-" + CNGlobal.mywebSearchLinks[i]._Name;
                // The Tag holds the item's index into mywebSearchLinks. MenuItemClickHandler uses
                // it to find the matching URL.
                items[i].Tag = i;
                items[i].Click += new System.EventHandler(this.MenuItemClickHandler);
                this.HstCtrl1.AddUserContextMenuItem(items[i]);
            }
        }

        private void MenuItemClickHandler(object sender, System.EventArgs e)
        {
            WebSearchLinks link = CNGlobal.mywebSearchLinks[(int)((ToolStripMenuItem)sender).Tag];
            // The selected text is URL-escaped and appended to the link's URL prefix, then opened
            // with Process.Start. For example, "heart rate" is appended as "heart%20rate".
            Process.Start(link._URL + Uri.EscapeDataString(this.HstCtrl1.CopySelectedTextAsText()));
        }

        /// <summary>
        /// Makes sure the spell-check files exist under the startup folder: two dictionary files
        /// and one hyphenation list.
        /// </summary>
        private void ExtractDictionaries()
        {
            ExtractDictionary("Dictionaries", "en_US.aff");
            ExtractDictionary("Dictionaries", "en_US.dic");
            ExtractDictionary("HyphenationLists", "hyph_en_US.dic");
        }

        /// <summary>
        /// Called from backgroundWorker1_DoWork. The table is kept in CNGlobal.dExpanders so
        /// InsertExpandType can look up abbreviations in it later.
        /// </summary>
        private void LoadExpanders()
        {
            CNGlobal.dExpanders = CNData.ReadLocalExpandTypeTableData();
            this.HstCtrl1.SetTextExpanders(CNGlobal.dExpanders);
        }

        /// <summary>
        /// Collects section headers for the current site and report type from the shared .dat file.
        /// It falls back to the embedded resource list when the file is missing or has no matching
        /// line.
        /// </summary>
        private void LoadSectionHeaders()
        {
            string[] headers = null;
            string localfile = CNGlobal.gShared_Path + "Concord.dat";
            if (File.Exists(localfile))
            {
                // The key is the site code, an underscore and the report type. With site "AB" and
                // type "XR", the line "AB_XR,HISTORY" yields "HISTORY".
                string searchString = CNGlobal.gSiteCode + "_" + CNGlobal.rRept_Type;
                string nextLine;
                string fileData = string.Empty;

                StreamReader file = new StreamReader(localfile);
                while ((nextLine = file.ReadLine()) != null)
                {
                    // This is a prefix test, so a line for a longer type such as "AB_XR2,..." also
                    // matches. The Replace below then finds no "AB_XR," and adds the whole line.
                    if (nextLine.StartsWith(searchString))
                    {
                        // Replace removes every occurrence of the key plus comma, not only the
                        // leading one. Each kept header is followed by a newline so the later
                        // split can rebuild the lines.
                        fileData += nextLine.Replace(searchString + ",", "").Trim() + Environment.NewLine;
                    }
                }
                file.Close();
                headers = fileData.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // Split drops empty entries. When no line matched, fileData is empty and the
                // embedded resource list is used instead.
                if (string.IsNullOrEmpty(fileData))
                {
                    headers = ObmeMex.Properties.Resources.resxSectionHeaders.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            else
            {
                headers = ObmeMex.Properties.Resources.resxSectionHeaders.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }


            foreach (string line in headers)
            {
                this.HstCtrl1.AddSectionHeader(line);
            }
        }

        /// <summary>
        /// Copies one embedded resource to the startup folder under the given subfolder. Any
        /// exception is logged through DebugLog2 and never reaches the caller.
        /// </summary>
        private void ExtractDictionary(string folder, string filename)
        {
            try
            {
                string p = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, folder);
                if (!System.IO.Directory.Exists(p))
                { System.IO.Directory.CreateDirectory(p); }
                // Extraction only happens when the file is absent, so an existing copy on disk is
                // never replaced.
                if (!System.IO.File.Exists(System.IO.Path.Combine(p, filename)))
                {

                    System.IO.Stream stream;
                    // The resource name is the namespace, folder and file joined by dots, for
                    // example ObmeMex.Dictionaries.en_US.aff. Renaming a folder or file breaks
                    // the lookup, and the failure is only logged.
                    stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ObmeMex." + folder + "." + filename);
                    System.IO.FileStream fs = new System.IO.FileStream(System.IO.Path.Combine(p, filename), System.IO.FileMode.Create);
                    // Copies stream.Length bytes one at a time. The file is created, or truncated,
                    // with FileMode.Create before the copy.
                    for (int i = 0; i < stream.Length; i++) fs.WriteByte((byte)stream.ReadByte());
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog2(ex.Message);
            }
        }

        /// <summary>
        /// Loads the shared custom dictionary from the bin folder when it exists. It then loads the
        /// per-user dictionary named by filename, first creating it with a single "SET iso-8859-1"
        /// header line if it is missing.
        /// </summary>
        private void CreateCustomDictionary(string filename)
        {

            if (System.IO.File.Exists(CNGlobal.gBin_Path + "EN_US_CONCORDDIC.txd"))
            {
                this.HstCtrl1.LoadCustomDictionary(CNGlobal.gBin_Path + "EN_US_CONCORDDIC.txd", false);
            }

            try
            {
                string localfile = CNGlobal.gUsers_Path + filename;
                if (!System.IO.File.Exists(localfile))
                {
                    using (StreamWriter writer = new StreamWriter(localfile))
                    {
                        writer.WriteLine("SET iso-8859-1");
                    }
                }
                this.HstCtrl1.LoadUserDictionary(localfile);
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog2(ex.Message);
            }
        }

        /// <summary>
        /// Reads the report row for CNGlobal.gReportKey and copies its values into the header
        /// labels. The received label shows dictation date and time separated by two spaces.
        /// </summary>
        private void ReadReportInformation()
        {
            CNData.ReadLocalReportTableData();
            this.buttoneditReportType.Text = CNGlobal.rRept_Type;
            this.lblReportTypeDescription.Text = CNGlobal.rRept_Description;
            this.lblSite.Text = CNGlobal.rSite;
            this.lblJob.Text = CNGlobal.rCnetJob;
            this.lblOriginalJob.Text = CNGlobal.rOrigJob;
            this.lblReceived.Text = string.Format("{0}  {1}", CNGlobal.rDictDate, CNGlobal.rDictTime);

            this.CalculateAge();
        }

        /// <summary>
        /// Shows rAge by default. When rDOB converts to a date, the label shows whole years
        /// instead. Someone born on the 15th of the current month, 24 years ago, and viewed on the
        /// 10th, gets 24 minus 1, which is 23.
        /// </summary>
        private void CalculateAge()
        {
            this.lblPatientAge.Text = CNGlobal.rAge;
            if (CNGlobal.rDOB != null)
            {
                DateTime dob = DateTime.Now;
                try
                {
                    dob = Convert.ToDateTime(CNGlobal.rDOB);

                    DateTime today = DateTime.Now;
                    int age = DateTime.Now.Year - dob.Year;

                    // && binds tighter than ||, so the year is dropped when the birth month is
                    // later, or when it is the same month with a later day.
                    if (dob.Month > DateTime.Now.Month || dob.Month == DateTime.Now.Month && dob.Day > DateTime.Now.Day)
                    {
                        age--;
                    }

                    // A DOB that does not convert throws inside the try and is ignored, leaving
                    // rAge on the label.
                    this.lblPatientAge.Text = age.ToString();

                }
                catch { }
            }
        }

        /// <summary>
        /// Renames the working report to a stamped name and loads its text and audio into HstCtrl1.
        /// It sets the audio length and completion flags that SaveDocument checks, then starts the
        /// position timer.
        /// </summary>
        private void LoadDocument()
        {

            try
            {
                CNGlobal.gXMLLocation = CNGlobal.gXMLLocation.ToUpper();

                GetEditTime();
                string orgName = CNGlobal.gComcordXMLFile.ToUpper();
                // Builds the stamped name. Site "AB", key "123", scribe "S1" and time 14:05:09
                // give REPORT-AB-123-<yyMMdd>-140509-S1.XML.
                CNGlobal.gComcordXMLFile = "REPORT-" + CNGlobal.gSiteCode + "-" + CNGlobal.gReportKey + "-" + CNGlobal.gEditDate.ToString("yyMMdd") + "-" + CNGlobal.gEditTime.Replace(":", "") + "-" + CNGlobal.gScribe + ".XML";

                // The incoming XML is copied to the stamped name, overwriting any file already
                // there. When no incoming file exists, nothing is copied.
                if (File.Exists(CNGlobal.gXMLLocation + orgName))
                {
                    File.Copy(CNGlobal.gXMLLocation + orgName, CNGlobal.gXMLLocation + CNGlobal.gComcordXMLFile, true);
                }


                CNGlobal.gComcordVoiceFile = CNGlobal.gComcordXMLFile.Replace(".XML", ".WAV");

                // The voice file is named after the job number with a .CVF extension. It is copied
                // into the XML folder under the stamped name with .WAV.
                CNGlobal.gIxdeLioVoiceFile = CNGlobal.rCnetJob + ".CVF";
                if (File.Exists(CNGlobal.gWorkFile_Path + CNGlobal.gIxdeLioVoiceFile))
                {
                    File.Copy(CNGlobal.gWorkFile_Path + CNGlobal.gIxdeLioVoiceFile, CNGlobal.gXMLLocation + CNGlobal.gComcordVoiceFile, true);
                }

                //Get the Filename
                string fullpath = CNGlobal.gXMLLocation + CNGlobal.gComcordXMLFile;
                string fName = Path.GetFileName(fullpath);

                // The file name up to its first dot is passed to LoadReportFile.
                string onlyFileName = fName.Split('.').First();

                // New reports have no existing text to load, so only the audio part below runs for
                // them.
                if (CNGlobal.gNewReport == false)
                {
                    this.HstCtrl1.LoadReportFile(fullpath, onlyFileName);
                }

                string filename2 = fullpath.Replace(".XML", ".WAV");

                // gVoiceLength is reset before the check, so it stays 0 when there is no audio.
                CNGlobal.gVoiceLength = 0;
                // Without a WAV file the job counts as fully played, so SaveDocument's play-to-end
                // rule cannot block it.
                if (File.Exists(filename2))
                {
                    CNGlobal.gAudioCompleted = false;
                    this.HstCtrl1.AudioLoadFile(filename2);
                    CNGlobal.gVoiceLength = this.HstCtrl1.AudioGetLengthMsecs();

                    this.trackBar1.Minimum = 0;
                    // The track bar's range is the audio length in milliseconds. timerDoWork_Tick
                    // moves the thumb to the playback position in the same unit.
                    this.trackBar1.Maximum = (int)CNGlobal.gVoiceLength;

                    var t = TimeSpan.FromMilliseconds(CNGlobal.gVoiceLength);
                    this.lblAudioLength.Text = t.ToString(@"mm\:ss");
                }
                else
                {
                    CNGlobal.gAudioCompleted = true;
                }

                // Applies the combo box speed and zoom to the freshly loaded audio and document.
                this.ChangeAudioSpeed();
                this.ChangeFontSize();

                // From here timerDoWork updates the position label every 500 ms. It sets
                // gAudioCompleted once the position reaches gVoiceLength.
                this.timerDoWork.Enabled = true;
                this.timerDoWork.Start();
            }
            catch (Exception ex)
            {
                // Any failure is reported in a message box. Steps after the failing one, including
                // starting the position timer, are skipped.
                MessageBox.Show("Error in LoadDocument: " + ex.Message);

            }
        }

        /// <summary>
        /// Takes date and time from the clock once per load. The same stamp is reused later by
        /// RenameSplitDocument, so split files share the main report's time.
        /// </summary>
        private static void GetEditTime()
        {
            CNGlobal.gEditDate = DateTime.Now;
            CNGlobal.gEditTime = DateTime.Now.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Saves the report: spell check, play-to-end rule, field verification, confirmation, then
        /// either a plain XML save or the split-file save and rename. A successful save sets exit
        /// code 0 and closes.
        /// </summary>
        private void SaveDocument()
        {
            // The spell check runs first and runs every time, even if the save is refused
            // afterward.
            this.HstCtrl1.SpellCheck();

            // A new report cannot be saved until its audio has been played to the end, or until no
            // audio file existed.
            if (CNGlobal.gNewReport == true && CNGlobal.gAudioCompleted == false)
            {
                MessageBox.Show("Cannot complete job because it has not been played to the end", "Save Current Document Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            bool DoIt = true;
            // VerifyAndSaveRDS(true) already writes the field data when verification passes.
            // Answering No at the prompt below keeps those written fields.
            if (VerifyAndSaveRDS(DoIt) == true)
            {
                if (MessageBox.Show("Are you sure you want to Save?", "Save Current Document", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.HstCtrl1.DeletePreambleText();
                    string info = null;
                    // In split mode the last segment is written with job data for "Split0" plus
                    // (SplitJobCount - 1), so a count of 2 gives "Split01" with count 9999. That
                    // entry is added to splitDocumentList, all jobs are saved as files, and the
                    // split files are renamed.
                    if (CNGlobal.gSplitDoc == true)
                    {
                        info = string.Format("After completing the review of the first report, you will{0} need to manually complete the split documents.{0}{0} RIGHT CLICK on the SPLIT document,{0} and 'Complete Split Document'", Environment.NewLine);
                        CalculateStats(false, CNGlobal.gSplitDoc);
                        MessageBox.Show(info);
                        //break down the documents....
                        List<HstCtrl.HstEd.CJobData> jobdata = CreateJobDataList("Split0" + (this.HstCtrl1.SplitJobCount - 1).ToString(), 9999);
                        CNGlobal.splitDocumentList.Add(new SplitDocumentList(CNGlobal.gReportKey, "Split0" + (this.HstCtrl1.SplitJobCount - 1).ToString()));
                        this.HstCtrl1.SaveAllJobsAsFiles(CNGlobal.gXMLLocation, jobdata);

                        // Loop over files.    
                        for (int counter = 0; counter < CNGlobal.splitDocumentList.Count; counter++)
                        {
                            CNGlobal.traceData("------------- " + CNGlobal.splitDocumentList[counter]._ReportKey + ":" + CNGlobal.splitDocumentList[counter]._SplitFileName);

                            // Only entries whose file name starts with "SPLIT", compared without
                            // case, are renamed. The original report's stem keeps its stamped
                            // name.
                            if (CNGlobal.splitDocumentList[counter]._SplitFileName.StartsWith("SPLIT", StringComparison.OrdinalIgnoreCase))
                            {
                                RenameSplitDocument(counter);
                            }
                        }

                    }
                    else
                    {
                        string fullfilename = CNGlobal.gXMLLocation + CNGlobal.gComcordXMLFile;
                        CalculateStats(false, false);
                        this.HstCtrl1.SaveReportAsXml(fullfilename);
                    }
                    // Exit code 0 marks a completed save. CancelDocument sets 1 when it discards
                    // changes.
                    CNGlobal.gExitCode = 0;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Renames Split0x.XML in the XML folder to the report-name pattern, using that entry's own
        /// report key and the shared edit stamp. A missing source file is skipped. A failed move,
        /// for example when the target exists, is only traced.
        /// </summary>
        private static void RenameSplitDocument(int counter)
        {
            string newName;
            newName = "REPORT-" + CNGlobal.gSiteCode + "-" + CNGlobal.splitDocumentList[counter]._ReportKey + "-" + CNGlobal.gEditDate.ToString("yyMMdd") + "-" + CNGlobal.gEditTime.Replace(":", "") + "-" + CNGlobal.gScribe + ".XML";
            string orgName;
            try
            {
                orgName = CNGlobal.splitDocumentList[counter]._SplitFileName + ".XML";
                if (File.Exists(CNGlobal.gXMLLocation + orgName))
                {
                    File.Move(CNGlobal.gXMLLocation + orgName, CNGlobal.gXMLLocation + newName);
                }
            }
            catch (Exception ex)
            {
                CNGlobal.traceData("ERROR in RenameSplitDocument:" + ex.Message);
            }
            CNGlobal.traceData(newName);
        }

        /// <summary>
        /// Asks for confirmation only when gDirtyDocument is set. A clean document closes without
        /// touching gExitCode.
        /// </summary>
        private void CancelDocument()
        {
            if (CNGlobal.gDirtyDocument == true)
            {
                DialogResult msgResult;
                msgResult = MessageBox.Show("Are you sure you want to Cancel out of this?", "Cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (msgResult == DialogResult.Yes)
                {
                    CNGlobal.gExitCode = 1;
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Flips whether the editor cursor follows the playback highlight. cCCursorAtteched records
        /// the current state.
        /// </summary>
        private void ToggleCursor()
        {
            if (CNGlobal.cCCursorAtteched)
            {
                this.HstCtrl1.DetachCursorFromHighlight();
                CNGlobal.cCCursorAtteched = false;
            }
            else
            {
                this.HstCtrl1.AttachCursorToHighlight();
                CNGlobal.cCCursorAtteched = true;
            }
        }

        /// <summary>
        /// Toggles playback through HstCtrl1. Play button images are updated by the callers.
        /// </summary>
        private void ToggleAudio()
        {
            if (this.HstCtrl1.AudioIsPlaying())
            {
                this.HstCtrl1.AudioPause();
            }
            else
            {
                this.HstCtrl1.AudioPlay();
            }
        }

        /// <summary>
        /// Shows the address lookup modally and returns whatever CNGlobal.dResult holds once the
        /// dialog closes. Callers split that string into fields with ParseStringIntoFields.
        /// </summary>
        private string AddressLookUp()
        {
            this.Cursor = Cursors.WaitCursor;
            Address adventure = new Address();
            adventure.Owner = this;
            adventure.ShowDialog();
            this.Cursor = Cursors.Default;
            return CNGlobal.dResult;
        }

        /// <summary>
        /// Template data is loaded by the background worker through CNGlobal.GetDataTemplate. Until
        /// TemplatedataLoaded is set, the user is asked to try again rather than shown an empty
        /// chooser.
        /// </summary>
        private void InsertTemplate()
        {
            if (CNGlobal.TemplatedataLoaded)
            {
                Templates adventure = new Templates();
                adventure.Owner = this;
                adventure.ShowDialog();
                if (!string.IsNullOrEmpty(CNGlobal.dResult))
                {
                    string result = CNGlobal.dResult;
                    this.HstCtrl1.InsertNormal(result);
                }
            }
            else
            {
                MessageBox.Show("Templates are still loading, please try again", "Loading Templates", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Same pattern as AddressLookUp: a modal dialog, with the answer read back from
        /// CNGlobal.dResult.
        /// </summary>
        private string ExpandTypeLookUp()
        {
            this.Cursor = Cursors.WaitCursor;
            ExpandType adventure = new ExpandType();
            adventure.Owner = this;
            adventure.ShowDialog();
            this.Cursor = Cursors.Default;
            return CNGlobal.dResult;
        }

        /// <summary>
        /// Looks up the chosen abbreviation in the expander table loaded by LoadExpanders. An
        /// abbreviation that is not in the table inserts nothing.
        /// </summary>
        private void InsertExpandType(string value)
        {
            string realvalue = string.Empty;
            if (CNGlobal.dExpanders.TryGetValue(value, out realvalue))
            {
                this.HstCtrl1.InsertText(realvalue);
            }
        }

        /// <summary>
        /// Removes every generated field control and rebuilds them for the current report type.
        /// Clearing first matters because BuildControlsArray lays fields out from the top and their
        /// Tags index the new list.
        /// </summary>
        private void ReLoadRDS()
        {
            this.DEFlds.Clear();
            this.panelRDS.Controls.Clear();
            this.ReadFields();
        }

        /// <summary>
        /// Inserts an incomplete marker at the text cursor. When rReportScribe is not "ZCVR", the
        /// marker is tied to the playback position instead of the audio position under the cursor.
        /// </summary>
        private void CreateIncompleteMarker(bool addText)
        {
            int mypos = this.HstCtrl1.AudioGetPositionAtCursor();
            if (CNGlobal.rReportScribe != "ZCVR")
            {
                mypos = this.HstCtrl1.AudioGetPos();
            }

            var incompleteMarker = CNGlobal.gIncompleteMarker;
            // Only the default template " <INC HH:MM:SS> " gets a real time. A position of 3725000
            // ms gives " <INC 01:02:05 > ". Any other site marker is inserted exactly as
            // configured.
            if (incompleteMarker == " <INC HH:MM:SS> ")
            {
                double totalmSecs = mypos;
                TimeSpan ts = TimeSpan.FromMilliseconds(totalmSecs);

                if (addText)
                {
                    BookMarkDialog act = new BookMarkDialog();
                    act.ShowDialog();
                    // With addText, the text typed in the bookmark dialog goes before the closing
                    // bracket. Text "check" gives " <INC 01:02:05 check> ".
                    incompleteMarker = string.Format(" <INC {0:D2}:{1:D2}:{2:D2} " + CNGlobal.dResult + "> ", ts.Hours, ts.Minutes, ts.Seconds);
                }
                else
                {
                    incompleteMarker = string.Format(" <INC {0:D2}:{1:D2}:{2:D2} > ", ts.Hours, ts.Minutes, ts.Seconds);
                }
            }
            // Marks use the "BM" group, which is the group that GotoBookMark, DeleteMark and
            // DeleteAllMarks work on.
            this.HstCtrl1.InsertMark("BM", incompleteMarker, mypos, Color.Yellow.ToArgb());
        }

        /// <summary>
        /// Inserts the looked-up provider into the text: field 3 for the full name, or "DR. " plus
        /// field 2. The result is title-cased and trimmed, then one space is added so typing
        /// continues after it.
        /// </summary>
        private void InsertProviderName(bool FullName)
        {
            string result = this.ProviderLookUp();
            if (FullName)
            {
                result = CNGlobal.ParseStringIntoFields(result, 3);
            }
            else
            {
                result = "DR. " + CNGlobal.ParseStringIntoFields(result, 2);
            }
            result = CNGlobal.TitleCase(result);
            result = result.Trim();
            result = result + " ";
            this.HstCtrl1.InsertText(result);
        }

        /// <summary>
        /// Takes fields 2 to 7 of the lookup result, each trimmed, and inserts every non-empty one
        /// on its own line. Field 1 is skipped, and only the first address line is title-cased.
        /// </summary>
        private void InsertAddressIntoRTF(string value)
        {
            string rAddr1 = CNGlobal.ParseStringIntoFields(value, 2).Trim();
            string rAddr2 = CNGlobal.ParseStringIntoFields(value, 3).Trim();
            string rCity = CNGlobal.ParseStringIntoFields(value, 4).Trim();
            string rState = CNGlobal.ParseStringIntoFields(value, 5).Trim();
            string rZip = CNGlobal.ParseStringIntoFields(value, 6).Trim();
            string rPhone = CNGlobal.ParseStringIntoFields(value, 7).Trim();

            if (!string.IsNullOrEmpty(rAddr1))
            {
                this.HstCtrl1.InsertText(CNGlobal.TitleCase(rAddr1) + Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(rAddr2))
            {
                this.HstCtrl1.InsertText(rAddr2 + Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(rCity))
            {
                this.HstCtrl1.InsertText(rCity + Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(rState))
            {
                this.HstCtrl1.InsertText(rState + Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(rZip))
            {
                this.HstCtrl1.InsertText(rZip + Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(rPhone))
            {
                this.HstCtrl1.InsertText(rPhone + Environment.NewLine);
            }
        }

        /// <summary>
        /// Moves the cursor to an incomplete marker in the "BM" group that CreateIncompleteMarker
        /// uses.
        /// </summary>
        private void GotoBookMark()
        {
            this.HstCtrl1.MoveToMark("BM", true, true);
        }

        /// <summary>
        /// Keeps at most one find dialog open. A second request brings the existing one to the
        /// front.
        /// </summary>
        private void DoFind()
        {
            if (_findReplace == null)
            {
                _findReplace = new FindDialog(this.HstCtrl1);
                _findReplace.Closed += new FormClosedEventHandler(_findReplace_Closed);
                _findReplace.Show();
            }
            else
            {
                _findReplace.BringToFront();
            }
        }

        private void _findReplace_Closed(object sender, FormClosedEventArgs e)
        {
            _findReplace = null;
        }

        /// <summary>
        /// Starts the helper executable from the bin folder with the given switches and blocks the
        /// UI until it exits. Any running process named "mtrsdhelper" is killed first, so only one
        /// instance is ever open.
        /// </summary>
        private void RunMTRSDHelper(string args)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                //--Kill it if it is already open
                Process[] processes = Process.GetProcessesByName("mtrsdhelper");
                foreach (Process p in processes)
                {
                    p.Kill();
                }

                System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
                procStartInfo.FileName = CNGlobal.gBin_Path + "MTRSDHELPER.EXE";

                procStartInfo.Arguments = args;
                Process proc = System.Diagnostics.Process.Start(procStartInfo);
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in RunMTRSDHelper: " + ex.Message + " - " + CNGlobal.gBin_Path + "MTRSDHELPER.EXE" + Environment.NewLine + args);
            }
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Builds temp.rtf from the current text and a layout file fetched over HTTP, then opens it
        /// through the helper's preview mode.
        /// </summary>
        private void ReportPrintPreview()
        {
            this.Cursor = Cursors.WaitCursor;
            // Copies the on-screen field values into DEFlds before the report is saved for
            // rendering.
            this.IterateThroughChildrenToSaveToDEFlds();
            string filename = CNGlobal.gXMLLocation + "tmpConcord.dsf";
            string xmlfile = CNGlobal.gXMLLocation + "tmpConcord.xml";
            if (System.IO.File.Exists(CNGlobal.gXMLLocation + "temp.rtf"))
            {
                System.IO.File.Delete(CNGlobal.gXMLLocation + "temp.rtf");
            }

            // Earlier temporary files are deleted first, so a failed fetch below cannot preview a
            // stale temp.rtf.
            if (File.Exists(filename)) { File.Delete(filename); }
            if (File.Exists(xmlfile)) { File.Delete(xmlfile); }

            this.HstCtrl1.SaveReportAsXml(xmlfile);

            CNXML ftp = new CNXML();
            CNHTTPClient HTTPClient = new CNHTTPClient();

            ftp.Scribe = CNGlobal.gScribe;
            ftp.Site = CNGlobal.gSiteFormCode;
            ftp.Report_id = CNGlobal.rCnetJob;
            ftp.String1 = CNGlobal.rRept_Type;
            ftp.String2 = CNGlobal.rDoctor;

            try
            {
                string getUrl = ftp.XMLGetDSFFile();
                string sresult = HTTPClient.XMLRequest(getUrl);
                // The response names the layout file to download. If it does not parse, no RTF is
                // made and the preview below is skipped without a message.
                if (ftp.ParseXMLRequest(sresult))
                {
                    string filename2 = ftp.Filename;
                    HTTPClient.FileBinaryRequest(ftp.Fileurl, filename2);
                    // The layout file is downloaded to the local temp folder, copied over the .dsf
                    // name in the XML folder, and deleted from temp once rendering has finished.
                    File.Copy(CNGlobal.gLocalTempFolder + filename2, filename, true);

                    var r = new Renderer();
                    r.ConvertXmlDocumentToFile(xmlfile, filename, CNGlobal.gXMLLocation + "temp.rtf", OutputFileType.Rtf, true, null);

                    if (File.Exists(CNGlobal.gLocalTempFolder + filename2))
                    {
                        File.Delete(CNGlobal.gLocalTempFolder + filename2);
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Error with Printpreview " + ex.Message);
            }

            // The preview runs only when rendering produced temp.rtf.
            if (File.Exists(CNGlobal.gXMLLocation + "temp.rtf"))
            {
                string arguments = "/SILENT /PREVIEW /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /FileName={4} /Site={5}";
                arguments = string.Format(arguments, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, "temp.rtf", CNGlobal.gSiteCode);
                this.RunMTRSDHelper(arguments);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The counts come from two deletions. Only the exact pair "\n\r" is removed, not "\r\n",
        /// and then spaces are removed. For "ab cd\n\r": TotalChars 7, charsWithoutReturns 5,
        /// TotalReturns 2, TotalVBC 4, TotalSpaces 1. UpdateOnly shows the dialog; otherwise the figures
        /// and the marker count are written to the report row.
        /// </summary>
        private void CalculateStats(bool UpdateOnly, bool IsSplit)
        {
            int TotalChars = 0;
            int TotalSpaces = 0;
            int TotalReturns = 0;
            int charsWithoutReturns = 0;
            int TotalVBC = 0;
            int IncompleteMarkers = 0;

            //Get the total characters with the new line
            string txt = HstCtrl1.GetAllText();
            TotalChars = txt.Length;

            //get the true newline
            txt = txt.Replace("\n\r", "");
            charsWithoutReturns = txt.Length;

            //Calculate Returns
            TotalReturns = TotalChars - charsWithoutReturns;

            //Get visible characters
            txt = txt.Replace(" ", "");
            TotalVBC = txt.Length;

            //Calculate Spaces
            TotalSpaces = charsWithoutReturns - TotalVBC;


            // The dialog is passed charsWithoutReturns as its total, so the counted return
            // characters are not included.
            if (UpdateOnly)
            {
                this.ShowDocStats(charsWithoutReturns, TotalVBC, TotalSpaces);
            }
            else
            {

                // Markers are counted only for the stored statistics, not for the dialog.
                IncompleteMarkers = CountIncompleteMarkers();
                CNData.UpdateReportsTable(TotalReturns, TotalVBC, TotalSpaces, IncompleteMarkers, IsSplit, CNGlobal.gReportKey);
            }
        }

        /// <summary>
        /// Counts incomplete markers in the plain text without overlaps. The default template is
        /// counted by its "&lt;INC" prefix, because its time part differs from marker to marker. A
        /// custom site marker is counted by exact text.
        /// </summary>
        private int CountIncompleteMarkers()
        {
            int count = 0;
            int position = 0;
            try
            {
                var pattern = CNGlobal.gIncompleteMarker;
                if (pattern == " <INC HH:MM:SS> ")
                {
                    pattern = "<INC";
                }

                string txt = HstCtrl1.GetAllText();

                // Each match moves the search past the pattern. "a <INC 00:01:02 > b <INC 00:02:00
                // >" counts 2.
                while ((position = txt.IndexOf(pattern, position)) != -1)
                {
                    position += pattern.Length;
                    count++;
                }
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog("Error Counting Incomplete Markers " + ex.Message);
            }

            return count;
        }

        /// <summary>
        /// Shows the statistics in a modal dialog. Nothing is written.
        /// </summary>
        private void ShowDocStats(int TotalChars, int TotalVBC, int TotalSpaces)
        {
            DocStats actfs = new DocStats(TotalChars, TotalVBC, TotalSpaces);
            actfs.ShowDialog();

        }

        /// <summary>
        /// Turns the selected text into a new expander. The selection is read as plain text and as
        /// RTF before the abbreviation dialog opens, and an empty selection stops with a message.
        /// </summary>
        private void ExpandTypeQuickAdd()
        {
            try
            {
                string seltext = HstCtrl1.CopySelectedTextAsText();
                string selRtf = HstCtrl1.CopySelectedTextAsRtf();
                if (!string.IsNullOrEmpty(seltext))
                {
                    ExpandTypeAddDialog fs = new ExpandTypeAddDialog();
                    fs.ShowDialog();
                    string result = CNGlobal.dResult;
                    if (!string.IsNullOrEmpty(result))
                    {
                        this.InsertIntoExpandType(result, seltext, selRtf);
                    }
                }
                else
                {
                    MessageBox.Show("No text is selected.", "ExpandType");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in ExpandTypeQuickAdd: " + ex.Message);
            }
        }

        /// <summary>
        /// bUpdate is false, so this adds a new row rather than editing one. On success the
        /// expander is also registered in the editor, so it works without reloading.
        /// </summary>
        private void InsertIntoExpandType(string abbrev, string plaintext, string rtfText)
        {
            bool bUpdate = false;
            try
            {
                if (CNData.UpdateExpandTypeTable(abbrev, plaintext, bUpdate, rtfText))
                {
                    this.HstCtrl1.AddTextExpander(abbrev, plaintext);
                    MessageBox.Show(abbrev + " was added to your ExpandType");
                }
                else
                {
                    MessageBox.Show(string.Format("Error Adding {0} to your ExpandType", abbrev), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format("Error Adding {0} to your ExpandType", abbrev), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

        }

        /// <summary>
        /// Splits the report at the cursor into a new report after confirmation and field
        /// verification. Statistics are written for the current part, a helper clone creates the
        /// new report key, and the old key and file are recorded for renaming at save time.
        /// </summary>
        private void SplitDocument()
        {
            if (MessageBox.Show("OK to split the document at the cursor line and create a new report?" + Environment.NewLine + Environment.NewLine + "NOTE: This is NOT reversible", "Split Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool DoIt = true;
                if (this.VerifyAndSaveRDS(DoIt) == true)
                {
                    // Statistics are written before gSplitDoc is set. On the first split they are
                    // stored with IsSplit false.
                    this.CalculateStats(false, CNGlobal.gSplitDoc);
                    CNGlobal.gSplitDoc = true;

                    string jobId;
                    List<HstCtrl.HstEd.CJobData> l_JobData = null;

                    string fullfile = CNGlobal.gXMLLocation + CNGlobal.gComcordXMLFile;
                    //--Get just the file name...
                    string fName = System.IO.Path.GetFileName(fullfile);
                    string onlyFileName = fName.Split('.').First();

                    string oldTempFile = string.Empty;

                    // With no prior split, the new job is "Split01" and the current part keeps the
                    // report's own file stem. When SplitJobCount is 2, the new job is "Split02"
                    // and the current part is "Split01".
                    if (this.HstCtrl1.SplitJobCount == 0)
                    {
                        jobId = "Split0" + (this.HstCtrl1.SplitJobCount + 1).ToString();
                        l_JobData = CreateJobDataList(onlyFileName, this.HstCtrl1.SplitJobCount);
                        oldTempFile = onlyFileName;
                    }
                    else
                    {
                        jobId = "Split0" + this.HstCtrl1.SplitJobCount.ToString();
                        l_JobData = CreateJobDataList("Split0" + (this.HstCtrl1.SplitJobCount - 1).ToString(), this.HstCtrl1.SplitJobCount);
                        oldTempFile = "Split0" + (this.HstCtrl1.SplitJobCount - 1).ToString();
                    }

                    HstCtrl.SplitJobResult splitJobResult = this.HstCtrl1.SplitJob(l_JobData, jobId, true);
                    // Both error results return before any file or helper work, leaving the report
                    // and split list unchanged.
                    if (splitJobResult == HstCtrl.SplitJobResult.CursorMustBePositionedAfterSplitTextError)
                    {
                        MessageBox.Show("The cursor must be positioned below the text to split from this report.");
                        return;
                    }
                    else if (splitJobResult == HstCtrl.SplitJobResult.UnknownError)
                    {
                        MessageBox.Show("An unknown error occured when splitting the job.");
                        return;
                    }

                    try
                    {
                        //-- create the text file..  
                        string newfilename = CNGlobal.gXMLLocation + oldTempFile + ".XML";
                        CNGlobal.traceData("newfilename: " + newfilename);

                        // An empty placeholder XML is written when the part's file does not exist
                        // yet, so the helper has a file to read.
                        if (!File.Exists(newfilename))
                        {
                            using (StreamWriter writer = new StreamWriter(newfilename))
                            {
                                writer.WriteLine("");
                            }
                        }

                        //--- Clone Report
                        string arguments = "/SILENT /CONCORDCLONE /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /ScribeID={4} /FileName={5} /Site={6}";
                        arguments = string.Format(arguments, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, CNGlobal.gScribe, newfilename, CNGlobal.gSiteCode);

                        this.RunMTRSDHelper(arguments);
                        string oldreportkey = CNGlobal.gReportKey;
                        // After the clone the report key is re-read. gLastReportKey is the
                        // fallback HstCtrl1_SelectedJobChanged uses when a job carries no data.
                        CNGlobal.gReportKey = CNData.ReportKeySQLReturnString();
                        CNGlobal.gLastReportKey = CNGlobal.gReportKey;

                        // Pairs the previous report key with its part file. SaveDocument later
                        // renames that file from this list.
                        CNGlobal.splitDocumentList.Add(new SplitDocumentList(oldreportkey, oldTempFile));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("error in SplitDocument: " + ex.Message);
                    }

                    //--Clear the MPI data
                    if (MessageBox.Show("Do you want to CLEAR the MPI information?", "Clear Report Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.ClearMPIRelatedValues();
                    }
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the four job-data entries attached to a split job. The MasterJob and IsSplit
        /// values depend on whether jobId occurs in the current stamped file name. ReportKey is
        /// always the fourth entry, which HstCtrl1_SelectedJobChanged reads by index 3.
        /// </summary>
        private List<HstCtrl.HstEd.CJobData> CreateJobDataList(string jobId, int cnt)
        {
            List<HstCtrl.HstEd.CJobData> JobDataList = new List<HstCtrl.HstEd.CJobData>();

            if (CNGlobal.gComcordXMLFile.Contains(jobId))
            {
                JobDataList.Add(new HstCtrl.HstEd.CJobData { sGroup = "MAIN", sName = "MasterJob", sValue = "True", sType = jobId });
                JobDataList.Add(new HstCtrl.HstEd.CJobData { sGroup = "MAIN", sName = "IsSplit", sValue = "False", sType = jobId });
            }
            else
            {
                JobDataList.Add(new HstCtrl.HstEd.CJobData { sGroup = "MAIN", sName = "MasterJob", sValue = "False", sType = jobId });
                JobDataList.Add(new HstCtrl.HstEd.CJobData { sGroup = "MAIN", sName = "IsSplit", sValue = "True", sType = jobId });
            }

            JobDataList.Add(new HstCtrl.HstEd.CJobData { sGroup = "MAIN", sName = "Count", sValue = cnt.ToString(), sType = "" });
            JobDataList.Add(new HstCtrl.HstEd.CJobData { sGroup = "MAIN", sName = "ReportKey", sValue = CNGlobal.gReportKey, sType = CNGlobal.gReportKey });

            return JobDataList;
        }

        /// <summary>
        /// Moves speed by 0.2 in CNGlobal.cCAudioSpeed and by 20 points in the combo text, within
        /// 0.4 to 3, and 0 resets both to normal. Setting SelectedItem fires
        /// comboBoxAudioSpeed_SelectedValueChanged, which applies the combo's value to the player.
        /// </summary>
        private void SetAudioSpeed(int SpeedType)
        {
            string tempSpeed = this.comboBoxAudioSpeed.Text.Replace("%", "");
            int newspeed = Convert.ToInt32(tempSpeed);
            // From "100%" with speed 1.0, a decrease gives 0.8 and "80%", and an increase gives
            // 1.2 and "120%".
            if (SpeedType < 0)
            {
                CNGlobal.cCAudioSpeed = CNGlobal.cCAudioSpeed - (float)0.2;
                if (CNGlobal.cCAudioSpeed <= 0.4)
                {
                    CNGlobal.cCAudioSpeed = (float)0.4;
                }
                else
                {
                    newspeed = newspeed - 20;
                }
            }
            else if (SpeedType > 0)
            {
                CNGlobal.cCAudioSpeed = CNGlobal.cCAudioSpeed + (float)0.2;
                if (CNGlobal.cCAudioSpeed >= 3)
                {
                    CNGlobal.cCAudioSpeed = 3;
                }
                else
                {
                    newspeed = newspeed + 20;
                }
            }
            else
            {
                CNGlobal.cCAudioSpeed = 1;
                newspeed = 100;
            }
            this.comboBoxAudioSpeed.SelectedItem = newspeed.ToString() + "%";
        }

        /// <summary>
        /// Pauses only if playing, then always resets the buttons. Images 8 and 13 are play.png and
        /// stop.png in imageList1.
        /// </summary>
        private void StopAudio()
        {
            if (this.HstCtrl1.AudioIsPlaying())
            {
                this.ToggleAudio();
            }

            this.btnPlay.Enabled = true;
            this.btnStop.Enabled = false;
            this.btnPlay.ImageIndex = 8;
            this.btnStop.ImageIndex = 13;
        }

        /// <summary>
        /// The INI stores seconds and the player takes milliseconds. The defaults of 3 and 10
        /// become 3000 and 10000.
        /// </summary>
        private void GetAudioSettings()
        {
            string filename = CNGlobal.gUsers_Path + "MTVCLIENT.INI";
            var ini = new IniFile(filename);

            CNGlobal.fBackupSecs = ini.GetInt32("MTVCLIENT", "BackupSecs", 3) * 1000;
            CNGlobal.fSkipSecs = ini.GetInt32("MTVCLIENT", "SkipSecs", 10) * 1000;
        }

        /// <summary>
        /// Restores the saved window and combo settings. A stored width of 0 means no layout was
        /// saved, and the window uses 1098 by 700 at the screen origin. Index 10 of the speed list
        /// and index 3 of the zoom list are both "100%".
        /// </summary>
        private void SetUserSettings()
        {
            string filename = CNGlobal.gUsers_Path + "USERSETTINGS.INI";
            var ini = new IniFile(filename);

            CNGlobal.wLeft = ini.GetInt32("OBMEMEX", "Left", 0);
            CNGlobal.wHeight = ini.GetInt32("OBMEMEX", "Height", 0);
            CNGlobal.wWidth = ini.GetInt32("OBMEMEX", "Width", 0);
            CNGlobal.wTop = ini.GetInt32("OBMEMEX", "Top", 0);
            CNGlobal.wMaximized = ini.GetBool("OBMEMEX", "Maximized", true);
            this.comboBoxAudioSpeed.SelectedIndex = ini.GetInt32("OBMEMEX", "AudioSpeed", 10);
            this.comboBoxScreenSize.SelectedIndex = ini.GetInt32("OBMEMEX", "ZoomSize", 3);

            if (CNGlobal.wWidth == 0)
            {
                CNGlobal.wLeft = 0;
                CNGlobal.wHeight = 700;
                CNGlobal.wWidth = 1098;
                CNGlobal.wTop = 0;
            }

            this.Location = new Point(CNGlobal.wLeft, CNGlobal.wTop);
            this.Width = CNGlobal.wWidth;
            this.Height = CNGlobal.wHeight;
            // Maximized defaults to true, so a user with no settings file starts maximized.
            if (CNGlobal.wMaximized == true)
            {
                this.WindowState = FormWindowState.Maximized;
            }

            this.HstCtrl1.SetControlChars(CNGlobal.cCShowControlChars);
        }

        /// <summary>
        /// Called from MainForm_FormClosing after the form is restored from maximized, so the saved
        /// size and position are the normal-state ones.
        /// </summary>
        private void SaveUserSettings()
        {
            string filename = CNGlobal.gUsers_Path + "USERSETTINGS.INI";
            var ini = new IniFile(filename);

            ini.WriteValue("OBMEMEX", "Left", CNGlobal.wLeft);
            ini.WriteValue("OBMEMEX", "Height", CNGlobal.wHeight);
            ini.WriteValue("OBMEMEX", "Width", CNGlobal.wWidth);
            ini.WriteValue("OBMEMEX", "Top", CNGlobal.wTop);
            ini.WriteValue("OBMEMEX", "Maximized", CNGlobal.wMaximized);
            ini.WriteValue("OBMEMEX", "AudioSpeed", this.comboBoxAudioSpeed.SelectedIndex);
            ini.WriteValue("OBMEMEX", "ZoomSize", this.comboBoxScreenSize.SelectedIndex);
        }

        /// <summary>
        /// Converts the combo text to a rate: "120%" gives 1.2. Text that does not convert, such as
        /// an empty combo before any selection, is ignored.
        /// </summary>
        private void ChangeAudioSpeed()
        {
            try
            {
                string tempSpeed = this.comboBoxAudioSpeed.Text.Replace("%", "");
                decimal dspeed = Convert.ToDecimal(tempSpeed);
                dspeed = dspeed / 100;
                this.HstCtrl1.AudioSetSpeed((float)dspeed);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Passes the combo percentage to the editor as a whole number: "115%" gives 115. Lower
        /// indexes are larger zooms, which is why the increase commands move the index down.
        /// </summary>
        private void ChangeFontSize()
        {
            try
            {
                if (!string.IsNullOrEmpty(this.comboBoxScreenSize.Text))
                {
                    string tempSpeed = this.comboBoxScreenSize.Text.Replace("%", "");
                    int finalspeed = Convert.ToInt32(tempSpeed);
                    this.HstCtrl1.SetZoomFactor(finalspeed);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Switches the form to the report behind the job selected in the editor. The key is the
        /// fourth job-data entry, as CreateJobDataList orders it, or gLastReportKey when the job
        /// has no data. The report row and field panel are then reloaded.
        /// </summary>
        private void HstCtrl1_SelectedJobChanged(object sender, SelectedJobChangedArgs e)
        {
            string newReportKey = CNGlobal.gLastReportKey;

            if (e.SelectedJob_JobData.Count > 0)
            {
                newReportKey = e.SelectedJob_JobData[3].sValue;
            }

            CNGlobal.gReportKey = newReportKey;
            CNData.ReadLocalReportTableData();
            this.buttoneditReportType.Text = CNGlobal.rRept_Type;
            this.lblReportTypeDescription.Text = CNGlobal.rRept_Description;
            this.ReLoadRDS();
        }

        /// <summary>
        /// Registers editor hot keys. HstCtrl1_HotKeyPressed matches these exact names when they
        /// fire.
        /// </summary>
        private void RegisterHotHeys()
        {
            this.HstCtrl1.RegisterHotKey("IncompleteMarker", "CTRL + G");
            this.HstCtrl1.RegisterHotKey("ToggleBold", "CTRL + B");
            this.HstCtrl1.RegisterHotKey("InsertAddress", "Ctrl + A");
        }

        /// <summary>
        /// The last enumerated device whose product name contains "FOOT", in any case, is used.
        /// Without one, no timer starts and the pedal settings are not read. The device is polled
        /// every 200 ms through a 128-entry buffer. The timer's SynchronizingObject is this form,
        /// so Elapsed is marshalled to the UI thread.
        /// </summary>
        private void StartFootPedal()
        {
            // Device enumeration runs only while no pedal has been found.
            if (footpedalGuid == Guid.Empty)
            {
                foreach (var deviceInstance in directInput.GetDevices(DeviceType.Device, DeviceEnumerationFlags.AllDevices))
                {
                    if (deviceInstance.ProductName.ToUpper().Contains("FOOT"))
                    {
                        footpedalGuid = deviceInstance.InstanceGuid;
                    }
                }
            }

            // No foot pedal found
            if (footpedalGuid == Guid.Empty)
            {
                CNGlobal.DebugLog("No joystick/Gamepad found.");
                return;
            }
            else
            {
                // Instantiate the joystick
                joystick = new Joystick(directInput, footpedalGuid);
                joystick.Properties.BufferSize = 128;
                // Acquire the joystick
                joystick.Acquire();
            }


            // Pedal settings are read only once a pedal has been acquired.
            this.ReadFootPedalSettings();

            aTimer = new System.Timers.Timer();
            aTimer.SynchronizingObject = this;
            aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedFootPedalEvent);
            // Set the Interval to 200 milliseconds.
            aTimer.Interval = 200;
            aTimer.Enabled = true;
        }

        /// <summary>
        /// Maps each pedal to an action name from the INI, defaulting to fast forward, play and
        /// rewind. Release actions get a trailing "U". Among these, FootPressed handles only
        /// "PLAYU", so releasing any other pedal stops playback.
        /// </summary>
        private void ReadFootPedalSettings()
        {
            string filename = CNGlobal.gRoamingLocalTempFolder + "IxdelioFootPedal.ini";
            var ini = new IniFile(filename);

            CNGlobal.fLeftD = ini.GetString("main", "LeftPedal", "FAST FORWARD");
            CNGlobal.fCenterD = ini.GetString("main", "MiddlePedal", "PLAY");
            CNGlobal.fRightD = ini.GetString("main", "RightPedal", "REWIND");

            CNGlobal.fLeftU = ini.GetString("main", "LeftPedal", "FAST FORWARD") + "U";
            CNGlobal.fCenterU = ini.GetString("main", "MiddlePedal", "PLAY") + "U";
            CNGlobal.fRightU = ini.GetString("main", "RightPedal", "REWIND") + "U";
        }

        /// <summary>
        /// Handles each buffered pedal update. A value of 0 means released and anything else means
        /// pressed. Up to 128 updates per 200 ms poll are read from the buffer.
        /// </summary>
        private void OnTimedFootPedalEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                var data = joystick.GetBufferedData();

                string buttonState = string.Empty;

                string buttonPressed = "";

                string eventname = string.Empty;

                foreach (var state in data)
                {
                    if (state.Value == (int)0)
                    {
                        buttonState = "Up";
                    }
                    else
                    {
                        buttonState = "Down";
                    }

                    buttonPressed = state.Offset.ToString();

                    // The offset name is mapped by the digit it contains: 0 is left, 1 is center,
                    // 2 is right. After a replacement the later checks see "Left" or "Center",
                    // which contain no digit.
                    if (buttonPressed.Contains("0"))
                    {
                        buttonPressed = "Left";
                    }

                    if (buttonPressed.Contains("1"))
                    {
                        buttonPressed = "Center";
                    }

                    if (buttonPressed.Contains("2"))
                    {
                        buttonPressed = "Right";
                    }

                    // Forms names such as "CenterDown" or "LeftUp". Exceptions, including those
                    // from a lost device, are only written to Trace.
                    eventname = buttonPressed + buttonState;

                    ControlPlayerByFoot(eventname);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Turns a pedal event name into the action configured for it. A name that matches no pedal
        /// stops playback.
        /// </summary>
        private void ControlPlayerByFoot(string buttonPressed)
        {
            try
            {
                switch (buttonPressed)
                {
                    case "CenterDown":
                        this.FootPressed(CNGlobal.fCenterD);
                        break;
                    case "CenterUp":
                        this.FootPressed(CNGlobal.fCenterU);
                        break;
                    case "LeftDown":
                        this.FootPressed(CNGlobal.fLeftD);
                        break;
                    case "LeftUp":
                        this.FootPressed(CNGlobal.fLeftU);
                        break;
                    case "RightDown":
                        this.FootPressed(CNGlobal.fRightD);
                        break;
                    case "RightUp":
                        this.FootPressed(CNGlobal.fRightU);
                        break;
                    default:
                        this.StopAudio();
                        break;
                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Runs a configured pedal action. Releasing play rewinds by the backup amount before
        /// stopping, so playback resumes slightly earlier. Any unknown action, including release
        /// actions other than "PLAYU", stops playback.
        /// </summary>
        private void FootPressed(string buttonPressed)
        {
            switch (buttonPressed)
            {
                case "FAST FORWARD":
                    this.HstCtrl1.AudioForward(CNGlobal.fSkipSecs);
                    break;
                case "PLAY":
                    this.PlayAudio();
                    break;
                case "PLAYU":
                    this.HstCtrl1.AudioRewind(CNGlobal.fBackupSecs);
                    this.StopAudio();
                    break;
                case "REWIND":
                    this.HstCtrl1.AudioRewind(CNGlobal.fSkipSecs);
                    break;
                default:
                    this.StopAudio();
                    break;
            }

        }
    }
}

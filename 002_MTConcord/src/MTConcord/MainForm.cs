/*
 * Drives dictation-job exchanges through the Concord class, either interactively or as an
 * unattended batch step chosen by command-line arguments. With no arguments the form is shown, and
 * most buttons call one Concord method and put its raw reply into a read-only box whose hover
 * tooltip lists the error codes. With arguments, the constructor loads the parameters into
 * CNGlobal and StartProcess dispatches on CNGlobal.gStart. The chosen handler then moves the
 * request file to .Inprocess, reads and writes its INI keys, copies the result to .Done and
 * deletes the work file. The exit timer then closes the form, and FormClosing clears CNGlobal.cLib
 * and cConfig.
 */
namespace MTConcord
{
    using System;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using System.IO;


    public partial class MainForm : Form
    {
        public MainForm(string[] args)
        {
           
            InitializeComponent();

            // Runs before the arguments are checked, so CNGlobal is initialised in both manual and
            // automated mode.
            CNGlobal.InitializeEnvironmentVariables();

            //program started manually
            if (args.Length < 1)
            {
                // With no arguments the form is restored to a normal, taskbar-visible window. The
                // return skips the exit timer, so the form stays open until the user closes it.
                CNGlobal.DebugLog("Manually Started MTCONCORD");
                CNGlobal.gExitCode = 113;
                this.ShowInTaskbar = true;
                this.WindowState = FormWindowState.Normal;
                return;
            }

            //args[0] should be "CREATE", "CHECK", "RENDER", OR "ADAPT"
            else if (args.Length > 0)
            {
                // GetCmdParam fills CNGlobal, including gStart. If gStart comes back empty, no
                // process runs and exit code 110 is logged with its ConcordResult text. The exit
                // timer still starts in that case.
                CNGlobal.GetCmdParam(args);

                if (String.IsNullOrEmpty(CNGlobal.gStart))
                {
                    CNGlobal.gExitCode = 110;
                    CNGlobal.DebugLog(ConcordResult.ToString(CNGlobal.gExitCode), true);
                }
                else
                {
                    CNGlobal.DebugLog("Starting MTCONCORD Automated StartProcess");
                    StartProcess();
                }
            }

            //start the exit timer 
            timer1.Enabled = true;
            // timer1 has a 1000 ms interval, so in automated mode the form closes about a second
            // after its message loop begins handling ticks.
            timer1.Start();
        }

        /// <summary>
        /// The timer is stopped before Close so that a later tick cannot call Close a second time.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //stop the timer
            timer1.Stop();
            timer1.Enabled = false;

            //closing app
            Close();
        }

        private void StartProcess()
        {
            // A gStart value matching none of these cases does nothing, and gExitCode keeps
            // whatever value it already held.
            switch (CNGlobal.gStart)
            {
                case "CREATE":
                    StartSubmitJobProcess();
                    break;
                case "CHECK":
                    StartCheckProcess();
                    break;
                case "ADAPT":
                    StartAdaptProcess();
                    break;
                case "DICTATORID":
                    // For DICTATORID, the process exit code is the registration reply after
                    // RegisterDictator has made it positive.
                    CNGlobal.gExitCode = RegisterDictator(CNGlobal.cSiteID, CNGlobal.cAuthor, CNGlobal.cFirstName, CNGlobal.cLastName);
                    break;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Dictator
        private void btnValidateDictator_Click(object sender, EventArgs e)
        {
            // textBox2 sits under the SiteID label and textBox1 under the DictatorID label, which
            // is why they are passed in that order.
            txtValidateResult.Text = Concord.ValidateDictator(textBox2.Text, textBox1.Text);
        }

        private void btnRegisterDictator_Click(object sender, EventArgs e)
        {
            txtHSTDictatorID.Text = RegisterDictator(txtSiteID.Text, txtClientDictatorID.Text,
                txtFirstName.Text, txtLastName.Text).ToString();
        }

        // called from btnRegisterDictator_Click and <- from StartProcess
        private int RegisterDictator(string siteID, string clientDictatorID, string firstName, string lastName)
        {
            HstLib.DictatorInfo d = new HstLib.DictatorInfo();
            // Concord.RegisterDictator returns a dictator ID on success or a negative code on
            // failure. The negative code is flipped so it can serve as an exit code, for example
            // -8 becomes 8. Zero and positive values pass through unchanged.
            int rslt = Concord.RegisterDictator(siteID, clientDictatorID, firstName, lastName);
            CNGlobal.DebugLog("RegisterDictator:" + rslt.ToString());

            if (rslt < 0)
            {
                rslt *= -1; // output as positive error code
            }

            return rslt;
        }
        #endregion Dictator

        #region SubmitJob

        private void btnLoadFile_Click(object sender, EventArgs e)
        {

            openFileDialog1.Filter = "WAV files (*.wav)|*.wav|All files (*.*)|*.*";
            openFileDialog1.FileName = "";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                CNGlobal.cVoiceFileName = openFileDialog1.FileName;
                // The chosen path is kept in CNGlobal.cVoiceFileName for btnSubmitJob_Click. The
                // client job ID is prefilled from the file name, for example note17.wav gives
                // note17.
                txtClientJobID.Text = Path.GetFileNameWithoutExtension(CNGlobal.cVoiceFileName);
            }
        }

        private void btnSubmitJob_Click(object sender, EventArgs e)
        {
            string siteID = txtJobSiteID.Text;
            string dictatorID = txtJobDictatorID.Text;
            bool SendTrainingFile = chbTrainingFile.Checked;
            string clientJobID = txtClientJobID.Text;
            int priority = (int)udPriority.Value;
            // Format 3 is used unless radio11KHz is checked, and the designer checks it by
            // default, so 5 is the usual value.
            int audioformat = 3;
            if (radio11KHz.Checked)
            {
                audioformat = 5;
            }
           
            string documentTypeID = txtDocTypeID.Text;

            // The audio file sent is the one last picked with Load File.
            long ID = Concord.SubmitJob(siteID, dictatorID, SendTrainingFile, clientJobID, priority, audioformat, documentTypeID, CNGlobal.cVoiceFileName);
            txtHarmonyJobID.Text = ID.ToString();

            lblSubmitTime.Text = "Submit Time: " + DateTime.Now.ToString("HH:mm:ss");
        }

        //Called from StartProcess
        private void StartSubmitJobProcess()
        {
            int dictatorScore = 0;
            double providerQuality = 0.0;
            double minimumDictatorScore = 0;

            // All work files are siblings of the request file: job1.req gives job1.Inprocess,
            // job1.Done and job1.WAV.
            CNGlobal.cInProcessFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".Inprocess");
            CNGlobal.cDoneFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".Done");
            string voiceFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".WAV");


            // The request is copied before it is deleted. A failed delete is ignored, so the
            // request file can remain next to the .Inprocess copy.
            File.Copy(CNGlobal.cRequestFileName, CNGlobal.cInProcessFileName, true);

            try
            {
                System.IO.File.Delete(CNGlobal.cRequestFileName);
            }
            catch
            {
            }

            // get job info and submit job 

            IniFile mtConcordIni = new IniFile(CNGlobal.cInProcessFileName);
            string siteID = mtConcordIni.GetString("JOBS", "cc_site_code", "");
            string dictatorID = mtConcordIni.GetString("jobs", "cc_provider_code", "");

            // retrieve dictator provider quality and minimum quality rating
            minimumDictatorScore = mtConcordIni.GetDouble("JOBS", "minimum_provider_quality", 0.0);
            // The INI holds a fraction, and DictatorScore returns a whole number on a 0–100 scale.
            // Multiplying by 100 makes them comparable, so 0.85 becomes 85. A missing key gives 0,
            // which any score of zero or more meets.
            minimumDictatorScore *= 100;

            CNGlobal.DebugLog("StartSubmitJobProcess Start for Provider: " + dictatorID + " Site: " + siteID);

            dictatorScore = Concord.DictatorScore(dictatorID);
            // The integer score is scaled back to a fraction for the INI, for example 90 becomes
            // 0.9. Dividing by 100.0 avoids integer division.
            providerQuality = dictatorScore / 100.0;
            CNGlobal.DebugLog(string.Format("StartSubmitJobProcess Concord DictatorScore: {0} CN Minimum DictatorScore: {1}", dictatorScore, minimumDictatorScore ));

            // toggle VR draft mode based on thresholds
            // if the provider's score is >= minimum then enable VR drafts else disable them
            if (dictatorScore >= minimumDictatorScore)
            {
                CNGlobal.DebugLog("StartSubmitJobProcess (DictatorScore >= minimumDictatorScore) - ENABLE DRAFTS");
                int rslt = Concord.SetVRMode(dictatorID, true);
                rslt.ToString();
            }
            else
            {
                // For example, a score of 84 against a minimum of 85 takes this branch and turns
                // VR drafts off for the dictator before the job is submitted.
                CNGlobal.DebugLog("StartSubmitJobProcess (DictatorScore < minimumDictatorScore) - DISABLE DRAFTS");
                int rslt = Concord.SetVRMode(dictatorID, false);
                rslt.ToString();
            }

            bool SendTrainingFile = false;
            string clientJobID = mtConcordIni.GetString("jobs", "cn_job_no", "");
            // Priority defaults to 3 when the key is absent. Unlike the button path, the training
            // file is never sent and format 5 is fixed.
            int priority = mtConcordIni.GetInt32("jobs", "cn_priority", 3);
            int audioformat = 5; //11 kHZ
            string documentTypeID = mtConcordIni.GetString("jobs", "cc_worktype_code", "");

            long ID = Concord.SubmitJob(siteID, dictatorID, SendTrainingFile, clientJobID, priority, audioformat, documentTypeID, voiceFileName);

            //Write job info to REQUEST
            mtConcordIni.WriteValue("JOBS", "CC_JOB_NO", ID.ToString());
            mtConcordIni.WriteValue("JOBS", "cc_provider_quality", providerQuality);
            if (ID < 1)
            {
                // CC_JOB_NO has already been written with the raw reply. The shift applies only to
                // the error message, so -16 becomes -416 before it goes to ConcordResult.ToString.
                ID -= 400;
                mtConcordIni.WriteValue("JOBS", "status", 1);
                mtConcordIni.WriteValue("JOBS", "status_desc", "FAILED");
                mtConcordIni.WriteValue("JOBS", "errormsg", ConcordResult.ToString((int)ID));
            }
            else
            {
                mtConcordIni.WriteValue("JOBS", "status", 0);
                mtConcordIni.WriteValue("JOBS", "status_desc", "PROCESSED");
            }

            // The .Done file and a .Done.bak copy (for example job1.Done.bak) are taken from
            // .Inprocess after the status keys were written through mtConcordIni.
            File.Copy(CNGlobal.cInProcessFileName, CNGlobal.cDoneFileName, true);
            File.Copy(CNGlobal.cInProcessFileName, CNGlobal.cDoneFileName + ".bak", true);

            try
            {
                // Delete failures are ignored, so an .Inprocess file may remain alongside .Done.
                System.IO.File.Delete(CNGlobal.cInProcessFileName);
            }
            catch
            {
            }
        }

        #endregion SubmitJob

        #region DownloadDraft-FinalJob

        private void btnDownloadDraft_Click(object sender, EventArgs e)
        {
            // The save dialog is prefilled with the job ID plus .XML, for example 5521.XML.
            saveFileDialog1.FileName = txtDraftJobID.Text + ".XML";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int iDraft = Concord.DownloadDraft(txtDraftJobID.Text, saveFileDialog1.FileName);
                txtDownloadRslt.Text = iDraft.ToString();
            }
        }

        //Called from StartProcess
        private void StartAdaptProcess()
        {
            CNGlobal.cInProcessFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".Inprocess");
            CNGlobal.cDoneFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".Done");
            // The final document read is the request's sibling with a .CDA extension.
            CNGlobal.cXMLFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".CDA");


            File.Copy(CNGlobal.cRequestFileName, CNGlobal.cInProcessFileName, true);

            try
            {
                System.IO.File.Delete(CNGlobal.cRequestFileName);
            }
            catch
            {
            }


            // get job info and send final document

            IniFile mtConcordIni = new IniFile(CNGlobal.cInProcessFileName);
            string jobID = mtConcordIni.GetString("REVIEWED", "cc_job_no", "");
            //need job number to attach the correct draft to send to ixdelio

            CNGlobal.DebugLog("StartAdaptProcess Start for: " + jobID);


            // Any reply above zero counts as success. Unlike the CREATE and CHECK paths, a failure
            // code goes to ConcordResult.ToString without an offset, and no .bak copy is made.
            int rslt = Concord.SendFinalDocument(jobID, CNGlobal.cXMLFileName);

            if (rslt > 0)
            {
                mtConcordIni.WriteValue("REVIEWED", "status", 0);
                mtConcordIni.WriteValue("REVIEWED", "status_desc", "PROCESSED");
            }
            else
            {
                mtConcordIni.WriteValue("REVIEWED", "status", 1);
                mtConcordIni.WriteValue("REVIEWED", "status_desc", "FAILED");
                mtConcordIni.WriteValue("REVIEWED", "errormsg", ConcordResult.ToString(rslt));
            }

            File.Copy(CNGlobal.cInProcessFileName, CNGlobal.cDoneFileName, true);

            try
            {
                System.IO.File.Delete(CNGlobal.cInProcessFileName);
            }
            catch
            {
            }
        }

        //Called from StartProcess
        private void StartCheckProcess()
        {
            int dictatorScore = 0;
            double providerQuality = 0.0;
            double minimumDictatorScore = 0;

            CNGlobal.cInProcessFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".Inprocess");
            CNGlobal.cDoneFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".Done");
            // The downloaded draft is written next to the request with an .XML extension.
            CNGlobal.cXMLFileName = Path.ChangeExtension(CNGlobal.cRequestFileName, ".XML");


            File.Copy(CNGlobal.cRequestFileName, CNGlobal.cInProcessFileName, true);

            try
            {
                System.IO.File.Delete(CNGlobal.cRequestFileName);
            }
            catch
            {
            }

            // get job info and download draft

            IniFile mtConcordIni = new IniFile(CNGlobal.cInProcessFileName);
            string jobID = mtConcordIni.GetString("STATUS", "cc_job_no", "");
            string dictatorID = mtConcordIni.GetString("STATUS", "cc_provider_code", "");
            // retrieve minimum quality rating for CN
            minimumDictatorScore = mtConcordIni.GetDouble("STATUS", "minimum_quality", 0.0);
            // The fraction is converted to the same 0–100 scale as DictatorScore, so 0.8 becomes
            // 80.
            minimumDictatorScore *= 100;

            CNGlobal.DebugLog(string.Format("StartCheckProcess Job: {0} dictatorID: {1} minimumDictatorScore: {2}", jobID, dictatorID, minimumDictatorScore));

            dictatorScore = Concord.DictatorScore(dictatorID);
            providerQuality = dictatorScore / 100.0;

            int rslt = 0;
            CNGlobal.DebugLog("StartCheckProcess Concord DictatorScore: " + dictatorScore.ToString());

            // A draft is declined only when a positive minimum is set and the score falls short of
            // it. A score of exactly 0 is let through, so with a minimum of 80, scores of 0 and 85
            // both download but 79 declines.
            if (minimumDictatorScore > 0)
            {
                if ((dictatorScore >= minimumDictatorScore) || (dictatorScore == 0))
                {
                    rslt = Concord.DownloadDraft(jobID, CNGlobal.cXMLFileName);
                }
                else
                {
                    Concord.DeclineDraft(jobID);
                    // A -8 is set locally so that the status block below reports a quality
                    // failure.
                    rslt = -8;
                }

            }
            else
            {
                rslt = Concord.DownloadDraft(jobID, CNGlobal.cXMLFileName);
            }




            mtConcordIni.WriteValue("STATUS", "cc_provider_quality", providerQuality);

            if (rslt > 0)
            {
                mtConcordIni.WriteValue("STATUS", "status", 0);
                mtConcordIni.WriteValue("STATUS", "status_desc", "PROCESSED");
            }
            else if (rslt == -2) //Draft Not Available
            {
                // A draft that is not ready keeps status 0 but is marked SCHEDULED rather than
                // PROCESSED, and -2 is shifted to -702 for the message text.
                rslt = -702;
                mtConcordIni.WriteValue("STATUS", "status", 0);
                mtConcordIni.WriteValue("STATUS", "status_desc", "SCHEDULED");
                mtConcordIni.WriteValue("STATUS", "errormsg", ConcordResult.ToString(rslt));
            }
            else if (rslt == -8) // -8 quality fail
            {
                // A -8 returned by DownloadDraft itself also reaches this branch and is reported
                // as QUALITY_FAILURE.
                rslt = -708;
                mtConcordIni.WriteValue("STATUS", "status", 0);
                mtConcordIni.WriteValue("STATUS", "status_desc", "QUALITY_FAILURE");
                mtConcordIni.WriteValue("STATUS", "errormsg", ConcordResult.ToString(rslt));
            }
            else
            {
                // Other failures are shifted into the 700 range: -4 gives -704 and 0 gives -700.
                // These set status 1.
                rslt -= 700;
                mtConcordIni.WriteValue("STATUS", "status", 1);
                mtConcordIni.WriteValue("STATUS", "status_desc", "FAILED");
                mtConcordIni.WriteValue("STATUS", "errormsg", ConcordResult.ToString(rslt));
            }

            // As in the CREATE path, both .Done and .Done.bak are copied after the STATUS keys are
            // written.
            File.Copy(CNGlobal.cInProcessFileName, CNGlobal.cDoneFileName, true);
            File.Copy(CNGlobal.cInProcessFileName, CNGlobal.cDoneFileName + ".bak", true);

            try
            {
                System.IO.File.Delete(CNGlobal.cInProcessFileName);
            }
            catch
            {
            }

        }

        #endregion DownloadDraft-FinalJob

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // This runs on every close, whether from the timer or the Close button, and clears
                // the shared CNGlobal objects.
                CNGlobal.cLib = null;
                CNGlobal.cConfig = null;
            }
            catch
            {
            }
        }

        private void btnSendFinalDocument_Click(object sender, EventArgs e)
        {
            // An empty job ID stops the send before any file is chosen.
            if (txtFinalJobID.Text != string.Empty)
            {
                openFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    int iFinal = Concord.SendFinalDocument(txtFinalJobID.Text, openFileDialog1.FileName);
                    // The reply shares the result box with Download Draft. The job ID is cleared
                    // only after a file was chosen and sent.
                    txtDownloadRslt.Text = iFinal.ToString();
                    txtFinalJobID.Text = String.Empty;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Missing Concord Job Number");
            }
        }

        /// <summary>
        /// The sender is cast to TextBox, so this helper only suits TextBox hover handlers. A new
        /// balloon ToolTip with no delay is created on each hover.
        /// </summary>
        private static void ToolTipOption(Object sender, String msg)
        {
            System.Windows.Forms.TextBox txtctrl = (System.Windows.Forms.TextBox)sender;

            ToolTip tp1 = new ToolTip();
            tp1.IsBalloon = true;
            tp1.InitialDelay = 0;
            tp1.SetToolTip(txtctrl, msg);
        }

        private void txtValidateResult_MouseHover(object sender, EventArgs e)
        {
            String Message = "Success returns DictatorID" +
                Environment.NewLine +
                "Errors" + Environment.NewLine +
                "-1: Invalid username or password specified in Config" + Environment.NewLine +
                "-2: Invalid dictator/site combination";

            ToolTipOption(sender, Message);
        }

        private void txtHSTDictatorID_MouseHover(object sender, EventArgs e)
        {
            String Message = "Success returns DictatorID" +
                Environment.NewLine +
                "Errors" + Environment.NewLine +
                "  -1: Invalid username or password specified in Config" + Environment.NewLine +
                "  -2: Invalid group or no group specified" + Environment.NewLine +
                "  -4: Invalid site specified in Dictator Object" + Environment.NewLine +
                "  -8: Dictator is already registered at this site";

            ToolTipOption(sender, Message);
        }

        private void txtHarmonyJobID_MouseHover(object sender, EventArgs e)
        {
            String Message = "Success returns JobID" +
                Environment.NewLine +
                "Errors" + Environment.NewLine +
                "-1: Invalid username or password specified in Config" + Environment.NewLine +
                "-2: Invalid group or no group specified" + Environment.NewLine +
                "-4: Invalid site" + Environment.NewLine +
                "-8: Invalid dictator" + Environment.NewLine +
                "-16: Dictator is not registered with this site" + Environment.NewLine +
                "-32: Invalid audio format specified" + Environment.NewLine +
                "-64: Failed to transfer audio file" + Environment.NewLine +
                "-128: Invalid Document Type specified";

            ToolTipOption(sender, Message);
        }

        private void txtDictatorScore_MouseHover(object sender, EventArgs e)
        {
            String Message = "Success returns Dictator Score" +
             Environment.NewLine +
             "Errors" + Environment.NewLine +
             "-1: Invalid username or password specified in Config" + Environment.NewLine +
             "-2: Invalid dictator/site combination";

            ToolTipOption(sender, Message);
        }

        private void txtDownloadRslt_MouseHover(object sender, EventArgs e)
        {
            String Message = "Success returns a positive value" +
               Environment.NewLine +
               "Errors" + Environment.NewLine +
               "-1: Invalid username or password specified in Config" + Environment.NewLine +
               "-2: VR draft not available" + Environment.NewLine +
               "-2: Invalid JobID specified for Final Document" + Environment.NewLine +
               "-4: Failed to download VR draft from system";

            ToolTipOption(sender, Message);
        }

        private void txtFinalRslt_MouseHover(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The reply string is shown as is. label20 describes its columns as JobID, ClientJobID,
        /// Available, AuthorScore and DraftScore.
        /// </summary>
        private void btnGetAvailableDrafts_Click(object sender, EventArgs e)
        {
            //Get next available draft
            txtFinalRslt.Text = Concord.GetNextDraft();
        }

        private void chbTrainingFile_MouseHover(object sender, EventArgs e)
        {
            String Message = ".XML file must have the same name as the .WAV file.";
            // The tooltip is built here instead of in ToolTipOption because that helper's TextBox
            // cast would fail for a CheckBox.
            System.Windows.Forms.CheckBox chkCtrl = (System.Windows.Forms.CheckBox)sender;

            ToolTip tp1 = new ToolTip();
            tp1.IsBalloon = true;
            tp1.InitialDelay = 0;
            tp1.SetToolTip(chkCtrl, Message);
        }

        private void btnGetDictatorScore_Click(object sender, EventArgs e)
        {
            // The score, VR Enabled and VR Disabled buttons all read the dictator ID from
            // txtConcordIDforScore.
            txtDictatorScore.Text = Concord.DictatorScore(txtConcordIDforScore.Text).ToString();
        }

        private void btnSetVRMode_Click(object sender, EventArgs e)
        {
            // SetVRMode's integer reply is shown in txtVRMode, and its hover text explains 0 and
            // 1.
            txtVRMode.Text = Concord.SetVRMode(txtConcordIDforScore.Text, true).ToString();
        }


        private void btnSetVRDisabled_Click(object sender, EventArgs e)
        {
            // call ws method to set vr mode = off
            txtVRMode.Text = Concord.SetVRMode(txtConcordIDforScore.Text, false).ToString();
        }


        private void txtVRMode_MouseHover(object sender, EventArgs e)
        {
            String Message = "Success returns VR Mode" +
              Environment.NewLine +
              "0: Author is Disabled for VR Drafts" + Environment.NewLine +
              "1: Author is Enabled for VR Drafts";
            
            ToolTipOption(sender, Message);
        }
    }
}

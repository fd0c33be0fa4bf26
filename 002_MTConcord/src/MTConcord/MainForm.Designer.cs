namespace MTConcord
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtHSTDictatorID = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.txtClientDictatorID = new System.Windows.Forms.TextBox();
            this.txtSiteID = new System.Windows.Forms.TextBox();
            this.btnRegisterDictator = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtValidateResult = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.btnValidateDictator = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radio11KHz = new System.Windows.Forms.RadioButton();
            this.radio8KHz = new System.Windows.Forms.RadioButton();
            this.lblSubmitTime = new System.Windows.Forms.Label();
            this.chbTrainingFile = new System.Windows.Forms.CheckBox();
            this.btnLoadFile = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtJobDictatorID = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtJobSiteID = new System.Windows.Forms.TextBox();
            this.udPriority = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.txtHarmonyJobID = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtClientJobID = new System.Windows.Forms.TextBox();
            this.txtDocTypeID = new System.Windows.Forms.TextBox();
            this.btnSubmitJob = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtDownloadRslt = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtFinalJobID = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtDraftJobID = new System.Windows.Forms.TextBox();
            this.btnSendFinalDocument = new System.Windows.Forms.Button();
            this.btnDownloadDraft = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btnGetAvailableDrafts = new System.Windows.Forms.Button();
            this.lblDrafts = new System.Windows.Forms.Label();
            this.txtFinalRslt = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtConcordIDforScore = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtDictatorScore = new System.Windows.Forms.TextBox();
            this.btnGetDictatorScore = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnSetVRDisabled = new System.Windows.Forms.Button();
            this.txtVRMode = new System.Windows.Forms.TextBox();
            this.btnSetVRMode = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPriority)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtHSTDictatorID);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtLastName);
            this.groupBox1.Controls.Add(this.txtFirstName);
            this.groupBox1.Controls.Add(this.txtClientDictatorID);
            this.groupBox1.Controls.Add(this.txtSiteID);
            this.groupBox1.Controls.Add(this.btnRegisterDictator);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(851, 67);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Register Dictator";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(668, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "Concord Dictator ID";
            // 
            // txtHSTDictatorID
            // 
            this.txtHSTDictatorID.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtHSTDictatorID.Location = new System.Drawing.Point(671, 34);
            this.txtHSTDictatorID.Name = "txtHSTDictatorID";
            this.txtHSTDictatorID.ReadOnly = true;
            this.txtHSTDictatorID.Size = new System.Drawing.Size(171, 20);
            this.txtHSTDictatorID.TabIndex = 41;
            this.txtHSTDictatorID.MouseHover += new System.EventHandler(this.txtHSTDictatorID_MouseHover);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(473, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 40;
            this.label7.Text = "Last Name";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(367, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 13);
            this.label6.TabIndex = 39;
            this.label6.Text = "First Name";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(264, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 13);
            this.label5.TabIndex = 38;
            this.label5.Text = "IxdeLio DictatorID";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(155, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 37;
            this.label4.Text = "Concord SiteID";
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(476, 32);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(100, 20);
            this.txtLastName.TabIndex = 36;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(370, 32);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(100, 20);
            this.txtFirstName.TabIndex = 35;
            // 
            // txtClientDictatorID
            // 
            this.txtClientDictatorID.Location = new System.Drawing.Point(264, 32);
            this.txtClientDictatorID.Name = "txtClientDictatorID";
            this.txtClientDictatorID.Size = new System.Drawing.Size(100, 20);
            this.txtClientDictatorID.TabIndex = 34;
            // 
            // txtSiteID
            // 
            this.txtSiteID.Location = new System.Drawing.Point(158, 32);
            this.txtSiteID.Name = "txtSiteID";
            this.txtSiteID.Size = new System.Drawing.Size(100, 20);
            this.txtSiteID.TabIndex = 33;
            // 
            // btnRegisterDictator
            // 
            this.btnRegisterDictator.Location = new System.Drawing.Point(19, 32);
            this.btnRegisterDictator.Name = "btnRegisterDictator";
            this.btnRegisterDictator.Size = new System.Drawing.Size(120, 23);
            this.btnRegisterDictator.TabIndex = 32;
            this.btnRegisterDictator.Text = "Register Dictator";
            this.btnRegisterDictator.UseVisualStyleBackColor = true;
            this.btnRegisterDictator.Click += new System.EventHandler(this.btnRegisterDictator_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtValidateResult);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.btnValidateDictator);
            this.groupBox2.Location = new System.Drawing.Point(12, 85);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(851, 67);
            this.groupBox2.TabIndex = 53;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Validate Dictator";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(668, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 45;
            this.label8.Text = "Result";
            // 
            // txtValidateResult
            // 
            this.txtValidateResult.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtValidateResult.Location = new System.Drawing.Point(671, 34);
            this.txtValidateResult.Name = "txtValidateResult";
            this.txtValidateResult.ReadOnly = true;
            this.txtValidateResult.Size = new System.Drawing.Size(171, 20);
            this.txtValidateResult.TabIndex = 44;
            this.txtValidateResult.MouseHover += new System.EventHandler(this.txtValidateResult_MouseHover);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(261, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 43;
            this.label2.Text = "Concord DictatorID";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(155, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 42;
            this.label3.Text = "Concord SiteID";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(264, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 41;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(158, 35);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 20);
            this.textBox2.TabIndex = 40;
            // 
            // btnValidateDictator
            // 
            this.btnValidateDictator.Location = new System.Drawing.Point(19, 32);
            this.btnValidateDictator.Name = "btnValidateDictator";
            this.btnValidateDictator.Size = new System.Drawing.Size(120, 23);
            this.btnValidateDictator.TabIndex = 39;
            this.btnValidateDictator.Text = "Validate Dictator";
            this.btnValidateDictator.UseVisualStyleBackColor = true;
            this.btnValidateDictator.Click += new System.EventHandler(this.btnValidateDictator_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radio11KHz);
            this.groupBox3.Controls.Add(this.radio8KHz);
            this.groupBox3.Controls.Add(this.lblSubmitTime);
            this.groupBox3.Controls.Add(this.chbTrainingFile);
            this.groupBox3.Controls.Add(this.btnLoadFile);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.txtJobDictatorID);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.txtJobSiteID);
            this.groupBox3.Controls.Add(this.udPriority);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.txtHarmonyJobID);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.txtClientJobID);
            this.groupBox3.Controls.Add(this.txtDocTypeID);
            this.groupBox3.Controls.Add(this.btnSubmitJob);
            this.groupBox3.Location = new System.Drawing.Point(12, 269);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(851, 119);
            this.groupBox3.TabIndex = 54;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Submit Job";
            // 
            // radio11KHz
            // 
            this.radio11KHz.AutoSize = true;
            this.radio11KHz.Checked = true;
            this.radio11KHz.Location = new System.Drawing.Point(395, 87);
            this.radio11KHz.Name = "radio11KHz";
            this.radio11KHz.Size = new System.Drawing.Size(58, 17);
            this.radio11KHz.TabIndex = 72;
            this.radio11KHz.TabStop = true;
            this.radio11KHz.Text = "Type 5";
            this.radio11KHz.UseVisualStyleBackColor = true;
            // 
            // radio8KHz
            // 
            this.radio8KHz.AutoSize = true;
            this.radio8KHz.Location = new System.Drawing.Point(395, 64);
            this.radio8KHz.Name = "radio8KHz";
            this.radio8KHz.Size = new System.Drawing.Size(58, 17);
            this.radio8KHz.TabIndex = 71;
            this.radio8KHz.Text = "Type 3";
            this.radio8KHz.UseVisualStyleBackColor = true;
            // 
            // lblSubmitTime
            // 
            this.lblSubmitTime.AutoSize = true;
            this.lblSubmitTime.Location = new System.Drawing.Point(671, 101);
            this.lblSubmitTime.Name = "lblSubmitTime";
            this.lblSubmitTime.Size = new System.Drawing.Size(68, 13);
            this.lblSubmitTime.TabIndex = 68;
            this.lblSubmitTime.Text = "Submit Time:";
            // 
            // chbTrainingFile
            // 
            this.chbTrainingFile.AutoSize = true;
            this.chbTrainingFile.Location = new System.Drawing.Point(263, 35);
            this.chbTrainingFile.Name = "chbTrainingFile";
            this.chbTrainingFile.Size = new System.Drawing.Size(111, 17);
            this.chbTrainingFile.TabIndex = 67;
            this.chbTrainingFile.Text = "Send Training File";
            this.chbTrainingFile.UseVisualStyleBackColor = true;
            this.chbTrainingFile.MouseHover += new System.EventHandler(this.chbTrainingFile_MouseHover);
            // 
            // btnLoadFile
            // 
            this.btnLoadFile.Location = new System.Drawing.Point(502, 32);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Size = new System.Drawing.Size(106, 23);
            this.btnLoadFile.TabIndex = 66;
            this.btnLoadFile.Text = "Load File";
            this.btnLoadFile.UseVisualStyleBackColor = true;
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(133, 16);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(98, 13);
            this.label15.TabIndex = 65;
            this.label15.Text = "Concord DictatorID";
            // 
            // txtJobDictatorID
            // 
            this.txtJobDictatorID.Location = new System.Drawing.Point(136, 32);
            this.txtJobDictatorID.Name = "txtJobDictatorID";
            this.txtJobDictatorID.Size = new System.Drawing.Size(100, 20);
            this.txtJobDictatorID.TabIndex = 64;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(79, 13);
            this.label14.TabIndex = 63;
            this.label14.Text = "Concord SiteID";
            // 
            // txtJobSiteID
            // 
            this.txtJobSiteID.Location = new System.Drawing.Point(19, 32);
            this.txtJobSiteID.Name = "txtJobSiteID";
            this.txtJobSiteID.Size = new System.Drawing.Size(100, 20);
            this.txtJobSiteID.TabIndex = 62;
            // 
            // udPriority
            // 
            this.udPriority.Location = new System.Drawing.Point(164, 79);
            this.udPriority.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udPriority.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udPriority.Name = "udPriority";
            this.udPriority.Size = new System.Drawing.Size(72, 20);
            this.udPriority.TabIndex = 61;
            this.udPriority.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(668, 62);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(81, 13);
            this.label13.TabIndex = 60;
            this.label13.Text = "Concord Job ID";
            // 
            // txtHarmonyJobID
            // 
            this.txtHarmonyJobID.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtHarmonyJobID.Location = new System.Drawing.Point(674, 78);
            this.txtHarmonyJobID.Name = "txtHarmonyJobID";
            this.txtHarmonyJobID.ReadOnly = true;
            this.txtHarmonyJobID.Size = new System.Drawing.Size(171, 20);
            this.txtHarmonyJobID.TabIndex = 59;
            this.txtHarmonyJobID.MouseHover += new System.EventHandler(this.txtHarmonyJobID_MouseHover);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(392, 37);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(81, 13);
            this.label11.TabIndex = 58;
            this.label11.Text = "Audio Format";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(239, 62);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 13);
            this.label10.TabIndex = 56;
            this.label10.Text = "IxdeLio CNetJob #";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 64);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(140, 13);
            this.label9.TabIndex = 55;
            this.label9.Text = "Concord Document Type ID";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(161, 62);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(38, 13);
            this.label12.TabIndex = 54;
            this.label12.Text = "Priority";
            // 
            // txtClientJobID
            // 
            this.txtClientJobID.Location = new System.Drawing.Point(242, 79);
            this.txtClientJobID.Name = "txtClientJobID";
            this.txtClientJobID.Size = new System.Drawing.Size(132, 20);
            this.txtClientJobID.TabIndex = 53;
            // 
            // txtDocTypeID
            // 
            this.txtDocTypeID.Location = new System.Drawing.Point(19, 79);
            this.txtDocTypeID.Name = "txtDocTypeID";
            this.txtDocTypeID.Size = new System.Drawing.Size(127, 20);
            this.txtDocTypeID.TabIndex = 52;
            // 
            // btnSubmitJob
            // 
            this.btnSubmitJob.Location = new System.Drawing.Point(502, 76);
            this.btnSubmitJob.Name = "btnSubmitJob";
            this.btnSubmitJob.Size = new System.Drawing.Size(106, 23);
            this.btnSubmitJob.TabIndex = 51;
            this.btnSubmitJob.Text = "Submit Job";
            this.btnSubmitJob.UseVisualStyleBackColor = true;
            this.btnSubmitJob.Click += new System.EventHandler(this.btnSubmitJob_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.txtDownloadRslt);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.txtFinalJobID);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.txtDraftJobID);
            this.groupBox4.Controls.Add(this.btnSendFinalDocument);
            this.groupBox4.Controls.Add(this.btnDownloadDraft);
            this.groupBox4.Location = new System.Drawing.Point(12, 394);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(851, 124);
            this.groupBox4.TabIndex = 55;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Download VR Draft and Finalize Job";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(665, 46);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(37, 13);
            this.label17.TabIndex = 67;
            this.label17.Text = "Result";
            // 
            // txtDownloadRslt
            // 
            this.txtDownloadRslt.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtDownloadRslt.Location = new System.Drawing.Point(668, 62);
            this.txtDownloadRslt.Name = "txtDownloadRslt";
            this.txtDownloadRslt.ReadOnly = true;
            this.txtDownloadRslt.Size = new System.Drawing.Size(171, 20);
            this.txtDownloadRslt.TabIndex = 66;
            this.txtDownloadRslt.MouseHover += new System.EventHandler(this.txtDownloadRslt_MouseHover);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(155, 69);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(78, 13);
            this.label18.TabIndex = 67;
            this.label18.Text = "Concord JobID";
            // 
            // txtFinalJobID
            // 
            this.txtFinalJobID.Location = new System.Drawing.Point(158, 85);
            this.txtFinalJobID.Name = "txtFinalJobID";
            this.txtFinalJobID.Size = new System.Drawing.Size(143, 20);
            this.txtFinalJobID.TabIndex = 66;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(155, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(78, 13);
            this.label16.TabIndex = 65;
            this.label16.Text = "Concord JobID";
            // 
            // txtDraftJobID
            // 
            this.txtDraftJobID.Location = new System.Drawing.Point(158, 34);
            this.txtDraftJobID.Name = "txtDraftJobID";
            this.txtDraftJobID.Size = new System.Drawing.Size(143, 20);
            this.txtDraftJobID.TabIndex = 64;
            // 
            // btnSendFinalDocument
            // 
            this.btnSendFinalDocument.Location = new System.Drawing.Point(19, 82);
            this.btnSendFinalDocument.Name = "btnSendFinalDocument";
            this.btnSendFinalDocument.Size = new System.Drawing.Size(120, 23);
            this.btnSendFinalDocument.TabIndex = 22;
            this.btnSendFinalDocument.Text = "Send Finalized Doc";
            this.btnSendFinalDocument.UseVisualStyleBackColor = true;
            this.btnSendFinalDocument.Click += new System.EventHandler(this.btnSendFinalDocument_Click);
            // 
            // btnDownloadDraft
            // 
            this.btnDownloadDraft.Location = new System.Drawing.Point(19, 31);
            this.btnDownloadDraft.Name = "btnDownloadDraft";
            this.btnDownloadDraft.Size = new System.Drawing.Size(120, 23);
            this.btnDownloadDraft.TabIndex = 21;
            this.btnDownloadDraft.Text = "Download Draft";
            this.btnDownloadDraft.UseVisualStyleBackColor = true;
            this.btnDownloadDraft.Click += new System.EventHandler(this.btnDownloadDraft_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.btnGetAvailableDrafts);
            this.groupBox5.Controls.Add(this.lblDrafts);
            this.groupBox5.Controls.Add(this.txtFinalRslt);
            this.groupBox5.Location = new System.Drawing.Point(12, 524);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(851, 80);
            this.groupBox5.TabIndex = 56;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Misc Info";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(399, 62);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(286, 13);
            this.label20.TabIndex = 72;
            this.label20.Text = "( JobID | ClientJobID | Available | AuthorScore | DraftScore )";
            // 
            // btnGetAvailableDrafts
            // 
            this.btnGetAvailableDrafts.Location = new System.Drawing.Point(19, 37);
            this.btnGetAvailableDrafts.Name = "btnGetAvailableDrafts";
            this.btnGetAvailableDrafts.Size = new System.Drawing.Size(120, 23);
            this.btnGetAvailableDrafts.TabIndex = 71;
            this.btnGetAvailableDrafts.Text = "Get Available Drafts";
            this.btnGetAvailableDrafts.UseVisualStyleBackColor = true;
            this.btnGetAvailableDrafts.Click += new System.EventHandler(this.btnGetAvailableDrafts_Click);
            // 
            // lblDrafts
            // 
            this.lblDrafts.AutoSize = true;
            this.lblDrafts.Location = new System.Drawing.Point(399, 23);
            this.lblDrafts.Name = "lblDrafts";
            this.lblDrafts.Size = new System.Drawing.Size(35, 13);
            this.lblDrafts.TabIndex = 69;
            this.lblDrafts.Text = "Drafts";
            // 
            // txtFinalRslt
            // 
            this.txtFinalRslt.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtFinalRslt.Location = new System.Drawing.Point(402, 39);
            this.txtFinalRslt.Name = "txtFinalRslt";
            this.txtFinalRslt.ReadOnly = true;
            this.txtFinalRslt.Size = new System.Drawing.Size(440, 20);
            this.txtFinalRslt.TabIndex = 68;
            this.txtFinalRslt.MouseHover += new System.EventHandler(this.txtFinalRslt_MouseHover);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(155, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(98, 13);
            this.label19.TabIndex = 76;
            this.label19.Text = "Concord DictatorID";
            // 
            // txtConcordIDforScore
            // 
            this.txtConcordIDforScore.Location = new System.Drawing.Point(158, 35);
            this.txtConcordIDforScore.Name = "txtConcordIDforScore";
            this.txtConcordIDforScore.Size = new System.Drawing.Size(100, 20);
            this.txtConcordIDforScore.TabIndex = 75;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(668, 19);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(35, 13);
            this.label21.TabIndex = 74;
            this.label21.Text = "Score";
            // 
            // txtDictatorScore
            // 
            this.txtDictatorScore.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtDictatorScore.Location = new System.Drawing.Point(671, 35);
            this.txtDictatorScore.Name = "txtDictatorScore";
            this.txtDictatorScore.ReadOnly = true;
            this.txtDictatorScore.Size = new System.Drawing.Size(168, 20);
            this.txtDictatorScore.TabIndex = 73;
            this.txtDictatorScore.MouseHover += new System.EventHandler(this.txtDictatorScore_MouseHover);
            // 
            // btnGetDictatorScore
            // 
            this.btnGetDictatorScore.Location = new System.Drawing.Point(19, 32);
            this.btnGetDictatorScore.Name = "btnGetDictatorScore";
            this.btnGetDictatorScore.Size = new System.Drawing.Size(120, 23);
            this.btnGetDictatorScore.TabIndex = 70;
            this.btnGetDictatorScore.Text = "Get Dictator Score";
            this.btnGetDictatorScore.UseVisualStyleBackColor = true;
            this.btnGetDictatorScore.Click += new System.EventHandler(this.btnGetDictatorScore_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(884, 41);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 57;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnSetVRDisabled);
            this.groupBox6.Controls.Add(this.txtVRMode);
            this.groupBox6.Controls.Add(this.btnSetVRMode);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Controls.Add(this.btnGetDictatorScore);
            this.groupBox6.Controls.Add(this.txtConcordIDforScore);
            this.groupBox6.Controls.Add(this.txtDictatorScore);
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Location = new System.Drawing.Point(12, 158);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(845, 105);
            this.groupBox6.TabIndex = 58;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Author Score";
            // 
            // btnSetVRDisabled
            // 
            this.btnSetVRDisabled.Location = new System.Drawing.Point(158, 69);
            this.btnSetVRDisabled.Name = "btnSetVRDisabled";
            this.btnSetVRDisabled.Size = new System.Drawing.Size(119, 23);
            this.btnSetVRDisabled.TabIndex = 79;
            this.btnSetVRDisabled.Text = "VR Mode Disabled";
            this.btnSetVRDisabled.UseVisualStyleBackColor = true;
            this.btnSetVRDisabled.Click += new System.EventHandler(this.btnSetVRDisabled_Click);
            // 
            // txtVRMode
            // 
            this.txtVRMode.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtVRMode.Location = new System.Drawing.Point(671, 72);
            this.txtVRMode.Name = "txtVRMode";
            this.txtVRMode.ReadOnly = true;
            this.txtVRMode.Size = new System.Drawing.Size(168, 20);
            this.txtVRMode.TabIndex = 78;
            this.txtVRMode.MouseHover += new System.EventHandler(this.txtVRMode_MouseHover);
            // 
            // btnSetVRMode
            // 
            this.btnSetVRMode.Location = new System.Drawing.Point(20, 69);
            this.btnSetVRMode.Name = "btnSetVRMode";
            this.btnSetVRMode.Size = new System.Drawing.Size(119, 23);
            this.btnSetVRMode.TabIndex = 77;
            this.btnSetVRMode.Text = "VR Mode Enabled";
            this.btnSetVRMode.UseVisualStyleBackColor = true;
            this.btnSetVRMode.Click += new System.EventHandler(this.btnSetVRMode_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(971, 616);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MTConcord Processor";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPriority)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtHSTDictatorID;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.TextBox txtClientDictatorID;
        private System.Windows.Forms.TextBox txtSiteID;
        private System.Windows.Forms.Button btnRegisterDictator;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtValidateResult;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btnValidateDictator;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblSubmitTime;
        private System.Windows.Forms.CheckBox chbTrainingFile;
        private System.Windows.Forms.Button btnLoadFile;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtJobDictatorID;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtJobSiteID;
        private System.Windows.Forms.NumericUpDown udPriority;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtHarmonyJobID;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtClientJobID;
        private System.Windows.Forms.TextBox txtDocTypeID;
        private System.Windows.Forms.Button btnSubmitJob;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtDownloadRslt;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtFinalJobID;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtDraftJobID;
        private System.Windows.Forms.Button btnSendFinalDocument;
        private System.Windows.Forms.Button btnDownloadDraft;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtDictatorScore;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btnGetAvailableDrafts;
        private System.Windows.Forms.Button btnGetDictatorScore;
        private System.Windows.Forms.Label lblDrafts;
        private System.Windows.Forms.TextBox txtFinalRslt;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.RadioButton radio11KHz;
        private System.Windows.Forms.RadioButton radio8KHz;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtConcordIDforScore;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox txtVRMode;
        private System.Windows.Forms.Button btnSetVRMode;
        private System.Windows.Forms.Button btnSetVRDisabled;
    }
}

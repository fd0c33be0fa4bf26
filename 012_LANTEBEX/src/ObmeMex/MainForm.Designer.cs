using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using HstCtrl;

namespace ObmeMex
{


    partial class MainForm
    {

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panelValidate = new System.Windows.Forms.Panel();
            this.btnCollapse = new System.Windows.Forms.Button();
            this.buttoneditReportType = new DevExpress.XtraEditors.ButtonEdit();
            this.lblReportTypeDescription = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMasterSearch = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.timerRun = new System.Windows.Forms.Timer(this.components);
            this.bntSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndoTyping = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRedoTyping = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditFindIncompleteMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertTemplateNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertIncompleteMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertBookmark = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInsertProviderFullName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertProviderLastName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInsertSymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTextBold = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTextUnderline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTextItalic = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTextToggleCase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuParagraph = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuParagraphToggleSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuParagraphToggleSubsection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuParagraphToggleList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuParagraphMoveToParagraphBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToParagraphEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuParagraphSelectToParagraphBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToParagraphEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableCreateTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableDeleteTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuTableAddRowAbove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableAddRowBelow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuTableAddColumnLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableAddColumnRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableDeleteColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportSpellCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportPreviousReports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportCCList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuReportInstructions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportReportNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportDocumentStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReportSplitDocumentAtCursor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRemoveIncompleteMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveALLIncompleteMarkers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMasterSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDeletePreambleText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnHighlightPreamble = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUser = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserExpandTypeQuickAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserExpandTypeLookup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserExpandTypeMaintenance = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserExpandTypeGroupFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUserIncreaseFontSize = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserDecreaseFontSize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUserLiveSpellCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserHighlightOnPlayback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUserRevealCodes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudioTogglePlaying = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudiotoggleCursorAttachment = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudioSynchronizeAudioToTextPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudioSynchronizeTextToAudioPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAudioRewind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudioFastForward = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAudioIncreaseSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudioNormalSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudioDecreaseSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBoxScreenSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblJob = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblOriginalJob = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblSite = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblPatientAge = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblReceived = new System.Windows.Forms.Label();
            this.panelSpacer = new System.Windows.Forms.Panel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.timerDoWork = new System.Windows.Forms.Timer(this.components);
            this.btnPlay = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnStop = new System.Windows.Forms.Button();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnRewind = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.comboBoxAudioSpeed = new System.Windows.Forms.ComboBox();
            this.lblAudioLength = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblAudioPOS = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelRDS = new System.Windows.Forms.Panel();
            this.HstCtrl1 = new HstCtrl.HstEd();
            this.btnBegin = new System.Windows.Forms.Button();
            this.btnEnd = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panelValidate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttoneditReportType.Properties)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelValidate
            // 
            this.panelValidate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(181)))), ((int)(((byte)(224)))));
            this.panelValidate.Controls.Add(this.btnCollapse);
            this.panelValidate.Controls.Add(this.buttoneditReportType);
            this.panelValidate.Controls.Add(this.lblReportTypeDescription);
            this.panelValidate.Controls.Add(this.label1);
            this.panelValidate.Location = new System.Drawing.Point(0, 27);
            this.panelValidate.Name = "panelValidate";
            this.panelValidate.Size = new System.Drawing.Size(273, 78);
            this.panelValidate.TabIndex = 0;
            // 
            // btnCollapse
            // 
            this.btnCollapse.FlatAppearance.BorderSize = 0;
            this.btnCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapse.Location = new System.Drawing.Point(234, 49);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(33, 23);
            this.btnCollapse.TabIndex = 0;
            this.btnCollapse.Text = "<<";
            this.btnCollapse.UseVisualStyleBackColor = true;
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // buttoneditReportType
            // 
            this.buttoneditReportType.Location = new System.Drawing.Point(83, 5);
            this.buttoneditReportType.Name = "buttoneditReportType";
            this.buttoneditReportType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttoneditReportType.Size = new System.Drawing.Size(173, 20);
            this.buttoneditReportType.TabIndex = 6;
            this.buttoneditReportType.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttoneditReportType_ButtonClick);
            // 
            // lblReportTypeDescription
            // 
            this.lblReportTypeDescription.AutoSize = true;
            this.lblReportTypeDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReportTypeDescription.Location = new System.Drawing.Point(11, 30);
            this.lblReportTypeDescription.Name = "lblReportTypeDescription";
            this.lblReportTypeDescription.Size = new System.Drawing.Size(89, 13);
            this.lblReportTypeDescription.TabIndex = 5;
            this.lblReportTypeDescription.Text = "[Report Name]";
            this.lblReportTypeDescription.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Report Type";
            // 
            // btnMasterSearch
            // 
            this.btnMasterSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMasterSearch.Location = new System.Drawing.Point(150, 626);
            this.btnMasterSearch.Name = "btnMasterSearch";
            this.btnMasterSearch.Size = new System.Drawing.Size(97, 23);
            this.btnMasterSearch.TabIndex = 3;
            this.btnMasterSearch.Text = "Master Search";
            this.btnMasterSearch.UseVisualStyleBackColor = true;
            this.btnMasterSearch.Click += new System.EventHandler(this.btnMasterSearch_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnValidate.Location = new System.Drawing.Point(18, 625);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(97, 23);
            this.btnValidate.TabIndex = 2;
            this.btnValidate.Text = "Apply RDS";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // timerRun
            // 
            this.timerRun.Enabled = true;
            this.timerRun.Interval = 250;
            this.timerRun.Tick += new System.EventHandler(this.timerRun_Tick);
            // 
            // bntSave
            // 
            this.bntSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bntSave.Location = new System.Drawing.Point(995, 626);
            this.bntSave.Name = "bntSave";
            this.bntSave.Size = new System.Drawing.Size(75, 23);
            this.bntSave.TabIndex = 3;
            this.bntSave.Text = "Save (F10)";
            this.bntSave.UseVisualStyleBackColor = true;
            this.bntSave.Click += new System.EventHandler(this.bntSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(914, 626);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuInsert,
            this.mnuText,
            this.mnuParagraph,
            this.mnuTable,
            this.mnuReport,
            this.mnuUser,
            this.mnuAudio});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1082, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileSave,
            this.toolStripMenuItem1,
            this.mnuFileExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "File";
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.ShortcutKeyDisplayString = "F10";
            this.mnuFileSave.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.mnuFileSave.Size = new System.Drawing.Size(123, 22);
            this.mnuFileSave.Text = "Save";
            this.mnuFileSave.ToolTipText = "Save current changes";
            this.mnuFileSave.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(120, 6);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(123, 22);
            this.mnuFileExit.Text = "Exit";
            this.mnuFileExit.ToolTipText = "Close document without saving";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditUndoTyping,
            this.mnuEditRedoTyping,
            this.mnuEditCut,
            this.mnuEditPaste,
            this.mnuEditCopy,
            this.toolStripMenuItem2,
            this.mnuEditSelectAll,
            this.toolStripMenuItem3,
            this.mnuEditFind,
            this.mnuEditFindIncompleteMarker});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "Edit";
            // 
            // mnuEditUndoTyping
            // 
            this.mnuEditUndoTyping.Name = "mnuEditUndoTyping";
            this.mnuEditUndoTyping.ShortcutKeyDisplayString = "Ctrl+Z";
            this.mnuEditUndoTyping.Size = new System.Drawing.Size(260, 22);
            this.mnuEditUndoTyping.Text = "Undo Typing";
            // 
            // mnuEditRedoTyping
            // 
            this.mnuEditRedoTyping.Name = "mnuEditRedoTyping";
            this.mnuEditRedoTyping.ShortcutKeyDisplayString = "Ctrl+Y";
            this.mnuEditRedoTyping.Size = new System.Drawing.Size(260, 22);
            this.mnuEditRedoTyping.Text = "Redo Typing";
            // 
            // mnuEditCut
            // 
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.ShortcutKeyDisplayString = "Ctrl+X";
            this.mnuEditCut.Size = new System.Drawing.Size(260, 22);
            this.mnuEditCut.Text = "Cut";
            // 
            // mnuEditPaste
            // 
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.ShortcutKeyDisplayString = "Ctrl+V";
            this.mnuEditPaste.Size = new System.Drawing.Size(260, 22);
            this.mnuEditPaste.Text = "Paste";
            // 
            // mnuEditCopy
            // 
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.ShortcutKeyDisplayString = "Ctrl+C";
            this.mnuEditCopy.Size = new System.Drawing.Size(260, 22);
            this.mnuEditCopy.Text = "Copy";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuEditSelectAll
            // 
            this.mnuEditSelectAll.Name = "mnuEditSelectAll";
            this.mnuEditSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.A)));
            this.mnuEditSelectAll.Size = new System.Drawing.Size(260, 22);
            this.mnuEditSelectAll.Text = "Select All";
            this.mnuEditSelectAll.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuEditFind
            // 
            this.mnuEditFind.Name = "mnuEditFind";
            this.mnuEditFind.ShortcutKeyDisplayString = "Ctrl+F";
            this.mnuEditFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuEditFind.Size = new System.Drawing.Size(260, 22);
            this.mnuEditFind.Text = "Find";
            this.mnuEditFind.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuEditFindIncompleteMarker
            // 
            this.mnuEditFindIncompleteMarker.Name = "mnuEditFindIncompleteMarker";
            this.mnuEditFindIncompleteMarker.ShortcutKeyDisplayString = "Ctrl+Alt+I";
            this.mnuEditFindIncompleteMarker.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.I)));
            this.mnuEditFindIncompleteMarker.Size = new System.Drawing.Size(260, 22);
            this.mnuEditFindIncompleteMarker.Text = "Find Incomplete Marker";
            this.mnuEditFindIncompleteMarker.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuInsert
            // 
            this.mnuInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuInsertTemplateNormal,
            this.mnuInsertIncompleteMarker,
            this.mnuInsertBookmark,
            this.toolStripMenuItem4,
            this.mnuInsertProviderFullName,
            this.mnuInsertProviderLastName,
            this.mnuInsertAddress,
            this.toolStripMenuItem5,
            this.mnuInsertSymbol});
            this.mnuInsert.Name = "mnuInsert";
            this.mnuInsert.Size = new System.Drawing.Size(48, 20);
            this.mnuInsert.Text = "Insert";
            // 
            // mnuInsertTemplateNormal
            // 
            this.mnuInsertTemplateNormal.Name = "mnuInsertTemplateNormal";
            this.mnuInsertTemplateNormal.ShortcutKeyDisplayString = "";
            this.mnuInsertTemplateNormal.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.mnuInsertTemplateNormal.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertTemplateNormal.Text = "Template/Normal";
            this.mnuInsertTemplateNormal.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuInsertIncompleteMarker
            // 
            this.mnuInsertIncompleteMarker.Name = "mnuInsertIncompleteMarker";
            this.mnuInsertIncompleteMarker.ShortcutKeyDisplayString = "Ctrl+G";
            this.mnuInsertIncompleteMarker.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertIncompleteMarker.Text = "Incomplete Marker";
            this.mnuInsertIncompleteMarker.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuInsertBookmark
            // 
            this.mnuInsertBookmark.Name = "mnuInsertBookmark";
            this.mnuInsertBookmark.ShortcutKeyDisplayString = "";
            this.mnuInsertBookmark.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.G)));
            this.mnuInsertBookmark.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertBookmark.Text = "Incomplete Marker With Text";
            this.mnuInsertBookmark.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(297, 6);
            // 
            // mnuInsertProviderFullName
            // 
            this.mnuInsertProviderFullName.Name = "mnuInsertProviderFullName";
            this.mnuInsertProviderFullName.ShortcutKeyDisplayString = "Ctrl+D";
            this.mnuInsertProviderFullName.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.mnuInsertProviderFullName.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertProviderFullName.Text = "Provider Full Name";
            this.mnuInsertProviderFullName.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuInsertProviderLastName
            // 
            this.mnuInsertProviderLastName.Name = "mnuInsertProviderLastName";
            this.mnuInsertProviderLastName.ShortcutKeyDisplayString = "Shift+Alt+D";
            this.mnuInsertProviderLastName.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.D)));
            this.mnuInsertProviderLastName.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertProviderLastName.Text = "Provider Last Name";
            this.mnuInsertProviderLastName.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuInsertAddress
            // 
            this.mnuInsertAddress.Name = "mnuInsertAddress";
            this.mnuInsertAddress.ShortcutKeyDisplayString = "Ctrl+A";
            this.mnuInsertAddress.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertAddress.Text = "Address";
            this.mnuInsertAddress.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(297, 6);
            // 
            // mnuInsertSymbol
            // 
            this.mnuInsertSymbol.Name = "mnuInsertSymbol";
            this.mnuInsertSymbol.ShortcutKeyDisplayString = "Ctrl+W";
            this.mnuInsertSymbol.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.mnuInsertSymbol.Size = new System.Drawing.Size(300, 22);
            this.mnuInsertSymbol.Text = "Symbol";
            this.mnuInsertSymbol.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuText
            // 
            this.mnuText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTextBold,
            this.mnuTextUnderline,
            this.mnuTextItalic,
            this.mnuTextToggleCase});
            this.mnuText.Name = "mnuText";
            this.mnuText.Size = new System.Drawing.Size(40, 20);
            this.mnuText.Text = "Text";
            // 
            // mnuTextBold
            // 
            this.mnuTextBold.Name = "mnuTextBold";
            this.mnuTextBold.ShortcutKeyDisplayString = "Ctrl+B";
            this.mnuTextBold.Size = new System.Drawing.Size(212, 22);
            this.mnuTextBold.Text = "Bold";
            this.mnuTextBold.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTextUnderline
            // 
            this.mnuTextUnderline.Name = "mnuTextUnderline";
            this.mnuTextUnderline.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.mnuTextUnderline.Size = new System.Drawing.Size(212, 22);
            this.mnuTextUnderline.Text = "Underline";
            this.mnuTextUnderline.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTextItalic
            // 
            this.mnuTextItalic.Name = "mnuTextItalic";
            this.mnuTextItalic.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.mnuTextItalic.Size = new System.Drawing.Size(212, 22);
            this.mnuTextItalic.Text = "Italic";
            this.mnuTextItalic.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTextToggleCase
            // 
            this.mnuTextToggleCase.Name = "mnuTextToggleCase";
            this.mnuTextToggleCase.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.U)));
            this.mnuTextToggleCase.Size = new System.Drawing.Size(212, 22);
            this.mnuTextToggleCase.Text = "Toggle Case";
            this.mnuTextToggleCase.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuParagraph
            // 
            this.mnuParagraph.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuParagraphToggleSelection,
            this.mnuParagraphToggleSubsection,
            this.toolStripMenuItem6,
            this.mnuParagraphToggleList,
            this.toolStripMenuItem14,
            this.mnuParagraphMoveToParagraphBegin,
            this.moveToParagraphEndToolStripMenuItem,
            this.toolStripMenuItem15,
            this.mnuParagraphSelectToParagraphBegin,
            this.selectToParagraphEndToolStripMenuItem,
            this.toolStripMenuItem16});
            this.mnuParagraph.Name = "mnuParagraph";
            this.mnuParagraph.Size = new System.Drawing.Size(73, 20);
            this.mnuParagraph.Text = "Paragraph";
            // 
            // mnuParagraphToggleSelection
            // 
            this.mnuParagraphToggleSelection.Name = "mnuParagraphToggleSelection";
            this.mnuParagraphToggleSelection.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuParagraphToggleSelection.Size = new System.Drawing.Size(246, 22);
            this.mnuParagraphToggleSelection.Text = "Toggle Selection";
            this.mnuParagraphToggleSelection.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuParagraphToggleSubsection
            // 
            this.mnuParagraphToggleSubsection.Name = "mnuParagraphToggleSubsection";
            this.mnuParagraphToggleSubsection.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.N)));
            this.mnuParagraphToggleSubsection.Size = new System.Drawing.Size(246, 22);
            this.mnuParagraphToggleSubsection.Text = "Toggle Subsection";
            this.mnuParagraphToggleSubsection.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(243, 6);
            // 
            // mnuParagraphToggleList
            // 
            this.mnuParagraphToggleList.Name = "mnuParagraphToggleList";
            this.mnuParagraphToggleList.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.mnuParagraphToggleList.Size = new System.Drawing.Size(246, 22);
            this.mnuParagraphToggleList.Text = "Toggle List";
            this.mnuParagraphToggleList.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(243, 6);
            // 
            // mnuParagraphMoveToParagraphBegin
            // 
            this.mnuParagraphMoveToParagraphBegin.Name = "mnuParagraphMoveToParagraphBegin";
            this.mnuParagraphMoveToParagraphBegin.Size = new System.Drawing.Size(246, 22);
            this.mnuParagraphMoveToParagraphBegin.Text = "Move to Paragraph Begin";
            this.mnuParagraphMoveToParagraphBegin.Click += new System.EventHandler(this.mnuHandler);
            // 
            // moveToParagraphEndToolStripMenuItem
            // 
            this.moveToParagraphEndToolStripMenuItem.Name = "moveToParagraphEndToolStripMenuItem";
            this.moveToParagraphEndToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.moveToParagraphEndToolStripMenuItem.Text = "Move to Paragraph End";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(243, 6);
            // 
            // mnuParagraphSelectToParagraphBegin
            // 
            this.mnuParagraphSelectToParagraphBegin.Name = "mnuParagraphSelectToParagraphBegin";
            this.mnuParagraphSelectToParagraphBegin.Size = new System.Drawing.Size(246, 22);
            this.mnuParagraphSelectToParagraphBegin.Text = "Select to Paragraph Begin";
            this.mnuParagraphSelectToParagraphBegin.Click += new System.EventHandler(this.mnuHandler);
            // 
            // selectToParagraphEndToolStripMenuItem
            // 
            this.selectToParagraphEndToolStripMenuItem.Name = "selectToParagraphEndToolStripMenuItem";
            this.selectToParagraphEndToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.selectToParagraphEndToolStripMenuItem.Text = "Select to Paragraph End";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(243, 6);
            // 
            // mnuTable
            // 
            this.mnuTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTableCreateTable,
            this.mnuTableDeleteTable,
            this.toolStripMenuItem7,
            this.mnuTableAddRowAbove,
            this.mnuTableAddRowBelow,
            this.mnuTableDeleteRow,
            this.toolStripMenuItem8,
            this.mnuTableAddColumnLeft,
            this.mnuTableAddColumnRight,
            this.mnuTableDeleteColumn});
            this.mnuTable.Name = "mnuTable";
            this.mnuTable.Size = new System.Drawing.Size(47, 20);
            this.mnuTable.Text = "Table";
            // 
            // mnuTableCreateTable
            // 
            this.mnuTableCreateTable.Name = "mnuTableCreateTable";
            this.mnuTableCreateTable.Size = new System.Drawing.Size(173, 22);
            this.mnuTableCreateTable.Text = "Create Table";
            this.mnuTableCreateTable.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTableDeleteTable
            // 
            this.mnuTableDeleteTable.Name = "mnuTableDeleteTable";
            this.mnuTableDeleteTable.Size = new System.Drawing.Size(173, 22);
            this.mnuTableDeleteTable.Text = "Delete Table";
            this.mnuTableDeleteTable.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(170, 6);
            // 
            // mnuTableAddRowAbove
            // 
            this.mnuTableAddRowAbove.Name = "mnuTableAddRowAbove";
            this.mnuTableAddRowAbove.Size = new System.Drawing.Size(173, 22);
            this.mnuTableAddRowAbove.Text = "Add Row Above";
            this.mnuTableAddRowAbove.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTableAddRowBelow
            // 
            this.mnuTableAddRowBelow.Name = "mnuTableAddRowBelow";
            this.mnuTableAddRowBelow.Size = new System.Drawing.Size(173, 22);
            this.mnuTableAddRowBelow.Text = "Add Row Below";
            this.mnuTableAddRowBelow.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTableDeleteRow
            // 
            this.mnuTableDeleteRow.Name = "mnuTableDeleteRow";
            this.mnuTableDeleteRow.Size = new System.Drawing.Size(173, 22);
            this.mnuTableDeleteRow.Text = "Delete Row";
            this.mnuTableDeleteRow.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(170, 6);
            // 
            // mnuTableAddColumnLeft
            // 
            this.mnuTableAddColumnLeft.Name = "mnuTableAddColumnLeft";
            this.mnuTableAddColumnLeft.Size = new System.Drawing.Size(173, 22);
            this.mnuTableAddColumnLeft.Text = "Add Column Left";
            this.mnuTableAddColumnLeft.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTableAddColumnRight
            // 
            this.mnuTableAddColumnRight.Name = "mnuTableAddColumnRight";
            this.mnuTableAddColumnRight.Size = new System.Drawing.Size(173, 22);
            this.mnuTableAddColumnRight.Text = "Add Column Right";
            this.mnuTableAddColumnRight.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuTableDeleteColumn
            // 
            this.mnuTableDeleteColumn.Name = "mnuTableDeleteColumn";
            this.mnuTableDeleteColumn.Size = new System.Drawing.Size(173, 22);
            this.mnuTableDeleteColumn.Text = "Delete Column";
            this.mnuTableDeleteColumn.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReport
            // 
            this.mnuReport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReportSpellCheck,
            this.mnuReportPrintPreview,
            this.mnuReportPreviousReports,
            this.mnuReportCCList,
            this.toolStripMenuItem9,
            this.mnuReportInstructions,
            this.mnuReportReportNotes,
            this.mnuReportDocumentStatistics,
            this.mnuReportSplitDocumentAtCursor,
            this.toolStripMenuItem17,
            this.mnuRemoveIncompleteMarker,
            this.mnuRemoveALLIncompleteMarkers,
            this.toolStripMenuItem18,
            this.mnuMasterSearch,
            this.toolStripMenuItem19,
            this.mnuDeletePreambleText,
            this.mnuUnHighlightPreamble});
            this.mnuReport.Name = "mnuReport";
            this.mnuReport.Size = new System.Drawing.Size(54, 20);
            this.mnuReport.Text = "Report";
            // 
            // mnuReportSpellCheck
            // 
            this.mnuReportSpellCheck.Name = "mnuReportSpellCheck";
            this.mnuReportSpellCheck.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuReportSpellCheck.Size = new System.Drawing.Size(289, 22);
            this.mnuReportSpellCheck.Text = "Spell Check";
            this.mnuReportSpellCheck.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReportPrintPreview
            // 
            this.mnuReportPrintPreview.Name = "mnuReportPrintPreview";
            this.mnuReportPrintPreview.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuReportPrintPreview.Size = new System.Drawing.Size(289, 22);
            this.mnuReportPrintPreview.Text = "Print Preview";
            this.mnuReportPrintPreview.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReportPreviousReports
            // 
            this.mnuReportPreviousReports.Name = "mnuReportPreviousReports";
            this.mnuReportPreviousReports.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.mnuReportPreviousReports.Size = new System.Drawing.Size(289, 22);
            this.mnuReportPreviousReports.Text = "Previous Reports";
            this.mnuReportPreviousReports.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReportCCList
            // 
            this.mnuReportCCList.Name = "mnuReportCCList";
            this.mnuReportCCList.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.mnuReportCCList.Size = new System.Drawing.Size(289, 22);
            this.mnuReportCCList.Text = "CC List";
            this.mnuReportCCList.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuReportInstructions
            // 
            this.mnuReportInstructions.Name = "mnuReportInstructions";
            this.mnuReportInstructions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F8)));
            this.mnuReportInstructions.Size = new System.Drawing.Size(289, 22);
            this.mnuReportInstructions.Text = "Instructions";
            this.mnuReportInstructions.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReportReportNotes
            // 
            this.mnuReportReportNotes.Name = "mnuReportReportNotes";
            this.mnuReportReportNotes.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F9)));
            this.mnuReportReportNotes.Size = new System.Drawing.Size(289, 22);
            this.mnuReportReportNotes.Text = "Report Notes";
            this.mnuReportReportNotes.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReportDocumentStatistics
            // 
            this.mnuReportDocumentStatistics.Name = "mnuReportDocumentStatistics";
            this.mnuReportDocumentStatistics.Size = new System.Drawing.Size(289, 22);
            this.mnuReportDocumentStatistics.Text = "Document Statistics";
            this.mnuReportDocumentStatistics.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuReportSplitDocumentAtCursor
            // 
            this.mnuReportSplitDocumentAtCursor.Name = "mnuReportSplitDocumentAtCursor";
            this.mnuReportSplitDocumentAtCursor.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
            this.mnuReportSplitDocumentAtCursor.Size = new System.Drawing.Size(289, 22);
            this.mnuReportSplitDocumentAtCursor.Text = "Split Document at Cursor";
            this.mnuReportSplitDocumentAtCursor.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuRemoveIncompleteMarker
            // 
            this.mnuRemoveIncompleteMarker.Name = "mnuRemoveIncompleteMarker";
            this.mnuRemoveIncompleteMarker.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.I)));
            this.mnuRemoveIncompleteMarker.Size = new System.Drawing.Size(289, 22);
            this.mnuRemoveIncompleteMarker.Text = "Remove Incomplete Marker";
            this.mnuRemoveIncompleteMarker.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuRemoveALLIncompleteMarkers
            // 
            this.mnuRemoveALLIncompleteMarkers.Name = "mnuRemoveALLIncompleteMarkers";
            this.mnuRemoveALLIncompleteMarkers.Size = new System.Drawing.Size(289, 22);
            this.mnuRemoveALLIncompleteMarkers.Text = "Remove ALL Incomplete Markers";
            this.mnuRemoveALLIncompleteMarkers.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuMasterSearch
            // 
            this.mnuMasterSearch.Name = "mnuMasterSearch";
            this.mnuMasterSearch.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.M)));
            this.mnuMasterSearch.Size = new System.Drawing.Size(289, 22);
            this.mnuMasterSearch.Text = "Master Search";
            this.mnuMasterSearch.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuDeletePreambleText
            // 
            this.mnuDeletePreambleText.Name = "mnuDeletePreambleText";
            this.mnuDeletePreambleText.Size = new System.Drawing.Size(289, 22);
            this.mnuDeletePreambleText.Text = "Delete Preamble Text";
            this.mnuDeletePreambleText.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUnHighlightPreamble
            // 
            this.mnuUnHighlightPreamble.Name = "mnuUnHighlightPreamble";
            this.mnuUnHighlightPreamble.Size = new System.Drawing.Size(289, 22);
            this.mnuUnHighlightPreamble.Text = "Unhighlight Preamble Text";
            this.mnuUnHighlightPreamble.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUser
            // 
            this.mnuUser.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUserExpandTypeQuickAdd,
            this.mnuUserExpandTypeLookup,
            this.mnuUserExpandTypeMaintenance,
            this.mnuUserExpandTypeGroupFilter,
            this.toolStripMenuItem10,
            this.mnuUserIncreaseFontSize,
            this.mnuUserDecreaseFontSize,
            this.toolStripMenuItem11,
            this.mnuUserLiveSpellCheck,
            this.mnuUserHighlightOnPlayback,
            this.mnuUserRevealCodes});
            this.mnuUser.Name = "mnuUser";
            this.mnuUser.Size = new System.Drawing.Size(42, 20);
            this.mnuUser.Text = "User";
            // 
            // mnuUserExpandTypeQuickAdd
            // 
            this.mnuUserExpandTypeQuickAdd.Name = "mnuUserExpandTypeQuickAdd";
            this.mnuUserExpandTypeQuickAdd.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mnuUserExpandTypeQuickAdd.Size = new System.Drawing.Size(287, 22);
            this.mnuUserExpandTypeQuickAdd.Text = "ExpandType Quick Add";
            this.mnuUserExpandTypeQuickAdd.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUserExpandTypeLookup
            // 
            this.mnuUserExpandTypeLookup.Name = "mnuUserExpandTypeLookup";
            this.mnuUserExpandTypeLookup.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F7)));
            this.mnuUserExpandTypeLookup.Size = new System.Drawing.Size(287, 22);
            this.mnuUserExpandTypeLookup.Text = "ExpandType Lookup";
            this.mnuUserExpandTypeLookup.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUserExpandTypeMaintenance
            // 
            this.mnuUserExpandTypeMaintenance.Name = "mnuUserExpandTypeMaintenance";
            this.mnuUserExpandTypeMaintenance.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F7)));
            this.mnuUserExpandTypeMaintenance.Size = new System.Drawing.Size(287, 22);
            this.mnuUserExpandTypeMaintenance.Text = "ExpandType Maintenance";
            this.mnuUserExpandTypeMaintenance.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUserExpandTypeGroupFilter
            // 
            this.mnuUserExpandTypeGroupFilter.Enabled = false;
            this.mnuUserExpandTypeGroupFilter.Name = "mnuUserExpandTypeGroupFilter";
            this.mnuUserExpandTypeGroupFilter.Size = new System.Drawing.Size(287, 22);
            this.mnuUserExpandTypeGroupFilter.Text = "ExpandType Group Filter";
            this.mnuUserExpandTypeGroupFilter.Visible = false;
            this.mnuUserExpandTypeGroupFilter.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(284, 6);
            // 
            // mnuUserIncreaseFontSize
            // 
            this.mnuUserIncreaseFontSize.Name = "mnuUserIncreaseFontSize";
            this.mnuUserIncreaseFontSize.ShortcutKeyDisplayString = "Ctrl +";
            this.mnuUserIncreaseFontSize.Size = new System.Drawing.Size(287, 22);
            this.mnuUserIncreaseFontSize.Text = "Increase Font Size";
            this.mnuUserIncreaseFontSize.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUserDecreaseFontSize
            // 
            this.mnuUserDecreaseFontSize.Name = "mnuUserDecreaseFontSize";
            this.mnuUserDecreaseFontSize.ShortcutKeyDisplayString = "Ctrl -";
            this.mnuUserDecreaseFontSize.Size = new System.Drawing.Size(287, 22);
            this.mnuUserDecreaseFontSize.Text = "Decrease Font Size";
            this.mnuUserDecreaseFontSize.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(284, 6);
            // 
            // mnuUserLiveSpellCheck
            // 
            this.mnuUserLiveSpellCheck.CheckOnClick = true;
            this.mnuUserLiveSpellCheck.Enabled = false;
            this.mnuUserLiveSpellCheck.Name = "mnuUserLiveSpellCheck";
            this.mnuUserLiveSpellCheck.Size = new System.Drawing.Size(287, 22);
            this.mnuUserLiveSpellCheck.Text = "Live Spell Check";
            this.mnuUserLiveSpellCheck.Visible = false;
            this.mnuUserLiveSpellCheck.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUserHighlightOnPlayback
            // 
            this.mnuUserHighlightOnPlayback.CheckOnClick = true;
            this.mnuUserHighlightOnPlayback.Name = "mnuUserHighlightOnPlayback";
            this.mnuUserHighlightOnPlayback.Size = new System.Drawing.Size(287, 22);
            this.mnuUserHighlightOnPlayback.Text = "Highlight on Playback";
            this.mnuUserHighlightOnPlayback.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuUserRevealCodes
            // 
            this.mnuUserRevealCodes.Name = "mnuUserRevealCodes";
            this.mnuUserRevealCodes.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.mnuUserRevealCodes.Size = new System.Drawing.Size(287, 22);
            this.mnuUserRevealCodes.Text = "Reveal Codes";
            this.mnuUserRevealCodes.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudio
            // 
            this.mnuAudio.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAudioTogglePlaying,
            this.mnuAudiotoggleCursorAttachment,
            this.mnuAudioSynchronizeAudioToTextPosition,
            this.mnuAudioSynchronizeTextToAudioPosition,
            this.toolStripMenuItem12,
            this.mnuAudioRewind,
            this.mnuAudioFastForward,
            this.toolStripMenuItem13,
            this.mnuAudioIncreaseSpeed,
            this.mnuAudioNormalSpeed,
            this.mnuAudioDecreaseSpeed});
            this.mnuAudio.Name = "mnuAudio";
            this.mnuAudio.Size = new System.Drawing.Size(51, 20);
            this.mnuAudio.Text = "Audio";
            // 
            // mnuAudioTogglePlaying
            // 
            this.mnuAudioTogglePlaying.Name = "mnuAudioTogglePlaying";
            this.mnuAudioTogglePlaying.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.mnuAudioTogglePlaying.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioTogglePlaying.Text = "Toggle Playing";
            this.mnuAudioTogglePlaying.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudiotoggleCursorAttachment
            // 
            this.mnuAudiotoggleCursorAttachment.Name = "mnuAudiotoggleCursorAttachment";
            this.mnuAudiotoggleCursorAttachment.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F12)));
            this.mnuAudiotoggleCursorAttachment.Size = new System.Drawing.Size(341, 22);
            this.mnuAudiotoggleCursorAttachment.Text = "Toggle Cursor Attachment";
            this.mnuAudiotoggleCursorAttachment.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudioSynchronizeAudioToTextPosition
            // 
            this.mnuAudioSynchronizeAudioToTextPosition.Name = "mnuAudioSynchronizeAudioToTextPosition";
            this.mnuAudioSynchronizeAudioToTextPosition.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F12)));
            this.mnuAudioSynchronizeAudioToTextPosition.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioSynchronizeAudioToTextPosition.Text = "Synchronize Audio to Text Position";
            this.mnuAudioSynchronizeAudioToTextPosition.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudioSynchronizeTextToAudioPosition
            // 
            this.mnuAudioSynchronizeTextToAudioPosition.Name = "mnuAudioSynchronizeTextToAudioPosition";
            this.mnuAudioSynchronizeTextToAudioPosition.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.F12)));
            this.mnuAudioSynchronizeTextToAudioPosition.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioSynchronizeTextToAudioPosition.Text = "Synchronize Text to Audio Position";
            this.mnuAudioSynchronizeTextToAudioPosition.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(338, 6);
            // 
            // mnuAudioRewind
            // 
            this.mnuAudioRewind.Name = "mnuAudioRewind";
            this.mnuAudioRewind.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.R)));
            this.mnuAudioRewind.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioRewind.Text = "Rewind";
            this.mnuAudioRewind.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudioFastForward
            // 
            this.mnuAudioFastForward.Name = "mnuAudioFastForward";
            this.mnuAudioFastForward.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.mnuAudioFastForward.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioFastForward.Text = "Fast Forward";
            this.mnuAudioFastForward.Click += new System.EventHandler(this.mnuHandler);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(338, 6);
            // 
            // mnuAudioIncreaseSpeed
            // 
            this.mnuAudioIncreaseSpeed.Name = "mnuAudioIncreaseSpeed";
            this.mnuAudioIncreaseSpeed.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.mnuAudioIncreaseSpeed.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioIncreaseSpeed.Text = "Increase Speed";
            this.mnuAudioIncreaseSpeed.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudioNormalSpeed
            // 
            this.mnuAudioNormalSpeed.Name = "mnuAudioNormalSpeed";
            this.mnuAudioNormalSpeed.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.mnuAudioNormalSpeed.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioNormalSpeed.Text = "Normal Speed";
            this.mnuAudioNormalSpeed.Click += new System.EventHandler(this.mnuHandler);
            // 
            // mnuAudioDecreaseSpeed
            // 
            this.mnuAudioDecreaseSpeed.Name = "mnuAudioDecreaseSpeed";
            this.mnuAudioDecreaseSpeed.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.mnuAudioDecreaseSpeed.Size = new System.Drawing.Size(341, 22);
            this.mnuAudioDecreaseSpeed.Text = "Decrease Speed";
            this.mnuAudioDecreaseSpeed.Click += new System.EventHandler(this.mnuHandler);
            // 
            // comboBoxScreenSize
            // 
            this.comboBoxScreenSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScreenSize.FormattingEnabled = true;
            this.comboBoxScreenSize.Items.AddRange(new object[] {
            "150%",
            "135%",
            "115%",
            "100%",
            "85%",
            "70%",
            "55%"});
            this.comboBoxScreenSize.Location = new System.Drawing.Point(1012, 77);
            this.comboBoxScreenSize.Name = "comboBoxScreenSize";
            this.comboBoxScreenSize.Size = new System.Drawing.Size(58, 21);
            this.comboBoxScreenSize.TabIndex = 7;
            this.comboBoxScreenSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxScreenSize_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(331, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Job #";
            // 
            // lblJob
            // 
            this.lblJob.AutoSize = true;
            this.lblJob.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJob.Location = new System.Drawing.Point(371, 39);
            this.lblJob.Name = "lblJob";
            this.lblJob.Size = new System.Drawing.Size(47, 13);
            this.lblJob.TabIndex = 9;
            this.lblJob.Text = "[Job #]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(469, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Orig Job #";
            // 
            // lblOriginalJob
            // 
            this.lblOriginalJob.AutoSize = true;
            this.lblOriginalJob.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOriginalJob.Location = new System.Drawing.Point(531, 39);
            this.lblOriginalJob.Name = "lblOriginalJob";
            this.lblOriginalJob.Size = new System.Drawing.Size(50, 13);
            this.lblOriginalJob.TabIndex = 11;
            this.lblOriginalJob.Text = "[Orig #]";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(620, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Site";
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSite.Location = new System.Drawing.Point(651, 39);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(37, 13);
            this.lblSite.TabIndex = 13;
            this.lblSite.Text = "[Site]";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(718, 39);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(62, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Patient Age";
            // 
            // lblPatientAge
            // 
            this.lblPatientAge.AutoSize = true;
            this.lblPatientAge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPatientAge.Location = new System.Drawing.Point(786, 39);
            this.lblPatientAge.Name = "lblPatientAge";
            this.lblPatientAge.Size = new System.Drawing.Size(37, 13);
            this.lblPatientAge.TabIndex = 15;
            this.lblPatientAge.Text = "[Age]";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(866, 39);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Received";
            // 
            // lblReceived
            // 
            this.lblReceived.AutoSize = true;
            this.lblReceived.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReceived.Location = new System.Drawing.Point(925, 39);
            this.lblReceived.Name = "lblReceived";
            this.lblReceived.Size = new System.Drawing.Size(69, 13);
            this.lblReceived.TabIndex = 17;
            this.lblReceived.Text = "[Received]";
            // 
            // panelSpacer
            // 
            this.panelSpacer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSpacer.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelSpacer.Location = new System.Drawing.Point(0, 105);
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new System.Drawing.Size(1082, 5);
            this.panelSpacer.TabIndex = 18;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // timerDoWork
            // 
            this.timerDoWork.Interval = 500;
            this.timerDoWork.Tick += new System.EventHandler(this.timerDoWork_Tick);
            // 
            // btnPlay
            // 
            this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPlay.ImageIndex = 8;
            this.btnPlay.ImageList = this.imageList1;
            this.btnPlay.Location = new System.Drawing.Point(309, 626);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(30, 23);
            this.btnPlay.TabIndex = 19;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "FF.png");
            this.imageList1.Images.SetKeyName(1, "FF_Hot.png");
            this.imageList1.Images.SetKeyName(2, "gotobegin.png");
            this.imageList1.Images.SetKeyName(3, "gotobegin_Hot.png");
            this.imageList1.Images.SetKeyName(4, "gotoend.png");
            this.imageList1.Images.SetKeyName(5, "gotoend_Hot.png");
            this.imageList1.Images.SetKeyName(6, "pause.png");
            this.imageList1.Images.SetKeyName(7, "pause_Hot.png");
            this.imageList1.Images.SetKeyName(8, "play.png");
            this.imageList1.Images.SetKeyName(9, "play_Hot.png");
            this.imageList1.Images.SetKeyName(10, "rewind.png");
            this.imageList1.Images.SetKeyName(11, "rewind_Hot.png");
            this.imageList1.Images.SetKeyName(12, "stop Active.png");
            this.imageList1.Images.SetKeyName(13, "stop.png");
            this.imageList1.Images.SetKeyName(14, "stop_Hot.png");
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStop.Enabled = false;
            this.btnStop.ImageIndex = 12;
            this.btnStop.ImageList = this.imageList1;
            this.btnStop.Location = new System.Drawing.Point(279, 626);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(30, 23);
            this.btnStop.TabIndex = 20;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnForward
            // 
            this.btnForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnForward.ImageIndex = 0;
            this.btnForward.ImageList = this.imageList1;
            this.btnForward.Location = new System.Drawing.Point(399, 626);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(30, 23);
            this.btnForward.TabIndex = 21;
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // btnRewind
            // 
            this.btnRewind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRewind.ImageIndex = 10;
            this.btnRewind.ImageList = this.imageList1;
            this.btnRewind.Location = new System.Drawing.Point(369, 626);
            this.btnRewind.Name = "btnRewind";
            this.btnRewind.Size = new System.Drawing.Size(30, 23);
            this.btnRewind.TabIndex = 22;
            this.btnRewind.UseVisualStyleBackColor = true;
            this.btnRewind.Click += new System.EventHandler(this.btnRewind_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trackBar1.Location = new System.Drawing.Point(471, 611);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(289, 45);
            this.trackBar1.TabIndex = 24;
            this.trackBar1.TickFrequency = 5;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // comboBoxAudioSpeed
            // 
            this.comboBoxAudioSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxAudioSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAudioSpeed.FormattingEnabled = true;
            this.comboBoxAudioSpeed.Items.AddRange(new object[] {
            "300%",
            "280%",
            "260%",
            "240%",
            "220%",
            "200%",
            "180%",
            "160%",
            "140%",
            "120%",
            "100%",
            "80%",
            "60%",
            "40%"});
            this.comboBoxAudioSpeed.Location = new System.Drawing.Point(812, 627);
            this.comboBoxAudioSpeed.Name = "comboBoxAudioSpeed";
            this.comboBoxAudioSpeed.Size = new System.Drawing.Size(58, 21);
            this.comboBoxAudioSpeed.TabIndex = 25;
            this.comboBoxAudioSpeed.SelectedValueChanged += new System.EventHandler(this.comboBoxAudioSpeed_SelectedValueChanged);
            // 
            // lblAudioLength
            // 
            this.lblAudioLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAudioLength.AutoSize = true;
            this.lblAudioLength.Location = new System.Drawing.Point(725, 639);
            this.lblAudioLength.Name = "lblAudioLength";
            this.lblAudioLength.Size = new System.Drawing.Size(0, 13);
            this.lblAudioLength.TabIndex = 26;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(479, 636);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "0";
            // 
            // lblAudioPOS
            // 
            this.lblAudioPOS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAudioPOS.AutoSize = true;
            this.lblAudioPOS.Location = new System.Drawing.Point(548, 636);
            this.lblAudioPOS.Name = "lblAudioPOS";
            this.lblAudioPOS.Size = new System.Drawing.Size(107, 13);
            this.lblAudioPOS.TabIndex = 28;
            this.lblAudioPOS.Text = "Audio POS: 00:00.00";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(772, 629);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 29;
            this.label5.Text = "Audio";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1009, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Font Size";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl1.FireScrollEventOnMouseWheel = true;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 108);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(181)))), ((int)(((byte)(224)))));
            this.splitContainerControl1.Panel1.Appearance.Options.UseBackColor = true;
            this.splitContainerControl1.Panel1.AutoScroll = true;
            this.splitContainerControl1.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.splitContainerControl1.Panel1.Controls.Add(this.panelRDS);
            this.splitContainerControl1.Panel1.MinSize = 20;
            this.splitContainerControl1.Panel1.Padding = new System.Windows.Forms.Padding(5);
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.HstCtrl1);
            this.splitContainerControl1.Panel2.MinSize = 800;
            this.splitContainerControl1.Panel2.Padding = new System.Windows.Forms.Padding(5);
            this.splitContainerControl1.Size = new System.Drawing.Size(1079, 497);
            this.splitContainerControl1.SplitterPosition = 274;
            this.splitContainerControl1.TabIndex = 31;
            // 
            // panelRDS
            // 
            this.panelRDS.AutoScroll = true;
            this.panelRDS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRDS.Location = new System.Drawing.Point(5, 5);
            this.panelRDS.Name = "panelRDS";
            this.panelRDS.Size = new System.Drawing.Size(260, 483);
            this.panelRDS.TabIndex = 5;
            // 
            // HstCtrl1
            // 
            this.HstCtrl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.HstCtrl1.BackColor = System.Drawing.SystemColors.Window;
            this.HstCtrl1.Color = System.Drawing.SystemColors.Window;
            this.HstCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HstCtrl1.IsReadOnly = false;
            this.HstCtrl1.Location = new System.Drawing.Point(5, 5);
            this.HstCtrl1.Name = "HstCtrl1";
            this.HstCtrl1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.HstCtrl1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.HstCtrl1.Size = new System.Drawing.Size(790, 487);
            this.HstCtrl1.TabIndex = 1;
            this.HstCtrl1.HotKeyPressed += new HstCtrl.HstEd.HotKeyPressedDelegate(this.HstCtrl1_HotKeyPressed);
            this.HstCtrl1.SelectedJobChanged += new HstCtrl.SelectedJobChangedDelegate(this.HstCtrl1_SelectedJobChanged);
            // 
            // btnBegin
            // 
            this.btnBegin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBegin.ImageIndex = 2;
            this.btnBegin.ImageList = this.imageList1;
            this.btnBegin.Location = new System.Drawing.Point(339, 626);
            this.btnBegin.Name = "btnBegin";
            this.btnBegin.Size = new System.Drawing.Size(30, 23);
            this.btnBegin.TabIndex = 32;
            this.btnBegin.UseVisualStyleBackColor = true;
            this.btnBegin.Click += new System.EventHandler(this.btnBegin_Click);
            // 
            // btnEnd
            // 
            this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEnd.ImageIndex = 4;
            this.btnEnd.ImageList = this.imageList1;
            this.btnEnd.Location = new System.Drawing.Point(429, 626);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(30, 23);
            this.btnEnd.TabIndex = 33;
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(869, 606);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 34;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(995, 606);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 35;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(181)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(1082, 661);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.btnBegin);
            this.Controls.Add(this.btnMasterSearch);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblAudioPOS);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblAudioLength);
            this.Controls.Add(this.comboBoxAudioSpeed);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.btnRewind);
            this.Controls.Add(this.comboBoxScreenSize);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.panelSpacer);
            this.Controls.Add(this.lblReceived);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.lblPatientAge);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblOriginalJob);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblJob);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.bntSave);
            this.Controls.Add(this.panelValidate);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Concord Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.panelValidate.ResumeLayout(false);
            this.panelValidate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttoneditReportType.Properties)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelValidate;
        private System.Windows.Forms.Timer timerRun;
        private System.Windows.Forms.Button bntSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuInsert;
        private System.Windows.Forms.ToolStripMenuItem mnuText;
        private System.Windows.Forms.ToolStripMenuItem mnuParagraph;
        private System.Windows.Forms.ToolStripMenuItem mnuTable;
        private System.Windows.Forms.ToolStripMenuItem mnuReport;
        private System.Windows.Forms.ToolStripMenuItem mnuUser;
        private System.Windows.Forms.ToolStripMenuItem mnuAudio;
        private System.Windows.Forms.ComboBox comboBoxScreenSize;
        private System.Windows.Forms.Button btnMasterSearch;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Label lblReportTypeDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblJob;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblOriginalJob;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblPatientAge;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblReceived;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
        private System.Windows.Forms.ToolStripMenuItem mnuEditUndoTyping;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRedoTyping;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCut;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuEditPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuEditSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnuEditFind;
        private System.Windows.Forms.ToolStripMenuItem mnuEditFindIncompleteMarker;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertTemplateNormal;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertIncompleteMarker;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertBookmark;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertProviderFullName;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertProviderLastName;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertAddress;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mnuInsertSymbol;
        private System.Windows.Forms.ToolStripMenuItem mnuTextBold;
        private System.Windows.Forms.ToolStripMenuItem mnuTextUnderline;
        private System.Windows.Forms.ToolStripMenuItem mnuTextItalic;
        private System.Windows.Forms.ToolStripMenuItem mnuTextToggleCase;
        private System.Windows.Forms.ToolStripMenuItem mnuParagraphToggleSelection;
        private System.Windows.Forms.ToolStripMenuItem mnuParagraphToggleSubsection;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mnuParagraphToggleList;
        private System.Windows.Forms.ToolStripMenuItem mnuTableCreateTable;
        private System.Windows.Forms.ToolStripMenuItem mnuTableDeleteTable;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem mnuTableAddRowBelow;
        private System.Windows.Forms.ToolStripMenuItem mnuTableDeleteRow;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem mnuTableAddColumnLeft;
        private System.Windows.Forms.ToolStripMenuItem mnuTableDeleteColumn;
        private System.Windows.Forms.ToolStripMenuItem mnuReportSpellCheck;
        private System.Windows.Forms.ToolStripMenuItem mnuReportPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem mnuReportPreviousReports;
        private System.Windows.Forms.ToolStripMenuItem mnuReportCCList;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem mnuReportInstructions;
        private System.Windows.Forms.ToolStripMenuItem mnuReportReportNotes;
        private System.Windows.Forms.ToolStripMenuItem mnuReportDocumentStatistics;
        private System.Windows.Forms.ToolStripMenuItem mnuReportSplitDocumentAtCursor;
        private System.Windows.Forms.ToolStripMenuItem mnuUserExpandTypeQuickAdd;
        private System.Windows.Forms.ToolStripMenuItem mnuUserExpandTypeLookup;
        private System.Windows.Forms.ToolStripMenuItem mnuUserExpandTypeMaintenance;
        private System.Windows.Forms.ToolStripMenuItem mnuUserExpandTypeGroupFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem mnuUserIncreaseFontSize;
        private System.Windows.Forms.ToolStripMenuItem mnuUserDecreaseFontSize;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem mnuUserLiveSpellCheck;
        private System.Windows.Forms.ToolStripMenuItem mnuUserHighlightOnPlayback;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioTogglePlaying;
        private System.Windows.Forms.ToolStripMenuItem mnuAudiotoggleCursorAttachment;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioSynchronizeAudioToTextPosition;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioSynchronizeTextToAudioPosition;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioRewind;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioFastForward;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioIncreaseSpeed;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioNormalSpeed;
        private System.Windows.Forms.ToolStripMenuItem mnuAudioDecreaseSpeed;
        private System.Windows.Forms.ToolStripMenuItem mnuTableAddRowAbove;
        private System.Windows.Forms.ToolStripMenuItem mnuTableAddColumnRight;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem mnuParagraphMoveToParagraphBegin;
        private System.Windows.Forms.ToolStripMenuItem moveToParagraphEndToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem mnuParagraphSelectToParagraphBegin;
        private System.Windows.Forms.ToolStripMenuItem selectToParagraphEndToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
        private DevExpress.XtraEditors.ButtonEdit buttoneditReportType;
        private System.Windows.Forms.Panel panelSpacer;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Timer timerDoWork;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.Button btnRewind;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.ComboBox comboBoxAudioSpeed;
        private System.Windows.Forms.Label lblAudioLength;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblAudioPOS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveIncompleteMarker;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveALLIncompleteMarkers;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem mnuDeletePreambleText;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private HstCtrl.HstEd HstCtrl1;
        private System.Windows.Forms.Button btnCollapse;
        private System.Windows.Forms.Panel panelRDS;
        private System.Windows.Forms.Button btnBegin;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolStripMenuItem mnuUnHighlightPreamble;
        private System.Windows.Forms.ToolStripMenuItem mnuMasterSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem mnuUserRevealCodes;

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.CancelDocument();
        }

        private void bntSave_Click(object sender, System.EventArgs e)
        {
            this.SaveDocument();
        }

        private void buttoneditReportType_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            CNGlobal.dResult = string.Empty;
            ReportType adventure = new ReportType();
            adventure.Owner = this;
            adventure.ShowDialog();

            string result = CNGlobal.dResult;

            if (!string.IsNullOrEmpty(result))
            {
                DialogResult okCancel = MessageBox.Show("Are you sure you wantr to change the Report Type?", "Change Report Type", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (okCancel == DialogResult.Yes)
                {
                    //-- Need to save the fields to the old split document...
                    if (CNGlobal.gSplitDoc)
                    {
                        using (ConcordVerification conVerify = new ConcordVerification(this.DEFlds))
                        {
                            conVerify.UpdateReportData();
                        }
                    }

                    CNGlobal.rRept_Type = CNGlobal.ParseStringIntoFields(result, 1);
                    CNGlobal.rRept_Description = CNGlobal.ParseStringIntoFields(result, 2);
                    this.buttoneditReportType.Text = CNGlobal.rRept_Type;
                    this.lblReportTypeDescription.Text = CNGlobal.rRept_Description;
                    this.ReLoadRDS();
                    CNGlobal.gDirtyReportType = true;
                }
            }
        }

        private void btnValidate_Click(object sender, System.EventArgs e)
        {
            System.Boolean DoIt = true;
            this.VerifyAndSaveRDS(DoIt);
        }

        private void btnMasterSearch_Click(object sender, System.EventArgs e)
        {
            this.GetMPI();
        }


        private void btnPlay_Click(object sender, System.EventArgs e)
        {
            this.PlayAudio();
        }

        private void PlayAudio()
        {
            if (this.HstCtrl1.AudioIsPlaying() == false)
            {
                this.ToggleAudio();
                this.btnPlay.Enabled = false;
                this.btnStop.Enabled = true;
            }
            this.btnPlay.ImageIndex = 9;
            this.btnStop.ImageIndex = 12;
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            this.StopAudio();
        }

        private void btnRewind_Click(object sender, System.EventArgs e)
        {
            this.HstCtrl1.AudioRewind(CNGlobal.fSkipSecs);
        }

        private void btnForward_Click(object sender, System.EventArgs e)
        {
            this.HstCtrl1.AudioForward(CNGlobal.fSkipSecs);
        }

        private void btnBegin_Click(object sender, System.EventArgs e)
        {
            this.trackBar1.Value = this.trackBar1.Minimum;
            int newpos = trackBar1.Value;
            this.HstCtrl1.AudioSetPos(newpos);
            this.HstCtrl1.ScrollToChar(newpos);
        }

        private void btnEnd_Click(object sender, System.EventArgs e)
        {
            this.StopAudio();
            this.trackBar1.Value = this.trackBar1.Maximum;
            int newpos = trackBar1.Value;
            this.HstCtrl1.AudioSetPos(newpos);
            this.HstCtrl1.ScrollToChar(newpos);
        }

        private void btnCollapse_Click(object sender, System.EventArgs e)
        {
            if (this.btnCollapse.Text == "<<")
            {
                this.btnCollapse.Text = ">>";
                this.splitContainerControl1.SplitterPosition = 5;
                this.panelRDS.AutoScroll = false;
                this.btnCollapse.Location = new Point(10, 49);
            }
            else
            {
                this.btnCollapse.Text = "<<";
                this.splitContainerControl1.SplitterPosition = 286;
                this.panelRDS.AutoScroll = true;
                this.btnCollapse.Location = new Point(234, 49);
            }

        }
        private void trackBar1_Scroll(object sender, System.EventArgs e)
        {
            int newpos = trackBar1.Value;
            this.HstCtrl1.AudioSetPos(newpos);
        }

        private void comboBoxAudioSpeed_SelectedValueChanged(object sender, System.EventArgs e)
        {
            this.ChangeAudioSpeed();
        }

        private void comboBoxScreenSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.ChangeFontSize();
        }

        private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Add) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                if (this.comboBoxScreenSize.SelectedIndex > 0)
                {
                    this.comboBoxScreenSize.SelectedIndex -= 1;
                }
                e.Handled = true;
            }

            if ((e.KeyCode == Keys.Subtract) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                if (this.comboBoxScreenSize.SelectedIndex < 6)
                {
                    this.comboBoxScreenSize.SelectedIndex += 1;
                }
                e.Handled = true;
            }
        }
        #region HstCtrl1
        private void HstCtrl1_HotKeyPressed(object source, HstCtrl.HstEd.HotKeyPressedArgs e)
        {
            if (e.KeyName == "IncompleteMarker")
            {
                this.CreateIncompleteMarker(false);
            }

            if (e.KeyName == "ToggleBold")
            {
                this.HstCtrl1.ToggleBold();
            }

            if (e.KeyName == "InsertAddress")
            {
                string result = AddressLookUp();
                this.InsertAddressIntoRTF(result);
            }
        }





        #endregion HstCtrl1

        #region All of the click events that do the work!

        private void mnuHandler(System.Object sender, System.EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            switch (menuItem.Name)
            {
                #region File
                case "mnuFileSave":
                    this.SaveDocument();
                    break;
                case "mnuFileExit":
                    this.CancelDocument();
                    break;
                #endregion
                #region Edit
                case "mnuEditSelectAll":
                    this.HstCtrl1.SelectAllText();
                    break;
                case "mnuEditFind":
                    this.DoFind();
                    break;
                case "mnuEditFindIncompleteMarker":
                    this.GotoBookMark();
                    break;
                case "mnuEditUndoTyping":
                    this.HstCtrl1.Undo();
                    break;
                case "mnuEditRedoTyping":
                    this.HstCtrl1.Redo();
                    break;
                case "mnuEditCut":
                    this.HstCtrl1.Cut();
                    break;
                case "mnuEditCopy":
                    this.HstCtrl1.Copy();
                    break;
                case "mnuEditPaste":
                    this.HstCtrl1.Paste();
                    break;
                #endregion
                #region Insert
                case "mnuInsertTemplateNormal":
                    this.InsertTemplate();
                    break;
                case "mnuInsertIncompleteMarker":
                    this.CreateIncompleteMarker(false);
                    break;
                case "mnuInsertBookmark":
                    this.CreateIncompleteMarker(true);
                    break;
                case "mnuInsertProviderFullName":
                    this.InsertProviderName(true);
                    break;
                case "mnuInsertProviderLastName":
                    this.InsertProviderName(false);
                    break;
                case "mnuInsertAddress":
                    string result = AddressLookUp();
                    this.InsertAddressIntoRTF(result);
                    break;
                case "mnuInsertSymbol":
                    SymbolDialog symbolDialog = new SymbolDialog();
                    symbolDialog.ShowDialog();
                    break;
                #endregion
                #region Text
                case "mnuTextBold":
                    this.HstCtrl1.ToggleBold();
                    break;
                case "mnuTextUnderline":
                    this.HstCtrl1.ToggleUnderline();
                    break;
                case "mnuTextItalic":
                    this.HstCtrl1.ToggleItalics();
                    break;
                case "mnuTextToggleCase":
                    this.HstCtrl1.ToggleCase();
                    break;
                #endregion
                #region Paragraph
                case "mnuParagraphToggleSelection":
                    this.HstCtrl1.ToggleSection();
                    break;
                case "mnuParagraphToggleSubsection":
                    this.HstCtrl1.ToggleSubSection();
                    break;
                case "mnuParagraphToggleList":
                    this.HstCtrl1.ToggleList(false);
                    break;
                case "mnuParagraphMoveToParagraphBegin":
                    this.HstCtrl1.MoveToParagraphPrevBegin(false);
                    break;
                case "mnuParagraphSelectToParagraphBegin":
                    this.HstCtrl1.MoveToSentenceBegin(true);
                    break;
                #endregion
                #region Table
                case "mnuTableCreateTable":
                    this.HstCtrl1.TableInsert(1, 1);
                    break;
                case "mnuTableDeleteTable":
                    MessageBox.Show(" Need to ask Concord ");
                    break;
                case "mnuTableAddRowBelow":
                    this.HstCtrl1.TableInsertRowBelow();
                    break;
                case "mnuTableAddRowAbove":
                    this.HstCtrl1.TableInsertRowAbove();
                    break;
                case "mnuTableDeleteRow":
                    this.HstCtrl1.TableDeleteRow();
                    break;
                case "mnuTableAddColumnLeft":
                    this.HstCtrl1.TableInsertColumnLeft();
                    break;
                case "mnuTableAddColumnRight":
                    this.HstCtrl1.TableInsertColumnRight();
                    break;
                case "mnuTableDeleteColumn":
                    this.HstCtrl1.TableDeleteColumn();
                    break;
                #endregion
                #region Report
                case "mnuReportSpellCheck":
                    this.HstCtrl1.SpellCheck();
                    break;
                case "mnuReportPrintPreview":
                    this.ReportPrintPreview();
                    break;
                case "mnuReportPreviousReports":
                    string lArgs = "/SILENT /PREVIOUS /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /Site={4}";
                    lArgs = string.Format(lArgs, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, CNGlobal.gSiteCode);
                    this.RunMTRSDHelper(lArgs);
                    break;
                case "mnuReportCCList":
                    string cArgs = "/SILENT /CCLIST /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /Site={4}";
                    cArgs = string.Format(cArgs, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, CNGlobal.gSiteCode);
                    this.RunMTRSDHelper(cArgs);
                    break;
                case "mnuReportInstructions":
                    string iArgs = "/SILENT /INSTRUCTIONS /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /Site={4}";
                    iArgs = string.Format(iArgs, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, CNGlobal.gSiteCode);
                    this.RunMTRSDHelper(iArgs);
                    break;
                case "mnuReportReportNotes":
                    string nArgs = "/SILENT /NOTES /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /Site={4}";
                    nArgs = string.Format(nArgs, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, CNGlobal.gSiteCode);
                    this.RunMTRSDHelper(nArgs);
                    break;
                case "mnuReportDocumentStatistics":
                    this.CalculateStats(true, false);
                    break;
                case "mnuReportSplitDocumentAtCursor":
                    this.SplitDocument();
                    break;
                #endregion
                #region IncompleteMarker
                case "mnuRemoveIncompleteMarker":
                    this.HstCtrl1.DeleteMark("BM");
                    break;
                case "mnuRemoveALLIncompleteMarkers":
                    this.HstCtrl1.DeleteAllMarks("BM");
                    break;
                #endregion
                #region MasterSearch
                case "mnuMasterSearch":
                    this.GetMPI();
                    break;
                #endregion
                #region Preamble
                case "mnuDeletePreambleText":
                    this.HstCtrl1.DeletePreambleText();
                    break;
                case "mnuUnHighlightPreamble":
                    this.HstCtrl1.UnHighlightPreamble();
                    break;
                #endregion
                #region ExpandType
                case "mnuUserExpandTypeQuickAdd":
                    this.ExpandTypeQuickAdd();
                    break;
                case "mnuUserExpandTypeLookup":
                    this.InsertExpandType(this.ExpandTypeLookUp());
                    break;
                case "mnuUserExpandTypeMaintenance":
                    string zArgs = "/SILENT /EXPANDTYPE /LoginID={0} /Password={1} /ReportID={2} /FolderLocation={3} /Site={4}";
                    zArgs = string.Format(zArgs, CNGlobal.gLoginID, "Password", CNGlobal.gReportKey, CNGlobal.gPrivateFolder, CNGlobal.gSiteCode);
                    this.RunMTRSDHelper(zArgs);
                    break;
                case "mnuUserIncreaseFontSize":
                    if (this.comboBoxScreenSize.SelectedIndex > 0)
                    {
                        this.comboBoxScreenSize.SelectedIndex -= 1;
                    }
                    break;
                case "mnuUserDecreaseFontSize":
                    if (this.comboBoxScreenSize.SelectedIndex < 6)
                    {
                        this.comboBoxScreenSize.SelectedIndex += 1;
                    }
                    break;
                case "mnuUserLiveSpellCheck":
                    MessageBox.Show("Was removed by Concord API...");
                    break;
                case "mnuUserHighlightOnPlayback":
                    this.HstCtrl1.AttachCursorToHighlight();
                    CNGlobal.cCCursorAtteched = true;
                    break;
                case "mnuUserRevealCodes":
                    if (CNGlobal.cCShowControlChars)
                    {
                        CNGlobal.cCShowControlChars = false;
                    }
                    else
                    {
                        CNGlobal.cCShowControlChars = true;
                    }

                    this.HstCtrl1.SetControlChars(CNGlobal.cCShowControlChars);
                    break;
                #endregion
                #region Audio
                case "mnuAudioTogglePlaying":
                    this.ToggleAudio();
                    if (this.HstCtrl1.AudioIsPlaying() == false)
                    {
                        this.btnPlay.Enabled = true;
                        this.btnStop.Enabled = false;
                        this.btnPlay.ImageIndex = 8;
                        this.btnStop.ImageIndex = 13;
                    }
                    else
                    {
                        this.btnPlay.Enabled = false;
                        this.btnStop.Enabled = true;
                        this.btnPlay.ImageIndex = 9;
                        this.btnStop.ImageIndex = 12;

                    }
                    break;
                case "mnuAudiotoggleCursorAttachment":
                    this.ToggleCursor();
                    break;
                case "mnuAudioSynchronizeAudioToTextPosition":
                    this.HstCtrl1.AudioSetPos(this.HstCtrl1.AudioGetPositionAtCursor());
                    break;
                case "mnuAudioSynchronizeTextToAudioPosition":
                    this.HstCtrl1.AudioSetPos(HstCtrl1.GetCharPos());
                    break;
                case "mnuAudioRewind":
                    this.HstCtrl1.AudioRewind(CNGlobal.fSkipSecs);
                    break;
                case "mnuAudioFastForward":
                    this.HstCtrl1.AudioForward(CNGlobal.fSkipSecs);
                    break;
                case "mnuAudioIncreaseSpeed":
                    this.SetAudioSpeed(1);
                    break;
                case "mnuAudioNormalSpeed":
                    this.SetAudioSpeed(0);
                    break;
                case "mnuAudioDecreaseSpeed":
                    this.SetAudioSpeed(-1);
                    break;
                    #endregion
            }
        }

        #endregion

        private void timerRun_Tick(object sender, System.EventArgs e)
        {
            CNGlobal.traceData("timerRun_Tick - Start");
            this.timerRun.Stop();
            this.Cursor = Cursors.WaitCursor;
            this.HstCtrl1.SetAtLoggingInfo(CNGlobal.gScribe, CNGlobal.gScribeName);
            this.LoadDocument();
            this.Cursor = Cursors.Default;
            CNGlobal.traceData("timerRun_Tick - End");
            this.HstCtrl1.Focus();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            CNGlobal.traceData("backgroundWorker1_DoWork - Start");
            this.BeginInvoke((MethodInvoker)delegate ()
            {  // runs on UI thread
                this.ReadFields();
            });
            CNGlobal.GetDataTemplate();
            this.LoadExpanders();
            CNGlobal.traceData("backgroundWorker1_DoWork - End");
        }

        private void timerDoWork_Tick(object sender, System.EventArgs e)
        {
            this.timerDoWork.Stop();

            try
            {
                double mCurrentPos = this.HstCtrl1.AudioGetPos();
                if (mCurrentPos > 0)
                {
                    var t = System.TimeSpan.FromMilliseconds(mCurrentPos);
                    this.lblAudioPOS.Text = "Audio POS: " + t.ToString(@"mm\:ss\.f");
                    if ((long)mCurrentPos >= CNGlobal.gVoiceLength)
                    {
                        CNGlobal.gAudioCompleted = true;
                        this.StopAudio();
                    }

                    this.trackBar1.Value = (int)mCurrentPos;
                }
            }
            catch (System.Exception)
            {

            }

            this.timerDoWork.Start();

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                CNGlobal.wMaximized = true;
                WindowState = FormWindowState.Normal;
            }
            else
            {
                CNGlobal.wMaximized = false;
            }

            CNGlobal.wHeight = this.Height;
            CNGlobal.wWidth = this.Width;
            CNGlobal.wLeft = this.Left;
            CNGlobal.wTop = this.Top;

            if (CNGlobal.gPreLoad == false)
            {
                this.SaveUserSettings();
            }
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            this.backgroundWorker1.RunWorkerAsync();
        }

        private void HstCtrl1_KeyPressed(object source, HstCtrl.HstEd.KeyPressedArgs e)
        {
            CNGlobal.gDirtyDocument = true;

            try
            {
                if ((e.KeyValue == 32) || (e.KeyValue == 190) || (e.KeyValue == 186) || (e.KeyValue == 187)
                    || (e.KeyValue == 188) || (e.KeyValue == 189) || (e.KeyValue == 190) || (e.KeyValue == 191)
                    || (e.KeyValue == 121) || (e.KeyValue == 221))
                {
                    this.HstCtrl1.DoTextExpander((char)e.KeyValue);
                }
            }
            catch (System.Exception ex)
            {
                CNGlobal.traceData("ERROR: " + ex.Message);
            }
        }

        #region All RDS methods
        private void ReadFields()
        {
            this.DEFlds = null;
            this.DEFlds = new List<CNDefFields>();

            CNGlobal.fFields = null;
            CNData.ReadLocalFormsTableData();
            this.LoadFields(CNGlobal.fFields);
            this.FinishedLoadingRDS = true;
        }

        private bool LoadFields(string FormFields)
        {
            if (string.IsNullOrEmpty(FormFields))
            {
                return false;
            }
            else
            {
                CNGlobal.gTotalControls = 10;
                int i = 0;
                int spacing = 10;

                string[] lines = Regex.Split(FormFields.ToUpper(), System.Environment.NewLine);
                foreach (string line in lines)
                {
                    this.DEFlds.Add(new CNDefFields(line));
                    this.BuildControlsArray(i, spacing);
                    spacing = spacing + 44;
                    i++;
                }
                return true;
            }
        }

        private void BuildControlsArray(int record, int spacing)
        {
            //-- Set up the Label Control
            Label lbl = new Label();
            lbl.Name = "LBL_" + this.DEFlds[record]._NAME;
            lbl.Text = this.DEFlds[record]._PROMPT;
            if (this.DEFlds[record]._REQUIRED)
            {
                lbl.Font = new Font(lbl.Font.Name, 8.25f, FontStyle.Bold);
            }
            lbl.Size = new Size(175, 13);
            lbl.Location = new Point(10, spacing);
            lbl.AutoSize = false;
            this.panelRDS.Controls.Add(lbl);
            CNGlobal.gTotalControls += 1;
            //end of label setup

            if ((this.DEFlds[record]._CTRLTYPE == "E") || (this.DEFlds[record]._CTRLTYPE == "U"))
            {
                int LookUpHeight = 0;
                //-- Set up the Control
                if (this.DEFlds[record]._DATEFIELD)
                {
                    DevExpress.XtraEditors.DateEdit _Date1 = new DevExpress.XtraEditors.DateEdit();
                    _Date1.Name = "DT_" + this.DEFlds[record]._NAME;

                    try
                    {
                        if (!string.IsNullOrEmpty(this.DEFlds[record]._VALUE))
                        {
                            _Date1.DateTime = System.Convert.ToDateTime(this.DEFlds[record]._VALUE);
                        }
                    }
                    catch
                    {
                    }

                    _Date1.Location = new Point(20, spacing + (int)16);
                    _Date1.Size = new Size(80, 20);
                    _Date1.Properties.Appearance.Font = new Font("Tahoma", (float)8.25);

                    if (this.DEFlds[record]._DBFIELD == "DICT_DATE")
                    {
                        _Date1.ReadOnly = true;
                        _Date1.Properties.Appearance.BackColor = Color.LightGray;
                        _Date1.Properties.Appearance.ForeColor = Color.Black;
                        _Date1.Properties.Appearance.Options.UseBackColor = true;
                        _Date1.Properties.Appearance.Options.UseFont = true;
                        _Date1.Properties.Appearance.Options.UseForeColor = true;
                    }

                    _Date1.KeyDown += new KeyEventHandler(this._Date_KeyDown);
                    _Date1.Tag = record;
                    this.panelRDS.Controls.Add(_Date1);
                    CNGlobal.gTotalControls += 1;
                    this.DEFlds[record]._CTRLID = _Date1.Name;
                    this.DEFlds[record]._CTRLNAME = _Date1.Name;
                }
                else if ((this.DEFlds[record]._LOOKUPTBL != "" && this.DEFlds[record]._LOOKUPTBL != "MPI" && this.DEFlds[record]._DBFIELD != "DOCTOR") || this.DEFlds[record]._NAME == "NAMEADDR")
                {
                    DevExpress.XtraEditors.ButtonEdit _ButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
                    _ButtonEdit.Size = new Size(80, 20);
                    _ButtonEdit.Location = new Point(20, spacing + (int)16);
                    _ButtonEdit.Properties.Appearance.Font = new Font("Tahoma", (float)8.25);
                    _ButtonEdit.Properties.Appearance.Options.UseFont = true;
                    _ButtonEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
                    char[] charsToTrim = { '#', ' ' };

                    _ButtonEdit.Name = "EBTN_" + this.DEFlds[record]._NAME.TrimEnd(charsToTrim);
                    _ButtonEdit.Text = this.DEFlds[record]._VALUE;
                    if (this.DEFlds[record]._LOOKUPTBL == "GENERIC")
                    {
                        _ButtonEdit.Size = new Size(60, 20);
                        _ButtonEdit.ButtonClick += new ButtonPressedEventHandler(this.buttonEditClickG);
                    }
                    else if (this.DEFlds[record]._LOOKUPTBL == "ADDRESS")
                    {
                        _ButtonEdit.ButtonClick += new ButtonPressedEventHandler(this.buttonEditClickA);
                    }
                    else
                    {
                        _ButtonEdit.Properties.ValidateOnEnterKey = true;
                        _ButtonEdit.ButtonClick += new ButtonPressedEventHandler(this.buttonEditClickDR);
                        _ButtonEdit.Leave += new System.EventHandler(this.editValidateDRbutton);
                    }

                    _ButtonEdit.Tag = record;
                    this.panelRDS.Controls.Add(_ButtonEdit);
                    CNGlobal.gTotalControls += 1;
                    this.DEFlds[record]._CTRLID = _ButtonEdit.Name;
                    this.DEFlds[record]._CTRLNAME = _ButtonEdit.Name;
                    _ButtonEdit.KeyDown += new KeyEventHandler(this._ButtonEdit_KeyDown);
                }
                else
                {
                    DevExpress.XtraEditors.TextEdit _Text = new DevExpress.XtraEditors.TextEdit();
                    _Text.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
                    _Text.Name = "TXT_" + this.DEFlds[record]._NAME;
                    _Text.Text = this.DEFlds[record]._VALUE;

                    if ((this.DEFlds[record]._DBFIELD == "CNETJOB") ||
                        (this.DEFlds[record]._DBFIELD == "ORIGJOB") || (this.DEFlds[record]._DBFIELD == "DICT_TIME"))
                    {
                        _Text.ReadOnly = true;
                        _Text.Properties.Appearance.BackColor = Color.LightGray;
                        _Text.Properties.Appearance.ForeColor = Color.Black;
                        _Text.Properties.Appearance.Options.UseBackColor = true;
                    }
                    else if (this.DEFlds[record]._MASK != "")
                    {
                        _Text.Properties.Mask.EditMask = this.DEFlds[record]._MASK;
                        _Text.Properties.Mask.ShowPlaceHolders = true;
                        _Text.ToolTip = this.DEFlds[record]._HINT;
                    }

                    if (this.DEFlds[record]._LOOKUPTBL == "DOCTORS")
                    {
                        _Text.Properties.ValidateOnEnterKey = true;
                        lbl.Text = lbl.Text + " (F1)";
                        _Text.Leave += new System.EventHandler(this.editValidateDRtext);
                    }

                    if (this.DEFlds[record]._LOOKUPTBL == "ADDRESS")
                    {
                        _Text.Properties.ValidateOnEnterKey = true;
                        lbl.Text = lbl.Text + " (F1)";
                    }

                    if (this.DEFlds[record]._LOOKUPTBL == "MPI")
                    {
                        _Text.Properties.ValidateOnEnterKey = true;
                        lbl.Text = lbl.Text + " (F1)";
                        _Text.Leave += new System.EventHandler(this.editValidateMPItext);
                    }

                    LookUpHeight = System.Convert.ToInt32(this.DEFlds[record]._LENGTH * 8.5);
                    if (LookUpHeight < 25) { LookUpHeight = 25; }
                    if (LookUpHeight > 200) { LookUpHeight = 200; }
                    _Text.Size = new Size(LookUpHeight, 20);
                    _Text.Location = new Point(20, spacing + (int)16);
                    _Text.Properties.Appearance.Font = new Font("Tahoma", (float)8.25);
                    _Text.Tag = record;
                    this.panelRDS.Controls.Add(_Text);
                    CNGlobal.gTotalControls += 1;
                    this.DEFlds[record]._CTRLID = _Text.Name;
                    this.DEFlds[record]._CTRLNAME = _Text.Name;
                    _Text.KeyDown += new KeyEventHandler(this._Text_KeyDown);
                }
            }
            else
            {
                DevExpress.XtraEditors.TextEdit _Text = new DevExpress.XtraEditors.TextEdit();
                _Text.Name = "TXT_" + this.DEFlds[record]._NAME;
                _Text.Text = this.DEFlds[record]._VALUE;
                _Text.Size = new Size(200, 90);
                _Text.Location = new Point(20, spacing + (int)16);
                _Text.Properties.Appearance.Font = new Font("Tahoma", (float)8.25);
                _Text.Tag = record;
                this.panelRDS.Controls.Add(_Text);
                CNGlobal.gTotalControls += 1;
                this.DEFlds[record]._CTRLID = _Text.Name;
                this.DEFlds[record]._CTRLNAME = _Text.Name;
                this.panelRDS.Height += 75;
                _Text.KeyDown += new KeyEventHandler(this._Text_KeyDown);
            }

            //-- Set up the Informational Label
            Label lbl2 = new Label();
            lbl2.Name = "LBLH_" + this.DEFlds[record]._NAME;
            lbl2.Font = new Font(lbl.Font.Name, 8.25f, FontStyle.Bold);
            lbl2.ForeColor = Color.Red;
            lbl2.Text = this.DEFlds[record]._LOOKUPDESC;
            if (!string.IsNullOrEmpty(lbl2.Text))
            {
                lbl2.Size = new Size(195, 13);
                lbl2.Location = new Point(110, spacing + (int)16 + 3);
                lbl2.AutoSize = false;
                this.panelRDS.Controls.Add(lbl2);
                CNGlobal.gTotalControls += 1;
            }
            //-- end of InfoLabel
        }

        private void IterateThroughChildrenToSaveToDEFlds()
        {
            int i = 0;
            foreach (DevExpress.XtraEditors.TextEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.TextEdit>())
            {
                if (myTextEdit.EditorTypeName == "TextEdit")
                {
                    i = (int)myTextEdit.Tag;
                    this.DEFlds[i]._VALUE = myTextEdit.Text;
                    if (this.DEFlds[i]._DBFIELD == "ACCTNO")
                    {
                        CNGlobal.rAcctNo = this.DEFlds[i]._VALUE;
                    }
                }
            }

            foreach (DevExpress.XtraEditors.ButtonEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.ButtonEdit>())
            {
                if (myTextEdit.EditorTypeName == "ButtonEdit")
                {
                    i = (int)myTextEdit.Tag;
                    this.DEFlds[i]._VALUE = myTextEdit.Text;
                }
            }

            foreach (DevExpress.XtraEditors.DateEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.DateEdit>())
            {
                if (myTextEdit.EditorTypeName == "DateEdit")
                {
                    i = (int)myTextEdit.Tag;
                    this.DEFlds[i]._VALUE = myTextEdit.Text;
                }
            }
        }

        private bool VerifyAndSaveRDS(bool SaveData)
        {
            System.Boolean VerifiedBoolean = false;
            this.IterateThroughChildrenToSaveToDEFlds();
           
            using (ConcordVerification conVerify = new ConcordVerification(this.DEFlds))
            {
                if (conVerify.CheckRequiredFields() && conVerify.CheckDateFields())
                {
                    VerifiedBoolean = conVerify.VerifyData();
                }

                if (SaveData)
                {
                    if (VerifiedBoolean)
                    {
                        VerifiedBoolean = conVerify.UpdateReportData();
                    }
                }
            }

            CNGlobal.gDirtyDocument = true;
            return VerifiedBoolean;
        }

        private void IterateThroughChildrenToSaveMasterSearchResult()
        {
            CNGlobal.mDoMPISearch = false;
            CNGlobal.mDoACCTNO = string.Empty;
            CNGlobal.mDoMRUN = string.Empty;

            int i = 0;
            System.DateTime dt = System.DateTime.Now;
            foreach (DevExpress.XtraEditors.DateEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.DateEdit>())
            {
                i = (int)myTextEdit.Tag;
                if (this.DEFlds[i]._DBFIELD == "BIRTHDT")
                {
                    if (!string.IsNullOrEmpty(CNGlobal.mDOB))
                    {

                        dt = System.Convert.ToDateTime(CNGlobal.mDOB);
                        myTextEdit.DateTime = dt;
                    }
                }
                if (this.DEFlds[i]._DBFIELD == "VISITDT")
                {
                    if (!string.IsNullOrEmpty(CNGlobal.mVisitDt))
                    {
                        dt = System.Convert.ToDateTime(CNGlobal.mVisitDt);
                        myTextEdit.DateTime = dt;
                    }
                }
                if (this.DEFlds[i]._DBFIELD == "DISDT")
                {
                    if (!string.IsNullOrEmpty(CNGlobal.mDisDt))
                    {
                        dt = System.Convert.ToDateTime(CNGlobal.mDisDt);
                        myTextEdit.DateTime = dt;
                    }
                }
            }

            foreach (DevExpress.XtraEditors.TextEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.TextEdit>())
            {
                i = (int)myTextEdit.Tag;
                if (this.DEFlds[i]._DBFIELD == "PTNAME")
                {
                    myTextEdit.Text = CNGlobal.mPTName;
                    this.DEFlds[i]._VALUE = CNGlobal.mPTName;
                }
                if (this.DEFlds[i]._DBFIELD == "ACCTNO")
                {
                    myTextEdit.Text = CNGlobal.mAcctNo;
                    this.DEFlds[i]._VALUE = CNGlobal.mAcctNo;
                }
                if (this.DEFlds[i]._DBFIELD == "MRUN")
                {
                    myTextEdit.Text = CNGlobal.mMRUN;
                    this.DEFlds[i]._VALUE = CNGlobal.mMRUN;
                }
                if (this.DEFlds[i]._DBFIELD == "OTHER_ID")
                {
                    myTextEdit.Text = CNGlobal.mOtherID;
                }
                if (this.DEFlds[i]._DBFIELD == "LOCATION")
                {
                    myTextEdit.Text = CNGlobal.mLocation;
                }
                if (this.DEFlds[i]._DBFIELD == "SEX")
                {
                    myTextEdit.Text = CNGlobal.mSex;
                }
                if (this.DEFlds[i]._DBFIELD == "PATTYPE")
                {
                    myTextEdit.Text = CNGlobal.mPatType;
                }
                if (this.DEFlds[i]._DBFIELD == "PATSERV")
                {
                    myTextEdit.Text = CNGlobal.mPatServ;
                }
            }
        }

        private void IterateThroughDoctorToChangeName(int record, string sql)
        {
            foreach (Label myTextEdit in this.panelRDS.Controls.OfType<Label>())
            {
                if (myTextEdit.Name == "LBLH_" + this.DEFlds[record]._NAME)
                {
                    myTextEdit.Text = CNData.VerifyFieldSQLReturnString(sql, false);
                }
            }
        }

        private void GetUnknownValue(object sender, string senderType)
        {
            int record;
            switch (senderType)
            {
                case "TextEdit":
                    DevExpress.XtraEditors.TextEdit tx = (DevExpress.XtraEditors.TextEdit)sender;
                    record = (int)tx.Tag;
                    tx.Text = this.DEFlds[record]._UNKOWNVAL;
                    break;
                case "DateEdit":
                    DevExpress.XtraEditors.DateEdit dt = (DevExpress.XtraEditors.DateEdit)sender;
                    record = (int)dt.Tag;
                    dt.Text = this.DEFlds[record]._UNKOWNVAL;
                    break;
                case "ButtonEdit":
                    DevExpress.XtraEditors.ButtonEdit be = (DevExpress.XtraEditors.ButtonEdit)sender;
                    record = (int)be.Tag;
                    be.Text = this.DEFlds[record]._UNKOWNVAL;
                    break;
                default:
                    break;
            }
        }

        private void IterateThroughChildrenToThisField(int record)
        {
            if (record == this.DEFlds.Count) { record = 0; }
            if (record < 0) { record = this.DEFlds.Count - 1; }
            if (this.DEFlds[record]._DATEFIELD)
            {
                foreach (DevExpress.XtraEditors.DateEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.DateEdit>())
                {
                    if (record == (int)myTextEdit.Tag)
                    {
                        myTextEdit.Focus();
                    }
                }
            }
            else if ((this.DEFlds[record]._LOOKUPTBL != "" && this.DEFlds[record]._LOOKUPTBL != "MPI" && this.DEFlds[record]._DBFIELD != "DOCTOR") || this.DEFlds[record]._NAME == "NAMEADDR")
            {
                foreach (DevExpress.XtraEditors.ButtonEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.ButtonEdit>())
                {
                    if (record == (int)myTextEdit.Tag)
                    {
                        myTextEdit.Focus();
                    }
                }
            }
            else
            {
                foreach (DevExpress.XtraEditors.TextEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.TextEdit>())
                {
                    if (record == (int)myTextEdit.Tag)
                    {
                        myTextEdit.Focus();
                    }
                }
            }
        }

        private void IterateThroughChildrenToNextBlank()
        {
            this.IterateThroughChildrenToSaveToDEFlds();
            for (int i = 0; i < this.DEFlds.Count; i++)
            {
                if (string.IsNullOrEmpty(this.DEFlds[i]._VALUE))
                {
                    this.IterateThroughChildrenToThisField(i);
                    break;
                }
            }
        }

        private void FindControlAddressDBField(int t, string value)
        {
            if (this.DEFlds[t]._AUTOPOPNA)
            {
                for (int i = 0; i < this.DEFlds.Count; i++)
                {
                    if (!string.IsNullOrEmpty(this.DEFlds[i]._DBFIELD))
                    {
                        if (this.DEFlds[i]._DBFIELD == "ADDRESS")
                        {
                            foreach (DevExpress.XtraEditors.TextEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.TextEdit>())
                            {
                                if (i == (int)myTextEdit.Tag)
                                {
                                    myTextEdit.Text = CNGlobal.TitleCase(CNGlobal.ParseStringIntoFields(value, 2)) + System.Environment.NewLine;
                                    myTextEdit.Text = myTextEdit.Text + CNGlobal.ParseStringIntoFields(value, 3) + System.Environment.NewLine;
                                    myTextEdit.Text = myTextEdit.Text + CNGlobal.ParseStringIntoFields(value, 4) + System.Environment.NewLine;
                                    myTextEdit.Text = myTextEdit.Text + CNGlobal.ParseStringIntoFields(value, 5) + System.Environment.NewLine;
                                    myTextEdit.Text = myTextEdit.Text + CNGlobal.ParseStringIntoFields(value, 6) + System.Environment.NewLine;
                                    myTextEdit.Text = myTextEdit.Text + CNGlobal.ParseStringIntoFields(value, 7) + System.Environment.NewLine;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void buttonEditClickG(object sender, ButtonPressedEventArgs e)
        {
            CNGlobal.gDirtyDocument = true;
            DevExpress.XtraEditors.ButtonEdit reportType = (DevExpress.XtraEditors.ButtonEdit)sender;
            int record = (int)reportType.Tag;
            GenDict adventure = new GenDict(this.DEFlds[record]._GENDICT);
            adventure.Owner = this;
            adventure.ShowDialog();
            if (!string.IsNullOrEmpty(CNGlobal.dResult))
            {
                reportType.Text = CNGlobal.dResult;
            }
        }

        private void buttonEditClickDR(object sender, ButtonPressedEventArgs e)
        {
            CNGlobal.gDirtyDocument = true;
            DevExpress.XtraEditors.ButtonEdit reportType = (DevExpress.XtraEditors.ButtonEdit)sender;
            string result = this.ProviderLookUp();
            result = CNGlobal.ParseStringIntoFields(result, 1);
            if (!string.IsNullOrEmpty(result))
            {
                reportType.Text = result;
            }
        }

        private void buttonEditClickA(object sender, ButtonPressedEventArgs e)
        {
            CNGlobal.gDirtyDocument = true;
            DevExpress.XtraEditors.ButtonEdit reportType = (DevExpress.XtraEditors.ButtonEdit)sender;
            string result = this.AddressLookUp();
            string result2 = CNGlobal.ParseStringIntoFields(result, 1);

            if (!string.IsNullOrEmpty(result2))
            {
                reportType.Text = result2;
                //-- Find DBField in ADDRESS field.
                int t = (int)reportType.Tag;
                FindControlAddressDBField(t, result);
            }
        }

        private void _ButtonEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CNGlobal.gDirtyDocument = true;
            if ((e.KeyCode == Keys.G) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                this.GetUnknownValue(sender, "ButtonEdit");
            }
            else
                if ((e.KeyCode == Keys.B) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                this.IterateThroughChildrenToNextBlank();
            }
            else if (e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                DevExpress.XtraEditors.ButtonEdit b = (DevExpress.XtraEditors.ButtonEdit)sender;
                int t = (int)b.Tag;
                this.IterateThroughChildrenToThisField(t + 1);
            }
            else if (e.KeyCode == Keys.Up)
            {
                e.Handled = true;
                DevExpress.XtraEditors.ButtonEdit b = (DevExpress.XtraEditors.ButtonEdit)sender;
                int t = (int)b.Tag;
                this.IterateThroughChildrenToThisField(t - 1);
            }
        }

        private void _Date_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CNGlobal.gDirtyDocument = true;
            DevExpress.XtraEditors.DateEdit t = (DevExpress.XtraEditors.DateEdit)sender;
            if (e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                int record = (int)t.Tag;
                this.IterateThroughChildrenToThisField(record + 1);
            }
            else if (e.KeyCode == Keys.Up)
            {
                e.Handled = true;
                int record = (int)t.Tag;
                this.IterateThroughChildrenToThisField(record - 1);
            }
            else if ((e.KeyCode == Keys.B) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                this.IterateThroughChildrenToNextBlank();
            }
            else if (!t.ReadOnly)
            {
                if (e.KeyCode == Keys.PageDown)
                {
                    e.Handled = true;
                    if (string.IsNullOrEmpty(t.Text))
                    {
                        t.Text = System.DateTime.Now.ToShortDateString();
                    }
                    else
                    {
                        t.Text = t.DateTime.AddDays(-1).ToShortDateString();
                    }
                }
                else if (e.KeyCode == Keys.PageUp)
                {
                    e.Handled = true;
                    if (string.IsNullOrEmpty(t.Text))
                    {
                        t.Text = System.DateTime.Now.ToShortDateString();
                    }
                    else
                    {
                        t.Text = t.DateTime.AddDays(+1).ToShortDateString();
                    }
                }
                else if ((e.KeyCode == Keys.G) && ((ModifierKeys & Keys.Control) == Keys.Control))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    this.GetUnknownValue(sender, "DateEdit");
                }
            }
        }

        private void _Text_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CNGlobal.gDirtyDocument = true;
            DevExpress.XtraEditors.TextEdit t = (DevExpress.XtraEditors.TextEdit)sender;
            int record = (int)t.Tag;
            if ((e.KeyCode == Keys.B) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                this.IterateThroughChildrenToNextBlank();
                CNGlobal.mDoMPISearch = false;
            }
            else if (e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                this.IterateThroughChildrenToThisField(record + 1);
            }
            else if (e.KeyCode == Keys.Up)
            {
                e.Handled = true;
                this.IterateThroughChildrenToThisField(record - 1);
            }
            else if ((this.DEFlds[record]._CTRLTYPE == "E") || (this.DEFlds[record]._CTRLTYPE == "U"))
            {
                if (e.KeyCode == Keys.F1)
                {
                    e.Handled = true;
                    if (this.DEFlds[record]._LOOKUPTBL == "MPI")
                    {
                        if (this.DEFlds[record]._MPIFIELD == "MRUN")
                        {
                            CNGlobal.mDoMRUN = this.DEFlds[record]._VALUE;
                        }
                        else if (this.DEFlds[record]._MPIFIELD == "ACCTNO")
                        {
                            CNGlobal.mDoACCTNO = this.DEFlds[record]._VALUE;
                        }
                        this.GetMPI();
                    }
                    else if (this.DEFlds[record]._LOOKUPTBL == "ADDRESS")
                    {
                        string result = this.AddressLookUp();
                        string result2 = CNGlobal.ParseStringIntoFields(result, 1);

                        if (!string.IsNullOrEmpty(result2))
                        {
                            t.Text = result2;
                            //-- Find DBField in ADDRESS field.
                            int t_ = (int)t.Tag;
                            FindControlAddressDBField(t_, result);
                        }
                    }
                    else if (this.DEFlds[record]._LOOKUPTBL == "DOCTORS")
                    {
                        string result = this.ProviderLookUp();
                        result = CNGlobal.ParseStringIntoFields(result, 1);
                        if (!string.IsNullOrEmpty(result))
                        {
                            t.Text = result;
                        }
                    }
                    CNGlobal.mDoMPISearch = false;
                }
                else if ((e.KeyCode == Keys.G) && ((ModifierKeys & Keys.Control) == Keys.Control))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    this.GetUnknownValue(sender, "TextEdit");
                    CNGlobal.mDoMPISearch = false;
                }
                else if (this.DEFlds[record]._LOOKUPTBL == "MPI")
                {
                    CNGlobal.mDoMPISearch = true;
                }
            }
            else if (e.KeyCode == Keys.P && (ModifierKeys & Keys.Control) == Keys.Control)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                this.IterateThroughChildrenToSaveToDEFlds();
                string result = CNData.ReadRemoteMPITableDataForAddress();
                if (!string.IsNullOrEmpty(result))
                {
                    t.Text = result;
                }
            }
            else if ((e.KeyCode == Keys.A) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                string myAddress = this.AddressLookUp();
                if (!string.IsNullOrEmpty(myAddress))
                {
                    t.Text = CNGlobal.ParseStringIntoFields(myAddress, 2) + System.Environment.NewLine;
                    t.Text = t.Text + CNGlobal.ParseStringIntoFields(myAddress, 3) + System.Environment.NewLine;
                    t.Text = t.Text + CNGlobal.ParseStringIntoFields(myAddress, 4) + System.Environment.NewLine;
                    t.Text = t.Text + CNGlobal.ParseStringIntoFields(myAddress, 5) + System.Environment.NewLine;
                    t.Text = t.Text + CNGlobal.ParseStringIntoFields(myAddress, 6) + System.Environment.NewLine;
                    t.Text = t.Text + CNGlobal.ParseStringIntoFields(myAddress, 7) + System.Environment.NewLine;
                }
            }
        }

        private void editValidateDRbutton(object sender, System.EventArgs e)
        {
            if (this.FinishedLoadingRDS)
            {
                CNGlobal.gDirtyDocument = true;
                DevExpress.XtraEditors.ButtonEdit t = (DevExpress.XtraEditors.ButtonEdit)sender;
                int record = (int)t.Tag;
                string value = t.Text;
                this.ValidateDR(record, value);
            }
        }

        private void editValidateMPItext(object sender, System.EventArgs e)
        {
            if (CNGlobal.mDoMPISearch)
            {
                CNGlobal.gDirtyDocument = true;
                DevExpress.XtraEditors.TextEdit t = (DevExpress.XtraEditors.TextEdit)sender;
                int record = (int)t.Tag;
                string value = t.Text;
                this.ValidateMPI(record, value);
                CNGlobal.mDoMPISearch = false;
            }
        }

        private void editValidateDRtext(object sender, System.EventArgs e)
        {
            if (this.FinishedLoadingRDS)
            {
                CNGlobal.gDirtyDocument = true;
                DevExpress.XtraEditors.TextEdit t = (DevExpress.XtraEditors.TextEdit)sender;
                int record = (int)t.Tag;
                string value = t.Text;
                this.ValidateDR(record, value);
            }
            
        }
        private string ProviderLookUp()
        {
            this.Cursor = Cursors.WaitCursor;
            Provider adventure = new Provider();
            adventure.Owner = this;
            adventure.ShowDialog();
            this.Cursor = Cursors.Default;
            return CNGlobal.dResult;
        }

        private void ValidateDR(int i, string value)
        {
            if (this.DEFlds[i]._LOOKUPTBL == "DOCTORS")
            {
                if (!this.DEFlds[i]._ALLOWFREE)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (this.DEFlds[i]._UNKOWNVAL != value)
                        {
                            string sql = string.Format("SELECT COUNT([doctor]) from [{0}{1}\\DOCTORS] WHERE [DOCTOR] = '{2}'", CNGlobal.gHostRoot_Path + @"system\sites\", CNGlobal.gSiteDocCode, value.Replace("'", "''"));
                            if (!CNData.VerifyFieldSQL(sql, false))
                            {
                                MessageBox.Show("Provider code is invalid - " + this.DEFlds[i]._PROMPT);
                            }
                            else
                            {
                                //-- GetDR name and change it...
                                sql = string.Format("SELECT [docname] from [{0}{1}\\DOCTORS] WHERE [DOCTOR] = '{2}'", CNGlobal.gHostRoot_Path + @"system\sites\", CNGlobal.gSiteDocCode, value.Replace("'", "''"));

                                this.IterateThroughDoctorToChangeName(i, sql);
                            }
                        }
                    }
                }
            }
        }

        private void ValidateMPI(int i, string value)
        {
            try
            {
                if (this.DEFlds[i]._MPIFIELD == "MRUN" || this.DEFlds[i]._MPIFIELD == "ACCTNO")
                {
                    if (!DEFlds[i]._ALLOWFREE)
                    {
                        if (!string.IsNullOrEmpty(value))
                        {
                            if (DEFlds[i]._UNKOWNVAL != value)
                            {
                                string sql = string.Format("SELECT COUNT([mrun]) from [{0}{1}\\MPI] WHERE [{2}] = '{3}'", CNGlobal.gHostRoot_Path + @"system\sites\", CNGlobal.gSiteMPICode, this.DEFlds[i]._MPIFIELD, value.Replace("'", "''"));

                                if (!CNData.VerifyFieldSQL(sql, false))
                                {
                                    if (DEFlds[i]._MPIFIELD == "MRUN")
                                    {
                                        CNGlobal.mDoMRUN = value;
                                    }
                                    else
                                    {
                                        CNGlobal.mDoACCTNO = value;
                                    }

                                    this.GetMPI();
                                }
                                else
                                {

                                    sql = "SELECT [FACILITY], [ptname], [acctno], [MRUN],"
                                    + " [birthdt], [visitdt], [disdt], [PATTYPE],"
                                    + " [PatServ], [LOCATION], [Otherid], [SEX] ";
                                    sql = sql + string.Format(" from [{0}{1}\\MPI] WHERE [{2}] = '{3}'", CNGlobal.gHostRoot_Path + @"system\sites\", CNGlobal.gSiteMPICode, this.DEFlds[i]._MPIFIELD, value.Replace("'", "''"));

                                    if (CNData.ReadRemoteMPITableData(sql))
                                    {
                                        this.IterateThroughChildrenToSaveMasterSearchResult();
                                    }
                                    else
                                    {
                                        this.GetMPI();
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void GetMPI()
        {
            this.Cursor = Cursors.WaitCursor;
            CNGlobal.mDoMPISearch = false;
            MPI adventure = new MPI();
            adventure.Owner = this;
            adventure.ShowDialog();
            this.Cursor = Cursors.Default;
            string result = CNGlobal.dResult;
            if (!string.IsNullOrEmpty(result))
            {
                this.IterateThroughChildrenToSaveMasterSearchResult();
            }
        }

        private void ClearMPIRelatedValues()
        {
            int i = 0;
            foreach (DevExpress.XtraEditors.TextEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.TextEdit>())
            {
                i = (int)myTextEdit.Tag;
                if (this.DEFlds[i]._DBFIELD == "BIRTHDT")
                {
                    this.DEFlds[i]._VALUE = null;
                    myTextEdit.Text = null;
                }
            }

            foreach (DevExpress.XtraEditors.TextEdit myTextEdit in this.panelRDS.Controls.OfType<DevExpress.XtraEditors.TextEdit>())
            {
                i = (int)myTextEdit.Tag;
                this.DEFlds[i]._VALUE = myTextEdit.Text;
                if (this.DEFlds[i]._LOOKUPTBL == "MPI")
                {
                    this.DEFlds[i]._VALUE = null;
                    myTextEdit.Text = null;
                }
                else if (this.DEFlds[i]._DBFIELD == "SEX" || this.DEFlds[i]._DBFIELD == "PTNAME")
                {
                    DEFlds[i]._VALUE = null;
                    myTextEdit.Text = null;
                }
            }
        }

        #endregion
    }
}

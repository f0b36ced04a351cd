namespace Velneto.RISr2.velvoNor.Utils
{
    partial class UserPreferencesView
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPreferencesView));
            this.fontDialog2 = new System.Windows.Forms.FontDialog();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cmbFootPedalModel = new System.Windows.Forms.ComboBox();
            this.cbxRightPedal = new System.Windows.Forms.ComboBox();
            this.cbxTopPedal = new System.Windows.Forms.ComboBox();
            this.cbxLeftPedal = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkRecordingIcon = new System.Windows.Forms.CheckBox();
            this.chkPlaybackSpeedAndTone = new System.Windows.Forms.CheckBox();
            this.chk_UserStopOnPlayReleased = new System.Windows.Forms.CheckBox();
            this.chk_UserStopOnRecordReleased = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnNuanceHelp = new System.Windows.Forms.Button();
            this.cmbSpeechMikeModel = new System.Windows.Forms.ComboBox();
            this.cmbSpeechMikeF4 = new System.Windows.Forms.ComboBox();
            this.cmbSpeechMikeF3 = new System.Windows.Forms.ComboBox();
            this.cmbSpeechMikeF2 = new System.Windows.Forms.ComboBox();
            this.cmbSpeechMikeF1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelF4 = new System.Windows.Forms.Label();
            this.chk_StopOnRecordReleased = new System.Windows.Forms.CheckBox();
            this.chk_StopOnPlayReleased = new System.Windows.Forms.CheckBox();
            this.chk_ConfirmRecords = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.rad_RecModeOverwrite = new System.Windows.Forms.RadioButton();
            this.rad_RedModeInsert = new System.Windows.Forms.RadioButton();
            this.scrl_AutoBackspaceIntrevalSpeed = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.scrl_WindingSpeed = new System.Windows.Forms.NumericUpDown();
            this.scrl_DoubleClickSpeed = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.chk_DoubleClickSeeks = new System.Windows.Forms.CheckBox();
            this.chk_ResumePlayOnSeek = new System.Windows.Forms.CheckBox();
            this.chk_AcousticFeedback = new System.Windows.Forms.CheckBox();
            this.chkAutoPunctuation = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.chk_Shortcuts = new System.Windows.Forms.CheckBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbxStudyQuickSearchOption = new System.Windows.Forms.ComboBox();
            this.grpBoxInventoryItems = new System.Windows.Forms.GroupBox();
            this.chkBoxShowNotice = new System.Windows.Forms.CheckBox();
            this.grpBoxFilmManagement = new System.Windows.Forms.GroupBox();
            this.ugScanPreferences = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.chkShowProcedures = new System.Windows.Forms.CheckBox();
            this.chkDefaultToExamMode = new System.Windows.Forms.CheckBox();
            this.lblFolderMode = new System.Windows.Forms.Label();
            this.cmbFolderMode = new System.Windows.Forms.ComboBox();
            this.grbScheduling = new System.Windows.Forms.GroupBox();
            this.chkHideUnavailableModalites = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbxAppointmentCalendarSortOrder = new System.Windows.Forms.ComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnSchedulingSettings = new System.Windows.Forms.Button();
            this.labelDefaultSchedulingGroupName = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblOrgStructureName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDefaultPatientClass = new System.Windows.Forms.Label();
            this.cmbDefaultPatientClass = new System.Windows.Forms.ComboBox();
            this.chkShowProcedurePickerImage = new System.Windows.Forms.CheckBox();
            this.chkShowDebugMessages = new System.Windows.Forms.CheckBox();
            this.gbBarcodeScanning = new System.Windows.Forms.GroupBox();
            this.lblBarcodeScanColumn = new System.Windows.Forms.Label();
            this.cmbBarcodeScanColumn = new System.Windows.Forms.ComboBox();
            this.chkPerformDoubleClickAction = new System.Windows.Forms.CheckBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.grpReporting = new System.Windows.Forms.GroupBox();
            this.btnCustomizeReportHelper = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.chkWebPreview = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbxWordDocumentLayout = new System.Windows.Forms.ComboBox();
            this.btncolorPickerDialog = new System.Windows.Forms.Button();
            this.txtBackgroundColor = new System.Windows.Forms.TextBox();
            this.chkShadeUserInputs = new System.Windows.Forms.CheckBox();
            this.chkReportingOpenReportOnLoad = new System.Windows.Forms.CheckBox();
            this.nmrUpDnDocumentZoom = new System.Windows.Forms.NumericUpDown();
            this.lblWordZoomLevel = new System.Windows.Forms.Label();
            this.chkFullScreen = new System.Windows.Forms.CheckBox();
            this.chkSmOnlineSync = new System.Windows.Forms.CheckBox();
            this.chkSmEnabled = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBoxLayouts = new System.Windows.Forms.GroupBox();
            this.btnResetAllLayoutsToDefault = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.btnAppStylist = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.lblOverrideThemeAndStyle = new System.Windows.Forms.Label();
            this.cbxOverrideThemeAndStyle = new System.Windows.Forms.ComboBox();
            this.chkAlternateColor = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.lblFontandSize = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.btnChangeFont = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.chk_minimizeRibbonOnStartup = new System.Windows.Forms.CheckBox();
            this.chk_useRibbon = new System.Windows.Forms.CheckBox();
            this.chk_WorklistShowPreview = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.scrl_NumRecentPatientItems = new System.Windows.Forms.NumericUpDown();
            this.cmbGroupStyle = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chk_ToolbarVisible = new System.Windows.Forms.CheckBox();
            this.chk_MenuBarVisible = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.gbMiscRep = new System.Windows.Forms.GroupBox();
            this.btnGenerateSmUser = new System.Windows.Forms.Button();
            this.txtSmUserName = new System.Windows.Forms.TextBox();
            this.chkExternalReporting = new System.Windows.Forms.CheckBox();
            this.chkbAutoOpenSTATCase = new System.Windows.Forms.CheckBox();
            this.chkbSTATWarning = new System.Windows.Forms.CheckBox();
            this.chkbDraftReadMammo = new System.Windows.Forms.CheckBox();
            this.chkbPopupOrderReq = new System.Windows.Forms.CheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.lblPrintRulesDisabled = new System.Windows.Forms.Label();
            this.cbxNetworkPrinter = new System.Windows.Forms.ComboBox();
            this.lblNetworkPrinter = new System.Windows.Forms.Label();
            this.rdbClientSidePrint = new System.Windows.Forms.RadioButton();
            this.rdbServerSidePrint = new System.Windows.Forms.RadioButton();
            this.lblPrintOnWebMethod = new System.Windows.Forms.Label();
            this.chkUsePrintRules = new System.Windows.Forms.CheckBox();
            this.lstPrintOnWebMethod = new System.Windows.Forms.CheckedListBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.chkDisplayAlwaysOnTop = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.clbAutoPopupScanOrder = new System.Windows.Forms.CheckedListBox();
            this.ugScanning = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.ttUserPreferences = new System.Windows.Forms.ToolTip(this.components);
            this.sMProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ForDesignerOnly = new Velneto.RISr2.Lib.UserPreferencesDS();
            this.gUIBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonGuiAction1 = new Velneto.RISr2.Datastore.WebReference.ButtonGuiAction();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_AutoBackspaceIntrevalSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_WindingSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_DoubleClickSpeed)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.grpBoxInventoryItems.SuspendLayout();
            this.grpBoxFilmManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugScanPreferences)).BeginInit();
            this.grbScheduling.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.gbBarcodeScanning.SuspendLayout();
            this.grpReporting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrUpDnDocumentZoom)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.groupBoxLayouts.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_NumRecentPatientItems)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.gbMiscRep.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugScanning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sMProfileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ForDesignerOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gUIBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGuiAction1)).BeginInit();
            this.SuspendLayout();
            // 
            // fontDialog2
            // 
            this.fontDialog2.Color = System.Drawing.SystemColors.ControlText;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleName = "UI.UserPreferences.DictationControl.ShowTab";
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(238)))));
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(527, 572);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Dictation Control";
            // 
            // groupBox4
            // 
            this.groupBox4.AccessibleName = "UI.UserPreferences.DictationControl.FootPedalConfiguration";
            this.groupBox4.Controls.Add(this.cmbFootPedalModel);
            this.groupBox4.Controls.Add(this.cbxRightPedal);
            this.groupBox4.Controls.Add(this.cbxTopPedal);
            this.groupBox4.Controls.Add(this.cbxLeftPedal);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Location = new System.Drawing.Point(18, 283);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(206, 139);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Foot pedal configuration";
            // 
            // cmbFootPedalModel
            // 
            this.cmbFootPedalModel.AccessibleName = "UI.UserPreferences";
            this.cmbFootPedalModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFootPedalModel.FormattingEnabled = true;
            this.cmbFootPedalModel.Items.AddRange(new object[] {
            "**Select Foot Pedal",
            "PHILIPS_LFH2330"});
            this.cmbFootPedalModel.Location = new System.Drawing.Point(6, 25);
            this.cmbFootPedalModel.Name = "cmbFootPedalModel";
            this.cmbFootPedalModel.Size = new System.Drawing.Size(163, 21);
            this.cmbFootPedalModel.TabIndex = 62;
            // 
            // cbxRightPedal
            // 
            this.cbxRightPedal.AccessibleName = "UI.UserPreferences";
            this.cbxRightPedal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRightPedal.FormattingEnabled = true;
            this.cbxRightPedal.Location = new System.Drawing.Point(6, 109);
            this.cbxRightPedal.Name = "cbxRightPedal";
            this.cbxRightPedal.Size = new System.Drawing.Size(119, 21);
            this.cbxRightPedal.TabIndex = 61;
            // 
            // cbxTopPedal
            // 
            this.cbxTopPedal.AccessibleName = "UI.UserPreferences";
            this.cbxTopPedal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTopPedal.FormattingEnabled = true;
            this.cbxTopPedal.Location = new System.Drawing.Point(6, 82);
            this.cbxTopPedal.Name = "cbxTopPedal";
            this.cbxTopPedal.Size = new System.Drawing.Size(119, 21);
            this.cbxTopPedal.TabIndex = 60;
            // 
            // cbxLeftPedal
            // 
            this.cbxLeftPedal.AccessibleName = "UI.UserPreferences";
            this.cbxLeftPedal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLeftPedal.FormattingEnabled = true;
            this.cbxLeftPedal.Location = new System.Drawing.Point(6, 57);
            this.cbxLeftPedal.Name = "cbxLeftPedal";
            this.cbxLeftPedal.Size = new System.Drawing.Size(119, 21);
            this.cbxLeftPedal.TabIndex = 59;
            // 
            // label18
            // 
            this.label18.AccessibleName = "UI.UserPreferences.DictationControl.FootPedalConfiguration";
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(131, 114);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(32, 13);
            this.label18.TabIndex = 37;
            this.label18.Text = "Right";
            // 
            // label19
            // 
            this.label19.AccessibleName = "UI.UserPreferences.DictationControl.FootPedalConfiguration";
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(131, 87);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(38, 13);
            this.label19.TabIndex = 38;
            this.label19.Text = "Middle";
            // 
            // label17
            // 
            this.label17.AccessibleName = "UI.UserPreferences.DictationControl.FootPedalConfiguration";
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(131, 60);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(25, 13);
            this.label17.TabIndex = 36;
            this.label17.Text = "Left";
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleName = "UI.UserPreferences.DictationControl.ScreenControls";
            this.groupBox3.Controls.Add(this.chkRecordingIcon);
            this.groupBox3.Controls.Add(this.chkPlaybackSpeedAndTone);
            this.groupBox3.Controls.Add(this.chk_UserStopOnPlayReleased);
            this.groupBox3.Controls.Add(this.chk_UserStopOnRecordReleased);
            this.groupBox3.Location = new System.Drawing.Point(18, 149);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(206, 128);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Screen controls";
            // 
            // chkPlaybackSpeedAndTone
            // 
            this.chkPlaybackSpeedAndTone.AccessibleName = "UI.UserPreferences.DictationControl.ScreenControls";
            this.chkPlaybackSpeedAndTone.AutoSize = true;
            this.chkPlaybackSpeedAndTone.Location = new System.Drawing.Point(6, 61);
            this.chkPlaybackSpeedAndTone.Name = "chkPlaybackSpeedAndTone";
            this.chkPlaybackSpeedAndTone.Size = new System.Drawing.Size(151, 17);
            this.chkPlaybackSpeedAndTone.TabIndex = 31;
            this.chkPlaybackSpeedAndTone.Text = "Show speed/tone controls";
            this.chkPlaybackSpeedAndTone.UseVisualStyleBackColor = true;
            // 
            // chk_UserStopOnPlayReleased
            // 
            this.chk_UserStopOnPlayReleased.AccessibleName = "UI.UserPreferences.DictationControl.ScreenControls";
            this.chk_UserStopOnPlayReleased.AutoSize = true;
            this.chk_UserStopOnPlayReleased.Location = new System.Drawing.Point(6, 19);
            this.chk_UserStopOnPlayReleased.Name = "chk_UserStopOnPlayReleased";
            this.chk_UserStopOnPlayReleased.Size = new System.Drawing.Size(122, 17);
            this.chk_UserStopOnPlayReleased.TabIndex = 9;
            this.chk_UserStopOnPlayReleased.Text = "Stop on play release";
            this.chk_UserStopOnPlayReleased.UseVisualStyleBackColor = true;
            // 
            // chk_UserStopOnRecordReleased
            // 
            this.chk_UserStopOnRecordReleased.AccessibleName = "UI.UserPreferences.DictationControl.ScreenControls";
            this.chk_UserStopOnRecordReleased.AutoSize = true;
            this.chk_UserStopOnRecordReleased.Location = new System.Drawing.Point(6, 40);
            this.chk_UserStopOnRecordReleased.Name = "chk_UserStopOnRecordReleased";
            this.chk_UserStopOnRecordReleased.Size = new System.Drawing.Size(133, 17);
            this.chk_UserStopOnRecordReleased.TabIndex = 10;
            this.chk_UserStopOnRecordReleased.Text = "Stop on record release";
            this.chk_UserStopOnRecordReleased.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.groupBox2.Controls.Add(this.btnNuanceHelp);
            this.groupBox2.Controls.Add(this.cmbSpeechMikeModel);
            this.groupBox2.Controls.Add(this.cmbSpeechMikeF4);
            this.groupBox2.Controls.Add(this.cmbSpeechMikeF3);
            this.groupBox2.Controls.Add(this.cmbSpeechMikeF2);
            this.groupBox2.Controls.Add(this.cmbSpeechMikeF1);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.labelF4);
            this.groupBox2.Controls.Add(this.chk_StopOnRecordReleased);
            this.groupBox2.Controls.Add(this.chk_StopOnPlayReleased);
            this.groupBox2.Controls.Add(this.chk_ConfirmRecords);
            this.groupBox2.Location = new System.Drawing.Point(230, 149);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(213, 245);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Speech Mike controls";
            // 
            // btnNuanceHelp
            // 
            this.btnNuanceHelp.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.help_icon;
            this.btnNuanceHelp.Location = new System.Drawing.Point(182, 20);
            this.btnNuanceHelp.Name = "btnNuanceHelp";
            this.btnNuanceHelp.Size = new System.Drawing.Size(24, 22);
            this.btnNuanceHelp.TabIndex = 63;
            this.btnNuanceHelp.UseVisualStyleBackColor = true;
            this.btnNuanceHelp.Click += new System.EventHandler(this.btnNuanceHelp_Click);
            // 
            // cmbSpeechMikeModel
            // 
            this.cmbSpeechMikeModel.AccessibleName = "UI.UserPreferences.ReportingControl.SpeechMikeControls";
            this.cmbSpeechMikeModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeechMikeModel.FormattingEnabled = true;
            this.cmbSpeechMikeModel.Items.AddRange(new object[] {
            "**Select Speech Mike",
            "PHILIPS_LFH3000",
            "PHILIPS_LFH3200 ",
            "PHILIPS_LFH3300   ",
            "PHILIPS_LFH3500",
            "Nuance_PowerMic"});
            this.cmbSpeechMikeModel.Location = new System.Drawing.Point(9, 21);
            this.cmbSpeechMikeModel.Name = "cmbSpeechMikeModel";
            this.cmbSpeechMikeModel.Size = new System.Drawing.Size(172, 21);
            this.cmbSpeechMikeModel.TabIndex = 62;
            this.cmbSpeechMikeModel.SelectedIndexChanged += new System.EventHandler(this.cmbSpeechMikeModel_SelectedIndexChanged);
            // 
            // cmbSpeechMikeF4
            // 
            this.cmbSpeechMikeF4.AccessibleName = "UI.UserPreferences.ReportingControl.SpeechMikeControls";
            this.cmbSpeechMikeF4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeechMikeF4.FormattingEnabled = true;
            this.cmbSpeechMikeF4.Location = new System.Drawing.Point(9, 212);
            this.cmbSpeechMikeF4.Name = "cmbSpeechMikeF4";
            this.cmbSpeechMikeF4.Size = new System.Drawing.Size(172, 21);
            this.cmbSpeechMikeF4.TabIndex = 61;
            // 
            // cmbSpeechMikeF3
            // 
            this.cmbSpeechMikeF3.AccessibleName = "UI.UserPreferences.ReportingControl.SpeechMikeControls";
            this.cmbSpeechMikeF3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeechMikeF3.FormattingEnabled = true;
            this.cmbSpeechMikeF3.Location = new System.Drawing.Point(9, 185);
            this.cmbSpeechMikeF3.Name = "cmbSpeechMikeF3";
            this.cmbSpeechMikeF3.Size = new System.Drawing.Size(172, 21);
            this.cmbSpeechMikeF3.TabIndex = 60;
            // 
            // cmbSpeechMikeF2
            // 
            this.cmbSpeechMikeF2.AccessibleName = "UI.UserPreferences.ReportingControl.SpeechMikeControls";
            this.cmbSpeechMikeF2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeechMikeF2.FormattingEnabled = true;
            this.cmbSpeechMikeF2.Location = new System.Drawing.Point(9, 158);
            this.cmbSpeechMikeF2.Name = "cmbSpeechMikeF2";
            this.cmbSpeechMikeF2.Size = new System.Drawing.Size(172, 21);
            this.cmbSpeechMikeF2.TabIndex = 59;
            // 
            // cmbSpeechMikeF1
            // 
            this.cmbSpeechMikeF1.AccessibleName = "UI.UserPreferences.ReportingControl.SpeechMikeControls";
            this.cmbSpeechMikeF1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeechMikeF1.FormattingEnabled = true;
            this.cmbSpeechMikeF1.Location = new System.Drawing.Point(9, 131);
            this.cmbSpeechMikeF1.Name = "cmbSpeechMikeF1";
            this.cmbSpeechMikeF1.Size = new System.Drawing.Size(172, 21);
            this.cmbSpeechMikeF1.TabIndex = 58;
            // 
            // label4
            // 
            this.label4.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(187, 136);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(19, 13);
            this.label4.TabIndex = 54;
            this.label4.Text = "F1";
            // 
            // label6
            // 
            this.label6.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(187, 163);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 13);
            this.label6.TabIndex = 55;
            this.label6.Text = "F2";
            // 
            // label8
            // 
            this.label8.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(187, 190);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(19, 13);
            this.label8.TabIndex = 56;
            this.label8.Text = "F3";
            // 
            // labelF4
            // 
            this.labelF4.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.labelF4.AutoSize = true;
            this.labelF4.Location = new System.Drawing.Point(187, 217);
            this.labelF4.Name = "labelF4";
            this.labelF4.Size = new System.Drawing.Size(19, 13);
            this.labelF4.TabIndex = 57;
            this.labelF4.Text = "F4";
            // 
            // chk_StopOnRecordReleased
            // 
            this.chk_StopOnRecordReleased.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.chk_StopOnRecordReleased.AutoSize = true;
            this.chk_StopOnRecordReleased.Location = new System.Drawing.Point(6, 73);
            this.chk_StopOnRecordReleased.Name = "chk_StopOnRecordReleased";
            this.chk_StopOnRecordReleased.Size = new System.Drawing.Size(133, 17);
            this.chk_StopOnRecordReleased.TabIndex = 18;
            this.chk_StopOnRecordReleased.Text = "Stop on record release";
            this.chk_StopOnRecordReleased.UseVisualStyleBackColor = true;
            // 
            // chk_StopOnPlayReleased
            // 
            this.chk_StopOnPlayReleased.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.chk_StopOnPlayReleased.AutoSize = true;
            this.chk_StopOnPlayReleased.Location = new System.Drawing.Point(6, 52);
            this.chk_StopOnPlayReleased.Name = "chk_StopOnPlayReleased";
            this.chk_StopOnPlayReleased.Size = new System.Drawing.Size(122, 17);
            this.chk_StopOnPlayReleased.TabIndex = 17;
            this.chk_StopOnPlayReleased.Text = "Stop on play release";
            this.chk_StopOnPlayReleased.UseVisualStyleBackColor = true;
            // 
            // chk_ConfirmRecords
            // 
            this.chk_ConfirmRecords.AccessibleName = "UI.UserPreferences.DictationControl.SpeechMikeControls";
            this.chk_ConfirmRecords.AutoSize = true;
            this.chk_ConfirmRecords.Location = new System.Drawing.Point(6, 94);
            this.chk_ConfirmRecords.Name = "chk_ConfirmRecords";
            this.chk_ConfirmRecords.Size = new System.Drawing.Size(123, 17);
            this.chk_ConfirmRecords.TabIndex = 19;
            this.chk_ConfirmRecords.Text = "Confirm record mode";
            this.chk_ConfirmRecords.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.groupBox1.Controls.Add(this.groupBox11);
            this.groupBox1.Controls.Add(this.scrl_AutoBackspaceIntrevalSpeed);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.scrl_WindingSpeed);
            this.groupBox1.Controls.Add(this.scrl_DoubleClickSpeed);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.chk_DoubleClickSeeks);
            this.groupBox1.Controls.Add(this.chk_ResumePlayOnSeek);
            this.groupBox1.Controls.Add(this.chk_AcousticFeedback);
            this.groupBox1.Location = new System.Drawing.Point(18, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 128);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Seek controls";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.rad_RecModeOverwrite);
            this.groupBox11.Controls.Add(this.rad_RedModeInsert);
            this.groupBox11.Location = new System.Drawing.Point(212, 74);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(207, 47);
            this.groupBox11.TabIndex = 31;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Default Recording Mode";
            // 
            // rad_RecModeOverwrite
            // 
            this.rad_RecModeOverwrite.AutoSize = true;
            this.rad_RecModeOverwrite.Location = new System.Drawing.Point(96, 20);
            this.rad_RecModeOverwrite.Name = "rad_RecModeOverwrite";
            this.rad_RecModeOverwrite.Size = new System.Drawing.Size(70, 17);
            this.rad_RecModeOverwrite.TabIndex = 0;
            this.rad_RecModeOverwrite.TabStop = true;
            this.rad_RecModeOverwrite.Text = "Overwrite";
            this.rad_RecModeOverwrite.UseVisualStyleBackColor = true;
            // 
            // rad_RedModeInsert
            // 
            this.rad_RedModeInsert.AutoSize = true;
            this.rad_RedModeInsert.Location = new System.Drawing.Point(9, 20);
            this.rad_RedModeInsert.Name = "rad_RedModeInsert";
            this.rad_RedModeInsert.Size = new System.Drawing.Size(51, 17);
            this.rad_RedModeInsert.TabIndex = 0;
            this.rad_RedModeInsert.TabStop = true;
            this.rad_RedModeInsert.Text = "Insert";
            this.rad_RedModeInsert.UseVisualStyleBackColor = true;
            // 
            // scrl_AutoBackspaceIntrevalSpeed
            // 
            this.scrl_AutoBackspaceIntrevalSpeed.AccessibleName = "UI.UserPreferences";
            this.scrl_AutoBackspaceIntrevalSpeed.Location = new System.Drawing.Point(214, 20);
            this.scrl_AutoBackspaceIntrevalSpeed.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.scrl_AutoBackspaceIntrevalSpeed.Name = "scrl_AutoBackspaceIntrevalSpeed";
            this.scrl_AutoBackspaceIntrevalSpeed.Size = new System.Drawing.Size(51, 20);
            this.scrl_AutoBackspaceIntrevalSpeed.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(271, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 30;
            this.label2.Text = "Auto backspace interval";
            // 
            // scrl_WindingSpeed
            // 
            this.scrl_WindingSpeed.AccessibleName = "UI.UserPreferences";
            this.scrl_WindingSpeed.Location = new System.Drawing.Point(6, 21);
            this.scrl_WindingSpeed.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.scrl_WindingSpeed.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.scrl_WindingSpeed.Name = "scrl_WindingSpeed";
            this.scrl_WindingSpeed.Size = new System.Drawing.Size(51, 20);
            this.scrl_WindingSpeed.TabIndex = 2;
            this.scrl_WindingSpeed.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.scrl_WindingSpeed.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // scrl_DoubleClickSpeed
            // 
            this.scrl_DoubleClickSpeed.AccessibleName = "UI.UserPreferences";
            this.scrl_DoubleClickSpeed.Location = new System.Drawing.Point(214, 48);
            this.scrl_DoubleClickSpeed.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.scrl_DoubleClickSpeed.Minimum = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.scrl_DoubleClickSpeed.Name = "scrl_DoubleClickSpeed";
            this.scrl_DoubleClickSpeed.Size = new System.Drawing.Size(51, 20);
            this.scrl_DoubleClickSpeed.TabIndex = 6;
            this.scrl_DoubleClickSpeed.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.scrl_DoubleClickSpeed.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // label3
            // 
            this.label3.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(63, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Seek speed";
            // 
            // label13
            // 
            this.label13.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(271, 50);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(98, 13);
            this.label13.TabIndex = 28;
            this.label13.Text = "Double-click speed";
            // 
            // chk_DoubleClickSeeks
            // 
            this.chk_DoubleClickSeeks.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.chk_DoubleClickSeeks.AutoSize = true;
            this.chk_DoubleClickSeeks.Location = new System.Drawing.Point(6, 72);
            this.chk_DoubleClickSeeks.Name = "chk_DoubleClickSeeks";
            this.chk_DoubleClickSeeks.Size = new System.Drawing.Size(111, 17);
            this.chk_DoubleClickSeeks.TabIndex = 5;
            this.chk_DoubleClickSeeks.Text = "Double-click seek";
            this.chk_DoubleClickSeeks.UseVisualStyleBackColor = true;
            // 
            // chk_ResumePlayOnSeek
            // 
            this.chk_ResumePlayOnSeek.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.chk_ResumePlayOnSeek.AutoSize = true;
            this.chk_ResumePlayOnSeek.Location = new System.Drawing.Point(6, 49);
            this.chk_ResumePlayOnSeek.Name = "chk_ResumePlayOnSeek";
            this.chk_ResumePlayOnSeek.Size = new System.Drawing.Size(161, 17);
            this.chk_ResumePlayOnSeek.TabIndex = 3;
            this.chk_ResumePlayOnSeek.Text = "Resume playback after seek";
            this.chk_ResumePlayOnSeek.UseVisualStyleBackColor = true;
            // 
            // chk_AcousticFeedback
            // 
            this.chk_AcousticFeedback.AccessibleName = "UI.UserPreferences.DictationControl.SeekControls";
            this.chk_AcousticFeedback.AutoSize = true;
            this.chk_AcousticFeedback.Location = new System.Drawing.Point(6, 95);
            this.chk_AcousticFeedback.Name = "chk_AcousticFeedback";
            this.chk_AcousticFeedback.Size = new System.Drawing.Size(104, 17);
            this.chk_AcousticFeedback.TabIndex = 4;
            this.chk_AcousticFeedback.Text = "Play during seek";
            this.chk_AcousticFeedback.UseVisualStyleBackColor = true;
            this.chk_AcousticFeedback.CheckedChanged += new System.EventHandler(this.chk_AcousticFeedback_CheckedChanged);
            // 
            // chkAutoPunctuation
            // 
            this.chkAutoPunctuation.AccessibleName = "UI.UserPreferences.Reporting.AutoPunctuation";
            this.chkAutoPunctuation.AutoSize = true;
            this.chkAutoPunctuation.Location = new System.Drawing.Point(254, 90);
            this.chkAutoPunctuation.Name = "chkAutoPunctuation";
            this.chkAutoPunctuation.Size = new System.Drawing.Size(107, 17);
            this.chkAutoPunctuation.TabIndex = 8;
            this.chkAutoPunctuation.Text = "Auto punctuation";
            this.chkAutoPunctuation.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleName = "UI.UserPreferences.SystemConfiguration.ShowTab";
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(238)))));
            this.tabPage2.Controls.Add(this.groupBox13);
            this.tabPage2.Controls.Add(this.groupBox12);
            this.tabPage2.Controls.Add(this.grpBoxInventoryItems);
            this.tabPage2.Controls.Add(this.grpBoxFilmManagement);
            this.tabPage2.Controls.Add(this.grbScheduling);
            this.tabPage2.Controls.Add(this.groupBox6);
            this.tabPage2.Controls.Add(this.gbBarcodeScanning);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(527, 572);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "System Configuration";
            // 
            // groupBox13
            // 
            this.groupBox13.AccessibleName = "UI.UserPreferences.SystemConfiguration.InventoryItems";
            this.groupBox13.Controls.Add(this.chk_Shortcuts);
            this.groupBox13.Location = new System.Drawing.Point(18, 462);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(228, 48);
            this.groupBox13.TabIndex = 29;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Keyboard";
            // 
            // chk_Shortcuts
            // 
            this.chk_Shortcuts.AccessibleName = "UI.UserPreferences.SystemConfiguration.Keyboard.Shortcuts";
            this.chk_Shortcuts.AutoSize = true;
            this.chk_Shortcuts.Location = new System.Drawing.Point(22, 21);
            this.chk_Shortcuts.Name = "chk_Shortcuts";
            this.chk_Shortcuts.Size = new System.Drawing.Size(168, 17);
            this.chk_Shortcuts.TabIndex = 0;
            this.chk_Shortcuts.Text = "Allow RIS Keyboard Shortcuts";
            this.chk_Shortcuts.UseVisualStyleBackColor = true;
            // 
            // groupBox12
            // 
            this.groupBox12.AccessibleName = "JustTranslate";
            this.groupBox12.Controls.Add(this.label9);
            this.groupBox12.Controls.Add(this.cbxStudyQuickSearchOption);
            this.groupBox12.Location = new System.Drawing.Point(252, 408);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(232, 102);
            this.groupBox12.TabIndex = 29;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Procedure Search";
            // 
            // label9
            // 
            this.label9.AccessibleName = "JustTranslate";
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "Default Option:";
            // 
            // cbxStudyQuickSearchOption
            // 
            this.cbxStudyQuickSearchOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxStudyQuickSearchOption.FormattingEnabled = true;
            this.cbxStudyQuickSearchOption.Location = new System.Drawing.Point(8, 35);
            this.cbxStudyQuickSearchOption.Name = "cbxStudyQuickSearchOption";
            this.cbxStudyQuickSearchOption.Size = new System.Drawing.Size(195, 21);
            this.cbxStudyQuickSearchOption.TabIndex = 14;
            // 
            // grpBoxInventoryItems
            // 
            this.grpBoxInventoryItems.AccessibleName = "UI.UserPreferences.SystemConfiguration.InventoryItems";
            this.grpBoxInventoryItems.Controls.Add(this.chkBoxShowNotice);
            this.grpBoxInventoryItems.Location = new System.Drawing.Point(18, 408);
            this.grpBoxInventoryItems.Name = "grpBoxInventoryItems";
            this.grpBoxInventoryItems.Size = new System.Drawing.Size(228, 48);
            this.grpBoxInventoryItems.TabIndex = 28;
            this.grpBoxInventoryItems.TabStop = false;
            this.grpBoxInventoryItems.Text = "Inventory Items";
            // 
            // chkBoxShowNotice
            // 
            this.chkBoxShowNotice.AccessibleName = "UI.UserPreferences.SystemConfiguration.InventoryItems.ShowNotice";
            this.chkBoxShowNotice.AutoSize = true;
            this.chkBoxShowNotice.Location = new System.Drawing.Point(22, 21);
            this.chkBoxShowNotice.Name = "chkBoxShowNotice";
            this.chkBoxShowNotice.Size = new System.Drawing.Size(175, 17);
            this.chkBoxShowNotice.TabIndex = 0;
            this.chkBoxShowNotice.Text = "Notice when regenerating items";
            this.chkBoxShowNotice.UseVisualStyleBackColor = true;
            // 
            // grpBoxFilmManagement
            // 
            this.grpBoxFilmManagement.AccessibleName = "UI.UserPreferences.SystemConfiguration.FilmManagement";
            this.grpBoxFilmManagement.Controls.Add(this.ugScanPreferences);
            this.grpBoxFilmManagement.Controls.Add(this.chkShowProcedures);
            this.grpBoxFilmManagement.Controls.Add(this.chkDefaultToExamMode);
            this.grpBoxFilmManagement.Controls.Add(this.lblFolderMode);
            this.grpBoxFilmManagement.Controls.Add(this.cmbFolderMode);
            this.grpBoxFilmManagement.Location = new System.Drawing.Point(18, 317);
            this.grpBoxFilmManagement.Name = "grpBoxFilmManagement";
            this.grpBoxFilmManagement.Size = new System.Drawing.Size(466, 84);
            this.grpBoxFilmManagement.TabIndex = 27;
            this.grpBoxFilmManagement.TabStop = false;
            this.grpBoxFilmManagement.Text = "Film Management";
            // 
            // ugScanPreferences
            // 
            this.ugScanPreferences.DisplayLayout.GroupByBox.Hidden = true;
            this.ugScanPreferences.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugScanPreferences.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ugScanPreferences.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugScanPreferences.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.StartsWith;
            this.ugScanPreferences.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ugScanPreferences.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ugScanPreferences.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugScanPreferences.Location = new System.Drawing.Point(0, 90);
            this.ugScanPreferences.Name = "ugScanPreferences";
            this.ugScanPreferences.Size = new System.Drawing.Size(452, 63);
            this.ugScanPreferences.TabIndex = 28;
            // 
            // chkShowProcedures
            // 
            this.chkShowProcedures.AccessibleName = "UI.UserPreferences.SystemConfiguration.FilmManagement.ShowProcedures";
            this.chkShowProcedures.Location = new System.Drawing.Point(247, 56);
            this.chkShowProcedures.Name = "chkShowProcedures";
            this.chkShowProcedures.Size = new System.Drawing.Size(146, 19);
            this.chkShowProcedures.TabIndex = 15;
            this.chkShowProcedures.Text = "Show procedures";
            this.chkShowProcedures.UseVisualStyleBackColor = true;
            // 
            // chkDefaultToExamMode
            // 
            this.chkDefaultToExamMode.AccessibleName = "UI.UserPreferences.SystemConfiguration.FilmManagement.DefaultToExamMode";
            this.chkDefaultToExamMode.Location = new System.Drawing.Point(247, 32);
            this.chkDefaultToExamMode.Name = "chkDefaultToExamMode";
            this.chkDefaultToExamMode.Size = new System.Drawing.Size(146, 19);
            this.chkDefaultToExamMode.TabIndex = 14;
            this.chkDefaultToExamMode.Text = "Default to exam mode";
            this.chkDefaultToExamMode.UseVisualStyleBackColor = true;
            // 
            // lblFolderMode
            // 
            this.lblFolderMode.AccessibleName = "UI.UserPreferences.SystemConfiguration.FilmManagement.FolderSelectionMode";
            this.lblFolderMode.AutoSize = true;
            this.lblFolderMode.Location = new System.Drawing.Point(19, 16);
            this.lblFolderMode.Name = "lblFolderMode";
            this.lblFolderMode.Size = new System.Drawing.Size(110, 13);
            this.lblFolderMode.TabIndex = 13;
            this.lblFolderMode.Text = "Folder selection mode";
            // 
            // cmbFolderMode
            // 
            this.cmbFolderMode.AccessibleName = "UI.UserPreferences.SystemConfiguration.FilmManagement.FolderSelectionMode";
            this.cmbFolderMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFolderMode.FormattingEnabled = true;
            this.cmbFolderMode.Location = new System.Drawing.Point(22, 32);
            this.cmbFolderMode.Name = "cmbFolderMode";
            this.cmbFolderMode.Size = new System.Drawing.Size(122, 21);
            this.cmbFolderMode.TabIndex = 12;
            // 
            // grbScheduling
            // 
            this.grbScheduling.AccessibleName = "UI.UserPreferences.SystemConfiguration.Scheduling";
            this.grbScheduling.Controls.Add(this.chkHideUnavailableModalites);
            this.grbScheduling.Controls.Add(this.label10);
            this.grbScheduling.Controls.Add(this.cbxAppointmentCalendarSortOrder);
            this.grbScheduling.Location = new System.Drawing.Point(18, 217);
            this.grbScheduling.Name = "grbScheduling";
            this.grbScheduling.Size = new System.Drawing.Size(466, 98);
            this.grbScheduling.TabIndex = 26;
            this.grbScheduling.TabStop = false;
            this.grbScheduling.Text = "Scheduling";
            // 
            // chkHideUnavailableModalites
            // 
            this.chkHideUnavailableModalites.AccessibleName = "UI.UserPreferences.SystemConfiguration.Scheduling";
            this.chkHideUnavailableModalites.AutoSize = true;
            this.chkHideUnavailableModalites.Location = new System.Drawing.Point(22, 65);
            this.chkHideUnavailableModalites.Name = "chkHideUnavailableModalites";
            this.chkHideUnavailableModalites.Size = new System.Drawing.Size(157, 17);
            this.chkHideUnavailableModalites.TabIndex = 26;
            this.chkHideUnavailableModalites.Text = "Hide Unavailable Modalities";
            this.chkHideUnavailableModalites.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AccessibleName = "UI.UserPreferences.SystemConfiguration.Scheduling";
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(19, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(97, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "Modality Sort Order";
            // 
            // cbxAppointmentCalendarSortOrder
            // 
            this.cbxAppointmentCalendarSortOrder.AccessibleName = "UI.UserPreferences.SystemConfiguration.Scheduling";
            this.cbxAppointmentCalendarSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAppointmentCalendarSortOrder.FormattingEnabled = true;
            this.cbxAppointmentCalendarSortOrder.Location = new System.Drawing.Point(22, 36);
            this.cbxAppointmentCalendarSortOrder.Name = "cbxAppointmentCalendarSortOrder";
            this.cbxAppointmentCalendarSortOrder.Size = new System.Drawing.Size(180, 21);
            this.cbxAppointmentCalendarSortOrder.TabIndex = 24;
            // 
            // groupBox6
            // 
            this.groupBox6.AccessibleName = "UI.UserPreferences.SystemConfiguration.Settings";
            this.groupBox6.Controls.Add(this.btnSchedulingSettings);
            this.groupBox6.Controls.Add(this.labelDefaultSchedulingGroupName);
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Controls.Add(this.lblOrgStructureName);
            this.groupBox6.Controls.Add(this.label5);
            this.groupBox6.Controls.Add(this.lblDefaultPatientClass);
            this.groupBox6.Controls.Add(this.cmbDefaultPatientClass);
            this.groupBox6.Controls.Add(this.chkShowProcedurePickerImage);
            this.groupBox6.Controls.Add(this.chkShowDebugMessages);
            this.groupBox6.Location = new System.Drawing.Point(18, 93);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(466, 122);
            this.groupBox6.TabIndex = 26;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Settings";
            // 
            // btnSchedulingSettings
            // 
            this.btnSchedulingSettings.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.Cog_16;
            this.btnSchedulingSettings.Location = new System.Drawing.Point(428, 19);
            this.btnSchedulingSettings.Name = "btnSchedulingSettings";
            this.btnSchedulingSettings.Size = new System.Drawing.Size(26, 26);
            this.btnSchedulingSettings.TabIndex = 28;
            this.btnSchedulingSettings.UseVisualStyleBackColor = true;
            this.btnSchedulingSettings.Click += new System.EventHandler(this.btnSchedulingSettings_Click);
            // 
            // labelDefaultSchedulingGroupName
            // 
            this.labelDefaultSchedulingGroupName.AutoSize = true;
            this.labelDefaultSchedulingGroupName.Location = new System.Drawing.Point(264, 33);
            this.labelDefaultSchedulingGroupName.MaximumSize = new System.Drawing.Size(154, 14);
            this.labelDefaultSchedulingGroupName.Name = "labelDefaultSchedulingGroupName";
            this.labelDefaultSchedulingGroupName.Size = new System.Drawing.Size(116, 13);
            this.labelDefaultSchedulingGroupName.TabIndex = 27;
            this.labelDefaultSchedulingGroupName.Text = "temp so it will be visible";
            // 
            // label21
            // 
            this.label21.AccessibleName = "JustTranslate";
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(245, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(127, 13);
            this.label21.TabIndex = 26;
            this.label21.Text = "Default Scheduling group";
            // 
            // lblOrgStructureName
            // 
            this.lblOrgStructureName.AutoSize = true;
            this.lblOrgStructureName.Location = new System.Drawing.Point(264, 75);
            this.lblOrgStructureName.MaximumSize = new System.Drawing.Size(154, 14);
            this.lblOrgStructureName.Name = "lblOrgStructureName";
            this.lblOrgStructureName.Size = new System.Drawing.Size(116, 13);
            this.lblOrgStructureName.TabIndex = 25;
            this.lblOrgStructureName.Text = "temp so it will be visible";
            // 
            // label5
            // 
            this.label5.AccessibleName = "JustTranslate";
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(245, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(157, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "Default Protocoling organization";
            // 
            // lblDefaultPatientClass
            // 
            this.lblDefaultPatientClass.AccessibleName = "UI.UserPreferences.SystemConfiguration.Settings";
            this.lblDefaultPatientClass.AutoSize = true;
            this.lblDefaultPatientClass.Location = new System.Drawing.Point(245, 98);
            this.lblDefaultPatientClass.Name = "lblDefaultPatientClass";
            this.lblDefaultPatientClass.Size = new System.Drawing.Size(99, 13);
            this.lblDefaultPatientClass.TabIndex = 16;
            this.lblDefaultPatientClass.Text = "Default patient type";
            // 
            // cmbDefaultPatientClass
            // 
            this.cmbDefaultPatientClass.AccessibleName = "UI.UserPreferences";
            this.cmbDefaultPatientClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultPatientClass.FormattingEnabled = true;
            this.cmbDefaultPatientClass.Location = new System.Drawing.Point(350, 95);
            this.cmbDefaultPatientClass.Name = "cmbDefaultPatientClass";
            this.cmbDefaultPatientClass.Size = new System.Drawing.Size(110, 21);
            this.cmbDefaultPatientClass.TabIndex = 17;
            // 
            // chkShowProcedurePickerImage
            // 
            this.chkShowProcedurePickerImage.AccessibleName = "UI.UserPreferences.SystemConfiguration.Settings";
            this.chkShowProcedurePickerImage.Location = new System.Drawing.Point(22, 53);
            this.chkShowProcedurePickerImage.Name = "chkShowProcedurePickerImage";
            this.chkShowProcedurePickerImage.Size = new System.Drawing.Size(199, 19);
            this.chkShowProcedurePickerImage.TabIndex = 18;
            this.chkShowProcedurePickerImage.Text = "Show Procedure Picker Image";
            this.ttUserPreferences.SetToolTip(this.chkShowProcedurePickerImage, "Show the procedure picker image by default");
            this.chkShowProcedurePickerImage.UseVisualStyleBackColor = true;
            // 
            // chkShowDebugMessages
            // 
            this.chkShowDebugMessages.AccessibleName = "UI.UserPreferences.SystemConfiguration.ShowDebugMessages";
            this.chkShowDebugMessages.Location = new System.Drawing.Point(22, 27);
            this.chkShowDebugMessages.Name = "chkShowDebugMessages";
            this.chkShowDebugMessages.Size = new System.Drawing.Size(199, 19);
            this.chkShowDebugMessages.TabIndex = 4;
            this.chkShowDebugMessages.Text = "Show debug messages";
            this.chkShowDebugMessages.UseVisualStyleBackColor = true;
            // 
            // gbBarcodeScanning
            // 
            this.gbBarcodeScanning.AccessibleName = "UI.UserPreferences.SystemConfiguration.BarcodeScanning";
            this.gbBarcodeScanning.Controls.Add(this.lblBarcodeScanColumn);
            this.gbBarcodeScanning.Controls.Add(this.cmbBarcodeScanColumn);
            this.gbBarcodeScanning.Controls.Add(this.chkPerformDoubleClickAction);
            this.gbBarcodeScanning.Location = new System.Drawing.Point(18, 14);
            this.gbBarcodeScanning.Name = "gbBarcodeScanning";
            this.gbBarcodeScanning.Size = new System.Drawing.Size(466, 73);
            this.gbBarcodeScanning.TabIndex = 21;
            this.gbBarcodeScanning.TabStop = false;
            this.gbBarcodeScanning.Text = "Barcode scanning";
            // 
            // lblBarcodeScanColumn
            // 
            this.lblBarcodeScanColumn.AccessibleName = "UI.UserPreferences.SystemConfiguration.BarcodeScanning";
            this.lblBarcodeScanColumn.AutoSize = true;
            this.lblBarcodeScanColumn.Location = new System.Drawing.Point(19, 20);
            this.lblBarcodeScanColumn.Name = "lblBarcodeScanColumn";
            this.lblBarcodeScanColumn.Size = new System.Drawing.Size(55, 13);
            this.lblBarcodeScanColumn.TabIndex = 25;
            this.lblBarcodeScanColumn.Text = "Scan type";
            // 
            // cmbBarcodeScanColumn
            // 
            this.cmbBarcodeScanColumn.AccessibleDescription = "localized";
            this.cmbBarcodeScanColumn.AccessibleName = "UI.UserPreferences";
            this.cmbBarcodeScanColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeScanColumn.FormattingEnabled = true;
            this.cmbBarcodeScanColumn.Location = new System.Drawing.Point(22, 36);
            this.cmbBarcodeScanColumn.Name = "cmbBarcodeScanColumn";
            this.cmbBarcodeScanColumn.Size = new System.Drawing.Size(122, 21);
            this.cmbBarcodeScanColumn.TabIndex = 24;
            // 
            // chkPerformDoubleClickAction
            // 
            this.chkPerformDoubleClickAction.AccessibleName = "UI.UserPreferences.SystemConfiguration.BarcodeScanning";
            this.chkPerformDoubleClickAction.Location = new System.Drawing.Point(247, 38);
            this.chkPerformDoubleClickAction.Name = "chkPerformDoubleClickAction";
            this.chkPerformDoubleClickAction.Size = new System.Drawing.Size(149, 17);
            this.chkPerformDoubleClickAction.TabIndex = 21;
            this.chkPerformDoubleClickAction.Text = "Double-click after scan";
            this.ttUserPreferences.SetToolTip(this.chkPerformDoubleClickAction, "After a barcode is scanned perform the double click action for the selected work" +
                    "list.");
            this.chkPerformDoubleClickAction.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Filter_clear.png");
            // 
            // grpReporting
            // 
            this.grpReporting.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.grpReporting.Controls.Add(this.btnCustomizeReportHelper);
            this.grpReporting.Controls.Add(this.label12);
            this.grpReporting.Controls.Add(this.chkWebPreview);
            this.grpReporting.Controls.Add(this.label11);
            this.grpReporting.Controls.Add(this.cbxWordDocumentLayout);
            this.grpReporting.Controls.Add(this.btncolorPickerDialog);
            this.grpReporting.Controls.Add(this.txtBackgroundColor);
            this.grpReporting.Controls.Add(this.chkShadeUserInputs);
            this.grpReporting.Controls.Add(this.chkReportingOpenReportOnLoad);
            this.grpReporting.Controls.Add(this.nmrUpDnDocumentZoom);
            this.grpReporting.Controls.Add(this.lblWordZoomLevel);
            this.grpReporting.Controls.Add(this.chkFullScreen);
            this.grpReporting.Location = new System.Drawing.Point(18, 14);
            this.grpReporting.Name = "grpReporting";
            this.grpReporting.Size = new System.Drawing.Size(484, 140);
            this.grpReporting.TabIndex = 11;
            this.grpReporting.TabStop = false;
            this.grpReporting.Text = "Word settings";
            // 
            // btnCustomizeReportHelper
            // 
            this.btnCustomizeReportHelper.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.btnCustomizeReportHelper.Location = new System.Drawing.Point(140, 111);
            this.btnCustomizeReportHelper.Name = "btnCustomizeReportHelper";
            this.btnCustomizeReportHelper.Size = new System.Drawing.Size(29, 23);
            this.btnCustomizeReportHelper.TabIndex = 62;
            this.btnCustomizeReportHelper.Text = "...";
            this.btnCustomizeReportHelper.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCustomizeReportHelper.UseVisualStyleBackColor = true;
            this.btnCustomizeReportHelper.Click += new System.EventHandler(this.btnCustomizeReportHelper_Click);
            // 
            // label12
            // 
            this.label12.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 115);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(124, 13);
            this.label12.TabIndex = 61;
            this.label12.Text = "Customize Report Helper";
            // 
            // chkWebPreview
            // 
            this.chkWebPreview.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.chkWebPreview.AutoSize = true;
            this.chkWebPreview.Location = new System.Drawing.Point(254, 90);
            this.chkWebPreview.Name = "chkWebPreview";
            this.chkWebPreview.Size = new System.Drawing.Size(133, 17);
            this.chkWebPreview.TabIndex = 60;
            this.chkWebPreview.Text = "Use Custom backcolor";
            this.chkWebPreview.UseVisualStyleBackColor = true;
            this.chkWebPreview.CheckedChanged += new System.EventHandler(this.chkWebPreview_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(251, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 13);
            this.label11.TabIndex = 55;
            this.label11.Text = "Word Layout";
            // 
            // cbxWordDocumentLayout
            // 
            this.cbxWordDocumentLayout.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.cbxWordDocumentLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxWordDocumentLayout.FormattingEnabled = true;
            this.cbxWordDocumentLayout.Location = new System.Drawing.Point(254, 63);
            this.cbxWordDocumentLayout.Name = "cbxWordDocumentLayout";
            this.cbxWordDocumentLayout.Size = new System.Drawing.Size(110, 21);
            this.cbxWordDocumentLayout.TabIndex = 59;
            this.cbxWordDocumentLayout.SelectedIndexChanged += new System.EventHandler(this.cbxWordDocumentLayout_SelectedIndexChanged);
            // 
            // btncolorPickerDialog
            // 
            this.btncolorPickerDialog.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.btncolorPickerDialog.Location = new System.Drawing.Point(282, 110);
            this.btncolorPickerDialog.Name = "btncolorPickerDialog";
            this.btncolorPickerDialog.Size = new System.Drawing.Size(76, 23);
            this.btncolorPickerDialog.TabIndex = 13;
            this.btncolorPickerDialog.Text = "Change";
            this.btncolorPickerDialog.UseVisualStyleBackColor = true;
            this.btncolorPickerDialog.Click += new System.EventHandler(this.btncolorPickerDialog_Click);
            // 
            // txtBackgroundColor
            // 
            this.txtBackgroundColor.AccessibleName = "UI.UserPreferences";
            this.txtBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackgroundColor.Location = new System.Drawing.Point(254, 113);
            this.txtBackgroundColor.Multiline = true;
            this.txtBackgroundColor.Name = "txtBackgroundColor";
            this.txtBackgroundColor.Size = new System.Drawing.Size(22, 18);
            this.txtBackgroundColor.TabIndex = 12;
            // 
            // chkShadeUserInputs
            // 
            this.chkShadeUserInputs.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.chkShadeUserInputs.Location = new System.Drawing.Point(12, 43);
            this.chkShadeUserInputs.Name = "chkShadeUserInputs";
            this.chkShadeUserInputs.Size = new System.Drawing.Size(179, 19);
            this.chkShadeUserInputs.TabIndex = 22;
            this.chkShadeUserInputs.Text = "Shade user inputs";
            this.chkShadeUserInputs.UseVisualStyleBackColor = true;
            // 
            // chkReportingOpenReportOnLoad
            // 
            this.chkReportingOpenReportOnLoad.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.chkReportingOpenReportOnLoad.Location = new System.Drawing.Point(12, 68);
            this.chkReportingOpenReportOnLoad.Name = "chkReportingOpenReportOnLoad";
            this.chkReportingOpenReportOnLoad.Size = new System.Drawing.Size(167, 19);
            this.chkReportingOpenReportOnLoad.TabIndex = 21;
            this.chkReportingOpenReportOnLoad.Text = "Open Word on diagnose";
            this.chkReportingOpenReportOnLoad.UseVisualStyleBackColor = true;
            // 
            // nmrUpDnDocumentZoom
            // 
            this.nmrUpDnDocumentZoom.AccessibleName = "UI.UserPreferences";
            this.nmrUpDnDocumentZoom.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nmrUpDnDocumentZoom.Location = new System.Drawing.Point(254, 19);
            this.nmrUpDnDocumentZoom.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nmrUpDnDocumentZoom.Name = "nmrUpDnDocumentZoom";
            this.nmrUpDnDocumentZoom.Size = new System.Drawing.Size(47, 20);
            this.nmrUpDnDocumentZoom.TabIndex = 17;
            this.nmrUpDnDocumentZoom.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblWordZoomLevel
            // 
            this.lblWordZoomLevel.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.lblWordZoomLevel.AutoSize = true;
            this.lblWordZoomLevel.Location = new System.Drawing.Point(305, 26);
            this.lblWordZoomLevel.Name = "lblWordZoomLevel";
            this.lblWordZoomLevel.Size = new System.Drawing.Size(86, 13);
            this.lblWordZoomLevel.TabIndex = 16;
            this.lblWordZoomLevel.Text = "Word zoom level";
            // 
            // chkFullScreen
            // 
            this.chkFullScreen.AccessibleName = "UI.UserPreferences.Reporting.WordSetting";
            this.chkFullScreen.Location = new System.Drawing.Point(12, 18);
            this.chkFullScreen.Name = "chkFullScreen";
            this.chkFullScreen.Size = new System.Drawing.Size(166, 19);
            this.chkFullScreen.TabIndex = 14;
            this.chkFullScreen.Text = "Hide menus";
            this.chkFullScreen.UseVisualStyleBackColor = true;
            // 
            // chkSmOnlineSync
            // 
            this.chkSmOnlineSync.AccessibleName = "UI.UserPreferences.Reporting.SpeechMagicOnlineSync";
            this.chkSmOnlineSync.AutoSize = true;
            this.chkSmOnlineSync.Location = new System.Drawing.Point(254, 67);
            this.chkSmOnlineSync.Name = "chkSmOnlineSync";
            this.chkSmOnlineSync.Size = new System.Drawing.Size(202, 17);
            this.chkSmOnlineSync.TabIndex = 5;
            this.chkSmOnlineSync.Text = "Speech Magic online synchronization";
            this.chkSmOnlineSync.UseVisualStyleBackColor = true;
            // 
            // chkSmEnabled
            // 
            this.chkSmEnabled.AccessibleName = "UI.UserPreferences.Reporting.SpeechMagicUser";
            this.chkSmEnabled.AutoSize = true;
            this.chkSmEnabled.Enabled = false;
            this.chkSmEnabled.Location = new System.Drawing.Point(254, 19);
            this.chkSmEnabled.Name = "chkSmEnabled";
            this.chkSmEnabled.Size = new System.Drawing.Size(118, 17);
            this.chkSmEnabled.TabIndex = 5;
            this.chkSmEnabled.Text = "Speech Magic user";
            this.chkSmEnabled.UseVisualStyleBackColor = true;
            this.chkSmEnabled.CheckedChanged += new System.EventHandler(this.chkSmEnabled_CheckedChanged);
            this.chkSmEnabled.Click += new System.EventHandler(this.chkSmEnabled_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.AccessibleName = "UI.UserPreferences.Display.ShowTab";
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(238)))));
            this.tabPage3.Controls.Add(this.groupBoxLayouts);
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Controls.Add(this.btnAppStylist);
            this.tabPage3.Controls.Add(this.groupBox8);
            this.tabPage3.Controls.Add(this.groupBox9);
            this.tabPage3.Controls.Add(this.groupBox7);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(527, 572);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Display";
            // 
            // groupBoxLayouts
            // 
            this.groupBoxLayouts.AccessibleName = "JustTranslate";
            this.groupBoxLayouts.Controls.Add(this.btnResetAllLayoutsToDefault);
            this.groupBoxLayouts.Location = new System.Drawing.Point(18, 415);
            this.groupBoxLayouts.Name = "groupBoxLayouts";
            this.groupBoxLayouts.Size = new System.Drawing.Size(442, 52);
            this.groupBoxLayouts.TabIndex = 10;
            this.groupBoxLayouts.TabStop = false;
            this.groupBoxLayouts.Text = "Forms Layouts";
            // 
            // btnResetAllLayoutsToDefault
            // 
            this.btnResetAllLayoutsToDefault.AccessibleName = "JustTranslate";
            this.btnResetAllLayoutsToDefault.AutoSize = true;
            this.btnResetAllLayoutsToDefault.Location = new System.Drawing.Point(9, 19);
            this.btnResetAllLayoutsToDefault.Name = "btnResetAllLayoutsToDefault";
            this.btnResetAllLayoutsToDefault.Size = new System.Drawing.Size(157, 23);
            this.btnResetAllLayoutsToDefault.TabIndex = 13;
            this.btnResetAllLayoutsToDefault.Text = "Reset All To Default";
            this.btnResetAllLayoutsToDefault.UseVisualStyleBackColor = true;
            this.btnResetAllLayoutsToDefault.Click += new System.EventHandler(this.btnResetAllLayoutsToDefault_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.AccessibleName = "UI.UserPreferences.Display.LanguageSettings";
            this.groupBox5.Controls.Add(this.lblLanguage);
            this.groupBox5.Controls.Add(this.cmbLanguage);
            this.groupBox5.Location = new System.Drawing.Point(18, 318);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(442, 91);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Language settings";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AccessibleName = "UI.UserPreferences.Display.LanguageSettings";
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(6, 25);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(55, 13);
            this.lblLanguage.TabIndex = 17;
            this.lblLanguage.Text = "Language";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.AccessibleName = "UI.UserPreferences";
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(9, 41);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(157, 21);
            this.cmbLanguage.TabIndex = 16;
            // 
            // btnAppStylist
            // 
            this.btnAppStylist.AccessibleDescription = "";
            this.btnAppStylist.AccessibleName = "UI.UserPreferences";
            this.btnAppStylist.Location = new System.Drawing.Point(276, 473);
            this.btnAppStylist.Name = "btnAppStylist";
            this.btnAppStylist.Size = new System.Drawing.Size(184, 21);
            this.btnAppStylist.TabIndex = 8;
            this.btnAppStylist.Text = "(DEV only) Launch App Stylist";
            this.btnAppStylist.UseVisualStyleBackColor = true;
            this.btnAppStylist.Click += new System.EventHandler(this.btnAppStylist_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.AccessibleName = "UI.UserPreferences";
            this.groupBox8.Controls.Add(this.lblOverrideThemeAndStyle);
            this.groupBox8.Controls.Add(this.cbxOverrideThemeAndStyle);
            this.groupBox8.Controls.Add(this.chkAlternateColor);
            this.groupBox8.Location = new System.Drawing.Point(18, 250);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(442, 62);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Colors";
            // 
            // lblOverrideThemeAndStyle
            // 
            this.lblOverrideThemeAndStyle.AccessibleName = "JustTranslate";
            this.lblOverrideThemeAndStyle.AutoSize = true;
            this.lblOverrideThemeAndStyle.Location = new System.Drawing.Point(211, 12);
            this.lblOverrideThemeAndStyle.Name = "lblOverrideThemeAndStyle";
            this.lblOverrideThemeAndStyle.Size = new System.Drawing.Size(195, 13);
            this.lblOverrideThemeAndStyle.TabIndex = 13;
            this.lblOverrideThemeAndStyle.Text = "Apply RIS color scheme from this group:";
            // 
            // cbxOverrideThemeAndStyle
            // 
            this.cbxOverrideThemeAndStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOverrideThemeAndStyle.FormattingEnabled = true;
            this.cbxOverrideThemeAndStyle.Location = new System.Drawing.Point(212, 28);
            this.cbxOverrideThemeAndStyle.Name = "cbxOverrideThemeAndStyle";
            this.cbxOverrideThemeAndStyle.Size = new System.Drawing.Size(195, 21);
            this.cbxOverrideThemeAndStyle.TabIndex = 12;
            // 
            // chkAlternateColor
            // 
            this.chkAlternateColor.AccessibleName = "UI.UserPreferences.Display.UseAlternateColors";
            this.chkAlternateColor.AutoSize = true;
            this.chkAlternateColor.Location = new System.Drawing.Point(22, 28);
            this.chkAlternateColor.Name = "chkAlternateColor";
            this.chkAlternateColor.Size = new System.Drawing.Size(120, 17);
            this.chkAlternateColor.TabIndex = 11;
            this.chkAlternateColor.Text = "Use alternate colors";
            this.chkAlternateColor.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.AccessibleName = "UI.UserPreferences.Display.Fonts";
            this.groupBox9.Controls.Add(this.lblFontandSize);
            this.groupBox9.Controls.Add(this.label20);
            this.groupBox9.Controls.Add(this.btnChangeFont);
            this.groupBox9.Location = new System.Drawing.Point(18, 166);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(442, 78);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Fonts";
            // 
            // lblFontandSize
            // 
            this.lblFontandSize.AccessibleName = "";
            this.lblFontandSize.AutoSize = true;
            this.lblFontandSize.Location = new System.Drawing.Point(22, 36);
            this.lblFontandSize.Name = "lblFontandSize";
            this.lblFontandSize.Size = new System.Drawing.Size(55, 13);
            this.lblFontandSize.TabIndex = 9;
            this.lblFontandSize.Text = "font + size";
            // 
            // label20
            // 
            this.label20.AccessibleName = "UI.UserPreferences.Display.Fonts";
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(101, 13);
            this.label20.TabIndex = 6;
            this.label20.Text = "Worklist default font";
            // 
            // btnChangeFont
            // 
            this.btnChangeFont.AccessibleName = "UI.UserPreferences.Display.Fonts";
            this.btnChangeFont.Location = new System.Drawing.Point(173, 31);
            this.btnChangeFont.Name = "btnChangeFont";
            this.btnChangeFont.Size = new System.Drawing.Size(77, 22);
            this.btnChangeFont.TabIndex = 6;
            this.btnChangeFont.Text = "Change";
            this.btnChangeFont.UseVisualStyleBackColor = true;
            this.btnChangeFont.Click += new System.EventHandler(this.btnChangeFont_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.groupBox7.Controls.Add(this.chk_minimizeRibbonOnStartup);
            this.groupBox7.Controls.Add(this.chk_useRibbon);
            this.groupBox7.Controls.Add(this.chk_WorklistShowPreview);
            this.groupBox7.Controls.Add(this.label1);
            this.groupBox7.Controls.Add(this.scrl_NumRecentPatientItems);
            this.groupBox7.Controls.Add(this.cmbGroupStyle);
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.chk_ToolbarVisible);
            this.groupBox7.Controls.Add(this.chk_MenuBarVisible);
            this.groupBox7.Location = new System.Drawing.Point(18, 14);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(442, 146);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Menus, toolbars and navigation";
            // 
            // chk_minimizeRibbonOnStartup
            // 
            this.chk_minimizeRibbonOnStartup.AccessibleDescription = "";
            this.chk_minimizeRibbonOnStartup.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.chk_minimizeRibbonOnStartup.AutoSize = true;
            this.chk_minimizeRibbonOnStartup.Location = new System.Drawing.Point(22, 123);
            this.chk_minimizeRibbonOnStartup.Name = "chk_minimizeRibbonOnStartup";
            this.chk_minimizeRibbonOnStartup.Size = new System.Drawing.Size(185, 17);
            this.chk_minimizeRibbonOnStartup.TabIndex = 10;
            this.chk_minimizeRibbonOnStartup.Text = "Minimize Menu Ribbon on Startup";
            this.chk_minimizeRibbonOnStartup.UseVisualStyleBackColor = true;
            // 
            // chk_useRibbon
            // 
            this.chk_useRibbon.AccessibleDescription = "";
            this.chk_useRibbon.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.chk_useRibbon.AutoSize = true;
            this.chk_useRibbon.Location = new System.Drawing.Point(22, 100);
            this.chk_useRibbon.Name = "chk_useRibbon";
            this.chk_useRibbon.Size = new System.Drawing.Size(90, 17);
            this.chk_useRibbon.TabIndex = 9;
            this.chk_useRibbon.Text = "Menu Ribbon";
            this.ttUserPreferences.SetToolTip(this.chk_useRibbon, "Uncheck to use regular menu");
            this.chk_useRibbon.UseVisualStyleBackColor = true;
            this.chk_useRibbon.CheckedChanged += new System.EventHandler(this.chk_useRibbon_CheckedChanged);
            // 
            // chk_WorklistShowPreview
            // 
            this.chk_WorklistShowPreview.AccessibleDescription = "";
            this.chk_WorklistShowPreview.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.chk_WorklistShowPreview.AutoSize = true;
            this.chk_WorklistShowPreview.Location = new System.Drawing.Point(22, 67);
            this.chk_WorklistShowPreview.Name = "chk_WorklistShowPreview";
            this.chk_WorklistShowPreview.Size = new System.Drawing.Size(136, 17);
            this.chk_WorklistShowPreview.TabIndex = 8;
            this.chk_WorklistShowPreview.Text = "Worklist preview visible";
            this.chk_WorklistShowPreview.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(272, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Recent patient menu items";
            // 
            // scrl_NumRecentPatientItems
            // 
            this.scrl_NumRecentPatientItems.AccessibleName = "UI.UserPreferences";
            this.scrl_NumRecentPatientItems.Location = new System.Drawing.Point(227, 73);
            this.scrl_NumRecentPatientItems.Name = "scrl_NumRecentPatientItems";
            this.scrl_NumRecentPatientItems.Size = new System.Drawing.Size(39, 20);
            this.scrl_NumRecentPatientItems.TabIndex = 6;
            // 
            // cmbGroupStyle
            // 
            this.cmbGroupStyle.AccessibleName = "UI.UserPreferences";
            this.cmbGroupStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroupStyle.FormattingEnabled = true;
            this.cmbGroupStyle.Location = new System.Drawing.Point(227, 40);
            this.cmbGroupStyle.Name = "cmbGroupStyle";
            this.cmbGroupStyle.Size = new System.Drawing.Size(148, 21);
            this.cmbGroupStyle.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(224, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Navigation bar style";
            // 
            // chk_ToolbarVisible
            // 
            this.chk_ToolbarVisible.AccessibleDescription = "";
            this.chk_ToolbarVisible.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.chk_ToolbarVisible.AutoSize = true;
            this.chk_ToolbarVisible.Enabled = false;
            this.chk_ToolbarVisible.Location = new System.Drawing.Point(22, 44);
            this.chk_ToolbarVisible.Name = "chk_ToolbarVisible";
            this.chk_ToolbarVisible.Size = new System.Drawing.Size(94, 17);
            this.chk_ToolbarVisible.TabIndex = 3;
            this.chk_ToolbarVisible.Text = "Toolbar visible";
            this.chk_ToolbarVisible.UseVisualStyleBackColor = true;
            // 
            // chk_MenuBarVisible
            // 
            this.chk_MenuBarVisible.AccessibleDescription = "";
            this.chk_MenuBarVisible.AccessibleName = "UI.UserPreferences.Display.MenuAndToolbars";
            this.chk_MenuBarVisible.AutoSize = true;
            this.chk_MenuBarVisible.Enabled = false;
            this.chk_MenuBarVisible.Location = new System.Drawing.Point(22, 21);
            this.chk_MenuBarVisible.Name = "chk_MenuBarVisible";
            this.chk_MenuBarVisible.Size = new System.Drawing.Size(85, 17);
            this.chk_MenuBarVisible.TabIndex = 2;
            this.chk_MenuBarVisible.Text = "Menu visible";
            this.chk_MenuBarVisible.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.IpAddress;
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(3, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(535, 598);
            this.tabControl1.TabIndex = 36;
            // 
            // tabPage4
            // 
            this.tabPage4.AccessibleName = "UI.UserPreferences.Reporting.ShowTab";
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(238)))));
            this.tabPage4.Controls.Add(this.gbMiscRep);
            this.tabPage4.Controls.Add(this.groupBox10);
            this.tabPage4.Controls.Add(this.grpReporting);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(527, 572);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "Reporting";
            // 
            // gbMiscRep
            // 
            this.gbMiscRep.AccessibleName = "";
            this.gbMiscRep.Controls.Add(this.btnGenerateSmUser);
            this.gbMiscRep.Controls.Add(this.txtSmUserName);
            this.gbMiscRep.Controls.Add(this.chkExternalReporting);
            this.gbMiscRep.Controls.Add(this.chkbAutoOpenSTATCase);
            this.gbMiscRep.Controls.Add(this.chkbSTATWarning);
            this.gbMiscRep.Controls.Add(this.chkAutoPunctuation);
            this.gbMiscRep.Controls.Add(this.chkbDraftReadMammo);
            this.gbMiscRep.Controls.Add(this.chkSmEnabled);
            this.gbMiscRep.Controls.Add(this.chkbPopupOrderReq);
            this.gbMiscRep.Controls.Add(this.chkSmOnlineSync);
            this.gbMiscRep.Location = new System.Drawing.Point(18, 304);
            this.gbMiscRep.Name = "gbMiscRep";
            this.gbMiscRep.Size = new System.Drawing.Size(484, 135);
            this.gbMiscRep.TabIndex = 25;
            this.gbMiscRep.TabStop = false;
            // 
            // btnGenerateSmUser
            // 
            this.btnGenerateSmUser.AccessibleName = "UI.UserPreferences.Reporting.SpeechMagicUser";
            this.btnGenerateSmUser.Enabled = false;
            this.btnGenerateSmUser.Location = new System.Drawing.Point(393, 38);
            this.btnGenerateSmUser.Name = "btnGenerateSmUser";
            this.btnGenerateSmUser.Size = new System.Drawing.Size(68, 23);
            this.btnGenerateSmUser.TabIndex = 63;
            this.btnGenerateSmUser.Text = "Generate";
            this.btnGenerateSmUser.UseVisualStyleBackColor = true;
            this.btnGenerateSmUser.Click += new System.EventHandler(this.btnGenerateSmUser_Click);
            // 
            // txtSmUserName
            // 
            this.txtSmUserName.AccessibleName = "UI.UserPreferences.Reporting.SpeechMagicUser";
            this.txtSmUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSmUserName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSmUserName.Location = new System.Drawing.Point(254, 41);
            this.txtSmUserName.MaxLength = 14;
            this.txtSmUserName.Multiline = true;
            this.txtSmUserName.Name = "txtSmUserName";
            this.txtSmUserName.Size = new System.Drawing.Size(133, 18);
            this.txtSmUserName.TabIndex = 63;
            // 
            // chkExternalReporting
            // 
            this.chkExternalReporting.AccessibleName = "UI.UserPreferences.Reporting.VueReporting";
            this.chkExternalReporting.AutoSize = true;
            this.chkExternalReporting.Location = new System.Drawing.Point(12, 111);
            this.chkExternalReporting.Name = "chkExternalReporting";
            this.chkExternalReporting.Size = new System.Drawing.Size(116, 17);
            this.chkExternalReporting.TabIndex = 25;
            this.chkExternalReporting.Text = "Use Vue Reporting";
            this.chkExternalReporting.UseVisualStyleBackColor = true;
            // 
            // chkbAutoOpenSTATCase
            // 
            this.chkbAutoOpenSTATCase.AccessibleName = "UI.UserPreferences.Reporting.STATCaseAutoOpen";
            this.chkbAutoOpenSTATCase.AutoSize = true;
            this.chkbAutoOpenSTATCase.Enabled = false;
            this.chkbAutoOpenSTATCase.Location = new System.Drawing.Point(12, 42);
            this.chkbAutoOpenSTATCase.Name = "chkbAutoOpenSTATCase";
            this.chkbAutoOpenSTATCase.Size = new System.Drawing.Size(133, 17);
            this.chkbAutoOpenSTATCase.TabIndex = 22;
            this.chkbAutoOpenSTATCase.Text = "Auto open STAT Case";
            this.chkbAutoOpenSTATCase.UseVisualStyleBackColor = true;
            // 
            // chkbSTATWarning
            // 
            this.chkbSTATWarning.AccessibleName = "UI.UserPreferences.Reporting.STATCaseWarning";
            this.chkbSTATWarning.AutoSize = true;
            this.chkbSTATWarning.Location = new System.Drawing.Point(12, 19);
            this.chkbSTATWarning.Name = "chkbSTATWarning";
            this.chkbSTATWarning.Size = new System.Drawing.Size(121, 17);
            this.chkbSTATWarning.TabIndex = 22;
            this.chkbSTATWarning.Text = "STAT Case warning";
            this.chkbSTATWarning.UseVisualStyleBackColor = true;
            this.chkbSTATWarning.CheckedChanged += new System.EventHandler(this.chkbSTATWarning_CheckedChanged);
            // 
            // chkbDraftReadMammo
            // 
            this.chkbDraftReadMammo.AccessibleName = "UI.UserPreferences.Reporting.DraftReadMammoByDefault";
            this.chkbDraftReadMammo.AutoSize = true;
            this.chkbDraftReadMammo.Location = new System.Drawing.Point(12, 65);
            this.chkbDraftReadMammo.Name = "chkbDraftReadMammo";
            this.chkbDraftReadMammo.Size = new System.Drawing.Size(161, 17);
            this.chkbDraftReadMammo.TabIndex = 24;
            this.chkbDraftReadMammo.Text = "Draft read mammo by default";
            this.chkbDraftReadMammo.UseVisualStyleBackColor = true;
            // 
            // chkbPopupOrderReq
            // 
            this.chkbPopupOrderReq.AccessibleName = "UI.UserPreferences.Reporting.AutoPopupScannedOrderRequisition";
            this.chkbPopupOrderReq.AutoSize = true;
            this.chkbPopupOrderReq.Location = new System.Drawing.Point(12, 88);
            this.chkbPopupOrderReq.Name = "chkbPopupOrderReq";
            this.chkbPopupOrderReq.Size = new System.Drawing.Size(202, 17);
            this.chkbPopupOrderReq.TabIndex = 23;
            this.chkbPopupOrderReq.Text = "Auto popup scanned order requisition";
            this.chkbPopupOrderReq.UseVisualStyleBackColor = true;
            this.chkbPopupOrderReq.Visible = false;
            // 
            // groupBox10
            // 
            this.groupBox10.AccessibleName = "UI.UserPreferences.Reporting.ReportPrinting";
            this.groupBox10.Controls.Add(this.lblPrintRulesDisabled);
            this.groupBox10.Controls.Add(this.cbxNetworkPrinter);
            this.groupBox10.Controls.Add(this.lblNetworkPrinter);
            this.groupBox10.Controls.Add(this.rdbClientSidePrint);
            this.groupBox10.Controls.Add(this.rdbServerSidePrint);
            this.groupBox10.Controls.Add(this.lblPrintOnWebMethod);
            this.groupBox10.Controls.Add(this.chkUsePrintRules);
            this.groupBox10.Controls.Add(this.lstPrintOnWebMethod);
            this.groupBox10.Location = new System.Drawing.Point(18, 160);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(484, 138);
            this.groupBox10.TabIndex = 21;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Report printing";
            // 
            // lblPrintRulesDisabled
            // 
            this.lblPrintRulesDisabled.AutoSize = true;
            this.lblPrintRulesDisabled.Location = new System.Drawing.Point(9, 122);
            this.lblPrintRulesDisabled.Name = "lblPrintRulesDisabled";
            this.lblPrintRulesDisabled.Size = new System.Drawing.Size(0, 13);
            this.lblPrintRulesDisabled.TabIndex = 29;
            // 
            // cbxNetworkPrinter
            // 
            this.cbxNetworkPrinter.AccessibleName = "UI.UserPreferences.Reporting.PrinterNames";
            this.cbxNetworkPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxNetworkPrinter.FormattingEnabled = true;
            this.cbxNetworkPrinter.Location = new System.Drawing.Point(12, 84);
            this.cbxNetworkPrinter.Name = "cbxNetworkPrinter";
            this.cbxNetworkPrinter.Size = new System.Drawing.Size(202, 21);
            this.cbxNetworkPrinter.TabIndex = 28;
            this.cbxNetworkPrinter.MouseHover += new System.EventHandler(this.cbxNetworkPrinter_MouseHover);
            // 
            // lblNetworkPrinter
            // 
            this.lblNetworkPrinter.AccessibleName = "JustTranslate";
            this.lblNetworkPrinter.AutoSize = true;
            this.lblNetworkPrinter.Location = new System.Drawing.Point(9, 65);
            this.lblNetworkPrinter.Name = "lblNetworkPrinter";
            this.lblNetworkPrinter.Size = new System.Drawing.Size(78, 13);
            this.lblNetworkPrinter.TabIndex = 27;
            this.lblNetworkPrinter.Text = "Choose printer:";
            // 
            // rdbClientSidePrint
            // 
            this.rdbClientSidePrint.AccessibleName = "JustTranslate";
            this.rdbClientSidePrint.AutoSize = true;
            this.rdbClientSidePrint.Location = new System.Drawing.Point(12, 19);
            this.rdbClientSidePrint.Name = "rdbClientSidePrint";
            this.rdbClientSidePrint.Size = new System.Drawing.Size(89, 17);
            this.rdbClientSidePrint.TabIndex = 26;
            this.rdbClientSidePrint.TabStop = true;
            this.rdbClientSidePrint.Text = "Print on client";
            this.rdbClientSidePrint.UseVisualStyleBackColor = true;
            // 
            // rdbServerSidePrint
            // 
            this.rdbServerSidePrint.AccessibleName = "JustTranslate";
            this.rdbServerSidePrint.AutoSize = true;
            this.rdbServerSidePrint.Location = new System.Drawing.Point(12, 42);
            this.rdbServerSidePrint.Name = "rdbServerSidePrint";
            this.rdbServerSidePrint.Size = new System.Drawing.Size(93, 17);
            this.rdbServerSidePrint.TabIndex = 25;
            this.rdbServerSidePrint.TabStop = true;
            this.rdbServerSidePrint.Text = "Print on server";
            this.rdbServerSidePrint.UseVisualStyleBackColor = true;
            this.rdbServerSidePrint.CheckedChanged += new System.EventHandler(this.rdbServerSidePrint_CheckedChanged);
            // 
            // lblPrintOnWebMethod
            // 
            this.lblPrintOnWebMethod.AccessibleName = "UI.UserPreferences.Reporting.ReportPrinting";
            this.lblPrintOnWebMethod.AutoSize = true;
            this.lblPrintOnWebMethod.Location = new System.Drawing.Point(253, 39);
            this.lblPrintOnWebMethod.Name = "lblPrintOnWebMethod";
            this.lblPrintOnWebMethod.Size = new System.Drawing.Size(52, 13);
            this.lblPrintOnWebMethod.TabIndex = 24;
            this.lblPrintOnWebMethod.Text = "Print on...";
            // 
            // chkUsePrintRules
            // 
            this.chkUsePrintRules.AccessibleName = "UI.UserPreferences.Reporting.ReportPrinting";
            this.chkUsePrintRules.AutoSize = true;
            this.chkUsePrintRules.Location = new System.Drawing.Point(254, 19);
            this.chkUsePrintRules.Name = "chkUsePrintRules";
            this.chkUsePrintRules.Size = new System.Drawing.Size(93, 17);
            this.chkUsePrintRules.TabIndex = 23;
            this.chkUsePrintRules.Text = "Use print rules";
            this.chkUsePrintRules.UseVisualStyleBackColor = true;
            // 
            // lstPrintOnWebMethod
            // 
            this.lstPrintOnWebMethod.AccessibleName = "";
            this.lstPrintOnWebMethod.FormattingEnabled = true;
            this.lstPrintOnWebMethod.Items.AddRange(new object[] {
            "Dictated",
            "Sign One",
            "Sign Two",
            "Sign Three"});
            this.lstPrintOnWebMethod.Location = new System.Drawing.Point(254, 55);
            this.lstPrintOnWebMethod.Name = "lstPrintOnWebMethod";
            this.lstPrintOnWebMethod.Size = new System.Drawing.Size(207, 64);
            this.lstPrintOnWebMethod.TabIndex = 22;
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(238)))));
            this.tabPage5.Controls.Add(this.chkDisplayAlwaysOnTop);
            this.tabPage5.Controls.Add(this.label16);
            this.tabPage5.Controls.Add(this.label15);
            this.tabPage5.Controls.Add(this.clbAutoPopupScanOrder);
            this.tabPage5.Controls.Add(this.ugScanning);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(527, 572);
            this.tabPage5.TabIndex = 5;
            this.tabPage5.Text = "Scanning";
            // 
            // chkDisplayAlwaysOnTop
            // 
            this.chkDisplayAlwaysOnTop.AccessibleName = "UI.UserPreferences";
            this.chkDisplayAlwaysOnTop.AutoSize = true;
            this.chkDisplayAlwaysOnTop.Location = new System.Drawing.Point(319, 170);
            this.chkDisplayAlwaysOnTop.Name = "chkDisplayAlwaysOnTop";
            this.chkDisplayAlwaysOnTop.Size = new System.Drawing.Size(195, 17);
            this.chkDisplayAlwaysOnTop.TabIndex = 14;
            this.chkDisplayAlwaysOnTop.Text = "Show scanned documents top most";
            this.chkDisplayAlwaysOnTop.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AccessibleName = "UI.UserPreferences";
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 9);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(136, 13);
            this.label16.TabIndex = 13;
            this.label16.Text = "Default zoom configuration:";
            // 
            // label15
            // 
            this.label15.AccessibleName = "UI.UserPreferences";
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(320, 9);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(151, 13);
            this.label15.TabIndex = 12;
            this.label15.Text = "Auto popup scanned order on:";
            // 
            // clbAutoPopupScanOrder
            // 
            this.clbAutoPopupScanOrder.CheckOnClick = true;
            this.clbAutoPopupScanOrder.DisplayMember = "DisplayName";
            this.clbAutoPopupScanOrder.FormattingEnabled = true;
            this.clbAutoPopupScanOrder.Location = new System.Drawing.Point(320, 25);
            this.clbAutoPopupScanOrder.Name = "clbAutoPopupScanOrder";
            this.clbAutoPopupScanOrder.Size = new System.Drawing.Size(196, 139);
            this.clbAutoPopupScanOrder.TabIndex = 11;
            // 
            // ugScanning
            // 
            this.ugScanning.DisplayLayout.GroupByBox.Hidden = true;
            this.ugScanning.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugScanning.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ugScanning.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugScanning.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.StartsWith;
            this.ugScanning.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ugScanning.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ugScanning.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugScanning.Location = new System.Drawing.Point(3, 25);
            this.ugScanning.Name = "ugScanning";
            this.ugScanning.Size = new System.Drawing.Size(310, 405);
            this.ugScanning.TabIndex = 10;
            this.ugScanning.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ugScanning_AfterCellUpdate);
            this.ugScanning.AfterRowRegionScroll += new Infragistics.Win.UltraWinGrid.RowScrollRegionEventHandler(this.ugScanning_AfterRowRegionScroll);
            // 
            // sMProfileBindingSource
            // 
            this.sMProfileBindingSource.DataMember = "SMProfile";
            this.sMProfileBindingSource.DataSource = this.ForDesignerOnly;
            // 
            // ForDesignerOnly
            // 
            this.ForDesignerOnly.DataSetName = "UserPreferencesDS";
            this.ForDesignerOnly.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gUIBindingSource
            // 
            this.gUIBindingSource.DataMember = "GUI";
            this.gUIBindingSource.DataSource = this.ForDesignerOnly;
            // 
            // buttonGuiAction1
            // 
            this.buttonGuiAction1.DataSetName = "ButtonGuiAction";
            this.buttonGuiAction1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // chkRecordingIcon
            // 
            this.chkRecordingIcon.AccessibleDescription = "UI.UserPreferences.DictationControl.ScreenControls";
            this.chkRecordingIcon.AutoSize = true;
            this.chkRecordingIcon.Location = new System.Drawing.Point(6, 94);
            this.chkRecordingIcon.Name = "chkRecordingIcon";
            this.chkRecordingIcon.Size = new System.Drawing.Size(123, 17);
            this.chkRecordingIcon.TabIndex = 32;
            this.chkRecordingIcon.Text = "Show recording icon";
            this.chkRecordingIcon.UseVisualStyleBackColor = true;
            // 
            // UserPreferencesView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(238)))));
            this.Controls.Add(this.tabControl1);
            this.Name = "UserPreferencesView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(547, 601);
            this.tabPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_AutoBackspaceIntrevalSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_WindingSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_DoubleClickSpeed)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.grpBoxInventoryItems.ResumeLayout(false);
            this.grpBoxInventoryItems.PerformLayout();
            this.grpBoxFilmManagement.ResumeLayout(false);
            this.grpBoxFilmManagement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugScanPreferences)).EndInit();
            this.grbScheduling.ResumeLayout(false);
            this.grbScheduling.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.gbBarcodeScanning.ResumeLayout(false);
            this.gbBarcodeScanning.PerformLayout();
            this.grpReporting.ResumeLayout(false);
            this.grpReporting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrUpDnDocumentZoom)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.groupBoxLayouts.ResumeLayout(false);
            this.groupBoxLayouts.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrl_NumRecentPatientItems)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.gbMiscRep.ResumeLayout(false);
            this.gbMiscRep.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugScanning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sMProfileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ForDesignerOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gUIBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGuiAction1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

/*
 * Event handlers and helpers behind a user-preferences control. They keep dependent controls in
 * step with checkboxes and combos, and validate zoom edits in the scanning grid. They also build
 * the language combo from active languages, and open the report-helper and scheduling dialogs
 * seeded from current values. The state they share follows a set order. LoadScanningPreferences
 * stores the column names that ugScanning_AfterCellUpdate checks against. getAvailableLanguages
 * fills mLanguage before getRightToLeftSetting can look anything up. The report-helper and
 * scheduling forms are created once, kept in fields, reused on later clicks and released in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using Velneto.RISr2.Logging;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.User_Preferences;
using Velneto.RISr2.UI.Utils;
using Utils.MessageBoxExLib;

namespace Velneto.RISr2.velvoNor.Utils {
    public partial class UserPreferencesView : MirroredUserControl {

        #region Event Handeling

        #region Load Event and all routines that are related to the load event
        //Start Load Event

        #region RIS Speech Magic
        private void chkSmEnabled_Click(object sender, EventArgs e) {
            Logger.Log(102027m);
            // A click on a disabled checkbox is reverted to unchecked rather than recorded.
            // Otherwise SmEnabled takes the new checked state.
            if (chkSmEnabled.Enabled) {
                this.SmEnabled = chkSmEnabled.Checked;
            } else {
                chkSmEnabled.Checked = false;
            }
        }
        /// <summary>
        /// This runs on every Checked change, including ones made in code such as the uncheck in
        /// chkExternalReporting_CheckedChanged, so the three speech options are hidden whenever
        /// speech is turned off.
        /// </summary>
        private void chkSmEnabled_CheckedChanged(object sender, EventArgs e) {
            if (chkSmEnabled.Checked) {
                chkAutoPunctuation.Visible = true;
                chkSmOnlineSync.Visible = true;
                chkRecordingIcon.Visible = true;
            } else {
                chkAutoPunctuation.Visible = false;
                chkSmOnlineSync.Visible = false;
                chkRecordingIcon.Visible = false;
            }
        }
        #endregion RIS Speech Magic
        
        /// <summary>
        /// Selecting from 0 over the length of the value's text highlights the number on entry, so
        /// typing replaces it. For example, Value 250 selects 3 characters.
        /// </summary>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            ((NumericUpDown)sender).Select(0, ((NumericUpDown)sender).Value.ToString().Length);
        }

        private void lblBackGroundColor_Click(object sender, EventArgs e)
        {

        }

        private void btncolorPickerDialog_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current background color. Any result other than Cancel
            // writes the picked color into the text box's BackColor, which is where the chosen
            // color is held.
            this.colorDialog1.Color = this.txtBackgroundColor.BackColor;
            if (colorDialog1.ShowDialog() != DialogResult.Cancel)
            {
                this.txtBackgroundColor.BackColor = this.colorDialog1.Color;
            }
            this.colorDialog1.Dispose();


        }

        private void lstPrintOnWebMethod_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #region Scanning
        /// <summary>
        /// Brings the user's saved per-document-type zoom rows in line with the scan document types
        /// in the lookup table, then binds them to ugScanning with a zoom drop-down.
        /// </summary>
        private void LoadScanningPreferences() {
            ScanDocTypeDetail ds = new ScanDocTypeDetail();
            ScanDocTypeDetail scanDocTypes =
                (ScanDocTypeDetail)Velneto.RISr2.Datastore.RISDataStore.getInstance().getLookupTable(ds.DataSetName);

            // Names currently defined in the lookup table. Saved rows whose name is not in this
            // list are removed further down.
            List<string> scanNamesFromDB = new List<string>();
            for (int i = 0; i < scanDocTypes.SCAN_DOC_TYPES.Rows.Count; i++)
            {
                scanNamesFromDB.Add((string)scanDocTypes.SCAN_DOC_TYPES.Rows[i][scanDocTypes.SCAN_DOC_TYPES.SCAN_DOC_TYPE_NAMEColumn.ColumnName]);
            }

            UserPreferencesDS.ScanDeviceDataTable SavedScanTypeZoom =
                mPreferences.SavedScanTypeZoom;

            // Names already in the user's saved rows. This list stops a type from being added
            // twice.
            List<string> scanNamesFromUP = new List<string>();
            for (int i = 0; i < SavedScanTypeZoom.Rows.Count; i++)
            {
                scanNamesFromUP.Add((string)SavedScanTypeZoom.Rows[i][SavedScanTypeZoom.SCAN_DOC_TYPE_NAMEColumn]);
            }

            foreach (ScanDocTypeDetail.SCAN_DOC_TYPESRow row in scanDocTypes.SCAN_DOC_TYPES.Rows)
            {
                string scanName = (string)row[scanDocTypes.SCAN_DOC_TYPES.SCAN_DOC_TYPE_NAMEColumn.ColumnName];
                // The zoom falls back to "100" when DEFAULT_ZOOM is null or blank after trimming.
                // A DBNull value becomes "" through ToString, so it also keeps "100".
                string zoom = "100";
                if (row[scanDocTypes.SCAN_DOC_TYPES.DEFAULT_ZOOMColumn.ColumnName] != null
                    && row[scanDocTypes.SCAN_DOC_TYPES.DEFAULT_ZOOMColumn.ColumnName].ToString().Trim() != string.Empty)
                {
                    zoom = row[scanDocTypes.SCAN_DOC_TYPES.DEFAULT_ZOOMColumn.ColumnName].ToString();
                }

                // Only types missing from the saved rows get a new row. Its zoom comes from the
                // lookup default, and its four location/size fields are empty strings.
                if (!scanNamesFromUP.Contains(scanName))
                {
                    SavedScanTypeZoom.AddScanDeviceRow(scanName, zoom.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }

            // Saved rows whose document type no longer exists in the lookup table are picked for
            // removal.
            var rowsToDelete =
                from upRow in SavedScanTypeZoom
                let scanname = (string)upRow[SavedScanTypeZoom.SCAN_DOC_TYPE_NAMEColumn.ColumnName]
                where !scanNamesFromDB.Contains(scanname)
                select upRow;

            // ToList takes a snapshot of the query first, so removing rows does not change the
            // table while the query is still reading it.
            foreach (var row in rowsToDelete.ToList())
            {
                SavedScanTypeZoom.RemoveScanDeviceRow(row);
            }

            this.tabPage5.Text = GUIIntercept.ApplyTranslation("Scanning");

            // One-column table that feeds the zoom drop-down. It holds each preconfigured mode,
            // then a final free-typing entry.
            System.Data.DataTable zoominMeasnsurementValues = new System.Data.DataTable();
            zoominMeasnsurementValues.Columns.Add();
            zoominMeasnsurementValues.Columns[0].DataType = typeof(System.String);
            zoominMeasnsurementValues.Columns[0].ColumnName = "Zoom Value";
            foreach (string item in preconfiguredZoomModes)
            {
                zoominMeasnsurementValues.Rows.Add(item);
            }
            //this is the hard coded option to Type Zoom Percentege:
            zoominMeasnsurementValues.Rows.Add("Type Zoom Percentege...");




            // Create the UltraDropDown.
            UltraDropDown ddUIElement = new UltraDropDown();

            // A null data member binds the drop-down straight to the table's single column.
            ddUIElement.SetDataBinding(zoominMeasnsurementValues, null);

            // Set other properties of the UltraDropDown.
            ddUIElement.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ddUIElement.DisplayLayout.Bands[0].ColHeadersVisible = false;
            ddUIElement.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            ddUIElement.DropDownWidth = 0;
            // End of UltraDropDown Setup

            this.ugScanning.DataSource = SavedScanTypeZoom;

            // The zoom cell is editable as a drop-down, so the user can pick a list value or type
            // text, which ugScanning_AfterCellUpdate then checks.
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_ZOOM"].CellActivation = Activation.AllowEdit;
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_ZOOM"].Style = ColumnStyle.DropDown;
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_ZOOM"].ValueList = ddUIElement;
            
            // Position and size columns stay in the data but are not shown to the user.
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_LOCATION_X"].Hidden = true;
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_LOCATION_Y"].Hidden = true;
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_HEIGHT"].Hidden = true;
            this.ugScanning.DisplayLayout.Bands[0].Columns["DEFAULT_WIDTH"].Hidden = true;
            this.ugScanning.DisplayLayout.GroupByBox.Hidden = true;
            this.ugScanning.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
            this.ugScanning.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            this.ugScanning.DisplayLayout.Bands[0].Indentation = 0;
            this.ugScanning.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugScanning.DisplayLayout.Bands[0].Columns[SavedScanTypeZoom.SCAN_DOC_TYPE_NAMEColumn.ColumnName].Header.Caption = GUIIntercept.ApplyTranslation("Scan Doc Type");
            this.ugScanning.DisplayLayout.Bands[0].Columns[SavedScanTypeZoom.DEFAULT_ZOOMColumn.ColumnName].Header.Caption = GUIIntercept.ApplyTranslation("Zoom Value");
            // The document type name is read-only. Rows are only added or removed by the
            // reconciliation above.
            this.ugScanning.DisplayLayout.Bands[0].Columns[SavedScanTypeZoom.SCAN_DOC_TYPE_NAMEColumn.ColumnName].CellActivation = Activation.Disabled;


            // ugScanning_AfterCellUpdate compares edited cells against these names.
            this.SCAN_DOC_TYPE_COLUMN_NAME = SavedScanTypeZoom.SCAN_DOC_TYPE_NAMEColumn.ColumnName;
            this.DEFAULT_ZOOM_COLUMN_NAME = SavedScanTypeZoom.DEFAULT_ZOOMColumn.ColumnName;

            // Accepting changes makes the reconciled rows the baseline, so later change tracking
            // shows only the user's own edits.
            SavedScanTypeZoom.AcceptChanges();
        }
        #endregion  Scanning

        #region Reporting
        /// <summary>
        /// Filter-row cells are skipped. An empty value is rolled back to the cell's original value
        /// before any zoom check runs.
        /// </summary>
        private void ugScanning_AfterCellUpdate(object sender, CellEventArgs e) {
            if (e.Cell.IsFilterRowCell) { return; }
            if (e.Cell.Value == null || e.Cell.Text == "") {
                MessageBox.Show("Can't set empty value", "Invalid value");
                e.Cell.Value = e.Cell.OriginalValue;
            }
            // Zoom text must be an integer from 1 to 1000. For example, "0" or "1500" is rolled
            // back. "99999999999" overflows Int32, gets the same range message and is rolled back.
            // Non-numeric text such as "abc" throws FormatException and is kept only if it appears
            // in preconfiguredZoomModes.
            if (e.Cell.Column.ToString() == DEFAULT_ZOOM_COLUMN_NAME) {
                try {
                    int zoomValue = Int32.Parse((String)e.Cell.Value);
                    if (zoomValue <= 0 || zoomValue > 1000) {
                        MessageBox.Show("Invalid range: " + e.Cell.Value + "\r\nValue should be greater than 0 and lower or equal to 1000", "Invalid ragne");
                        e.Cell.Value = e.Cell.OriginalValue;
                    }
                }
                catch (OverflowException) {
                    MessageBox.Show("Invalid range: " + e.Cell.Value + "\r\nValue should be greater than 0 and lower or equal to 1000", "Invalid ragne");
                    e.Cell.Value = e.Cell.OriginalValue;
                }
                catch (FormatException) {
                    if (!preconfiguredZoomModes.Contains(((string)e.Cell.Value).ToString())) {
                        MessageBox.Show("Invalid value was given: " + e.Cell.Value + "\r\nValue should be an integer number or one of the drop down list items", "Invalid value");
                        e.Cell.Value = e.Cell.OriginalValue;
                    }
                }
            }
        }
        #endregion Reporting
        /// <summary>
        /// Merges the cached language lookup into a fresh Language dataset held in mLanguage. This
        /// lets the view and getRightToLeftSetting work on that copy instead of the cache table.
        /// </summary>
        private void getAvailableLanguages(Graphics g)
        {
            mLanguage = new Language();
            Language languageCache = (Language)RISDataStore.getInstance().getLookupTable(mLanguage.DataSetName);
            mLanguage.LANGUAGE.Merge(languageCache.LANGUAGE);

            DataView mlanguageView = new DataView();
            mlanguageView.Table = mLanguage.LANGUAGE;
            // Only rows whose ACTIVE column is exactly 'Y' are offered in the combo.
            String languageViewRowFilterString = mLanguage.LANGUAGE.ACTIVEColumn.ColumnName.ToString() + " = 'Y'" ;
            mlanguageView.RowFilter = languageViewRowFilterString;

            this.cmbLanguage.DataSource = mlanguageView;
            this.cmbLanguage.ValueMember = mlanguageView.Table.Columns[mLanguage.LANGUAGE.LANGUAGE_KEYColumn.ColumnName.ToString()].ColumnName;
            this.cmbLanguage.DisplayMember = mlanguageView.Table.Columns[mLanguage.LANGUAGE.LANGUAGEColumn.ColumnName.ToString()].ColumnName;
            //Set width for large length strings of language

            if(g == null)
            {
                using (Graphics lg = this.cmbLanguage.CreateGraphics())
                {
                    UtilsLib.SetComboBoxDropDownWidth(lg, this.cmbLanguage);
                }
            }
            else
            {
                UtilsLib.SetComboBoxDropDownWidth(g, this.cmbLanguage);
            }




        }

        private void ultraComboEditor3_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Relies on mLanguage having been filled by getAvailableLanguages. FindByLANGUAGE_KEY
        /// returns null for an unknown key, and reading RIGHT_TO_LEFT from that null row throws.
        /// </summary>
        private bool getRightToLeftSetting(decimal LanguageKey)
        {
            bool rightToLeft;

            // Only the exact value "Y" means right-to-left. "N", "y" or an empty value all give
            // false.
            if(mLanguage.LANGUAGE.FindByLANGUAGE_KEY(LanguageKey).RIGHT_TO_LEFT=="Y")
            {
                rightToLeft = true;
            }
            else
            {
                rightToLeft = false;
            }

            return rightToLeft;
        }
        //End Load Event
        #endregion Load Event and all routines that are related to the load event
        #region Controller Events
        #region cbxWordDocutmentLyout - and web preview
        private void cbxWordDocumentLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving the layout off WebPreview clears the web-preview checkbox, so the two
            // controls never disagree.
            if (this.cbxWordDocumentLayout.SelectedIndex != (int)WordDocumentLayoutTypes.WebPreview)
            {
                this.chkWebPreview.Checked = false;
            }
        }
        private void chkWebPreview_CheckedChanged(object sender, EventArgs e)
        {
            // Checking web preview forces the layout to WebPreview. The resulting
            // SelectedIndexChanged sees WebPreview and leaves the checkbox checked, so the two
            // handlers do not undo each other.
            if (this.chkWebPreview.Checked)
            {
                // Setting the index on an empty list would throw, so the layout is left alone when
                // there are no items.
                if (this.cbxWordDocumentLayout.Items.Count > 0) //Geta on MC's- List will be zero
                {
                    this.cbxWordDocumentLayout.SelectedIndex = (int)WordDocumentLayoutTypes.WebPreview;
                    this.cbxWordDocumentLayout.SelectedItem = WordDocumentLayoutTypes.WebPreview.ToString();
                }
            }
        }
        #endregion cbxWordDocutmentLyout

        #region chkbSTATWarning

        /// <summary>
        /// Auto-open of STAT cases is only available while the STAT warning is on. Turning the
        /// warning off also clears auto-open, so no hidden checked state is left.
        /// </summary>
        private void chkbSTATWarning_CheckedChanged(object sender, EventArgs e) {
            this.chkbAutoOpenSTATCase.Enabled = this.chkbSTATWarning.Checked;
            if (!this.chkbAutoOpenSTATCase.Enabled)
                this.chkbAutoOpenSTATCase.Checked = false;
        }

        #endregion chkbSTATWarning

        private void ugScanning_AfterRowRegionScroll(object sender, RowScrollRegionEventArgs e) {
            // The grid is redrawn after each row-region scroll.
            ugScanning.Refresh();
        }

        #region ReportHelper
        /// <summary>
        /// The customizer form is reused between clicks. Its values are reloaded from mPreferences
        /// only when it is new or its OK is false, so a confirmed selection carries over to the
        /// next opening.
        /// </summary>
        private void btnCustomizeReportHelper_Click(object sender, EventArgs e) {
            //Show the dialog
            //Retrieve the selection from the customizer form.
            //Display the selection to the end user in a nice form
            if (this.mCustomizeReportHelper == null 
                || (this.mCustomizeReportHelper != null && !this.mCustomizeReportHelper.OK)) {
                if(this.mCustomizeReportHelper==null)
                {
                    this.mCustomizeReportHelper = new CustomizeReportHelper();
                }
                this.mCustomizeReportHelper.ReportHelper = this.mPreferences.ShowReportHelper;
                this.mCustomizeReportHelper.DecisionTree = this.mPreferences.ShowDecisionTree;
                this.mCustomizeReportHelper.Reporting = this.mPreferences.ShowReporting;
                this.mCustomizeReportHelper.ReportingSections = this.mPreferences.ShowSections;
                this.mCustomizeReportHelper.SA = this.mPreferences.ShowSA;
                this.mCustomizeReportHelper.AT = this.mPreferences.ShowAT;
                this.mCustomizeReportHelper.Templates = this.mPreferences.ShowTemplates;
                // Voice commands are forced off whenever side-by-side reporting is available for
                // this user's external-reporting setting.
                this.mCustomizeReportHelper.VoiceCommands = !ReportingModeHelper.IsSideBySideReportingAvailableForUser(this.mPreferences.UseExternalReporting) ? this.mPreferences.ShowVoiceCommands : false;
                this.mCustomizeReportHelper.RadDataWindow = this.mPreferences.ShowRadiologistSummaryDW;
                this.mCustomizeReportHelper.TabNameFontName = this.mPreferences.ReportTabNameFont;
                this.mCustomizeReportHelper.TabNameFontSize = this.mPreferences.ReportTabNameFontSize;
                this.mCustomizeReportHelper.TabNameFontStyle = this.mPreferences.ReportTabNameFontStyle;
                this.mCustomizeReportHelper.TabBodyFontName = this.mPreferences.ReportTabBodyFont;
                this.mCustomizeReportHelper.TabBodyFontSize = this.mPreferences.ReportTabBodyFontSize;
                this.mCustomizeReportHelper.TabBodyFontStyle = this.mPreferences.ReportTabBodyFontStyle;
            }
            // Each font label is the name, a space, then the size. For example, a name N with size
            // 9 gives "N 9".
            this.mCustomizeReportHelper.TabNameFont =
                this.mCustomizeReportHelper.TabNameFontName + 
                " " + this.mCustomizeReportHelper.TabNameFontSize.ToString();
            this.mCustomizeReportHelper.TabBodyFont =
                this.mCustomizeReportHelper.TabBodyFontName +
                " " + this.mCustomizeReportHelper.TabBodyFontSize.ToString();
            this.mCustomizeReportHelper.ResetTempFonts();
            mCustomizeReportHelper.ShowDialog();
        }

        #endregion ReportHelper

        #region LastMile
        /// <summary>
        /// Printer choice, print rules and web print method apply only to server-side printing, so
        /// they are enabled only while that option is checked.
        /// </summary>
        private void rdbServerSidePrint_CheckedChanged(object sender, EventArgs e) {
            this.lblNetworkPrinter.Enabled                  = this.rdbServerSidePrint.Checked;
            this.cbxNetworkPrinter.Enabled                  = this.rdbServerSidePrint.Checked;
            this.chkUsePrintRules.Enabled                   = this.rdbServerSidePrint.Checked;
            this.lstPrintOnWebMethod.Enabled                = this.rdbServerSidePrint.Checked;
            this.lblPrintOnWebMethod.Enabled                = this.rdbServerSidePrint.Checked;

            // The print-rules notice is handled only for users who are not external-reporting
            // users. For everyone else it is left as it was.
            if (!ReportingModeHelper.ExternalReportingUser())
            {
                this.lblPrintRulesDisabled.Text = GUIIntercept.ApplyTranslation("*print rules are disabled for client side printing");
                this.lblPrintRulesDisabled.Visible = !this.rdbServerSidePrint.Checked;
            }
        }
        #endregion LastMile

        #region Speech Controller
        #region RIS Speech Magic
        /// <summary>
        /// Raised with null EventArgs, so handlers must not use the e argument.
        /// </summary>
        public event EventHandler GenerateSmUser_Clicked;
        private void btnGenerateSmUser_Click(object sender, EventArgs e) {
            // With no subscribers the click does nothing.
            if (this.GenerateSmUser_Clicked != null) this.GenerateSmUser_Clicked(this, null);
        }
        public bool GenerateSmUserButtonEnabled {
            get {
                return this.btnGenerateSmUser.Enabled;
            }
            set {
                this.btnGenerateSmUser.Enabled = value;
            }
        }
        public string SmUserName {
            get {
                return this.txtSmUserName.Text;
            }
            set {
                this.txtSmUserName.Text = value;
            }
        }
        /// <summary>
        /// Enabling the user name box also moves focus to it so the user can type at once.
        /// </summary>
        public bool SmUserNameEnabled {
            get {
                return this.txtSmUserName.Enabled;
            }
            set {
                this.txtSmUserName.Enabled = value;
                if (value) this.txtSmUserName.Focus();
            }
        }
        #endregion RIS Speech Magic

        private void cmbSpeechMikeModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The help button appears only when the combo text matches the first model string
            // exactly, with no trimming.
            if (cmbSpeechMikeModel.Text == "Nuance_PowerMic")
            {
                btnNuanceHelp.Visible = true;
            }
            else
            {
                btnNuanceHelp.Visible = false;
            }

            // The F4 mapping controls are hidden only for the second model string, compared after
            // trimming. Every other model shows them.
            if(cmbSpeechMikeModel.Text.Trim() == "PHILIPS_LFH3300")
            {
                this.cmbSpeechMikeF4.Visible = false;
                this.labelF4.Visible = false;
            }
            else
            {
                this.cmbSpeechMikeF4.Visible = true;
                this.labelF4.Visible = true;
            }
        }

        private void btnNuanceHelp_Click(object sender, EventArgs e)
        {
            // The help form is shown modally and then simply released.
            FormNuanceMappingHelp objNuanceMappingHelp = new FormNuanceMappingHelp();
            objNuanceMappingHelp.ShowDialog();

            objNuanceMappingHelp = null;           
        }
        #endregion Speech Controller
        #region ExternalReporting
        /// <summary>
        /// Moving a user to external reporting cannot be undone, so checking the box first asks the
        /// datastore to validate the change and then asks the user to confirm.
        /// </summary>
        private void chkExternalReporting_CheckedChanged(object sender, EventArgs e) {
            if (this.chkExternalReporting.Checked) {
                // The user id comes from the first APPLICATION_USER row of the stored preferences,
                // trimmed.
                string userId = this.mPreferences.mStoredDS.APPLICATION_USER[0].USERID.Trim();

                string confirmationMessage = GUIIntercept.ApplyTranslation("This user is about to become a Vue Reporting user. You will not be able to reverse this transition.");
                string validationMessage = string.Empty;
                try {
                    validationMessage = RISDataStore.getInstance().ValidateVueReportingTransitionToUser(userId);
                }
                catch {
                    MessageBoxCS.Show("Exception occured during validation of user transition to Vue Reporting. Please refere to system administrator.");
                    this.chkExternalReporting.Checked = false;
                    return;
                }
                
                // An empty or whitespace validation result adds only the closing question.
                // Otherwise the validation text goes between the warning and the question.
                if (string.IsNullOrWhiteSpace(validationMessage)) {
                    confirmationMessage = confirmationMessage + System.Environment.NewLine + System.Environment.NewLine + GUIIntercept.ApplyTranslation("Do you want to continue?");
                }
                else {
                    confirmationMessage = confirmationMessage + System.Environment.NewLine + System.Environment.NewLine + validationMessage + System.Environment.NewLine + System.Environment.NewLine + GUIIntercept.ApplyTranslation("Do you want to continue?");
                }
                
                // Answering No unchecks the box, which re-enters this handler and re-enables
                // speech. Answering Yes turns speech off if it was on and disables its checkbox,
                // since the two settings cannot both be on.
                if (MessageBoxCS.Show(confirmationMessage, GUIIntercept.ApplyTranslation("Moving user to Vue Reporting"), MessageBoxButtons.YesNo, MessageBoxExIcon.Warning, false) == DialogResult.No) {
                    this.chkExternalReporting.Checked = false;
                } else {
                    if (this.chkSmEnabled.Checked) {
                        MessageBoxCS.Show("Cannot eanble RIS Speech Magic for vue Reporting user. \nDisable Speech Magic user.");
                        this.chkSmEnabled.Checked = false;
                    }
                    this.chkSmEnabled.Enabled = false;
                }
            } else {
                this.chkSmEnabled.Enabled = true;
            }
        }
        #endregion

        #region Ribbon
        private void chk_useRibbon_CheckedChanged(object sender, EventArgs e)
        {
            // The minimize-on-startup option is shown only while the ribbon is enabled.
            this.chk_minimizeRibbonOnStartup.Visible = this.chk_useRibbon.Checked;
        }
        #endregion

        #endregion Controller Events
        #endregion Event Handeling

        #region Methods

        public object getValueIncmbDefaultPatientClass()
        {
            // Returns whatever the combo's SelectedValue holds, with no conversion.
            return cmbDefaultPatientClass.SelectedValue;
        }

        #region Reset All Layout
        private void btnResetAllLayoutsToDefault_Click(object sender, EventArgs e) {
            string warningMessage = GUIIntercept.ApplyTranslation("Reset All Layout action will close all the open forms, and will reset all the forms to their default layouts.\r\nAre you sure you want to reset all layouts?");
            // When the parent form reports the named product, a different warning is used, telling
            // the user a restart is needed.
            if (this.ParentForm != null && this.ParentForm.ProductName.Equals("Customization Studio")) {
                warningMessage = GUIIntercept.ApplyTranslation("You are about to reset the layout for all forms of this user.\r\nPlease note that the user must restart RIS for the changes to take place.\r\n\r\nAre you sure you want to continue?");
            }
            if (MessageBoxCS.Show(this, warningMessage, GUIIntercept.ApplyTranslation("Warning"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false) == System.Windows.Forms.DialogResult.Yes) {
                // On Yes the button is disabled so the reset cannot be requested twice.
                // FireDataChanges is then called, and no layout is reset in this method itself.
                this.btnResetAllLayoutsToDefault.Enabled = false;
                FireDataChanges();
            }
        }
        #endregion

        
        /// <summary>
        /// The scheduling form is built once from the modality scheduling groups table and reused
        /// on later clicks. Each opening reloads it with the control's current default group,
        /// filters and protocoling org structure.
        /// </summary>
        private void btnSchedulingSettings_Click(object sender, EventArgs e) {
            if(schedulingSettingsFormForUserPreferences == null){
                schedulingSettingsFormForUserPreferences = new SchedulingSettingsFormForUserPreferences(this.modalityScheduloingGroupsTable);
            }
            schedulingSettingsFormForUserPreferences.DefaultModalitySchedulingGroup = this.DefaultModalityScheduleGroupKey;
            schedulingSettingsFormForUserPreferences.DefaultOrgStructureFilters = this.DefaultSchedulingGroupStudyFilters;

            schedulingSettingsFormForUserPreferences.ProtocolingDefaultOrgStructure = mPreferences.ProtocolingDefaultOrgStructure;
            schedulingSettingsFormForUserPreferences.ProtocolingDefaultOrgStructureDescription = lblOrgStructureName.Text;

            DialogResult result = schedulingSettingsFormForUserPreferences.ShowDialog();
            // On OK the chosen values are copied back into the control and labels, the filter icon
            // is updated, and OnSchedulingSettingsChanges is raised with null arguments if anyone
            // subscribes.
            if (result == System.Windows.Forms.DialogResult.OK) {
                lblOrgStructureName.Text = schedulingSettingsFormForUserPreferences.ProtocolingDefaultOrgStructureDescription;
                this.labelDefaultSchedulingGroupName.Text = schedulingSettingsFormForUserPreferences.DefaultModalityScheduleGroupName;
                this.DefaultModalityScheduleGroupKey = schedulingSettingsFormForUserPreferences.DefaultModalitySchedulingGroup;
                this.DefaultSchedulingGroupStudyFilters = schedulingSettingsFormForUserPreferences.DefaultOrgStructureFilters;
                this.SetStudyFiltersIcon(schedulingSettingsFormForUserPreferences.FiltersExistForCurrentState);
                if (OnSchedulingSettingsChanges != null) {
                    OnSchedulingSettingsChanges(this, null);
                }
            }
            else {
                // On any other result the form is put back to the control's current values, so
                // edits made in the cancelled dialog are discarded.
                schedulingSettingsFormForUserPreferences.DefaultModalitySchedulingGroup = this.DefaultModalityScheduleGroupKey;
                schedulingSettingsFormForUserPreferences.DefaultOrgStructureFilters = this.DefaultSchedulingGroupStudyFilters;
                schedulingSettingsFormForUserPreferences.ProtocolingDefaultOrgStructure = mPreferences.ProtocolingDefaultOrgStructure;
                schedulingSettingsFormForUserPreferences.ProtocolingDefaultOrgStructureDescription = lblOrgStructureName.Text;
            }
        }

        #region cleanup
        /// <summary>
        /// The reused scheduling form is disposed only when disposing is true and components is not
        /// null. It is then set to null so it cannot be disposed twice.
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing && (components != null)) {
                components.Dispose();
                if (schedulingSettingsFormForUserPreferences != null) {
                    schedulingSettingsFormForUserPreferences.Dispose();
                    schedulingSettingsFormForUserPreferences = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion Methods
    }
}

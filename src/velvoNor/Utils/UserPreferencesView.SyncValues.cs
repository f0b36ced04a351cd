namespace Velneto.RISr2.velvoNor.Utils {
    using Velneto.RISr2.Lib;
    using System;

    public partial class UserPreferencesView : Controls.MirroredUserControl {
        private bool IsSmUserExist() {
            // Returns false before contacting the server when no SM user is set.
            if (mPreferences.mStoredDS.APPLICATION_USER[0].IsSM_USERNull()) {
                return false;
            }
            Velneto.RISr2.Datastore.WebReference.SMSERVERVALUES smserver = Datastore.RISDataStore.getInstance().getSMRemoteServerValues();
            foreach (string userName in smserver.strarUsers) {
                // The match ignores case under the current culture.
                if (String.Equals(userName, mPreferences.mStoredDS.APPLICATION_USER[0].SM_USER, StringComparison.CurrentCultureIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }
        private void SelectDefaultPatientClass() {
            // decimal.MinValue marks "stored key not found in the list". In that case the schedule
            // group's default patient class is used instead.
            decimal patientClassKey = decimal.MinValue;
            String patientClassKeyString = mPreferences.DefaultPatientClass.ToString();
            // The stored key is only selected if it is among the loaded items. Matching is by
            // string form of the key column.
            foreach (System.Data.DataRowView comboBoxItem in cmbDefaultPatientClass.Items) {
                if (comboBoxItem[mdsPatientClass.PATIENT_CLASS.PATIENT_CLASS_KEYColumn.ColumnName].ToString() == patientClassKeyString) {
                    patientClassKey = decimal.Parse(patientClassKeyString);
                    break;
                }
            }
            if (patientClassKey != decimal.MinValue) {
                cmbDefaultPatientClass.SelectedValue = patientClassKey.ToString();
            } else {
                // Picks the patient class flagged 'Y' as default for the user's default modality
                // schedule group. Only the first such row is used.
                System.Data.DataRow[] defaultPatClassRows = mdsScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASS.Select(mdsScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASS.MODALITY_SCHEDULE_GROUP_KEYColumn.ColumnName
                    + " = " + DefaultModalityScheduleGroupKey + " AND " + mdsScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASS.ISDEFAULTColumn.ColumnName + " = 'Y'");

                if (defaultPatClassRows.Length > 0) {
                    cmbDefaultPatientClass.SelectedValue = defaultPatClassRows[0][mdsScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASS.PATIENT_CLASS_KEYColumn.ColumnName].ToString();
                }
            }
        }
        private void SelectDefaultWordDocumentLayout() {
            // The index is set from the enum's integer value and then the item by name. This
            // relies on the list order matching the enum order.
            cbxWordDocumentLayout.SelectedIndex = (int)mPreferences.WordDocumentLayout;
            cbxWordDocumentLayout.SelectedItem = mPreferences.WordDocumentLayout.ToString();
            chkWebPreview.Checked = false;
            // The web preview box mirrors the layout; it is true only for WebPreview.
            if (mPreferences.WordDocumentLayout == WordDocumentLayoutTypes.WebPreview) {
                chkWebPreview.Checked = true;
            }
        }
        private void PopulatePrintOnWebMethodListBox() {
            lstPrintOnWebMethod.Items.Clear();
            System.Collections.IDictionaryEnumerator myEnumerator =
              Reporting.PrintDiagnosticReportWebMethods.mWebMethods.GetEnumerator();
            while (myEnumerator.MoveNext()) {
                int index = lstPrintOnWebMethod.Items.Add(myEnumerator.Value.ToString());
                if (mPreferences.PrintOnWebMethod != null)
                    if (Array.IndexOf<string>(mPreferences.PrintOnWebMethod, myEnumerator.Key.ToString()) > -1)
                        lstPrintOnWebMethod.SetItemChecked(index, true);
            }
            if (mPreferences.PrintOnWebMethod != null) {
                foreach (string webMethod in mPreferences.PrintOnWebMethod) {
                    if (lstPrintOnWebMethod.Items.Contains(Reporting.PrintDiagnosticReportWebMethods.mWebMethods)) {
                        lstPrintOnWebMethod.SetItemChecked(lstPrintOnWebMethod.Items.IndexOf(webMethod), true);
                    }
                }
            }
        }
        private void populateSpeechMikeRisActions(System.Drawing.Graphics g) {

            Datastore.WebReference.GuiScreenDetail mdsActions = new Datastore.WebReference.GuiScreenDetail();

            mdsActions = (Datastore.WebReference.GuiScreenDetail)Datastore.RISDataStore.getInstance().getLookupTable(mdsActions.DataSetName);

            cmbSpeechMikeF1.SuspendLayout(); cmbSpeechMikeF3.SuspendLayout(); cmbSpeechMikeF4.SuspendLayout();

            try {
                // Each combo gets its own DataView. Two combos bound to one source share a
                // CurrencyManager, and picking an action on one button would move the others. Only
                // Unchanged rows are shown, so rows added or edited locally are left out; rows are
                // sorted by DESCRIPTION.
                System.Data.DataView dv = new System.Data.DataView(mdsActions.GUI_ACTION, mdsActions.GUI_ACTION.SHELL_ACTIONColumn.ColumnName +
                    "='SpeechMikeButtonAction' AND " + mdsActions.GUI_ACTION.ACTIVEColumn.ColumnName + "='Y'", "DESCRIPTION", System.Data.DataViewRowState.Unchanged);

                cmbSpeechMikeF1.DataSource = dv;
                cmbSpeechMikeF1.DisplayMember = mdsActions.GUI_ACTION.DESCRIPTIONColumn.ColumnName;
                cmbSpeechMikeF1.ValueMember = mdsActions.GUI_ACTION.GUI_ACTION_KEYColumn.ColumnName;

                //Resize the width of the drop-down list so the longest item fits
                UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbSpeechMikeF1);

                //Reset the actions and call this again
                dv = new System.Data.DataView(mdsActions.GUI_ACTION, mdsActions.GUI_ACTION.SHELL_ACTIONColumn.ColumnName + "='SpeechMikeButtonAction' AND " +
                    mdsActions.GUI_ACTION.ACTIVEColumn.ColumnName + "='Y'", "DESCRIPTION", System.Data.DataViewRowState.Unchanged);

                cmbSpeechMikeF2.DataSource = dv;
                cmbSpeechMikeF2.DisplayMember = mdsActions.GUI_ACTION.DESCRIPTIONColumn.ColumnName;
                cmbSpeechMikeF2.ValueMember = mdsActions.GUI_ACTION.GUI_ACTION_KEYColumn.ColumnName;

                UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbSpeechMikeF2);

                //Reset the actions and call this again
                dv = new System.Data.DataView(mdsActions.GUI_ACTION, mdsActions.GUI_ACTION.SHELL_ACTIONColumn.ColumnName + "='SpeechMikeButtonAction' AND " +
                    mdsActions.GUI_ACTION.ACTIVEColumn.ColumnName + "='Y'", "DESCRIPTION", System.Data.DataViewRowState.Unchanged);

                cmbSpeechMikeF3.DataSource = dv;
                cmbSpeechMikeF3.DisplayMember = mdsActions.GUI_ACTION.DESCRIPTIONColumn.ColumnName;
                cmbSpeechMikeF3.ValueMember = mdsActions.GUI_ACTION.GUI_ACTION_KEYColumn.ColumnName;

                UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbSpeechMikeF3);

                //Reset the actions and call this again
                dv = new System.Data.DataView(mdsActions.GUI_ACTION, mdsActions.GUI_ACTION.SHELL_ACTIONColumn.ColumnName + "='SpeechMikeButtonAction' AND " +
                    mdsActions.GUI_ACTION.ACTIVEColumn.ColumnName + "='Y'", "DESCRIPTION", System.Data.DataViewRowState.Unchanged);

                cmbSpeechMikeF4.DataSource = dv;
                cmbSpeechMikeF4.DisplayMember = mdsActions.GUI_ACTION.DESCRIPTIONColumn.ColumnName;
                cmbSpeechMikeF4.ValueMember = mdsActions.GUI_ACTION.GUI_ACTION_KEYColumn.ColumnName;

                UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbSpeechMikeF4);

            }
            finally { cmbSpeechMikeF1.ResumeLayout(); cmbSpeechMikeF3.ResumeLayout(); cmbSpeechMikeF4.ResumeLayout(); }
        }

        private void populateBarcodeScanColumns(System.Drawing.Graphics g) {

            Datastore.WebReference.WorklistSpec ds = new Datastore.WebReference.WorklistSpec();
            ds = (Datastore.WebReference.WorklistSpec)Datastore.RISDataStore.getInstance().getLookupTable(ds.DataSetName);
            // A two-column table holds the raw grid display name as the value and its translated
            // text as DESCRIPTION. Sorting by DESCRIPTION orders the list by what the user reads.
            System.Data.DataTable comboTable = new System.Data.DataTable();
            System.Data.DataColumn gridDisplayNameCol = new System.Data.DataColumn(ds.WORKLIST_COLUMN.GRID_DISPLAY_NAMEColumn.ColumnName, typeof(string));
            comboTable.Columns.Add(gridDisplayNameCol);
            gridDisplayNameCol = new System.Data.DataColumn("DESCRIPTION", typeof(string));
            comboTable.Columns.Add(gridDisplayNameCol);

            comboTable.DefaultView.Sort = "DESCRIPTION ASC";

            // Only columns that are both mandatory and active can be chosen as the barcode scan
            // column.
            Datastore.WebReference.WorklistSpec.WORKLIST_COLUMNRow[] colRows = (Datastore.WebReference.WorklistSpec.WORKLIST_COLUMNRow[])ds.WORKLIST_COLUMN.Select(ds.WORKLIST_COLUMN.MANDATORYColumn.ColumnName + "='Y' AND " +
                ds.WORKLIST_COLUMN.ACTIVEColumn.ColumnName + "='Y'");
            foreach (Datastore.WebReference.WorklistSpec.WORKLIST_COLUMNRow row in colRows) {
                comboTable.Rows.Add(new object[] { row[ds.WORKLIST_COLUMN.GRID_DISPLAY_NAMEColumn.ColumnName], ControlIntercept.GUIIntercept.ApplyTranslation(row[ds.WORKLIST_COLUMN.GRID_DISPLAY_NAMEColumn.ColumnName].ToString()) });
            }
            cmbBarcodeScanColumn.DataSource = comboTable;
            cmbBarcodeScanColumn.ValueMember = ds.WORKLIST_COLUMN.GRID_DISPLAY_NAMEColumn.ColumnName;
            cmbBarcodeScanColumn.DisplayMember = "DESCRIPTION";

            UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbBarcodeScanColumn);
        }

        private void PopulateCmbGroupStyle(System.Drawing.Graphics g) {
            cmbGroupStyle.Items.AddRange(Enum.GetNames(typeof(NAVGROUPSTYLE)));//strings from NAVGROUPSTYLE Flags (Standard and Compact)
            UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbGroupStyle);
        }

        private void PopulateCmbFolderMode(System.Drawing.Graphics g) {
            cmbFolderMode.Items.AddRange(Enum.GetNames(typeof(FOLDER_SELECTION_MODE)));//strings from FOLDER_SELECTION_MODE Flags
            UI.Utils.UtilsLib.SetComboBoxDropDownWidth(g, cmbFolderMode);
        }

        /// <summary>
        /// Saves the Values out to the cache.
        /// </summary>

        public void saveValues() {
            Velneto.RISr2.Logging.Logger.Log(102021);
            // Control values are copied into mPreferences before they are saved. Without this, the
            // last edits on screen would be lost.
            syncValues(false);
            if (!DesignMode) //this is being allowed to throw in order for the error message to correctly identify the user not having rights to save
                mPreferences.saveUserPreferences(false);

        }

        public void getValues(bool ResetAllLayouts = false) {
            Velneto.RISr2.Logging.Logger.Log(102022);
            // The layout reset flag is passed through to syncValues. That call runs
            // resetAllUniqueLayouts before the preferences are updated.
            syncValues(ResetAllLayouts);
            mPreferences.updateUserPreferences();
        }

        public void syncValues(bool ResetAllLayouts = false) {
            Velneto.RISr2.Logging.Logger.Log(102023);
            bool applicationRestart = false;
            bool infrastructureRestart = false;

            //Saving button options
            mPreferences.MenuBarVisible = this.chk_MenuBarVisible.Checked;
            mPreferences.ToolBarVisible = this.chk_ToolbarVisible.Checked;

            mPreferences.Font = this.fontDialog2.Font.FontFamily.Name;
            mPreferences.FontSize = this.fontDialog2.Font.Size;
            mPreferences.FontStyle = this.fontDialog2.Font.Style.ToString();

            mPreferences.WorklistShowPreview = this.chk_WorklistShowPreview.Checked;
            // Compared before the assignment on the next line; reversed, the restart would never
            // be flagged.
            if (mPreferences.UseRibbon != chk_useRibbon.Checked) { infrastructureRestart = true; }
            mPreferences.UseRibbon = this.chk_useRibbon.Checked;
            mPreferences.MinimizeRibbonOnStartup = this.chk_minimizeRibbonOnStartup.Checked;

            // Throws before any later field is written, but fields set above this line are already
            // in mPreferences.
            if (cmbLanguage.SelectedValue == null) { throw new Exception(ControlIntercept.GUIIntercept.ApplyTranslation("Please select a language")); }
            if (mPreferences.LocalizationLanguageKey != decimal.Parse(this.cmbLanguage.SelectedValue.ToString())) {
                string windowName = Datastore.RISDataStore.getInstance().UserNameWithoutDomain;
                // A language change only needs a restart when the preferences being edited belong
                // to the logged-in user. The comparison ignores case and surrounding spaces,
                // against the login name with the domain stripped.
                if (windowName.Trim().ToLower().Equals(mPreferences.mStoredDS.APPLICATION_USER[0].USERID.Trim().ToLower())) {
                    applicationRestart = true;
                }
            }
            mPreferences.LocalizationLanguageKey = decimal.Parse(this.cmbLanguage.SelectedValue.ToString());
            mPreferences.RightToLeftSetting = getRightToLeftSetting(mPreferences.LocalizationLanguageKey);
            mPreferences.STATCaseWarningEnabled = this.chkbSTATWarning.Checked;
            mPreferences.AutoOpenSTATCase = this.chkbAutoOpenSTATCase.Checked;
            mPreferences.DraftReadMammoByDefault = this.chkbDraftReadMammo.Checked;
            // A disabled or hidden box leaves UseExternalReporting as stored. The restart flag is
            // computed before the assignment, because afterwards the two values always match.
            if (chkExternalReporting.Enabled && GUIConfiguration.getInstance().UseExternalReporting == "P") {
                if (chkExternalReporting.Checked != mPreferences.UseExternalReporting) { applicationRestart = true; }
                mPreferences.UseExternalReporting = this.chkExternalReporting.Checked;
            }

            mPreferences.DisplayScanDocsAlwaysOnTop = this.chkDisplayAlwaysOnTop.Checked;

            if (ResetAllLayouts) { mPreferences.resetAllUniqueLayouts(); }

            // Items that Initialize removed never reach this loop, so their flags keep their
            // stored values rather than being reset to false.
            for (int i = 0; i < clbAutoPopupScanOrder.Items.Count; i++) {
                CheckListBoxItem item = (CheckListBoxItem)clbAutoPopupScanOrder.Items[i];
                bool boolIsChecked = clbAutoPopupScanOrder.CheckedItems.Contains(item);

                if (item.Identifier.Equals(DiagnoseIdentifier)) {
                    mPreferences.AutoPopupScannedOrderRequisition = boolIsChecked;
                }
                else if (item.Identifier.Equals(DocumentationIdentifier)) {
                    mPreferences.AutoPopupScannedOrderDocumentation = boolIsChecked;
                }
                else if (item.Identifier.Equals(JustificationProtIdentifier)) {
                    mPreferences.AutoPopupScannedOrderJustificationNProtocoling = boolIsChecked;
                }
                else if (item.Identifier.Equals(FinancialsIdentifier)) {
                    mPreferences.AutoPopupScannedOrderFinancials = boolIsChecked;
                }
                else if (item.Identifier.Equals(PostExamIdentifier)) {
                    mPreferences.AutoPopupScannedOrderPostExam = boolIsChecked;
                }
                else if (item.Identifier.Equals(VueReportingIdentifier)) {
                    mPreferences.AutoPopupScannedOrderExternalReporting = boolIsChecked;
                }
            }

            if (cmbDefaultPatientClass.SelectedValue != null) {
                mPreferences.DefaultPatientClass = decimal.Parse(this.cmbDefaultPatientClass.SelectedValue.ToString());
            } else {
                // decimal.MinValue stands for "no default patient class";
                // SelectDefaultPatientClass uses the same sentinel.
                mPreferences.DefaultPatientClass = decimal.MinValue;    //Set it to null
            }


            mPreferences.SchedulingAlternateColor = this.chkAlternateColor.Checked;

            //Recent on patient menu - default, enable/disable, number to display
            mPreferences.MaxRecentPatientMenuItems = Decimal.ToInt32(scrl_NumRecentPatientItems.Value);

            //Background Color
            mPreferences.BackgroundColor = txtBackgroundColor.BackColor.ToArgb();

            // Only written while the box is shown, so when external reporting is "Y" and
            // Initialize has removed it, the stored SMEnabled survives saving.
            if (chkSmEnabled.Visible) mPreferences.SMEnabled = this.chkSmEnabled.Checked;
            mPreferences.SMOnlineSync = this.chkSmOnlineSync.Checked;

            mPreferences.FullScreen = this.chkFullScreen.Checked;

            mPreferences.ShadeUserInputs = this.chkShadeUserInputs.Checked;

            // With nothing selected, the layout falls back to the enum's zero value. Otherwise the
            // selected name is parsed back, so item text must match enum names exactly.
            mPreferences.WordDocumentLayout = this.cbxWordDocumentLayout.SelectedItem != null ? (WordDocumentLayoutTypes)Enum.Parse(typeof(WordDocumentLayoutTypes), cbxWordDocumentLayout.SelectedItem.ToString()) : 0;
            mPreferences.DocumentZoom = Decimal.ToInt32(this.nmrUpDnDocumentZoom.Value);
            mPreferences.ReportingOpenReportOnLoad = chkReportingOpenReportOnLoad.Checked;
            // Hide Unavailable Modalities
            mPreferences.HideUnavailableModalites = this.chkHideUnavailableModalites.Checked;

            //Record Options
            mPreferences.GetRecorderSettings.WindingSpeed = (Int16)scrl_WindingSpeed.Value;
            mPreferences.DoubleClickSpeed = (int)scrl_DoubleClickSpeed.Value;
            mPreferences.DefaultToRecModeOvr = this.rad_RecModeOverwrite.Checked;
            mPreferences.ResumePlayOnSeeks = this.chk_ResumePlayOnSeek.Checked;
            mPreferences.AcousticFeedback = this.chk_AcousticFeedback.Checked;
            mPreferences.AutoBackspaceInterval = (int)scrl_AutoBackspaceIntrevalSpeed.Value;
            mPreferences.DoubleClickSeeks = this.chk_DoubleClickSeeks.Checked;
            mPreferences.UserStopOnPlayReleased = this.chk_UserStopOnPlayReleased.Checked;
            mPreferences.UserStopOnRecordReleased = this.chk_UserStopOnRecordReleased.Checked;

            //v11.0 Playback Speed And Tone Controls
            mPreferences.ShowPlaybackSpeedAndTone = this.chkPlaybackSpeedAndTone.Checked;

            //v11.0 Workflow signal options
            mPreferences.StopOnPlayReleased = this.chk_StopOnPlayReleased.Checked;
            mPreferences.StopOnRecordReleased = this.chk_StopOnRecordReleased.Checked;
            mPreferences.ConfirmRecords = this.chk_ConfirmRecords.Checked;

            //The Pedal options
            mPreferences.PedalLeftFunction = this.cbxLeftPedal.Text;
            mPreferences.PedalCentreFunction = this.cbxTopPedal.Text;
            mPreferences.PedalRightFunction = this.cbxRightPedal.Text;

            mPreferences.PrintRules = chkUsePrintRules.Checked;

            // An empty name means no server-side printer, including when server-side printing is
            // chosen but no printer is selected.
            if (rdbServerSidePrint.Checked && cbxNetworkPrinter.SelectedValue != null) {
                mPreferences.ServerPrinterName = (string)cbxNetworkPrinter.SelectedValue;
            } else {
                mPreferences.ServerPrinterName = "";
            }

            // The saved keys follow the dictionary's enumeration order, not the order of the
            // checked items.
            String[] strarrMethods = new String[lstPrintOnWebMethod.CheckedItems.Count];
            System.Collections.ArrayList arrMethods = new System.Collections.ArrayList();

            System.Collections.IDictionaryEnumerator myEnumerator =
                Reporting.PrintDiagnosticReportWebMethods.mWebMethods.GetEnumerator();
            while (myEnumerator.MoveNext()) {
                if (lstPrintOnWebMethod.CheckedItems.Contains(myEnumerator.Value.ToString())) arrMethods.Add(myEnumerator.Key.ToString());
            }
            arrMethods.CopyTo(strarrMethods);
            mPreferences.PrintOnWebMethod = strarrMethods;

            //Value of 'Y' shows auto punctuation on report and vice versa
            mPreferences.AutoPunctuation = chkAutoPunctuation.Checked;

            //Value of 'Y' shows debug messages in common log window and vice versa
            mPreferences.ShowDebugMessages = chkShowDebugMessages.Checked;

            //Value of 'Y' shows scanning and recording icon in main form
            mPreferences.ShowRecordingIcon = chkRecordingIcon.Checked;

            //Value of 'Y' use custom shortcuts else default shortcuts
            mPreferences.UseCustomShortcuts = chk_Shortcuts.Checked;

            mPreferences.FilmManagementDefaultToExamMode = chkDefaultToExamMode.Checked;

            mPreferences.FilmManagementShowProcedures = chkShowProcedures.Checked;

            mPreferences.InventoryItemsShowNotice = chkBoxShowNotice.Checked;

            mPreferences.NavBarGroupStyle = Convert.ToString(cmbGroupStyle.SelectedItem); //The string output of selected flag from NAVGROUPSTYLE Flags

            mPreferences.FolderSelectionMode = Convert.ToString(cmbFolderMode.SelectedItem);//The string output of selected flag 

            mPreferences.PerformDoubleClickActionOnScan = chkPerformDoubleClickAction.Checked;

            // A null selection leaves the stored barcode column unchanged instead of clearing it.
            if (cmbBarcodeScanColumn.SelectedValue != null) {
                mPreferences.BarcodeScanColumn = cmbBarcodeScanColumn.SelectedValue.ToString();
            }

            // The casts require ValueMember to yield decimal keys, as bound from GUI_ACTION_KEY in
            // populateSpeechMikeRisActions.
            if (cmbSpeechMikeF1.SelectedValue != null) mPreferences.SpeechMikeFunction1ActionKey = (decimal)cmbSpeechMikeF1.SelectedValue;
            if (cmbSpeechMikeF2.SelectedValue != null) mPreferences.SpeechMikeFunction2ActionKey = (decimal)cmbSpeechMikeF2.SelectedValue;
            if (cmbSpeechMikeF3.SelectedValue != null) mPreferences.SpeechMikeFunction3ActionKey = (decimal)cmbSpeechMikeF3.SelectedValue;
            if (cmbSpeechMikeF4.SelectedValue != null) mPreferences.SpeechMikeFunction4ActionKey = (decimal)cmbSpeechMikeF4.SelectedValue;

            //Speech device User Preference settings...
            if (cmbSpeechMikeModel.SelectedIndex == 0) {
                if (mPreferences.SpeechMikeModel != string.Empty) {
                    applicationRestart = true;
                    mPreferences.SpeechMikeModel = string.Empty;
                }
            }
            else {
                if (mPreferences.SpeechMikeModel != cmbSpeechMikeModel.SelectedItem.ToString()) {
                    applicationRestart = true;
                    mPreferences.SpeechMikeModel = cmbSpeechMikeModel.SelectedItem.ToString();
                }
            }
            //Foot pedal User Preference settings...
            if (cmbFootPedalModel.SelectedIndex == 0) {
                if (mPreferences.FootPedalModel != string.Empty) {
                    applicationRestart = true;
                    mPreferences.FootPedalModel = string.Empty;
                }
            }
            else {
                if (mPreferences.FootPedalModel != cmbFootPedalModel.SelectedItem.ToString()) {
                    applicationRestart = true;
                    mPreferences.FootPedalModel = cmbFootPedalModel.SelectedItem.ToString();
                }
            }

            mPreferences.ShowProcedurePickerImage = chkShowProcedurePickerImage.Checked;

            // The check runs before the assignment below so it still sees the old key. A null
            // selection neither flags a restart nor overwrites the key.
            if (cbxOverrideThemeAndStyle.SelectedValue != null && mPreferences.OverrideThemeUserGroupKey != (decimal)cbxOverrideThemeAndStyle.SelectedValue) {
                infrastructureRestart = true;
            }
            if (cbxOverrideThemeAndStyle.SelectedValue != null) mPreferences.OverrideThemeUserGroupKey = (decimal)cbxOverrideThemeAndStyle.SelectedValue;

            //Study Quick Search Default Options
            if (cbxStudyQuickSearchOption.SelectedValue != null) mPreferences.StudyQuickSearchDefaultOption = this.cbxStudyQuickSearchOption.SelectedValue.ToString();

            // Report helper settings are copied only after that dialog was confirmed with OK.
            if (mCustomizeReportHelper != null && mCustomizeReportHelper.OK) {
                mPreferences.ShowReportHelper = mCustomizeReportHelper.ReportHelper;
                mPreferences.ShowDecisionTree = mCustomizeReportHelper.DecisionTree;
                mPreferences.ShowReporting = mCustomizeReportHelper.Reporting;
                mPreferences.ShowSections = mCustomizeReportHelper.ReportingSections;
                mPreferences.ShowSA = mCustomizeReportHelper.SA;
                mPreferences.ShowAT = mCustomizeReportHelper.AT;
                mPreferences.ShowTemplates = mCustomizeReportHelper.Templates;
                mPreferences.ShowVoiceCommands = mCustomizeReportHelper.VoiceCommands;
                mPreferences.ShowRadiologistSummaryDW = mCustomizeReportHelper.RadDataWindow;

                mPreferences.ReportTabNameFont = mCustomizeReportHelper.TabNameFontName;
                mPreferences.ReportTabNameFontSize = mCustomizeReportHelper.TabNameFontSize;
                mPreferences.ReportTabNameFontStyle = mCustomizeReportHelper.TabNameFontStyle;

                mPreferences.ReportTabBodyFont = mCustomizeReportHelper.TabBodyFontName;
                mPreferences.ReportTabBodyFontSize = mCustomizeReportHelper.TabBodyFontSize;
                mPreferences.ReportTabBodyFontStyle = mCustomizeReportHelper.TabBodyFontStyle;
            }

            // When both kinds of restart apply, one combined message is shown instead of two.
            if (applicationRestart && infrastructureRestart) {
                velvoNor.Controls.MessageBoxCS.Show("You will need to restart the application for the changes to take effect", "Warning: Application Restart");
            } else if (applicationRestart) {
                velvoNor.Controls.MessageBoxCS.Show("You will need to restart the application for the localization changes to take effect", "Warning: Application Restart");
            } else if (infrastructureRestart) {
                velvoNor.Controls.MessageBoxCS.Show("The application will need to be restarted to continue functioning properly after this change", "Warning: Application Restart");
            }

            // Null means the scheduling settings dialog was never opened, so its values stay as
            // stored.
            if (schedulingSettingsFormForUserPreferences != null) {
                mPreferences.ProtocolingDefaultOrgStructure = schedulingSettingsFormForUserPreferences.ProtocolingDefaultOrgStructure;
                mPreferences.UpdateDefaultModalityGroupAndStudyFilters(schedulingSettingsFormForUserPreferences.DefaultModalitySchedulingGroup, schedulingSettingsFormForUserPreferences.DefaultOrgStructureFilters);
            }
        }

        private void Initialize() {
            this.fontDialog2.ShowEffects = false;
            // Each pedal combo gets its own array so the three selections stay independent. The
            // preference stores the combo's Text, which is the enum name.
            cbxLeftPedal.DataSource = Enum.GetNames(typeof(PEDAL_FUNCTIONS));
            cbxTopPedal.DataSource = Enum.GetNames(typeof(PEDAL_FUNCTIONS));
            cbxRightPedal.DataSource = Enum.GetNames(typeof(PEDAL_FUNCTIONS));

            // The stylist button is only shown when a debugger is attached.
            if (!r2Lib.util.VSDebug.AttachedToVS()) { btnAppStylist.Visible = false; }

            // Values are loaded before controls are removed, so every control still gets its value
            // even if it is then hidden.
            loadValues();

            // "Y" strips the built-in reporting controls and the requisition popup item. "N"
            // (below) strips the external reporting popup item. Only "P" shows the checkbox.
            if (GUIConfiguration.getInstance().UseExternalReporting == "Y") {
                RemoveSelfFromParent(tabPage1);
                RemoveSelfFromParent(chkReportingOpenReportOnLoad);
                RemoveSelfFromParent(label12);
                RemoveSelfFromParent(btnCustomizeReportHelper);
                RemoveSelfFromParent(chkUsePrintRules);
                RemoveSelfFromParent(lblPrintOnWebMethod);
                RemoveSelfFromParent(lstPrintOnWebMethod);
                RemoveSelfFromParent(chkSmEnabled);
                RemoveSelfFromParent(chkSmOnlineSync);
                RemoveSelfFromParent(chkAutoPunctuation);
                RemoveSelfFromParent(chkRecordingIcon);
                CheckListBoxItem found = null;
                // Keeps the last match and removes it after the loop, because removing from Items
                // inside the foreach would break the enumeration.
                foreach (CheckListBoxItem thisItem in clbAutoPopupScanOrder.Items) {
                    if (thisItem.Identifier.Equals(DiagnoseIdentifier)) {
                        found = thisItem;
                    }
                }
                if (found != null) {
                    clbAutoPopupScanOrder.Items.Remove(found);
                }
            }

            if (GUIConfiguration.getInstance().UseExternalReporting == "N") {
                CheckListBoxItem found = null;
                foreach (CheckListBoxItem thisItem in clbAutoPopupScanOrder.Items) {
                    if (thisItem.Identifier.Equals(VueReportingIdentifier)) {
                        found = thisItem;
                    }
                }
                if (found != null) {
                    clbAutoPopupScanOrder.Items.Remove(found);
                }
            }
            if (GUIConfiguration.getInstance().UseExternalReporting != "P") {
                chkExternalReporting.Visible = false;
            } else {
                // Once external reporting is on it is locked. The handler is hooked only while it
                // is off, so turning it on is the single change this box can make.
                if (chkExternalReporting.Checked) { chkExternalReporting.Enabled = false; }
                else { chkExternalReporting.CheckedChanged += new System.EventHandler(chkExternalReporting_CheckedChanged); }
            }

            // A key of -1 or below means no default org structure. An unknown key leaves the label
            // text as it was.
            if (mPreferences.ProtocolingDefaultOrgStructure > -1) {
                Datastore.WebReference.OrganizationStructure orgStructureDs = new Datastore.WebReference.OrganizationStructure();
                orgStructureDs = (Datastore.WebReference.OrganizationStructure)Datastore.RISDataStore.getInstance().getLookupTable(orgStructureDs.DataSetName);
                Datastore.WebReference.OrganizationStructure.ORG_STRUCTURERow orgStructureRow = orgStructureDs.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(mPreferences.ProtocolingDefaultOrgStructure);
                if (orgStructureRow != null) {
                    lblOrgStructureName.Text = orgStructureRow.CODE + " - " + orgStructureRow.DESCRIPTION;
                }
            } else {
                lblOrgStructureName.Text = string.Empty;
            }
            RefreshDefaultModalityScheduleGroupName();
        }

        /// <summary>
        /// Shows the default modality schedule group 
        /// </summary>
        private void RefreshDefaultModalityScheduleGroupName() {
            this.labelDefaultSchedulingGroupName.Text = string.Empty;
            // -1 means no default schedule group; the label stays empty and the filter icon is not
            // updated.
            if (DefaultModalityScheduleGroupKey != -1) {
                string schedGroupKeyColName = mdsScheduleGroup.MODALITY_SCHEDULE_GROUP.MODALITY_SCHEDULE_GROUP_KEYColumn.ColumnName;

                // Selects by key, so at most one row is expected.
                Datastore.WebReference.ModalityScheduleGroup.MODALITY_SCHEDULE_GROUPRow[] modSchedRows = (Datastore.WebReference.ModalityScheduleGroup.MODALITY_SCHEDULE_GROUPRow[])mdsScheduleGroup.MODALITY_SCHEDULE_GROUP.Select(string.Format("{0} = {1}", schedGroupKeyColName, DefaultModalityScheduleGroupKey));
                //this should only get me 0 or 1 rows
                if (modSchedRows.Length > 0) {
                    this.labelDefaultSchedulingGroupName.Text = modSchedRows[0].NAME;
                }

                bool filtersExits = User_Preferences.SchedulingSettingsFormForUserPreferences.FiltersExist(DefaultSchedulingGroupStudyFilters, mPreferences.ProtocolingDefaultOrgStructure);
                SetStudyFiltersIcon(filtersExits);
            }
        }

        private void SetStudyFiltersIcon(bool filtersExits) {
            if (filtersExits) {
                this.btnSchedulingSettings.Image = Properties.Resources.Cog_16_green_filter;
            } else {
                this.btnSchedulingSettings.Image = Properties.Resources.Cog_16;
            }
        }

        /// <summary>
        /// removes the control from its parent and hides it
        /// </summary>
        /// <param name="ctrl"></param>
        private void RemoveSelfFromParent(System.Windows.Forms.Control ctrl) {
            // Controls already detached, or null, are left alone.
            if (ctrl != null && ctrl.Parent != null) {
                ctrl.Parent.Controls.Remove(ctrl);
                // Hiding as well as removing matters because syncValues reads Visible. A removed
                // chkSmEnabled reports false, so SMEnabled keeps its stored value.
                ctrl.Visible = false;
            }
        }

        private void BindControls() {
        }

        /// <summary>
        /// Shows the application stylist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAppStylist_Click(object sender, System.EventArgs e) {
            Velneto.RISr2.Logging.Logger.Log(102025);
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            GlobalEventHandler.getInstance().FireEvent("DoShowAppStylist");
            Cursor = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Allows the user to select a new font and style for the proper method of reporting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChangeFont_Click(object sender, System.EventArgs e) {
            Velneto.RISr2.Logging.Logger.Log(102026);
            // The font dialog limits sizes to 6 through 25 points.
            fontDialog2.MaxSize = 25;
            fontDialog2.MinSize = 6;
            fontDialog2.AllowScriptChange = true;

            // Any result other than Cancel is taken as acceptance.
            if (fontDialog2.ShowDialog() != System.Windows.Forms.DialogResult.Cancel) {
                mPreferences.Font = fontDialog2.Font.FontFamily.Name;
                mPreferences.FontSize = fontDialog2.Font.Size;
                mPreferences.FontScript = fontDialog2.Font.GdiCharSet;
                lblFontandSize.Text = fontDialog2.Font.Name + " " + (fontDialog2.Font.Size).ToString();
                syncValues();
                FireDataChanges();
            }

            fontDialog2.Dispose();
        }

        private void FireDataChanges() {
            // Sets the zoom to a different bound and then back, so ValueChanged fires even though
            // the value ends where it started and listeners redraw with the new font. With a range
            // of 10 to 400 and a value of 100, it goes 100 to 10 to 100; at the minimum it goes to
            // the maximum instead.
            decimal typeSize = nmrUpDnDocumentZoom.Value;
            try {
                if (typeSize == nmrUpDnDocumentZoom.Minimum) { nmrUpDnDocumentZoom.Value = nmrUpDnDocumentZoom.Maximum; }
                else { nmrUpDnDocumentZoom.Value = nmrUpDnDocumentZoom.Minimum; }
            }
            finally { nmrUpDnDocumentZoom.Value = typeSize; }
        }

        /// <summary>
        /// Clean up routines for forms, to avoid changes from happening to data when you cancel out of a window
        /// </summary>
        public void CleanUp() {
            // The grid's active row is cleared first so it holds no pending edit while the scan
            // type zoom changes are rolled back.
            this.ugScanning.ActiveRow = null;
            mPreferences.SavedScanTypeZoom.RejectChanges();
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {

        }

        private void chk_AcousticFeedback_CheckedChanged(object sender, System.EventArgs e) {

        }

        private void ucmbDoubleClickAction_ValueChanged(object sender, System.EventArgs e) {
        }

        private void label1_Click(object sender, EventArgs e) {
        }
    }
}

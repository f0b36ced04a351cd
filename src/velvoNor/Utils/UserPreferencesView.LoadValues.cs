using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using Velneto.RISr2.Logging;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.UI.Utils;

namespace Velneto.RISr2.velvoNor.Utils
{
  /// <summary>
  /// Allows the user to set the preferences.
  /// </summary>
  public partial class UserPreferencesView : MirroredUserControl
  {
    // Invoked on a new user load so we can load the names of the daily data from modalities.
    public void getModalityScheduleGroupInfo(Graphics g, decimal[] ModalityScheduleGroupKey, decimal personKey)
    {
      #region Refresh the default modality schedule group combobox
      RefreshDefaultModalityScheduleGroupName();

      #endregion Refresh the default modality schedule group combobox

      // Load datasets of modality schedule group and patient class
      mdsScheduleGroup = (ModalityScheduleGroup)RISDataStore.getInstance().getLookupTable(mdsScheduleGroup.DataSetName);
      mdsPatientClass = (PatientClass)RISDataStore.getInstance().getLookupTable(mdsPatientClass.DataSetName);
      // If the person has no modality schedule group, all active patient classes are offered.
      // Add in the modality schedule group row
      DataTable dt = new DataTable();
      DataColumn dc;
      dc = new DataColumn(mdsPatientClass.PATIENT_CLASS.PATIENT_CLASS_KEYColumn.ColumnName.ToString(),
                System.Type.GetType("System.String"));
      dt.Columns.Add(dc);

      dc = new DataColumn(mdsPatientClass.PATIENT_CLASS.DESCRIPTIONColumn.ColumnName.ToString(),
      System.Type.GetType("System.String"));
      dt.Columns.Add(dc);
      // Make a list consisting of the selected modality schedule groups.
      if (ModalityScheduleGroupKey.Count() > 0)
      {
        string s = "(" + string.Join(" ,", ModalityScheduleGroupKey) + ")";
        if (userPreferencesViewLogger.IsDebugEnabled)
        userPreferencesViewLogger.Debug(string.Format("Method: getModalityScheduleGroupInfo. Person key: {0}, Modality schedule group keys for user: {1} ", personKey, s));
        // Get only the rows of the list of the selected modality schedule groups.
        DataRow[] rowsMSG = mdsScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASS.Select(mdsScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASS.MODALITY_SCHEDULE_GROUP_KEYColumn.ColumnName + " In " + s);

        // Select from the rows of the list of selected modalitiy schedule groups and join with their patient class keys in the patient class list
        // that are active and join on patient classes that are active to choose from the datatable dt previously reinitialized.
        var enumerator = from mSGPCrow in rowsMSG.Cast<ModalityScheduleGroup.MOD_SCHED_GRP_X_PAT_CLASSRow>()
                         join pCrow in mdsPatientClass.PATIENT_CLASS.Cast<PatientClass.PATIENT_CLASSRow>()
                         on mSGPCrow.PATIENT_CLASS_KEY equals pCrow.PATIENT_CLASS_KEY
                         where (pCrow.ACTIVE == "Y")
                         select new { mSGPCrow, pCrow };
        // Only check the distinct patient classes that are active in the enumerator.
        var enumerableOfWantedRows = from a in enumerator select new { PATIENT_CLASS_KEY = a.pCrow.PATIENT_CLASS_KEY, DESCRIPTION = a.pCrow.DESCRIPTION };
        var distinctEnumerable = enumerableOfWantedRows.Distinct();
        foreach (var row in distinctEnumerable)
        {
          if (userPreferencesViewLogger.IsDebugEnabled)
          userPreferencesViewLogger.Debug(string.Format("Method: getModalityScheduleGroupInfo. Person key :{0}, Patient class that was added to the drop down list: {1}, with patient class key: {2}", personKey, row.DESCRIPTION, row.PATIENT_CLASS_KEY.ToString()));
          // Only add in the distinct active patient classes from the enumerator linked on keys from the assigned modality that the person has access to.
          dt.Rows.Add(new object[] { row.PATIENT_CLASS_KEY.ToString(), row.DESCRIPTION });
        }
      }
      else
      {
        if (userPreferencesViewLogger.IsDebugEnabled)
        userPreferencesViewLogger.Debug(string.Format("Method: getModalityScheduleGroupInfo. NO modality schedule rows found for Person key :{0}. ", personKey));
        // Select all the rows in the patient class data table that are active.
        var enumeratorPatientClass = from patCrow in mdsPatientClass.PATIENT_CLASS.Cast<PatientClass.PATIENT_CLASSRow>()
                                     where (patCrow.ACTIVE == "Y")
                                     select new { patCrow };

        // Only select the unique active patient class rows from the patient class enumerator.
        var enumerablePatientClassRow = from patCrow in enumeratorPatientClass select new { PATIENT_CLASS_KEY = patCrow.patCrow.PATIENT_CLASS_KEY, DESCRIPTION = patCrow.patCrow.DESCRIPTION };
        var distinctPatietClassEnumerable = enumerablePatientClassRow.Distinct();
        foreach (var row in distinctPatietClassEnumerable)
        {
          if (userPreferencesViewLogger.IsDebugEnabled)
          userPreferencesViewLogger.Debug(string.Format("Method: getModalityScheduleGroupInfo. All patient class. Person key :{0}, Patient class that was added to the drop down list: {1}, with patient class key: {2}", personKey, row.DESCRIPTION, row.PATIENT_CLASS_KEY.ToString()));
          // If there is not any modality schedule group, then add all the active patient class available to the combo box.
          dt.Rows.Add(new object[] { row.PATIENT_CLASS_KEY.ToString(), row.DESCRIPTION });
        }
      }

      cmbDefaultPatientClass.DataSource = dt;
      cmbDefaultPatientClass.ValueMember = mdsPatientClass.PATIENT_CLASS.PATIENT_CLASS_KEYColumn.ColumnName;
      cmbDefaultPatientClass.DisplayMember = mdsPatientClass.PATIENT_CLASS.DESCRIPTIONColumn.ColumnName;
      if (g == null)
      {
        UtilsLib.SetComboBoxDropDownWidth(cmbDefaultPatientClass);
      }
      else
      {
        UtilsLib.SetComboBoxDropDownWidth(g, cmbDefaultPatientClass);
      }
      SelectDefaultPatientClass();
    }

    public UserPreferencesView(string aUserKey)
    {
      Logger.Log(102019, "Load Start: " + DateTime.Now.TimeOfDay);

      InitializeComponent();

        fillAutoPopupCheckListBox();
      DesignMode = false;

      mPreferences = UserPreferenceContainer.getInstance(aUserKey);

      // Load datasets of modality schedule group
      mdsScheduleGroup = (ModalityScheduleGroup)RISDataStore.getInstance().getLookupTable(mdsScheduleGroup.DataSetName);

      cbxWordDocumentLayout.DataSource = Enum.GetNames(typeof(WordDocumentLayoutTypes));

      Printer printerDS = new Printer();
      printerDS = (Printer)RISDataStore.getInstance().getLookupTable(printerDS.DataSetName);
      cbxNetworkPrinter.DataSource = printerDS.PRINTER;
      cbxNetworkPrinter.DisplayMember = printerDS.PRINTER.NAME_IN_RISColumn.ColumnName;
      cbxNetworkPrinter.ValueMember = printerDS.PRINTER.FULL_PATHColumn.ColumnName;

      DataTable table = new DataTable();
      table.Columns.Add("Desc");
      table.Columns.Add("id", typeof(int));
      table.LoadDataRow(new object[] { GUIIntercept.ApplyTranslation("Sort By Modality Type"), AppointmentCalendarSortType.SortByModalityType }, true);
      table.LoadDataRow(new object[] { GUIIntercept.ApplyTranslation("Sort By Location / Room"), AppointmentCalendarSortType.SortByLocation }, true);
      cbxAppointmentCalendarSortOrder.DataSource = table;
      cbxAppointmentCalendarSortOrder.ValueMember = "id";
      cbxAppointmentCalendarSortOrder.DisplayMember = "Desc";
      PopulateCbxOverrideThemeAndStyle();
      PopulateCbxStudyQuickSearchOption();

      if (mPreferences != null)
      {
        modalityScheduloingGroupsTable = mPreferences.mStoredDS.USER_X_MOD_SCHED_GROUP;
        getAvailableLanguages(null);

        Initialize();

        if (ReportingModeHelper.IsSideBySideReportingAvailableForUser(mPreferences.UseExternalReporting))
        {
          RemoveSelfFromParent(tabPage1);
        }

        scrl_WindingSpeed.KeyPress += scrl_WindingSpeed_KeyPress;
        scrl_DoubleClickSpeed.KeyPress += scrl_DoubleClickSpeed_KeyPress;
        cbxAppointmentCalendarSortOrder.SelectionChangeCommitted += cbxAppointmentCalendarSortOrder_SelectionChangeCommitted;
        LoadScanningPreferences();
      }
      Logger.Log(102020, "Load End: " + DateTime.Now.TimeOfDay);
    }

    public UserPreferencesView(ApplicationUser aApplicationUser)
    {
      Logger.Log(102019, "Load Start: " + DateTime.Now.TimeOfDay);

      InitializeComponent();

        fillAutoPopupCheckListBox();
      DesignMode = false;

      mPreferences = UserPreferenceContainer.getInstance(aApplicationUser);

      // Load datasets of modality schedule group
      mdsScheduleGroup = (ModalityScheduleGroup)RISDataStore.getInstance().getLookupTable(mdsScheduleGroup.DataSetName);
      modalityScheduloingGroupsTable = aApplicationUser.USER_X_MOD_SCHED_GROUP;

      cbxWordDocumentLayout.DataSource = Enum.GetNames(typeof(WordDocumentLayoutTypes));
      Printer printerDS = new Printer();
      printerDS = (Printer)RISDataStore.getInstance().getLookupTable(printerDS.DataSetName);
      cbxNetworkPrinter.DataSource = printerDS.PRINTER;
      cbxNetworkPrinter.DisplayMember = printerDS.PRINTER.NAME_IN_RISColumn.ColumnName;
      cbxNetworkPrinter.ValueMember = printerDS.PRINTER.FULL_PATHColumn.ColumnName;

      DataTable table = new DataTable();
      table.Columns.Add("Desc");
      table.Columns.Add("id", typeof(int));
      table.LoadDataRow(new object[] { GUIIntercept.ApplyTranslation("Sort By Modality Type"), AppointmentCalendarSortType.SortByModalityType }, true);
      table.LoadDataRow(new object[] { GUIIntercept.ApplyTranslation("Sort By Location / Room"), AppointmentCalendarSortType.SortByLocation }, true);
      cbxAppointmentCalendarSortOrder.DataSource = table;
      cbxAppointmentCalendarSortOrder.ValueMember = "id";
      cbxAppointmentCalendarSortOrder.DisplayMember = "Desc";
      getAvailableLanguages(null);

      LoadScanningPreferences();
      PopulateCbxOverrideThemeAndStyle();
      PopulateCbxStudyQuickSearchOption();

      Initialize();

      if (ReportingModeHelper.IsSideBySideReportingAvailableForUser(mPreferences.UseExternalReporting))
      {
        RemoveSelfFromParent(tabPage1);
      }

      scrl_WindingSpeed.KeyPress += scrl_WindingSpeed_KeyPress;
      scrl_DoubleClickSpeed.KeyPress += scrl_DoubleClickSpeed_KeyPress;
      cbxAppointmentCalendarSortOrder.SelectionChangeCommitted += cbxAppointmentCalendarSortOrder_SelectionChangeCommitted;

      Logger.Log(102020, "Load End: " + DateTime.Now.TimeOfDay);
    }



    private void fillAutoPopupCheckListBox()
    {
        clbAutoPopupScanOrder.Items.AddRange(
            new object[] {
                new CheckListBoxItem(VueReportingIdentifier),
                new CheckListBoxItem(DiagnoseIdentifier), 
                new CheckListBoxItem(FinancialsIdentifier), 
                new CheckListBoxItem(DocumentationIdentifier), 
                new CheckListBoxItem(PostExamIdentifier),
                new CheckListBoxItem(JustificationProtIdentifier)
            });
    }

    public event EventHandler SmEnabled_Changed;

    public bool SmEnabled
    {
#if TEST || DEBUG
[System.Diagnostics.DebuggerStepThrough()]
#endif
get
      {
        if (IsExternalReportingChecked)
        {
          return false;
        }
        else
        {
          return mPreferences.SMEnabled;
        }
      }

      set
      {
        {
          mPreferences.SMEnabled = value;
          if (value && !chkSmEnabled.Checked)
            chkSmEnabled.Checked = true;
          if (!value && chkSmEnabled.Checked)
            chkSmEnabled.Checked = false;

          if (SmEnabled_Changed != null)
            SmEnabled_Changed(this, null);
        }
      }
    }

    /// <summary>
    /// Whether or not the SMEnabled checkbox is checkec.  Unlike SmEnabled, this does not take
    /// External reporting into account.
    /// </summary>
    public bool SmChecked
    {
      get { return chkSmEnabled.Checked; }
    }

    /// <summary>
    /// The language id of the language the user has selected.
    /// </summary>
    public string LocalizationLanguage
    {
      get
      {
        return mPreferences.LocalizationLanguage;
      }
    }

    /// <summary>
    /// The language id of the language the user has selected.
    /// </summary>
    public decimal LocalizationLanguageKey
    {
      get
      {
        return mPreferences.LocalizationLanguageKey;
      }
    }

    /// <summary>
    /// Is the external reporting checkbox currently checked?
    /// </summary>
    public bool IsExternalReportingChecked
    {
      get { return chkExternalReporting.Checked; }
    }

    /// <summary>
    /// Properties to get and set whether or not the user can use SMEnabled.
    /// </summary>
    public bool AllowSMEnabled
    {
      get
      {
        if (IsExternalReportingChecked)
        {
          return false;
        }
        else
        {
          return chkSmEnabled.Enabled;
        }
      }
      set
      {
        chkSmEnabled.Enabled = value;

        // Speech Mike Login should not pe enabled when not allowed
        if (!value)
        {
          chkSmEnabled.Checked = false;
          this.txtSmUserName.Enabled = false;
          this.btnGenerateSmUser.Enabled = false;
        }
      }
    }



    #region Event Handlers for the Winding and Double click speed scroll bars

    private static void scrl_WindingSpeed_KeyPress(object sender, KeyPressEventArgs e)
    {
      if ((Char.IsDigit(e.KeyChar)) || (e.KeyChar == ((char)Keys.Back)))
      {
        // Do Nothing
      }
      else
      {
        e.Handled = true;
      }
    }

    private static void scrl_DoubleClickSpeed_KeyPress(object sender, KeyPressEventArgs e)
    {
      if ((Char.IsDigit(e.KeyChar)) || (e.KeyChar == ((char)Keys.Back)))
      {
        // Do Nothing
      }
      else
      {
        e.Handled = true;
      }
    }

    #endregion

    /// <summary>
    /// Returns the user preferences as an XML string so they can be persisted.
    /// </summary>
    /// <returns></returns>
    public String getUserPreferences()
    {
      return mPreferences.getMyUserPreferencesDS().GetXml();
    }

    // ----------------------------------------------------------------------------------

    /// <summary>
    /// Method for loading the users values for the preferences page and other controls
    /// </summary>
    private void loadValues()
    {
      using (Graphics g = cmbSpeechMikeF1.CreateGraphics())
      {
        // load preferences for Menu and Tool bars
        chk_MenuBarVisible.Checked = mPreferences.MenuBarVisible;
        chk_ToolbarVisible.Checked = mPreferences.ToolBarVisible;
       
        if (GUIConfiguration.getInstance().SUMS)
        {
          chk_useRibbon.Checked = false;
          chk_useRibbon.Visible = false;
          chk_minimizeRibbonOnStartup.Visible = false;
          chk_minimizeRibbonOnStartup.Checked = false;          
        }
        else
        {
        chk_useRibbon.Visible = true;
        chk_useRibbon.Checked = mPreferences.UseRibbon;

              if (GUIConfiguration.getInstance().SAMR)
              {
                  chk_minimizeRibbonOnStartup.Checked = true;
                  chk_minimizeRibbonOnStartup.Visible = false;
              }
              else
              {
                  chk_minimizeRibbonOnStartup.Visible = this.chk_useRibbon.Checked;
                  chk_minimizeRibbonOnStartup.Checked = mPreferences.MinimizeRibbonOnStartup;
              }
        }

        this.cbxAppointmentCalendarSortOrder.SelectedValue = (int)mPreferences.AppointmentCalendarSort;

        chk_WorklistShowPreview.Checked = mPreferences.WorklistShowPreview;

        lblFontandSize.Text = mPreferences.Font + " " + mPreferences.FontSize.ToString();
        fontDialog2.Font = new Font(mPreferences.Font, mPreferences.FontSize, (FontStyle)Enum.Parse(typeof(FontStyle), mPreferences.FontStyle));
        cmbLanguage.SelectedValue = mPreferences.LocalizationLanguageKey;
        chkbSTATWarning.Checked = mPreferences.STATCaseWarningEnabled;
        chkbAutoOpenSTATCase.Checked = mPreferences.AutoOpenSTATCase;
        // Load all autopopup checkboxes seperately
        for (int i = 0; i < clbAutoPopupScanOrder.Items.Count; i++)
        {
            CheckListBoxItem item = (CheckListBoxItem)clbAutoPopupScanOrder.Items[i];
            if (item.Identifier.Equals(DiagnoseIdentifier))
            {
                if (mPreferences.AutoPopupScannedOrderRequisition)
                {
                    if (!clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, true);
                    }
                }
                else 
                {
                    if (clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, false);
                    }
                }
                    
            }
            else if (item.Identifier.Equals(DocumentationIdentifier))
            {
                if (mPreferences.AutoPopupScannedOrderDocumentation)
                {
                    if (!clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, true);
                    }
                }
                else
                {
                    if (clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, false);
                    }
                } 
            }
            else if (item.Identifier.Equals(JustificationProtIdentifier))
            {
                if (mPreferences.AutoPopupScannedOrderJustificationNProtocoling)
                {
                    if (!clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, true);
                    }
                }
                else
                {
                    if (clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, false);
                    }
                } 
            }
            else if (item.Identifier.Equals(FinancialsIdentifier))
            {
                if (mPreferences.AutoPopupScannedOrderFinancials)
                {
                    if (!clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, true);
                    }
                }
                else
                {
                    if (clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, false);
                    }
                } 
            }
            else if (item.Identifier.Equals(PostExamIdentifier))
            {
                if (mPreferences.AutoPopupScannedOrderPostExam)
                {
                    if (!clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, true);
                    }
                }
                else
                {
                    if (clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, false);
                    }
                } 
            }
            else if (item.Identifier.Equals(VueReportingIdentifier))
            {
                if (mPreferences.AutoPopupScannedOrderExternalReporting)
                {
                    if (!clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, true);
                    }
                }
                else
                {
                    if (clbAutoPopupScanOrder.CheckedItems.Contains(item))
                    {
                        clbAutoPopupScanOrder.SetItemChecked(i, false);
                    }
                } 
            }
        }
        
        chkDisplayAlwaysOnTop.Checked = mPreferences.DisplayScanDocsAlwaysOnTop;


        // Load Draft Read Mammo By Default pref
        chkbDraftReadMammo.Checked = mPreferences.DraftReadMammoByDefault;

        // Load the User Schedule Layout preference
        chkAlternateColor.Checked = mPreferences.SchedulingAlternateColor;

        // load the max recent patients
        scrl_NumRecentPatientItems.Value = mPreferences.MaxRecentPatientMenuItems;

        // changed background color to not use enum for easier support of hex rgb colors
        txtBackgroundColor.BackColor = Color.FromArgb(mPreferences.BackgroundColor);

        // Verify if SM user values will be loaded into the preferences form
        if (mPreferences.SMEnabled)
        {
          // verify if the user is in the external reporting or www:speechmike.com
          if (GUIConfiguration.getInstance().UseExternalReporting != "Y")
          {
            // Check if the SM user name exist in the database; stored on WebMethod static text in proxy
            if (IsSmUserExist())
            {
                chkSmEnabled.Checked = true;
            }
            else
            {
                chkSmEnabled.Checked = false;
            }
          }
          else
          {
              chkSmEnabled.Checked = false;
          }
        }
        else
        {
          chkSmEnabled.Checked = false;
        }

        txtSmUserName.Text = string.Empty;

        if (chkSmEnabled.Checked && mPreferences.SMUser != string.Empty)
        {
          txtSmUserName.Text = mPreferences.SMUser;
        }

        // then turn off its enabled properties
        txtSmUserName.Enabled = false;
        btnGenerateSmUser.Enabled = false;

        // Determine if SM check box is check, how will is visible and enbale
        if (chkSmEnabled.Checked)
        {
          // if the Speech Mike check box is check, visible and enable the SM options
          chkSmOnlineSync.Visible = true;
          chkAutoPunctuation.Visible = true;
          chkRecordingIcon.Visible = true;
        }
        else
        {
          // Disable all options if the Speech Mike check box is not check
          chkSmOnlineSync.Visible = false;
          chkAutoPunctuation.Visible = false;
          chkRecordingIcon.Visible = false;
        }

        chkSmOnlineSync.Checked = mPreferences.SMOnlineSync;

        chkReportingOpenReportOnLoad.Checked = mPreferences.ReportingOpenReportOnLoad;

        SelectDefaultWordDocumentLayout();

        chkShadeUserInputs.Checked = mPreferences.ShadeUserInputs;

        chkFullScreen.Checked = mPreferences.FullScreen;

        // changed background color to not use enum for easier support of hex rgb colors
        txtBackgroundColor.BackColor = Color.FromArgb(mPreferences.BackgroundColor);

        this.nmrUpDnDocumentZoom.Value = mPreferences.DocumentZoom;

        PopulateCmbFolderMode(g);
        cmbFolderMode.SelectedIndex = Convert.ToInt32(Enum.Parse(typeof(FOLDER_SELECTION_MODE), mPreferences.FolderSelectionMode)) - 1;
        // Invoked on a new user load so we can load the names of the daily data from modalities.
        // Load combobox with daily data for default patient class option
        SelectDefaultPatientClass();

        if (GUIConfiguration.getInstance().HideUnavailableRooms == false)
        {
          chkHideUnavailableModalites.Visible = false;
        }

        chkHideUnavailableModalites.Checked = mPreferences.HideUnavailableModalites;

        // load recorder preferences
        scrl_WindingSpeed.Value = Convert.ToInt32(mPreferences.GetRecorderSettings.WindingSpeed);
        scrl_DoubleClickSpeed.Value = mPreferences.DoubleClickSpeed;
        scrl_AutoBackspaceIntrevalSpeed.Value = mPreferences.AutoBackspaceInterval;

        chk_ResumePlayOnSeek.Checked = mPreferences.ResumePlayOnSeeks;
        chk_AcousticFeedback.Checked = mPreferences.AcousticFeedback;
        chk_DoubleClickSeeks.Checked = mPreferences.DoubleClickSeeks;

        if (mPreferences.DefaultToRecModeOvr) rad_RecModeOverwrite.Checked = true;
        else rad_RedModeInsert.Checked = true;

        chk_UserStopOnPlayReleased.Checked = mPreferences.UserStopOnPlayReleased;
        chk_UserStopOnRecordReleased.Checked = mPreferences.UserStopOnRecordReleased;
        chkPlaybackSpeedAndTone.Checked = mPreferences.ShowPlaybackSpeedAndTone;
        chk_StopOnPlayReleased.Checked = mPreferences.StopOnPlayReleased;
        chk_StopOnRecordReleased.Checked = mPreferences.StopOnRecordReleased;
        chk_ConfirmRecords.Checked = mPreferences.ConfirmRecords;

        // load pedal selections
        cbxLeftPedal.Text = mPreferences.PedalLeftFunction;
        cbxTopPedal.Text = mPreferences.PedalCentreFunction;
        cbxRightPedal.Text = mPreferences.PedalRightFunction;

        chkAutoPunctuation.Checked = mPreferences.AutoPunctuation;
        chkShowDebugMessages.Checked = mPreferences.ShowDebugMessages;
        chkRecordingIcon.Checked = mPreferences.ShowRecordingIcon;
        chk_Shortcuts.Checked = mPreferences.UseCustomShortcuts;

        PopulateCmbGroupStyle(g);
        cmbGroupStyle.SelectedIndex = Convert.ToInt32(System.Enum.Parse(typeof(NAVGROUPSTYLE), mPreferences.NavBarGroupStyle));

        // Film Management section
        chkDefaultToExamMode.Checked = mPreferences.FilmManagementDefaultToExamMode;

        // Film Management section
        chkShowProcedures.Checked = mPreferences.FilmManagementShowProcedures;

        // Inventory Management section
        chkBoxShowNotice.Checked = mPreferences.InventoryItemsShowNotice;
        chkUsePrintRules.Checked = mPreferences.PrintRules;

        if (!(mPreferences.ServerPrinterName.Equals("")))
        {
          this.rdbServerSidePrint.Checked = true;
          this.cbxNetworkPrinter.SelectedValue = mPreferences.ServerPrinterName;
        }
        else
        {
          this.rdbClientSidePrint.Checked = true;
        }
        rdbServerSidePrint_CheckedChanged(null, null);

        PopulatePrintOnWebMethodListBox();
        // If its external reporting, disable printing options
        if (ReportingModeHelper.ExternalReportingUser())
        {
          this.chkUsePrintRules.Visible = false;
          this.lstPrintOnWebMethod.Visible = false;
          this.lblPrintOnWebMethod.Visible = false;
          this.lblPrintRulesDisabled.Text = GUIIntercept.ApplyTranslation("*print rules are disabled for Vue Reporting");
          this.lblPrintRulesDisabled.Visible = true;

        }
        // Scaning Configuration secton for doctors
        chkPerformDoubleClickAction.Checked = mPreferences.PerformDoubleClickActionOnScan;

        // Barcode Configuration section
        populateBarcodeScanColumns(g);
        cmbBarcodeScanColumn.SelectedIndex = cmbBarcodeScanColumn.FindString(GUIIntercept.ApplyTranslation(mPreferences.BarcodeScanColumn));
        if (cmbBarcodeScanColumn.SelectedIndex < 0)
        {
          cmbBarcodeScanColumn.SelectedIndex = 0;
        }

        // SpeechMike Configuration
        populateSpeechMikeRisActions(g);
        cmbSpeechMikeF1.SelectedValue = mPreferences.SpeechMikeFunction1ActionKey;
        if (cmbSpeechMikeF1.SelectedIndex < 0)
          cmbSpeechMikeF1.SelectedIndex = 0;

        cmbSpeechMikeF2.SelectedValue = mPreferences.SpeechMikeFunction2ActionKey;
        if (cmbSpeechMikeF2.SelectedIndex < 0)
          cmbSpeechMikeF2.SelectedIndex = 0;

        cmbSpeechMikeF3.SelectedValue = mPreferences.SpeechMikeFunction3ActionKey;
        if (cmbSpeechMikeF3.SelectedIndex < 0)
          cmbSpeechMikeF3.SelectedIndex = 0;

        cmbSpeechMikeF4.SelectedValue = mPreferences.SpeechMikeFunction4ActionKey;
        if (cmbSpeechMikeF4.SelectedIndex < 0)
          cmbSpeechMikeF4.SelectedIndex = 0;

        chkShowProcedurePickerImage.Checked = mPreferences.ShowProcedurePickerImage;

        this.cmbSpeechMikeModel.SelectedItem = mPreferences.SpeechMikeModel;
        if (this.cmbSpeechMikeModel.SelectedIndex < 0)
        {
          this.cmbSpeechMikeModel.SelectedIndex = 0;
        }

        this.cmbFootPedalModel.SelectedItem = mPreferences.FootPedalModel;
        if (this.cmbFootPedalModel.SelectedIndex < 0)
        {
          this.cmbFootPedalModel.SelectedIndex = 0;
        }

        // Load the selection state for the external reporting option.
        this.chkExternalReporting.Checked = mPreferences.UseExternalReporting;

        this.cbxOverrideThemeAndStyle.SelectedValue = mPreferences.OverrideThemeUserGroupKey;
        this.cbxStudyQuickSearchOption.SelectedValue = mPreferences.StudyQuickSearchDefaultOption;

      }
    }
  }
}

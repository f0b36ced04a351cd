/*
 * A user control that shows and edits the signed-in user's preferences. The constructor builds the
 * controls, binds the shared UserPreferenceContainer to the current user's detail dataset and
 * copies that user's modality schedule group rows into a working table. It then fills the combo
 * boxes from lookup datasets held by RISDataStore and from small tables it builds in code, and
 * calls Initialize last. The default-group properties read and write only that working copy,
 * finding the default row by its IS_DEFAULT flag of 'Y'. The calendar sort combo writes its value
 * straight into the preference container when the user commits a choice.
 */
namespace Velneto.RISr2.velvoNor.Utils
{
    #region Namespace Multi-Use includes
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Data;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Linq;
    using System.Drawing.Printing;

    using log4net;

    using Velneto.RISr2.Lib;
    using Velneto.RISr2.Datastore;
    using Velneto.RISr2.r2Lib.util;
    using Velneto.RISr2.Datastore.WebReference;
    using Velneto.RISr2.Logging;
    using Velneto.RISr2.velvoNor.Controls;
    using Velneto.RISr2.velvoNor.ControlIntercept;
    #endregion

    public partial class UserPreferencesView : MirroredUserControl
    {
        private const string VueReportingIdentifier = "Vue Reporting";
        private const string DiagnoseIdentifier = "Diagnose";
        private const string FinancialsIdentifier = "Financials";
        private const string DocumentationIdentifier = "Documentation";
        private const string PostExamIdentifier = "Post Exam";
        private const string JustificationProtIdentifier = "Justification & Protocoling";

        /// <summary>
        /// Shared preference container from UserPreferenceContainer.getInstance. The constructor
        /// binds it to the current user's detail dataset before anything reads it, and the calendar
        /// sort handler writes to it directly.
        /// </summary>
        private UserPreferenceContainer mPreferences;

        /// <summary>
        /// Works on the working copy in modalityScheduloingGroupsTable, not on the user detail
        /// table, so changes here stay local to that copy.
        /// </summary>
        public decimal DefaultModalityScheduleGroupKey
        {
            get
            {
                // Builds the filter "IS_DEFAULT = 'Y'" from the typed column name. If several rows
                // carry 'Y', the first row Select returns wins.
                ApplicationUser.USER_X_MOD_SCHED_GROUPRow[] modRows = (ApplicationUser.USER_X_MOD_SCHED_GROUPRow[])modalityScheduloingGroupsTable.Select(String.Format("{0} = 'Y'",
                    modalityScheduloingGroupsTable.IS_DEFAULTColumn.ColumnName));

                if (modRows.Length > 0)
                {
                    return modRows[0].MODALITY_SCHEDULE_GROUP_KEY;
                }

                // The sentinel -1 is returned when no row is flagged as default, which includes an
                // empty table.
                return -1;
            }
            set
            {
                // Rewrites the flag on every usable row so that only rows whose key equals value
                // end up 'Y'. For rows keyed 5, 7 and 9, setting 7 gives N, Y, N. Setting a key
                // that matches no row turns every row to 'N', and the getter then returns -1.
                foreach (ApplicationUser.USER_X_MOD_SCHED_GROUPRow row in modalityScheduloingGroupsTable.Rows)
                {
                    // Reading or writing columns of a deleted row throws, and a detached row is
                    // not part of the table's data, so both kinds are skipped.
                    if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                        continue;
                    if (row.MODALITY_SCHEDULE_GROUP_KEY == value)
                    {
                        row.IS_DEFAULT = "Y";
                    }
                    else
                    {
                        row.IS_DEFAULT = "N";
                    }
                }
            }
        }
        /// <summary>
        /// Filled in the constructor with Copy() of the user detail table, so edits go to this copy
        /// and not to the table held by UserContext.
        /// </summary>
        public ApplicationUser.USER_X_MOD_SCHED_GROUPDataTable modalityScheduloingGroupsTable;

        /// <summary>
        /// The filter belongs to whichever row is currently the default. Set
        /// DefaultModalityScheduleGroupKey first, then this property, or the filter lands on the
        /// previous default row.
        /// </summary>
        public string DefaultSchedulingGroupStudyFilters
        {
            get
            {
                ApplicationUser.USER_X_MOD_SCHED_GROUPRow[] modRows = (ApplicationUser.USER_X_MOD_SCHED_GROUPRow[])modalityScheduloingGroupsTable.Select(String.Format("{0} = 'Y'",
                    modalityScheduloingGroupsTable.IS_DEFAULTColumn.ColumnName));

                // Returns an empty string both when no default row exists and when its filter
                // column is DBNull.
                if (modRows.Length > 0 && !modRows[0].IsDEFAULT_MOD_ORG_FILTERNull())
                {
                    return modRows[0].DEFAULT_MOD_ORG_FILTER.ToString();
                }

                return string.Empty;
            }
            set
            {
                ApplicationUser.USER_X_MOD_SCHED_GROUPRow[] modRows = (ApplicationUser.USER_X_MOD_SCHED_GROUPRow[])modalityScheduloingGroupsTable.Select(String.Format("{0} = 'Y'",
                    modalityScheduloingGroupsTable.IS_DEFAULTColumn.ColumnName));

                // When no row is flagged 'Y', the assigned value is dropped with no error.
                if (modRows.Length > 0)
                {
                    modRows[0].DEFAULT_MOD_ORG_FILTER = value;
                }
            }
        }

        /// <summary>
        /// Stays null until a handler is attached.
        /// </summary>
        public event SchedulingSettingsChanges OnSchedulingSettingsChanges = null;

        /// <summary>
        /// This method translates the GROUPs the user has to specific USER_X_MOD_SCHED_GROUP KEYs for the user. 
        /// This method uses Expressions in C# 3.5
        /// </summary>
        /// <param name="personKey">Primary key of the user PERSON in the USER_X_MOD_SCHED_GROUP</param>
        /// <returns>List of MODALITY_SCHEDULE_GROUP_KEY for a user</returns>
        public decimal[] modSchedGroupPerUser(decimal personKey)
        {
            // The guard avoids building the debug string when debug logging is off.
            if (userPreferencesViewLogger.IsDebugEnabled)
                userPreferencesViewLogger.Debug(string.Format("Entered method: modSchedGroupPerUser. Person key:{0} ", personKey));

            // The new instance only supplies DataSetName. It is then replaced by the cached lookup
            // dataset that RISDataStore returns under that name.
            ApplicationUser mdsApplicationUser = new ApplicationUser();
            mdsApplicationUser = (ApplicationUser) RISDataStore.getInstance().getLookupTable(mdsApplicationUser.DataSetName);
            ApplicationUser.USER_X_MOD_SCHED_GROUPDataTable dt1 = mdsApplicationUser.USER_X_MOD_SCHED_GROUP;

            // Matches rows on APPLICATION_USER_KEY against personKey. With rows (user 3, group
            // 10), (3, 10), (3, 12) and (4, 10), personKey 3 yields 10, 10, 12. Distinct then
            // reduces that to [10, 12], and a user with no rows gets an empty array.
            IEnumerable<decimal> groupKeys = from ApplicationUser.USER_X_MOD_SCHED_GROUPRow modrow in dt1
                                             where modrow.APPLICATION_USER_KEY == personKey
                                             select (modrow.MODALITY_SCHEDULE_GROUP_KEY);
            return groupKeys.Distinct().ToArray(); ;
        }

        /// <summary>
        /// Zoom choices offered in addition to numeric zoom levels.
        /// </summary>
        private string[] preconfiguredZoomModes = new string[]{"Fit To Width", "Fit To Screen",
			"Original Image Size"};
        private string DEFAULT_ZOOM_COLUMN_NAME;
        public decimal[] UserModalityScheduleGroupsKeys = null;
        private Language mLanguage = new Language();
        private string SCAN_DOC_TYPE_COLUMN_NAME;
        /// <summary>
        /// Holds true while InitializeComponent, the auto-popup list fill and the stylist check
        /// run, and false from then on.
        /// </summary>
        private bool DesignMode = true;
        private System.Windows.Forms.FontDialog fontDialog2;
        private System.Windows.Forms.BindingSource sMProfileBindingSource;
        private UserPreferencesDS ForDesignerOnly;
        private System.Windows.Forms.BindingSource gUIBindingSource;
        /// <summary>
        /// This instance, like mdsPatientClass, only provides its DataSetName. The constructor
        /// swaps each for the lookup dataset from RISDataStore.
        /// </summary>
        private ModalityScheduleGroup mdsScheduleGroup = new ModalityScheduleGroup();
        private PatientClass mdsPatientClass = new PatientClass();
        private User_Preferences.CustomizeReportHelper mCustomizeReportHelper = null;
        private User_Preferences.SchedulingSettingsFormForUserPreferences schedulingSettingsFormForUserPreferences = null;

        private TabPage tabPage1;
        private GroupBox groupBox4;
        private Label label18;
        private Label label19;
        private Label label17;
        private GroupBox groupBox3;
        private CheckBox chk_UserStopOnPlayReleased;
        private CheckBox chk_UserStopOnRecordReleased;
        private GroupBox groupBox2;
        private Label labelF4;
        private Label label8;
        private Label label6;
        private Label label4;
        private CheckBox chk_StopOnRecordReleased;
        private CheckBox chk_StopOnPlayReleased;
        private CheckBox chk_ConfirmRecords;
        private GroupBox groupBox1;
        private NumericUpDown scrl_AutoBackspaceIntrevalSpeed;
        private Label label2;
        private NumericUpDown scrl_WindingSpeed;
        private NumericUpDown scrl_DoubleClickSpeed;
        private Label label3;
        private Label label13;
        private CheckBox chk_DoubleClickSeeks;
        private CheckBox chk_ResumePlayOnSeek;
        private CheckBox chk_AcousticFeedback;
        private TabPage tabPage2;
        private CheckBox chkSmOnlineSync;
        private CheckBox chkSmEnabled;
        private CheckBox chkShowDebugMessages;
        private TabPage tabPage3;
        private GroupBox groupBox8;
        private Button btnAppStylist;
        private GroupBox groupBox9;
        private Label lblFontandSize;
        private Label label20;
        private Button btnChangeFont;
        private GroupBox groupBox7;
        private CheckBox chk_ToolbarVisible;
        private CheckBox chk_MenuBarVisible;
        private TabControl tabControl1;
        private ComboBox cmbGroupStyle;
        private Label label7;
        private ColorDialog colorDialog1;
        private GroupBox grpReporting;
        private NumericUpDown nmrUpDnDocumentZoom;
        private Label lblWordZoomLevel;
        private System.Windows.Forms.CheckBox chkFullScreen;
        private Button btncolorPickerDialog;
        private TextBox txtBackgroundColor;
        private Label lblFolderMode;
        private ComboBox cmbFolderMode;
        private GroupBox groupBox5;
        private ComboBox cmbLanguage;
        private Label lblLanguage;
        private CheckBox chkAlternateColor;
        private Label label1;
        private NumericUpDown scrl_NumRecentPatientItems;
        private Label lblDefaultPatientClass;
        private ComboBox cmbDefaultPatientClass;
        private GroupBox gbBarcodeScanning;
        private System.Windows.Forms.CheckBox chkPerformDoubleClickAction;
        private System.Windows.Forms.ToolTip ttUserPreferences;
        private System.Windows.Forms.CheckBox chkReportingOpenReportOnLoad;
        private System.Windows.Forms.Label lblBarcodeScanColumn;
        private System.Windows.Forms.ComboBox cmbBarcodeScanColumn;
        private System.Windows.Forms.CheckBox chkPlaybackSpeedAndTone;
        private System.Windows.Forms.CheckBox chkShadeUserInputs;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ComboBox cmbSpeechMikeF4;
        private System.Windows.Forms.ComboBox cmbSpeechMikeF3;
        private System.Windows.Forms.ComboBox cmbSpeechMikeF2;
        private System.Windows.Forms.ComboBox cmbSpeechMikeF1;
        private System.Windows.Forms.ComboBox cbxLeftPedal;
        private System.Windows.Forms.ComboBox cbxRightPedal;
        private System.Windows.Forms.ComboBox cbxTopPedal;
        private System.Windows.Forms.CheckBox chkAutoPunctuation;
        private System.Windows.Forms.GroupBox groupBox10;
        private CheckBox chkbSTATWarning;
        private CheckBox chk_WorklistShowPreview;
        private CheckBox chkShowProcedurePickerImage;
        private GroupBox grbScheduling;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbxAppointmentCalendarSortOrder;
        private GroupBox groupBox11;
        private RadioButton rad_RecModeOverwrite;
        private RadioButton rad_RedModeInsert;
        private CheckBox chkHideUnavailableModalites;
        private GroupBox grpBoxFilmManagement;
        private CheckBox chkDefaultToExamMode;
        private System.Windows.Forms.CheckBox chkShowProcedures;
        private System.Windows.Forms.CheckBox chkbPopupOrderReq;
        private ComboBox cbxWordDocumentLayout;
        private Label label11;
        private CheckBox chkWebPreview;
        private Label lblPrintOnWebMethod;
        private CheckBox chkUsePrintRules;
        private CheckedListBox lstPrintOnWebMethod;
        private CheckBox chkbAutoOpenSTATCase;
        private CheckBox chkbDraftReadMammo;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugScanPreferences;
        private System.Windows.Forms.TabPage tabPage5;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugScanning;
        private System.Windows.Forms.GroupBox gbMiscRep;
        private System.Windows.Forms.Label label12;
        private Button btnCustomizeReportHelper;
        private ComboBox cmbFootPedalModel;
        private ComboBox cmbSpeechMikeModel;
        private ComboBox cbxNetworkPrinter;
        private System.Windows.Forms.Label lblNetworkPrinter;
        private System.Windows.Forms.RadioButton rdbClientSidePrint;
        private System.Windows.Forms.RadioButton rdbServerSidePrint;
        private GroupBox grpBoxInventoryItems;
        private System.Windows.Forms.CheckBox chkBoxShowNotice;
        private System.Windows.Forms.CheckedListBox clbAutoPopupScanOrder;
        private Label label15;
        private Label label16;
        private System.Windows.Forms.CheckBox chkExternalReporting;
        private System.Windows.Forms.CheckBox chkDisplayAlwaysOnTop;
        private System.Windows.Forms.Button btnGenerateSmUser;
        private System.Windows.Forms.TextBox txtSmUserName;
        private System.Windows.Forms.Button btnNuanceHelp;
        private System.Windows.Forms.Label lblPrintRulesDisabled;
        private System.Windows.Forms.CheckBox chk_minimizeRibbonOnStartup;
        private System.Windows.Forms.CheckBox chk_useRibbon;
        private System.Windows.Forms.Label lblOverrideThemeAndStyle;
        private System.Windows.Forms.ComboBox cbxOverrideThemeAndStyle;
        private System.Windows.Forms.Label lblOrgStructureName;
        private System.Windows.Forms.Label label5;
        public Button btnResetAllLayoutsToDefault;
        private Button btnSchedulingSettings;
        private System.Windows.Forms.ImageList imageList1;
        private GroupBox groupBox12;
        private Label label9;
        private ComboBox cbxStudyQuickSearchOption;
        private GroupBox groupBox13;
        private CheckBox chk_Shortcuts;
        private GroupBox groupBoxLayouts;
        private Label labelDefaultSchedulingGroupName;
        private Label label21;
        /// <summary>
        /// Created with the field so the hover handler reuses one tooltip instead of making a new
        /// one on each hover.
        /// </summary>
        private ToolTip cbxNetworkPrinterToolTip = new ToolTip();
        private Datastore.WebReference.ButtonGuiAction buttonGuiAction1;
        private CheckBox chkRecordingIcon;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The default constructor
        /// </summary>
        public UserPreferencesView()
        {
            // Logs code 102019 at the start of loading and code 102020 at the end.
            Logger.Log(102019,
                string.Concat("Load Start: " ,DateTime.Today.TimeOfDay));

            // Every control field is created here, so it must run before any of them is touched
            // below.
            InitializeComponent();
            fillAutoPopupCheckListBox();

            //If we are launched from the ApplicationStylist, we don't want to enable certain buttons, so find out if we are launched from there.
            Type type = System.Reflection.Assembly.GetExecutingAssembly().GetType("Velneto.RISr2.DataWindow.FormDesigner.App");
            if (type != null)
            {
                //Launched from ApplicationStylist
                chkSmEnabled.Visible = true;
            }
            else
            {
                //Normal Launch. Make sure it is not displayed.
                chkSmEnabled.Visible = false;
            }

            // From here on the control counts as running, not being set up.
            DesignMode = false;

            // The container gets the user detail dataset before any preference value is read from
            // it.
            mPreferences = UserPreferenceContainer.getInstance();
            mPreferences.setStoredDS(UserContext.getInstance().userDetail);

            // The "as" cast yields null if the copy is not the typed table, and the default-group
            // properties would then fail on first use.
            modalityScheduloingGroupsTable = UserContext.getInstance().userDetail.USER_X_MOD_SCHED_GROUP.Copy() as ApplicationUser.USER_X_MOD_SCHED_GROUPDataTable;

            mdsScheduleGroup = (ModalityScheduleGroup)RISDataStore.getInstance().getLookupTable(mdsScheduleGroup.DataSetName);

            mdsPatientClass = (PatientClass)RISDataStore.getInstance().getLookupTable(mdsPatientClass.DataSetName);
            // One Graphics object, taken from the patient class combo, is shared by both fill
            // calls and is released when the using block ends.
            using (Graphics g = cmbDefaultPatientClass.CreateGraphics())
            {
                getAvailableLanguages(g);
                // Uses modSchedGroupPerUser with the current user's person key to choose the
                // groups to show.
                getModalityScheduleGroupInfo(g);
            }

            LoadScanningPreferences();
            // Binding the array of enum names makes each layout name a list item, so the selected
            // item is the name string.
            cbxWordDocumentLayout.DataSource = Enum.GetNames(typeof(Lib.WordDocumentLayoutTypes));

            // network printers
            Printer networkprinters = new Printer();
            networkprinters = (Printer)RISDataStore.getInstance().getLookupTable(networkprinters.DataSetName);

            // Shows NAME_IN_RIS and stores FULL_PATH as the selected value, so the printer's path
            // is what SelectedValue returns.
            cbxNetworkPrinter.DataSource = networkprinters.PRINTER;
            cbxNetworkPrinter.DisplayMember = networkprinters.PRINTER.NAME_IN_RISColumn.ColumnName;
            cbxNetworkPrinter.ValueMember = networkprinters.PRINTER.FULL_PATHColumn.ColumnName;

            // A two-column table gives the sort combo translated text while keeping the enum value
            // in the int "id" column. The commit handler casts that value back to
            // AppointmentCalendarSortType.
            DataTable dt = new DataTable();
            dt.Columns.Add("Desc");
            dt.Columns.Add("id", typeof(int));

            // Passing true to LoadDataRow accepts the row at once, so the table holds no pending
            // changes.
            dt.LoadDataRow(new object[] { GUIIntercept.ApplyTranslation("Sort By Modality Type"), AppointmentCalendarSortType.SortByModalityType }, true);
            dt.LoadDataRow(new object[] { GUIIntercept.ApplyTranslation("Sort By Location / Room"), AppointmentCalendarSortType.SortByLocation }, true);

            cbxAppointmentCalendarSortOrder.DataSource = dt;
            cbxAppointmentCalendarSortOrder.ValueMember = "id";
            cbxAppointmentCalendarSortOrder.DisplayMember = "Desc";

            PopulateCbxOverrideThemeAndStyle();
            PopulateCbxStudyQuickSearchOption();
            // Runs only after every combo box above has its data source.
            Initialize();

            // When side-by-side reporting is available for the user, tabPage1 is taken out of its
            // parent and its settings are not shown.
            if (ReportingModeHelper.IsSideBySideReportingAvailableForUser())
            {
                RemoveSelfFromParent(tabPage1);
            }

            scrl_WindingSpeed.KeyPress += new KeyPressEventHandler(scrl_WindingSpeed_KeyPress);
            scrl_DoubleClickSpeed.KeyPress += new KeyPressEventHandler(scrl_DoubleClickSpeed_KeyPress);

            Logger.Log(102020,
                string.Concat("Load End: " , DateTime.Today.TimeOfDay));

            // SelectionChangeCommitted fires only on a user's choice, not when code sets the
            // selection, so values loaded into the combo do not write back to the preferences.
            cbxAppointmentCalendarSortOrder.SelectionChangeCommitted += new EventHandler(cbxAppointmentCalendarSortOrder_SelectionChangeCommitted);

            // The stylist button stays visible only when VSDebug.AttachedToVS reports true.
            if (!VSDebug.AttachedToVS())
            {
                btnAppStylist.Visible = false;
            }
            // Only the first item of each model combo is replaced with its translation, and the
            // other items keep their text.
            cmbFootPedalModel.Items[0] = GUIIntercept.ApplyTranslation(cmbFootPedalModel.Items[0].ToString());
            cmbSpeechMikeModel.Items[0] = GUIIntercept.ApplyTranslation(cmbSpeechMikeModel.Items[0].ToString());
        }

        /// <summary>
        /// Builds a sorted list of user groups with a blank first choice. The key and name columns
        /// take their types from the USER_GROUP columns, so the values match the source rows.
        /// </summary>
        private void PopulateCbxOverrideThemeAndStyle()
        {
            UserGroup ugDS = new UserGroup();
            // Fills ugDS with the user group lookup data before its rows are read.
            RISDataStore.getInstance().loadLookupTable(ugDS);

            DataTable table = new DataTable();
            table.Columns.Add(ugDS.USER_GROUP.USER_GROUP_KEYColumn.ColumnName, ugDS.USER_GROUP.USER_GROUP_KEYColumn.DataType);
            table.Columns.Add(ugDS.USER_GROUP.NAMEColumn.ColumnName, ugDS.USER_GROUP.NAMEColumn.DataType);
            // Sorting by NAME ascending puts the blank entry keyed -1 first, because an empty name
            // sorts before any other name.
            table.DefaultView.Sort = "NAME ASC";

            table.Rows.Add(new object[] { -1, "" });

            foreach (UserGroup.USER_GROUPRow userGroupRow in ugDS.USER_GROUP.Rows)
            {
                table.Rows.Add(new object[] { userGroupRow.USER_GROUP_KEY, userGroupRow.NAME });
            }

            // Binding to DefaultView rather than the table is what makes the NAME sort apply to
            // the list.
            cbxOverrideThemeAndStyle.DataSource = table.DefaultView;
            cbxOverrideThemeAndStyle.DisplayMember = ugDS.USER_GROUP.NAMEColumn.ColumnName;
            cbxOverrideThemeAndStyle.ValueMember = ugDS.USER_GROUP.USER_GROUP_KEYColumn.ColumnName;
        }

        /// <summary>
        /// Fills the quick search combo with fixed search codes as values and translated captions
        /// as display text. The first entry has an empty value and an empty caption. Each stored
        /// code is paired with the caption given on the same row, for example the value ACCESSION
        /// with the caption translated from "PACS_SPS_ID".
        /// </summary>
        private void PopulateCbxStudyQuickSearchOption()
        {
            //Create the quick search options
            DataTable quickSearchOptions = new DataTable();
            quickSearchOptions.Columns.Add("VALUE", typeof(string));
            quickSearchOptions.Columns.Add("DESCRIPTION", typeof(string));

            //Add values to the datatable.
            quickSearchOptions.Rows.Add(new object[] { string.Empty, "" });
            quickSearchOptions.Rows.Add(new object[] { "SPSID", GUIIntercept.ApplyTranslation("SPS_ID") });
            quickSearchOptions.Rows.Add(new object[] { "ACCESSION", GUIIntercept.ApplyTranslation("PACS_SPS_ID") });
            quickSearchOptions.Rows.Add(new object[] { "PPSKEY", GUIIntercept.ApplyTranslation("PPS_KEY") });
            quickSearchOptions.Rows.Add(new object[] { "ORDERKEY", GUIIntercept.ApplyTranslation("ORDER_KEY") });

            //Add the quick search options to the combobox.
            cbxStudyQuickSearchOption.DataSource = quickSearchOptions;
            cbxStudyQuickSearchOption.DisplayMember = "DESCRIPTION";
            cbxStudyQuickSearchOption.ValueMember = "VALUE";
        }

        /// <summary>
        /// Refreshes the tooltip with the combo's current text on each hover, so it always shows
        /// the printer name that is selected now.
        /// </summary>
        private void cbxNetworkPrinter_MouseHover(object sender, EventArgs e)
        {
            cbxNetworkPrinterToolTip.SetToolTip(cbxNetworkPrinter, cbxNetworkPrinter.Text);
        }


        /// <summary>
        /// Writes the chosen sort order into the preference container as soon as the user commits
        /// it.
        /// </summary>
        void cbxAppointmentCalendarSortOrder_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedValue is null when nothing is selected, and the cast below would then fail.
            if (cbxAppointmentCalendarSortOrder.SelectedValue != null)
            {
                AppointmentCalendarSortType val = (AppointmentCalendarSortType)cbxAppointmentCalendarSortOrder.SelectedValue;
                // The container is only assigned when the value actually differs, so choosing the
                // same entry again leaves it untouched.
                if (this.mPreferences.AppointmentCalendarSort != val)
                {
                    this.mPreferences.AppointmentCalendarSort = val;
                }
            }
        }

        /// <summary>
        /// The current user's person key is used twice: once to find that user's schedule group
        /// keys and once as the key passed on.
        /// </summary>
        public void getModalityScheduleGroupInfo(Graphics g)
        {
            getModalityScheduleGroupInfo(g, modSchedGroupPerUser(UserContext.getInstance().userPersonKey), UserContext.getInstance().userPersonKey);
        }
    }
}

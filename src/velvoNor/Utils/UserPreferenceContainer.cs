using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.DictationControl;
using Velneto.RISr2.Lib;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// A user's preferences: the UserPreferencesDS XML held in APPLICATION_USER.PREFERENCES of the user's
    /// details (mStoredDS). One container per user; getInstance() gives the logged-in user's. Setting a
    /// property changes the container only; saveUserPreferences writes the XML back through the data store.
    /// </summary>
    public partial class UserPreferenceContainer
    {
        /// <summary>
        /// Keyed by PERSON_KEY. Containers live for the whole process, and none is ever removed.
        /// </summary>
        private static readonly Dictionary<decimal, UserPreferenceContainer> mInstances = new Dictionary<decimal, UserPreferenceContainer>();

        public ApplicationUser mStoredDS;
        private UserPreferencesDS mPreferencesDS = new UserPreferencesDS();
        private RecorderSettings mRecorderSettings;

        /// <summary>Shows untranslated texts marked with '*' instead of looking them up (not saved).</summary>
        public bool deLocalize { get; set; }

        /// <summary>The preferences of the user with that user ID, or null when the server has no such user.</summary>
        public static UserPreferenceContainer getInstance(string userKey)
        {
            ApplicationUser user = RISDataStore.getInstance().getUserDetailByUserID(userKey, true);
            return user.APPLICATION_USER.Count == 0 ? null : getInstance(user);
        }

        /// <summary>
        /// The preferences of that user. They are loaded from the details given the first time and whenever other
        /// details of the user are given (e.g. at the next login); with the same details, the container keeps its
        /// unsaved changes.
        /// </summary>
        public static UserPreferenceContainer getInstance(ApplicationUser user)
        {
            // Null details, or details without a user row, all share the container under
            // decimal.MinValue, which never loads preferences.
            bool hasUser = user != null && user.APPLICATION_USER.Count > 0;
            decimal key = hasUser ? user.APPLICATION_USER[0].PERSON_KEY : decimal.MinValue;
            UserPreferenceContainer upc;
            if (!mInstances.TryGetValue(key, out upc))
                mInstances[key] = upc = new UserPreferenceContainer();
            // Compared by reference: a fresh copy of the same user's details reloads the
            // preferences and drops unsaved changes.
            if (hasUser && !ReferenceEquals(upc.mStoredDS, user))
                upc.setStoredDS(user);
            return upc;
        }

        /// <summary>Takes the user's details and loads the preferences from their PREFERENCES XML.</summary>
        public void setStoredDS(ApplicationUser user)
        {
            mStoredDS = user;
            // A new dataset drops every row of the previous load. The cached recorder settings are
            // cleared so they are read again from the new XML.
            mPreferencesDS = new UserPreferencesDS();
            mRecorderSettings = null;
            // Requires at least one user row; empty details throw here.
            var row = user.APPLICATION_USER[0];
            // Null or blank XML leaves an empty dataset, so every preference reads as its default.
            if (!row.IsPREFERENCESNull() && row.PREFERENCES.Trim().Length > 0)
                mPreferencesDS.ReadXml(new StringReader(row.PREFERENCES));
            // The loaded rows count as unchanged until a property is set.
            mPreferencesDS.AcceptChanges();
        }

        /// <summary>Takes new details of the same user (e.g. after a password change), keeping these preferences.</summary>
        public void UpdatePreferencesDataset(ApplicationUser user)
        {
            // Unlike setStoredDS, this does not reread PREFERENCES; the preferences held here
            // overwrite the new details' XML.
            mStoredDS = user;
            updateUserPreferences();
        }

        public UserPreferencesDS getMyUserPreferencesDS()
        {
            return mPreferencesDS;
        }

        /// <summary>Writes the preferences into the user's details held here (PREFERENCES), without saving them.</summary>
        public void updateUserPreferences()
        {
            // Recorder settings are written back only once GetRecorderSettings has read them;
            // otherwise their stored XML stays as it is.
            if (mRecorderSettings != null)
            {
                StringWriter sw = new StringWriter();
                new XmlSerializer(typeof(RecorderSettings)).Serialize(sw, mRecorderSettings);
                Set("RecorderSettings", sw.ToString());
            }
            // Without a user row, the XML stays in the dataset only.
            if (mStoredDS != null && mStoredDS.APPLICATION_USER.Count > 0)
                mStoredDS.APPLICATION_USER[0].PREFERENCES = mPreferencesDS.GetXml();
        }

        /// <summary>
        /// Writes the preferences into the user's details and saves them on the server; a server refusal
        /// (e.g. no right to change the user) is thrown to the caller.
        /// </summary>
        public void saveUserPreferences(bool saveDetails)
        {
            // The XML must be written into the details before they are sent.
            updateUserPreferences();
            RISDataStore.getInstance().updateLookupTable(mStoredDS);
            // Reached only after a successful save; when the server refuses, the changes stay
            // marked.
            mPreferencesDS.AcceptChanges();
        }

        /// <summary>Forgets the saved window sizes and positions, so every form opens at its designed layout.</summary>
        public void resetAllUniqueLayouts()
        {
            // Null stores DBNull, so FormSizes reads as null again.
            FormSizes = null;
        }

        /// <summary>
        /// Makes the group the user's default scheduling group (adding it when missing) with these study filters;
        /// with no group (-1), no group stays the default.
        /// </summary>
        public void UpdateDefaultModalityGroupAndStudyFilters(decimal groupKey, string filters)
        {
            var groups = mStoredDS.USER_X_MOD_SCHED_GROUP;
            // Deleted rows are skipped; their fields cannot be read.
            var row = groups.FirstOrDefault(g => g.RowState != DataRowState.Deleted && g.MODALITY_SCHEDULE_GROUP_KEY == groupKey);
            // A key of -1 adds no row, so every existing row ends up non-default.
            if (row == null && groupKey != -1)
                row = groups.AddUSER_X_MOD_SCHED_GROUPRow(mStoredDS.APPLICATION_USER[0].APPLICATION_USER_KEY, groupKey, "N", null);
            foreach (var g in groups.Where(g => g.RowState != DataRowState.Deleted))
                g.IS_DEFAULT = g == row ? "Y" : "N";
            if (row != null)
                row.DEFAULT_MOD_ORG_FILTER = filters;
        }

        #region storage
        private UserPreferencesDS.GUIRow GUI
        {
            get
            {
                // All preferences live in one GUI row, created on first access, so a new dataset
                // reads every default.
                if (mPreferencesDS.GUI.Count == 0)
                    mPreferencesDS.GUI.AddGUIRow(mPreferencesDS.GUI.NewGUIRow());
                return mPreferencesDS.GUI[0];
            }
        }

        private T Get<T>(string name, T defaultValue)
        {
            // Looks the column up by name; a name that is not a column of GUI throws.
            object value = GUI[name];
            // Only DBNull gives the default. Any other stored value is converted to the default's
            // type.
            return value == DBNull.Value ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
        }

        private void Set(string name, object value)
        {
            // Null clears the column to DBNull, so the getter returns its default again.
            GUI[name] = value ?? DBNull.Value;
        }
        #endregion

        #region preferences
        /// <summary>
        /// The live table: changes to it go straight into the preferences.
        /// </summary>
        public UserPreferencesDS.ScanDeviceDataTable SavedScanTypeZoom { get { return mPreferencesDS.ScanDevice; } }

        public RecorderSettings GetRecorderSettings
        {
            get
            {
                if (mRecorderSettings == null)
                {
                    string xml = Get<string>("RecorderSettings", null);
                    // Deserialised once and cached. Changes to the returned object are serialised
                    // back by updateUserPreferences.
                    mRecorderSettings = string.IsNullOrEmpty(xml) ? new RecorderSettings()
                        : (RecorderSettings)new XmlSerializer(typeof(RecorderSettings)).Deserialize(new StringReader(xml));
                }
                return mRecorderSettings;
            }
        }

        /// <summary>The name of the preferred language (Language lookup), "" when none is set.</summary>
        public string LocalizationLanguage
        {
            get
            {
                Language languages = (Language)RISDataStore.getInstance().getLookupTable(new Language().DataSetName);
                // A key without a language row, e.g. the default 0, gives "".
                var row = languages.LANGUAGE.FindByLANGUAGE_KEY(LocalizationLanguageKey);
                return row == null || row.IsLANGUAGENull() ? "" : row.LANGUAGE;
            }
        }

        /// <summary>The user's Speech Magic account, "" when none.</summary>
        public string SMUser
        {
            // Needs a user row whenever details are held.
            get { return mStoredDS == null || mStoredDS.APPLICATION_USER[0].IsSM_USERNull() ? "" : mStoredDS.APPLICATION_USER[0].SM_USER; }
        }

        public string[] PrintOnWebMethod
        {
            // Never set gives null. Empty parts are dropped, e.g. "A,,B" gives "A" and "B", and an
            // empty array is stored as "" and reads back as an empty array.
            get { string s = Get<string>("PrintOnWebMethod", null); return s == null ? null : s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
            set { Set("PrintOnWebMethod", value == null ? null : string.Join(",", value)); }
        }

        public bool RightToLeftSetting { get { return Get("RightToLeft", false); } set { Set("RightToLeft", value); } }
        /// <summary>
        /// Stored as an int and narrowed to a byte on read.
        /// </summary>
        public byte FontScript { get { return (byte)Get("FontScript", 0); } set { Set("FontScript", (int)value); } }

        public bool MenuBarVisible { get { return Get("MenuBarVisible", true); } set { Set("MenuBarVisible", value); } }
        public bool ToolBarVisible { get { return Get("ToolBarVisible", true); } set { Set("ToolBarVisible", value); } }
        public bool UseRibbon { get { return Get("UseRibbon", false); } set { Set("UseRibbon", value); } }
        public bool MinimizeRibbonOnStartup { get { return Get("MinimizeRibbonOnStartup", false); } set { Set("MinimizeRibbonOnStartup", value); } }
        public bool WorklistShowPreview { get { return Get("WorklistShowPreview", false); } set { Set("WorklistShowPreview", value); } }
        public bool STATCaseWarningEnabled { get { return Get("STATCaseWarningEnabled", false); } set { Set("STATCaseWarningEnabled", value); } }
        public bool AutoOpenSTATCase { get { return Get("AutoOpenSTATCase", false); } set { Set("AutoOpenSTATCase", value); } }
        public bool AutoPopupScannedOrderRequisition { get { return Get("AutoPopupScannedOrderRequisition", false); } set { Set("AutoPopupScannedOrderRequisition", value); } }
        public bool AutoPopupScannedOrderDocumentation { get { return Get("AutoPopupScannedOrderDocumentation", false); } set { Set("AutoPopupScannedOrderDocumentation", value); } }
        public bool AutoPopupScannedOrderJustificationNProtocoling { get { return Get("AutoPopupScannedOrderJustificationNProtocoling", false); } set { Set("AutoPopupScannedOrderJustificationNProtocoling", value); } }
        public bool AutoPopupScannedOrderFinancials { get { return Get("AutoPopupScannedOrderFinancials", false); } set { Set("AutoPopupScannedOrderFinancials", value); } }
        public bool AutoPopupScannedOrderPostExam { get { return Get("AutoPopupScannedOrderPostExam", false); } set { Set("AutoPopupScannedOrderPostExam", value); } }
        public bool AutoPopupScannedOrderExternalReporting { get { return Get("AutoPopupScannedOrderExternalReporting", false); } set { Set("AutoPopupScannedOrderExternalReporting", value); } }
        public bool DisplayScanDocsAlwaysOnTop { get { return Get("DisplayScanDocsAlwaysOnTop", false); } set { Set("DisplayScanDocsAlwaysOnTop", value); } }
        public bool DraftReadMammoByDefault { get { return Get("DraftReadMammoByDefault", false); } set { Set("DraftReadMammoByDefault", value); } }
        public bool SchedulingAlternateColor { get { return Get("SchedulingAlternateColor", false); } set { Set("SchedulingAlternateColor", value); } }
        public bool SMEnabled { get { return Get("SMEnabled", false); } set { Set("SMEnabled", value); } }
        public bool SMOnlineSync { get { return Get("SMOnlineSync", false); } set { Set("SMOnlineSync", value); } }
        public bool ReportingOpenReportOnLoad { get { return Get("ReportingOpenReportOnLoad", false); } set { Set("ReportingOpenReportOnLoad", value); } }
        public bool ShadeUserInputs { get { return Get("ShadeUserInputs", false); } set { Set("ShadeUserInputs", value); } }
        public bool FullScreen { get { return Get("FullScreen", false); } set { Set("FullScreen", value); } }
        public bool HideUnavailableModalites { get { return Get("HideUnavailableModalites", false); } set { Set("HideUnavailableModalites", value); } }
        public bool ResumePlayOnSeeks { get { return Get("ResumePlayOnSeeks", false); } set { Set("ResumePlayOnSeeks", value); } }
        public bool AcousticFeedback { get { return Get("AcousticFeedback", false); } set { Set("AcousticFeedback", value); } }
        public bool DoubleClickSeeks { get { return Get("DoubleClickSeeks", false); } set { Set("DoubleClickSeeks", value); } }
        public bool DefaultToRecModeOvr { get { return Get("DefaultToRecModeOvr", false); } set { Set("DefaultToRecModeOvr", value); } }
        public bool UserStopOnPlayReleased { get { return Get("UserStopOnPlayReleased", false); } set { Set("UserStopOnPlayReleased", value); } }
        public bool UserStopOnRecordReleased { get { return Get("UserStopOnRecordReleased", false); } set { Set("UserStopOnRecordReleased", value); } }
        public bool ShowPlaybackSpeedAndTone { get { return Get("ShowPlaybackSpeedAndTone", false); } set { Set("ShowPlaybackSpeedAndTone", value); } }
        public bool StopOnPlayReleased { get { return Get("StopOnPlayReleased", false); } set { Set("StopOnPlayReleased", value); } }
        public bool StopOnRecordReleased { get { return Get("StopOnRecordReleased", false); } set { Set("StopOnRecordReleased", value); } }
        public bool ConfirmRecords { get { return Get("ConfirmRecords", false); } set { Set("ConfirmRecords", value); } }
        public bool AutoPunctuation { get { return Get("AutoPunctuation", false); } set { Set("AutoPunctuation", value); } }
        public bool ShowDebugMessages { get { return Get("ShowDebugMessages", false); } set { Set("ShowDebugMessages", value); } }
        public bool ShowRecordingIcon { get { return Get("ShowRecordingIcon", false); } set { Set("ShowRecordingIcon", value); } }
        public bool UseCustomShortcuts { get { return Get("UseCustomShortcuts", false); } set { Set("UseCustomShortcuts", value); } }
        public bool FilmManagementDefaultToExamMode { get { return Get("FilmManagementDefaultToExamMode", false); } set { Set("FilmManagementDefaultToExamMode", value); } }
        public bool FilmManagementShowProcedures { get { return Get("FilmManagementShowProcedures", false); } set { Set("FilmManagementShowProcedures", value); } }
        public bool InventoryItemsShowNotice { get { return Get("InventoryItemsShowNotice", false); } set { Set("InventoryItemsShowNotice", value); } }
        public bool PrintRules { get { return Get("PrintRules", false); } set { Set("PrintRules", value); } }
        public bool PerformDoubleClickActionOnScan { get { return Get("PerformDoubleClickActionOnScan", false); } set { Set("PerformDoubleClickActionOnScan", value); } }
        public bool ShowProcedurePickerImage { get { return Get("ShowProcedurePickerImage", false); } set { Set("ShowProcedurePickerImage", value); } }
        public bool UseExternalReporting { get { return Get("UseExternalReporting", false); } set { Set("UseExternalReporting", value); } }
        public bool ShowReportHelper { get { return Get("ShowReportHelper", false); } set { Set("ShowReportHelper", value); } }
        public bool ShowDecisionTree { get { return Get("ShowDecisionTree", false); } set { Set("ShowDecisionTree", value); } }
        public bool ShowReporting { get { return Get("ShowReporting", false); } set { Set("ShowReporting", value); } }
        public bool ShowSections { get { return Get("ShowSections", false); } set { Set("ShowSections", value); } }
        public bool ShowSA { get { return Get("ShowSA", false); } set { Set("ShowSA", value); } }
        public bool ShowAT { get { return Get("ShowAT", false); } set { Set("ShowAT", value); } }
        public bool ShowTemplates { get { return Get("ShowTemplates", false); } set { Set("ShowTemplates", value); } }
        public bool ShowVoiceCommands { get { return Get("ShowVoiceCommands", false); } set { Set("ShowVoiceCommands", value); } }
        public bool ShowRadiologistSummaryDW { get { return Get("ShowRadiologistSummaryDW", false); } set { Set("ShowRadiologistSummaryDW", value); } }
        public bool ShowFavoritesByDefault { get { return Get("ShowFavoritesByDefault", false); } set { Set("ShowFavoritesByDefault", value); } }

        public int MaxRecentPatientMenuItems { get { return Get("MaxRecentPatientMenuItems", 10); } set { Set("MaxRecentPatientMenuItems", value); } }
        /// <summary>
        /// The default is the system window colour as an ARGB int.
        /// </summary>
        public int BackgroundColor { get { return Get("BackgroundColor", System.Drawing.SystemColors.Window.ToArgb()); } set { Set("BackgroundColor", value); } }
        public int DocumentZoom { get { return Get("DocumentZoom", 100); } set { Set("DocumentZoom", value); } }
        public int DoubleClickSpeed { get { return Get("DoubleClickSpeed", 500); } set { Set("DoubleClickSpeed", value); } }
        public int AutoBackspaceInterval { get { return Get("AutoBackspaceInterval", 0); } set { Set("AutoBackspaceInterval", value); } }

        /// <summary>
        /// Unset keys use differing markers: 0 here and for resource and location, -1 for the theme
        /// and SpeechMike keys, decimal.MinValue for patient class and protocoling organisation.
        /// </summary>
        public decimal LocalizationLanguageKey { get { return Get("LocalizationLanguageKey", 0m); } set { Set("LocalizationLanguageKey", value); } }
        public decimal DefaultPatientClass { get { return Get("DefaultPatientClass", decimal.MinValue); } set { Set("DefaultPatientClass", value); } }
        public decimal OverrideThemeUserGroupKey { get { return Get("OverrideThemeUserGroupKey", -1m); } set { Set("OverrideThemeUserGroupKey", value); } }
        public decimal SpeechMikeFunction1ActionKey { get { return Get("SpeechMikeFunction1ActionKey", -1m); } set { Set("SpeechMikeFunction1ActionKey", value); } }
        public decimal SpeechMikeFunction2ActionKey { get { return Get("SpeechMikeFunction2ActionKey", -1m); } set { Set("SpeechMikeFunction2ActionKey", value); } }
        public decimal SpeechMikeFunction3ActionKey { get { return Get("SpeechMikeFunction3ActionKey", -1m); } set { Set("SpeechMikeFunction3ActionKey", value); } }
        public decimal SpeechMikeFunction4ActionKey { get { return Get("SpeechMikeFunction4ActionKey", -1m); } set { Set("SpeechMikeFunction4ActionKey", value); } }
        /// <summary>
        /// decimal.MinValue marks unset; FiltersExist treats any key of -1 or below as unset.
        /// </summary>
        public decimal ProtocolingDefaultOrgStructure { get { return Get("ProtocolingDefaultOrgStructure", decimal.MinValue); } set { Set("ProtocolingDefaultOrgStructure", value); } }
        public decimal DefaultResourceIDKey { get { return Get("DefaultResourceIDKey", 0m); } set { Set("DefaultResourceIDKey", value); } }
        public decimal DefaultLocation { get { return Get("DefaultLocation", 0m); } set { Set("DefaultLocation", value); } }

        public string Font { get { return Get("Font", "Microsoft Sans Serif"); } set { Set("Font", value); } }
        public string FontStyle { get { return Get("FontStyle", "Regular"); } set { Set("FontStyle", value); } }
        public float FontSize { get { return Get("FontSize", 8.25f); } set { Set("FontSize", value); } }
        public string FolderSelectionMode { get { return Get("FolderSelectionMode", "AllFolders"); } set { Set("FolderSelectionMode", value); } }
        public string NavBarGroupStyle { get { return Get("NavBarGroupStyle", "Default"); } set { Set("NavBarGroupStyle", value); } }
        public string PedalLeftFunction { get { return Get("PedalLeftFunction", ""); } set { Set("PedalLeftFunction", value); } }
        public string PedalCentreFunction { get { return Get("PedalCentreFunction", ""); } set { Set("PedalCentreFunction", value); } }
        public string PedalRightFunction { get { return Get("PedalRightFunction", ""); } set { Set("PedalRightFunction", value); } }
        public string BarcodeScanColumn { get { return Get("BarcodeScanColumn", ""); } set { Set("BarcodeScanColumn", value); } }
        public string SpeechMikeModel { get { return Get("SpeechMikeModel", ""); } set { Set("SpeechMikeModel", value); } }
        public string FootPedalModel { get { return Get("FootPedalModel", ""); } set { Set("FootPedalModel", value); } }
        public string ServerPrinterName { get { return Get("ServerPrinterName", ""); } set { Set("ServerPrinterName", value); } }
        public string StudyQuickSearchDefaultOption { get { return Get("StudyQuickSearchDefaultOption", ""); } set { Set("StudyQuickSearchDefaultOption", value); } }
        public string FavoriteProtocols { get { return Get("FavoriteProtocols", ""); } set { Set("FavoriteProtocols", value); } }
        /// <summary>
        /// Defaults to null, not "", so an unset value and a reset value read the same.
        /// </summary>
        public string FormSizes { get { return Get<string>("FormSizes", null); } set { Set("FormSizes", value); } }
        public string ReportTabNameFont { get { return Get("ReportTabNameFont", "Microsoft Sans Serif"); } set { Set("ReportTabNameFont", value); } }
        public string ReportTabBodyFont { get { return Get("ReportTabBodyFont", "Microsoft Sans Serif"); } set { Set("ReportTabBodyFont", value); } }
        public float ReportTabNameFontSize { get { return Get("ReportTabNameFontSize", 8.25f); } set { Set("ReportTabNameFontSize", value); } }
        public float ReportTabBodyFontSize { get { return Get("ReportTabBodyFontSize", 8.25f); } set { Set("ReportTabBodyFontSize", value); } }
        public System.Drawing.FontStyle ReportTabNameFontStyle
        {
            // Stored as the style's name; combined styles such as "Bold, Italic" parse back to the
            // same flags.
            get { return (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), Get("ReportTabNameFontStyle", "Regular")); }
            set { Set("ReportTabNameFontStyle", value.ToString()); }
        }
        public System.Drawing.FontStyle ReportTabBodyFontStyle
        {
            get { return (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), Get("ReportTabBodyFontStyle", "Regular")); }
            set { Set("ReportTabBodyFontStyle", value.ToString()); }
        }
        #endregion
    }
}

using System;
using System.Data;
using System.Globalization;

namespace Velneto.RISr2.Configuration
{
    /// <summary>
    /// The site settings, read from the server's Configuration lookup (table CONFIGURATION, one
    /// row per setting: NAME, VALUE), which a derived class loads into <see cref="configuration"/>.
    /// A setting that is missing gives its default; one that does not parse is reported through
    /// NotifyInvalidConfiguration and gives its default too.
    /// </summary>
    public class SystemConfiguration
    {
        /// <summary>How a patient tab is titled.</summary>
        public enum TabsTitleContentType
        {
            ID,
            FullName,
            FullNameAndID
        }

        protected DataSet configuration;

        protected virtual void NotifyInvalidConfiguration(string title, string message)
        {
        }

        /// <summary>The value of a setting, or null when the lookup has no such row.</summary>
        public string getString(string name)
        {
            DataTable table = configuration == null ? null : configuration.Tables["CONFIGURATION"];
            if (table == null)
                return null;
            foreach (DataRow row in table.Select("NAME = '" + name.Replace("'", "''") + "'"))
                return row.IsNull("VALUE") ? null : row["VALUE"].ToString();
            return null;
        }

        public string getString(string name, string defaultValue)
        {
            return getString(name) ?? defaultValue;
        }

        /// <summary>The first character of the setting, or ' ' when it is missing or empty.</summary>
        public char getChar(string name)
        {
            string value = getString(name);
            return string.IsNullOrEmpty(value) ? ' ' : value[0];
        }

        /// <summary>"Y", "YES", "TRUE" or "1" is true, "N", "NO", "FALSE" or "0" false (any case).</summary>
        public bool getBoolean(string name, bool defaultValue)
        {
            string value = getString(name);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;
            switch (value.Trim().ToUpperInvariant())
            {
                case "Y": case "YES": case "TRUE": case "1": return true;
                case "N": case "NO": case "FALSE": case "0": return false;
            }
            Invalid(name, value);
            return defaultValue;
        }

        public decimal getDecimal(string name, decimal defaultValue)
        {
            string value = getString(name);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;
            decimal result;
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                return result;
            Invalid(name, value);
            return defaultValue;
        }

        public int getInt(string name, int defaultValue)
        {
            return (int)getDecimal(name, defaultValue);
        }

        private void Invalid(string name, string value)
        {
            NotifyInvalidConfiguration("Invalid configuration", "The configuration value '" + value + "' of " + name + " is not valid; the default is used.");
        }

        public string UseExternalReporting { get { return getString("UseExternalReporting", "N"); } }
        public string AllowSideBySideReporting { get { return getString("AllowSideBySideReporting", "N"); } }
        public bool SMEnabledSite { get { return getBoolean("SMEnabledSite", false); } }
        public bool ReportingConnectToSpeechMikeOnLoad { get { return getBoolean("ReportingConnectToSpeechMikeOnLoad", false); } }
        public bool UserRTLSettingsOnReportLoad { get { return getBoolean("UserRTLSettingsOnReportLoad", false); } }
        public bool SUMS { get { return getBoolean("SUMS", false); } }
        public bool SAMR { get { return getBoolean("SAMR", false); } }
        public bool HideUnavailableRooms { get { return getBoolean("HideUnavailableRooms", false); } }
        public bool WorklistOrganizationsPerUser { get { return getBoolean("WorklistOrganizationsPerUser", false); } }
        public bool UseWeekNumbersInCalendars { get { return getBoolean("UseWeekNumbersInCalendars", false); } }

        public int PasswordMinLength { get { return getInt("PasswordMinLength", 0); } }
        public int PasswordWarningDays { get { return getInt("PasswordWarningDays", 0); } }
        public bool PasswordCapsRequired { get { return getBoolean("PasswordCapsRequired", false); } }
        public bool PasswordNumRequired { get { return getBoolean("PasswordNumRequired", false); } }
        public int PasswordDaysToExpiry { get { return getInt("PasswordDaysToExpiry", 90); } }

        public string IDMaskFormat { get { return getString("IDMaskFormat", ""); } }
        public TabsTitleContentType TabsTitleContent
        {
            get
            {
                string value = getString("TabsTitleContent");
                TabsTitleContentType result;
                if (string.IsNullOrEmpty(value))
                    return TabsTitleContentType.FullNameAndID;
                if (Enum.TryParse(value, true, out result))
                    return result;
                Invalid("TabsTitleContent", value);
                return TabsTitleContentType.FullNameAndID;
            }
        }
        public string DayOfWeekFormatString { get { return getString("DayOfWeekFormatString", ""); } }
        public string ModalityAvailabilityExceptionStringFormat { get { return getString("ModalityAvailabilityExceptionStringFormat", ""); } }
        public string MapWebMethodToRuleSetTriggerName { get { return getString("MapWebMethodToRuleSetTriggerName", ""); } }
        public string HelpFilesLocation { get { return getString("HelpFilesLocation", ""); } }
        public string VueMotionEncryptedTokenKey { get { return getString("VueMotionEncryptedTokenKey", ""); } }
        /// <summary>"PDF" or "CRV": what a double click on a management report opens.</summary>
        public string ManagementReportDefualtDoubleClick { get { return getString("ManagementReportDefualtDoubleClick", "PDF"); } }

        /// <summary>JPEG quality (0-100) of scanned pages.</summary>
        public long ScanDocJpegQuality { get { return (long)getDecimal("ScanDocJpegQuality", 75); } }
        /// <summary>Size in KB above which a scanned document is reported; 0 means no limit.</summary>
        public int ScanDocSizeWarningLimit { get { return getInt("ScanDocSizeWarningLimit", 0); } }
        public decimal ScannedOrderDocumentTypeKey { get { return getDecimal("ScannedOrderDocumentTypeKey", -1); } }
    }
}

// Stands in for the RIS application server: the SOAP web service (…/WS/Service.asmx) behind the generated
// proxy class Datastore.WebReference.ServiceWse. This in-process replacement does the server's work on
// DataSet XML files in a data folder named by the app setting or environment variable RIS_DATA_FOLDER:
// each lookup table is <DataSetName>.xml at the top of the folder (ApplicationUser holds every user with the
// PasswordGenerator hash and PREFERENCES; ConfigurationFileList the configuration files with their CONTENTS;
// LookupTableControl.xml the update stamps); other server data lives under Server/ (SiteWorklist.xml,
// DrFirstNotifications.xml, ScanDocumentList.xml, ScanDocumentDetail.xml, SPSDetail/OrderDetail/PPSDetail/
// ProtocolDetail.xml, ScheduledReports/, SMUsers.txt, and the logs it writes).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using Velneto.RISr2.Lib.util;

namespace Velneto.RISr2.Datastore.WebReference
{
    public partial class ServiceWse : Component
    {
        public static TimeZoneInfo mServerTimeZoneInfo;
        public static string ServerDownMsg = "The RIS server is not responding.";
        public static string ServerNeededMsg = "This action needs the RIS server, which is not responding.";
        public static string ServerNeededCloseAppMsg = "The RIS server is not responding. The application will close.";
        public static string ServerKickingUsersOut = "The RIS server is asking all users to log off.";

        private static readonly object StoreLock = new object();
        private const string ControlName = "LookupTableControl";

        public string Url { get; set; } = "http://localhost/RIS/WS/Service.asmx";
        public ICredentials Credentials { get; set; }
        public bool EnableDecompression { get; set; }
        public int Timeout { get; set; } = 100000;

        /// <summary>The data folder setting: app setting RIS_DATA_FOLDER, else the environment variable of that name; null when unset.</summary>
        public static string DataFolderSetting
        {
            get
            {
                string folder = ConfigurationManager.AppSettings["RIS_DATA_FOLDER"];
                if (string.IsNullOrEmpty(folder))
                    folder = Environment.GetEnvironmentVariable("RIS_DATA_FOLDER");
                return string.IsNullOrEmpty(folder) ? null : folder;
            }
        }

        /// <summary>The data folder; a call without one fails as an unreachable server does.</summary>
        public static string DataFolder
        {
            get
            {
                string folder = DataFolderSetting;
                if (folder == null)
                    throw new WebException("The request failed with HTTP status 404: Not Found (no RIS_DATA_FOLDER set).", WebExceptionStatus.ProtocolError);
                return folder;
            }
        }

        #region store
        private static string LookupPath(string dataSetName) { return Path.Combine(DataFolder, dataSetName + ".xml"); }
        private static string ServerPath(string relPath) { return Path.Combine(DataFolder, "Server", relPath); }

        /// <summary>A new DataSet of the typed class named so, or a plain one when the proxy has no such class.</summary>
        internal static DataSet NewDataSet(string dataSetName)
        {
            Type t = typeof(ServiceWse).Assembly.GetType(typeof(ServiceWse).Namespace + "." + dataSetName, false, true);
            if (t != null && typeof(DataSet).IsAssignableFrom(t))
                return (DataSet)Activator.CreateInstance(t);
            return new DataSet(dataSetName);
        }

        private static DataSet ReadFile(DataSet ds, string path)
        {
            lock (StoreLock)
            {
                if (File.Exists(path))
                    ds.ReadXml(path, XmlReadMode.ReadSchema);
            }
            ds.AcceptChanges();
            return ds;
        }

        private static void WriteFile(DataSet ds, string path)
        {
            lock (StoreLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                ds.WriteXml(path, XmlWriteMode.WriteSchema);
            }
        }

        private static DataSet ReadLookup(string dataSetName) { return ReadFile(NewDataSet(dataSetName), LookupPath(dataSetName)); }
        private static DataSet ReadServer(string name) { return ReadFile(NewDataSet(name), ServerPath(name + ".xml")); }

        /// <summary>Copies the rows of src matching filter into the same-named table of dst.</summary>
        private static void CopyRows(DataSet src, DataSet dst, string table, string filter)
        {
            foreach (DataRow r in src.Tables[table].Select(filter))
                dst.Tables[table].ImportRow(r);
        }

        private static string Quote(object value)
        {
            return value is string ? "'" + ((string)value).Replace("'", "''") + "'" : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion

        #region lookup tables
        /// <summary>One row per lookup table in the data folder, stamped with its last update.</summary>
        public LookupTableControl getLookupTableControl()
        {
            LookupTableControl ltc = new LookupTableControl();
            LookupTableControl stamps = (LookupTableControl)ReadLookup(ControlName);
            foreach (string file in Directory.GetFiles(DataFolder, "*.xml").OrderBy(f => f))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (name == ControlName) continue;
                var stamp = stamps.LOOKUPTABLE_CONTROL.FindByDATA_SET_NAME(name);
                ltc.LOOKUPTABLE_CONTROL.AddLOOKUPTABLE_CONTROLRow(name, stamp != null && !stamp.IsLAST_UPDATEDNull() ? stamp.LAST_UPDATED : File.GetLastWriteTime(file));
            }
            ltc.AcceptChanges();
            return ltc;
        }

        public DateTime getLookupTableLastUpdatedTime(string dataSetName)
        {
            var row = getLookupTableControl().LOOKUPTABLE_CONTROL.FindByDATA_SET_NAME(dataSetName);
            return row == null ? DateTime.MinValue : row.LAST_UPDATED;
        }

        /// <summary>The whole lookup table; an empty one when the folder has none of that name.</summary>
        public DataSet getLookupTableByName(string dataSetName)
        {
            return ReadLookup(dataSetName);
        }

        /// <summary>
        /// Writes the client's changes into the stored table: tables with a primary key take the changed rows
        /// (added, modified, deleted), tables without one are replaced by the client's rows. The table is then
        /// stamped as updated, so every client sees it changed.
        /// </summary>
        public void updateLookupTableData(DataSet ds)
        {
            lock (StoreLock)
            {
                DataSet stored = ReadLookup(ds.DataSetName);
                foreach (DataTable t in ds.Tables)
                {
                    if (!stored.Tables.Contains(t.TableName)) stored.Tables.Add(t.Clone());
                    DataTable st = stored.Tables[t.TableName];
                    if (st.PrimaryKey.Length > 0)
                    {
                        foreach (DataRow r in t.Rows)
                        {
                            if (r.RowState == DataRowState.Unchanged) continue;
                            object[] key = st.PrimaryKey.Select(c => r[c.ColumnName, r.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current]).ToArray();
                            DataRow existing = st.Rows.Find(key);
                            if (r.RowState == DataRowState.Deleted) { if (existing != null) existing.Delete(); continue; }
                            if (existing == null) { st.ImportRow(r); continue; }
                            foreach (DataColumn c in t.Columns)
                                if (st.Columns.Contains(c.ColumnName)) existing[c.ColumnName] = r[c];
                        }
                    }
                    else
                    {
                        st.Clear();
                        foreach (DataRow r in t.Rows)
                            if (r.RowState != DataRowState.Deleted) st.ImportRow(r);
                    }
                }
                stored.AcceptChanges();
                WriteFile(stored, LookupPath(ds.DataSetName));

                LookupTableControl stamps = (LookupTableControl)ReadLookup(ControlName);
                var row = stamps.LOOKUPTABLE_CONTROL.FindByDATA_SET_NAME(ds.DataSetName);
                DateTime now = DateTime.Now;
                if (row == null)
                    stamps.LOOKUPTABLE_CONTROL.AddLOOKUPTABLE_CONTROLRow(ds.DataSetName, now);
                else
                    row.LAST_UPDATED = now > row.LAST_UPDATED ? now : row.LAST_UPDATED.AddTicks(1);
                WriteFile(stamps, LookupPath(ControlName));
            }
        }
        #endregion

        #region session and users
        public string getTimeZone()
        {
            return TimeZoneInfo.Local.ToSerializedString();
        }

        /// <summary>True when the server's time zone (from getTimeZone) is the client's.</summary>
        public static bool IsClientAndServerInTheSameTimeZoneWithRetry()
        {
            return mServerTimeZoneInfo == null || (mServerTimeZoneInfo.BaseUtcOffset == TimeZoneInfo.Local.BaseUtcOffset
                && mServerTimeZoneInfo.SupportsDaylightSavingTime == TimeZoneInfo.Local.SupportsDaylightSavingTime);
        }

        private static WebException Refusal(int code, string text)
        {
            return new WebException("The request failed with HTTP status " + code + ": " + text + ".", WebExceptionStatus.ProtocolError);
        }

        /// <summary>The Basic credentials sent for the service URL.</summary>
        private NetworkCredential SentCredential()
        {
            NetworkCredential nc = Credentials == null ? null : Credentials.GetCredential(new Uri(Url), "Basic");
            if (nc == null || string.IsNullOrEmpty(nc.UserName))
                throw Refusal(401, "Unauthorized");
            return nc;
        }

        private static string UserIdOf(NetworkCredential nc)
        {
            return string.IsNullOrEmpty(nc.Domain) ? nc.UserName : nc.UserName + "@" + nc.Domain;
        }

        /// <summary>
        /// The user's own rows of the user table: user, person, resources, groups and scheduling groups. A user
        /// who has never saved preferences gets the default ones (a preferences document with one empty GUI row).
        /// </summary>
        private static ApplicationUser UserDetail(ApplicationUser all, ApplicationUser.APPLICATION_USERRow u)
        {
            ApplicationUser one = new ApplicationUser();
            one.APPLICATION_USER.ImportRow(u);
            if (u.IsPREFERENCESNull() || u.PREFERENCES.Trim().Length == 0)
            {
                Velneto.RISr2.Lib.UserPreferencesDS defaults = new Velneto.RISr2.Lib.UserPreferencesDS();
                defaults.GUI.AddGUIRow(defaults.GUI.NewGUIRow());
                one.APPLICATION_USER[0].PREFERENCES = defaults.GetXml();
            }
            string byPerson = "PERSON_KEY = " + Quote(u.PERSON_KEY);
            CopyRows(all, one, "PERSON", byPerson);
            CopyRows(all, one, "RESOURCE_ID", byPerson);
            CopyRows(all, one, "USER_X_USER_GROUP", byPerson);
            if (!u.IsAPPLICATION_USER_KEYNull())
                CopyRows(all, one, "USER_X_MOD_SCHED_GROUP", "APPLICATION_USER_KEY = " + Quote(u.APPLICATION_USER_KEY));
            one.AcceptChanges();
            return one;
        }

        private static ApplicationUser.APPLICATION_USERRow FindUser(ApplicationUser all, string userId)
        {
            return all.APPLICATION_USER.FirstOrDefault(r => !r.IsUSERIDNull() && string.Equals(r.USERID.Trim(), userId.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Checks the Basic credentials against the stored user: a local user sends the PasswordGenerator hash,
        /// which must equal the stored PASSWORD; a domain user (user@domain) sends the password itself, which is
        /// hashed here the same way in place of the directory's check. An unknown user or a wrong password is
        /// refused with 401.
        /// </summary>
        public ApplicationUser logon()
        {
            NetworkCredential nc = SentCredential();
            ApplicationUser all = (ApplicationUser)ReadLookup("ApplicationUser");
            var u = FindUser(all, UserIdOf(nc));
            string sent = string.IsNullOrEmpty(nc.Domain) ? nc.Password : PasswordGenerator.GeneratePassword(nc.UserName, nc.Password);
            if (u == null || u.IsPASSWORDNull() || u.PASSWORD != sent)
                throw Refusal(401, "Unauthorized");
            return UserDetail(all, u);
        }

        public void logoff() { }

        public void logoffAsync() { logoff(); }

        public ApplicationUser getUserDetailByUserID(string userId)
        {
            return getUserDetailByUserID(userId, false);
        }

        /// <summary>The user's detail; an empty ApplicationUser when no such user is stored.</summary>
        public ApplicationUser getUserDetailByUserID(string userId, bool withPreferences)
        {
            ApplicationUser all = (ApplicationUser)ReadLookup("ApplicationUser");
            var u = FindUser(all, userId);
            if (u == null)
                return new ApplicationUser();
            return UserDetail(all, u);
        }
        #endregion
    }
}

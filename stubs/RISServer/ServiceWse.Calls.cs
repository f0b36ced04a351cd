// Stands in for the RIS application server (see ServiceWse.cs): translations, worklist counts, DrFirst,
// management reports, configuration files, scan documents, study details and the Speech Magic user list.
// Calls that the client makes as XxxAsync run the work on the thread pool and raise XxxCompleted on the
// caller's synchronization context, as the generated web-service proxy does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace Velneto.RISr2.Datastore.WebReference
{
    public partial class ServiceWse
    {
        public event getSiteWorklistsCountCompletedEventHandler getSiteWorklistsCountCompleted;
        public event GetDrFirstNotificationsCountCompletedEventHandler GetDrFirstNotificationsCountCompleted;
        public event GetDrFirstPortalWebPageCompletedEventHandler GetDrFirstPortalWebPageCompleted;

        /// <summary>Runs work off the caller's thread and reports its result (or error) back on the caller's context.</summary>
        private static void RunAsync<T>(Func<T> work, object userState, Action<T, Exception, object> completed)
        {
            AsyncOperation op = AsyncOperationManager.CreateOperation(userState);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                T result = default(T);
                Exception error = null;
                try { result = work(); }
                catch (Exception ex) { error = ex; }
                op.PostOperationCompleted(s => completed(result, error, userState), null);
            });
        }

        /// <summary>The stored user the sent credentials name.</summary>
        private ApplicationUser CurrentUser()
        {
            ApplicationUser all = (ApplicationUser)ReadLookup("ApplicationUser");
            var u = FindUser(all, UserIdOf(SentCredential()));
            if (u == null)
                throw Refusal(401, "Unauthorized");
            return UserDetail(all, u);
        }

        #region translations
        public string getLanguageTag(decimal languageKey, string text, string objectRef)
        {
            return getLanguageTag(languageKey, text, objectRef, null, false);
        }

        /// <summary>
        /// The LANGUAGE_TAG translation of text (or of objectRef, when given) in the language. A language that
        /// has translations but none for this text gives "&lt;text&gt;", the server's mark of a missing tag; a
        /// language with no translations at all gives the text unchanged.
        /// </summary>
        public string getLanguageTag(decimal languageKey, string text, string objectRef, Language altLanguage, bool preLogin)
        {
            Language lang = (Language)ReadLookup("Language");
            var tags = lang.LANGUAGE_TAG.Where(t => t.LANGUAGE_KEY == languageKey).ToList();
            if (tags.Count == 0)
                return text;
            string key = string.IsNullOrEmpty(objectRef) ? text : objectRef;
            var tag = tags.FirstOrDefault(t => t.OBJECT_REF == key)
                ?? tags.FirstOrDefault(t => !t.IsTEXTNull() && string.Equals(t.TEXT, text, StringComparison.OrdinalIgnoreCase));
            return tag != null && !tag.IsTRANSLATIONNull() ? tag.TRANSLATION : "<" + text + ">";
        }
        #endregion

        #region worklists
        /// <summary>The site worklist rows (Server/SiteWorklist.xml, table SITE_WORKLIST).</summary>
        private static DataTable SiteWorklist()
        {
            DataSet ds = ReadServer("SiteWorklist");
            return ds.Tables.Contains("SITE_WORKLIST") ? ds.Tables["SITE_WORKLIST"] : new DataTable("SITE_WORKLIST");
        }

        /// <summary>
        /// Counts, for each request, the worklist rows of that worklist (WORKLIST_NAME) in that section
        /// (SECTION_CODE; -1 = all sections) whose filter column holds the filter value (no filter column = all).
        /// </summary>
        public WorklistCountResponse[] getSiteWorklistsCount(WorklistCountRequest[] requests)
        {
            DataTable rows = SiteWorklist();
            return requests.Select(req => new WorklistCountResponse
            {
                WorklistCountRequestForCurrentCount = req,
                WorklistCount = rows.Rows.Cast<DataRow>().Count(r =>
                    string.Equals(Convert.ToString(r["WORKLIST_NAME"]), req.WorkListName, StringComparison.OrdinalIgnoreCase)
                    && (req.section == -1 || !rows.Columns.Contains("SECTION_CODE") || (r["SECTION_CODE"] != DBNull.Value && Convert.ToDecimal(r["SECTION_CODE"]) == req.section))
                    && (string.IsNullOrEmpty(req.FilterColumnName) || (rows.Columns.Contains(req.FilterColumnName)
                        && string.Equals(Convert.ToString(r[req.FilterColumnName], System.Globalization.CultureInfo.InvariantCulture),
                                         Convert.ToString(req.FilterColumnValue, System.Globalization.CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase))))
            }).ToArray();
        }

        public void getSiteWorklistsCountAsync(WorklistCountRequest[] requests, object userState)
        {
            RunAsync(() => getSiteWorklistsCount(requests), userState, (r, e, s) =>
                getSiteWorklistsCountCompleted?.Invoke(this, new getSiteWorklistsCountCompletedEventArgs(r, e, false, s)));
        }

        /// <summary>The site worklist row with that key, in a DataSet of one table.</summary>
        public DataSet getSiteWorklistBySiteWLKey(decimal siteWorklistKey)
        {
            DataTable rows = SiteWorklist();
            DataSet result = new DataSet("SiteWorklist");
            DataTable t = rows.Clone();
            result.Tables.Add(t);
            if (rows.Columns.Contains("SITE_WORKLIST_KEY"))
                foreach (DataRow r in rows.Select("SITE_WORKLIST_KEY = " + Quote(siteWorklistKey)))
                    t.ImportRow(r);
            return result;
        }
        #endregion

        #region DrFirst
        /// <summary>The user's prescription notifications (Server/DrFirstNotifications.xml, table NOTIFICATION: USERID, TYPE).</summary>
        private static IEnumerable<DataRow> Notifications(string userId)
        {
            DataSet ds = ReadServer("DrFirstNotifications");
            if (!ds.Tables.Contains("NOTIFICATION"))
                return Enumerable.Empty<DataRow>();
            return ds.Tables["NOTIFICATION"].Rows.Cast<DataRow>().Where(r => string.Equals(Convert.ToString(r["USERID"]), userId, StringComparison.OrdinalIgnoreCase));
        }

        public NotificationCount[] GetDrFirstNotificationsCount(string userId)
        {
            return Notifications(userId).GroupBy(r => Convert.ToString(r["TYPE"]))
                .Select(g => new NotificationCount { Type = g.Key, Count = g.Count() }).ToArray();
        }

        public void GetDrFirstNotificationsCountAsync(string userId)
        {
            RunAsync(() => GetDrFirstNotificationsCount(userId), null, (r, e, s) =>
                GetDrFirstNotificationsCountCompleted?.Invoke(this, new GetDrFirstNotificationsCountCompletedEventArgs(r, e, false, s)));
        }

        /// <summary>Writes the user's portal page for that list (pending prescriptions or refill requests) and returns its URL.</summary>
        public string GetDrFirstPortalWebPage(PortalWebPageTypes pageType, string userId)
        {
            string[] types = pageType == PortalWebPageTypes.RefillRequests ? new[] { "refill" } : new[] { "rx_need_signing", "rx_pending" };
            var items = Notifications(userId).Where(r => types.Contains(Convert.ToString(r["TYPE"])));
            string page = ServerPath(Path.Combine("DrFirst", userId + "_" + pageType + ".html"));
            Directory.CreateDirectory(Path.GetDirectoryName(page));
            File.WriteAllText(page, "<html><body><h3>" + System.Net.WebUtility.HtmlEncode(pageType + " - " + userId) + "</h3><ul>"
                + string.Concat(items.Select(r => "<li>" + System.Net.WebUtility.HtmlEncode(string.Join(" ", r.ItemArray.Select(Convert.ToString))) + "</li>"))
                + "</ul></body></html>");
            return new Uri(page).AbsoluteUri;
        }

        public void GetDrFirstPortalWebPageAsync(PortalWebPageTypes pageType, string userId)
        {
            RunAsync(() => GetDrFirstPortalWebPage(pageType, userId), null, (r, e, s) =>
                GetDrFirstPortalWebPageCompleted?.Invoke(this, new GetDrFirstPortalWebPageCompletedEventArgs(r, e, false, s)));
        }
        #endregion

        #region management reports
        /// <summary>The reports the user's groups may run, with the folders above them (ManagementReports lookup).</summary>
        public DataSet getManagementReportListForUser()
        {
            ApplicationUser user = CurrentUser();
            ManagementReports all = (ManagementReports)ReadLookup("ManagementReports");
            var groups = new HashSet<decimal>(user.USER_X_USER_GROUP.Select(g => g.USER_GROUP_KEY));
            var allowed = new HashSet<decimal>(all.MANAGMNT_REPORTS_X_USER_GROUP.Where(x => groups.Contains(x.USER_GROUP_KEY)).Select(x => x.REPORT_KEY));
            ManagementReports result = new ManagementReports();
            var keep = new HashSet<decimal>();
            foreach (var r in all.MANAGEMENT_REPORTS.Where(r => allowed.Contains(r.REPORT_NODE_KEY)))
                for (var n = r; n != null && keep.Add(n.REPORT_NODE_KEY); n = n.IsPARENT_REPORT_NODE_KEYNull() ? null : all.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(n.PARENT_REPORT_NODE_KEY)) { }
            foreach (var r in all.MANAGEMENT_REPORTS.Where(r => keep.Contains(r.REPORT_NODE_KEY)))
                result.MANAGEMENT_REPORTS.ImportRow(r);
            foreach (var x in all.MANAGMNT_REPORTS_X_USER_GROUP.Where(x => keep.Contains(x.REPORT_KEY) && groups.Contains(x.USER_GROUP_KEY)))
                result.MANAGMNT_REPORTS_X_USER_GROUP.ImportRow(x);
            result.AcceptChanges();
            return result;
        }

        /// <summary>Every report and folder of the user's file schema, with their group links (administration).</summary>
        public DataSet getManagementReportListForSchema()
        {
            decimal schema = CurrentUser().APPLICATION_USER[0].FILE_SCHEMA;
            ManagementReports all = (ManagementReports)ReadLookup("ManagementReports");
            ManagementReports result = new ManagementReports();
            CopyRows(all, result, "MANAGEMENT_REPORTS", "FILE_SCHEMA IS NULL OR FILE_SCHEMA = " + Quote(schema));
            var keys = new HashSet<decimal>(result.MANAGEMENT_REPORTS.Select(r => r.REPORT_NODE_KEY));
            foreach (var x in all.MANAGMNT_REPORTS_X_USER_GROUP.Where(x => keys.Contains(x.REPORT_KEY)))
                result.MANAGMNT_REPORTS_X_USER_GROUP.ImportRow(x);
            result.AcceptChanges();
            return result;
        }

        /// <summary>
        /// The parameters the report asks for: a report file is a configuration file of type CrystalReport, whose
        /// CONTENTS hold its parameter definitions (an XML-serialised MRParameter array); the latest version counts.
        /// An unknown report is refused with 404.
        /// </summary>
        public MRParameter[] GetMRReportParameters(string reportFile, decimal personKey, decimal sectionCode)
        {
            ConfigurationFileList all = (ConfigurationFileList)ReadLookup("ConfigurationFileList");
            var file = all.CONFIGURATION_FILE.Where(f => !f.IsNAMENull() && f.NAME == reportFile && !f.IsTYPENull() && f.TYPE == "CrystalReport")
                .OrderByDescending(f => f.IsVERSIONNull() ? 0 : f.VERSION).FirstOrDefault();
            if (file == null)
                throw Refusal(404, "Not Found (no report " + reportFile + ")");
            if (file.IsCONTENTSNull() || file.CONTENTS.Length == 0)
                return new MRParameter[0];
            using (MemoryStream ms = new MemoryStream(file.CONTENTS))
                return (MRParameter[])new XmlSerializer(typeof(MRParameter[])).Deserialize(ms);
        }

        /// <summary>The stored output of a scheduled report run (Server/ScheduledReports/&lt;schedule key&gt;\&lt;run key&gt;&lt;ext&gt;).</summary>
        public byte[] GetScheduleManagementReportFile(string relPath)
        {
            return File.ReadAllBytes(ServerPath(Path.Combine("ScheduledReports", relPath.Replace('\\', Path.DirectorySeparatorChar))));
        }
        #endregion

        #region configuration files
        /// <summary>The matching rows of the ConfigurationFileList lookup, without their contents.</summary>
        private static ConfigurationFileList ConfigurationFiles(string filter)
        {
            ConfigurationFileList result = new ConfigurationFileList();
            CopyRows(ReadLookup("ConfigurationFileList"), result, "CONFIGURATION_FILE", filter);
            foreach (var f in result.CONFIGURATION_FILE)
                f.SetCONTENTSNull();
            result.AcceptChanges();
            return result;
        }

        public ConfigurationFileList getConfigurationFileList(decimal fileSchema)
        {
            return ConfigurationFiles("FILE_SCHEMA IS NULL OR FILE_SCHEMA = " + Quote(fileSchema));
        }

        public ConfigurationFileList getConfigurationFileListByType(string type, decimal fileSchema)
        {
            return ConfigurationFiles("TYPE = " + Quote(type) + " AND (FILE_SCHEMA IS NULL OR FILE_SCHEMA = " + Quote(fileSchema) + ")");
        }

        /// <summary>Every stored version of the named file.</summary>
        public DataSet getConfigurationFileHistory(string fileName)
        {
            return ConfigurationFiles("NAME = " + Quote(fileName));
        }

        /// <summary>The contents of one version of a configuration file.</summary>
        public byte[] getConfigurationFile(string name, decimal version)
        {
            ConfigurationFileList all = (ConfigurationFileList)ReadLookup("ConfigurationFileList");
            var file = all.CONFIGURATION_FILE.FirstOrDefault(f => !f.IsNAMENull() && f.NAME == name && !f.IsVERSIONNull() && f.VERSION == version);
            if (file == null)
                throw Refusal(404, "Not Found (no configuration file " + name + " version " + version + ")");
            return file.IsCONTENTSNull() ? new byte[0] : file.CONTENTS;
        }
        #endregion

        #region scan documents
        /// <summary>Marks the patient's scanned document inactive (Server/ScanDocumentList.xml) and logs who deleted it.</summary>
        public void deleteScanDocument(decimal personKey, decimal scanDocumentKey, string description)
        {
            lock (StoreLock)
            {
                ScanDocumentList docs = (ScanDocumentList)ReadServer("ScanDocumentList");
                var row = docs.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(scanDocumentKey);
                if (row == null || row.IsPERSON_KEYNull() || row.PERSON_KEY != personKey)
                    throw new InvalidOperationException("Scan document " + scanDocumentKey + " of person " + personKey + " not found.");
                row.ACTIVE = "N";
                docs.AcceptChanges();
                WriteFile(docs, ServerPath("ScanDocumentList.xml"));
                AppendLog("ScanDocumentLog", "DELETE", description, null, personKey, scanDocumentKey, null, null);
            }
        }

        /// <summary>A stored scan document of the person, with its contents (Server/ScanDocumentDetail.xml); 500 when there is none.</summary>
        public ScanDocumentDetail getScanDocument(decimal personKey, decimal scanDocumentKey)
        {
            ScanDocumentDetail one = new ScanDocumentDetail();
            CopyRows(ReadServer("ScanDocumentDetail"), one, "SCAN_DOCUMENT", "PERSON_KEY = " + Quote(personKey) + " AND SCAN_DOCUMENT_KEY = " + Quote(scanDocumentKey));
            one.AcceptChanges();
            if (one.SCAN_DOCUMENT.Count == 0)
                throw Refusal(500, "Internal Server Error (no scan document " + scanDocumentKey + ")");
            return one;
        }

        /// <summary>Adds a row to the scanned-document print log (Server/ScanDocumentLog.xml).</summary>
        public void logScannedDocPrint(string scanDocTypeName, string description, string printerName, decimal personKey, object scanDocumentKey, decimal? orderKey, decimal? spsId, object reserved)
        {
            AppendLog("ScanDocumentLog", "PRINT " + scanDocTypeName, description, printerName, personKey, scanDocumentKey, orderKey, spsId);
        }

        private void AppendLog(string logName, string action, string description, string printer, decimal personKey, object docKey, decimal? orderKey, decimal? spsId)
        {
            lock (StoreLock)
            {
                DataSet log = ReadServer(logName);
                if (!log.Tables.Contains("LOG"))
                {
                    DataTable t = log.Tables.Add("LOG");
                    t.Columns.Add("LOGGED", typeof(DateTime));
                    t.Columns.Add("USERID", typeof(string));
                    foreach (string c in new[] { "ACTION", "DESCRIPTION", "PRINTER" }) t.Columns.Add(c, typeof(string));
                    foreach (string c in new[] { "PERSON_KEY", "SCAN_DOCUMENT_KEY", "ORDER_KEY", "SPS_ID" }) t.Columns.Add(c, typeof(decimal));
                }
                NetworkUser(out string userId);
                log.Tables["LOG"].Rows.Add(DateTime.Now, userId, action, description, printer, personKey,
                    docKey ?? DBNull.Value, (object)orderKey ?? DBNull.Value, (object)spsId ?? DBNull.Value);
                WriteFile(log, ServerPath(logName + ".xml"));
            }
        }

        private void NetworkUser(out string userId)
        {
            var nc = Credentials == null ? null : Credentials.GetCredential(new Uri(Url), "Basic");
            userId = nc == null ? null : UserIdOf(nc);
        }
        #endregion

        #region studies
        /// <summary>The procedure step with its protocol data (Server/PPSDetail.xml).</summary>
        public PPSDetail getPPSDetails(decimal ppsKey)
        {
            PPSDetail result = new PPSDetail();
            CopyRows(ReadServer("PPSDetail"), result, "PPS", "PPS_KEY = " + Quote(ppsKey));
            result.AcceptChanges();
            return result;
        }

        /// <summary>The scheduled step with its requested procedure, order, patient and protocol data (Server/*.xml).</summary>
        public DataSetContainer getSPSDetails(decimal spsId)
        {
            DataSetContainer dsc = new DataSetContainer { spsDetail = new SPSDetail(), orderDetail = new OrderDetail(), protocolDetail = new ProtocolDetail(), patientDetail = new PatientDetail() };
            SPSDetail sps = (SPSDetail)ReadServer("SPSDetail");
            CopyRows(sps, dsc.spsDetail, "SPS", "SPS_ID = " + Quote(spsId));
            foreach (var s in dsc.spsDetail.SPS.Where(s => !s.IsREQUESTED_PROCEDURE_IDNull()))
                CopyRows(sps, dsc.spsDetail, "REQUESTED_PROCEDURE", "REQUESTED_PROCEDURE_ID = " + Quote(s.REQUESTED_PROCEDURE_ID));
            OrderDetail orders = (OrderDetail)ReadServer("OrderDetail");
            foreach (var rp in dsc.spsDetail.REQUESTED_PROCEDURE.Where(r => !r.IsORDER_KEYNull()))
            {
                CopyRows(orders, dsc.orderDetail, "ORDERS", "ORDER_KEY = " + Quote(rp.ORDER_KEY));
                CopyRows(orders, dsc.orderDetail, "ORDERED_PROCEDURE_ITEM", "ORDER_KEY = " + Quote(rp.ORDER_KEY));
            }
            ProtocolDetail protocols = (ProtocolDetail)ReadServer("ProtocolDetail");
            CopyRows(protocols, dsc.protocolDetail, "CURRENT_PROTOCOL_DATA", "SPS_ID = " + Quote(spsId));
            CopyRows(protocols, dsc.protocolDetail, "HISTORY_PROTOCOL_DATA", "SPS_ID = " + Quote(spsId));
            foreach (DataSet ds in new DataSet[] { dsc.spsDetail, dsc.orderDetail, dsc.protocolDetail, dsc.patientDetail })
                ds.AcceptChanges();
            return dsc;
        }

        /// <summary>
        /// The current protocol data of the steps linked to the given ones, in one table: the other steps of the
        /// same order protocoled with the same protocol.
        /// </summary>
        public DataSet getRelatedProtocolsBySpsIDs(decimal[] spsIds)
        {
            ProtocolDetail protocols = (ProtocolDetail)ReadServer("ProtocolDetail");
            DataSet result = new DataSet("RelatedProtocols");
            DataTable t = protocols.CURRENT_PROTOCOL_DATA.Clone();
            result.Tables.Add(t);
            var protocoled = protocols.CURRENT_PROTOCOL_DATA.Where(r => !r.IsSPS_IDNull() && !r.IsORDER_KEYNull() && !r.IsPROTOCOL_KEYNull()).ToList();
            var given = protocoled.Where(r => spsIds.Contains(r.SPS_ID)).ToList();
            foreach (var r in protocoled.Where(r => !spsIds.Contains(r.SPS_ID) && given.Any(g => g.ORDER_KEY == r.ORDER_KEY && g.PROTOCOL_KEY == r.PROTOCOL_KEY)))
                t.ImportRow(r);
            return result;
        }
        #endregion

        #region users
        /// <summary>The users known to the Speech Magic server (Server/SMUsers.txt, one a line).</summary>
        public SMSERVERVALUES getSMRemoteServerValues()
        {
            string path = ServerPath("SMUsers.txt");
            return new SMSERVERVALUES { strarUsers = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray() : new string[0] };
        }

        /// <summary>Checks that the user can move to external (Vue) reporting: an unknown user fails; no warning text otherwise.</summary>
        public string ValidateVueReportingTransitionToUser(string userId)
        {
            if (getUserDetailByUserID(userId).APPLICATION_USER.Count == 0)
                throw new InvalidOperationException("Unknown user " + userId + ".");
            return string.Empty;
        }
        #endregion
    }
}

/*
 * Builds the data and the signed-in user that the report tests run against, in a new temporary
 * folder for each call. LogOn writes the user, the management report tree and its group links, the
 * report file list with its locks and parameters, and one stored run file, all as XML with schema.
 * Only then does it point RIS_DATA_FOLDER at the folder and call logon, which signs the user in.
 * Schedules builds a separate in-memory schedule dataset that the panel test loads directly.
 * ReportsTest is the base of every report test class and disposes the forms left open after each
 * test.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;

namespace RIS.Tests.Reports
{
    /// <summary>
    /// A data folder for the server replacement: user "rep" (person 700, file schema 1, group 3), the report
    /// tree below, its report files (zeta.rpt locked by person 800, alpha.rpt by person 700; no others), and a stored
    /// scheduled run. Report tree, schema 1: Finance/ (Alpha [group 3], Audit/), Zeta [group 3], Admin/ (Beta [group 9]).
    /// </summary>
    /// <summary>
    /// Base of the report tests: afterwards closes the forms they opened.
    /// </summary>
    public abstract class ReportsTest : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after each test. Every open form is disposed, including the ones a
        /// test shows but never closes.
        /// </summary>
        public void Dispose()
        {
            // The list is a copy, because disposing a form removes it from Application.OpenForms.
            foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                f.Dispose();
        }
    }

    internal static class ReportsData
    {
        public static string LogOn()
        {
            // A new GUID written without hyphens ("N") gives each call its own folder, so no data
            // carries over between tests.
            string dir = Path.Combine(Path.GetTempPath(), "ris-reports-" + Guid.NewGuid().ToString("N"));
            // The run folder is named after schedule 12, the one Schedules returns; run 345's file
            // goes in it below.
            Directory.CreateDirectory(Path.Combine(dir, "Server", "ScheduledReports", "12"));

            var users = new ApplicationUser();
            var u = users.APPLICATION_USER.NewAPPLICATION_USERRow();
            // The person key 700 is the one the file locks and the audit row below refer to, and
            // schema 1 limits the tree to schema 1 nodes.
            u.PERSON_KEY = 700; u.APPLICATION_USER_KEY = 7000; u.USERID = "rep"; u.FILE_SCHEMA = 1; u.PASSWORD = "pw";
            var prefs = new Velneto.RISr2.Lib.UserPreferencesDS();
            // A user preferences dataset with a single empty GUI row is stored as the user's
            // PREFERENCES XML.
            prefs.GUI.AddGUIRow(prefs.GUI.NewGUIRow());
            u.PREFERENCES = prefs.GetXml();
            users.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            users.PERSON.AddPERSONRow(700, "Ann", null, "Reporter", null);
            // Person 700 belongs to group 3, the group that reports 2 and 3 are linked to below.
            users.USER_X_USER_GROUP.AddUSER_X_USER_GROUPRow(700, 3);
            users.WriteXml(Path.Combine(dir, "ApplicationUser.xml"), XmlWriteMode.WriteSchema);

            var reports = new ManagementReports();
            // Arguments are key, parent (null for a root node), type (0 folder, 1 report), name,
            // file and schema.
            Node(reports, 1, null, 0, "Finance", null, 1);
            Node(reports, 2, null, 1, "Zeta", "zeta.rpt", 1);
            Node(reports, 3, 1, 1, "Alpha", "alpha.rpt", 1);
            Node(reports, 4, null, 0, "Admin", null, 1);
            Node(reports, 5, 4, 1, "Beta", "beta.rpt", 1);
            Node(reports, 6, 1, 0, "Audit", null, 1);
            // Other sits in schema 2, so the schema 1 user never sees it.
            Node(reports, 8, null, 1, "Other", "other.rpt", 2);
            reports.MANAGMNT_REPORTS_X_USER_GROUP.AddMANAGMNT_REPORTS_X_USER_GROUPRow(2, 3);
            reports.MANAGMNT_REPORTS_X_USER_GROUP.AddMANAGMNT_REPORTS_X_USER_GROUPRow(3, 3);
            // Beta is linked only to group 9, which the user is not in; this keeps it out of user
            // mode.
            reports.MANAGMNT_REPORTS_X_USER_GROUP.AddMANAGMNT_REPORTS_X_USER_GROUPRow(5, 9);
            reports.WriteXml(Path.Combine(dir, "ManagementReports.xml"), XmlWriteMode.WriteSchema);

            var files = new ConfigurationFileList();
            // zeta.rpt is locked by person 800 and takes two parameters: a date range prompted as
            // a range, and a string named IPGenerateReportPersonName.
            files.CONFIGURATION_FILE.AddCONFIGURATION_FILERow(1, "zeta.rpt", 1, "CrystalReport", 1, 800, Parameters(
                new MRParameter { Name = "Exam dates", PromptText = "Dates", ValueType = MRParameterValueType.DateRange, PromptingType = MRParameterPromptingType.Range },
                new MRParameter { Name = "IPGenerateReportPersonName", ValueType = MRParameterValueType.String }));
            // alpha.rpt is locked by the user's own person 700 and has an empty parameter list.
            files.CONFIGURATION_FILE.AddCONFIGURATION_FILERow(2, "alpha.rpt", 1, "CrystalReport", 1, 700, Parameters());
            files.WriteXml(Path.Combine(dir, "ConfigurationFileList.xml"), XmlWriteMode.WriteSchema);

            // The run file holds plain text, which the panel test compares with the viewer's
            // content.
            File.WriteAllText(Path.Combine(dir, "Server", "ScheduledReports", "12", "345.rpt"), "Zeta, scheduled run 345");

            // This is set only after every file is written, so logon below reads a complete
            // folder.
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", dir);
            RISDataStore.getInstance().Credentials = new NetworkCredential("rep", "pw");
            // The user details that logon returns become the current user for the code under test.
            UserContext.getInstance().userDetail = RISDataStore.getInstance().logon();
            return dir;
        }

        /// <summary>
        /// A null parent leaves PARENT_REPORT_NODE_KEY as DBNull, which makes the node a root node.
        /// A null file leaves CONFIGURATION_FILE_NAME unset, as for folders.
        /// </summary>
        private static void Node(ManagementReports ds, decimal key, decimal? parent, decimal type, string name, string file, decimal schema)
        {
            var r = ds.MANAGEMENT_REPORTS.NewMANAGEMENT_REPORTSRow();
            r.REPORT_NODE_KEY = key;
            if (parent.HasValue) r.PARENT_REPORT_NODE_KEY = parent.Value;
            r.REPORT_TYPE = type;
            r.NODE_NAME = name;
            if (file != null) r.CONFIGURATION_FILE_NAME = file;
            r.FILE_SCHEMA = schema;
            ds.MANAGEMENT_REPORTS.AddMANAGEMENT_REPORTSRow(r);
        }

        /// <summary>
        /// Serialises the parameters to XML bytes as an MRParameter array. With no arguments it
        /// stores an empty array, not null.
        /// </summary>
        private static byte[] Parameters(params MRParameter[] p)
        {
            using (var ms = new MemoryStream())
            {
                new XmlSerializer(typeof(MRParameter[])).Serialize(ms, p);
                return ms.ToArray();
            }
        }

        /// <summary>Schedule 12 of report Zeta (key 2) keeping 1 completed run: runs 345 (completed), 344 (completed, older), 346 (pending), 347 (failed).</summary>
        public static ScheduleManagementReport Schedules()
        {
            // The schedule is for report key 2 (Zeta) with format "Crv". The run times are offsets
            // from one base time.
            var ds = new ScheduleManagementReport();
            var s = ds.SCHEDULE_MANAGEMENT_REPORT.AddSCHEDULE_MANAGEMENT_REPORTRow(12, "Nightly", "Zeta", 2, 1, "Crv");
            DateTime t = new DateTime(2026, 5, 4, 22, 0, 0);
            // Run 345 is dated at the base time and 344 a day earlier, so 345 is the newest
            // completed run. Their statuses differ only in case.
            ds.SCHEDULE_MGMT_REPORTS.AddSCHEDULE_MGMT_REPORTSRow(345, s, t, "COMPLETED", t, t, "", t, "done");
            ds.SCHEDULE_MGMT_REPORTS.AddSCHEDULE_MGMT_REPORTSRow(344, s, t.AddDays(-1), "Completed", t, t, "", t.AddDays(-1), "done");
            ds.SCHEDULE_MGMT_REPORTS.AddSCHEDULE_MGMT_REPORTSRow(346, s, t.AddDays(1), "Pending", t, t, "", t, "");
            ds.SCHEDULE_MGMT_REPORTS.AddSCHEDULE_MGMT_REPORTSRow(347, s, t.AddDays(-2), "Failed", t, t, "", t, "no data");
            ds.SCHEDULE_MGMT_RPT_AUDIT.AddSCHEDULE_MGMT_RPT_AUDITRow(1, 2, 700, "Ann Reporter", t.AddDays(-3), "Created", "Zeta", "Nightly");
            // AcceptChanges leaves every row Unchanged, as if the rows had been read from the
            // server.
            ds.AcceptChanges();
            return ds;
        }
    }
}

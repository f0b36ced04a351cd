// Stands in for the management-report calls of the RIS application server (see ServiceWse.cs), with a plain
// renderer in place of its Crystal Reports engine. Data: the ManagementReports lookup (the report tree of every
// file schema and the user groups that may run each report); report files are CrystalReport configuration files
// (ConfigurationFileList lookup, contents under Server/ConfigurationFiles/<name>/<version>) holding the report's
// parameters as an XML-serialised MRParameter array; stored scheduled runs are
// Server/ScheduledReports/<schedule key>/<run key>.<ext>. Rendering writes the report's name and file, the run
// time, the user and the parameter values as PDF, RTF, XML or text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Velneto.RISr2.Datastore.WebReference
{
    public partial class ServiceWse
    {
        public const string ReportFileType = "CrystalReport";

        /// <summary>The report tree of the logged-on user's file schema, folders and reports, with their group links.</summary>
        public DataSet getManagementReportListForSchema()
        {
            ApplicationUser me = CurrentUser();
            DataSet all = ReadLookup("ManagementReports");
            ManagementReports list = new ManagementReports();
            CopyRows(all, list, "MANAGEMENT_REPORTS", me.APPLICATION_USER[0].IsFILE_SCHEMANull() ? "FILE_SCHEMA IS NULL" : "FILE_SCHEMA = " + Quote(me.APPLICATION_USER[0].FILE_SCHEMA));
            foreach (var r in list.MANAGEMENT_REPORTS)
                CopyRows(all, list, "MANAGMNT_REPORTS_X_USER_GROUP", "REPORT_KEY = " + Quote(r.REPORT_NODE_KEY));
            list.AcceptChanges();
            return list;
        }

        /// <summary>The reports of the schema that one of the logged-on user's groups may run, with the folders above them.</summary>
        public DataSet getManagementReportListForUser()
        {
            ApplicationUser me = CurrentUser();
            ManagementReports schema = (ManagementReports)getManagementReportListForSchema();
            HashSet<decimal> groups = new HashSet<decimal>(me.USER_X_USER_GROUP.Select(g => g.USER_GROUP_KEY));
            ManagementReports list = new ManagementReports();
            foreach (var link in schema.MANAGMNT_REPORTS_X_USER_GROUP.Where(l => groups.Contains(l.USER_GROUP_KEY)))
            {
                if (list.MANAGMNT_REPORTS_X_USER_GROUP.FindByREPORT_KEYUSER_GROUP_KEY(link.REPORT_KEY, link.USER_GROUP_KEY) == null)
                    list.MANAGMNT_REPORTS_X_USER_GROUP.ImportRow(link);
                for (var r = schema.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(link.REPORT_KEY); r != null && list.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(r.REPORT_NODE_KEY) == null;
                     r = r.IsPARENT_REPORT_NODE_KEYNull() ? null : schema.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(r.PARENT_REPORT_NODE_KEY))
                    list.MANAGEMENT_REPORTS.ImportRow(r);
            }
            list.AcceptChanges();
            return list;
        }

        /// <summary>The configuration files of a type in a file schema (or in none).</summary>
        public ConfigurationFileList getConfigurationFileListByType(string type, decimal fileSchema)
        {
            return ConfigurationFiles("TYPE = " + Quote(type) + " AND (FILE_SCHEMA IS NULL OR FILE_SCHEMA = " + Quote(fileSchema) + ")");
        }

        /// <summary>
        /// The parameters of a report file: the newest version of the CrystalReport configuration file of that
        /// name holds them as an XML-serialised MRParameter array. 404 when there is no such report.
        /// </summary>
        public MRParameter[] GetMRReportParameters(string reportFile, decimal personKey, decimal sectionCode)
        {
            var file = ConfigurationFiles("TYPE = " + Quote(ReportFileType) + " AND NAME = " + Quote(reportFile)).CONFIGURATION_FILE
                .OrderByDescending(f => f.IsVERSIONNull() ? 0 : f.VERSION).FirstOrDefault();
            if (file == null)
                throw Refusal(404, "Not Found (no report " + reportFile + ")");
            byte[] contents = getConfigurationFile(file.NAME, file.IsVERSIONNull() ? 0 : file.VERSION);
            if (contents.Length == 0)
                return new MRParameter[0];
            using (MemoryStream ms = new MemoryStream(contents))
                return (MRParameter[])new XmlSerializer(typeof(MRParameter[])).Deserialize(ms);
        }

        /// <summary>Runs a report with the given parameter values and returns the rendered file in the format asked for.</summary>
        public byte[] GetManagementReport(string reportFile, string reportName, MRParameter[] parameters, MRFormatType format)
        {
            List<string> lines = new List<string> { reportName, "Report file: " + reportFile,
                "Run at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " by " + UserIdOf(SentCredential()), "" };
            foreach (MRParameter p in parameters ?? new MRParameter[0])
                lines.Add(p.Name + ": " + string.Join(", ", (p.Values ?? new MRParameterValue[0]).Select(ValueText)));
            switch (format)
            {
                case MRFormatType.PDF: return Pdf(lines);
                case MRFormatType.RTF:
                case MRFormatType.RTF30: return Encoding.ASCII.GetBytes("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Courier New;}}\\f0 " + string.Join("\\par\n", lines.Select(l => l.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}"))) + "}");
                case MRFormatType.XML: return Encoding.UTF8.GetBytes(new System.Xml.Linq.XElement("Report", lines.Select(l => new System.Xml.Linq.XElement("Line", l))).ToString());
                default: return Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, lines));
            }
        }

        /// <summary>The stored output of a scheduled run: "&lt;schedule key&gt;\&lt;run key&gt;&lt;ext&gt;".</summary>
        public byte[] GetScheduleManagementReportFile(string relPath)
        {
            string path = ServerPath(Path.Combine("ScheduledReports", relPath.Replace('\\', Path.DirectorySeparatorChar)));
            if (!File.Exists(path))
                throw Refusal(404, "Not Found (no scheduled report " + relPath + ")");
            return File.ReadAllBytes(path);
        }

        private static string ValueText(MRParameterValue v)
        {
            MRRangeParameterValue range = v as MRRangeParameterValue;
            if (range != null)
                return Text(range.StartValue) + " .. " + Text(range.EndValue);
            return Text(((MRDiscreteParameterValue)v).Value);
        }

        private static string Text(object o)
        {
            return o is DateTime ? ((DateTime)o).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        /// <summary>A one-page PDF showing the lines in Courier.</summary>
        private static byte[] Pdf(List<string> lines)
        {
            StringBuilder text = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (string l in lines.Take(55))
                text.Append("(" + new string(l.Where(c => c < 128).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
            text.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>",
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets)
                pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}

// Stands in for the management-report calls of the RIS application server (see ServiceWse.cs), with a plain
// renderer in place of its Crystal Reports engine: report lists for the user and the schema (ManagementReports
// lookup), configuration files by type, report parameters (a report file is a CrystalReport configuration file
// whose CONTENTS hold an XML-serialised MRParameter array), stored scheduled runs
// (Server/ScheduledReports/<schedule key>/<run key><ext>), and rendering: the report's name and file, the run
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

        /// <summary>The configuration files of a type in a file schema (or in none).</summary>
        public ConfigurationFileList getConfigurationFileListByType(string type, decimal fileSchema)
        {
            return ConfigurationFiles("TYPE = " + Quote(type) + " AND (FILE_SCHEMA IS NULL OR FILE_SCHEMA = " + Quote(fileSchema) + ")");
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

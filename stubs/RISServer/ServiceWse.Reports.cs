// Stands in for the report rendering of the RIS application server (its management-report service runs the
// Crystal Reports engine): a plain renderer that writes the report's name and file, the run time, the user and
// the parameter values as PDF, RTF, XML or text. The report lists, parameters and stored runs are in
// ServiceWse.Calls.cs.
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

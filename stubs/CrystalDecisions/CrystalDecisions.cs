// Stands in for the SAP Crystal Reports runtime (CrystalDecisions.*), a report renderer that can't be had.
// Only what the management reports call: ReportDocument.Load and PrintToPrinter, CrystalReportViewer.ReportSource,
// RemoteReportSource with its web proxy, ServerFileReport.ReportPath. The viewer shows, and the printer
// gets, the text of the loaded report file instead of a rendered report layout.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
    /// <summary>A report file held on the report server.</summary>
    public class ServerFileReport
    {
        public string ReportPath { get; set; }
    }
}

namespace CrystalDecisions.ReportSource
{
    /// <summary>The web-service proxy a remote report source talks through.</summary>
    public class ReportServiceProxy : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
    }

    /// <summary>A report that is opened on the report server.</summary>
    public class RemoteReportSource
    {
        protected ReportServiceProxy m_proxy = new ReportServiceProxy();
        public CrystalDecisions.Shared.ServerFileReport Report { get; private set; }

        public RemoteReportSource(CrystalDecisions.Shared.ServerFileReport report, bool ownProxy)
        {
            Report = report;
        }
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>A report loaded from a report file; the stand-in keeps the file's text.</summary>
    public class ReportDocument : IDisposable
    {
        public string FileName { get; private set; }
        public string Content { get; private set; }

        public void Load(string filename)
        {
            Content = File.ReadAllText(filename);
            FileName = filename;
        }

        public PrintOptions PrintOptions { get; } = new PrintOptions();

        /// <summary>Prints the report's text to PrintOptions.PrinterName; pages 0 to 0 means all pages.</summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string[] lines = Content.Replace("\r\n", "\n").Split('\n');
            int next = 0;
            using (PrintDocument pd = new PrintDocument())
            using (Font font = new Font(FontFamily.GenericMonospace, 10))
            {
                pd.DocumentName = Path.GetFileName(FileName);
                pd.PrinterSettings.PrinterName = PrintOptions.PrinterName;
                pd.PrinterSettings.Copies = (short)nCopies;
                pd.PrinterSettings.Collate = collated;
                pd.PrintController = new StandardPrintController();
                pd.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    for (; next < lines.Length && y + font.Height <= e.MarginBounds.Bottom; next++, y += font.Height)
                        e.Graphics.DrawString(lines[next], font, Brushes.Black, e.MarginBounds.Left, y);
                    e.HasMorePages = next < lines.Length;
                };
                pd.Print();
            }
        }

        public void Dispose() { }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>Shows the loaded report; the stand-in shows its text read-only.</summary>
    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox mText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private object mReportSource;

        public CrystalReportViewer()
        {
            Controls.Add(mText);
        }

        public int ActiveViewIndex { get; set; }

        public object ReportSource
        {
            get { return mReportSource; }
            set
            {
                mReportSource = value;
                CrystalDecisions.CrystalReports.Engine.ReportDocument doc = value as CrystalDecisions.CrystalReports.Engine.ReportDocument;
                mText.Text = doc == null ? "" : doc.Content.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }
        }
    }
}

using System;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.DefaultPrintersManagement;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
    /// <summary>
    /// Runs management reports on the report server: asks for the parameters, has the server
    /// render the report and saves, prints or exports the result.
    /// </summary>
    public static class MgmtRptsUtils
    {
        /// <summary>The save-dialog filters, in the order of ExportFormats.</summary>
        private const string ExportFilter = "PDF|*.pdf|Crystal Report|*.rpt|Text File|*.txt|Rich Text Format|*.rtf|Microsoft Excel|*.xls|Microsoft Word|*.doc|XML Document|*.xml";
        private static readonly MRFormatType[] ExportFormats = { MRFormatType.PDF, MRFormatType.Crv, MRFormatType.TXT, MRFormatType.RTF, MRFormatType.Excel, MRFormatType.Word, MRFormatType.XML };

        /// <summary>
        /// Asks for the report's parameters, then renders it into a local file.
        /// Returns the file's path, or "" when the user cancelled or the parameters could not be read.
        /// </summary>
        public static string SaveReportToFile(string rptFile, string rptName, MRFormatType fmt)
        {
            MRParameter[] parms;
            if (!PromptForParameters(rptFile, rptName, out parms))
                return string.Empty;
            return SaveReportToFile(rptFile, rptName, parms, fmt);
        }

        /// <summary>Renders the report with the given parameter values into a local file and returns its path.</summary>
        public static string SaveReportToFile(string rptFile, string rptName, MRParameter[] parms, MRFormatType fmt)
        {
            byte[] report = RISDataStore.getInstance().GetManagementReport(rptFile, rptName, parms, fmt);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Extension(fmt));
            File.WriteAllBytes(path, report);
            return path;
        }

        /// <summary>Asks for the parameters, then the printer and copies, and prints the report there.</summary>
        public static void PrintReportWithPrompting(string rptFile, string rptName)
        {
            MRParameter[] parms;
            if (!PromptForParameters(rptFile, rptName, out parms))
                return;
            using (MgmtRprtPrinterSelectionDialog dlg = new MgmtRprtPrinterSelectionDialog(rptName))
            {
                if (dlg.ShowDialog() != DialogResult.OK || dlg.getSelectedPrinter().Length == 0)
                    return;
                Cursor.Current = Cursors.WaitCursor;
                string path = SaveReportToFile(rptFile, rptName, parms, MRFormatType.Crv);
                ReportDocument doc = new ReportDocument();
                doc.Load(path);
                doc.PrintOptions.PrinterName = dlg.getSelectedPrinter();
                doc.PrintToPrinter(dlg.getNumCopies(), true, 0, 0);
                File.Delete(path);
                RegistryUtils.setLastReportPrinter(rptName, dlg.getSelectedPrinter());
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Asks for the parameters, then a file name and format, and saves the report there.</summary>
        public static void SaveReportWithPrompting(string rptFile, string rptName)
        {
            MRParameter[] parms;
            if (!PromptForParameters(rptFile, rptName, out parms))
                return;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = ExportFilter;
                sfd.FileName = rptName;
                if (sfd.ShowDialog() != DialogResult.OK)
                    return;
                Cursor.Current = Cursors.WaitCursor;
                string path = SaveReportToFile(rptFile, rptName, parms, ExportFormats[sfd.FilterIndex - 1]);
                File.Copy(path, sfd.FileName, true);
                File.Delete(path);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The printer last used for this report, else the default printer chosen for management
        /// reports in the default-printers settings; null when neither is set.
        /// </summary>
        public static string GetPreferredPrinter(string rptName)
        {
            string printer = RegistryUtils.getLastReportPrinter(rptName);
            if (string.IsNullOrEmpty(printer))
                printer = new MgmtRptsDefaultPrinter().DefaultPrinter;
            return string.IsNullOrEmpty(printer) ? null : printer;
        }

        /// <summary>
        /// Shows the parameter dialog when the report has parameters to ask for. False when the
        /// user cancelled or the parameters could not be read.
        /// </summary>
        private static bool PromptForParameters(string rptFile, string rptName, out MRParameter[] parms)
        {
            using (MgmtReportsParameterDialog dlg = new MgmtReportsParameterDialog())
            {
                bool prompt = dlg.Initialize(rptFile, rptName);
                parms = dlg.Parameters;
                if (dlg.DialogResult == DialogResult.Abort)
                    return false;
                return !prompt || dlg.ShowDialog() == DialogResult.OK;
            }
        }

        private static string Extension(MRFormatType fmt)
        {
            switch (fmt)
            {
                case MRFormatType.Crv: return ".rpt";
                case MRFormatType.PDF: return ".pdf";
                case MRFormatType.TXT: return ".txt";
                case MRFormatType.RTF:
                case MRFormatType.RTF30: return ".rtf";
                case MRFormatType.Excel: return ".xls";
                case MRFormatType.Word: return ".doc";
                default: return ".xml";
            }
        }
    }

    /// <summary>
    /// The management reports as a printing consumer of the default-printers settings: the printer chosen
    /// there is the one a report prints to until a printer has been used for it (GetPreferredPrinter).
    /// </summary>
    public class MgmtRptsDefaultPrinter : IDefaultPrinter
    {
        public string getFactoryIdentifier()
        {
            return "Management Reports";
        }

        public string DefaultPrinter
        {
            get { return RegistryUtils.getDefaultPrinter(getFactoryIdentifier()); }
            set { RegistryUtils.setDefaultPrinter(getFactoryIdentifier(), value); }
        }
    }
}

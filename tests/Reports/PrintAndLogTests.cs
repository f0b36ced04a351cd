/*
 * Tests printing management reports: which printer is offered, that printing remembers the printer
 * used, the preview of a report for given steps, and the schedule log grids. Printer choices are
 * kept per report name through RegistryUtils.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.velvoNor.MgmtRpts;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Reports
{
    public class PrintAndLogTests : ReportsTest
    {
        [Fact]
        public void ThePrinterIsTheLastOneUsedElseTheManagementReportsDefault()
        {
            ReportsData.LogOn();
            // A new name on each run, so no earlier choice is stored for it.
            string report = "R" + Guid.NewGuid().ToString("N");
            RIS.Tests.Platform.DefaultPrintersTests.WithStoredChoice("PDF", () =>
            {
                // With nothing remembered, the stored Management Reports default applies.
                Assert.Equal("PDF", MgmtRptsUtils.GetPreferredPrinter(report));
                RegistryUtils.setLastReportPrinter(report, "Gone");
                // The last printer used wins even though no such printer is installed.
                Assert.Equal("Gone", MgmtRptsUtils.GetPreferredPrinter(report));

                // A preferred printer that is not installed: the first installed one is offered.
                var dlg = new MgmtRprtPrinterSelectionDialog(report);
                dlg.Show();
                // The dialog falls back to the first installed printer and one copy.
                Assert.Equal(PrinterSettings.InstalledPrinters[0], dlg.getSelectedPrinter());
                Assert.Equal(1, dlg.getNumCopies());
                dlg.Close();
            }, "Management Reports");
        }

        [Fact]
        public void PrintingAsksForThePrinterPrintsAndRemembersIt()
        {
            ReportsData.LogOn();
            // Clears the remembered printer for the report before printing.
            RegistryUtils.setLastReportPrinter("Alpha", "");
            // Queued before the call because the printer dialog opens inside it.
            Dialogs.Answer("OK"); // the printer dialog; Alpha has no parameters to ask for
            MgmtRptsUtils.PrintReportWithPrompting("alpha.rpt", "Alpha");
            // After printing, the printer used is remembered for the report.
            Assert.Equal(PrinterSettings.InstalledPrinters[0], RegistryUtils.getLastReportPrinter("Alpha"));
        }

        [Fact]
        public void ThePreviewShowsTheReportForTheSteps()
        {
            ReportsData.LogOn();
            // Steps 11 and 12 are passed as the values the report shows.
            var dlg = new LabelsAndReportsPreviewDLG("zeta.rpt", new ArrayList { 11m, 12m });
            dlg.Show();
            var viewer = (CrystalReportViewer)dlg.Controls[0];
            Assert.Contains("Exam dates: 11, 12", ((ReportDocument)viewer.ReportSource).Content);
            dlg.Close();
        }

        [Fact]
        public void TheScheduleLogShowsRunsAndAudit()
        {
            var log = new ScheduleReportsLogCtl(ReportsData.Schedules());
            var form = new Form();
            form.Controls.Add(log);
            form.Show();
            var runs = (UltraGrid)ReportPanelTests.Field(log, "ultraGridLog");
            var audit = (UltraGrid)ReportPanelTests.Field(log, "ultraGridAudit");
            // Four runs come from ReportsData, with the Nightly schedule first.
            Assert.Equal(4, ((DataView)runs.DataSource).Count);
            Assert.Equal("Nightly", ((DataView)runs.DataSource)[0]["SCHEDULE_NAME"]);
            Assert.Equal("Schedule Name", runs.DisplayLayout.Bands[0].Columns["SCHEDULE_NAME"].Header.Caption);
            // The key column stays in the grid but is hidden.
            Assert.True(runs.DisplayLayout.Bands[0].Columns["SCHEDULE_MGMT_REPORTS_KEY"].Hidden);
            Assert.Single(((DataView)audit.DataSource).Cast<DataRowView>());
            Assert.Equal("User", audit.DisplayLayout.Bands[0].Columns["MODIFIED_BY_PERSON"].Header.Caption);
            // The audit grid places the report name before the schedule name.
            Assert.Equal(new[] { 1, 2 }, new[] { "REPORT_NAME", "SCHEDULE_NAME" }.Select(n => audit.DisplayLayout.Bands[0].Columns[n].Header.VisiblePosition));
            form.Close();
        }
    }
}

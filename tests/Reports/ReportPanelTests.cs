/*
 * Drives the management report panel through one scenario. Each step calls the control's private
 * handlers and reads its private fields by reflection, then checks what the tab control shows.
 * After logon and loading the schedules, the test checks which scheduled runs hang under their
 * report and that they survive a tree reload. It then opens a completed run in a Crystal viewer
 * tab and a parameterless report as a PDF tab.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.MgmtRpts;
using Velneto.RISr2.velvoNor.Reporting;
using Xunit;
using Id = Velneto.RISr2.velvoNor.Controls.BaseManagementReportBrowser.NodeIdentifier;

namespace RIS.Tests.Reports
{
    public class ReportPanelTests : ReportsTest
    {
        /// <summary>
        /// Reads a non-public instance field by exact name; a wrong name makes GetField return
        /// null, so the test fails with a NullReferenceException.
        /// </summary>
        internal static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
        /// <summary>
        /// Invokes a non-public instance method by name; any exception it throws comes back wrapped
        /// in a TargetInvocationException.
        /// </summary>
        internal static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args); }

        [Fact]
        public void ScheduledRunsShowUnderTheirReportAndOpenWithTheReports()
        {
            // Must run first: it writes the data folder and signs in the user whose groups and
            // schema decide which reports the tree shows.
            ReportsData.LogOn();
            var ctl = new MngtRptCtrl { Dock = DockStyle.Fill };
            var form = new Form { Width = 900, Height = 600 };
            form.Controls.Add(ctl);
            // The form is shown so the control and the tree browser inside it get their handles
            // and load before the schedules are added.
            form.Show();
            ctl.LoadScheduledReports(ReportsData.Schedules());
            var tree = (BaseManagementReportBrowser)Field(ctl, "baseManagementReportBrowser1");
            var tabs = (UltraTabControl)Field(ctl, "utcReportView");

            // The pending run and the newest completed run (CYCLING 1), oldest first; not the failed one.
            var runs = tree.GetNodeByKey(Id.Report, 2).Nodes.Cast<UltraTreeNode>().Select(n => ((TreeNodeInfo)n.Tag).Key).ToArray();
            // Schedule 12 keeps one completed run, so 345 stays and the older 344 drops out; 346
            // is pending, and the failed 347 is not listed.
            Assert.Equal(new[] { 345m, 346m }, runs);
            // Alpha is made active, so the reload below starts from a node other than Zeta, which
            // keeps its runs and stays expanded.
            tree.ActiveNode = tree.GetNodeByKey(Id.Report, 3);
            tree.GetNodeByKey(Id.Report, 2).Expanded = true;
            tree.ReloadActiveNode(); // the runs and the expanded report stay
            Assert.Equal(2, tree.GetNodeByKey(Id.Report, 2).Nodes.Count);
            Assert.True(tree.GetNodeByKey(Id.Report, 2).Expanded);

            // A completed run (stored as Crv, status in capitals) opens in a report viewer tab.
            UltraTreeNode run = tree.GetNodeByKey(Id.ScheduledReport, 345);
            // The handler is called with run 345 active, as a real double-click would leave it.
            tree.ActiveNode = run;
            Call(ctl, "baseManagementReportBrowser1_ScheduleReportNodeDoubleClick", tree, new NodeEventArgs(run));
            var viewer = (CrystalReportViewer)tabs.SelectedTab.TabPage.Controls[0];
            // The viewer's content is the text LogOn wrote to ScheduledReports/12/345.rpt, with 12
            // being the schedule key.
            Assert.Equal("Zeta, scheduled run 345", ((ReportDocument)viewer.ReportSource).Content);

            // A report without parameters is rendered by the server and shown as PDF.
            tree.ActiveNode = tree.GetNodeByKey(Id.Report, 3);
            // Alpha's file, alpha.rpt, was stored with an empty parameter list, so no prompt
            // stands between the click and the server render.
            Call(ctl, "cmnuReportsPDFView_Click", null, EventArgs.Empty);
            var pdf = (IPDFViewer)tabs.SelectedTab.TabPage.Controls[0];
            // The viewer's FileName property is read by reflection; the file must begin with the
            // PDF header "%PDF".
            Assert.StartsWith("%PDF", System.IO.File.ReadAllText((string)pdf.GetType().GetProperty("FileName").GetValue(pdf)));
            form.Close();
        }
    }
}

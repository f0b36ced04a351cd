/*
 * Pairs a tree of management reports in the left split panel with a tab control on the right,
 * where each opened report gets its own viewer tab. Right-clicking the tree first selects the node
 * under the cursor, so the menu handlers can read that node's row from ActiveDatarow and hand its
 * configuration file and node name to MgmtRptsUtils to render, print or export. Double-clicking a
 * report node runs the action named in GUIConfiguration. Double-clicking a scheduled run downloads
 * its stored file through the data store proxy into a temporary file, which is shown in a tab or
 * saved, then deleted. The tabCount counter supplies the key for every new tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabControl;

using Velneto.RISr2.Lib.ApplicationServer;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Reporting;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.ControlIntercept;
using System.IO;
using System.Threading;
using System.Security.Principal;
using CrystalDecisions.CrystalReports.Engine;
using System.Collections.Generic;

namespace Velneto.RISr2.velvoNor.MgmtRpts {
    /// <summary>
    /// User control that browses management reports and shows them in tabs.
    /// </summary>
    public class MngtRptCtrl : System.Windows.Forms.UserControl {
        #region Instance Variables
        /// <summary>
        /// Tree of reports and scheduled runs; its ActiveDatarow is the source of every menu and
        /// double-click action here.
        /// </summary>
        private Velneto.RISr2.velvoNor.Controls.BaseManagementReportBrowser baseManagementReportBrowser1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ContextMenuStrip cmnuReports;
        private System.Windows.Forms.ToolStripMenuItem pdfViewReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmnuReportsRun;
        private System.Windows.Forms.ToolStripMenuItem printReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveReportToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmnuTab;
        private System.Windows.Forms.ToolStripMenuItem cmnuTabClose;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl utcReportView;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Globalization.CultureInfo m_CI = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        /// <summary>
        /// Supplies ManagementReportDefualtDoubleClick, which decides what a double-click on a
        /// report node does.
        /// </summary>
        private GUIConfiguration config = GUIConfiguration.getInstance();
        /// <summary>
        /// Key for the next report tab, raised by one per tab opened ("0", "1", "2", ...); closing
        /// a tab never lowers it, so keys stay distinct.
        /// </summary>
        private int tabCount = 0;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Translation runs after InitializeComponent because the designer assigns the menu texts
        /// there; translating earlier would be overwritten.
        /// </summary>
        public MngtRptCtrl() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.pdfViewReportToolStripMenuItem.Text = GUIIntercept.ApplyTranslation(this.pdfViewReportToolStripMenuItem.Text);
            this.cmnuReportsRun.Text = GUIIntercept.ApplyTranslation(this.cmnuReportsRun.Text);
            this.printReportToolStripMenuItem.Text = GUIIntercept.ApplyTranslation(this.printReportToolStripMenuItem.Text);
            this.saveReportToolStripMenuItem.Text = GUIIntercept.ApplyTranslation(this.saveReportToolStripMenuItem.Text);
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Reads the user ID held by the UserContext singleton.
        /// </summary>
        public string getLoggedUser() {
            UserContext uc = UserContext.getInstance();
            return uc.userID;
        }

        /// <summary>
        /// Will return the first and last name of the user login thru connection setting
        /// dialog
        /// </summary>
        /// <returns></returns>
        public string getUserName() {
            // Fills the ApplicationUser dataset with the rows whose USERID matches the logged
            // user, then joins the first PERSON row's FIRST_NAME and LAST_NAME with one space; it
            // expects the lookup to produce at least one PERSON row.
            string userId = getLoggedUser();
            ApplicationUser dsApplicationUser = new ApplicationUser();
            RISDataStore.getInstance().getLookupTable(dsApplicationUser, dsApplicationUser.APPLICATION_USER,
                                                      dsApplicationUser.APPLICATION_USER.USERIDColumn, userId);
            return dsApplicationUser.PERSON[0].FIRST_NAME + " " + dsApplicationUser.PERSON[0].LAST_NAME;

        }
        #endregion
        #region Private Methods - UI Events
        /// <summary>
        /// Renders the active report in Crv format to a cached file and opens it in a Crystal
        /// viewer tab; an empty path from SaveReportToFile means no file was produced, so no tab is
        /// added.
        /// </summary>
        private void cmnuReportsPreview_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            ManagementReports.MANAGEMENT_REPORTSRow thisRow = this.baseManagementReportBrowser1.ActiveDatarow as ManagementReports.MANAGEMENT_REPORTSRow;
            string strReportCachedPath = MgmtRptsUtils.SaveReportToFile(thisRow.CONFIGURATION_FILE_NAME, thisRow.NODE_NAME, MRFormatType.Crv);
            if (strReportCachedPath != string.Empty) {
                ShowReportAsRPT(strReportCachedPath, thisRow.NODE_NAME);
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same flow as the Crystal preview but in PDF format, opened in a PDF viewer tab.
        /// </summary>
        private void cmnuReportsPDFView_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            ManagementReports.MANAGEMENT_REPORTSRow thisRow = this.baseManagementReportBrowser1.ActiveDatarow as ManagementReports.MANAGEMENT_REPORTSRow;
            string strReportCachedPath = MgmtRptsUtils.SaveReportToFile(thisRow.CONFIGURATION_FILE_NAME, thisRow.NODE_NAME, MRFormatType.PDF);
            if (strReportCachedPath != string.Empty) {
                ShowReportAsPDF(strReportCachedPath, thisRow.NODE_NAME);
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Hit-tests the cursor against the tree and makes that node active and selected, so the
        /// item handlers act on the node that was right-clicked rather than the one selected
        /// earlier.
        /// </summary>
        private void cmnuReports_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            Point pt = this.baseManagementReportBrowser1.PointToClient(Cursor.Position);
            // Disabled up front so it is only enabled again once the node is confirmed to be a
            // report.
            cmnuReportsRun.Enabled = false;
            UltraTreeNode node = this.baseManagementReportBrowser1.GetNodeFromPoint(pt);
            if (node != null) {
                this.baseManagementReportBrowser1.ActiveNode = node;
                this.baseManagementReportBrowser1.ActiveNode.Selected = true;
                // Any node that is not a report, or empty space, cancels the whole menu, so Print,
                // Export and PDF view can only run against a report row.
                if (this.baseManagementReportBrowser1.GetNodeId(node) == BaseManagementReportBrowser.NodeIdentifier.Report) {
                    cmnuReportsRun.Enabled = true;
                } else {
                    e.Cancel = true;
                }
            } else {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Removes whichever tab is selected; cmnuTab_Opening has already moved the selection to
        /// the tab under the cursor.
        /// </summary>
        private void cmnuTabClose_Click(object sender, System.EventArgs e) {
            this.utcReportView.Tabs.Remove(this.utcReportView.SelectedTab);
        }

        /// <summary>
        /// With no selected tab there is no tab to close, and SelectedTab is also the route to the
        /// TabFromPoint hit test, so the menu is cancelled.
        /// </summary>
        private void cmnuTab_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            if (this.utcReportView.SelectedTab != null) {
                Point pt = this.utcReportView.PointToClient(Cursor.Position);
                UltraTab tab = this.utcReportView.SelectedTab.TabControl.TabFromPoint(pt);
                if (tab != null) {
                    this.utcReportView.SelectedTab = tab;
                } else {
                    e.Cancel = true;
                }
            } else {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Hands the active report to MgmtRptsUtils, which handles the printing and any prompting.
        /// </summary>
        private void cmnuReportsPrint_Click(object sender, System.EventArgs e) {
            ManagementReports.MANAGEMENT_REPORTSRow thisRow = this.baseManagementReportBrowser1.ActiveDatarow as ManagementReports.MANAGEMENT_REPORTSRow;
            MgmtRptsUtils.PrintReportWithPrompting(thisRow.CONFIGURATION_FILE_NAME,thisRow.NODE_NAME);
        }

        /// <summary>
        /// Hands the active report to MgmtRptsUtils for export, prompting as it needs.
        /// </summary>
        private void cmnuReportsSave_Click(object sender, System.EventArgs e) {
            ManagementReports.MANAGEMENT_REPORTSRow thisRow = this.baseManagementReportBrowser1.ActiveDatarow as ManagementReports.MANAGEMENT_REPORTSRow;
            MgmtRptsUtils.SaveReportWithPrompting(thisRow.CONFIGURATION_FILE_NAME, thisRow.NODE_NAME);
        }

        /// <summary>
        /// The configured value must be exactly "PDF" or "CRV", compared case-sensitively; any
        /// other value makes the double-click do nothing.
        /// </summary>
        private void baseManagementReportBrowser1_ReportNodeDoubleClick(object sender, NodeEventArgs e) {
            string doubleClickAction = config.ManagementReportDefualtDoubleClick;
            if (doubleClickAction.Equals("PDF"))
                cmnuReportsPDFView_Click(sender, e);
            else if (doubleClickAction.Equals("CRV"))
                cmnuReportsPreview_Click(sender, e);
        }

        /// <summary>
        /// Downloads and opens a finished scheduled run; the file format comes from the parent
        /// SCHEDULE_MANAGEMENT_REPORT row.
        /// </summary>
        private void baseManagementReportBrowser1_ScheduleReportNodeDoubleClick(object sender, NodeEventArgs e) {
            ScheduleManagementReport.SCHEDULE_MGMT_REPORTSRow thisRow = this.baseManagementReportBrowser1.ActiveDatarow as ScheduleManagementReport.SCHEDULE_MGMT_REPORTSRow;
            // Only runs whose STATUS parses to Completed are fetched; other runs do nothing on
            // double-click. STATUS is read ignoring case, as the tree reads it.
            if ((AppServTaskStatus)Enum.Parse(typeof(AppServTaskStatus), thisRow.STATUS, true) == AppServTaskStatus.Completed) {
                // ext is the file extension of the stored output; filter is the save-dialog filter
                // and stays empty for Crv and PDF, which open in tabs instead of being saved.
                string ext = string.Empty;
                string filter = string.Empty;
                // FORMAT is parsed case-sensitively here; a member not listed falls to default and
                // leaves ext empty.
                switch ((MRFormatType)Enum.Parse(typeof(MRFormatType), thisRow.SCHEDULE_MANAGEMENT_REPORTRow.FORMAT)) {
                    case MRFormatType.Crv:
                        ext += ".rpt";
                        break;
                    case MRFormatType.PDF:
                        ext += ".pdf";
                        break;
                    case MRFormatType.TXT:
                        ext += ".txt";
                        filter = "Text File|*.txt";
                        break;
                    case MRFormatType.RTF:
                    case MRFormatType.RTF30:
                        ext += ".rtf";
                        filter = "Rich Text Format|*.rtf";
                        break;
                    case MRFormatType.Excel:
                        ext += ".xls";
                        filter = "Microsoft Excel|*.xls";
                        break;
                    case MRFormatType.Word:
                        ext += ".doc";
                        filter = "Microsoft Word|*.doc";
                        break;
                    case MRFormatType.XML:
                        ext += ".xml";
                        filter = "XML Document|*.xml";
                        break;
                    default:
                        break;
                }
                // The data store singleton is cast to the web service proxy to reach the
                // scheduled-report file call.
                ServiceWse proxy = (ServiceWse)RISDataStore.getInstance();
                // Server path is the schedule key and run key joined as a path plus the extension;
                // for schedule key 12, run key 34 and PDF it is "12\34.pdf".
                byte[] btarray = proxy.GetScheduleManagementReportFile(Path.Combine(thisRow.SCHEDULE_MANAGEMENT_REPORT_KEY.ToString(), thisRow.SCHEDULE_MGMT_REPORTS_KEY.ToString()) + ext);
                // The temporary file is created by FileMode.Create and carries the format's
                // extension, so the report engine sees a .rpt file for the Crystal format.
                string tmpFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + ext;
                // The stream is written in full and closed before any viewer or copy reads the
                // file.
                FileStream fs = new FileStream(tmpFilePath, FileMode.Create, FileAccess.Write);
                fs.Write(btarray, 0, btarray.Length);
                fs.Close();

                // Crv and PDF open in a viewer tab captioned with the report name and run time;
                // every other listed format goes to a save dialog using the filter chosen above.
                switch ((MRFormatType)Enum.Parse(typeof(MRFormatType), thisRow.SCHEDULE_MANAGEMENT_REPORTRow.FORMAT)) {
                    case MRFormatType.Crv:
                        ShowReportAsRPT(tmpFilePath, thisRow.SCHEDULE_MANAGEMENT_REPORTRow.REPORT_NAME + " at " + thisRow.RUN_TIME.ToShortDateString() + " " + thisRow.RUN_TIME.ToShortTimeString());
                        break;
                    case MRFormatType.PDF:
                        ShowReportAsPDF(tmpFilePath, thisRow.SCHEDULE_MANAGEMENT_REPORTRow.REPORT_NAME + " at " + thisRow.RUN_TIME.ToShortDateString() + " " + thisRow.RUN_TIME.ToShortTimeString());
                        break;
                    case MRFormatType.RTF:
                    case MRFormatType.Word:
                    case MRFormatType.Excel:
                    case MRFormatType.TXT:
                    case MRFormatType.RTF30:
                    case MRFormatType.XML:
                        SaveReportAs(tmpFilePath, filter);
                        break;
                }
                // Removes the temporary copy once it has been shown or saved.
                File.Delete(tmpFilePath);
            }
        }

        /// <summary>
        /// Loads the file into a new ReportDocument, binds it to a new viewer and lets the overload
        /// place the viewer in a tab.
        /// </summary>
        private void ShowReportAsRPT(string fileName, string caption) {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            CrystalDecisions.CrystalReports.Engine.ReportDocument reportDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            reportDoc.Load(fileName);
            crystalReportViewer1.ReportSource = reportDoc;
            ShowReportAsRPT(crystalReportViewer1, caption);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds a tab keyed by tabCount and captioned by the caller, selects it, then docks the
        /// viewer to fill the tab page.
        /// </summary>
        private void ShowReportAsRPT(CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer, string caption) {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            UltraTab reportTab = this.utcReportView.Tabs.Add(tabCount.ToString(), caption);
            tabCount++;
            this.utcReportView.SelectedTab = reportTab;
            reportTab.TabPage.Controls.Add(crystalReportViewer);
            crystalReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            crystalReportViewer.Focus();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The viewer comes from PDFViewerFactory and opens the file before its tab is created; its
        /// control is then docked to fill the new tab, which is keyed by tabCount like the Crystal
        /// tabs.
        /// </summary>
        private void ShowReportAsPDF(string fileName, string caption) {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            IPDFViewer ucPDFViewer = PDFViewerFactory.GetPDFViewer();
            ucPDFViewer.Open(fileName);
            UltraTab tabPDFViewer = this.utcReportView.Tabs.Add(tabCount.ToString(), caption);
            tabCount++;
            this.utcReportView.SelectedTab = tabPDFViewer;
            Control ctrl = ucPDFViewer.GetControl();
            tabPDFViewer.TabPage.Controls.Add(ctrl);
            ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
            ctrl.Focus();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The second argument is a dialog filter such as "Text File|*.txt"; on OK the file is
        /// copied over any existing target, and on cancel nothing is copied.
        /// </summary>
        private void SaveReportAs(string fileName, string ext) {
            System.Windows.Forms.SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = ext;

            if (sfd.ShowDialog() == DialogResult.OK) {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                File.Copy(fileName, sfd.FileName, true);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Passes the scheduled-run dataset to the tree, which builds the nodes that the scheduled
        /// double-click handler reads.
        /// </summary>
        public void LoadScheduledReports(Velneto.RISr2.Datastore.WebReference.ScheduleManagementReport p_dsScheduleMgmtRpt) {
            this.baseManagementReportBrowser1.LoadScheduledReports(p_dsScheduleMgmtRpt);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The components container owns both context menus, since they were created with it,
            // so disposing it releases them.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.baseManagementReportBrowser1 = new Velneto.RISr2.velvoNor.Controls.BaseManagementReportBrowser();
            this.cmnuReports = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmnuReportsRun = new System.Windows.Forms.ToolStripMenuItem();
            this.printReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfViewReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utcReportView = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.cmnuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmnuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cmnuReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utcReportView)).BeginInit();
            this.cmnuTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.baseManagementReportBrowser1);
            this.splitContainer1.Panel1MinSize = 75;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AccessibleName = "";
            this.splitContainer1.Panel2.Controls.Add(this.utcReportView);
            this.splitContainer1.Size = new System.Drawing.Size(845, 535);
            this.splitContainer1.SplitterDistance = 272;
            this.splitContainer1.TabIndex = 0;
            // 
            // baseManagementReportBrowser1
            // 
            this.baseManagementReportBrowser1.ActiveNode = null;
            this.baseManagementReportBrowser1.AllowDelete = false;
            this.baseManagementReportBrowser1.ContextMenuStrip = this.cmnuReports;
            this.baseManagementReportBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseManagementReportBrowser1.IsEditable = true;
            this.baseManagementReportBrowser1.Location = new System.Drawing.Point(0, 0);
            this.baseManagementReportBrowser1.Margin = new System.Windows.Forms.Padding(4);
            this.baseManagementReportBrowser1.Name = "baseManagementReportBrowser1";
            this.baseManagementReportBrowser1.Size = new System.Drawing.Size(272, 535);
            this.baseManagementReportBrowser1.TabIndex = 51;
            this.baseManagementReportBrowser1.UserMode = true;
            this.baseManagementReportBrowser1.ReportNodeDoubleClick += new Velneto.RISr2.velvoNor.Controls.BaseManagementReportBrowser.NodeDoubleClickEventHandler(this.baseManagementReportBrowser1_ReportNodeDoubleClick);
            this.baseManagementReportBrowser1.ScheduleReportNodeDoubleClick += new Velneto.RISr2.velvoNor.Controls.BaseManagementReportBrowser.NodeDoubleClickEventHandler(this.baseManagementReportBrowser1_ScheduleReportNodeDoubleClick);
            // 
            // cmnuReports
            // 
            this.cmnuReports.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pdfViewReportToolStripMenuItem,
            this.cmnuReportsRun,
            this.printReportToolStripMenuItem,
            this.saveReportToolStripMenuItem});
            this.cmnuReports.Name = "contextMenuStrip1";
            this.cmnuReports.ShowItemToolTips = false;
            this.cmnuReports.Size = new System.Drawing.Size(124, 70);
            this.cmnuReports.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuReports_Opening);
            // 
            // cmnuReportsRun
            // 
            this.cmnuReportsRun.Name = "cmnuReportsRun";
            this.cmnuReportsRun.Size = new System.Drawing.Size(123, 22);
            this.cmnuReportsRun.Text = "View at Crystal Report Viewer";
            this.cmnuReportsRun.Click += new System.EventHandler(this.cmnuReportsPreview_Click);
            // 
            // printReportToolStripMenuItem
            // 
            this.printReportToolStripMenuItem.Name = "printReportToolStripMenuItem";
            this.printReportToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.printReportToolStripMenuItem.Text = "Print";
            this.printReportToolStripMenuItem.Click += new System.EventHandler(this.cmnuReportsPrint_Click);
            // 
            // saveReportToolStripMenuItem
            // 
            this.saveReportToolStripMenuItem.Name = "saveReportToolStripMenuItem";
            this.saveReportToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveReportToolStripMenuItem.Text = "Export";
            this.saveReportToolStripMenuItem.Click += new System.EventHandler(this.cmnuReportsSave_Click);
            // 
            // pdfViewReportToolStripMenuItem
            // 
            this.pdfViewReportToolStripMenuItem.Name = "pdfViewReportToolStripMenuItem";
            this.pdfViewReportToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.pdfViewReportToolStripMenuItem.Text = "View as PDF";
            this.pdfViewReportToolStripMenuItem.Click += new System.EventHandler(this.cmnuReportsPDFView_Click);
            // 
            // utcReportView
            // 
            this.utcReportView.AllowTabMoving = true;
            this.utcReportView.ContextMenuStrip = this.cmnuTab;
            this.utcReportView.Controls.Add(this.ultraTabSharedControlsPage1);
            this.utcReportView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utcReportView.Location = new System.Drawing.Point(0, 0);
            this.utcReportView.Name = "utcReportView";
            this.utcReportView.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.utcReportView.ShowTabListButton = Infragistics.Win.DefaultableBoolean.True;
            this.utcReportView.Size = new System.Drawing.Size(569, 535);
            this.utcReportView.TabIndex = 52;
            this.utcReportView.ShowPartialTabs = Infragistics.Win.DefaultableBoolean.False;
            this.utcReportView.TextRenderingMode = Infragistics.Win.TextRenderingMode.ClearTypeGridFit;
            this.utcReportView.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.utcReportView.UseHotTracking = Infragistics.Win.DefaultableBoolean.False;
            this.utcReportView.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio2005;
            // 
            // cmnuTab
            // 
            this.cmnuTab.AccessibleName = "";
            this.cmnuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuTabClose});
            this.cmnuTab.Name = "cmnuTab";
            this.cmnuTab.Size = new System.Drawing.Size(153, 48);
            this.cmnuTab.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuTab_Opening);
            // 
            // cmnuTabClose
            // 
            this.cmnuTabClose.Name = "cmnuTabClose";
            this.cmnuTabClose.Size = new System.Drawing.Size(152, 22);
            this.cmnuTabClose.Text = "Close";
            this.cmnuTabClose.Click += new System.EventHandler(this.cmnuTabClose_Click);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(565, 512);
            // 
            // MngtRptCtrl
            // 
            this.AccessibleName = "UI.Misc.MgtReports.Viewer.OpenForm";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MngtRptCtrl";
            this.Size = new System.Drawing.Size(845, 535);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.cmnuReports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utcReportView)).EndInit();
            this.cmnuTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

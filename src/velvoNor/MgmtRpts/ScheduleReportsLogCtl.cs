/*
 * Shows a schedule-management-report dataset in two grids, stacked in a horizontally split
 * container: report runs on top and audit entries below. The dataset arrives through the
 * constructor or ReLoadData and is held in m_dsSMR, which both load methods read. Each load binds
 * a grid to a DataView sorted on LAST_UPDATED, hides key columns, sets date formats, and passes
 * each visible column to FormatUltraGridColumn for its position, translated caption and width. The
 * grids are first filled in the Load handler, so a dataset must be set before the control is
 * shown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.Datastore.WebReference;
namespace Velneto.RISr2.velvoNor.MgmtRpts
{
	/// <summary>
	/// Summary description for ScheduleReportsLogCtl.
	/// </summary>
	public class ScheduleReportsLogCtl : UserControl
    {
        SplitContainer splitScheduleReports;
        /// <summary>
        /// Dataset read by both load methods. It is null until the constructor runs, and ReLoadData
        /// replaces it outright. The load methods use it without a null check.
        /// </summary>
        private ScheduleManagementReport m_dsSMR = null;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridLog;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridAudit;
        private Infragistics.Win.Misc.UltraGroupBox grpGridLog;
        private Infragistics.Win.Misc.UltraGroupBox grpGridAudit;
        private System.ComponentModel.IContainer components = null;


        #region [Constructor]
		/// <summary>
		/// Constructor
		/// </summary>
		public ScheduleReportsLogCtl(ScheduleManagementReport dsSMR)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Only stores the dataset. Binding waits for the Load handler, where the grids and
            // group boxes are fully built.
            m_dsSMR = dsSMR;
        }
        #endregion

        #region [Event Handlers]
        private void ScheduleReportsLogCtl_Load(object sender, EventArgs e)
        {
            // The group-box titles are translated once here. ReLoadData does not touch them.
            grpGridLog.Text     = GUIIntercept.ApplyTranslation("Log",true);
            grpGridAudit.Text   = GUIIntercept.ApplyTranslation("Audit",true);
           
            LoadScheduleReportData();
            LoadScheduleAuditData();
        }
        #endregion

        #region [Private methods]
        /// <summary>
        /// Swaps in a new dataset and rebinds both grids. A caller can use this to refresh the
        /// control after it has loaded, without recreating it.
        /// </summary>
        public void ReLoadData(ScheduleManagementReport dsSMR)
        {
            m_dsSMR = dsSMR;
            LoadScheduleReportData();
            LoadScheduleAuditData();
        }

        private void LoadScheduleAuditData()
        {
            // An empty filter keeps every current, non-deleted row. A sort string that is just a
            // column name orders rows ascending, oldest LAST_UPDATED first.
            DataView dataView = new DataView(m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT,
                                             string.Empty,
                                             m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.LAST_UPDATEDColumn.ColumnName,
                                             DataViewRowState.CurrentRows);

            ultraGridAudit.DataSource = dataView;

            // Columns are hidden by name after DataSource is assigned, because the band's columns
            // come from the bound view.
            ultraGridAudit.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.SCHEDULE_MGMT_RPT_AUDIT_KEYColumn.ColumnName].Hidden = true;
            ultraGridAudit.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.REPORT_NODE_KEYColumn.ColumnName].Hidden              = true;
            ultraGridAudit.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.MODIFIED_BYColumn.ColumnName].Hidden                   = true;
            // The "G" format shows the general date and time pattern of the current culture: short
            // date followed by long time.
            ultraGridAudit.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.LAST_UPDATEDColumn.ColumnName].Style                   = ColumnStyle.DateTimeWithoutDropDown;
            ultraGridAudit.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.LAST_UPDATEDColumn.ColumnName].Format                  = "G";

            // The positions 0 to 4 set the left-to-right order of the visible audit columns.
            FormatUltraGridColumn(ultraGridAudit, m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.EVENTColumn.ColumnName,          "Event",            0);
            FormatUltraGridColumn(ultraGridAudit, m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.REPORT_NAMEColumn.ColumnName,     "Report Name",      1);
            FormatUltraGridColumn(ultraGridAudit, m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.SCHEDULE_NAMEColumn.ColumnName,   "Schedule Name",    2);
            FormatUltraGridColumn(ultraGridAudit, m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.LAST_UPDATEDColumn.ColumnName,    "Date & Time",      3);
            FormatUltraGridColumn(ultraGridAudit, m_dsSMR.SCHEDULE_MGMT_RPT_AUDIT.MODIFIED_BY_PERSONColumn.ColumnName,  "User",           4);
        }

        /// <summary>
        /// On the first call, adds two expression columns that the DataTable computes from the
        /// parent row reached through relation SCHEDULE_MGMT_REPORTS_FK1. The Contains checks stop
        /// a later call on the same dataset from adding them twice. A new dataset passed to
        /// ReLoadData gets the columns again.
        /// </summary>
        private void LoadScheduleReportData()
		{
            // add columns for schedulename and reportname
            if (!m_dsSMR.SCHEDULE_MGMT_REPORTS.Columns.Contains("SCHEDULE_NAME"))
                m_dsSMR.SCHEDULE_MGMT_REPORTS.Columns.Add("SCHEDULE_NAME", m_dsSMR.SCHEDULE_MANAGEMENT_REPORT.NAMEColumn.DataType, "parent(SCHEDULE_MGMT_REPORTS_FK1).NAME");
            // Both added columns take the data type of the parent NAME column.
            if (!m_dsSMR.SCHEDULE_MGMT_REPORTS.Columns.Contains("REPORT_NAME"))
                m_dsSMR.SCHEDULE_MGMT_REPORTS.Columns.Add("REPORT_NAME", m_dsSMR.SCHEDULE_MANAGEMENT_REPORT.NAMEColumn.DataType, "parent(SCHEDULE_MGMT_REPORTS_FK1).REPORT_NAME");

            // Same view setup as the audit grid: all current rows, ascending by LAST_UPDATED.
            DataView dataView = new DataView(m_dsSMR.SCHEDULE_MGMT_REPORTS,
                                            string.Empty,
                                            m_dsSMR.SCHEDULE_MGMT_REPORTS.LAST_UPDATEDColumn.ColumnName,
											DataViewRowState.CurrentRows);

            ultraGridLog.DataSource = dataView;

            // Key columns and the start, end and report columns are kept out of view. They remain
            // in the bound data.
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.SCHEDULE_MGMT_REPORTS_KEYColumn.ColumnName].Hidden    = true;
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.SCHEDULE_MANAGEMENT_REPORT_KEYColumn.ColumnName].Hidden = true;
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.START_TIMEColumn.ColumnName].Hidden = true;
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.END_TIMEColumn.ColumnName].Hidden   = true;
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.REPORTColumn.ColumnName].Hidden      = true;

            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.RUN_TIMEColumn.ColumnName].Style  = ColumnStyle.DateTimeWithoutDropDown;
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.RUN_TIMEColumn.ColumnName].Format = "G";

            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.LAST_UPDATEDColumn.ColumnName].Style  = ColumnStyle.DateTimeWithoutDropDown;
            ultraGridLog.DisplayLayout.Bands[0].Columns[m_dsSMR.SCHEDULE_MGMT_REPORTS.LAST_UPDATEDColumn.ColumnName].Format = "G";

            FormatUltraGridColumn(ultraGridLog, m_dsSMR.SCHEDULE_MGMT_REPORTS.STATUSColumn.ColumnName,     "Status",           0);
            // These literal names must match the expression columns added at the top of this
            // method.
            FormatUltraGridColumn(ultraGridLog, "SCHEDULE_NAME",                                            "Schedule Name",    1);
            FormatUltraGridColumn(ultraGridLog, "REPORT_NAME",                                              "Report Name",      2);
            FormatUltraGridColumn(ultraGridLog, m_dsSMR.SCHEDULE_MGMT_REPORTS.RUN_TIMEColumn.ColumnName,    "Run Time",         3);
            FormatUltraGridColumn(ultraGridLog, m_dsSMR.SCHEDULE_MGMT_REPORTS.LAST_UPDATEDColumn.ColumnName,"Date & Time",      4);
            FormatUltraGridColumn(ultraGridLog, m_dsSMR.SCHEDULE_MGMT_REPORTS.MESSAGEColumn.ColumnName,     "Message",          5);
		}

        /// <summary>
        /// Sets the column's visible position, its translated caption and a left-aligned header.
        /// The width can only grow: if the current width is 80 and the computed auto-size width is
        /// 120, the column becomes 120; if the current width is 150, it stays at 150.
        /// </summary>
        private void FormatUltraGridColumn(UltraGrid grid, string strColumnName, string strCaption, int pos)
        {
            grid.DisplayLayout.Bands[0].Columns[strColumnName].Header.VisiblePosition       = pos;
            grid.DisplayLayout.Bands[0].Columns[strColumnName].Header.Caption               = GUIIntercept.ApplyTranslation(strCaption);
            grid.DisplayLayout.Bands[0].Columns[strColumnName].Header.Appearance.TextHAlign = HAlign.Left;

            // The second argument is true, so the header caption is included in the computed
            // width.
            int colWidth = grid.DisplayLayout.Bands[0].Columns[strColumnName].CalculateAutoResizeWidth(PerformAutoSizeType.None, true);
            if (grid.DisplayLayout.Bands[0].Columns[strColumnName].Width < colWidth)
                grid.DisplayLayout.Bands[0].Columns[strColumnName].Width = colWidth;
        }
        #endregion

        #region [ Component Designer generated code. ]
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer-owned components are released only on an explicit Dispose, not during
            // finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes the child controls, including the grids and the split
            // container.
            base.Dispose( disposing );
        }

        /// <summary>
        /// This method is required for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.ultraGridLog = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGridAudit = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpGridLog = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpGridAudit = new Infragistics.Win.Misc.UltraGroupBox();
            this.splitScheduleReports = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridAudit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpGridLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpGridAudit)).BeginInit();
            this.grpGridLog.SuspendLayout();
            this.grpGridAudit.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGridLog
            // 
            this.ultraGridLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridLog.DisplayLayout.Appearance = appearance1;
            this.ultraGridLog.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGridLog.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridLog.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridLog.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.True;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridLog.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridLog.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGridLog.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridLog.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridLog.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGridLog.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridLog.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGridLog.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGridLog.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGridLog.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGridLog.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridLog.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridLog.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridLog.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridLog.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGridLog.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultraGridLog.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGridLog.DisplayLayout.Override.CellPadding = 0;
            this.ultraGridLog.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridLog.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGridLog.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGridLog.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridLog.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultraGridLog.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGridLog.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonFixedSize;
            this.ultraGridLog.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridLog.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridLog.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridLog.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridLog.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultraGridLog.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGridLog.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridLog.Location = new System.Drawing.Point(0, 0);
            this.ultraGridLog.Name = "ultraGridLog";
            this.ultraGridLog.Size = new System.Drawing.Size(300, 363);
            this.ultraGridLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridLog.TabIndex = 0;
            // 
            // ultraGridAudit
            // 
            this.ultraGridAudit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridAudit.DisplayLayout.Appearance = appearance1;
            this.ultraGridAudit.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGridAudit.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridAudit.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridAudit.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.True;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridAudit.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridAudit.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGridAudit.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridAudit.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridAudit.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGridAudit.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridAudit.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGridAudit.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGridAudit.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGridAudit.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGridAudit.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridAudit.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridAudit.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridAudit.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridAudit.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGridAudit.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultraGridAudit.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGridAudit.DisplayLayout.Override.CellPadding = 0;
            this.ultraGridAudit.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridAudit.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGridAudit.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGridAudit.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridAudit.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultraGridAudit.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGridAudit.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonFixedSize;
            this.ultraGridAudit.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridAudit.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridAudit.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridAudit.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridAudit.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultraGridAudit.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGridAudit.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridAudit.Location = new System.Drawing.Point(0, 0);
            this.ultraGridAudit.Name = "ultraGridAudit";
            this.ultraGridAudit.Size = new System.Drawing.Size(300, 363);
            this.ultraGridAudit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridAudit.TabIndex = 0;
            // 
            // grpGridLog
            // 
            this.grpGridLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpGridLog.Controls.Add(this.ultraGridLog);
            this.grpGridLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpGridLog.Location = new System.Drawing.Point(0, 0);
            this.grpGridLog.Name = "grpGridLog";
            this.grpGridLog.Size = new System.Drawing.Size(300, 423);
            this.grpGridLog.TabIndex = 5;
            // 
            // grpGridAudit
            // 
            this.grpGridAudit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpGridAudit.Controls.Add(this.ultraGridAudit);
            this.grpGridAudit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpGridAudit.Location = new System.Drawing.Point(0, 0);
            this.grpGridAudit.Name = "grpGridAudit";
            this.grpGridAudit.Size = new System.Drawing.Size(300, 423);
            this.grpGridAudit.TabIndex = 5;
            // 
            // splitScheduleReports
            // 
            this.splitScheduleReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitScheduleReports.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitScheduleReports.Location = new System.Drawing.Point(0, 0);
            this.splitScheduleReports.Name = "splitScheduleReports";
            this.splitScheduleReports.Panel1.Controls.Add(this.grpGridLog);
            this.splitScheduleReports.Panel2.Controls.Add(this.grpGridAudit);
            this.splitScheduleReports.SplitterDistance = 250;
            // 
            // ScheduleReportsLogCtl
            // 
            this.Controls.Add(this.splitScheduleReports);
            this.Load += new System.EventHandler(this.ScheduleReportsLogCtl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridAudit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpGridLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpGridAudit)).EndInit();
            this.grpGridLog.ResumeLayout(false);
            this.grpGridAudit.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

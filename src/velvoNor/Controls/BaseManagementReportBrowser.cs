/*
 * Shows management reports as a folder tree and edits that tree together with the typed dataset
 * behind it. populateNodes loads the report rows, turns each row without a parent into a top-level
 * node and lets BuildTree recurse by parent key. LoadScheduledReports then hangs scheduled runs
 * under their reports. Each node's key is its type name, an underscore and a row key, and its Tag
 * holds the same key and type as a TreeNodeInfo; ActiveDatarow, GetDatarow, GetNodeId and the
 * event dispatchers read these back. Adding and deleting change MANAGEMENT_REPORTS rows and the
 * tree together and raise ReportRowAdded or ReportRowDeleted, but no row is saved here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System.Data;

namespace Velneto.RISr2.velvoNor.Controls
{
    public class BaseManagementReportBrowser : BaseTreeViewBrowser
    {
        /// <summary>
        /// Key under which the reports dataset is registered in the base Datasets collection;
        /// Identifier returns it as well.
        /// </summary>
        private const string IDENTIFIER = "MANAGEMENT_REPORTS";
        /// <summary>
        /// Shared images by node type: folders get a closed and an expanded image, reports only a
        /// closed one.
        /// </summary>
        private static Bitmap closedFolderBitmap = Velneto.RISr2.velvoNor.Properties.Resources.Folder;
        private static Bitmap openFolderBitmap = Velneto.RISr2.velvoNor.Properties.Resources.Folder;
        private static Bitmap documentBitmap = Velneto.RISr2.velvoNor.Properties.Resources.EditDocument;
        private static Bitmap scheduleReportBitmap = Velneto.RISr2.velvoNor.Properties.Resources.SuccessReport;
        private static Bitmap pendingReportBitmap = Velneto.RISr2.velvoNor.Properties.Resources.PendingReport;
        /// <summary>
        /// Backs AllowDelete; while it is false, a delete raised by the tree in BeforeDelete does
        /// not run the confirm-and-delete path.
        /// </summary>
        private bool deleteEnabled = false;

        /// <summary>
        /// A report node drawn in lockedNodeColor counts as locked, and IsNodeLocked compares
        /// against it, so the two colors must stay different.
        /// </summary>
        private static System.Drawing.Color defaultNodeColor = System.Drawing.Color.Black;
        private static System.Drawing.Color lockedNodeColor = System.Drawing.Color.Red;
        
        /// <summary>
        /// Raised from the tree's activation handlers according to node type; scheduled-run nodes
        /// raise none of these four.
        /// </summary>
        public event Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler AfterReportNodeActivated;
        public event Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler AfterFolderNodeActivated;

        public event Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler BeforeReportNodeActivated;
        public event Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler BeforeFolderNodeActivated;

        /// <summary>
        /// Raised once a new row and its node have been added, with the new node in the args,
        /// before the node enters edit mode.
        /// </summary>
        public event Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler ReportRowAdded;
        /// <summary>
        /// Raised after the rows are marked deleted but before the node leaves the tree.
        /// </summary>
        public event EventHandler ReportRowDeleted;

        /// <summary>
        /// Raised on a double click according to the type of the node under the pointer, which need
        /// not be the active node.
        /// </summary>
        public delegate void NodeDoubleClickEventHandler(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e);
        public event NodeDoubleClickEventHandler ReportNodeDoubleClick;
        public event NodeDoubleClickEventHandler FolderNodeDoubleClick;
        public event NodeDoubleClickEventHandler ScheduleReportNodeDoubleClick;

        /// <summary>
        /// True loads the current user's reports; false loads the schema's reports plus the Crystal
        /// Report file list used to show locks.
        /// </summary>
        private bool userMode = true;
        public bool UserMode
        {
            get { return userMode; }
            set { userMode = value; }
        }

        /// <summary>
        /// Member names are written as text into node keys and TreeNodeInfo.Identifier and turned
        /// back with Enum.Parse, so renaming a member breaks lookups of nodes built under the old
        /// name.
        /// </summary>
        public enum NodeIdentifier
        {
            Folder = 0,
            Report = 1,
            ScheduledReport = 2,
            Unkonwn = 3
        }

        /// <summary>
        /// Replaced by a fresh instance from the datastore on each run-time populateNodes, so
        /// references taken before a reload keep pointing at the old dataset.
        /// </summary>
        protected Velneto.RISr2.Datastore.WebReference.ManagementReports _dsReports = new Datastore.WebReference.ManagementReports();
        /// <summary>
        /// Source of scheduled runs; LoadScheduledReports swaps in the dataset it is given, and
        /// ActiveDatarow looks up scheduled nodes here.
        /// </summary>
        protected Velneto.RISr2.Datastore.WebReference.ScheduleManagementReport m_dsScheduled = new Datastore.WebReference.ScheduleManagementReport();
        /// <summary>
        /// Stays null in user mode, which makes isReportFileLocked treat no file as locked.
        /// </summary>
        protected Datastore.WebReference.ConfigurationFileList _dsConfigFiles = null;

        /// <summary>
        /// BaseManagementRepostBrowser
        /// </summary>
        public BaseManagementReportBrowser()
            : base()
        {
            // In the designer no datastore is touched; at run time the initial dataset is
            // registered so the key exists before the first load.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Datasets.Add(IDENTIFIER, _dsReports);
            }
        }

        public override string Identifier
        {
            get { return IDENTIFIER; }
        }
        
        public override DataRow ActiveDatarow
        {
            get
            {
                // Every node's Tag must be a TreeNodeInfo. A scheduled-run node maps to a
                // SCHEDULE_MGMT_REPORTS row, and any other node, folder or report, maps to a
                // MANAGEMENT_REPORTS row with the same key.
                if (ultraTree1.ActiveNode == null)
                    return null;
                else
                {
                    if (((TreeNodeInfo)ultraTree1.ActiveNode.Tag).Identifier == NodeIdentifier.ScheduledReport.ToString())
                        return m_dsScheduled.SCHEDULE_MGMT_REPORTS.FindBySCHEDULE_MGMT_REPORTS_KEY(((TreeNodeInfo)ultraTree1.ActiveNode.Tag).Key);
                    else
                        return _dsReports.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(((TreeNodeInfo)ultraTree1.ActiveNode.Tag).Key);
                }
            }
        }
        /// <summary>
        /// Same lookup as ActiveDatarow but for any given node, with null for a null node.
        /// </summary>
        public DataRow GetDatarow(UltraTreeNode node)
        {
            if (node == null)
                return null;
            else
            {
                if (((TreeNodeInfo)node.Tag).Identifier == NodeIdentifier.ScheduledReport.ToString())
                    return m_dsScheduled.SCHEDULE_MGMT_REPORTS.FindBySCHEDULE_MGMT_REPORTS_KEY(((TreeNodeInfo)node.Tag).Key);
                else
                    return _dsReports.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(((TreeNodeInfo)node.Tag).Key);
            }
        }

        public UltraTreeNode GetNodeByKey(NodeIdentifier id, decimal key)
        {
            // Builds the key format used for every node, so Report and 42 give 'Report_42'; only
            // nodes already in the tree can be found.
            return ultraTree1.GetNodeByKey(id.ToString() + "_" + key.ToString());
        }

        /// <summary>
        /// Returns whichever dataset the last load produced, not necessarily the one registered at
        /// construction.
        /// </summary>
        public Datastore.WebReference.ManagementReports ReportsDataset
        {
            get { return _dsReports; }
        }

        /// <summary>
        /// Get the NodeIdentifier value for the given node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public NodeIdentifier GetNodeId(UltraTreeNode node)
        {
            // Throws if the Tag's identifier text is not the name of a NodeIdentifier member.
            return (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)node.Tag).Identifier));
        }

        public bool AllowDelete
        {
            get { return deleteEnabled; }
            set { deleteEnabled = value; }
        }

        /// <summary>
        /// Counts only top-level nodes, not their descendants.
        /// </summary>
        public int NodeCount
        {
            get
            {
                return ultraTree1.Nodes.Count;
            }
        }

        public void SetActiveNodeLocked(bool locked)
        {
            // Needs an active node; the color set here is what IsNodeLocked reads back later.
            ultraTree1.ActiveNode.Override.NodeAppearance.ForeColor = locked ? lockedNodeColor : defaultNodeColor;
        }

        public bool IsNodeLocked(UltraTreeNode node)
        {
            // Reads the lock from the node's own appearance color, not from the data.
            return node.Override.NodeAppearance.ForeColor == lockedNodeColor;
        }

        public override void populateNodes()
        {
            // Nothing is loaded while the control is hosted in the designer.
            if (this.DesignMode)
                return;

            // In user mode the config list is cleared, so no report is colored as locked.
            if (userMode)
            {
                _dsReports = (Datastore.WebReference.ManagementReports)Datastore.RISDataStore.getInstance().getManagementReportListForUser();
                _dsConfigFiles = null;
            }
            else
            {
                _dsReports = (Datastore.WebReference.ManagementReports)Datastore.RISDataStore.getInstance().getManagementReportListForSchema();
                // The file schema comes from the first APPLICATION_USER row of the user's details,
                // and the config list is limited to files of type CrystalReport in that schema.
                decimal fileSchemaKey = velvoNor.Utils.UserContext.getInstance().userDetail.APPLICATION_USER[0].FILE_SCHEMA;
                _dsConfigFiles = Datastore.RISDataStore.getInstance().getConfigurationFileListByType("CrystalReport", fileSchemaKey);
            }
            // The dataset registered under IDENTIFIER follows the one just loaded.
            Datasets[IDENTIFIER] = _dsReports;

            // Rows with a null parent key are the roots; deeper rows are reached through
            // BuildTree.
            Velneto.RISr2.Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow[] rows = (Velneto.RISr2.Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow[])_dsReports.MANAGEMENT_REPORTS.Select(_dsReports.MANAGEMENT_REPORTS.PARENT_REPORT_NODE_KEYColumn.ColumnName + " is null");
            List<UltraTreeNode> nodes = new List<UltraTreeNode>();
            UltraTreeNode thisNode = null;

            foreach (Velneto.RISr2.Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow reportRow in rows)
            {
                string thisNodeType;
                Bitmap closed;
                Bitmap open;
                System.Drawing.Color nodeColor = defaultNodeColor;

                // A null or zero REPORT_TYPE means folder and any other value means report;
                // AddNewNode writes 0 and 1 for these.
                if (reportRow.IsREPORT_TYPENull() || reportRow.REPORT_TYPE == 0)
                {
                    thisNodeType = NodeIdentifier.Folder.ToString();
                    closed = closedFolderBitmap;
                    open = openFolderBitmap;
                }
                else
                {
                    thisNodeType = NodeIdentifier.Report.ToString();
                    closed = documentBitmap;
                    open = null;
                    // Lock coloring applies only outside user mode and only to reports.
                    nodeColor = (!UserMode && isReportFileLocked(reportRow.CONFIGURATION_FILE_NAME.ToString())) ? lockedNodeColor : nodeColor;
                }

                // For example, a report row with key 42 gets the key 'Report_42', which
                // GetNodeByKey and LoadScheduledReports look up.
                thisNode = new UltraTreeNode(
                    thisNodeType + "_" + reportRow.REPORT_NODE_KEY.ToString(),
                    reportRow.NODE_NAME);

                thisNode.Tag = new TreeNodeInfo(reportRow.REPORT_NODE_KEY, thisNodeType);
                thisNode.Override.NodeAppearance.ForeColor = nodeColor;
                thisNode.Override.NodeAppearance.Image = closed;
                thisNode.Override.ExpandedNodeAppearance.Image = open;

                // Children are filled in before the root node joins the tree.
                BuildTree(thisNode);

                nodes.Add(thisNode);
            }
            // Add all Nodes to tree.
            ultraTree1.Nodes.AddRange(nodes.ToArray());
            // Ascending sort uses TreeSortComparer for ordering; AddNewNode and BeforeActivate
            // switch sorting off, and LoadScheduledReports turns it back on.
            ultraTree1.Override.Sort = SortType.Ascending;
            ultraTree1.Override.SortComparer = TreeLevelSortComparer;
            // A reload shows the scheduled runs loaded before again.
            LoadScheduledReports(m_dsScheduled);
        }

        /// <summary>
        /// Shared comparer set on the tree whenever sorting is switched back on.
        /// </summary>
        TreeSortComparer TreeLevelSortComparer = new TreeSortComparer();

        /// <summary>
        /// Depth-first: each child is built with its whole subtree before it is added to its
        /// parent, so a branch enters the tree complete.
        /// </summary>
        private void BuildTree(UltraTreeNode aParentNode)
        {
            // Select only those rows that have this Parent Key.            
            Velneto.RISr2.Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow[] rows =
                (Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow[])_dsReports.MANAGEMENT_REPORTS.Select(_dsReports.MANAGEMENT_REPORTS.PARENT_REPORT_NODE_KEYColumn.ColumnName
                + " = " + ((TreeNodeInfo)aParentNode.Tag).Key);

            // The filter above reads, for example, 'PARENT_REPORT_NODE_KEY = 7' for a parent with
            // key 7; the type branch below matches populateNodes, so roots and children are set up
            // alike.
            foreach (Velneto.RISr2.Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow reportRow in rows)
            {
                string thisNodeType;
                Bitmap closed;
                Bitmap open;
                System.Drawing.Color nodeColor = defaultNodeColor;

                if (reportRow.IsREPORT_TYPENull() || reportRow.REPORT_TYPE == 0)
                {
                    thisNodeType = NodeIdentifier.Folder.ToString();
                    closed = closedFolderBitmap;
                    open = openFolderBitmap;
                }
                else
                {
                    thisNodeType = NodeIdentifier.Report.ToString();
                    closed = documentBitmap;
                    open = null;
                    nodeColor = (!UserMode && isReportFileLocked(reportRow.CONFIGURATION_FILE_NAME.ToString())) ? lockedNodeColor : nodeColor;
                }

                UltraTreeNode node = new UltraTreeNode(
                    thisNodeType + "_" + reportRow.REPORT_NODE_KEY.ToString(),
                    reportRow.NODE_NAME);

                node.Tag = new TreeNodeInfo(reportRow.REPORT_NODE_KEY, thisNodeType);
                node.Override.NodeAppearance.ForeColor = nodeColor;
                node.Override.NodeAppearance.Image = closed;
                node.Override.ExpandedNodeAppearance.Image = open;

                // Recursion goes as deep as the folder hierarchy below this node.
                BuildTree(node);

                aParentNode.Nodes.Add(node);
                
            }
        }
            

        /// <summary>
        /// Checks if the report file passed is locked (in use) by another user
        /// </summary>
        /// <param name="reportConfigFilename">the report file</param>
        /// <returns>true if the report is in use by someone else, false otherwise</returns>
        private bool isReportFileLocked(string reportConfigFilename)
        {
            // Returns false when no config list is loaded, as in user mode.
            bool isCnfgFileLocked = false;

            if (_dsConfigFiles == null)
                return isCnfgFileLocked;

            // find the report row in the 'all' dataset
            string configFileFilter = String.Format("{0} = '{1}' AND {2} <> {3}",
                _dsConfigFiles.CONFIGURATION_FILE.NAMEColumn.ColumnName,
                (reportConfigFilename ?? "").Replace("'", "''"),
                _dsConfigFiles.CONFIGURATION_FILE.LOCKED_BY_PERSON_KEYColumn.ColumnName,
                velvoNor.Utils.UserContext.getInstance().userPersonKey);

            // The filter matches the file by name and keeps it only when another person holds the
            // lock. A null name becomes empty and quotes are doubled so the DataTable expression
            // parses: name Sales's.rpt with person key 15 gives NAME = 'Sales''s.rpt' AND
            // LOCKED_BY_PERSON_KEY <> 15.
            DataRow[] rows =  _dsConfigFiles.CONFIGURATION_FILE.Select(configFileFilter);

            // Any matching row counts as locked by someone else.
            isCnfgFileLocked = (rows.Length > 0) ? true : false;
            
            return isCnfgFileLocked;
        }

        #region Event Handlers

        /// <summary>
        /// Public entry point to the folder add action for callers outside the class.
        /// </summary>
        public void FolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            folderToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Left empty, so the base add menu action does nothing here; folders and reports are added
        /// through the other entry points.
        /// </summary>
        protected override void addToolStripMenuItem_Click(object sender, EventArgs e) 
        { }

        protected void folderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Expands a collapsed, selected active node that has children before the add, so the
            // new child appears among its siblings.
            if (ultraTree1.ActiveNode != null
                && ultraTree1.ActiveNode.HasNodes
                && ultraTree1.ActiveNode.Selected
                && !ultraTree1.ActiveNode.Expanded)
            {
                ultraTree1.ActiveNode.Toggle();
            }
            // An empty name makes GetUniqueName start from 'New Folder'.
            AddNewNode(NodeIdentifier.Folder.ToString(),"","");
        }

        public void AddReportNode(string nodeName, string reportFileName)
        {
            if (ultraTree1.ActiveNode != null
                && ultraTree1.ActiveNode.HasNodes
                && ultraTree1.ActiveNode.Selected
                && !ultraTree1.ActiveNode.Expanded)
            {
                ultraTree1.ActiveNode.Toggle();
            }
            // The given name is also the base for numbering, so a clash with 'Sales' yields 'Sales
            // 1', then 'Sales 2'.
            AddNewNode(NodeIdentifier.Report.ToString(), nodeName, reportFileName);
        }

        private void AddNewNode(string identifier,string nodeName, string reportFileName)
        {
            // The wait cursor and the in-progress flag set below are reset in finally even when
            // the add throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _AddingNodeInProgress = true;
                UltraTreeNode activeNode = ultraTree1.ActiveNode;
                // A scheduled run stands for its report.
                if (activeNode != null
                    && NodeIdentifier.ScheduledReport == (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)activeNode.Tag).Identifier)))
                    activeNode = activeNode.Parent;
                // A new item cannot go under a report, so when a report is active its parent
                // folder becomes the target. A report at the root has no parent, so the new item
                // goes at the root.
                if (activeNode != null
                    && NodeIdentifier.Report == (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)activeNode.Tag).Identifier)))
                {
                    activeNode = activeNode.Parent;
                    if (activeNode != null)
                        activeNode.Selected = true;
                }

                // With no active node, or one that is not selected, the new item goes to the root
                // with a null parent key; a selected folder receives it as a child.
                TreeNodesCollection nodes;
                decimal? parentKey;
                if (activeNode == null || !activeNode.Selected)
                {
                    nodes = ultraTree1.Nodes;
                    parentKey = null;
                }
                else
                {
                    nodes = activeNode.Nodes;
                    parentKey = ((TreeNodeInfo)activeNode.Tag).Key;
                }         
                // The row is named before it joins the table, so GetUniqueName never counts the
                // new row as a clash with itself.
                var newRow = _dsReports.MANAGEMENT_REPORTS.NewMANAGEMENT_REPORTSRow();
                if (parentKey.HasValue)
                {
                    newRow.PARENT_REPORT_NODE_KEY = parentKey.Value;
                }
                newRow.FILE_SCHEMA = velvoNor.Utils.UserContext.getInstance().FileSchema;
                Bitmap closed;
                Bitmap open;
                // identifier must be a NodeIdentifier name; anything other than Folder is treated
                // as a report here.
                if (NodeIdentifier.Folder == (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), identifier)))
                {
                    newRow.REPORT_TYPE = 0;
                    newRow.NODE_NAME = GetUniqueName(nodeName, parentKey, "New Folder");
                    closed = closedFolderBitmap;
                    open = openFolderBitmap;
                }
                else
                {
                    newRow.REPORT_TYPE = 1;
                    newRow.NODE_NAME = GetUniqueName(nodeName,parentKey, nodeName);
                    newRow.CONFIGURATION_FILE_NAME = (reportFileName.Length > 0) ? reportFileName : "";
                    closed = documentBitmap;
                    open = null;
                }
                // REPORT_NODE_KEY is read after Rows.Add for both the node key and the Tag, which
                // keeps the tree node and the row paired.
                _dsReports.MANAGEMENT_REPORTS.Rows.Add(newRow);
                            
                UltraTreeNode newNode = new UltraTreeNode(
                    identifier + "_" + newRow.REPORT_NODE_KEY.ToString(),
                    newRow.NODE_NAME);
                newNode.Tag = new TreeNodeInfo(newRow.REPORT_NODE_KEY, identifier);
                newNode.Override.NodeAppearance.ForeColor = defaultNodeColor;
                newNode.Override.NodeAppearance.Image = closed;
                newNode.Override.ExpandedNodeAppearance.Image = open;

                // Any label edit in progress ends before the node is inserted; the new node then
                // opens in edit mode so the user can rename it.
                ultraTree1.PerformAction(UltraTreeAction.CancelEditMode, false, false);
                nodes.Add(newNode);
                if (ReportRowAdded != null)
                {
                    ReportRowAdded.Invoke(this, new NodeEventArgs(newNode));
                }

                ultraTree1.SelectedNodes.Clear();
                ultraTree1.ActiveNode = newNode;
                ultraTree1.PerformAction(UltraTreeAction.EnterEditMode, false, false);                
                // Sorting stays off after the add; populateNodes or LoadScheduledReports turn it
                // back on.
                ultraTree1.Override.Sort = SortType.None;
            }
            finally
            {
                _AddingNodeInProgress = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Scans every row for one under the same parent with the same name. On a clash the name
        /// becomes defaultName plus the next number and the scan restarts from the top. For
        /// example, at the root with 'New Folder' and 'New Folder 1' present, the first pass
        /// clashes and tries 'New Folder 1', the second clashes and tries 'New Folder 2', and the
        /// third finds no clash and returns it.
        /// </summary>
        private string GetUniqueName(string nodeName, decimal? parentKey, string defaultName)
        {
            int num = 1;
            if (nodeName.Length == 0)
                nodeName = defaultName;

            bool isNameNotUnique;
            do
            {
                isNameNotUnique = false;
                // Both branches test the same parent: a keyed parent matches rows with that key,
                // and a null parent matches only root rows.
                foreach (Velneto.RISr2.Datastore.WebReference.ManagementReports.MANAGEMENT_REPORTSRow row in _dsReports.MANAGEMENT_REPORTS)
                {
                    // Rows marked Deleted are skipped, so a name freed by a pending delete can be
                    // reused. The compare ignores case at every level, as IsNameUnique does.
                    if (((row.RowState != DataRowState.Deleted
                        && !row.IsPARENT_REPORT_NODE_KEYNull()
                        && row.PARENT_REPORT_NODE_KEY == parentKey)
                        && row.NODE_NAME.ToLower().CompareTo(nodeName.ToLower()) == 0)
                        || (row.RowState != DataRowState.Deleted
                            && row.IsPARENT_REPORT_NODE_KEYNull()
                            && !parentKey.HasValue
                            // case insensitive compare
                            && row.NODE_NAME.ToLower().CompareTo(nodeName.ToLower()) == 0))
                    {
                        isNameNotUnique = true;
                        // num only grows within a call, so each retry tries the next higher
                        // number.
                        nodeName = defaultName + " " + (num++);
                        break;
                    }
                }
            }
            while (isNameNotUnique);
            return nodeName;
        }

        /// <summary>
        /// Compares a node's current text with its siblings in the same collection, ignoring case;
        /// a null node counts as unique. Unlike GetUniqueName, it checks tree nodes, not rows.
        /// </summary>
        public bool IsNameUnique(UltraTreeNode node)
        {
            if (node == null)
                return true;
            foreach (UltraTreeNode siblingNode in node.ParentNodesCollection)
            {
                if (siblingNode != node && siblingNode.Text.ToLower().Equals(node.Text.ToLower()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Acts on the active node, which must exist; a folder with children is refused with a
        /// message.
        /// </summary>
        protected override void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A scheduled run is not a MANAGEMENT_REPORTS row, so it is not deleted here.
            if (GetNodeId(ultraTree1.ActiveNode) == NodeIdentifier.ScheduledReport)
                return;
            if (ultraTree1.ActiveNode.HasNodes)
            {
                MessageBox.Show(new Form { TopMost = true }, "Cannot delete a folder that contains items.", "Folder Delete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DialogResult result;
            if (NodeIdentifier.Folder ==
                (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)ultraTree1.ActiveNode.Tag).Identifier)))
                result = MessageBox.Show(new Form { TopMost = true }, "Are you sure you want to delete the folder '" + ultraTree1.ActiveNode.Text + "' ?", "Confirm Folder Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            else
                result = MessageBox.Show("Are you sure you want to delete the report '" + ultraTree1.ActiveNode.Text + "' ?", "Confirm Report Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            // Only a Yes answer deletes anything.
            if (result == DialogResult.Yes)
            {
                // Linked user-group rows are deleted before the report row. Delete marks loaded
                // rows as Deleted and removes rows added since the last AcceptChanges, which is
                // standard DataRow behavior.
                decimal nodeKey = ((TreeNodeInfo)ultraTree1.ActiveNode.Tag).Key;
                string colName = _dsReports.MANAGMNT_REPORTS_X_USER_GROUP.REPORT_KEYColumn.ColumnName;
                // delete the associated user groups
                foreach (DataRow dr in _dsReports.MANAGMNT_REPORTS_X_USER_GROUP.Select(colName + " = " + nodeKey))
                {
                    dr.Delete();
                }                
                // delete the report node itself
                _dsReports.MANAGEMENT_REPORTS.FindByREPORT_NODE_KEY(nodeKey).Delete();
                if (ReportRowDeleted != null)
                {
                    ReportRowDeleted.Invoke(this, e);
                }
                // The node is removed from its parent's collection, or from the root collection
                // for a top-level node; afterwards any node the tree left active is selected.
                if (ultraTree1.ActiveNode.Parent != null)
                    ultraTree1.ActiveNode.Parent.Nodes.Remove(ultraTree1.ActiveNode);
                else
                    ultraTree1.Nodes.Remove(ultraTree1.ActiveNode);
                if (ultraTree1.ActiveNode != null)
                    ultraTree1.ActiveNode.Selected = true;
            }
        }

        /// <summary>
        /// Empty override: the base mouse-up handler does not run for this tree.
        /// </summary>
        protected override void ultraTree1_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Dispatches by node type; scheduled-run nodes raise nothing.
        /// </summary>
        protected override void ultraTree1_AfterActivate(object sender, NodeEventArgs e)
        {
            if (e.TreeNode == null)
                return;

            if (NodeIdentifier.Report ==
                    (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)e.TreeNode.Tag).Identifier)))
            {
                if (AfterReportNodeActivated != null)
                    AfterReportNodeActivated(sender, e);
            }
            else if (NodeIdentifier.Folder ==
                    (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)e.TreeNode.Tag).Identifier)))
            {
                if (AfterFolderNodeActivated != null)
                    AfterFolderNodeActivated(sender, e);
            }
        }

        protected override void ultraTree1_BeforeActivate(object sender, CancelableNodeEventArgs e)
        {
            if (e.TreeNode == null)
                return;

            // Base handling runs first, and sorting is switched off before handlers see the event;
            // handlers receive the cancelable args, so they can stop the activation.
            base.ultraTree1_BeforeActivate(sender, e);
            ultraTree1.Override.Sort = SortType.None;

            if (NodeIdentifier.Report ==
                (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)e.TreeNode.Tag).Identifier)))
            {
                if (BeforeReportNodeActivated != null)
                    BeforeReportNodeActivated(sender, e);
            }
            else if (NodeIdentifier.Folder ==
                  (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)e.TreeNode.Tag).Identifier)))
            {
                if (BeforeFolderNodeActivated != null)
                    BeforeFolderNodeActivated(sender, e);
            }
        }

        /// <summary>
        /// Deleting from the tree goes through the same confirm-and-delete path as the menu, but
        /// only when AllowDelete is true, and it acts on the active node.
        /// </summary>
        protected override void ultraTree1_BeforeDelete(object sender, BeforeNodesDeletedEventArgs e)
        {
            base.ultraTree1_BeforeDelete(sender, e);
            if (AllowDelete)
            {
                deleteToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Public entry point to the delete action for callers outside the class.
        /// </summary>
        public void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            deleteToolStripMenuItem_Click(sender, e);
        }

        protected override void ultraTree1_DoubleClick(object sender, EventArgs e)
        {
            // Uses the node under the pointer, found from the mouse location; the double-click
            // args must be MouseEventArgs for this cast.
            MouseEventArgs me = (MouseEventArgs)e;
            UltraTreeNode activeNode = ultraTree1.GetNodeFromPoint(me.Location);
            if (activeNode != null)
            {
                if (NodeIdentifier.Report == (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)activeNode.Tag).Identifier)))
                {
                    if (ReportNodeDoubleClick != null)
                        ReportNodeDoubleClick(sender, new NodeEventArgs(activeNode));
                }
                else if (NodeIdentifier.Folder == (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)activeNode.Tag).Identifier)))
                {
                    if (FolderNodeDoubleClick != null)
                        FolderNodeDoubleClick(sender, new NodeEventArgs(activeNode));
                }
                else if (NodeIdentifier.ScheduledReport == (NodeIdentifier)(Enum.Parse(typeof(NodeIdentifier), ((TreeNodeInfo)activeNode.Tag).Identifier)))
                {
                    if (ScheduleReportNodeDoubleClick != null)
                        ScheduleReportNodeDoubleClick(sender, new NodeEventArgs(activeNode));
                }
            }
        }

        #endregion

        /// <summary>
        /// Left empty, so these base menu actions do nothing in this browser.
        /// </summary>
        protected override void modalityAssignmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        protected override void modalityDrationOverrideAssignmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called by populateNodes with the current scheduled dataset, and callable by others with
        /// a new one. Each schedule whose report node is in the tree gets its runs added, and
        /// schedules for reports not shown are skipped. Sorting is then turned back on.
        /// </summary>
        internal void LoadScheduledReports(Datastore.WebReference.ScheduleManagementReport p_dsScheduleMgmtRpt)
        {
            m_dsScheduled = p_dsScheduleMgmtRpt;

            foreach (Velneto.RISr2.Datastore.WebReference.ScheduleManagementReport.SCHEDULE_MANAGEMENT_REPORTRow dr in m_dsScheduled.SCHEDULE_MANAGEMENT_REPORT)
            {
                UltraTreeNode reportNode =
                    ultraTree1.GetNodeByKey(NodeIdentifier.Report.ToString() + "_" + dr.REPORT_NODE_KEY.ToString());
                if (reportNode != null)
                {
                    // Runs already present are skipped below, so a repeat call adds only new runs.
                    AddScheduledReportsToReport(reportNode, dr.GetSCHEDULE_MGMT_REPORTSRows());
                }
            }
            ultraTree1.Override.Sort = SortType.Ascending;
            ultraTree1.Override.SortComparer = TreeLevelSortComparer;
        }

        /// <summary>
        /// Runs are walked newest first by RUN_TIME. Every pending run is shown in italics, and
        /// completed runs are shown until CYCLING of them have been added in this call: CYCLING 3
        /// with five new completed runs shows the three latest. Any other status adds no node.
        /// </summary>
        private void AddScheduledReportsToReport(UltraTreeNode reportNode, Velneto.RISr2.Datastore.WebReference.ScheduleManagementReport.SCHEDULE_MGMT_REPORTSRow[] scheduledReportsRows)
        {
            int showCount = 0;
            // display a limited number
            foreach (Velneto.RISr2.Datastore.WebReference.ScheduleManagementReport.SCHEDULE_MGMT_REPORTSRow dr in scheduledReportsRows.OrderByDescending(dr => dr.RUN_TIME))
            {
                UltraTreeNode node = null;
                // Check if this node already exists. If so, don't add it
                if (reportNode.Nodes.Exists(NodeIdentifier.ScheduledReport.ToString() + "_" + dr.SCHEDULE_MGMT_REPORTS_KEY) == false)
                {
                    // STATUS is parsed ignoring case; a value that is not an AppServTaskStatus
                    // member throws.
                    switch ((Velneto.RISr2.Lib.ApplicationServer.AppServTaskStatus)Enum.Parse(typeof(Velneto.RISr2.Lib.ApplicationServer.AppServTaskStatus), dr.STATUS, true))
                    {
                        // add all pending status
                        case Velneto.RISr2.Lib.ApplicationServer.AppServTaskStatus.Pending:
                            // The label is the schedule name followed by the run's short date and
                            // time in the current culture.
                            node = new UltraTreeNode(
                                NodeIdentifier.ScheduledReport.ToString() + "_" + dr.SCHEDULE_MGMT_REPORTS_KEY,
                                dr.SCHEDULE_MANAGEMENT_REPORTRow.NAME + " at " + dr.RUN_TIME.ToShortDateString() + " " + dr.RUN_TIME.ToShortTimeString());
                            node.Override.NodeAppearance.FontData.Italic = DefaultableBoolean.True;
                            node.Override.NodeAppearance.Image = pendingReportBitmap;
                            break;
                        // show the latest runs for cycling reports, up to the cycling count
                        case Velneto.RISr2.Lib.ApplicationServer.AppServTaskStatus.Completed:
                            // showCount counts only nodes added here, not completed runs already
                            // under the report.
                            if (dr.SCHEDULE_MANAGEMENT_REPORTRow.CYCLING > showCount)
                            {
                                node = new UltraTreeNode(
                                NodeIdentifier.ScheduledReport.ToString() + "_" + dr.SCHEDULE_MGMT_REPORTS_KEY,
                                dr.SCHEDULE_MANAGEMENT_REPORTRow.NAME + " at " + dr.RUN_TIME.ToShortDateString() + " " + dr.RUN_TIME.ToShortTimeString());
                                node.Override.NodeAppearance.Image = scheduleReportBitmap;
                                ++showCount;
                            }
                            break;
                    }
                }
                if (node != null)
                {
                    // The Tag carries the run key with the ScheduledReport type, which
                    // ActiveDatarow uses to find the SCHEDULE_MGMT_REPORTS row.
                    node.Tag = new TreeNodeInfo(dr.SCHEDULE_MGMT_REPORTS_KEY, NodeIdentifier.ScheduledReport.ToString());
                    reportNode.Nodes.Add(node);
                }
            }
        }
    }
}

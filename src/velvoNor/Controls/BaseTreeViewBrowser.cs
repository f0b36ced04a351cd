/*
 * Provides an abstract WinForms user control that wraps an Infragistics UltraTree and a shared
 * context menu, plus a comparer that orders tree nodes by the Identifier in their TreeNodeInfo
 * tag. Subclasses fill the tree in populateNodes, which runs on Load and again in
 * ReloadActiveNode, and supply the active row, the tree identifier and the menu and activation
 * handlers. ReloadActiveNode wraps the rebuild in SaveTreeState and RestoreTreeState so that
 * expanded nodes and the selection, matched by key or full path, survive it. A right-click enables
 * menu items by node level and by whether the node's Identifier equals the tree's, and menu
 * opening fills the modality submenu once.
 */
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Logging;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinTree;


namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// Every node passed in must carry a TreeNodeInfo in Tag, or the cast throws. Nodes are grouped
    /// by Identifier first, so all nodes of one identifier sort together before those of a later
    /// identifier.
    /// </summary>
    internal class TreeSortComparer : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            UltraTreeNode treeNodeX = (UltraTreeNode)x;
            UltraTreeNode treeNodeY = (UltraTreeNode)y;

            //1st criteria - alphabetical
            string IdX = ((TreeNodeInfo)(treeNodeX.Tag)).Identifier;
            string IdY = ((TreeNodeInfo)(treeNodeY.Tag)).Identifier;
            if (IdX != IdY)
            {
                // string.CompareTo is culture-sensitive, so this order follows the current culture
                // rather than raw character codes.
                return IdX.CompareTo(IdY);
            }
            else
            {
                //must be scheduled report
                if (IdX == BaseManagementReportBrowser.NodeIdentifier.ScheduledReport.ToString())
                {
                    // Scheduled reports with the same Identifier sort by the date/time after the
                    // last " at " in their text. For example, "Stat check at 08:30" yields "08:30".
                    // The text after it must parse with DateTime.Parse, or the comparison throws.
                    string scheduledTimeX = treeNodeX.Text.Substring(treeNodeX.Text.LastIndexOf(" at ") + 4);
                    string scheduledTimeY = treeNodeY.Text.Substring(treeNodeY.Text.LastIndexOf(" at ") + 4);
                    return (DateTime.Parse(scheduledTimeX)).CompareTo(DateTime.Parse(scheduledTimeY));
                }
                else
                    return treeNodeX.CompareTo(treeNodeY);
            }
        }
    }

    /// <summary>
    /// Derived classes implement populateNodes, ActiveDatarow, Identifier, and the add, delete,
    /// activate and modality handlers, which InitializeComponent wires to the tree and the menu.
    /// </summary>
    public abstract class BaseTreeViewBrowser : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Exposed through Datasets; this class only declares and returns it, so derived classes
        /// fill it.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, DataSet> _Datasets = new System.Collections.Generic.Dictionary<string, DataSet>();

        private bool _IsEditable = true;
        /// <summary>
        /// Filled by SaveTreeState and read by RestoreTreeState around a rebuild; SaveTreeState
        /// only appends, so the list depends on RestoreTreeState resetting it afterwards.
        /// </summary>
        private System.Collections.Generic.List<string> prevExpandedNodes = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Set for each selected node in the pre-order walk, so with several selected nodes the
        /// last one visited wins.
        /// </summary>
        private string keyForPrevSelectedNode = null;
        private string FullPathForPrevSelectedNode = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        public Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
        protected System.Windows.Forms.ImageList imageList1;
        protected System.Windows.Forms.ContextMenuStrip modalityDrationOverrideAssignmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem modalityAssignmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modalityDurationOverrideToolStripMenuItem;

        #region public events
        public event Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler BeforeNodeActivated = null;
        #endregion

        #region properties
        public bool IsEditable
        {
            get { return _IsEditable; }
            set { _IsEditable = value; }
        }
        #endregion

        public BaseTreeViewBrowser()
        {
            Logger.Log(100845, "Load Start: " + DateTime.Now.TimeOfDay);
            InitializeComponent();

            this.ultraTree1.BeforeCollapse += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ultraTree1_BeforeCollapse);
        }

        /// <summary>
        /// Holding Ctrl while collapsing closes the whole subtree. The handler detaches itself
        /// while running so that any BeforeCollapse events raised by CollapseAll on descendants do
        /// not re-enter it; finally reattaches it even if CollapseAll throws.
        /// </summary>
        private void ultraTree1_BeforeCollapse(object sender, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
        {
            this.ultraTree1.BeforeCollapse -= new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ultraTree1_BeforeCollapse);
            try
            {
                if (Keyboard.IsKeyPressed(Keyboard.VirtualKeyStates.VK_CONTROL))
                {
                    e.TreeNode.CollapseAll();
                }
            }
            finally
            {
                this.ultraTree1.BeforeCollapse += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ultraTree1_BeforeCollapse);
            }
        }

        public System.Collections.Generic.Dictionary<string, DataSet> Datasets
        {
            get { return _Datasets; }
        }

        public UltraTreeNode ActiveNode
        {
            get { return ultraTree1.ActiveNode; }
            set { ultraTree1.ActiveNode = value; }
        }

        public UltraTreeNode GetNodeFromPoint(Point aPoint)
        {
            return ultraTree1.GetNodeFromPoint(aPoint);
        }

        /// <summary>
        /// Fetches a DataRow associated with the active node
        /// </summary>
        /// <returns>A DataRow of a recognized type, or null if the node has no linked data</returns>
        public abstract DataRow ActiveDatarow
        {
            get;
        }

        /// <summary>
        /// Gets or sets the identifier for this tree
        /// </summary>
        public abstract string Identifier
        {
            get;
        }

        /// <summary>
        /// Rebuilds the whole tree: the current nodes are disposed, populateNodes refills the tree,
        /// and expansion and selection are restored. SaveTreeState must run before the clear,
        /// because it reads the nodes being disposed.
        /// </summary>
        public void ReloadActiveNode()
        {
            Logger.Log(100852);
            SaveTreeState();
            ReflectionHelper.ClearControlsWithDispose(this.ultraTree1.Nodes);
            populateNodes();
            ultraTree1.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.NavigateAll, false, false);
            RestoreTreeState();
        }

        /// <summary>
        /// A node is re-expanded when its Key was saved. For selection, a saved path P also matches
        /// any node whose FullPath contains P, such as its descendants; GetAllNodes lists parents
        /// before their children, so the node itself is reached and taken first.
        /// </summary>
        private void RestoreTreeState()
        {
            UltraTreeNode nodeFound = null;
            foreach (UltraTreeNode node in GetAllNodes(ultraTree1.Nodes))
            {
                if (prevExpandedNodes.Contains(node.Key))
                {
                    node.Expanded = true;
                }
                // The first node that matches the saved key, or whose FullPath contains the saved
                // path, becomes selected and active; the loop goes on to restore the expansion of
                // the nodes after it.
                if (nodeFound == null && ((keyForPrevSelectedNode != null && keyForPrevSelectedNode == node.Key) ||
                    (FullPathForPrevSelectedNode != null && node.FullPath.Contains(FullPathForPrevSelectedNode))))
                {
                    ultraTree1.SelectedNodes.Clear();
                    nodeFound = node;
                    node.Selected = true;
                    ultraTree1.ActiveNode = node;
                }
            }
            ultraTree1.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.NavigateAll, false, false);
            // The expanded list and saved key are reset so that the next SaveTreeState starts
            // empty; FullPathForPrevSelectedNode keeps its value until the next save overwrites
            // it.
            prevExpandedNodes = new List<string>();
            keyForPrevSelectedNode = null;
        }

        private void SaveTreeState()
        {
            foreach (UltraTreeNode node in GetAllNodes(ultraTree1.Nodes))
            {
                if (node.Expanded)
                {
                    prevExpandedNodes.Add(node.Key);
                }
                if (node.Selected == true)
                {
                    keyForPrevSelectedNode = node.Key;
                    FullPathForPrevSelectedNode = node.FullPath;
                }               
            }
        }

        /// <summary>
        /// Depth-first pre-order: each node comes before its children. For example, A with children
        /// A1 and A2, followed by B, gives A, A1, A2, B.
        /// </summary>
        private List<UltraTreeNode> GetAllNodes(TreeNodesCollection treeNodesCollection)
        {
            List<UltraTreeNode> ret = new List<UltraTreeNode>();
            GetAllNodes(treeNodesCollection, ret);
            return ret;
        }

        private void GetAllNodes(TreeNodesCollection treeNodesCollection, List<UltraTreeNode> ret)
        {
            foreach (UltraTreeNode node in treeNodesCollection)
            {
                ret.Add(node);
                GetAllNodes(node.Nodes, ret);
            }
        }

        /// <summary>
        /// Determines whether a class name has the allowed characters
        /// </summary>
        /// <param name="strClassname"></param>
        /// <returns></returns>
        protected bool isValidClassname(string strClassname)
        {
            // Requires a leading letter or underscore followed by letters, digits, underscores,
            // hyphens or dots, ignoring case: "_ct-1.x" passes, while "1abc" and "" fail. A null
            // argument makes IsMatch throw.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^([_a-z][\w-\.]*)$", 
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return r.IsMatch(strClassname);
        }

        /// <summary>
        /// Retrieves a treenode based on data key, and identifier.
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aIdentifier"></param>
        /// <returns></returns>
        protected UltraTreeNode GetNodeByKey(TreeNodesCollection aCollection, decimal aKey, string aIdentifier)
        {
            // Works through GetNodesByKey, which returns the matched node's child collection; that
            // collection's ParentNode is the matched node.
            return GetNodesByKey(aCollection, aKey, aIdentifier).ParentNode;
        }

        /// <summary>
        /// Retrieves the child node collection of node based on data key, and identifier.
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aIdentifier"></param>
        /// <returns></returns>
        protected TreeNodesCollection GetNodesByKey(TreeNodesCollection aCollection, decimal aKey, string aIdentifier)
        {
            // Builds a listing of this level's node texts for the log entry; it is built again at
            // every level the search recurses into.
            string text = "";
            foreach (UltraTreeNode node in aCollection)
                text = text + node.ToString() + "\r\n";

            Logger.Log(100847, text + "\r\nDecimal: " + aKey + "\r\nString: " + aIdentifier);
            foreach (UltraTreeNode node in aCollection)
            {
                TreeNodeInfo info = (TreeNodeInfo)node.Tag;
                // A match needs both the Identifier and the decimal Key to be equal. The search is
                // depth-first, so among duplicates the first one in pre-order wins.
                if (info.Identifier == aIdentifier && info.Key == aKey)
                    return node.Nodes;
                else if (node.Nodes.Count > 0)
                {
                    // Recursion runs through GetNodeByKey; a non-null node found in this subtree
                    // ends the search with that node's children.
                    UltraTreeNode ret = GetNodeByKey(node.Nodes, aKey, aIdentifier);
                    if (ret != null)
                        return ret.Nodes;
                }
            }
            // Fallback when nothing matches at this level or below it: the tree's root collection.
            return ultraTree1.Nodes;
        }

        /// <summary>
        /// While _AddingNodeInProgress is set, expanding a node that already has children is
        /// cancelled. Otherwise, Ctrl-expand opens the whole subtree. As in the collapse handler,
        /// the handler is detached during the work and reattached in finally, even after the early
        /// return.
        /// </summary>
        private void ultraTree1_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            Logger.Log(100851);
            this.ultraTree1.BeforeExpand -= new BeforeNodeChangedEventHandler(ultraTree1_BeforeExpand);
            try
            {
                if (e.TreeNode.HasNodes && _AddingNodeInProgress)
                {
                    e.Cancel = true;
                    return;
                }

                if (Keyboard.IsKeyPressed(Keyboard.VirtualKeyStates.VK_CONTROL))
                {
                    e.TreeNode.ExpandAll();
                }
            }
            finally
            {
                this.ultraTree1.BeforeExpand += new BeforeNodeChangedEventHandler(ultraTree1_BeforeExpand);
            }
        }

        /// <summary>
        /// Subscribers receive the tree's cancelable args and can set e.Cancel to stop activation;
        /// ultraTree1_MouseUp detects that case. With no selected node, the event is not raised.
        /// </summary>
        protected virtual void ultraTree1_BeforeActivate(object sender, CancelableNodeEventArgs e)
        {
            Logger.Log(100849);
            //if there is at least one selected node
            if (ultraTree1.SelectedNodes.Count != 0)
            {
                if (BeforeNodeActivated != null)    
                    BeforeNodeActivated(sender, e);
            }
        }

        #region Protected methods
        public abstract void populateNodes();

        protected abstract void addToolStripMenuItem_Click(object sender, EventArgs e);

        protected abstract void deleteToolStripMenuItem_Click(object sender, EventArgs e);
        #endregion

        /// <summary>
        /// Read by ultraTree1_BeforeExpand, which refuses to expand nodes that have children while
        /// it is true.
        /// </summary>
        protected bool _AddingNodeInProgress;

        /// <summary>
        /// Cancels every delete that the tree itself starts, with no prompt, even though the
        /// Override allows deletion; derived classes can override this to change it.
        /// </summary>
        protected virtual void ultraTree1_BeforeDelete(object sender, Infragistics.Win.UltraWinTree.BeforeNodesDeletedEventArgs e)
        {
            e.DisplayPromptMsg = false;
            e.Cancel = true;
        }

        protected virtual void ultraTree1_MouseUp(object sender, MouseEventArgs e)
        {
            Logger.Log(100848);
            if (!IsEditable) return;

            if (e.Button == MouseButtons.Right)
            {                
                UltraTreeNode clickedNode = ultraTree1.GetNodeFromPoint(e.Location);
                if (clickedNode != null)
                {                    
                    // Item indexes follow the AddRange order in InitializeComponent: 0 New, 1
                    // Delete, 2 separator, 3 Modality Assignments, 4 Modality Duration Override.
                    // This first pass disables every item except the separator and Modality
                    // Assignments, which stay enabled only for nodes below root level.
                    foreach (ToolStripItem item in this.ContextMenuStrip.Items)
                    {
                        if (item == toolStripSeparator1 || item == modalityAssignmentsToolStripMenuItem)
                        {
                            if (clickedNode.Level > 0)
                            {
                                item.Enabled = true;
                                continue;
                            }
                        }                 
                        item.Enabled = false;                   
                    }
                    if (clickedNode != null)
                    {
                        ultraTree1.ActiveNode = clickedNode;
                        ultraTree1.ActiveNode.Selected = true;

                        
                        // ActiveNode stays unchanged when a BeforeActivate handler cancels, for
                        // example through BeforeNodeActivated setting e.Cancel; the menu is then
                        // hidden and no further items change.
                        if (ultraTree1.ActiveNode != clickedNode)
                        {
                            this.ContextMenuStrip.Hide();
                            return;
                        } 

                        TreeNodeInfo info = (TreeNodeInfo)clickedNode.Tag;
                        // A node with this tree's own Identifier gets every item, except Delete
                        // (index 1) when it has children. Any other node gets New (index 0)
                        // enabled and keeps the first pass's state for the rest.
                        if (info.Identifier == Identifier)
                        {
                            foreach (ToolStripItem item in this.ContextMenuStrip.Items)
                            {
                                item.Enabled = true;
                            }
                            if (clickedNode.Nodes.Count > 0)
                                this.ContextMenuStrip.Items[1].Enabled = false;
                        }
                        else
                            this.ContextMenuStrip.Items[0].Enabled = true;
                    }
                }
            }
        }

        protected virtual void ultraTree1_DoubleClick(object sender, EventArgs e)
        {
        }

        protected abstract void ultraTree1_AfterActivate(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e);

        protected abstract void modalityAssignmentsToolStripMenuItem_Click(object sender, System.EventArgs e);

        protected abstract void modalityDrationOverrideAssignmentsToolStripMenuItem_Click(object sender, System.EventArgs e);

        /// <summary>
        /// Read by contextMenuStrip1_Opening to show the separator and the Modality Assignments
        /// item.
        /// </summary>
        public bool mBlnShowViewModalityAssignments = false;

        private void BaseTreeViewBrowser_Load(object sender, EventArgs e)
        {
            // Stops populateNodes from running at design time.
            if (DesignMode) return;

            populateNodes();
            ultraTree1.ActiveNode = ultraTree1.ActiveNode;
            ultraTree1.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.NavigateAll, false, false);

            Logger.Log(100846, "Load End: " + DateTime.Now.TimeOfDay);

        }

        /// <summary>
        /// Runs every time the menu opens. The submenu is filled only while it is empty, so later
        /// openings reuse the first list. Each item keeps its MODALITY_SCHEDULE_GROUP_KEY in Tag,
        /// and its Click goes to modalityAssignmentsToolStripMenuItem_Click, which can read the key
        /// back from the sender.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mBlnShowViewModalityAssignments)
            {
                toolStripSeparator1.Visible = true;
                modalityAssignmentsToolStripMenuItem.Visible = true;

                if (modalityAssignmentsToolStripMenuItem.DropDown.Items.Count == 0)
                {
                    Velneto.RISr2.Datastore.WebReference.ModalityScheduleGroup modalityScheduleGroup = new ModalityScheduleGroup();
                    // The new instance only supplies DataSetName for the lookup; it is replaced by
                    // the table that getLookupTable returns, cast to the same type.
                    modalityScheduleGroup =
                        (Velneto.RISr2.Datastore.WebReference.ModalityScheduleGroup)
                        (Velneto.RISr2.Datastore.RISDataStore.getInstance().getLookupTable(modalityScheduleGroup.DataSetName));

                    List<KeyValuePair<decimal, string>> list = new List<KeyValuePair<decimal, string>>();
                    // Rows come back sorted by NAME, and deleted rows are skipped so they do not
                    // appear in the submenu.
                    foreach (Velneto.RISr2.Datastore.WebReference.ModalityScheduleGroup.MODALITY_SCHEDULE_GROUPRow row in
                        modalityScheduleGroup.MODALITY_SCHEDULE_GROUP.Select("", modalityScheduleGroup.MODALITY_SCHEDULE_GROUP.NAMEColumn.ColumnName))
                    {
                        if (row.RowState != DataRowState.Deleted)
                        {
                            list.Add(new KeyValuePair<decimal, string>(row.MODALITY_SCHEDULE_GROUP_KEY, row.NAME));
                        }
                    }
                    foreach (KeyValuePair<decimal, string> pair in list)
                    {
                        ToolStripItem item = modalityAssignmentsToolStripMenuItem.DropDown.Items.Add(pair.Value);
                        item.Tag = pair.Key;
                        item.Click += new EventHandler(modalityAssignmentsToolStripMenuItem_Click);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches itself on first run, so the three menu texts are translated once and not again
        /// on later layouts.
        /// </summary>
        private void BaseTreeViewBrowser_Layout(object sender, LayoutEventArgs e)
        {
            this.Layout -= new LayoutEventHandler(this.BaseTreeViewBrowser_Layout);
            addToolStripMenuItem.Text = GUIIntercept.ApplyTranslation(addToolStripMenuItem.Text);
            deleteToolStripMenuItem.Text = GUIIntercept.ApplyTranslation(deleteToolStripMenuItem.Text);
            modalityAssignmentsToolStripMenuItem.Text = GUIIntercept.ApplyTranslation(modalityAssignmentsToolStripMenuItem.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The item order in AddRange fixes the indexes that ultraTree1_MouseUp uses. The Modality
        /// Duration Override click goes to
        /// modalityDrationOverrideAssignmentsToolStripMenuItem_Click, and DoubleClick is wired on
        /// both the tree and the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.modalityDrationOverrideAssignmentsToolStripMenuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.modalityAssignmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modalityDurationOverrideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
            this.modalityDrationOverrideAssignmentsToolStripMenuItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTree1
            // 
            this.ultraTree1.ColumnSettings.AllowCellEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Full;
            this.ultraTree1.ColumnSettings.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraTree1.ColumnSettings.LabelPosition = Infragistics.Win.UltraWinTree.NodeLayoutLabelPosition.None;
            this.ultraTree1.ColumnSettings.ShowBandNodes = Infragistics.Win.UltraWinTree.ShowBandNodes.Never;
            this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTree1.HideSelection = false;
            this.ultraTree1.ImageList = this.imageList1;
            this.ultraTree1.Location = new System.Drawing.Point(0, 0);
            this.ultraTree1.Name = "ultraTree1";
            _override1.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            _override1.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
            _override1.LabelEdit = Infragistics.Win.DefaultableBoolean.True;
            _override1.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.CheckOnExpand;
            this.ultraTree1.Override = _override1;
            this.ultraTree1.Size = new System.Drawing.Size(150, 150);
            this.ultraTree1.TabIndex = 0;
            this.ultraTree1.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.Standard;
            this.ultraTree1.BeforeDelete += new Infragistics.Win.UltraWinTree.BeforeNodeDeleteChangedEventHandler(this.ultraTree1_BeforeDelete);
            this.ultraTree1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraTree1_MouseUp);
            this.ultraTree1.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ultraTree1_BeforeExpand);
            this.ultraTree1.DoubleClick += new System.EventHandler(this.ultraTree1_DoubleClick);
            this.ultraTree1.BeforeActivate += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ultraTree1_BeforeActivate);
            this.ultraTree1.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ultraTree1_AfterActivate);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // modalityDrationOverrideAssignmentsToolStripMenuItem
            // 
            this.modalityDrationOverrideAssignmentsToolStripMenuItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator1,
            this.modalityAssignmentsToolStripMenuItem,
            this.modalityDurationOverrideToolStripMenuItem});
            this.modalityDrationOverrideAssignmentsToolStripMenuItem.Name = "contextMenuStrip1";
            this.modalityDrationOverrideAssignmentsToolStripMenuItem.Size = new System.Drawing.Size(204, 120);
            this.modalityDrationOverrideAssignmentsToolStripMenuItem.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.addToolStripMenuItem.Text = "New";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(200, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // modalityAssignmentsToolStripMenuItem
            // 
            this.modalityAssignmentsToolStripMenuItem.Name = "modalityAssignmentsToolStripMenuItem";
            this.modalityAssignmentsToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.modalityAssignmentsToolStripMenuItem.Text = "Modality Assignments";
            this.modalityAssignmentsToolStripMenuItem.Visible = false;
            // 
            // modalityDurationOverrideToolStripMenuItem
            // 
            this.modalityDurationOverrideToolStripMenuItem.Name = "modalityDurationOverrideToolStripMenuItem";
            this.modalityDurationOverrideToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.modalityDurationOverrideToolStripMenuItem.Text = "Modality Duration Override";
            this.modalityDurationOverrideToolStripMenuItem.Click += new System.EventHandler(this.modalityDrationOverrideAssignmentsToolStripMenuItem_Click);
            // 
            // BaseTreeViewBrowser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ContextMenuStrip = this.modalityDrationOverrideAssignmentsToolStripMenuItem;
            this.Controls.Add(this.ultraTree1);
            this.Name = "BaseTreeViewBrowser";
            this.Load += new System.EventHandler(this.BaseTreeViewBrowser_Load);
            this.DoubleClick += new System.EventHandler(this.ultraTree1_DoubleClick);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.BaseTreeViewBrowser_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
            this.modalityDrationOverrideAssignmentsToolStripMenuItem.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

// Stands in for Infragistics (Infragistics.Win.UltraWinTree): a tree of keyed nodes built on the Windows
// Forms TreeView, with activation, selection, expansion, sorting and the events the RIS client handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public enum UltraTreeAction { NavigateAll, CancelEditMode, EnterEditMode }
    public enum SortType { Default, None, Ascending }
    public enum AllowCellEdit { Default, Full }
    public enum NodeLayoutLabelPosition { Default, None }
    public enum ShowBandNodes { Default, Never }
    public enum CellClickAction { Default, SelectNodeOnly }
    public enum ShowExpansionIndicator { Default, CheckOnExpand }
    public enum ViewStyle { Default, Standard }

    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void BeforeNodeDeleteChangedEventHandler(object sender, BeforeNodesDeletedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class BeforeNodesDeletedEventArgs : CancelEventArgs
    {
        public BeforeNodesDeletedEventArgs() { DisplayPromptMsg = true; }
        public bool DisplayPromptMsg { get; set; }
    }

    /// <summary>Settings of the tree or of one node; the owner re-applies them when they change.</summary>
    public class Override
    {
        private DefaultableBoolean labelEdit;
        private SortType sort;
        private IComparer sortComparer;
        private Appearance nodeAppearance, expandedNodeAppearance;

        public DefaultableBoolean AllowDelete { get; set; }
        public CellClickAction CellClickAction { get; set; }
        /// <summary>
        /// CellClickAction and ShowExpansionIndicator are only stored, and TreeView shows an
        /// expansion sign only for nodes that already have children, so CheckOnExpand does not show
        /// one on an empty node as Infragistics does.
        /// </summary>
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
        public DefaultableBoolean LabelEdit { get { return labelEdit; } set { labelEdit = value; OnChanged(); } }
        public SortType Sort { get { return sort; } set { sort = value; OnChanged(); } }
        public IComparer SortComparer { get { return sortComparer; } set { sortComparer = value; OnChanged(); } }
        public Appearance NodeAppearance { get { return nodeAppearance ?? (nodeAppearance = NewAppearance()); } }
        public Appearance ExpandedNodeAppearance { get { return expandedNodeAppearance ?? (expandedNodeAppearance = NewAppearance()); } }

        internal event EventHandler Changed;
        private void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        private Appearance NewAppearance()
        {
            Appearance a = new Appearance();
            a.Changed += delegate { OnChanged(); };
            return a;
        }
    }

    /// <summary>
    /// Nothing in this stub reads these settings, and the tree draws every node as a plain TreeView
    /// label whatever they hold.
    /// </summary>
    public class UltraTreeColumnSettings
    {
        public AllowCellEdit AllowCellEdit { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public NodeLayoutLabelPosition LabelPosition { get; set; }
        public ShowBandNodes ShowBandNodes { get; set; }
    }

    /// <summary>A keyed node: the key is the TreeNode's Name.</summary>
    public class UltraTreeNode : TreeNode, IDisposable, IComparable
    {
        private Override nodeOverride;

        public UltraTreeNode(string key, string text) : base(text)
        {
            Name = key;
            Nodes = new TreeNodesCollection(base.Nodes, this);
        }

        public string Key { get { return Name; } }
        public new TreeNodesCollection Nodes { get; }
        public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }
        public TreeNodesCollection ParentNodesCollection
        {
            get { return Parent != null ? Parent.Nodes : Tree?.Nodes; }
        }
        public bool HasNodes { get { return Nodes.Count > 0; } }
        internal UltraTree Tree { get { return TreeView as UltraTree; } }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        public bool Selected
        {
            get { return Tree != null && Tree.SelectedNodes.Contains(this); }
            set
            {
                if (Tree == null) return;
                if (value) Tree.SelectedNodes.Select(this); else Tree.SelectedNodes.Remove(this);
            }
        }

        public void CollapseAll() { Collapse(false); }

        public Override Override
        {
            get
            {
                if (nodeOverride == null)
                {
                    nodeOverride = new Override();
                    // A node's override only drives that node's appearance here, and its
                    // LabelEdit, Sort, SortComparer and AllowDelete have no effect, because only
                    // the tree's override is applied to the TreeView.
                    nodeOverride.Changed += delegate { ApplyAppearance(); };
                }
                return nodeOverride;
            }
        }

        public int CompareTo(object obj)
        {
            return string.Compare(Text, (obj as TreeNode)?.Text, StringComparison.CurrentCulture);
        }

        /// <summary>Shows the node's colours, font and images in its tree.</summary>
        internal void ApplyAppearance()
        {
            UltraTree tree = Tree;
            if (tree == null || nodeOverride == null) return;
            // Only the fore colour, the italic flag and the image of the appearance are shown, and
            // its other settings are not applied to the node.
            Appearance a = nodeOverride.NodeAppearance;
            ForeColor = a.ForeColor;
            if (a.FontData.Italic == DefaultableBoolean.True)
                NodeFont = new Font(tree.Font, FontStyle.Italic);
            object image = IsExpanded && nodeOverride.ExpandedNodeAppearance.Image != null
                ? nodeOverride.ExpandedNodeAppearance.Image : a.Image;
            if (image is int)
                ImageIndex = SelectedImageIndex = (int)image;
            else if (image is Image)
                ImageKey = SelectedImageKey = tree.ImageKeyOf((Image)image);
        }

        public void Dispose()
        {
            if (TreeView != null) Remove();
        }
    }

    /// <summary>The child nodes of a tree or of a node.</summary>
    public class TreeNodesCollection : IList
    {
        private readonly TreeNodeCollection nodes;

        internal TreeNodesCollection(TreeNodeCollection nodes, UltraTreeNode parentNode)
        {
            this.nodes = nodes;
            ParentNode = parentNode;
        }

        public UltraTreeNode ParentNode { get; }
        public int Count { get { return nodes.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)nodes[index]; } }

        public void Add(UltraTreeNode node)
        {
            nodes.Add(node);
            Applied(node);
        }

        public void AddRange(UltraTreeNode[] range)
        {
            nodes.AddRange(range);
            foreach (UltraTreeNode n in range) Applied(n);
        }

        public void Remove(UltraTreeNode node) { nodes.Remove(node); }
        public bool Exists(string key) { return nodes.ContainsKey(key); }
        public void Clear() { nodes.Clear(); }
        public IEnumerator GetEnumerator() { return nodes.GetEnumerator(); }

        private static void Applied(UltraTreeNode node)
        {
            node.ApplyAppearance();
            foreach (UltraTreeNode child in node.Nodes) Applied(child);
        }

        object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        int IList.Add(object value) { Add((UltraTreeNode)value); return Count - 1; }
        bool IList.Contains(object value) { return nodes.Contains((TreeNode)value); }
        int IList.IndexOf(object value) { return nodes.IndexOf((TreeNode)value); }
        void IList.Insert(int index, object value) { nodes.Insert(index, (TreeNode)value); }
        void IList.Remove(object value) { Remove((UltraTreeNode)value); }
        void IList.RemoveAt(int index) { nodes.RemoveAt(index); }
        object ICollection.SyncRoot { get { return this; } }
        bool ICollection.IsSynchronized { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)nodes).CopyTo(array, index); }
    }

    /// <summary>The selected nodes of a tree (one at a time, as the tree selects).</summary>
    public class SelectedNodesCollection
    {
        private readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();
        internal SelectedNodesCollection() { }

        public int Count { get { return nodes.Count; } }
        public void Clear() { nodes.Clear(); }
        internal bool Contains(UltraTreeNode node) { return nodes.Contains(node); }
        internal void Remove(UltraTreeNode node) { nodes.Remove(node); }
        /// <summary>
        /// Selecting a node drops any other, so the collection never holds more than one node,
        /// unlike Infragistics, whose tree can select several nodes when its selection type allows
        /// it.
        /// </summary>
        internal void Select(UltraTreeNode node)
        {
            nodes.Clear();
            nodes.Add(node);
        }
    }

    /// <summary>The tree: TreeView's selection is the tree's active node.</summary>
    public class UltraTree : TreeView, ISupportInitialize
    {
        private Override treeOverride;
        private UltraTreeNode activeNode;
        private readonly Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();

        public UltraTree()
        {
            Nodes = new TreeNodesCollection(base.Nodes, null);
            SelectedNodes = new SelectedNodesCollection();
            ColumnSettings = new UltraTreeColumnSettings();
            Override = new Override();
        }

        public new TreeNodesCollection Nodes { get; }
        public SelectedNodesCollection SelectedNodes { get; }
        public UltraTreeColumnSettings ColumnSettings { get; }
        /// <summary>
        /// This setting is only stored, and the tree keeps the standard TreeView look whatever the
        /// view style.
        /// </summary>
        public ViewStyle ViewStyle { get; set; }

        public Override Override
        {
            get { return treeOverride; }
            set
            {
                treeOverride = value;
                treeOverride.Changed += delegate { ApplyOverride(); };
                ApplyOverride();
            }
        }

        public event BeforeNodeChangedEventHandler BeforeActivate;
        public event AfterNodeChangedEventHandler AfterActivate;
        public new event BeforeNodeChangedEventHandler BeforeExpand;
        public new event BeforeNodeChangedEventHandler BeforeCollapse;
        public event BeforeNodeDeleteChangedEventHandler BeforeDelete;

        public UltraTreeNode ActiveNode
        {
            get { return activeNode != null && activeNode.TreeView == this ? activeNode : null; }
            set
            {
                if (value == ActiveNode) return;
                if (value == null) { activeNode = null; base.SelectedNode = null; }
                else base.SelectedNode = value;
            }
        }

        public UltraTreeNode GetNodeFromPoint(Point point) { return GetNodeAt(point) as UltraTreeNode; }

        public UltraTreeNode GetNodeByKey(string key)
        {
            TreeNode[] found = base.Nodes.Find(key, true);
            return found.Length > 0 ? found[0] as UltraTreeNode : null;
        }

        public bool PerformAction(UltraTreeAction action, bool shift, bool control)
        {
            UltraTreeNode node = ActiveNode;
            switch (action)
            {
                case UltraTreeAction.EnterEditMode:
                    if (node == null || !LabelEdit) return false;
                    node.BeginEdit();
                    return true;
                case UltraTreeAction.CancelEditMode:
                    if (node == null || !node.IsEditing) return false;
                    node.EndEdit(true);
                    return true;
                default:
                    // Brings the active node into view.
                    node?.EnsureVisible();
                    return node != null;
            }
        }

        void ISupportInitialize.BeginInit() { BeginUpdate(); }
        void ISupportInitialize.EndInit() { EndUpdate(); }

        internal string ImageKeyOf(Image image)
        {
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                if (ImageList == null) ImageList = new ImageList();
                key = "node" + RuntimeHelpers.GetHashCode(image);
                ImageList.Images.Add(key, image);
                imageKeys[image] = key;
            }
            return key;
        }

        private void ApplyOverride()
        {
            LabelEdit = treeOverride.LabelEdit == DefaultableBoolean.True;
            if (treeOverride.Sort == SortType.Ascending)
                TreeViewNodeSorter = treeOverride.SortComparer ?? new NodeTextComparer();
            else
            {
                TreeViewNodeSorter = null;
                Sorted = false;
            }
        }

        private class NodeTextComparer : IComparer
        {
            public int Compare(object x, object y) { return ((UltraTreeNode)x).CompareTo(y); }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            CancelableNodeEventArgs args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
            BeforeActivate?.Invoke(this, args);
            e.Cancel = args.Cancel;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            activeNode = e.Node as UltraTreeNode;
            if (activeNode != null) SelectedNodes.Select(activeNode);
            base.OnAfterSelect(e);
            AfterActivate?.Invoke(this, new NodeEventArgs(activeNode));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            CancelableNodeEventArgs args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
            BeforeExpand?.Invoke(this, args);
            e.Cancel = args.Cancel;
            base.OnBeforeExpand(e);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            CancelableNodeEventArgs args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
            BeforeCollapse?.Invoke(this, args);
            e.Cancel = args.Cancel;
            base.OnBeforeCollapse(e);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            (e.Node as UltraTreeNode)?.ApplyAppearance();
            base.OnAfterExpand(e);
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            (e.Node as UltraTreeNode)?.ApplyAppearance();
            base.OnAfterCollapse(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            UltraTreeNode node = ActiveNode;
            if (e.KeyCode != Keys.Delete || node == null || node.IsEditing || treeOverride.AllowDelete != DefaultableBoolean.True) return;
            BeforeNodesDeletedEventArgs args = new BeforeNodesDeletedEventArgs();
            BeforeDelete?.Invoke(this, args);
            if (args.Cancel) return;
            if (args.DisplayPromptMsg && MessageBox.Show("Delete the selected node?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            node.Remove();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Handlers read the click point from the event.
            if (!(e is MouseEventArgs))
            {
                Point p = PointToClient(Cursor.Position);
                e = new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0);
            }
            base.OnDoubleClick(e);
        }
    }
}

// Stands in for DevExpress WinForms (DevExpress.XtraTreeList, .Nodes, .Columns, .Data): written from the project's
// callers only. TreeList holds real nodes with a value per column and shows them in a TreeView (the text of a node is
// its value in the first visible column); focus and expand/collapse raise the TreeList events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList
{
    public enum LineStyle { None, Percent50, Dark, Solid, Light, Wide, Large, DotDot }
    public enum TreeListDragNodesMode { None, Standard, Advanced }
    public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, RowIndicator, Row, Column }

    /// <summary>
    /// The view options are only stored in this stub and the TreeView never reads them, whereas in
    /// DevExpress they switch the indicator, column headers and grid lines on or off.
    /// </summary>
    public class TreeListOptionsView
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndentAsRowStyle { get; set; }
    }

    /// <summary>
    /// Editable is only stored and the stub offers no cell editing at all; in DevExpress, setting
    /// Editable to false stops users from editing cells.
    /// </summary>
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        /// <summary>
        /// MultiSelect is stored but ignored, because Selection here never holds more than the
        /// focused node; in DevExpress, MultiSelect lets several nodes be selected at once.
        /// </summary>
        public bool MultiSelect { get; set; }
    }

    public class TreeListOptionsMenu
    {
        /// <summary>
        /// The menu options are only stored, since this stub shows no column or footer menus,
        /// unlike DevExpress, where these flags turn those menus on or off.
        /// </summary>
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : FocusedNodeChangedEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(oldNode, node) { }
        public bool CanFocus { get; set; } = true;
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node) { }
        public bool CanExpand { get; set; } = true;
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { }
        public bool CanCollapse { get; set; } = true;
    }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    /// <summary>What lies under a point of a tree list.</summary>
    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
    }

    /// <summary>The selected nodes: the tree shows one selected node, the focused one.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList owner;
        internal TreeListMultiSelection(TreeList owner) { this.owner = owner; }
        /// <summary>
        /// Selection is rebuilt on every read from FocusedNode alone, so it is empty or holds one
        /// node even when OptionsSelection.MultiSelect is true; in DevExpress, Selection can hold
        /// many nodes.
        /// </summary>
        private List<TreeListNode> Current { get { return owner.FocusedNode == null ? new List<TreeListNode>() : new List<TreeListNode> { owner.FocusedNode }; } }
        public int Count { get { return Current.Count; } }
        /// <summary>Null past the selected nodes (no focused node: none selected).</summary>
        public TreeListNode this[int index] { get { var current = Current; return index >= 0 && index < current.Count ? current[index] : null; } }
        public IEnumerator<TreeListNode> GetEnumerator() { return Current.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A tree of nodes holding one value per column.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private TreeListNode focusedNode;
        private bool suppress;
        private int unboundLoad;
        private int nextId;
        private object selectImageList;
        private LineStyle treeLineStyle = LineStyle.Percent50;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            Controls.Add(View);
            View.BeforeSelect += (s, e) =>
            {
                if (suppress) return;
                var args = new BeforeFocusNodeEventArgs(focusedNode, Node(e.Node));
                BeforeFocusNode?.Invoke(this, args);
                e.Cancel = !args.CanFocus;
            };
            View.AfterSelect += (s, e) =>
            {
                if (suppress) return;
                var old = focusedNode;
                focusedNode = Node(e.Node);
                if (old != focusedNode) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, focusedNode));
            };
            View.BeforeExpand += (s, e) =>
            {
                if (suppress) return;
                var args = new BeforeExpandEventArgs(Node(e.Node));
                BeforeExpand?.Invoke(this, args);
                e.Cancel = !args.CanExpand;
            };
            View.BeforeCollapse += (s, e) =>
            {
                if (suppress) return;
                var args = new BeforeCollapseEventArgs(Node(e.Node));
                BeforeCollapse?.Invoke(this, args);
                e.Cancel = !args.CanCollapse;
            };
            View.KeyDown += (s, e) => OnKeyDown(e);
            View.KeyUp += (s, e) => OnKeyUp(e);
            View.Click += (s, e) => OnClick(e);
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.MouseDown += (s, e) => OnMouseDown(e);
            View.MouseUp += (s, e) => OnMouseUp(e);
            View.MouseMove += (s, e) => OnMouseMove(e);
            View.DragEnter += (s, e) => OnDragEnter(e);
            View.DragOver += (s, e) => OnDragOver(e);
            View.DragDrop += (s, e) => OnDragDrop(e);
            View.ItemDrag += (s, e) => OnMouseMove(new MouseEventArgs(e.Button, 0, PointToClient(MousePosition).X, PointToClient(MousePosition).Y, 0));
        }

        private static TreeListNode Node(TreeNode node) { return node?.Tag as TreeListNode; }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        /// <summary>
        /// ColumnsImageList is kept but never shown, because this stub draws no column headers; in
        /// DevExpress it supplies images for column headers.
        /// </summary>
        public object ColumnsImageList { get; set; }
        /// <summary>
        /// DragNodesMode is only stored and does not turn on node dragging; in DevExpress, Standard
        /// or Advanced lets users drag nodes within the tree.
        /// </summary>
        public TreeListDragNodesMode DragNodesMode { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; View.BorderStyle = value == XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        private XtraEditors.Controls.BorderStyles borderStyle;

        /// <summary>The nodes are shown as one text each; there are no column widths to fit.</summary>
        public void BestFitColumns() { }
        /// <summary>
        /// Both overloads do nothing in this stub and the flag is ignored; in DevExpress,
        /// BestFitColumns resizes columns to fit their content, and with the flag set it measures
        /// visible nodes only.
        /// </summary>
        public void BestFitColumns(bool applyToVisibleNodesOnly) { BestFitColumns(); }

        public object SelectImageList
        {
            get { return selectImageList; }
            set { selectImageList = value; View.ImageList = ImageCollection.AsImageList(value); }
        }

        public LineStyle TreeLineStyle
        {
            get { return treeLineStyle; }
            // Every style except None maps to the same TreeView lines, so the stub never shows the
            // difference between Percent50, Dark, Solid and the rest that DevExpress draws.
            set { treeLineStyle = value; View.ShowLines = value != LineStyle.None; }
        }

        public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; View.AllowDrop = value; } }

        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeExpandEventHandler BeforeExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;

        /// <summary>Adds a node under parentNode (null: a root node); nodeData is the values of the columns.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(nextId++, this);
            if (nodeData is object[] values) for (int i = 0; i < values.Length; i++) node.SetValue(i, values[i]);
            else if (nodeData != null) node.SetValue(0, nodeData);
            (parentNode == null ? Nodes : parentNode.Nodes).Add(node);
            // The tree gives its first node the focus itself: no BeforeFocusNode, as for no user's move.
            if (focusedNode == null && unboundLoad == 0 && parentNode == null) SetFocusedNodeSilently(node);
            return node;
        }

        /// <summary>Adds a node under the node with the given Id (-1: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
        }

        private TreeListNode FindNodeByID(int id) { return AllNodes(Nodes).FirstOrDefault(n => n.Id == id); }

        internal static IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes)
        {
            foreach (TreeListNode n in nodes.ToList())
            {
                yield return n;
                foreach (var child in AllNodes(n.Nodes)) yield return child;
            }
        }

        public TreeListNode FocusedNode
        {
            get { return focusedNode != null && focusedNode.TreeList == this ? focusedNode : null; }
            set { SetFocusedNode(value); }
        }

        public void SetFocusedNode(TreeListNode node)
        {
            if (node == focusedNode) return;
            var before = new BeforeFocusNodeEventArgs(focusedNode, node);
            BeforeFocusNode?.Invoke(this, before);
            if (!before.CanFocus) return;
            var old = focusedNode;
            focusedNode = node;
            suppress = true;
            try { View.SelectedNode = node?.TreeNode; } finally { suppress = false; }
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }

        /// <summary>Removes a node; a focused node hands the focus to its next, previous or parent node.</summary>
        public void DeleteNode(TreeListNode node)
        {
            if (node == null || node.TreeList != this) return;
            var owner = node.ParentNode == null ? Nodes : node.ParentNode.Nodes;
            owner.Remove(node);
        }

        internal void OnNodeRemoving(TreeListNode node, TreeListNode next)
        {
            var focused = FocusedNode;
            if (focused != null && (focused == node || focused.HasAsParent(node))) SetFocusedNodeSilently(next);
        }

        private void SetFocusedNodeSilently(TreeListNode node)
        {
            var old = focusedNode;
            focusedNode = node;
            suppress = true;
            try { View.SelectedNode = node?.TreeNode; } finally { suppress = false; }
            if (old != node) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }

        public void ClearNodes() { Nodes.Clear(); }

        public void ExpandAll() { suppress = true; try { View.ExpandAll(); } finally { suppress = false; } }

        public void BeginUnboundLoad() { unboundLoad++; View.BeginUpdate(); }
        public void EndUnboundLoad()
        {
            if (unboundLoad > 0) unboundLoad--;
            View.EndUpdate();
            if (unboundLoad == 0 && FocusedNode == null && Nodes.Count > 0) SetFocusedNodeSilently(Nodes[0]);
        }

        public void BeginUpdate() { View.BeginUpdate(); }
        public void EndUpdate() { View.EndUpdate(); }
        /// <summary>
        /// BeginInit and EndInit do nothing here, while DevExpress uses this pair to hold back
        /// layout updates until initialization ends.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The editor of tree values is the tree itself; there is no pending edit to post.</summary>
        public void PostEditor() { }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hit = View.HitTest(point);
            // Column is always the first visible column, or else the first column, whatever the X
            // position; in DevExpress, CalcHitInfo reports the column actually under the point.
            var info = new TreeListHitInfo { Node = Node(hit.Node), Column = Columns.FirstVisible };
            switch (hit.Location)
            {
                case TreeViewHitTestLocations.Label: info.HitInfoType = HitInfoType.Cell; break;
                case TreeViewHitTestLocations.PlusMinus: info.HitInfoType = HitInfoType.Button; break;
                case TreeViewHitTestLocations.Image: info.HitInfoType = HitInfoType.SelectImage; break;
                case TreeViewHitTestLocations.StateImage: info.HitInfoType = HitInfoType.StateImage; break;
                case TreeViewHitTestLocations.None: info.HitInfoType = HitInfoType.None; break;
                default: info.HitInfoType = hit.Node != null ? HitInfoType.Row : HitInfoType.Empty; break;
            }
            return info;
        }

        /// <summary>Shows the node texts again (after the columns changed).</summary>
        internal void RefreshTexts()
        {
            foreach (var node in AllNodes(Nodes)) node.UpdateTreeNode();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class TreeListColumn
    {
        private bool visible;
        private int visibleIndex = -1;
        internal TreeList TreeList;

        public string Name { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        /// <summary>
        /// Width and MinWidth are stored but have no effect, since the tree shows one text per
        /// node; in DevExpress they set the width of the column.
        /// </summary>
        public int Width { get; set; } = 50;
        public int MinWidth { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public Data.UnboundColumnType UnboundType { get; set; }
        internal int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (!value) visibleIndex = -1; else if (visibleIndex < 0) visibleIndex = 0; TreeList?.RefreshTexts(); }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value < 0 ? -1 : value; visible = value >= 0; TreeList?.RefreshTexts(); }
        }
    }

    public class TreeListColumnCollection : DevExpress.Internal.NotifyingCollection<TreeListColumn>
    {
        private readonly TreeList owner;
        internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public TreeListColumn AddField(string fieldName)
        {
            var column = new TreeListColumn { FieldName = fieldName, Caption = fieldName };
            Add(column);
            return column;
        }
        public TreeListColumn ColumnByFieldName(string fieldName) { return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)); }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        internal TreeListColumn FirstVisible { get { return this.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? this.FirstOrDefault(); } }
        protected override void InsertItem(int index, TreeListColumn item) { item.TreeList = owner; base.InsertItem(index, item); }
        protected override void OnChanged() { base.OnChanged(); owner.RefreshTexts(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>The child nodes of a node (or the root nodes of a tree list).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();
        private readonly TreeList treeList;
        private readonly TreeListNode parent;

        internal TreeListNodes(TreeList treeList, TreeListNode parent) { this.treeList = treeList; this.parent = parent; }

        private TreeNodeCollection ViewNodes { get { return parent == null ? treeList.View.Nodes : parent.TreeNode.Nodes; } }

        public int Count { get { return nodes.Count; } }
        public TreeListNode this[int index] { get { return nodes[index]; } }
        public TreeListNode FirstNode { get { return nodes.FirstOrDefault(); } }
        public TreeListNode ParentNode { get { return parent; } }
        public int IndexOf(TreeListNode node) { return nodes.IndexOf(node); }

        public void Add(TreeListNode node)
        {
            if (node.Owner != null) node.Owner.Remove(node);
            node.Owner = this;
            node.ParentNode = parent;
            nodes.Add(node);
            ViewNodes.Add(node.TreeNode);
        }

        /// <summary>Adds a node holding the given column values (SerialLabelSettingControl builds its tree so).</summary>
        public TreeListNode Add(params object[] nodeData)
        {
            return treeList.AppendNode(nodeData, parent);
        }

        public void Remove(TreeListNode node)
        {
            int index = nodes.IndexOf(node);
            if (index < 0) return;
            var next = index + 1 < nodes.Count ? nodes[index + 1] : index > 0 ? nodes[index - 1] : parent;
            treeList.OnNodeRemoving(node, next);
            nodes.RemoveAt(index);
            node.TreeNode.Remove();
            node.Owner = null;
            node.ParentNode = null;
        }

        public void Clear()
        {
            if (nodes.Count == 0) return;
            var focused = treeList.FocusedNode;
            if (focused != null && (nodes.Contains(focused) || nodes.Any(focused.HasAsParent))) treeList.OnNodeRemoving(focused, parent);
            foreach (var n in nodes) { n.Owner = null; n.ParentNode = null; }
            nodes.Clear();
            ViewNodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator() { return nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A node of a tree list: a value per column, child nodes, images and expanded state.</summary>
    public class TreeListNode
    {
        private readonly List<object> values = new List<object>();
        private readonly TreeList treeList;
        private int imageIndex = -1, selectImageIndex = -1;
        private bool hasChildren;
        internal readonly TreeNode TreeNode;
        internal TreeListNodes Owner;

        internal TreeListNode(int id, TreeList treeList)
        {
            Id = id;
            this.treeList = treeList;
            TreeNode = new TreeNode { Tag = this };
            Nodes = new TreeListNodes(treeList, this);
        }

        public int Id { get; }
        public TreeList TreeList { get { return Owner == null ? null : treeList; } }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public object Tag { get; set; }
        public bool Focused { get { return TreeList != null && treeList.FocusedNode == this; } }
        public bool Selected { get { return TreeList != null && treeList.Selection.Contains(this); } }
        /// <summary>
        /// CheckState is only stored, and the TreeView shows no check box for it, unlike
        /// DevExpress, which can show and toggle node check boxes.
        /// </summary>
        public CheckState CheckState { get; set; }
        public bool Checked { get { return CheckState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        /// <summary>
        /// Setting Visible to false does not hide the node from the TreeView here; in DevExpress,
        /// an invisible node is left out of the display.
        /// </summary>
        public bool Visible { get; set; } = true;

        public bool HasChildren { get { return hasChildren || Nodes.Count > 0; } set { hasChildren = value; } }

        /// <summary>The node shown above this one (expanded parents' children count).</summary>
        public TreeListNode PrevVisibleNode { get { return Node(TreeNode.PrevVisibleNode); } }
        public TreeListNode NextVisibleNode { get { return Node(TreeNode.NextVisibleNode); } }
        private static TreeListNode Node(TreeNode node) { return node?.Tag as TreeListNode; }

        public TreeListNode PrevNode { get { int i = Owner?.IndexOf(this) ?? -1; return i > 0 ? Owner[i - 1] : null; } }
        public TreeListNode NextNode { get { int i = Owner?.IndexOf(this) ?? -1; return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null; } }

        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; TreeNode.ImageIndex = value; } }
        public int SelectImageIndex { get { return selectImageIndex; } set { selectImageIndex = value; TreeNode.SelectedImageIndex = value; } }

        public bool Expanded
        {
            get { return TreeNode.IsExpanded; }
            set { if (value) TreeNode.Expand(); else TreeNode.Collapse(); }
        }

        public void ExpandAll() { TreeNode.ExpandAll(); }

        internal bool HasAsParent(TreeListNode node)
        {
            for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true;
            return false;
        }

        private int IndexOf(object columnId)
        {
            switch (columnId)
            {
                case TreeListColumn column: return column.AbsoluteIndex;
                case int index: return index;
                case string name:
                    var c = treeList.Columns.ColumnByFieldName(name) ?? treeList.Columns.FirstOrDefault(col => col.Name == name);
                    return c == null ? -1 : c.AbsoluteIndex;
                default: return -1;
            }
        }

        public object GetValue(object columnId)
        {
            int i = IndexOf(columnId);
            return i >= 0 && i < values.Count ? values[i] : null;
        }

        public void SetValue(object columnId, object value)
        {
            int i = IndexOf(columnId);
            if (i < 0) throw new ArgumentException("No column " + columnId, nameof(columnId));
            while (values.Count <= i) values.Add(null);
            values[i] = value;
            UpdateTreeNode();
        }

        public object this[object columnId]
        {
            get { return GetValue(columnId); }
            set { SetValue(columnId, value); }
        }

        internal void UpdateTreeNode()
        {
            var column = treeList.Columns.FirstVisible;
            object value = column == null ? (values.Count > 0 ? values[0] : null) : GetValue(column);
            string text = value?.ToString() ?? string.Empty;
            if (TreeNode.Text != text) TreeNode.Text = text;
        }
    }
}

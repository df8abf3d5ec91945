using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Furious.Data;

namespace Furious.Design
{
    /// <summary>
    /// Editor of one SmartSource: a tree of the source (its column list with one node per column,
    /// and its primary keys) and, beside it, the property frame of the selected node. The frames
    /// take the source from their node's parent, the column list or key list from their node.
    /// </summary>
    public class SmartSourceEditorForm : XtraForm
    {
        private readonly NodeDataCollection nodeDatas = new NodeDataCollection();
        private readonly IComponentChangeService componentChangeService;
        private readonly IDesignerHost designerHost;
        private readonly TreeView treeView;
        private readonly PanelControl framePanel;
        private FrameBase currentFrame;
        private bool canRaiseTreeNodeAfterSelected = true;

        public SmartSourceEditorForm(SmartSource source, IComponentChangeService changeService, IDesignerHost host)
        {
            componentChangeService = changeService;
            designerHost = host;

            treeView = new TreeView { Dock = DockStyle.Left, Width = 200, HideSelection = false };
            framePanel = new PanelControl { Dock = DockStyle.Fill };
            Controls.Add(framePanel);
            Controls.Add(treeView);
            Size = new System.Drawing.Size(720, 500);
            Text = source.Site != null ? source.Site.Name : source.TableCaption;

            TreeNode sourceNode = new TreeNode(Text) { Tag = source };
            TreeNode columnsNode = new TreeNode("数据列") { Tag = source.Columns };
            foreach (SmartColumn column in source.Columns)
            {
                columnsNode.Nodes.Add(CreateSmartColumnNode(column));
            }
            sourceNode.Nodes.Add(columnsNode);
            sourceNode.Nodes.Add(new TreeNode("主键列") { Tag = source.PrimaryColumns });
            treeView.Nodes.Add(sourceNode);
            sourceNode.Expand();

            treeView.AfterSelect += TreeViewAfterSelect;
        }

        /// <summary>
        /// The tree node of each column, keyed by the column; null for a column without one.
        /// </summary>
        public NodeDataCollection NodeDatas
        {
            get { return nodeDatas; }
        }

        /// <summary>
        /// False while a frame rearranges nodes, so selecting a node does not switch frames.
        /// </summary>
        public bool CanRaiseTreeNodeAfterSelected
        {
            get { return canRaiseTreeNodeAfterSelected; }
            set { canRaiseTreeNodeAfterSelected = value; }
        }

        public TreeNode CurrentTreeNode { get; set; }

        public TreeNode CreateSmartColumnNode(SmartColumn column)
        {
            TreeNode node = new TreeNode(column.Site != null ? column.Site.Name : column.FieldName) { Tag = column };
            nodeDatas[column] = node;
            return node;
        }

        public void SwapTreeNode(TreeNodeCollection nodes, int index1, int index2)
        {
            int low = Math.Min(index1, index2);
            int high = Math.Max(index1, index2);
            TreeNode lowNode = nodes[low];
            TreeNode highNode = nodes[high];
            nodes.RemoveAt(high);
            nodes.RemoveAt(low);
            nodes.Insert(low, highNode);
            nodes.Insert(high, lowNode);
        }

        /// <summary>
        /// Shows the frame of CurrentTreeNode: the column list for the source's columns, the key
        /// list for its primary keys, none for other nodes.
        /// </summary>
        public void RefrushCurrentFrame()
        {
            if (currentFrame != null)
            {
                framePanel.Controls.Remove(currentFrame);
                currentFrame.Dispose();
                currentFrame = null;
            }
            if (CurrentTreeNode == null)
            {
                return;
            }
            if (CurrentTreeNode.Tag is ColumnCollection)
            {
                currentFrame = new SmartColumnListPropertyFrame();
            }
            else if (CurrentTreeNode.Tag is List<SmartColumn>)
            {
                currentFrame = new SmartSourcePrimaryKeysPropertyFrame();
            }
            else
            {
                return;
            }
            currentFrame.Initialize(this, componentChangeService, designerHost, CurrentTreeNode);
            framePanel.Controls.Add(currentFrame);
            currentFrame.UpdateEditorValues();
        }

        private void TreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!canRaiseTreeNodeAfterSelected)
            {
                return;
            }
            CurrentTreeNode = e.Node;
            RefrushCurrentFrame();
        }

        public class NodeDataCollection : Dictionary<object, TreeNode>
        {
            public new TreeNode this[object key]
            {
                get
                {
                    TreeNode node;
                    return TryGetValue(key, out node) ? node : null;
                }
                set { base[key] = value; }
            }
        }
    }
}

/*
 * Edits the serial-number setting of one functional point: a single row in dsSerial and its column
 * rows in dsSerialColumn, which are linked to it through FSerialID. OnLoad loads or creates the
 * setting row, builds a tree with the setting as the root and its columns as children, then builds
 * the toolbar. Focusing a tree node shows an editor frame for that node's type in the right-hand
 * panel. Each frame is created once per node type, cached, and reused by refreshing its values.
 * EditMode, read from dsSerial.HasChanged, controls the toolbar, closing, collapsing and node
 * switching, so pending edits must be saved or undone first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business.Metadata;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;

namespace Selvirio.UI
{
    public partial class SerialNumberBuilderForm : SelvirioForm, IFrameContainer
    {
        #region 内部类型

        /// <summary>
        /// Node kinds stored in each tree node's FNodeType cell; they choose the frame type and the
        /// image, and gate the move buttons.
        /// </summary>
        protected enum SerialNodeType
        {
            SerialNode,
            SerialColumnNode
        }

        #endregion

        #region 字段

        /// <summary>
        /// Row of the functional point being configured. The code reads its FRowID, FChsName,
        /// FChtName, FEnName, FImageID and FOwnerID entries.
        /// </summary>
        private readonly IgnoreCaseHashtable functionalInfo;
        /// <summary>
        /// Frame now shown in the right panel; hidden before another frame is shown, and used by
        /// save, undo and the move handlers.
        /// </summary>
        private FrameBase currentFrame;
        /// <summary>
        /// True when columns are sorted and moved by FDisplayOrder; false when FSearchOrder is
        /// used.
        /// </summary>
        private bool isDisplayOrder = true;

        /// <summary>
        /// Frame class created for each node kind the first time a node of that kind is focused.
        /// </summary>
        private readonly Dictionary<SerialNodeType, Type> treeNodeFrameTypes = new Dictionary<SerialNodeType, Type>
        {
            { SerialNodeType.SerialNode, typeof(DynamicSerialFrame) },
            { SerialNodeType.SerialColumnNode, typeof(DynamicSerialColumnFrame) }
        };
        /// <summary>
        /// Cache of created frames, at most one per node kind, so switching back to a kind reuses
        /// its frame.
        /// </summary>
        private readonly Dictionary<SerialNodeType, FrameBase> treeNodeFrameIns = new Dictionary<SerialNodeType, FrameBase>();

        #endregion

        #region 构造函数

        public SerialNumberBuilderForm(IgnoreCaseHashtable functionalInfo)
        {
            this.functionalInfo = functionalInfo;

            // functionalInfo is assigned before InitializeComponent, and OnLoad later reads it to
            // filter and fill the data sources.
            InitializeComponent();
        }

        #endregion

        #region 重写

        protected override void OnLoad(EventArgs e)
        {
            // Order matters: the image keys must exist before nodes ask GetImageIndex for them,
            // the data source must have a current row before the tree is built, and the tree must
            // have a focused node before ReBuildActions reads CurrentNodeType.
            base.OnLoad(e);

            //添加节点图片索引
            imageSmall.AddImage(Properties.Resources.Common_FunctionalNode, "Catalog");
            // AddImage places these keyed images after the thirteen designer images, so
            // GetImageIndex returns -1 for them until OnLoad has run.
            imageSmall.AddImage(Properties.Resources.Simg_Table, "Physical");
            imageSmall.AddImage(Properties.Resources.Simg_Table_Link, "Logical");
            imageSmall.AddImage(Properties.Resources.Simg_Column, "Column");
            imageSmall.AddImage(Properties.Resources.Simg_Error, "ErrorColumn");
            imageSmall.AddImage(Properties.Resources.Simg_FilterColumn, "SearchColumn");

            //初始化数据源
            InitializeDataSource();

            //初始化树形节点
            InitializeTreeList("FIsDisplayColumn Desc,FDisplayOrder");

            //初始化操作列表
            ReBuildActions();
        }

        #endregion

        #region 事件

        //检验退出操作
        private void BarcodeSourceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while dsSerial has unsaved changes; the user must save or undo
            // first.
            if (EditMode)
            {
                LtMessageBox.MessageInfo(Properties.Resources.BarcodeSource_Info_CanNotClose);
                e.Cancel = true;
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 编辑模式
        /// </summary>
        protected bool EditMode
        {
            // The form counts as editing only while dsSerial reports changes; the toolbar and
            // node-switch guards all depend on this value.
            get { return dsSerial.HasChanged; }
        }

        /// <summary>
        /// 当前树节点.
        /// </summary>
        internal TreeListNode CurrentTreeNode
        {
            // Takes the first selected node, which the tree keeps in step with the focused node.
            get { return treeList.Selection[0]; }
        }

        /// <summary>
        /// 当前节点类型.
        /// </summary>
        protected SerialNodeType CurrentNodeType
        {
            // The cast needs a focused node holding a SerialNodeType in FNodeType; every node
            // built by this form stores one.
            get { return (SerialNodeType)CurrentTreeNode["FNodeType"]; }
        }

        /// <summary>
        /// 当前节点对象.
        /// </summary>
        protected object CurrentNodeObject
        {
            get
            {
                if (CurrentTreeNode == null)
                    return null;

                // FObject holds the DataRowView that the node represents, for both root and column
                // nodes.
                return CurrentTreeNode["FObject"];
            }
        }

        /// <summary>
        /// 当前数据行视图.
        /// </summary>
        protected DataRowView CurrentRowView
        {
            // The 'as' cast yields null when no node is focused or the node holds something other
            // than a DataRowView.
            get { return CurrentNodeObject as DataRowView; }
        }

        /// <summary>
        /// 当前数据行.
        /// </summary>
        protected DataRow CurrentRow
        {
            get { return CurrentRowView == null ? null : CurrentRowView.Row; }
        }

        #endregion

        #region 方法

        //初始化数据源
        private void InitializeDataSource()
        {
            // Loads only the setting rows of this functional point. Quotes in its FRowID are
            // doubled before the value goes into the SQL literal, so "a'b" becomes
            // "t1.FFunctionalID='a''b'".
            dsSerial.DbAccess = DbSelvirio;
            dsSerial.SourceScript.WhereBase =
                string.Format("t1.FFunctionalID='{0}'", Convert.ToString(functionalInfo["FRowID"]).Replace("'", "''"));

            //加载记录集.
            dsSerial.ReloadRecords();
            // After the reload there is either an existing row or a newly created default row, and
            // its FRowID is used to make it the current position.
            DataRowView serialRowView = InitializeSerial();
            //当前记录
            dsSerial.Position = dsSerial.Find("FRowID", serialRowView["FRowID"]);
        }

        //初始化报表功能点信息.
        private DataRowView InitializeSerial()
        {
            // When a setting row already exists, the current one is used as it stands.
            if (dsSerial.CurrentView.Count > 0)
                return dsSerial.CurrentRowView;

            //创建关联表
            DataRowView serialRowView = dsSerial.AddNew();
            // A new setting starts with no link source (Guid.Empty), so the tree shows no column
            // nodes for it and column nodes cannot be focused until a source is set.
            serialRowView["FRowID"] = Guid.NewGuid();
            serialRowView["FFunctionalID"] = functionalInfo["FRowID"];
            serialRowView["FLinkSourceID"] = Guid.Empty;
            serialRowView["FReportType"] = ReportTemplateType.StiDotmatrixReport;
            serialRowView["FTableName"] = string.Empty;
            serialRowView["FTableType"] = 1;
            serialRowView["FChsName"] = string.Empty;
            serialRowView["FChtName"] = string.Empty;
            serialRowView["FEnName"] = string.Empty;
            serialRowView["FOwnerID"] = Guid.Empty;
            // The Func* fields come from the functional point itself, matching the t3 columns that
            // the source query reads.
            serialRowView["FuncChsName"] = functionalInfo["FChsName"];
            serialRowView["FuncChtName"] = functionalInfo["FChtName"];
            serialRowView["FuncEnName"] = functionalInfo["FEnName"];
            serialRowView["FuncImageID"] = functionalInfo["FImageID"];
            serialRowView.EndEdit();

            // The default row is accepted at once, so it is the starting state of the data rather
            // than an unsaved edit.
            dsSerial.AcceptChanges();
            return serialRowView;
        }

        //初始化树形节点
        private void InitializeTreeList(string orderString)
        {
            // Clearing and rebuilding also focuses the new root, which fires FocusedNodeChanged
            // and refreshes the shown frame.
            treeList.Nodes.Clear();

            DataRowView serialRowView = dsSerial.CurrentRowView;
            TreeListNode masterNode = CreateSerialNode(serialRowView, orderString);

            if (masterNode != null)
                masterNode.Expanded = true;
        }

        #region 维护树节点

        /// <summary>
        /// 创建报表节点
        /// </summary>
        public TreeListNode CreateSerialNode(DataRowView serialRowView, string orderString)
        {
            // A null row yields no tree; InitializeTreeList then skips expanding it.
            if (serialRowView == null)
                return null;

            //主节点
            var masterNode = treeList.AppendNode(new object[]
            {
                SerialNodeType.SerialNode,
                CommonHelper.GetLocalName(serialRowView),
                serialRowView
            }, -1);
            //设置主节点图片索引
            masterNode.ImageIndex = masterNode.SelectImageIndex = GetImageIndex("Physical");

            // Column nodes are added only when FLinkSourceID is neither DBNull nor Guid.Empty;
            // otherwise the root has no children.
            if (serialRowView["FLinkSourceID"] != System.DBNull.Value && !Equals(serialRowView["FLinkSourceID"], Guid.Empty))
            {
                //初始化查询对象列节点
                CreateSerialColumnNodes(serialRowView, masterNode, orderString);
            }

            //选中创建的节点
            treeList.SetFocusedNode(masterNode);

            // The root is focused before returning, so callers find CurrentTreeNode already set.
            return masterNode;
        }

        /// <summary>
        /// 创建报表查询对象列节点集合
        /// </summary>
        public List<TreeListNode> CreateSerialColumnNodes(DataRowView serialRowView,
            TreeListNode serialNode, string orderString)
        {
            if (serialRowView == null)
                return null;

            var nodes = new List<TreeListNode>();
            // Old children are removed first, so repeated calls do not duplicate column nodes.
            serialNode.Nodes.Clear();

            // A fresh DataView reuses the source's current row filter with the caller's sort. For
            // example, "FIsDisplayColumn Desc,FDisplayOrder" lists display columns first, each
            // group ordered by FDisplayOrder.
            foreach (DataRowView columnRowView in new DataView(dsSerialColumn.CurrentTable,
                dsSerialColumn.CurrentView.RowFilter, orderString, DataViewRowState.CurrentRows))
            {
                TreeListNode columnNode = CreateSerialColumnNode(columnRowView, serialNode);
                if (columnNode != null)
                    nodes.Add(columnNode);
            }
            return nodes;
        }

        /// <summary>
        /// 创建报表查询对象列节点
        /// </summary>
        public TreeListNode CreateSerialColumnNode(
            DataRowView columnRowView, TreeListNode serialNode)
        {
            if (columnRowView == null)
                return null;

            var columnNode = treeList.AppendNode(new object[]
            {
                SerialNodeType.SerialColumnNode,
                CommonHelper.GetLocalName(columnRowView),
                columnRowView
            }, serialNode);

            // Search columns get the filter icon; FIsSearchColumn must equal boxed true, so DBNull
            // or false gives the plain column icon.
            columnNode.ImageIndex = columnNode.SelectImageIndex = Equals(columnRowView["FIsSearchColumn"], true)
                ? GetImageIndex("SearchColumn")
                : GetImageIndex("Column");

            return columnNode;
        }

        #endregion

        #region IFrameContainer 成员

        Control IFrameContainer.Parent
        {
            // Frames created by this form are placed in the right half of the splitter.
            get { return splitContainerControl1.Panel2; }
        }
        /// <summary>
        /// 重新构建操作列表
        /// </summary>
        public void ReBuildActions()
        {
            BarBaseButtonItem button;

            // The toolbar is rebuilt from scratch each time the mode or the focused node changes.
            toolBar.ItemLinks.Clear();
            if (EditMode)
            {
                // In edit mode only Save and Undo are offered; the number after each caption is
                // its index in imageSmall.
                button = new BarButtonItem(barManager, Properties.Resources.DocumentBase_Save, 10);
                button.ItemClick += OnSave;
                toolBar.ItemLinks.Add(button).BeginGroup = true;

                button = new BarButtonItem(barManager, Properties.Resources.DocumentBase_Undo, 11);
                button.ItemClick += OnUndo;
                toolBar.ItemLinks.Add(button);
            }
            else
            {
                //向上/向下
                var actionInfos = new Dictionary<string, bool>
                {
                    { "MoveUp", false },
                    { "MoveDown", false }
                };
                // Move buttons appear only for column nodes and only toward an existing sibling:
                // the first column gets no MoveUp, the last no MoveDown.
                if (CurrentNodeType == SerialNodeType.SerialColumnNode)
                {
                    actionInfos["MoveUp"] = CurrentTreeNode.PrevNode != null;
                    actionInfos["MoveDown"] = CurrentTreeNode.NextNode != null;
                }

                bool isFirstNode = true;
                if (actionInfos["MoveUp"])
                {
                    button = new BarButtonItem(barManager, Properties.Resources.FunctionalTree_Up, 8);
                    button.ItemClick += OnMoveUp;
                    toolBar.ItemLinks.Add(button).BeginGroup = true;

                    isFirstNode = false;
                }

                if (actionInfos["MoveDown"])
                {
                    button = new BarButtonItem(barManager, Properties.Resources.FunctionalTree_Down, 9);
                    button.ItemClick += OnMoveDown;
                    // MoveDown starts a new group only when no MoveUp button came before it.
                    toolBar.ItemLinks.Add(button).BeginGroup = isFirstNode;
                }

                // The caption names the other order, the one a click switches to. OnOrderType
                // reads this caption to decide the new mode.
                button = new BarButtonItem(barManager,
                    isDisplayOrder ? Properties.Resources.SerialNumberBuilderForm_OrderBySearch : Properties.Resources.SerialNumberBuilderForm_OrderByDisplay, 10);
                button.ItemClick += OnOrderType;
                toolBar.ItemLinks.Add(button).BeginGroup = true;

                button = new BarButtonItem(barManager, Properties.Resources.DocumentBase_Close, 12);
                button.ItemClick += (sender, e) =>
                {
                    Close();
                };
                toolBar.ItemLinks.Add(button).BeginGroup = true;
            }

            foreach (BarItemLink itemLink in toolBar.ItemLinks)
                itemLink.UserPaintStyle = BarItemPaintStyle.CaptionGlyph;
        }

        #endregion

        #region 树事件

        //编辑状态下不能折叠节点
        private void treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // While editing, nodes cannot be collapsed.
            e.CanCollapse = !EditMode;
        }

        //节点是否可以被选中
        private void treeList_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            // Re-focusing the same node is always allowed.
            if (e.Node == e.OldNode)
                return;
            if (e.Node != null && e.OldNode != null)
            {
                if (Equals(e.Node["FObject"], e.OldNode))
                    return;
            }

            // While there are unsaved changes, focus cannot move to another node.
            if (EditMode)
            {
                LtMessageBox.MessageInfo(Properties.Resources.BarcodeSource_NavTree_CanNotChangeNode);
                e.CanFocus = false;
                return;
            }

            //来源无效时不能切换节点
            var serialRowView = dsSerial.CurrentRowView;
            // Column nodes cannot be focused while the setting has no valid link source (DBNull or
            // Guid.Empty).
            if (e.Node != null && Equals(e.Node["FNodeType"], SerialNodeType.SerialColumnNode) &&
                (serialRowView["FLinkSourceID"] == System.DBNull.Value || Equals(serialRowView["FLinkSourceID"], Guid.Empty)))
            {
                LtMessageBox.MessageInfo(Properties.Resources.SerialNumberBuilderForm_PhysicalSourceInvalid);
                e.CanFocus = false;
            }
        }

        //当前选择节点改变后
        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Nothing changes if the node is the same or holds the same row, which avoids
            // rebuilding the frame needlessly.
            if (e.Node == e.OldNode)
                return;
            if (e.Node != null && e.OldNode != null)
            {
                if (Equals(e.Node["FObject"], e.OldNode["FObject"]))
                    return;
            }

            if (CurrentTreeNode == null)
                return;

            // The previous frame is hidden and disabled, not disposed, because it stays in the
            // cache.
            if (currentFrame != null)
                currentFrame.Enabled = currentFrame.Visible = false;

            bool initial = false;
            if (!treeNodeFrameIns.ContainsKey(CurrentNodeType))
            {
                // Double-checked creation under a lock on the form, so a node kind gets at most
                // one frame.
                lock (this)
                {
                    if (!treeNodeFrameIns.ContainsKey(CurrentNodeType))
                    {
                        //创建操作界面.
                        var frame = (FrameBase)Activator.CreateInstance(treeNodeFrameTypes[CurrentNodeType]);

                        //初始化参数.
                        frame.Properties["SerialSource"] = dsSerial;
                        // Every frame gets the same shared sources and settings; FOwnerID is
                        // unboxed to Guid and must hold one.
                        frame.Properties["SerialColumnSource"] = dsSerialColumn;
                        frame.Properties["ImageSmall"] = imageSmall;
                        frame.Properties["OwnerID"] = (Guid) functionalInfo["FOwnerID"];
                        frame.Properties["FunctionalInfo"] = functionalInfo;

                        //初始化对象.
                        frame.Initialization(CurrentNodeObject, this);

                        //缓存界面
                        treeNodeFrameIns.Add(CurrentNodeType, frame);
                        currentFrame = frame;
                        // A new frame was already set up by Initialization, so the update branch
                        // below is skipped for it.
                        initial = true;
                    }
                }
            }

            if (!initial)
            {
                //使用缓存生成界面.
                currentFrame = treeNodeFrameIns[CurrentNodeType];
                // A cached frame is pointed at the newly focused row instead of being built again.
                currentFrame.UpdateEditorValues(CurrentNodeObject);
            }

            currentFrame.Enabled = currentFrame.Visible = true;

            // Rebuilt after each switch because the move buttons depend on the focused node and
            // its siblings.
            ReBuildActions();
        }

        #endregion

        #region 按钮菜单事件

        //保存.
        protected void OnSave(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The setting source is accepted first, then the frame's own data; a failure in
                // either is reported and stops the rest of the save.
                dsSerial.AcceptChanges(true);
                currentFrame.AcceptChanges();

                //重新构建操作菜单
                ReBuildActions();

                // After saving the root, the tree is rebuilt from the saved row, because
                // CreateSerialNode reads FLinkSourceID to decide whether column nodes appear. The
                // current sort order is kept.
                switch (CurrentNodeType)
                {
                    case SerialNodeType.SerialNode:
                        var serialRowView = CurrentRowView;

                        //重新创建树节点
                        treeList.Nodes.Clear();
                        CreateSerialNode(serialRowView,
                            isDisplayOrder ? "FIsDisplayColumn Desc,FDisplayOrder" :
                            "FIsSearchColumn Desc,FSearchOrder");
                        treeList.ExpandAll();
                        break;
                }
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
                return;
            }
        }

        //撤销.
        protected void OnUndo(object sender, ItemClickEventArgs e)
        {
            // Both the setting source and the frame drop their changes; the toolbar then returns
            // to browse mode.
            dsSerial.CancelChanges();
            currentFrame.CancelChanges();

            //重新构建操作菜单
            ReBuildActions();
        }

        //向上移动
        protected void OnMoveUp(object sender, ItemClickEventArgs e)
        {
            // The guard repeats the button's conditions, so a stale click on a first or non-column
            // node does nothing.
            if (CurrentTreeNode == null || CurrentTreeNode.PrevNode == null || CurrentNodeType != SerialNodeType.SerialColumnNode)
                return;

            var oldcursor = Cursor;
            try
            {
                Cursor = Cursors.AppStarting;

                var currentNode = CurrentTreeNode;
                var swapNode = CurrentTreeNode.PrevNode;

                // Only the order field of the current mode is swapped; the other order field is
                // left as it is.
                var orderProp = isDisplayOrder ? "FDisplayOrder" : "FSearchOrder";
                var currentRowView = (DataRowView)currentNode["FObject"];
                var swapRowView = (DataRowView)swapNode["FObject"];
                // A DBNull order counts as 0.
                int currentOrder = currentRowView[orderProp] == DBNull.Value ? 0 : (int)currentRowView[orderProp];
                int swapOrder = swapRowView[orderProp] == DBNull.Value ? 0 : (int)swapRowView[orderProp];
                // Equal values are split so the swap still changes the order. For example, with 5
                // and 5 the previous row gets 6 and the current row 5. With 3 and 2 the previous
                // row gets 3 and the current row 2.
                if (currentOrder == swapOrder)
                    currentOrder++;
                ((DataRowView)swapNode["FObject"])[orderProp] = currentOrder;
                ((DataRowView)currentNode["FObject"])[orderProp] = swapOrder;

                // The new order values are committed at once, so a move does not put the form into
                // edit mode.
                dsSerial.AcceptChanges();

                //交换节点排序
                SwapNodeSort(currentNode, swapNode);
                // SwapNodeSort swaps the contents of the nodes, not their places, so the moved row
                // now sits in swapNode; focusing it keeps the selection on the same row.
                treeList.FocusedNode = swapNode;
                currentFrame.UpdateEditorValues(swapNode["FObject"]);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = oldcursor;
            }
        }

        //向下移动
        protected void OnMoveDown(object sender, ItemClickEventArgs e)
        {
            // Mirror of OnMoveUp toward the next sibling.
            if (CurrentTreeNode == null || CurrentTreeNode.NextNode == null || CurrentNodeType != SerialNodeType.SerialColumnNode)
                return;

            var oldcursor = Cursor;
            try
            {
                Cursor = Cursors.AppStarting;

                var currentNode = CurrentTreeNode;
                var swapNode = CurrentTreeNode.NextNode;

                var orderProp = isDisplayOrder ? "FDisplayOrder" : "FSearchOrder";
                var currentRowView = (DataRowView)currentNode["FObject"];
                var swapRowView = (DataRowView)swapNode["FObject"];
                int currentOrder = currentRowView[orderProp] == DBNull.Value ? 0 : (int)currentRowView[orderProp];
                int swapOrder = swapRowView[orderProp] == DBNull.Value ? 0 : (int)swapRowView[orderProp];
                // Here the next row's value is raised when the values are equal: with 5 and 5 the
                // next row gets 5 and the current row 6, so the current row sorts after it.
                if (currentOrder == swapOrder)
                    swapOrder++;
                ((DataRowView)swapNode["FObject"])[orderProp] = currentOrder;
                ((DataRowView)currentNode["FObject"])[orderProp] = swapOrder;

                dsSerial.AcceptChanges();

                //交换节点排序
                SwapNodeSort(currentNode, swapNode);
                treeList.FocusedNode = swapNode;
                currentFrame.UpdateEditorValues(swapNode["FObject"]);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = oldcursor;
            }
        }

        //交换节点排序
        protected void SwapNodeSort(TreeListNode node1, TreeListNode node2)
        {
            // Only two existing nodes of the same kind are swapped; otherwise nothing happens.
            if (node1 == null || node2 == null)
                return;
            if (node1["FNodeType"] == null || node2["FNodeType"] == null)
                return;
            if ((SerialNodeType)node1["FNodeType"] != (SerialNodeType)node2["FNodeType"])
                return;

            try
            {
                // BeginUpdate and EndUpdate in finally group the cell changes so the tree is
                // redrawn once, even if an exception is thrown.
                treeList.BeginUpdate();

                //1.保存节点信息到变量
                int imageIndex = node1.ImageIndex;
                // The row, kind, caption, image and expanded state are exchanged through temporary
                // variables while the nodes keep their positions, so the tree order matches the
                // swapped order values without a rebuild.
                var nodeType = (SerialNodeType)node1["FNodeType"];
                var nodeObject = (DataRowView)node1["FObject"];
                string nodeCaption = node1["FCaption"].ToString();
                bool nodeExpanded = node1.Expanded;
                //2.复制节点信息到变量
                node1["FObject"] = node2["FObject"];
                node1["FNodeType"] = node2["FNodeType"];
                node1["FCaption"] = node2["FCaption"];
                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
                node1.Expanded = node2.Expanded;
                //3.保存变量信息到节点
                node2["FObject"] = nodeObject;
                node2["FCaption"] = nodeCaption;
                node2["FNodeType"] = nodeType;
                node2.ImageIndex = node2.SelectImageIndex = imageIndex;
                node2.Expanded = nodeExpanded;
            }
            finally
            {
                treeList.EndUpdate();
            }
        }

        /// <summary>
        /// 排序方式
        /// </summary>
        protected void OnOrderType(object sender, ItemClickEventArgs e)
        {
            var barButton = e.Item as BarButtonItem;
            if (barButton == null)
                return;

            // The new mode comes from the caption just clicked: a button that offered display
            // order switches to display order.
            isDisplayOrder = barButton.Caption == Properties.Resources.SerialNumberBuilderForm_OrderByDisplay;
            // The caption now offers the order not in use, and the tree is rebuilt with the
            // matching sort string.
            barButton.Caption = isDisplayOrder ? Properties.Resources.SerialNumberBuilderForm_OrderBySearch : Properties.Resources.SerialNumberBuilderForm_OrderByDisplay;
            var orderString = isDisplayOrder ? "FIsDisplayColumn Desc,FDisplayOrder" : "FIsSearchColumn Desc,FSearchOrder";

            //初始化功能点树.
            InitializeTreeList(orderString);
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 获取图片索引.
        /// </summary>
        protected int GetImageIndex(string key)
        {
            // Unknown keys give -1, which the tree treats as no image.
            if (imageSmall.Images[key] == null)
                return -1;

            return imageSmall.Images.IndexOf(imageSmall.Images[key]);
        }

        #endregion

        #endregion
    }
}

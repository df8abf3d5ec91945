/*
 * Edits one report definition that belongs to a functional entry. Three linked data sources load
 * the report row and its child column and parameter rows, and a navigation tree shows them with
 * the report as root and one group node each for columns and parameters. Focusing a node picks, or
 * creates on first use, the property frame for that node's type, shows it in the right panel and
 * feeds it the node's DataRowView; the toolbar is rebuilt after each focus change so it offers
 * only the commands valid for that node. While EditMode is true, changing focus, collapsing and
 * closing are refused until Save or Undo ends the edit. FOrder values on child rows drive both the
 * tree order and the move up and move down commands.
 */
namespace Selvirio.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using Furious.Common;
    using Furious.Data;
    using Selvirio.Business;
    using Selvirio.UI.Properties;

    /// <summary>
    /// Hosts the frames as an IFrameContainer, which hands each frame this form and, through
    /// Parent, the right splitter panel to live in.
    /// </summary>
    public class ReportBuilderForm : SelvirioForm, IFrameContainer
    {
        /// <summary>
        /// Entry the report belongs to: "FRowID" filters the report query and becomes a new
        /// report's FFunctionalID, "FOwnerID" is cast to Guid for the frames, and the whole table
        /// is handed to each frame.
        /// </summary>
        private readonly IgnoreCaseHashtable functionalInfo;

        /// <summary>
        /// Only stores the entry and builds controls; data loading, tree building and toolbar setup
        /// wait until OnLoad.
        /// </summary>
        public ReportBuilderForm(IgnoreCaseHashtable functionalInfo)
        {
            this.functionalInfo = functionalInfo;

            InitializeComponent();
        }

        /// <summary>
        /// Node type to frame class. The group types ColumnsNode and ParamsNode have no entry, so
        /// focusing a group node leaves no frame shown.
        /// </summary>
        private readonly Dictionary<ReportNodeType, Type> treeNodeFrameTypes = new Dictionary<ReportNodeType, Type>
        {
            {ReportNodeType.ReportNode,typeof(ReportPropertyFrame)},
            {ReportNodeType.ReportColumnNode,typeof(ReportColumnFrame)},
            {ReportNodeType.ReportParamNode,typeof(ReportParamsFrame)}
        };
        /// <summary>
        /// One frame instance per node type, created on first focus and kept for the form's life,
        /// so every column node shares one ReportColumnFrame that is refilled with
        /// UpdateEditorValues.
        /// </summary>
        private readonly Dictionary<ReportNodeType, FrameBase> treeNodeFrameIns = new Dictionary<ReportNodeType, FrameBase>();
        /// <summary>
        /// Frame now shown in the right panel; null while a group node is focused.
        /// </summary>
        private FrameBase currentFrame;
        /// <summary>
        /// Node that had focus before an add command, so Undo can return to it after removing the
        /// unsaved new node.
        /// </summary>
        private TreeListNode oldFocuedNode;
        private bool editMode;
        /// <summary>
        /// True when the flag is set or the shown frame reports HasChanged, so pending frame edits
        /// count even while the flag is false. The setter rebuilds the toolbar only when the flag
        /// really changes.
        /// </summary>
        protected bool EditMode
        {
            get
            {
                if (editMode) return true;
                return currentFrame != null && currentFrame.HasChanged;
            }
            set
            {
                if (!Equals(editMode, value))
                {
                    editMode = value;
                    ReBuildActions();
                }
            }
        }

        /// <summary>
        /// Read from the selection rather than FocusedNode; methods here compare it with null
        /// before use.
        /// </summary>
        internal TreeListNode CurrentTreeNode { get { return treeList.Selection[0]; } }
        /// <summary>
        /// Casts the hidden FNodeType cell, which every Create*Node method fills with a
        /// ReportNodeType value.
        /// </summary>
        protected ReportNodeType CurrentNodeType { get { return (ReportNodeType)this.CurrentTreeNode["FNodeType"]; } }
        /// <summary>
        /// FObject holds the DataRowView behind the node; for the root and both group nodes this is
        /// the report row.
        /// </summary>
        protected object CurrentNodeObject
        {
            get
            {
                if (this.CurrentTreeNode == null)
                    return null;

                return this.CurrentTreeNode["FObject"];
            }
        }
        /// <summary>
        /// Null when the node's object is not a DataRowView.
        /// </summary>
        protected DataRowView CurrentRowView { get { return this.CurrentNodeObject as DataRowView; } }

        private IHelper commHelper;
        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        protected IHelper CommHelper
        {
            get
            {
                return commHelper ?? (commHelper = new Helper());
            }
        }

        /// <summary>
        /// Underlying DataRow of the current node, or null when there is no row view.
        /// </summary>
        protected DataRow CurrentRow
        {
            get
            {
                if (this.CurrentRowView == null)
                    return null;

                return this.CurrentRowView.Row;
            }
        }

        /// <summary>
        /// Order matters: data is loaded before the tree is built from the current report row, and
        /// the toolbar last because ReBuildActions reads the current tree node.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Keys added here, such as "Report" and "Group", are what GetImageIndex looks up when
            // nodes are created.
            this.imageSmall.AddImage(Resources.Simg_Report, "Report");
            this.imageSmall.AddImage(Resources.Common_FunctionalNode, "Group");
            this.imageSmall.AddImage(Resources.Simg_Column, "Column");
            this.imageSmall.AddImage(Resources.Simg_Variable, "Param");
            this.imageSmall.AddImage(Resources.Simg_Error, "ErrorColumn");
            this.imageSmall.AddImage(Resources.Simg_Error, "ErrorParam");
            this.imageSmall.AddImage(SourceResources.Common_FieldType, "FieldType");

            // InitializeDataSource must run first so dsReport.CurrentRowView exists when
            // InitializeTreeList reads it.
            this.InitializeDataSource();
            this.InitializeTreeList();
            this.ReBuildActions();
        }
        /// <summary>
        /// Cancelling the close keeps unsaved report, column or parameter edits from being dropped
        /// without Save or Undo.
        /// </summary>
        private void BarcodeSourceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 禁止编辑状态下关闭窗体
            if (this.EditMode)
            {
                LtMessageBox.MessageInfo(Resources.BarcodeSource_Info_CanNotClose);
                e.Cancel = true;
            }
        }

        #region 数据源初始化代码
        // 数据源初始化
        private void InitializeDataSource()
        {
            // 设置DbAccess
            this.dsReport.DbAccess = this.DbSelvirio;

            // 设置查询条件
            this.dsReport.SourceScript.WhereBase = string.Format("FFunctionalID='{0}'", Convert.ToString(this.functionalInfo["FRowID"]).Replace("'", "''"));

            // 首次刷新数据源记录集
            this.dsReport.ReloadRecords();

            // Makes sure a report row exists, either the first one loaded for this entry or a new
            // blank one.
            DataRowView currentRowView = this.InitializeReport();

            // Moves dsReport onto that row, so dsReport.CurrentRowView, read by the tree builder
            // and by the add commands as the parent FRowID, is this report.
            this.dsReport.Position = this.dsReport.Find("FRowID", currentRowView["FRowID"]);
        }

        // 初始化报表数据
        private DataRowView InitializeReport()
        {
            // With at least one loaded report, its current row is used as is; otherwise a blank
            // report is created for this entry.
            if ((this.dsReport.CurrentView.Count > 0))
                return this.dsReport.CurrentRowView;

            // The new row gets a fresh Guid key, the entry's FRowID and empty strings for number,
            // the three names and the script.
            DataRowView result = this.dsReport.AddNew();

            result["FRowID"] = Guid.NewGuid();
            result["FFunctionalID"] = this.functionalInfo["FRowID"];
            result["FNumber"] = string.Empty;
            result["FChsName"] = string.Empty;
            result["FChtName"] = string.Empty;
            result["FEnName"] = string.Empty;
            result["FScript"] = string.Empty;

            // EndEdit closes the AddNew edit before AcceptChanges is called on the source, the
            // same call the move commands use to commit their edits.
            result.EndEdit();
            this.dsReport.AcceptChanges();

            return result;
        }
        #endregion 数据源初始化代码

        #region 导航树初始化代码
        /// <summary>
        /// Rebuilds the whole tree from scratch; clearing first also drops the three empty
        /// placeholder nodes the designer adds.
        /// </summary>
        private void InitializeTreeList()
        {
            this.treeList.Nodes.Clear();

            // 创建报表根节点
            DataRowView reportRowView = this.dsReport.CurrentRowView;
            TreeListNode reportNode = this.CreateReportNode(reportRowView);

            // reportNode is null when the source has no current row, and then the tree stays
            // empty.
            if (reportNode != null)
            {
                reportNode.ExpandAll();
            }
        }
        /// <summary>
        /// 创建报表根节点
        /// </summary>
        /// <param name="reportRowView"></param>
        /// <returns></returns>
        public TreeListNode CreateReportNode(DataRowView reportRowView)
        {
            // Returns null, adding nothing, for a missing report row.
            if (reportRowView == null)
            {
                return null;
            }

            // Cell values follow the column order FNodeType, FCaption, FObject; parent -1 makes
            // this a root node.
            TreeListNode reportNode = this.treeList.AppendNode(new object[] { ReportNodeType.ReportNode, CommonHelper.GetLocalName(reportRowView), reportRowView }, -1);
            reportNode.ImageIndex = reportNode.SelectImageIndex = this.GetImageIndex("Report");

            // 创建分组节点
            List<TreeListNode> propertyNodes = this.CreatePropertyNodes(reportRowView, reportNode);
            // 创建列及参数节点
            if ((propertyNodes.Count >= 1) && Equals(propertyNodes[0]["FNodeType"], ReportNodeType.ColumnsNode))
            {
                // Uses the groupColumnNode field that CreatePropertyNodes just set, which is the
                // same node as propertyNodes[0].
                this.CreateReportColumnNodes(reportRowView, this.groupColumnNode);
            }
            // Both group checks rely on CreatePropertyNodes returning the columns group first and
            // the parameters group second.
            if ((propertyNodes.Count >= 2) && Equals(propertyNodes[1]["FNodeType"], ReportNodeType.ParamsNode))
            {
                this.CreateReportParamNodes(reportRowView, this.groupParamNode);
            }

            // Focusing the root raises FocusedNodeChanged, which creates or refreshes the report
            // property frame and rebuilds the toolbar.
            this.treeList.SetFocusedNode(reportNode);

            return reportNode;
        }


        /// <summary>
        /// Group nodes replaced each time CreatePropertyNodes runs; OnAddColumn and OnAddParam
        /// append their new nodes under them.
        /// </summary>
        private TreeListNode groupColumnNode;
        private TreeListNode groupParamNode;
        /// <summary>
        /// 创建并返回节点集
        /// </summary>
        public List<TreeListNode> CreatePropertyNodes(DataRowView reportRowView, TreeListNode reportNode)
        {
            // Returns exactly two nodes, columns group then parameters group, both carrying the
            // report row as FObject.
            List<TreeListNode> result = new List<TreeListNode>();

            this.groupColumnNode = this.treeList.AppendNode(new object[] { ReportNodeType.ColumnsNode, Resources.ReportBuilderForm_ReportColumn, reportRowView }, reportNode);
            this.groupColumnNode.ImageIndex = this.groupColumnNode.SelectImageIndex = this.GetImageIndex("Group");
            result.Add(this.groupColumnNode);

            this.groupParamNode = this.treeList.AppendNode(new object[] { ReportNodeType.ParamsNode, Resources.ReportBuilderForm_ReportParam, reportRowView }, reportNode);
            this.groupParamNode.ImageIndex = this.groupParamNode.SelectImageIndex = this.GetImageIndex("Group");
            result.Add(this.groupParamNode);

            return result;
        }

        /// <summary>
        /// 创建分组节点下面的显示字段节点
        /// 返回显示字段的节点
        /// </summary>
        public List<TreeListNode> CreateReportColumnNodes(DataRowView reportRowView, TreeListNode groupNode)
        {
            // The report row is only null-checked; the child rows come from dsReportColumn's own
            // current table.
            if (reportRowView == null)
            {
                return null;
            }
            // Collects only nodes actually created, so a null row view leaves no gap.
            List<TreeListNode> nodes = new List<TreeListNode>();

            // Clearing first lets this run again without duplicating column nodes.
            groupNode.Nodes.Clear();
            // 对显示字段按顺序显示
            DataView dataView = new DataView(this.dsReportColumn.CurrentTable, this.dsReportColumn.CurrentView.RowFilter,
                this.dsReportColumn.CurrentView.Sort, DataViewRowState.CurrentRows);
            TreeListNode createNode;

            // The copy view uses the source's current RowFilter and Sort with CurrentRows, so
            // deleted rows are skipped and nodes follow the same order the source shows.
            foreach (DataRowView columnRowView in dataView)
            {

                createNode = this.CreateReportColumnNode(columnRowView, groupNode);

                if (createNode != null)
                {
                    nodes.Add(createNode);
                }
            }

            return nodes;
        }
        /// <summary>
        /// 创建分组节点下面的显示字段节点
        /// </summary>
        public TreeListNode CreateReportColumnNode(DataRowView columnRowView, TreeListNode groupNode)
        {
            // A null row yields null rather than an empty node.
            if (columnRowView == null)
            {
                return null;
            }
            // Leaf node whose FObject is the column row; its caption comes from
            // CommonHelper.GetLocalName.
            TreeListNode node = this.treeList.AppendNode(new object[] { ReportNodeType.ReportColumnNode, CommonHelper.GetLocalName(columnRowView), columnRowView }, groupNode);
            node.ImageIndex = node.SelectImageIndex = this.GetImageIndex("Column");
            return node;
        }

        /// <summary>
        /// 创建分组节点下面的参数节点
        /// </summary>
        public List<TreeListNode> CreateReportParamNodes(DataRowView reportRowView, TreeListNode groupNode)
        {
            // Same pattern as CreateReportColumnNodes, reading dsReportParams instead.
            if (reportRowView == null)
            {
                return null;
            }

            List<TreeListNode> nodes = new List<TreeListNode>();

            // Clearing first lets this run again without duplicating parameter nodes.
            groupNode.Nodes.Clear();

            // 对参数字段按顺序显示
            DataView dataView = new DataView(this.dsReportParams.CurrentTable, this.dsReportParams.CurrentView.RowFilter,
                this.dsReportParams.CurrentView.Sort, DataViewRowState.CurrentRows);
            TreeListNode createNode;

            // CurrentRows skips deleted parameters; order follows the source view's Sort.
            foreach (DataRowView paramRowView in dataView)
            {

                createNode = this.CreateReportParamNode(paramRowView, groupNode);

                if (createNode != null)
                {
                    nodes.Add(createNode);
                }
            }

            return nodes;
        }
        /// <summary>
        /// 创建分组节点下面的参数节点
        /// </summary>
        public TreeListNode CreateReportParamNode(DataRowView paramRowView, TreeListNode groupNode)
        {
            // A null row yields null rather than an empty node.
            if (paramRowView == null)
            {
                return null;
            }
            // Leaf node whose FObject is the parameter row, shown with the "Param" image.
            TreeListNode node = this.treeList.AppendNode(new object[] { ReportNodeType.ReportParamNode, CommonHelper.GetLocalName(paramRowView), paramRowView }, groupNode);
            node.ImageIndex = node.SelectImageIndex = this.GetImageIndex("Param");
            return node;
        }

        /// <summary>
        /// Syncs one node with its row after save, undo or delete: a node whose row is missing,
        /// Deleted or Detached is removed, any other gets its caption refreshed.
        /// </summary>
        public void ReBuildTreeNode(TreeListNode currentNode)
        {
            if (currentNode == null)
                return;

            // A node whose FObject is not a DataRowView counts as missing and is deleted.
            DataRowView currentRow = currentNode["FObject"] as DataRowView;
            if (currentRow == null || currentRow.Row == null
                || currentRow.Row.RowState == DataRowState.Deleted
                || currentRow.Row.RowState == DataRowState.Detached)
            {
                this.treeList.DeleteNode(currentNode);
            }
            else
            {
                currentNode["FCaption"] = CommonHelper.GetLocalName(currentRow);
            }
        }

        #endregion 导航树初始化代码

        /// <summary>
        /// Explicit implementation, so frames get the right splitter panel while the form's own
        /// Control.Parent stays unchanged.
        /// </summary>
        Control IFrameContainer.Parent
        {
            get { return this.splitContainerControl1.Panel2; }
        }

        /// <summary>
        /// Throws away every toolbar link and rebuilds from the current state: in edit mode only
        /// Save and Undo are offered, otherwise the commands valid for the focused node plus Close.
        /// </summary>
        public void ReBuildActions()
        {
            // Old items are not reused; each rebuild makes new BarButtonItems with fresh handlers.
            toolBar.ItemLinks.Clear();

            // 编辑状态
            if (EditMode)
            {
                // 添加保存按钮
                var barItem = new BarButtonItem(this.barManager, Resources.DocumentBase_Save, this.GetImageIndex("Save"));
                // Save and Undo are the only ways out of edit mode, since focus changes and
                // closing are blocked meanwhile.
                barItem.ItemClick += this.OnSave;
                this.toolBar.ItemLinks.Add(barItem).BeginGroup = true;

                // 添加放弃按钮
                barItem = new BarButtonItem(this.barManager, Resources.DocumentBase_Undo, this.GetImageIndex("Undo"));
                barItem.ItemClick += this.OnUndo;
                this.toolBar.ItemLinks.Add(barItem);
            }
            else
            {
                // 操作开关字典
                Dictionary<string, bool> switchDic = new Dictionary<string, bool>
                {
                    { "MoveUp", false},
                    { "MoveDown", false},
                    { "AddColumn", false},
                    { "RemoveColumn", false},
                    { "AddParam", false},
                    { "RemoveParam", false},
                    { "Intelligent", false},
                    { "IntelligentParam", false},
                };

                // 上移、下移
                switchDic["MoveUp"] = (this.CurrentNodeType == ReportNodeType.ReportColumnNode 
                    || this.CurrentNodeType == ReportNodeType.ReportParamNode) 
                    && this.CurrentTreeNode.PrevNode != null;
                // Moving needs a sibling in that direction; the first child gets no MoveUp and the
                // last no MoveDown.
                switchDic["MoveDown"] = (this.CurrentNodeType == ReportNodeType.ReportColumnNode 
                    || this.CurrentNodeType == ReportNodeType.ReportParamNode) 
                    && this.CurrentTreeNode.NextNode != null;

                // 可添加列
                switchDic["AddColumn"] =
                    this.CurrentNodeType == ReportNodeType.ColumnsNode
                    || this.CurrentNodeType == ReportNodeType.ReportNode;

                // 可添加参数
                switchDic["AddParam"] =
                    this.CurrentNodeType == ReportNodeType.ParamsNode
                    || this.CurrentNodeType == ReportNodeType.ReportNode;

                // 可删除列
                switchDic["RemoveColumn"] = (this.CurrentNodeType == ReportNodeType.ReportColumnNode);

                // 可删除参数
                switchDic["RemoveParam"] = (this.CurrentNodeType == ReportNodeType.ReportParamNode);

                // 可智能分析
                switchDic["Intelligent"] = this.CurrentNodeType == ReportNodeType.ReportNode;

                // 可智能分析参数
                switchDic["IntelligentParam"] =
                    this.CurrentNodeType == ReportNodeType.ColumnsNode
                    || this.CurrentNodeType == ReportNodeType.ReportNode;

                // Within each block, the first button shown starts a separator group. Example: a
                // column node with a previous sibling but no next one shows RemoveColumn as a new
                // group, then MoveUp as a new group, then Close.
                bool isBeginGroup = true;


                // 添加列
                if (switchDic["AddColumn"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.ReportBuilderForm_AddField, this.GetImageIndex("Column"));
                    barItem.ItemClick += this.OnAddColumn;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = true;
                    isBeginGroup = false;
                }
                // 删除列
                if (switchDic["RemoveColumn"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.ReportBuilderForm_RemoveField, this.GetImageIndex("DeleteColumn"));
                    barItem.ItemClick += this.OnRemoveColumn;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = isBeginGroup;
                    isBeginGroup = false;
                }
                // 添加参数
                if (switchDic["AddParam"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.ReportBuilderForm_AddParam, this.GetImageIndex("Param"));
                    barItem.ItemClick += this.OnAddParam;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = isBeginGroup;
                    isBeginGroup = false;
                }
                // 删除参数
                if (switchDic["RemoveParam"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.ReportBuilderForm_RemoveParam, this.GetImageIndex("DeleteParam"));
                    barItem.ItemClick += this.OnRemoveParam;
                    // The flag is not cleared here because the move block below sets it again
                    // anyway.
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = isBeginGroup;
                }

                // Reset so the first move button starts its own group.
                isBeginGroup = true;
                // 上移
                if (switchDic["MoveUp"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.FunctionalTree_Up, this.GetImageIndex("MoveUp"));
                    barItem.ItemClick += this.OnMoveUp;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = true;
                    isBeginGroup = false;
                }
                // 下移
                if (switchDic["MoveDown"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.FunctionalTree_Down, this.GetImageIndex("MoveDown"));
                    barItem.ItemClick += this.OnMoveDown;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = isBeginGroup;
                }

                // 智能分析
                isBeginGroup = true;
                if (switchDic["Intelligent"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.ReportBuilderForm_AutoaAnalysis, this.GetImageIndex("Intelligent"));
                    barItem.ItemClick += this.OnIntelligent;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = true;
                    isBeginGroup = false;
                }

                if (switchDic["IntelligentParam"])
                {
                    BarButtonItem barItem = new BarButtonItem(this.barManager, Resources.FunctionalTree_Down, this.GetImageIndex("MoveDown"));
                    barItem.ItemClick += this.OnMoveDown;
                    this.toolBar.ItemLinks.Add(barItem).BeginGroup = isBeginGroup;
                }

                // 添加退出按钮
                var barItemClose = new BarButtonItem(this.barManager, Resources.DocumentBase_Close, this.GetImageIndex("Exit"));
                // Closing still goes through FormClosing, which refuses while EditMode is true.
                barItemClose.ItemClick += (sender, eventArgs) => this.Close();
                this.toolBar.ItemLinks.Add(barItemClose).BeginGroup = true;
            }

            // 批量处理风格
            foreach (BarItemLink barItemLink in this.toolBar.ItemLinks)
            {
                // Every link, edit-mode or not, shows both caption and image.
                barItemLink.UserPaintStyle = BarItemPaintStyle.CaptionGlyph;
            }
        }

        #region TreeList事件代码

        private void treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // Collapsing is blocked during an edit so the node being edited stays visible.
            e.CanCollapse = !EditMode;
        }

        /// <summary>
        /// OldNode is read through the base FocusedNodeChangedEventArgs; focusing the already
        /// focused node is always allowed.
        /// </summary>
        private void treeList_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (Equals(e.Node, ((FocusedNodeChangedEventArgs)e).OldNode))
                return;

            // Refusing the move keeps the shown frame tied to the row whose pending edits still
            // need Save or Undo.
            if (EditMode)
            {
                LtMessageBox.MessageInfo(Resources.BarcodeSource_NavTree_CanNotChangeNode);
                e.CanFocus = false;
            }
        }

        /// <summary>
        /// Hides the old frame, then shows the frame for the new node's type, creating it on first
        /// use, and rebuilds the toolbar.
        /// </summary>
        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Nothing to do when focus did not really move or no node is selected.
            if (Equals(e.Node, e.OldNode))
                return;
            if (this.CurrentTreeNode == null)
                return;

            // 结束隐藏当前FRAME
            if (this.currentFrame != null)
                this.currentFrame.Enabled = this.currentFrame.Visible = false;

            // 得到当前节点FRAME
            bool blnNewFrame = false;
            // Checked again inside the lock before a frame is created.
            if (!treeNodeFrameIns.ContainsKey(CurrentNodeType))
            {
                lock (this)
                {
                    // Only types listed in treeNodeFrameTypes get a frame; for group nodes
                    // blnNewFrame stays false and the lookup below yields null.
                    if (!treeNodeFrameIns.ContainsKey(CurrentNodeType) && treeNodeFrameTypes.ContainsKey(CurrentNodeType))
                    {
                        // Created through its parameterless constructor from the mapped type.
                        FrameBase frame = (FrameBase)Activator.CreateInstance(treeNodeFrameTypes[CurrentNodeType]);

                        // Properties are set before Initialization so the frame can use the
                        // sources, images and entry data there.
                        frame.Properties["ReportSource"] = this.dsReport;
                        frame.Properties["ReportColumnSource"] = this.dsReportColumn;
                        frame.Properties["ReportParamSource"] = this.dsReportParams;
                        frame.Properties["ReportParamSource"] = this.dsReportParams;
                        frame.Properties["ImageSmall"] = this.imageSmall;
                        // The cast throws if the entry's FOwnerID is not a Guid.
                        frame.Properties["OwnerID"] = (Guid)this.functionalInfo["FOwnerID"];
                        frame.Properties["FunctionalInfo"] = this.functionalInfo;

                        // A new frame is filled through Initialization; reused frames get
                        // UpdateEditorValues instead.
                        frame.Initialization(this.CurrentNodeObject, this);
                        treeNodeFrameIns.Add(CurrentNodeType, frame);

                        this.currentFrame = frame;

                        blnNewFrame = true;
                    }
                }
            }
            // Reuses the cached frame for this type and refills it with the new node's row.
            if (!blnNewFrame)
            {
                // Null for group node types, so no frame is shown for them.
                this.currentFrame = treeNodeFrameIns.ContainsKey(CurrentNodeType) ? treeNodeFrameIns[CurrentNodeType] : null;
                if (this.currentFrame != null)
                    this.currentFrame.UpdateEditorValues(this.CurrentNodeObject);
            }
            // 开启当前FRAME
            if (this.currentFrame != null)
                this.currentFrame.Enabled = this.currentFrame.Visible = true;

            // The toolbar is rebuilt for the new node even when no frame exists for it.
            this.ReBuildActions();
        }
        #endregion TreeList事件代码

        #region Command代码片

        /// <summary>
        /// 保存修改
        /// </summary>
        protected void OnSave(object sender, ItemClickEventArgs e)
        {
            
            // Any failure in the steps below is shown in a message box instead of being thrown.
            try
            {
                // The report source is committed before the frame accepts its own changes.
                this.dsReport.AcceptChanges(true);
                this.currentFrame.AcceptChanges();

                // Refreshes the caption, or removes the node if its row is gone.
                this.ReBuildTreeNode(CurrentTreeNode);

                // 重建编辑工具条
                this.ReBuildActions();

                // Only saving the report node rebuilds the whole tree; the row view is read first
                // because clearing the tree removes the node that holds it.
                switch (this.CurrentNodeType)
                {
                    case ReportNodeType.ReportNode:
                        DataRowView currentRowView = this.CurrentRowView;
                        treeList.Nodes.Clear();
                        this.CreateReportNode(currentRowView);
                        this.treeList.ExpandAll();
                        break;
                }
            }
            catch (Exception exc)
            {
                LtMessageBox.MessageError(exc.Message);
            }
        }

        /// <summary>
        /// 放弃修改
        /// </summary>
        protected void OnUndo(object sender, ItemClickEventArgs e)
        {
            // A Detached current row means an add command created it and it was never committed,
            // so its tree node must go too.
            bool isRemoveNode = false;

            // 判断当前记录是否为新增
            if (this.currentFrame is ReportPropertyFrame)
            {
                // Checks the current row of the source that matches the frame type, not the row
                // stored on the node.
                if (this.dsReport.CurrentRowView.Row.RowState == DataRowState.Detached)
                    isRemoveNode = true;
            }
            else if (this.currentFrame is ReportColumnFrame)
            {
                if (this.dsReportColumn.CurrentRowView.Row.RowState == DataRowState.Detached)
                    isRemoveNode = true;
            }
            else if (this.currentFrame is ReportParamsFrame)
            {
                if (this.dsReportParams.CurrentRowView.Row.RowState == DataRowState.Detached)
                    isRemoveNode = true;
            }

            // 放弃修改
            this.currentFrame.CancelChanges();
            // The frame cancels first, then the report source, which has both child sources
            // attached.
            this.dsReport.CancelChanges();

            // After the unsaved node is removed, focus goes back to the node that had it before
            // the add.
            if (isRemoveNode)
            {
                this.treeList.Nodes.Remove(this.CurrentTreeNode);
                if (this.oldFocuedNode != null)
                    this.treeList.SetFocusedNode(this.oldFocuedNode);
            }

            // Runs on whichever node is now current, refreshing its caption or removing it if its
            // row is gone.
            this.ReBuildTreeNode(CurrentTreeNode);

            // 重建编辑工具条
            this.ReBuildActions();
        }

        /// <summary>
        /// 上移记录
        /// </summary>
        protected void OnMoveUp(object sender, ItemClickEventArgs e)
        {
            // Same condition the toolbar uses to offer MoveUp, checked again in case the state
            // changed.
            if (this.CurrentTreeNode == null
                || this.CurrentTreeNode.PrevNode == null
                || (this.CurrentNodeType != ReportNodeType.ReportColumnNode && this.CurrentNodeType != ReportNodeType.ReportParamNode))
                return;

            // The cursor is restored in finally even when the swap fails.
            Cursor currentCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.AppStarting;

                TreeListNode node0 = this.CurrentTreeNode;
                TreeListNode node1 = this.CurrentTreeNode.PrevNode;

                const string propertyBase = "FOrder";

                // A DBNull FOrder counts as 0.
                int temp0 = (((DataRowView)node0["FObject"])[propertyBase] == DBNull.Value ? 0 : (int)((DataRowView)node0["FObject"])[propertyBase]);
                int temp1 = (((DataRowView)node1["FObject"])[propertyBase] == DBNull.Value ? 0 : (int)((DataRowView)node1["FObject"])[propertyBase]);

                // Equal orders are split first so the swap still changes the order. Example: both
                // 3 gives temp0 = 4, so the previous row gets 4 and the moved row 3; with 5 and 4
                // they simply trade.
                if (temp0 == temp1)
                {
                    temp0++;
                }

                ((DataRowView)node1["FObject"])[propertyBase] = temp0;
                ((DataRowView)node0["FObject"])[propertyBase] = temp1;

                // Committed through the report source, which has dsReportColumn and dsReportParams
                // attached.
                this.dsReport.AcceptChanges();
                // Node contents trade places instead of the nodes themselves, so the upper node
                // now holds the moved row.
                this.SwapNodeSort(node0, node1);

                // node1 now holds the moved row, so focus follows it and the frame is refilled
                // with that row.
                this.treeList.FocusedNode = node1;
                this.currentFrame.UpdateEditorValues(node1["FObject"]);
            }
            catch (Exception exc)
            {
                LtMessageBox.MessageError(exc.Message);
            }
            finally
            {
                this.Cursor = currentCursor;
            }
        }

        /// <summary>
        /// 下移记录
        /// </summary>
        protected void OnMoveDown(object sender, ItemClickEventArgs e)
        {
            // Same condition the toolbar uses to offer MoveDown.
            if (this.CurrentTreeNode == null
                || this.CurrentTreeNode.NextNode == null
                || (this.CurrentNodeType != ReportNodeType.ReportColumnNode && this.CurrentNodeType != ReportNodeType.ReportParamNode))
                return;
            // The cursor is restored in finally even when the swap fails.
            Cursor currentCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.AppStarting;

                TreeListNode node0 = this.CurrentTreeNode;
                TreeListNode node1 = this.CurrentTreeNode.NextNode;

                const string propertyBase = "FOrder";

                // A DBNull FOrder counts as 0.
                int temp0 = (((DataRowView)node0["FObject"])[propertyBase] == DBNull.Value ? 0 : (int)((DataRowView)node0["FObject"])[propertyBase]);
                int temp1 = (((DataRowView)node1["FObject"])[propertyBase] == DBNull.Value ? 0 : (int)((DataRowView)node1["FObject"])[propertyBase]);

                // Equal orders are split first. Example: both 3 gives temp1 = 4, so the next row
                // gets 3 and the moved row 4, and the moved row now sorts after it.
                if (temp0 == temp1)
                {
                    temp1++;
                }

                ((DataRowView)node1["FObject"])[propertyBase] = temp0;
                ((DataRowView)node0["FObject"])[propertyBase] = temp1;

                // Committed through the report source, as in OnMoveUp.
                this.dsReport.AcceptChanges();
                // The lower node now holds the moved row.
                this.SwapNodeSort(node0, node1);

                // node1 now holds the moved row, so focus follows it and the frame is refilled
                // with that row.
                this.treeList.FocusedNode = node1;
                this.currentFrame.UpdateEditorValues(node1["FObject"]);
            }
            catch (Exception exc)
            {
                LtMessageBox.MessageError(exc.Message);
            }
            finally
            {
                this.Cursor = currentCursor;
            }
        }

        /// <summary>
        /// 添加报表列
        /// </summary>
        protected void OnAddColumn(object sender, ItemClickEventArgs e)
        {
            // Remembered so Undo can return focus here after removing the new node.
            this.oldFocuedNode = this.CurrentTreeNode;

            // 添加一个Column对象
            DataView dataView = new DataView(this.dsReportColumn.CurrentTable, string.Empty, "FOrder", DataViewRowState.CurrentRows);
            // One past the highest FOrder among current rows of the whole column table, not only
            // this report's. Example: orders 1, 2, 5 give 6; an empty table gives 1.
            int finalOrder = dataView.Count > 0 ? (int)dataView[dataView.Count - 1]["FOrder"] + 1 : 1;

            // The new row stays uncommitted; Undo sees it as Detached and removes its node.
            DataRowView columnRow = this.dsReportColumn.AddNew();
            columnRow["FRowID"] = Guid.NewGuid();
            // Links the column to the current report through FReportID.
            columnRow["FReportID"] = this.dsReport.CurrentRowView["FRowID"];
            columnRow["FOrder"] = finalOrder;
            columnRow["FIsDisplayColumn"] = true;   // 默认为显示
            // EndEdit closes the AddNew edit before the node is built on the row.
            columnRow.EndEdit();

            // 创建节点
            TreeListNode node = this.CreateReportColumnNode(columnRow, this.groupColumnNode);
            // Focusing the new node runs FocusedNodeChanged, which makes currentFrame a
            // ReportColumnFrame, so the cast below depends on this step coming first.
            this.treeList.SetFocusedNode(node);

            // 更新新节点内容
            ((ReportColumnFrame)this.currentFrame).UpdateValue(Resources.SourceTableForm_CatalogDefaultName,
                Resources.SourceTableForm_CatalogDefaultName,
                Resources.SourceTableForm_CatalogDefaultName,
                Resources.SourceTableForm_CatalogDefaultName);

            // 重建编辑工具条
            this.ReBuildActions();
        }

        /// <summary>
        /// 删除报表列
        /// </summary>
        protected void OnRemoveColumn(object sender, ItemClickEventArgs e)
        {
            // Acts only on a column node with a row, and only after the user confirms.
            if (this.CurrentRowView == null)
                return;
            if (this.CurrentNodeType != ReportNodeType.ReportColumnNode)
                return;
            if (!LtMessageBox.MessageQuestion(Resources.ReportBuilderForm_DeleteReportFieldMessage))
                return;

            // Deleting then accepting leaves the row Deleted or Detached, which makes
            // ReBuildTreeNode remove the node.
            this.CurrentRowView.Delete();
            this.dsReportColumn.AcceptChanges();

            // Removes the node whose row was just deleted.
            this.ReBuildTreeNode(this.CurrentTreeNode);
        }

        /// <summary>
        /// 添加报表参数
        /// </summary>
        protected void OnAddParam(object sender, ItemClickEventArgs e)
        {
            // Remembered so Undo can return focus here after removing the new node.
            this.oldFocuedNode = this.CurrentTreeNode;

            // 添加一个Param对象
            DataView dataView = new DataView(this.dsReportParams.CurrentTable, string.Empty, "FOrder", DataViewRowState.CurrentRows);
            // One past the highest FOrder among current parameter rows, or 1 when there are none.
            int finalOrder = dataView.Count > 0 ? (int)dataView[dataView.Count - 1]["FOrder"] + 1 : 1;

            // Left uncommitted like a new column, so Undo can drop it.
            DataRowView columnRow = this.dsReportParams.AddNew();
            columnRow["FRowID"] = Guid.NewGuid();
            columnRow["FReportID"] = this.dsReport.CurrentRowView["FRowID"];
            columnRow["FOrder"] = finalOrder;
            // Enum group and data type start empty.
            columnRow["FParamEnumGroupID"] = DBNull.Value;
            columnRow["FParamDataType"] = DBNull.Value;
            // EndEdit closes the AddNew edit before the node is built on the row.
            columnRow.EndEdit();

            // 创建节点
            TreeListNode node = this.CreateReportParamNode(columnRow, this.groupParamNode);
            // Focusing first makes currentFrame a ReportParamsFrame before the cast below.
            this.treeList.SetFocusedNode(node);

            // 更新新节点内容
            ((ReportParamsFrame)this.currentFrame).UpdateValue(Resources.SourceTableForm_CatalogDefaultName,
                Resources.SourceTableForm_CatalogDefaultName,
                Resources.SourceTableForm_CatalogDefaultName,
                Resources.SourceTableForm_CatalogDefaultName);

            // 重建编辑工具条
            this.ReBuildActions();
        }

        /// <summary>
        /// 删除报表参数
        /// </summary>
        protected void OnRemoveParam(object sender, ItemClickEventArgs e)
        {
            // Acts only on a parameter node with a row, and only after the user confirms.
            if (this.CurrentRowView == null)
                return;
            if (this.CurrentNodeType != ReportNodeType.ReportParamNode)
                return;
            if (!LtMessageBox.MessageQuestion(Resources.ReportBuilderForm_DeleteReportParamMessage))
                return;

            // Delete then accept leaves the row Deleted or Detached for ReBuildTreeNode.
            this.CurrentRowView.Delete();
            this.dsReportParams.AcceptChanges();

            // Removes the node whose row was just deleted.
            this.ReBuildTreeNode(this.CurrentTreeNode);
        }

        /// <summary>
        /// 执行智能分析
        /// </summary>
        protected void OnIntelligent(object sender, ItemClickEventArgs e)
        {
            // The dialog gets all three sources, so it may change the report, its columns and its
            // parameters.
            using (ReportIntelligentForm frm = new ReportIntelligentForm())
            {
                frm.Properties["ReportSource"] = this.dsReport;
                frm.Properties["ReportColumnSource"] = this.dsReportColumn;
                frm.Properties["ReportParamSource"] = this.dsReportParams;

                frm.ShowDialog();

                // OK commits everything through the report source; any other result cancels it.
                if (frm.DialogResult == DialogResult.OK)
                    this.dsReport.AcceptChanges();
                else
                    this.dsReport.CancelChanges();

                // The tree is rebuilt in both cases so it matches the sources.
                this.InitializeTreeList();
            }
        }

        #endregion Command代码片

        #region 节点排序
        /// <summary>
        /// Swaps everything a node shows (row, type, caption, image, expanded state) between two
        /// nodes, leaving the nodes where they are.
        /// </summary>
        protected void SwapNodeSort(TreeListNode node1, TreeListNode node2)
        {
            // Only two non-null nodes of the same known type are swapped; anything else is
            // ignored.
            if (node1 == null || node2 == null)
                return;
            if (node1["FNodeType"] == null || node2["FNodeType"] == null)
                return;
            if ((ReportNodeType)node1["FNodeType"] != (ReportNodeType)node2["FNodeType"])
                return;
            try
            {
                // BeginUpdate holds repaints until the swap is done, and finally always pairs it
                // with EndUpdate.
                this.treeList.BeginUpdate();

                // 交换图标索引
                int tempImageIndex = node1.ImageIndex;
                ReportNodeType tempNodeType = (ReportNodeType)node1["FNodeType"];
                DataRowView tempObject = (DataRowView)node1["FObject"];
                string tempCaption = node1["FCaption"].ToString();
                bool expanded = node1.Expanded;

                // node1's values are kept in the temporaries above before being overwritten here.
                node1["FObject"] = node2["FObject"];
                node1["FNodeType"] = node2["FNodeType"];
                node1["FCaption"] = node2["FCaption"];

                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
                node1.Expanded = node2.Expanded;

                node2["FObject"] = tempObject;
                node2["FCaption"] = tempCaption;
                node2["FNodeType"] = tempNodeType;

                node2.ImageIndex = node2.SelectImageIndex = tempImageIndex;
                node2.Expanded = expanded;
            }
            finally
            {
                this.treeList.EndUpdate();
            }
        }
        #endregion 节点排序

        #region 工具代码片
        // 返回指定键名所对应图标的索引值
        protected int GetImageIndex(string key)
        {
            // Returns -1 for an unknown key, and callers pass that on as the image index.
            if (this.imageSmall.Images[key] == null)
                return -1;

            return this.imageSmall.Images.IndexOf(this.imageSmall.Images[key]);
        }


        #endregion 工具代码片



        /// <summary>
        /// Stored in each node's FNodeType cell and used as the key for frame types and frame
        /// instances.
        /// </summary>
        protected enum ReportNodeType
        {
            /// <summary>
            /// Root node holding the report row.
            /// </summary>
            ReportNode,
            /// <summary>
            /// Leaf under the columns group holding one column row.
            /// </summary>
            ReportColumnNode,
            /// <summary>
            /// Leaf under the parameters group holding one parameter row.
            /// </summary>
            ReportParamNode,
            /// <summary>
            /// Group node for parameters; FObject is the report row.
            /// </summary>
            ParamsNode,
            /// <summary>
            /// Group node for columns; FObject is the report row.
            /// </summary>
            ColumnsNode,
        }

        /// <summary>
        /// Disposes the designer container, which holds imageSmall and barManager, before the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer container; imageSmall and barManager are created inside it.
        /// </summary>
        private IContainer components;

        #region Designer生成代码

        /// <summary>
        /// Builds the tree, toolbar and splitter and the three data sources. Both child sources use
        /// dsReport as parent and relate their FReportID column to its FRowID.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportBuilderForm));
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.tlcNodeType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.dsReport = new Furious.Data.SmartSource();
            this.dsReportColumn = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFReportID = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.dsColumnFName = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsReportParams = new Furious.Data.SmartSource();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.dsColumnFParamEnumGroupID = new Furious.Data.SmartColumn();
            this.dsColumnFParamDataType = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFNumber = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFScript = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReportColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReportParams)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcNodeType,
            this.tlcCaption,
            this.tlcObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            null,
            null,
            null}, -1);
            this.treeList.AppendNode(new object[] {
            null,
            null,
            null}, 0);
            this.treeList.AppendNode(new object[] {
            null,
            null,
            null}, 1);
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(233, 538);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeList_BeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList_BeforeFocusNode);
            // 
            // tlcNodeType
            // 
            this.tlcNodeType.Caption = "节点类型";
            this.tlcNodeType.FieldName = "FNodeType";
            this.tlcNodeType.Name = "tlcNodeType";
            // 
            // tlcCaption
            // 
            this.tlcCaption.Caption = "名称";
            this.tlcCaption.FieldName = "FCaption";
            this.tlcCaption.MinWidth = 73;
            this.tlcCaption.Name = "tlcCaption";
            this.tlcCaption.OptionsColumn.AllowEdit = false;
            this.tlcCaption.OptionsColumn.ReadOnly = true;
            this.tlcCaption.Visible = true;
            this.tlcCaption.VisibleIndex = 0;
            // 
            // tlcObject
            // 
            this.tlcObject.Caption = "数据";
            this.tlcObject.FieldName = "FObject";
            this.tlcObject.Name = "tlcObject";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            this.imageSmall.Images.SetKeyName(0, "QueryColumnNode");
            this.imageSmall.Images.SetKeyName(1, "Param");
            this.imageSmall.Images.SetKeyName(2, "Column");
            this.imageSmall.Images.SetKeyName(3, "MoveUp");
            this.imageSmall.Images.SetKeyName(4, "MoveDown");
            this.imageSmall.Images.SetKeyName(5, "Save");
            this.imageSmall.Images.SetKeyName(6, "Undo");
            this.imageSmall.Images.SetKeyName(7, "Exit");
            this.imageSmall.Images.SetKeyName(8, "DeleteColumn");
            this.imageSmall.Images.SetKeyName(9, "DeleteParam");
            this.imageSmall.Images.SetKeyName(10, "Intelligent");
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageSmall;
            this.barManager.MaxItemId = 0;
            // 
            // toolBar
            // 
            this.toolBar.BarName = "Tools";
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.Text = "Tools";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(784, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 562);
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 538);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 538);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(784, 538);
            this.splitContainerControl1.SplitterPosition = 233;
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // dsReport
            // 
            this.dsReport.Childs.Add(this.dsReportColumn);
            this.dsReport.Childs.Add(this.dsReportParams);
            this.dsReport.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFNumber,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFScript});
            this.dsReport.Key = "smartSource1";
            this.dsReport.LimitLoadRecords = 200000;
            this.dsReport.OwnerControl = this;
            this.dsReport.ParentSource = null;
            this.dsReport.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsReport.SourceScript = new Furious.Data.SqlScript("SELECT \r\n    FRowID,\r\n    FFunctionalID,\r\n    FNumber,\r\n    FChsName,\r\n    FChtName,\r\n    FEnName," +
                    "\r\n    FScript\r\nFROM T_Report", null, null);
            this.dsReport.TableCaption = "T_Report";
            this.dsReport.TableName = "T_Report";
            // 
            // dsReportColumn
            // 
            this.dsReportColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFReportID,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.dsColumnFName,
            this.dsColumnFOrder,
            this.dsColumnFIsDisplayColumn});
            this.dsReportColumn.Key = "dsReportColumn";
            this.dsReportColumn.LimitLoadRecords = 200000;
            this.dsReportColumn.OwnerControl = this;
            this.dsReportColumn.ParentSource = this.dsReport;
            this.dsReportColumn.PrimaryColumns.Add(this.smartColumn1);
            this.dsReportColumn.Relation.CurrentColumns.Add(this.dsColumnFReportID);
            this.dsReportColumn.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsReportColumn.SourceScript = new Furious.Data.SqlScript("SELECT \r\n    FRowID,\r\n    FReportID,\r\n    FChsName,\r\n    FChtName,\r\n    FEnName,\r\n " +
                    "   FName,\r\n    FOrder,\r\n    FIsDisplayColumn\r\nFROM T_Report_Column", null, "FOrder");
            this.dsReportColumn.TableCaption = "T_Report_Column";
            this.dsReportColumn.TableName = "T_Report_Column";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = "FRowID";
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFReportID
            // 
            this.dsColumnFReportID.FieldAlias = null;
            this.dsColumnFReportID.FieldName = "FReportID";
            this.dsColumnFReportID.FullName = "FReportID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FChsName";
            this.smartColumn2.FullName = "FChsName";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FChtName";
            this.smartColumn3.FullName = "FChtName";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FEnName";
            this.smartColumn4.FullName = "FEnName";
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.FieldAlias = null;
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "FName";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsReportParams
            // 
            this.dsReportParams.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8,
            this.smartColumn9,
            this.smartColumn10,
            this.dsColumnFParamEnumGroupID,
            this.dsColumnFParamDataType,
            this.smartColumn11});
            this.dsReportParams.Key = "dsReportParams";
            this.dsReportParams.LimitLoadRecords = 200000;
            this.dsReportParams.OwnerControl = this;
            this.dsReportParams.ParentSource = this.dsReport;
            this.dsReportParams.PrimaryColumns.Add(this.smartColumn5);
            this.dsReportParams.Relation.CurrentColumns.Add(this.smartColumn6);
            this.dsReportParams.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsReportParams.SourceScript = new Furious.Data.SqlScript("SELECT \r\n    FRowID,\r\n    FReportID,\r\n    FName,\r\n    FChsName,\r\n    FChtName,\r\n   " +
                    " FEnName,\r\n    FParamEnumGroupID,\r\n    FParamDataType,\r\n    FOrder\r\nFROM T_Report_P" +
                    "arams", null, "FOrder");
            this.dsReportParams.TableCaption = "T_Report_Params";
            this.dsReportParams.TableName = "T_Report_Params";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = "FRowID";
            this.smartColumn5.FieldName = "FRowID";
            this.smartColumn5.FullName = "FRowID";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FReportID";
            this.smartColumn6.FullName = "FReportID";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FName";
            this.smartColumn7.FullName = "FName";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FChsName";
            this.smartColumn8.FullName = "FChsName";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FChtName";
            this.smartColumn9.FullName = "FChtName";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldName = "FEnName";
            this.smartColumn10.FullName = "FEnName";
            // 
            // dsColumnFParamEnumGroupID
            // 
            this.dsColumnFParamEnumGroupID.FieldAlias = null;
            this.dsColumnFParamEnumGroupID.FieldName = "FParamEnumGroupID";
            this.dsColumnFParamEnumGroupID.FullName = "FParamEnumGroupID";
            // 
            // dsColumnFParamDataType
            // 
            this.dsColumnFParamDataType.FieldAlias = null;
            this.dsColumnFParamDataType.FieldName = "FParamDataType";
            this.dsColumnFParamDataType.FullName = "FParamDataType";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FOrder";
            this.smartColumn11.FullName = "FOrder";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFScript
            // 
            this.dsColumnFScript.FieldAlias = null;
            this.dsColumnFScript.FieldName = "FScript";
            this.dsColumnFScript.FullName = "FScript";
            // 
            // dsColumnFIsDisplayColumn
            // 
            this.dsColumnFIsDisplayColumn.FieldAlias = null;
            this.dsColumnFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.dsColumnFIsDisplayColumn.FullName = "FIsDisplayColumn";
            // 
            // ReportBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ReportBuilderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报表设计功能点设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BarcodeSourceForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReportColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReportParams)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Columns FNodeType, FCaption and FObject; only FCaption is visible and it is read-only.
        /// </summary>
        private TreeList treeList;
        private TreeListColumn tlcNodeType;
        private TreeListColumn tlcCaption;
        private TreeListColumn tlcObject;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlTop;
        private BarManager barManager;
        /// <summary>
        /// Filled anew by every ReBuildActions call.
        /// </summary>
        private Bar toolBar;
        /// <summary>
        /// Shared by the tree, the bar manager and the frames as "ImageSmall".
        /// </summary>
        private ImageCollection imageSmall;
        /// <summary>
        /// Panel2 hosts the frames through IFrameContainer.Parent.
        /// </summary>
        private SplitContainerControl splitContainerControl1;
        /// <summary>
        /// Parent source for T_Report, with dsReportColumn and dsReportParams as children.
        /// </summary>
        private SmartSource dsReport;
        /// <summary>
        /// Child source for T_Report_Column, linked to the report through FReportID.
        /// </summary>
        private SmartSource dsReportColumn;
        /// <summary>
        /// Report key, used as the parent column in both child relations.
        /// </summary>
        private SmartColumn dsColumnFRowID;
        private SmartColumn dsColumnFFunctionalID;
        private SmartColumn dsColumnFNumber;
        private SmartColumn dsColumnFChsName;
        private SmartColumn dsColumnFChtName;
        private SmartColumn dsColumnFEnName;
        private SmartColumn dsColumnFScript;
        /// <summary>
        /// Primary key column of T_Report_Column.
        /// </summary>
        private SmartColumn smartColumn1;
        /// <summary>
        /// Column-side FReportID in the relation to the report.
        /// </summary>
        private SmartColumn dsColumnFReportID;
        private SmartColumn smartColumn2;
        private SmartColumn smartColumn3;
        private SmartColumn smartColumn4;
        private SmartColumn dsColumnFName;
        private SmartColumn dsColumnFOrder;
        /// <summary>
        /// Child source for T_Report_Params, linked to the report through FReportID.
        /// </summary>
        private SmartSource dsReportParams;
        /// <summary>
        /// Primary key column of T_Report_Params.
        /// </summary>
        private SmartColumn smartColumn5;
        /// <summary>
        /// Parameter-side FReportID in the relation to the report.
        /// </summary>
        private SmartColumn smartColumn6;
        private SmartColumn smartColumn7;
        private SmartColumn smartColumn8;
        private SmartColumn smartColumn9;
        private SmartColumn smartColumn10;
        private SmartColumn dsColumnFParamEnumGroupID;
        private SmartColumn dsColumnFParamDataType;
        private SmartColumn smartColumn11;
        private SmartColumn dsColumnFIsDisplayColumn;
        #endregion Designer生成代码
    }
}

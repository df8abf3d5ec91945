/*
 * Builds and edits a navigation tree of report configurations from the master-detail sources set
 * up in InitializeComponent: dsMaster holds the configurations, dsParam and dsColumn hang off it
 * by FConfigID, and dsParam in turn parents dsEnumParam, dsPythonParam and dsMeta by FParamID,
 * with dsMetaColumn under dsMeta by FMetaID. Each tree node stores its NodeType in "FType" and its
 * DataRow in "FObject". OnCanUseAction enables actions from those two values and EditMode. The
 * add, delete, save and undo handlers change rows and nodes together. OnUpdateDataSourcePosition
 * moves the source positions to match whichever node is focused, and the frame editors get the
 * same sources through frame properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionInfoGroup = Selvirio.Business.ActionInfoGroup;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;
using ActionHandler = Selvirio.Business.ActionHandler;

namespace Selvirio.UI.ReportSystem
{
    public partial class ReportDesignForm : MdiContainerForm
    {
        /// <summary>
        /// Set in OnInitializationTree; OnAppendConfig attaches every new configuration node under
        /// it, so the tree must be built before that action can run.
        /// </summary>
        private TreeListNode rootNode;  // 根节点对象

        public ReportDesignForm()
        {
            // Only creates the SmartSource objects and their parent/child relations; no records
            // are loaded until OnInitializationDataSources runs.
            InitializeComponent();
        }

        #region DataSource Events
        /// <summary>
        /// 初始化表单数据源访问对象。
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            // Only dsMaster is given a DbAccess and reloaded here; the detail sources reach the
            // data through their ParentSource chain from dsMaster.
            base.OnInitializationDataSources();
            // 设置数据源的访问对象
            dsMaster.DbAccess = DbSelvirio;
            // The FOrder sort works because dsMaster's query selects FOrder even though none of
            // its SmartColumns maps it; dsParam gets no sort here because OnInitializationTree
            // builds its own view ordered by FOrder.
            dsMaster.ReloadRecords();
            // 设置排序字段
            (dsMaster as BindingSource).Sort = "FOrder";
            (dsMetaColumn as BindingSource).Sort = "FOrder";
            (dsColumn as BindingSource).Sort = "FOrder";
        }
        #endregion

        #region Image/Images

        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            // The first four keys follow NodeType values 0 to 3. Parameter nodes are created with
            // their integer FParamType in place of a string key, while the other node kinds use
            // "Root", "Config", "Params" and "Columns".
            imageSmall.AddImage(Resources.Simg_ReportSystem_ValueParam, "ValueParam");
            imageSmall.AddImage(Resources.Simg_ReportSystem_EnumParam, "EnumParam");
            imageSmall.AddImage(Resources.Simg_ReportSystem_ScriptParam, "ScriptParam");
            imageSmall.AddImage(Resources.Simg_ReportSystem_MetaParam, "MetaParam");
            imageSmall.AddImage(Resources.Simg_ReportSystem_Config, "Config");
            imageSmall.AddImage(Resources.Simg_ReportSystem_Config_Add, "ConfigAdd");
            imageSmall.AddImage(Resources.Simg_ReportSystem_Config_Remove, "ConfigRemove");
            imageSmall.AddImage(Resources.Simg_ReportSystem_Param_Remove, "ParamRemove");
            imageSmall.AddImage(Resources.Simg_ReportSystem_Root, "Root");
            imageSmall.AddImage(Resources.Simg_Folder, "Params");
            imageSmall.AddImage(Resources.Simg_Column, "Column");
            imageSmall.AddImage(Resources.Simg_Table_Setting, "Columns");
        }

        #endregion

        #region Initialization Frame Properites/Events/Handlers

        /// <summary>
        /// 初始化框架属性，子类实现此方法绑定框架间传递的属性。
        /// </summary>
        /// <param name="frame"></param>
        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            // These keys are how the registered frame editors reach the shared sources.
            // CurrentNode is stored as whatever node is current at this call; the property is not
            // updated if focus moves later.
            base.OnInitializationFrameProperites(frame);
            frame.Properties["Images"] = imageSmall;
            frame.Properties["ConfigSource"] = dsMaster;
            frame.Properties["CurrentNode"] = CurrentNode;
            frame.Properties["EnumParam"] = dsEnumParam;
            frame.Properties["ParamSource"] = dsParam;
            frame.Properties["PythonParam"] = dsPythonParam;
            frame.Properties["MetaParam"] = dsMeta;
            frame.Properties["MetaParamColumns"] = dsMetaColumn;
            frame.Properties["ColumnSource"] = dsColumn;
        }

        #endregion

        #region Initialization Events

        /// <summary>
        /// 初始化数据源的新行事件。
        /// </summary>
        protected override void OnInitializationEvents()
        {
            base.OnInitializationEvents();
            // New rows get their defaults from these handlers at creation time, before any frame
            // sees them.
            dsMaster.SourceEvents.CurrentTableNewRow += ConfigTableNewRow;
            dsParam.SourceEvents.CurrentTableNewRow += ParamTableNewRow;
        }

        /// <summary>
        /// 为新的查询参数设置默认值。
        /// </summary>
        private void ParamTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // FParamType is not set here; OnAppendParam writes it right after dsParam.AddNew
            // returns.
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsParam);
            e.Row["FValueType"] = 6;
        }

        public Passport Passport
        {
            // Throws InvalidCastException if GlobalObject["Passport"] is some other type; if the
            // entry is null, AuthInfo below fails with NullReferenceException.
            get { return (Passport)GlobalObject["Passport"]; }
        }

        public SelvirioAuthInfo AuthInfo
        {
            get { return (SelvirioAuthInfo)Passport.AuthInfo; }
        }

        /// <summary>
        /// 为新的报表配置设置默认值。
        /// </summary>
        private void ConfigTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Both user fields come from AuthInfo, so a passport must be in GlobalObject before a
            // configuration row can be added.
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsMaster);
            e.Row["FCreateUser"] = AuthInfo.UserName;
            e.Row["FModifyUser"] = AuthInfo.UserId;
        }

        #endregion

        #region Initialization TreeList
        /// <summary>
        /// 初始化导航树对象。
        /// </summary>
        protected override void OnInitializationTree()
        {
            // For each configuration row this creates a Config node, a "Params" child with one
            // node per parameter, and a "Columns" child, in that order. The parameter filter is
            // built as text; a configuration with FRowID 42 gives "FConfigID = '42'".
            base.OnInitializationTree();
            // 清空导航树
            this.treeList.ClearNodes();
            // 初始化树根节点
            rootNode = CreateTreeNode(null, "示例SQL报表设计中心", NodeType.Root, null, "Root");
            // 检索所有的SQL产生节点
            foreach (DataRowView row in dsMaster.CurrentView)
            {
                // 创建配置节点
                TreeListNode configNode = CreateTreeNode(rootNode, NodeType.Config, row.Row, "Config");
                // 设置过滤条件
                string filter = string.Format("FConfigID = '{0}'", row["FRowID"]);
                // 创建配置箱体节点
                TreeListNode paramsNode = CreateTreeNode(configNode, "数据查询参数", NodeType.Params, row.Row, "Params");
                // 创建参数列表节点
                DataView view = new DataView(dsParam.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
                // Rows come from dsParam.CurrentTable through this DataView, so parameters appear
                // in FOrder order for the configuration currently being looped.
                foreach (DataRowView paramRow in view)
                {
                    // Throws if FParamType is DBNull. The cast below accepts any integer, so the
                    // stored value alone decides the node type and the frame editor for the node.
                    int type = Convert.ToInt32(paramRow["FParamType"]);
                    CreateTreeNode(paramsNode, (NodeType)type, paramRow.Row, type);
                }
                // The Columns node carries the configuration row, not a column row; its editor
                // reaches the columns through the "ColumnSource" frame property.
                CreateTreeNode(configNode, "报表数据列", NodeType.Columns, row.Row, "Columns");
            }
            rootNode.Expanded = true;
        }
        #endregion

        #region Initialization ActionGroup/Action/ActionHandler

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // Anything the base call put in actionGroups is discarded, so only the actions
            // appended below are offered.
            actionGroups.Clear();
            // 配置
            AppendActionInfo(0, "AppendConfig", "添加SQL报表", Resources.Simg_ReportSystem_Config_Add);
            AppendActionInfo(0, "DeleteConfig", "删除SQL报表", Resources.Simg_ReportSystem_Config_Remove);
            // 参数
            AppendActionInfo(1, "AppendParam", "添加查询参数", Resources.Simg_AddPara);
            AppendActionInfo(1, "DeleteParam", "删除查询参数", Resources.Simg_DelPara);
            AppendActionInfo(4, "Save", "保存", Resources.Common_Save, Shortcut.CtrlS);
            AppendActionInfo(4, "Undo", "取消", Resources.Common_Undo, Shortcut.CtrlZ);
            AppendActionInfo(5, "Close", "关闭", Resources.Common_Close);
        }

        /// <summary>
        /// 验证某个操作是否有效。
        /// </summary>
        /// <param name="actionInfo"></param>
        /// <returns></returns>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool canUse = base.OnCanUseAction(actionInfo);
            TreeListNode node = CurrentNode;
            NodeType nodeType = (NodeType)CurrentNode["FType"];
            DataRow row = (DataRow)CurrentNode["FObject"];

            // While EditMode is on, every add and delete action is disabled and only Save and Undo
            // are enabled; Close is enabled only outside edit mode. For example, with an EnumParam
            // node focused and no edit pending, AppendParam and DeleteParam are allowed and
            // AppendConfig is not. Unknown keys fall back to the base result.
            switch (actionInfo.Key)
            {
                case "AppendConfig":
                    if (EditMode)
                        return false;
                    else
                        return (nodeType == NodeType.Root || nodeType == NodeType.Config);
                case "DeleteConfig":
                    if (EditMode)
                        return false;
                    else
                        return (nodeType == NodeType.Config);
                case "AppendParam":
                    if (EditMode)
                        return false;
                    else
                        return (nodeType == NodeType.Params || nodeType == NodeType.EnumParam ||
                            nodeType == NodeType.MetaParam || nodeType == NodeType.ScriptParam ||
                            nodeType == NodeType.ValueParam || nodeType == NodeType.Config);
                case "DeleteParam":
                    if (EditMode)
                        return false;
                    else
                        return (nodeType == NodeType.EnumParam || nodeType == NodeType.MetaParam ||
                            nodeType == NodeType.ScriptParam || nodeType == NodeType.ValueParam);
                case "Save":
                case "Undo":
                    return EditMode;
                case "Close":
                    return (!EditMode);
            }
            return canUse;
        }

        /// <summary>
        /// 初始化操作处理方法。
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            // Each key must match a key passed to AppendActionInfo, or the button has no handler.
            RegisterActionHandler("AppendConfig", OnAppendConfig);
            RegisterActionHandler("AppendParam", OnAppendParam);
            RegisterActionHandler("DeleteConfig", OnDeleteConfig);
            RegisterActionHandler("DeleteParam", OnDeleteParam);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("Close", delegate(object s, ActionEventArgs h)
            {
                Close();
            });
        }

        /// <summary>
        /// 删除当前选定的报表配置。
        /// </summary>
        private void OnDeleteConfig(object sender, ActionEventArgs e)
        {
            // 删除前的确认
            if (treeList.FocusedNode == null)
                return;

            // The focused node is treated as a Config node, which OnCanUseAction guarantees by
            // enabling DeleteConfig only on that type. The row and the node are removed together
            // so the tree and dsMaster stay aligned.
            if (LtMessageBox.MessageQuestion("您确认要删除当前选定的报表配置吗？"))
            {
                // 删除配置记录
                dsMaster.DeleteCurrent();
                // 删除导航中当前节点
                treeList.DeleteNode(treeList.FocusedNode);
                // 通知当前表单重新生成动作项
                ReBuildActions();
            }
        }

        /// <summary>
        /// 删除当前的查询参数。
        /// </summary>
        private void OnDeleteParam(object sender, ActionEventArgs e)
        {
            // Unlike the other edits, this commits immediately through AcceptChanges(true) with no
            // confirmation and without entering edit mode. The node is removed even when there was
            // no current row to delete.
            if (dsParam.CurrentRowView != null)
            {
                dsParam.CurrentRowView.Delete();
            }
            dsParam.AcceptChanges(true);
            treeList.DeleteNode(CurrentNode);
        }

        /// <summary>
        /// 添加一个查询参数。
        /// </summary>
        private void OnAppendParam(object sender, ActionEventArgs e)
        {
            using (SelectParamTypeForm form = new SelectParamTypeForm())
            {
                // 确定参数类型
                NodeType currentType = (NodeType)CurrentNode["FType"];
                // The node type is read before the dialog opens; if the dialog is cancelled,
                // nothing is changed.
                if (form.ShowDialog() != DialogResult.OK) return;
                // 获取参数类型约束值
                int paramType = form.SelectValue;
                // 获取当前节点
                TreeListNode paramNode = CurrentNode;
                // Parameter nodes always live under the Params node. From a Config node that is
                // Nodes[0], because both the tree build and OnAppendConfig create Params before
                // Columns. From a parameter node it is the parent, and from a Params node it is
                // that node itself.
                if (currentType == NodeType.Config)
                {
                    paramNode = CurrentNode.Nodes[0];
                }
                switch (currentType)
                {
                    case NodeType.EnumParam:
                    case NodeType.MetaParam:
                    case NodeType.ScriptParam:
                    case NodeType.ValueParam:
                        paramNode = CurrentNode.ParentNode;
                        break;
                }
                // 添加新参数信息
                DataRowView rowDetail = dsParam.AddNew();
                // The value chosen in the dialog becomes both the stored FParamType and, cast
                // below, the NodeType of the new node.
                rowDetail["FParamType"] = paramType;
                // 添加结点信息
                treeList.FocusedNode = CreateTreeNode(paramNode, (NodeType)paramType, rowDetail.Row, paramType);
                // 设置编辑模式
                this.EditMode = true;
                ReBuildActions();
            }
        }

        /// <summary>
        /// 添加一个报表配置。
        /// </summary>
        private void OnAppendConfig(object sender, ActionEventArgs e)
        {
            // The two children are added in the order Params then Columns, which OnAppendParam
            // relies on when it takes Nodes[0] of a Config node.
            DataRowView row = dsMaster.AddNew();
            TreeListNode configNode = CreateTreeNode(rootNode, NodeType.Config, row.Row, "Config");
            CreateTreeNode(configNode, "数据查询参数", NodeType.Params, row.Row, "Params");
            CreateTreeNode(configNode, "报表数据列", NodeType.Columns, row.Row, "Columns");
            configNode.Expanded = true;
            treeList.FocusedNode = configNode;
            this.EditMode = true;
            ReBuildActions();
        }

        #endregion

        #region Initialization Frame Editor

        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();
            // All four parameter kinds share one container frame; Root and Params nodes get no
            // editor here.
            RegisterFrameEditor(NodeType.Config, typeof(ReportSystemConfigFrame));
            RegisterFrameEditor(NodeType.EnumParam, typeof(ReportParamContainerFrame));
            RegisterFrameEditor(NodeType.ScriptParam, typeof(ReportParamContainerFrame));
            RegisterFrameEditor(NodeType.ValueParam, typeof(ReportParamContainerFrame));
            RegisterFrameEditor(NodeType.MetaParam, typeof(ReportParamContainerFrame));
            RegisterFrameEditor(NodeType.Columns, typeof(ReportSystemColumnsFrame));
        }

        #endregion

        #region Handler: Save/Undo
        /// <summary>
        /// 取消当前的编辑。
        /// </summary>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            // dsMaster is cancelled both before and after the frame cancels, so anything the frame
            // writes back into the sources while cancelling is discarded too. A row still Added or
            // Detached has no saved record, so its node is removed; focus moves to PreviousNode
            // first so the deleted node is not left focused.
            if (LtMessageBox.MessageQuestion(Resources.DocumentBase_UndoMessage))
            {
                // 放弃所有的更改
                dsMaster.CancelChanges();
                // 通知框架退出编辑状态
                if (CurrentFrame != null) CurrentFrame.CancelChanges();
                // 再次放弃当前数据源的更改
                dsMaster.CancelChanges();
                // 设置编辑模式
                this.EditMode = false;
                // 获取当前编辑节点的状态，如果处理删除或新增状态则需要删除节点
                if (CurrentRow.RowState == DataRowState.Detached ||
                    CurrentRow.RowState == DataRowState.Added)
                {
                    TreeListNode curNode = CurrentNode;
                    treeList.FocusedNode = PreviousNode;
                    treeList.DeleteNode(curNode);
                }
                // 重新生成操作项
                ReBuildActions();
            }
        }

        /// <summary>
        /// 保存当前编辑的报表配置信息。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSave(object sender, ActionEventArgs e)
        {
            // The frame must accept first so its editor values reach the sources before
            // dsMaster.AcceptChanges(true) writes them. If either step throws, the message is
            // shown, EditMode stays on and the actions are not rebuilt; the cursor is restored in
            // every case.
            Cursor saveCursor = Cursor;
            try {
                Cursor = Cursors.AppStarting;
                // 通知框架提交编辑数据
                CurrentFrame.AcceptChanges();
                // 提交数据源的改变
                dsMaster.AcceptChanges(true);
                // 设置编辑模式
                this.EditMode = false;
                // 重新生成操作项
                ReBuildActions();
                NodeType nodeType = (NodeType)CurrentNode["FType"];
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            } finally {
                Cursor = saveCursor;
            }
        }
        #endregion

        #region Update DataSource Position

        /// <summary>
        /// 更新数据源的定位情况。
        /// </summary>
        /// <param name="curNode"></param>
        protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
            // Root nodes have no row. Detached rows, such as a freshly added one, are skipped
            // because they cannot be found by FRowID.
            base.OnUpdateDataSourcePosition(curNode);
            // 获取当前节点类型
            NodeType nodeType = (NodeType)curNode["FType"];
            // 获取节点数据源
            if (nodeType == NodeType.Root) return;
            DataRow row = (DataRow)curNode["FObject"];
            if (row.RowState == DataRowState.Detached) return;
            // 获取父节点数据源
            DataRow parentRow;
            switch (nodeType)
            {
                case NodeType.Params:
                case NodeType.Config:
                case NodeType.Columns:
                    // Config, Params and Columns nodes all carry the configuration row, so its own
                    // FRowID positions dsMaster.
                    dsMaster.Position = dsMaster.Find("FRowID", row["FRowID"]);
                    break;
                case NodeType.EnumParam:
                case NodeType.ValueParam:
                    // The node row is a parameter row. For FRowID 7 and FConfigID 3, dsMaster
                    // moves to the row with FRowID 3 and dsParam to the row with FRowID 7. The
                    // master is positioned first because dsParam is its child through FConfigID.
                    dsMaster.Position = dsMaster.Find("FRowID", row["FConfigID"]);
                    dsParam.Position = dsParam.Find("FRowID", row["FRowID"]);
                    break;
                case NodeType.ScriptParam:
                case NodeType.MetaParam:
                        // For these two types the configuration key is taken from the parent
                        // Params node's row, which is the configuration row, instead of the
                        // parameter's FConfigID.
                        parentRow = (DataRow)curNode.ParentNode["FObject"];
                        dsMaster.Position = dsMaster.Find("FRowID", parentRow["FRowID"]);
                        dsParam.Position = dsParam.Find("FRowID", row["FRowID"]);
                        break;
            }
        }

        #endregion
    }
}

/*
 * Keeps table and field metadata in a tree and mirrors it into physical source and column records.
 * Each T_TableInfo row becomes a root node, with one "fields" child node whose field nodes are
 * loaded from dsFieldInfo the first time the table is focused. Focusing a node moves the
 * SmartSource positions, syncs or creates the matching dsPhysicalSource/dsPhysicalColumn rows, and
 * shows a cached property frame for the node type in the right split panel. Toolbar actions are
 * registered by key and enabled in OnCanUseAction. EditMode blocks focus changes, collapsing and
 * closing while edits are pending. OnInitialization must load the data sources before it builds
 * the tree, because the tree reads the loaded rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;
using DevExpress.XtraTreeList;

namespace Selvirio.UI
{
    public partial class DbInfoForm : MdiChildForm, IFrameContainer
    {
        #region Fields入及方法

        /// <summary>
        /// 编辑状态的标识
        /// </summary>
        private bool editMode;

        /// <summary>
        /// 数据库业务接口
        /// </summary>
        private ISmartDbAccess smartAccess;

        /// <summary>
        /// 新建物理表时使用的默认目录ID
        /// </summary>
        private static readonly Guid DefaultCatalogId = new Guid("70000000-0000-0000-0000-000000000001");

        /// <summary>
        /// 记录当前在Tree中添加的结点
        /// </summary>
        private TreeListNode addPreviousNode;

        /// <summary>
        /// 记录当前显示的Frame
        /// </summary>
        private FrameBase currentFrame;

        /// <summary>
        /// 添加前的结点
        /// </summary>
        private TreeListNode previousNode;

        /// <summary>
        /// 记录数据库的版本号
        /// </summary>
        private readonly Guid version = Guid.Empty;
        #endregion

        #region Properties入及方法

        /// <summary>
        /// 获取或设置编辑状态
        /// </summary>
        protected bool EditMode
        {
            // Counts as editing when the flag is set or when the current frame reports unsaved
            // changes. Setting the flag to false therefore does not end edit mode while the frame
            // still has HasChanged true.
            get { return editMode || (currentFrame != null && currentFrame.HasChanged); }
            set
            {
                // After storing the flag, the action UI is rebuilt so that Save, Undo and the
                // other enable rules in OnCanUseAction are evaluated again. The rebuild goes
                // through the frame when the frame is itself a container, and through the
                // functional container otherwise.
                editMode = value;
                if (currentFrame != null && currentFrame is IFrameContainer)
                {
                    ((IFrameContainer) currentFrame).ReBuildActions();
                }
                else
                {
                    FunctionalContainer.BuildCurrentUI();
                }
            }
        }

        /// <summary>
        /// 获取数据库服务。
        /// </summary>
        /// <value>The db access.</value>
        public ISingleDbAccess DbAccess { get; private set; }

        /// <summary>
        /// 获取或设置数据库操作接口
        /// </summary>
        public ISmartDbAccess SmartAccess
        {
            // The proxy is resolved on first access and cached in the field, so later calls reuse
            // the same instance.
            get { return smartAccess ?? (smartAccess = ProxyFactory.ResolveProxy<ISmartDbAccess>()); }
        }

        /// <summary>
        /// 获取当前结点
        /// </summary>
        internal TreeListNode CurrentNode
        {
            // Only the first selected node is used, and the rest of the form treats it as
            // "current". Most callers check it for null before using it.
            get { return treeList.Selection[0]; }
        }

        /// <summary>
        /// 获取当前结点的类型
        /// </summary>
        protected DbNodeType CurrentNodeType
        {
            get
            {
                // With no node, or a node that carries no FType value, the type falls back to
                // TableInfoNode rather than None.
                if (CurrentNode == null || CurrentNode["FType"] == null)
                {
                    return DbNodeType.TableInfoNode;
                }
                // FType holds the boxed DbNodeType that was stored when the node was appended, so
                // this unboxing cast matches it.
                return (DbNodeType) CurrentNode["FType"];
            }
        }

        /// <summary>
        /// 获取当前结点上的对象
        /// </summary>
        protected object CurrentNodeObject
        {
            get
            {
                // With no selected node there is no object. Otherwise FObject is the DataRowView
                // stored when the node was created. Table and fields nodes carry the table row;
                // field nodes carry their field row.
                if (CurrentNode == null)
                {
                    return null;
                }
                return CurrentNode["FObject"];
            }
        }

        /// <summary>
        /// 获取当前结点上的对象的<see cref="DataRowView"/>
        /// </summary>
        protected DataRowView CurrentRowView
        {
            // This is null when no node is selected or when the node's object is not a row view.
            get { return CurrentNodeObject as DataRowView; }
        }

        /// <summary>
        /// 获取当前结点上的对象的<see cref="DataRow"/>
        /// </summary>
        protected DataRow CurrentRow
        {
            get
            {
                // Null propagates from CurrentRowView, so callers can test CurrentRow for null
                // before reading RowState.
                if (CurrentRowView == null) return null;
                return CurrentRowView.Row;
            }
        }
        #endregion

        // 用集合记录结点与编辑器的准换
        private readonly Dictionary<DbNodeType, Type> frameEditors = new Dictionary<DbNodeType, Type>();

        // 用集合记录结点与编辑器的实例
        private readonly Dictionary<DbNodeType, FrameBase> frameInstances = new Dictionary<DbNodeType, FrameBase>();

        // 缓存Tree中的表信息
        private readonly Dictionary<Guid, IgnoreCaseHashtable> tableInfoRecords =
            new Dictionary<Guid, IgnoreCaseHashtable>();

        #region 构造函数

        /// <summary>
        /// 初始化 <see cref="DbInfoForm"/> 类的新实例。
        /// </summary>
        public DbInfoForm()
        {
            // The components must exist before the version query runs and before any data source
            // is used.
            InitializeComponent();

            // The metadata version is read once per form instance and later stamped into
            // FVersionID of every physical source or column row that this form builds. The scalar
            // must be a Guid, or the unboxing cast throws in the constructor.
            version = (Guid) DbSelvirio.ExecuteScalar(Properties.SqlResources.Metadata_SqlVersion);
        }

        #endregion

        #region Overrides入及方法

        /// <summary>
        /// 在该窗口被创建及显示前被调用。
        /// </summary>
        protected override void OnInitialization()
        {
            // The base initialization runs first. The steps after it depend on each other's order:
            // images are used by node creation, and the frame map and data sources must be ready
            // before InitializationTree appends nodes.
            base.OnInitialization();

            // 进行初始化工作。
            InitializationImages();
            // The action groups and their handlers are set up before any node is focused, because
            // focusing a node rebuilds the action UI.
            InitializationActionGroups();
            InitializationActionHandlers();
            InitializationFrameEditors();
            // This must come before InitializationTree, which walks dsTableInfo.CurrentTable and
            // would otherwise find no rows.
            InitializationDataSource();
            // Builds the root table nodes from the rows that were just loaded.
            InitializationTree();
        }
        #endregion

        #region Initialization入及方法

        /// <summary>
        /// 对图片进行初始化
        /// </summary>
        private void InitializationImages()
        {
            // These images are added after the ones the designer loads, and node creation later
            // looks them up by key ("ColumnsNode", "ColumnNode" and so on). The same SmartSource
            // image is registered under two keys.
            imageSmall.AddImage(SourceResources.Common_SmartSource, "SmartSourceNode");
            imageSmall.AddImage(SourceResources.Common_Childs, "ChildsNode");
            imageSmall.AddImage(SourceResources.Common_Columns, "ColumnsNode");
            imageSmall.AddImage(SourceResources.Common_Relation, "RelationNode");
            imageSmall.AddImage(SourceResources.Common_LookupColumn, "LookupColumnNode");
            imageSmall.AddImage(SourceResources.Common_Column, "ColumnNode");
            imageSmall.AddImage(SourceResources.Common_SmartSource, "SmartSource");
            imageSmall.AddImage(SourceResources.Common_FieldType, "FieldType");
            imageSmall.AddImage(SourceResources.Common_IsPrimary, "IsPrimary");
            imageSmall.AddImage(SourceResources.Common_IsNotNull, "IsNotNull");


            // These are the form's own images. "Table" and "FilterColumn" are read by the table
            // and primary-key field nodes.
            imageSmall.AddImage(Resources.Common_FunctionalNode, "Catalog");
            imageSmall.AddImage(Resources.Simg_Acct, "Instance");
            imageSmall.AddImage(Resources.Simg_Table, "Table");
            imageSmall.AddImage(Resources.Simg_Folder_Link, "TableLink");
            imageSmall.AddImage(Resources.Simg_Table_Setting, "TableSetting");
            imageSmall.AddImage(Resources.Simg_Column, "Column");
            imageSmall.AddImage(Resources.Simg_FilterColumn, "FilterColumn");
            imageSmall.AddImage(Resources.Simg_Field, "Field");
            imageSmall.AddImage(Resources.Simg_Error, "Error");
            imageSmall.AddImage(Resources.Simg_Warning, "Warn");
            imageSmall.AddImage(Resources.Simg_Info, "Info");
        }

        /// <summary>
        /// 对Action的分组进行初始化
        /// </summary>
        private void InitializationActionGroups()
        {
            // The shared group list is cleared so that only this form's groups remain before the
            // new ones are appended.
            List<ActionInfoGroup> actionGroups = CurrentFunctionalInfo.ActionGroups;
            actionGroups.Clear();
            // This group holds the create actions: new table, new field, and generating the schema
            // through the Execute dialog.
            ActionInfoGroup actionGroup1 = new ActionInfoGroup
                                               {
                                                   new ActionInfo("AppendTableInfo", Resources.DbInfoForm_AddTable,
                                                                  Resources.Simg_Table_Add, Shortcut.None, true),
                                                   new ActionInfo("AppendFieldInfo", Resources.DbInfoForm_AddField,
                                                                  Resources.Simg_Column_Add, Shortcut.None, true),
                                                   new ActionInfo("Execute", Resources.DbInfoForm_CreateSchame,
                                                                  SourceResources.Common_Run, Shortcut.None, true)
                                               };
            // This group holds the delete actions. OnCanUseAction enables each one only for its
            // own node type.
            ActionInfoGroup actionGroup2 = new ActionInfoGroup
                                               {
                                                   new ActionInfo("DeleteTableInfo", Resources.DbInfoForm_DeleteTable,
                                                                  Resources.Simg_Table_Delete, Shortcut.None, true),
                                                   new ActionInfo("DeleteFieldInfo", Resources.DbInfoForm_DeleteField,
                                                                  Resources.Simg_Column_Delete, Shortcut.None, true)
                                               };
            // Save and Undo are enabled only while EditMode is true.
            ActionInfoGroup actionGroup3 = new ActionInfoGroup
                                               {
                                                   new ActionInfo("Save", Resources.DocumentBase_Save,
                                                                  Resources.Common_Save, Shortcut.None, true),
                                                   new ActionInfo("Undo", Resources.DocumentBase_Undo,
                                                                  Resources.Common_Undo, Shortcut.None, true)
                                               };
            // Move up and move down reorder field nodes by swapping their FOrder values.
            ActionInfoGroup actionGroup4 = new ActionInfoGroup
                                               {
                                                   new ActionInfo("MoveUp", Resources.FunctionalTree_Up, Resources.Simg_Up,
                                                                  Shortcut.None, true),
                                                   new ActionInfo("MoveDown", Resources.FunctionalTree_Down,
                                                                  Resources.Simg_Down, Shortcut.None, true)
                                               };
            // Exit is disabled while edits are pending, in the same way that FormClosing refuses
            // to close.
            ActionInfoGroup actionGroup5 = new ActionInfoGroup
                                               {
                                                   new ActionInfo("Exit", Resources.DocumentBase_Close,
                                                                  Resources.Common_Close, Shortcut.None, true)
                                               };
            // Groups are appended in the order 1, 2, 4, 3, 5, so the move group appears before the
            // save/undo group even though it is declared later.
            actionGroups.Add(actionGroup1);
            actionGroups.Add(actionGroup2);
            actionGroups.Add(actionGroup4);
            actionGroups.Add(actionGroup3);
            actionGroups.Add(actionGroup5);
        }

        /// <summary>
        /// 对Action中的事件的处理进行初始化
        /// </summary>
        private void InitializationActionHandlers()
        {
            // Each key must match an ActionInfo key above to be reached from the toolbar. The two
            // Rename keys have handlers and enable rules but no ActionInfo in these groups.
            RegisterActionHandler("AppendTableInfo", OnAppendTableInfo);
            RegisterActionHandler("AppendFieldInfo", OnAppendFieldInfo);
            RegisterActionHandler("RenameTableInfo", OnRenameTableInfo);
            RegisterActionHandler("RenameFieldInfo", OnRenameFieldInfo);
            RegisterActionHandler("DeleteTableInfo", OnDeleteTableInfo);
            RegisterActionHandler("DeleteFieldInfo", OnDeleteFieldInfo);
            RegisterActionHandler("Execute", OnExecute);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("MoveUp", OnMoveUp);
            RegisterActionHandler("MoveDown", OnMoveDown);
            RegisterActionHandler("Exit", OnClose);
        }

        /// <summary>
        /// 对Frame与结点的对应关系进行初始化
        /// </summary>
        private void InitializationFrameEditors()
        {
            // Only these three node types get an editor frame. Any other type leaves currentFrame
            // null in UpdateCurrentFrame.
            frameEditors.Add(DbNodeType.TableInfoNode, typeof (TableInfoPropertyFrame));
            frameEditors.Add(DbNodeType.FieldsNode, typeof (FieldsPropertyFrame));
            frameEditors.Add(DbNodeType.FieldInfoNode, typeof (FieldInfoPropertyFrame));
        }

        /// <summary>
        /// 对数据源进行初始化
        /// </summary>
        private void InitializationDataSource()
        {
            // 初始化数据源

            DbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
            // All five sources share the one resolved data access instance.
            dsTableInfo.DbAccess = DbAccess;
            dsFieldInfo.DbAccess = DbAccess;
            dsPhysicalSource.DbAccess = DbAccess;
            dsPhysicalColumn.DbAccess = DbAccess;
            dsErp.DbAccess = DbAccess;

            // Only these three sources are reloaded explicitly here. dsFieldInfo and
            // dsPhysicalColumn are reached through their parent sources' Childs and Relation
            // settings.
            dsTableInfo.ReloadRecords();
            dsPhysicalSource.ReloadRecords();
            dsErp.ReloadRecords();

            // Every new field row gets its defaults from SourceEventsCurrentTableNewRow, which
            // depends on dsTableInfo's current position.
            dsFieldInfo.SourceEvents.CurrentTableNewRow += SourceEventsCurrentTableNewRow;
        }

        /// <summary>
        /// 对Tree控件进行初始化
        /// </summary>
        private void InitializationTree()
        {
            // Removes the placeholder nodes the designer appended, so the tree holds only real
            // table nodes.
            treeList.ClearNodes();

            // A new DataView with the default state filter lists current rows only, so each
            // undeleted table row becomes one root node.
            DataView tableInfoView = new DataView(dsTableInfo.CurrentTable);
            foreach (DataRowView tableRowView in tableInfoView)
            {
                // Each root node immediately gets its fields child node. The field nodes under it
                // are created later, on first focus.
                CreateTableNode(tableRowView);
            }
        }

        /// <summary>
        /// 用于注册Action中的动作
        /// </summary>
        /// <param name="actionKey">The action key.</param>
        /// <param name="handler">The handler.</param>
        private void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            // Registering a key a second time replaces the earlier handler instead of throwing, as
            // Dictionary.Add would.
            if (ActionHandlers.ContainsKey(actionKey))
                ActionHandlers[actionKey] = handler;
            else
                ActionHandlers.Add(actionKey, handler);
        }
        #endregion

        #region Events入及方法

        /// <summary>
        /// 用于判断是否Action中的动作是否能用
        /// </summary>
        /// <param name="actionInfo">The action info.</param>
        /// <returns></returns>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // A veto from the base class wins over every rule below.
            bool result = base.OnCanUseAction(actionInfo);
            if (result == false)
                return false;

            TreeListNode currentNode = treeList.Selection[0];
            // An empty selection maps to None, which matches no node-type test below.
            DbNodeType nodeType = currentNode == null ? DbNodeType.None : (DbNodeType) currentNode["FType"];

            switch (actionInfo.Key)
            {
                // Both actions follow the edit state. They are disabled when nothing is pending.
                case "Save":
                case "Undo":
                    return EditMode;

                #region 只用于表的Action

                // A new table can be added when nothing is selected or when a table node is
                // focused, but never while editing.
                case "AppendTableInfo":
                    if (EditMode) return false;
                    if (CurrentNodeObject == null) return true;
                    if (nodeType == DbNodeType.TableInfoNode) return true;
                    return false;

                // The field is appended under the fields node. From a table node,
                // OnAppendFieldInfo redirects to that table's first child.
                case "AppendFieldInfo":
                    if (EditMode || CurrentNodeObject == null) return false;
                    if (nodeType == DbNodeType.TableInfoNode || nodeType == DbNodeType.FieldsNode) return true;
                    return false;

                // Renaming is offered only on table nodes outside edit mode.
                case "RenameTableInfo":
                    if (EditMode) return false;
                    if (nodeType == DbNodeType.TableInfoNode) return true;
                    return false;

                // A table can be deleted only while its fields node has no field children. For
                // example, a table showing two field nodes keeps this action disabled until those
                // fields are deleted.
                case "DeleteTableInfo":
                    if (EditMode || CurrentNodeObject == null) return false;
                    if (nodeType != DbNodeType.TableInfoNode) return false;
                    if (CurrentNode.Nodes.Count >= 1 && CurrentNode.Nodes[0].HasChildren) return false;
                    return true;
                // Schema generation needs a saved, attached table row and at least one current
                // field row whose FTableID equals that table's FRowID.
                case "Execute":
                    if (EditMode || CurrentNodeObject == null) return false;
                    if (nodeType != DbNodeType.TableInfoNode) return false;
                    if (CurrentRowView.Row.RowState == DataRowState.Detached) return false;
                    // The Guid is formatted into a quoted filter string, so the match is made on
                    // its text form. Deleted rows are excluded by CurrentRows.
                    DataView Fields =
                        new DataView(dsFieldInfo.CurrentTable,
                                     string.Format("FTableID = '{0}'", CurrentRowView["FRowID"]), string.Empty,
                                     DataViewRowState.CurrentRows);
                    // A table with zero matching field rows cannot be executed.
                    if (Fields.Count <= 0) return false;
                    return true;

                #endregion 只用于表的Action

                #region 只用于字段的Action

                // Renaming a field requires a focused field node outside edit mode.
                case "RenameFieldInfo":
                    if (EditMode || CurrentNodeObject == null) return false;
                    if (nodeType != DbNodeType.FieldInfoNode) return false;
                    return true;

                // The same node and mode rules apply to deleting a field.
                case "DeleteFieldInfo":
                    if (EditMode || CurrentNodeObject == null) return false;
                    if (nodeType != DbNodeType.FieldInfoNode) return false;
                    return true;

                // Moving up needs a previous sibling. Only field nodes can be moved.
                case "MoveUp":
                    if (EditMode || CurrentNodeObject == null) return false;
                    if (CurrentNode.PrevNode != null) return CurrentNodeType == DbNodeType.FieldInfoNode;
                    return false;

                // Moving down mirrors moving up but tests for a next sibling.
                case "MoveDown":
                    if (EditMode || CurrentNodeObject == null) return false;
                    return CurrentNode.NextNode != null && CurrentNodeType == DbNodeType.FieldInfoNode;

                #endregion 只用于字段的Action
                // The window can be closed only when no edit is pending.
                case "Exit":
                    return !EditMode;
            }
            // Any key without a rule above is disabled.
            return false;
        }

        /// <summary>
        /// 判断关闭窗口前，是否有数据被修改。
        /// </summary>
        private void BarcodeSourceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled while EditMode is true, so pending edits must first be saved or
            // undone.
            if (EditMode)
            {
                LtMessageBox.MessageInfo(Resources.BarcodeSource_Info_CanNotClose);
                e.Cancel = true;
            }
        }

        #endregion

        #region CreateNode入及方法

        /// <summary>
        /// 创建当前项目的表结点
        /// </summary>
        public TreeListNode CreateTableNode(DataRowView rowView)
        {
            // Parent -1 appends a root node. The values follow the column order FType, FCaption,
            // FObject, which matches treeListColumn1 to treeListColumn3.
            TreeListNode mdNode = treeList.AppendNode(new object[]
                                                          {
                                                              DbNodeType.TableInfoNode,
                                                              GetTableInfoName(rowView),
                                                              rowView
                                                          }, -1);
            // The image index is found by key, so it stays correct even though images were
            // appended after the designer's set.
            mdNode.ImageIndex = mdNode.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Table"]);
            // The fields child is created up front so the table can be expanded. The individual
            // field nodes are not created yet.
            CreatePropertyNode(rowView, mdNode);
            return mdNode;
        }

        /// <summary>
        /// 创建表字段
        /// </summary>
        public TreeListNode CreateFieldNode(DataRowView rowView, TreeListNode fieldsNode)
        {
            // Field nodes hang under the fields node and carry their own field row as FObject.
            TreeListNode mdNode = treeList.AppendNode(new object[]
                                                          {
                                                              DbNodeType.FieldInfoNode,
                                                              GetFieldInfoName(rowView),
                                                              rowView
                                                          }, fieldsNode);
            // FIsPrimary must be a non-null bool. Primary fields get the FilterColumn image and
            // other fields get ColumnNode. New rows start with false from the new-row handler.
            mdNode.ImageIndex =
                mdNode.SelectImageIndex = ((bool) rowView["FIsPrimary"])
                                              ? imageSmall.Images.IndexOf(imageSmall.Images["FilterColumn"])
                                              : imageSmall.Images.IndexOf(imageSmall.Images["ColumnNode"]);
            return mdNode;
        }

        /// <summary>
        /// 创建表的其他结点
        /// </summary>
        /// <param name="rowView">当前表的行</param>
        /// <param name="sourceNode">显示此表的结点</param>
        public List<TreeListNode> CreatePropertyNode(DataRowView rowView, TreeListNode sourceNode)
        {
            // When the table node already has children, they are returned as they are. This makes
            // repeated calls (for example from OnSave) return the existing fields node instead of
            // adding a second one.
            List<TreeListNode> nodes = new List<TreeListNode>();
            if (sourceNode.Nodes.Count > 0)
            {
                foreach (TreeListNode node in sourceNode.Nodes)
                {
                    nodes.Add(node);
                }
                return nodes;
            }

            // 创建结果
            TreeListNode FieldsNode = treeList.AppendNode(new object[]
                                                              {
                                                                  DbNodeType.FieldsNode,
                                                                  SourceResources.SmartSourceEditor_Fields,
                                                                  rowView
                                                              }, sourceNode);
            // The fields node carries the table's row view, which lets UpdateDataSourcePosition
            // position dsTableInfo from it.
            FieldsNode.ImageIndex =
                FieldsNode.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["ColumnsNode"]);
            // The list always holds exactly one node on this path: the new fields node.
            nodes.Add(FieldsNode);
            return nodes;
        }

        /// <summary>
        /// 创建字段结点
        /// </summary>
        /// <param name="rowView">当前字段的行</param>
        /// <param name="columnsNode">显示此字段的结点</param>
        public List<TreeListNode> CreateFieldsNode(DataRowView rowView, TreeListNode columnsNode)
        {
            List<TreeListNode> nodes = new List<TreeListNode>();
            // The filter keeps the fields of this table only. The view is sorted by FOrder and
            // excludes deleted rows.
            string filter = string.Format("FTableID = '{0}'", rowView["FRowID"]);
            DataView fieldView = new DataView(dsFieldInfo.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            // Nodes are appended in FOrder order. The method does not check for existing children,
            // so callers first test HasChildren to avoid duplicates.
            for (int i = 0; i < fieldView.Count; i++)
            {
                DataRowView view = fieldView[i];
                TreeListNode fieldNode = CreateFieldNode(view, columnsNode);
                nodes.Add(fieldNode);
            }

            return nodes;
        }
        #endregion

        #region IFrameContainer 成员

        /// <summary>
        /// 获取该容器全部子容器的父容器。
        /// </summary>
        Control IFrameContainer.Parent
        {
            // Editor frames are hosted in the right-hand panel of the split container, next to the
            // tree.
            get { return splitContainerControl1.Panel2; }
        }

        /// <summary>
        /// 重新构建Action列表。
        /// </summary>
        public void ReBuildActions()
        {
            // Rebuilding through the functional container re-runs OnCanUseAction for every action.
            FunctionalContainer.BuildCurrentUI();
        }

        #endregion

        #region TreeEvents

        /// <summary>
        /// 判断当前结点是否可以折叠
        /// </summary>
        private void TreeListBeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // While edits are pending no node can be collapsed, which keeps the focused node and
            // its frame visible.
            e.CanCollapse = !EditMode;
        }

        /// <summary>
        /// 判断当前选中的结点是否可以更改
        /// </summary>
        private void TreeListBeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            // Re-focusing the node that is already focused is always allowed.
            if (e.Node == e.OldNode) return;
            if (EditMode)
            {
                // Moving away from a node with pending edits is refused after the user is told
                // why.
                LtMessageBox.MessageExclamation(Resources.LogicalTableForm_CannotChangeNode);
                e.CanFocus = false;
            }
        }

        /// <summary>
        /// 当Node选择状态发生更改时触发
        /// </summary>
        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // A repeated event for the same node does not reload anything.
            if (Equals(e.Node, e.OldNode)) return;
            if (CurrentNode == null) return;
            // The MDI parent's cursor is saved here and restored in finally, even if loading the
            // frame throws.
            Cursor currentCursor = MdiParent.Cursor;

            try
            {
                // 设置为等待状态。
                MdiParent.Cursor = Cursors.WaitCursor;
                // previousNode is recorded before the null check. OnUndo returns focus to it when
                // it discards an unsaved new row.
                previousNode = e.OldNode;
                if (e.Node == null) return;
                // Positions must be updated before the frame loads, so the frame reads the rows
                // for the newly focused node.
                UpdateDataSourcePosition(e.Node);
                //改变Node位置影响了SmartSource位置
                //还原
                if (currentFrame != null && e.OldNode != null && !Equals(e.OldNode["FType"], e.Node["FType"]))
                {
                    // The old frame is hidden only when the node type changes. For the same type,
                    // the same cached frame instance is refreshed in place.
                    currentFrame.Visible = currentFrame.Enabled = false;
                }
                // Chooses, creates or reuses the frame and then rebuilds the action UI.
                UpdateCurrentFrame(e.Node);
            }
            finally
            {
                // 恢复原状态。
                MdiParent.Cursor = currentCursor;
            }
        }

        // 当Node选择状态发生更改时触发，更改数据源的位置
        private void UpdateDataSourcePosition(TreeListNode curNode)
        {
            // The node type decides which source is positioned and whether child nodes still need
            // to be built.
            DbNodeType nodeType = (DbNodeType) curNode["FType"];
            // The row read from the tree selection is treated as new when it is Detached or Added.
            // New rows skip positioning and syncing so that no physical record is built for
            // unsaved data.
            bool isAdd = CurrentRow != null &&
                         (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added);
            // Every node type stores a row view. For a fields node that row is the table row, so
            // rowId is the table's id.
            Guid rowId = (Guid) ((DataRowView) curNode["FObject"])["FRowID"];

            //找到表节点
            switch (nodeType)
            {
                // On a table node, dsTableInfo is positioned, the fields child and its field nodes
                // are created if missing, and the physical source is synced.
                case DbNodeType.TableInfoNode:
                {
                    if (isAdd == false)
                    {
                        // Find returns the record index, which becomes the current position so
                        // that frames and the new-row handler see this table.
                        dsTableInfo.Position = dsTableInfo.Find("FRowID", rowId);

                        // This guards tables whose child node is not there yet.
                        if (curNode.Nodes.Count <= 0)
                        {
                            CreatePropertyNode(CurrentRowView, curNode);
                        }

                        // Nodes[0] is the fields node, and its field nodes are loaded only once.
                        if (curNode.Nodes[0].HasChildren == false)
                        {
                            CreateFieldsNode(CurrentRowView, curNode.Nodes[0]);
                        }

                        //将附加数据点当前
                        FocusedTableInfoNode(CurrentRowView);
                    }
                }
                    // A focused table or an expanded fields node is the point where field nodes
                    // get created.
                    break;
                // A fields node carries the table row, so positioning uses the table's id.
                case DbNodeType.FieldsNode:
                {
                    if (isAdd == false)
                    {
                        // dsTableInfo is positioned by the table's id taken from the fields node's
                        // row.
                        dsTableInfo.Position = dsTableInfo.Find("FRowID", rowId);

                        // If focused directly before its table was focused, the fields node fills
                        // itself here.
                        if (curNode.HasChildren == false)
                        {
                            CreateFieldsNode(CurrentRowView, curNode);
                        }
                    }
                }
                    // A fields node does no physical syncing. Only table and field nodes do.
                    break;
                // A field node moves both sources: the field row first, then its parent table
                // through FTableID.
                case DbNodeType.FieldInfoNode:
                {
                    if (isAdd == false)
                    {
                        // The field's own FRowID gives its position in dsFieldInfo.
                        dsFieldInfo.Position = dsFieldInfo.Find("FRowID", rowId);

                        Guid tableId = (Guid) ((DataRowView) curNode["FObject"])["FTableID"];
                        // The table is positioned too, so that new fields added next are attached
                        // to this table.
                        dsTableInfo.Position = dsTableInfo.Find("FRowID", tableId);
                        // Creates or updates the physical column that mirrors this field.
                        FocusedFieldInfoNode(CurrentRowView);
                    }
                }
                    // Any other node type leaves every position unchanged.
                    break;
            }
        }

        // 加载当前选中结预留编辑器
        private void UpdateCurrentFrame(TreeListNode curNode)
        {
            // The node type selects both the frame class and the cached frame instance.
            DbNodeType nodeType = (DbNodeType) curNode["FType"];

            // 加载当前Frame。
            bool visit = frameInstances.ContainsKey(nodeType);
            // On the first visit for a type, a frame is created and cached. Later visits reuse it,
            // so each type has at most one frame.
            if (visit == false)
            {
                // 如果当前不包含
                if (frameEditors.ContainsKey(nodeType))
                {
                    // frameEditors decides which node types have an editor. Types missing from it
                    // get no frame.
                    Type frameType = frameEditors[nodeType];
                    // Frame classes are created through their parameterless constructor.
                    FrameBase frameInstance = (FrameBase) Activator.CreateInstance(frameType);
                    // 属性注入
                    frameInstance.Properties["ErpSource"] = dsErp;
                    // Frames receive the same source instances, so their edits change the rows
                    // that the tree and this form read.
                    frameInstance.Properties["TableSource"] = dsTableInfo;
                    frameInstance.Properties["FieldSource"] = dsFieldInfo;
                    frameInstance.Properties["ImageList"] = imageSmall;
                    // The same dictionary instance is handed to every frame, so its contents are
                    // shared across all of them.
                    frameInstance.Properties["TableInfoRecords"] = tableInfoRecords;
                    // The frame is cached by node type, so its state survives switching to another
                    // type and back.
                    frameInstances.Add(nodeType, frameInstance);
                    currentFrame = frameInstance;
                }
                else
                {
                    // A node type without an editor shows no frame, and EditMode then depends only
                    // on the flag.
                    currentFrame = null;
                }
            }
            else
            {
                // Reuse keeps the earlier Initialization and only refreshes values below.
                currentFrame = frameInstances[nodeType];
            }

            if (currentFrame != null)
            {
                // 属性注入
                currentFrame.Properties["CurrentNode"] = curNode;
                // The node type is read from the selection, not from curNode. A new frame gets
                // Initialization with the node object and this form as container; a reused frame
                // only gets UpdateEditorValues.
                currentFrame.Properties["CurrentNodeType"] = CurrentNodeType;
                // 是否需要初始化
                if (visit == true)
                    currentFrame.UpdateEditorValues(curNode["FObject"]);
                else
                    currentFrame.Initialization(curNode["FObject"], this);
                // 当前控件可见
                currentFrame.Visible = currentFrame.Enabled = true;
            }
            // 当前Action可见
            FunctionalContainer.BuildCurrentUI();
        }

        //新建表
        private void OnAppendTableInfo(object sender, ActionEventArgs e)
        {
            // The focused node before the add is remembered.
            addPreviousNode = CurrentNode;

            // A new table row is created with a fresh Guid key. This row is new, so focusing it
            // skips positioning and physical syncing.
            DataRowView tableRowView = dsTableInfo.AddNew();
            tableRowView["FRowID"] = Guid.NewGuid();
            // Unlike CreateTableNode, no fields child is added yet. OnSave creates it through
            // CreatePropertyNode once the table has been saved.
            TreeListNode tableNode = treeList.AppendNode(new object[]
                                                             {
                                                                 DbNodeType.TableInfoNode,
                                                                 GetTableInfoName(tableRowView),
                                                                 tableRowView
                                                             }, -1);
            // New tables use the same "Table" image as loaded ones.
            tableNode.ImageIndex =
                tableNode.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Table"]);
            // Focusing raises FocusedNodeChanged, which shows the table frame for the new row.
            treeList.SetFocusedNode(tableNode);

            // The table frame gets the localized "no name" text as placeholder values.
            if (currentFrame is TableInfoPropertyFrame)
            {
                ((TableInfoPropertyFrame) currentFrame).UpdateValue(
                    Resources.DbInfoForm_NoName, Resources.DbInfoForm_NoName,
                    Resources.DbInfoForm_NoName, Resources.DbInfoForm_NoName);
            }

            // The action enablement is refreshed for the new node.
            FunctionalContainer.BuildCurrentUI();
        }

        //新建字段
        private void OnAppendFieldInfo(object sender, ActionEventArgs e)
        {
            // From a table node the field goes under its fields child. From a fields node it goes
            // under that node directly.
            TreeListNode node = CurrentNode;
            if ((CurrentNodeType == DbNodeType.TableInfoNode) && (CurrentNode.Nodes.Count > 0))
            {
                node = CurrentNode.Nodes[0];
            }

            // The default values, including FTableID, come from the new-row handler, which reads
            // dsTableInfo's current row, so the table must already be positioned by an earlier
            // focus.
            DataRowView columnRowView = dsFieldInfo.AddNew();
            TreeListNode newNode = treeList.AppendNode(new object[]
                                                           {
                                                               DbNodeType.FieldInfoNode,
                                                               GetFieldInfoName(columnRowView),
                                                               columnRowView
                                                           }, node);
            // The image is always ColumnNode because FIsPrimary starts false. OnSave recomputes
            // it.
            newNode.ImageIndex =
                newNode.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["ColumnNode"]);
            // Focusing the new node loads the field frame for the unsaved row.
            treeList.SetFocusedNode(newNode);


            // The field frame gets placeholder names in the same way as a new table.
            if (currentFrame is FieldInfoPropertyFrame)
            {
                ((FieldInfoPropertyFrame) currentFrame).UpdateValue(
                    Resources.DbInfoForm_NoName, Resources.DbInfoForm_NoName,
                    Resources.DbInfoForm_NoName, Resources.DbInfoForm_NoName);
            }

            // Actions are rebuilt so that Save and Undo follow the new edit state.
            FunctionalContainer.BuildCurrentUI();
        }

        //执行
        private void OnExecute(object sender, ActionEventArgs e)
        {
            // Execute works on a focused table only, and needs its row view.
            if (CurrentNodeType != DbNodeType.TableInfoNode)
                return;
            if (CurrentRowView == null)
                return;
            // The dialog is modal and is disposed when the using block ends.
            using (ExecuteForm executeForm = new ExecuteForm())
            {
                // The dialog receives all four metadata sources plus the images, the list source
                // and the current table row.
                executeForm.Properties["DsTableInfo"] = dsTableInfo;
                executeForm.Properties["DsFieldInfo"] = dsFieldInfo;
                executeForm.Properties["DsPhysicalSource"] = dsPhysicalSource;
                executeForm.Properties["DsPhysicalColumn"] = dsPhysicalColumn;
                executeForm.Properties["ImageList"] = imageSmall;
                executeForm.Properties["DsErp"] = dsErp;
                executeForm.Properties["CurrentRowView"] = CurrentRowView;
                // Initialiation runs after every property is set and before the dialog is shown.
                executeForm.Initialiation();
                executeForm.ShowDialog();
            }
        }

        private void OnRenameTableInfo(object sender, ActionEventArgs e)
        {
        }

        private void OnRenameFieldInfo(object sender, ActionEventArgs e)
        {
        }

        //删除表
        private void OnDeleteTableInfo(object sender, ActionEventArgs e)
        {
            // Nothing happens without a current row, or when the focused node is not a table.
            if (CurrentRowView == null)
                return;

            if (CurrentNodeType != DbNodeType.TableInfoNode)
                return;

            // The user must confirm before the server check runs.
            if (!LtMessageBox.MessageQuestion(Resources.DbInfoForm_DeleteTableQuestion))
                return;

            IgnoreCaseHashtable parameters = new IgnoreCaseHashtable();
            parameters["@FTableID"] = CurrentRowView["FRowID"];

            // The server procedure reports a UseCount. Any count above zero blocks the delete. A
            // null result lets the delete continue.
            IgnoreCaseHashtable result = SmartAccess.ExecuteDbRecord("DevClient_Metadata_PhysicalSourceCanDelete", parameters);
            if (result != null && Convert.ToInt32(result["UseCount"]) > 0)
            {
                LtMessageBox.MessageExclamation(Resources.DbInfoForm_DeleteTableFailed);
                return;
            }

            //删除物理表
            DataView sourceTableView = new DataView(dsPhysicalSource.CurrentTable, string.Format("FRowID = '{0}'", CurrentRowView["FRowID"]),
                                                    string.Empty, DataViewRowState.CurrentRows);
            // The physical source shares the table's FRowID, so the same key finds it. It is
            // deleted and accepted right away.
            if (sourceTableView.Count > 0)
            {
                sourceTableView[0].Delete();
                dsPhysicalSource.AcceptChanges();
            }

            //删除表
            dsTableInfo.DeleteCurrent();
            // The node is removed after its row, so CurrentNode still points at the deleted
            // table's node when it is removed.
            treeList.DeleteNode(CurrentNode);
        }

        //删除字段
        private void OnDeleteFieldInfo(object sender, ActionEventArgs e)
        {
            if (CurrentRowView == null)
                return;

            if (CurrentNodeType != DbNodeType.FieldInfoNode)
                return;

            if (!LtMessageBox.MessageQuestion(Resources.DbInfoForm_DeleteFieldQuestion))
                return;

            IgnoreCaseHashtable parameters = new IgnoreCaseHashtable();
            // The field id is passed as the column id, since the physical column shares the
            // field's FRowID.
            parameters["@FColumnID"] = CurrentRowView["FRowID"];
            IgnoreCaseHashtable result = SmartAccess.ExecuteDbRecord("DevClient_Metadata_ColumnCanDelete", parameters);
            // An ErrorCode of 0 allows the delete. A code of 1 means the field is in use; any
            // other non-zero code is reported as a relation conflict.
            if (result != null && Convert.ToInt32(result["ErrorCode"]) != 0)
            {
                int errCode = Convert.ToInt32(result["ErrorCode"]);
                // The record's local name is put into the chosen message format.
                string errMsg = string.Format(errCode == 1
                                                  ? Resources.DbInfoForm_DeleteFieldFailedBecauseUsed
                                                  : Resources.DbInfoForm_DeleteFieldFailedBecauseRelation,
                                              ContainerAdapter.Resolve<IHelper>().GetLocalName(result));
                LtMessageBox.MessageExclamation(errMsg);
                return;
            }

            //删除物理字段
            DataView sourceTableView = new DataView(dsPhysicalColumn.CurrentTable, string.Format("FRowID = '{0}'", CurrentRowView["FRowID"]),
                                                    string.Empty, DataViewRowState.CurrentRows);
            // The mirrored physical column, found by the shared key, is deleted and accepted.
            if (sourceTableView.Count > 0)
            {
                sourceTableView[0].Delete();
                dsPhysicalColumn.AcceptChanges();
            }

            //删除字段
            dsFieldInfo.DeleteCurrent();
            // The tree node is removed once the field row is deleted.
            treeList.DeleteNode(CurrentNode);
        }

        private void OnUndo(object sender, ActionEventArgs e)
        {
            // Nothing is reverted unless the user confirms.
            if (LtMessageBox.MessageQuestion(Resources.DocumentBase_UndoMessage))
            {
                dsTableInfo.CancelChanges(); //Table中包含Child数据 可以将Filed和Source一起撤消。
                // The frame drops its own unsaved editor state after the source data has been
                // reverted.
                currentFrame.CancelChanges();
                // Clearing the flag rebuilds the actions, which disables Save and Undo.
                EditMode = false;

                // When the discarded row was never saved, its node no longer stands for any data
                // and is removed.
                if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
                {
                    TreeListNode deleteNode = CurrentNode;
                    // Focus moves back to the node that was focused before the add, then the
                    // orphan node is deleted.
                    treeList.FocusedNode = previousNode;
                    treeList.DeleteNode(deleteNode);
                }
            }
        }

        /// <summary>
        /// Saves the data source.
        /// </summary>
        private void OnSave(object sender, ActionEventArgs e)
        {
            // The cursor is saved so that finally can restore it whether the save succeeds or
            // throws.
            Cursor currentCursor = MdiParent.Cursor;

            try
            {
                // 设置为等待光标。
                MdiParent.Cursor = Cursors.AppStarting;

                // The frame writes its editors into the rows first. Only then do the sources
                // accept the changes.
                currentFrame.AcceptChanges();

                // 保存相关关联数据集
                dsFieldInfo.AcceptChanges();
                // Fields are accepted before tables.
                dsTableInfo.AcceptChanges();


                // With edit mode off, the tree can be navigated again.
                EditMode = false;

                //更新Tree显示
                if (currentFrame is TableInfoPropertyFrame)
                {
                    // The caption is rebuilt from the saved row, so renamed tables show their new
                    // name.
                    CurrentNode.SetValue("FCaption", GetTableInfoName((DataRowView) CurrentNode.GetValue("FObject")));
                    // A newly added table gets its fields child here. Existing tables keep theirs,
                    // because CreatePropertyNode returns existing children.
                    CreatePropertyNode(CurrentRowView, CurrentNode);
                    // The saved table is mirrored into its physical source record.
                    FocusedTableInfoNode(CurrentRowView);
                }
                else if (currentFrame is FieldInfoPropertyFrame)
                {
                    // The field caption is refreshed from its saved row.
                    CurrentNode.SetValue("FCaption",
                                         GetFieldInfoName((DataRowView) CurrentNode.GetValue("FObject")));
                    // The image is recomputed because FIsPrimary may have changed in the frame.
                    CurrentNode.ImageIndex =
                        CurrentNode.SelectImageIndex =
                        ((bool) ((DataRowView) CurrentNode.GetValue("FObject"))["FIsPrimary"])
                            ? imageSmall.Images.IndexOf(imageSmall.Images["FilterColumn"])
                            : imageSmall.Images.IndexOf(imageSmall.Images["ColumnNode"]);
                    // The saved field is mirrored into its physical column.
                    FocusedFieldInfoNode(CurrentRowView);
                }

                // Actions are refreshed for the saved state.
                FunctionalContainer.BuildCurrentUI();
            }
            catch (Exception er)
            {
                // If the save throws before EditMode is cleared, the form stays in edit mode and
                // the message is shown.
                LtMessageBox.MessageError(er.Message);
            }
            finally
            {
                // 恢复原状态的光标。
                MdiParent.Cursor = currentCursor;
            }
        }


        /// <summary>
        /// 上移当前结点
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Selvirio.Business.ActionEventArgs"/> instance containing the event data.</param>
        protected void OnMoveUp(object sender, ActionEventArgs e)
        {
            // A missing node or missing neighbour only refreshes the actions and exits.
            if (CurrentNode == null)
            {
                FunctionalContainer.BuildCurrentUI();
                return;
            }

            if (CurrentNode.PrevNode == null)
            {
                FunctionalContainer.BuildCurrentUI();
                return;
            }

            Cursor currentCursor = MdiParent.Cursor;
            try
            {
                MdiParent.Cursor = Cursors.AppStarting;

                // node1 is the focused field and node2 is the one above it.
                TreeListNode node1 = CurrentNode;
                TreeListNode node2 = CurrentNode.PrevNode;

                string index = "FOrder";
                // A DBNull order counts as 0.
                int order1 = ((DataRowView) node1["FObject"])[index] == DBNull.Value
                                 ? 0
                                 : (int) ((DataRowView) node1["FObject"])[index];
                int order2 = ((DataRowView) node2["FObject"])[index] == DBNull.Value
                                 ? 0
                                 : (int) ((DataRowView) node2["FObject"])[index];
                // Equal orders are split so the swap still changes something. For example, with
                // both at 0, order1 becomes 1; the upper row then gets 1 and the moved row gets 0,
                // which puts the moved row first.
                if (order1 == order2)
                {
                    order1 = order2 + 1;
                }
                ((DataRowView) node2["FObject"])[index] = order1;
                ((DataRowView) node1["FObject"])[index] = order2;
                // Node contents are swapped, not the nodes themselves, so node2 now shows the
                // moved row.
                SwapNodeSort(node1, node2);

                // Focus follows the moved row into the upper node.
                treeList.SetFocusedNode(node2);
            }
            catch (Exception er)
            {
                LtMessageBox.MessageError(er.Message);
            }
            finally
            {
                // The field order changes are accepted even if the swap failed part way.
                dsFieldInfo.AcceptChanges();
                MdiParent.Cursor = currentCursor;
            }
        }

        /// <summary>
        /// 下移当前结点
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Selvirio.Business.ActionEventArgs"/> instance containing the event data.</param>
        protected void OnMoveDown(object sender, ActionEventArgs e)
        {
            // Same guards as OnMoveUp, using the next sibling instead.
            if (CurrentNode == null)
            {
                FunctionalContainer.BuildCurrentUI();
                return;
            }

            if (CurrentNode.NextNode == null)
            {
                FunctionalContainer.BuildCurrentUI();
                return;
            }

            Cursor currentCursor = MdiParent.Cursor;
            try
            {
                MdiParent.Cursor = Cursors.AppStarting;

                // node1 is the focused field and node2 is the one below it.
                TreeListNode node1 = CurrentNode;
                TreeListNode node2 = CurrentNode.NextNode;

                string index = "FOrder";
                // A DBNull order counts as 0.
                int order1 = ((DataRowView) node1["FObject"])[index] == DBNull.Value
                                 ? 0
                                 : (int) ((DataRowView) node1["FObject"])[index];
                int order2 = ((DataRowView) node2["FObject"])[index] == DBNull.Value
                                 ? 0
                                 : (int) ((DataRowView) node2["FObject"])[index];

                // For example, with both at 3, order2 becomes 4. The lower row then gets 3 and the
                // moved row gets 4, which puts the moved row second.
                if (order1 == order2)
                {
                    order2 = order1 + 1;
                }


                ((DataRowView) node2["FObject"])[index] = order1;
                ((DataRowView) node1["FObject"])[index] = order2;
                // The contents are swapped so the lower node shows the moved row, and focus
                // follows it.
                SwapNodeSort(node1, node2);
                treeList.SetFocusedNode(node2);
            }
            catch (Exception er)
            {
                LtMessageBox.MessageError(er.Message);
            }
            finally
            {
                // The order changes are accepted in finally, as in OnMoveUp.
                dsFieldInfo.AcceptChanges();
                MdiParent.Cursor = currentCursor;
            }
        }


        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Selvirio.Business.ActionEventArgs"/> instance containing the event data.</param>
        private void OnClose(object sender, ActionEventArgs e)
        {
            // Closing goes through FormClosing, which still refuses while EditMode is true.
            Close();
        }

        /// <summary>
        /// 交换结点的值
        /// </summary>
        /// <param name="node1">结点1</param>
        /// <param name="node2">结点2</param>
        protected void SwapNodeSort(TreeListNode node1, TreeListNode node2)
        {
            // Missing nodes or missing FType values end the method without changes.
            if (node1 == null || node2 == null) return;
            if (node1["FType"] == null || node2["FType"] == null)return;
            // Nodes are swapped only when they have the same FType.
            if ((MetadataNodeType) node1["FType"] != (MetadataNodeType) node2["FType"])
                return;

            try
            {
                // Drawing is suspended during the swap and always resumed in finally.
                treeList.BeginUpdate();

                // node1's values are saved before node2's values overwrite them.
                int imageIndex = node1.ImageIndex;
                DbNodeType type = (DbNodeType) node1["FType"];
                DataRowView sm = (DataRowView) node1["FObject"];
                string name = node1["FCaption"].ToString();
                bool expanded = node1.Expanded;

                // Only values, image and expanded state are exchanged. Child nodes stay where they
                // are.
                node1["FObject"] = node2["FObject"];
                node1["FType"] = node2["FType"];
                node1["FCaption"] = node2["FCaption"];
                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
                node1.Expanded = node2.Expanded;

                // node1's saved values go into node2, which completes the exchange.
                node2["FObject"] = sm;
                node2["FCaption"] = name;
                node2["FType"] = type;
                node2.ImageIndex = node2.SelectImageIndex = imageIndex;
                node2.Expanded = expanded;
            }
            finally
            {
                treeList.EndUpdate();
            }
        }

        #endregion

        #region FieldInfo入及方法

        /// <summary>
        /// 获取表名
        /// </summary>
        public static string GetTableInfoName(DataRowView rowView)
        {
            // The caption joins the local name and the table name. For example, "Customer" and
            // "T_Customer" become "Customer[T_Customer]". With only one of them, that one is used;
            // with neither, the text falls back to "TableInfo".
            string localName = Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(rowView);
            if (localName != null && rowView["FTableName"] != DBNull.Value)
            {
                return string.Format("{0}[{1}]", localName, rowView["FTableName"]);
            }
            if (localName != null)
            {
                return string.Format("{0}", localName);
            }
            if (rowView["FTableName"] != DBNull.Value)
            {
                return string.Format("{0}", rowView["FTableName"]);
            }

            return "TableInfo";
        }

        /// <summary>
        /// 获取列名
        /// </summary>
        public static string GetFieldInfoName(DataRowView rowView)
        {
            // The same rules apply to fields, using FFieldName and the fallback "FieldInfo".
            string localName = Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(rowView);
            if (localName != null && rowView["FFieldName"] != DBNull.Value)
            {
                return string.Format("{0}[{1}]", localName, rowView["FFieldName"]);
            }
            if (localName != null)
            {
                return string.Format("{0}", localName);
            }
            if (rowView["FFieldName"] != DBNull.Value)
            {
                return string.Format("{0}", rowView["FFieldName"]);
            }

            return "FieldInfo";
        }

        #endregion

        #region FieldInfo事件及方法

        /// <summary>
        /// 生成新的字段<see cref="DataRowView"/>
        /// </summary>
        private void SourceEventsCurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Each new field gets a fresh key. FTableID and FOwnerID are copied from dsTableInfo's
            // current row, so that position decides which table owns the field.
            e.Row["FRowID"] = Guid.NewGuid();
            e.Row["FFieldName"] = string.Empty;
            e.Row["FTableID"] = dsTableInfo.CurrentRowView["FRowID"];
            e.Row["FOwnerID"] = dsTableInfo.CurrentRowView["FOwnerID"];
            e.Row["FChsName"] = string.Empty;
            e.Row["FChtName"] = string.Empty;
            e.Row["FEnName"] = string.Empty;
            // The remaining defaults are a fixed type code, every flag false and every length 0.
            e.Row["FFieldType"] = 6;
            e.Row["FIsPrimary"] = false;
            e.Row["FIsIdentity"] = false;
            e.Row["FIsUnique"] = false;
            e.Row["FIsNotNull"] = false;
            e.Row["FMaxLength"] = 0;
            e.Row["FPrecisionLength"] = 0;
            e.Row["FScaleLength"] = 0;

            // The view is sorted by FOrder, so the last row holds the highest order.
            DataView columnView =
                new DataView(dsFieldInfo.CurrentTable, string.Format("FTableID = '{0}'", dsTableInfo.CurrentRowView["FRowID"]),
                             "FOrder", DataViewRowState.CurrentRows);
            // The order is one more than the last in the sorted view. For example, existing orders
            // 1, 2 and 5 give 6, and a table with no fields gives 1.
            int order = columnView.Count > 0 ? (int) columnView[columnView.Count - 1]["FOrder"] + 1 : 1;
            e.Row["FOrder"] = order;
        }

        #endregion

        #region SmartSource入及方法

        /// <summary>
        /// 根据FmetaTableInfo的当前记录生成<see cref="T_Metadata_SourceTable"/>。
        /// </summary>
        private DataRowView BuildPhysicalSource(DataRowView tableRowView)
        {
            // A null table row builds nothing.
            if (tableRowView == null)
                return null;

            // The empty filter spans all physical sources, so the order is one more than the
            // highest order of any table.
            DataView sourceTableView = new DataView(dsPhysicalSource.CurrentTable, string.Empty,
                                                    "FOrder", DataViewRowState.CurrentRows);
            int order = sourceTableView.Count > 0 ? (int) sourceTableView[sourceTableView.Count - 1]["FOrder"] + 1 : 1;

            // The new physical row reuses the table's FRowID. IsUpdateTableAndSource relies on
            // this and throws when the two keys differ.
            DataRowView sourceRowView = dsPhysicalSource.AddNew();

            sourceRowView["FRowID"] = tableRowView["FRowID"];
            sourceRowView["FOwnerID"] = tableRowView["FOwnerID"];
            sourceRowView["FTableName"] = tableRowView["FTableName"];
            sourceRowView["FChsName"] = tableRowView["FChsName"];
            sourceRowView["FChtName"] = tableRowView["FChtName"];
            sourceRowView["FEnName"] = tableRowView["FEnName"];
            // New physical sources are placed in the fixed default catalog.
            sourceRowView["FCatalogID"] = DefaultCatalogId;
            sourceRowView["FIsDesigner"] = true;
            sourceRowView["FOrder"] = order;
            // FVersionID is set to the version read in the constructor.
            sourceRowView["FVersionID"] = version;
            sourceRowView.EndEdit();
            // EndEdit commits the row, and accepting makes it part of the loaded data right away.
            dsPhysicalSource.AcceptChanges();
            return sourceRowView;
        }

        /// <summary>
        /// 根据FmetaColumnInfo的当前记录生成<see cref="T_Metadata_SourceColumn"/>。
        /// </summary>
        private DataRowView BuildPhysicalColumn(DataRowView fieldRowView)
        {
            if (fieldRowView == null) return null;
            // The view uses the source's current filter, so the order counts only the columns
            // visible through that filter.
            DataView sourceColumnView = new DataView(dsPhysicalColumn.CurrentTable, dsPhysicalColumn.Filter,
                                                     "FOrder", DataViewRowState.CurrentRows);

            // For example, visible orders 1 to 4 give 5, and an empty view gives 1.
            int order = sourceColumnView.Count > 0
                            ? (int) sourceColumnView[sourceColumnView.Count - 1]["FOrder"] + 1
                            : 1;

            DataRowView sourceRowView = dsPhysicalColumn.AddNew();
            // The field's key, name and table id are copied. FFieldName goes into FColumnName.
            sourceRowView["FRowID"] = fieldRowView["FRowID"];
            sourceRowView["FOwnerID"] = fieldRowView["FOwnerID"];
            sourceRowView["FColumnName"] = fieldRowView["FFieldName"];
            sourceRowView["FChsName"] = fieldRowView["FChsName"];
            sourceRowView["FChtName"] = fieldRowView["FChtName"];
            sourceRowView["FEnName"] = fieldRowView["FEnName"];
            sourceRowView["FTableID"] = fieldRowView["FTableID"];
            sourceRowView["FIsDesigner"] = true;
            sourceRowView["FOrder"] = order;
            sourceRowView["FVersionID"] = version;
            sourceRowView.EndEdit();
            // The new column is accepted at once, like physical sources.
            dsPhysicalColumn.AcceptChanges();
            return sourceRowView;
        }

        /// <summary>
        /// 设置表的数据源
        /// </summary>
        public void FocusedTableInfoNode(DataRowView tableRowView)
        {
            //先找到记录定位
            dsTableInfo.Position = dsTableInfo.Find("FRowID", tableRowView["FRowID"]);
            // The physical source with the same key as the table is looked up.
            DataView sourceTableView =
                new DataView(dsPhysicalSource.CurrentTable, string.Format("FRowID = '{0}'", tableRowView["FRowID"]),
                             string.Empty, DataViewRowState.CurrentRows);

            DataRowView physicalSourceView = null;
            // A missing physical source is built.
            if (sourceTableView.Count <= 0)
            {
                physicalSourceView = BuildPhysicalSource(tableRowView);
            }
            else
            {
                physicalSourceView = sourceTableView[0];
                // An existing one is updated only when a mirrored value differs, which avoids
                // accepting rows that did not change.
                if (IsUpdateTableAndSource(tableRowView.Row, physicalSourceView.Row))
                {
                    physicalSourceView["FOwnerID"] = tableRowView["FOwnerID"];
                    physicalSourceView["FTableName"] = tableRowView["FTableName"];
                    physicalSourceView["FChsName"] = tableRowView["FChsName"];
                    physicalSourceView["FChtName"] = tableRowView["FChtName"];
                    physicalSourceView["FEnName"] = tableRowView["FEnName"];
                    physicalSourceView["FIsDesigner"] = true;
                    physicalSourceView.EndEdit();
                    dsPhysicalSource.AcceptChanges();
                }
            }

            // The physical columns and the field rows of this table are counted separately.
            DataView columnView =
                new DataView(dsPhysicalColumn.CurrentTable, string.Format("FTableID = '{0}'", tableRowView["FRowID"]),
                             string.Empty, DataViewRowState.CurrentRows);

            DataView fieldView =
                new DataView(dsFieldInfo.CurrentTable, string.Format("FTableID = '{0}'", tableRowView["FRowID"]),
                             string.Empty, DataViewRowState.CurrentRows);

            // 生成Column，有些表在当前库中没有创建，所以没有字段
            if (columnView.Count != fieldView.Count)
            {
                // When the counts differ, each row in dsFieldInfo's current view is passed to
                // FocusedFieldInfoNode, which builds missing physical columns and updates changed
                // ones.
                foreach (DataRowView fieldRowView in dsFieldInfo.CurrentView)
                {
                    FocusedFieldInfoNode(fieldRowView);
                }
            }
        }

        /// <summary>
        /// 设置字段的数据源
        /// </summary>
        public void FocusedFieldInfoNode(DataRowView fieldRowView)
        {
            // The physical source is positioned at the field's table and the physical column at
            // the field.
            dsPhysicalSource.Position = dsPhysicalSource.Find("FRowID", fieldRowView["FTableID"]);
            dsPhysicalColumn.Position = dsPhysicalColumn.Find("FRowID", fieldRowView["FRowID"]);


            // The physical column with the field's own key is looked up.
            DataView columnView =
                new DataView(dsPhysicalColumn.CurrentTable, string.Format("FRowID = '{0}'", fieldRowView["FRowID"]),
                             string.Empty, DataViewRowState.CurrentRows);

            DataRowView physicalColumnView = null;
            // A missing physical column is built.
            if (columnView.Count <= 0)
            {
                physicalColumnView = BuildPhysicalColumn(fieldRowView);
            }
            else
            {
                physicalColumnView = columnView[0];
                // An existing column is rewritten and accepted only when IsUpdateFieldAndColumn
                // finds a difference.
                if (IsUpdateFieldAndColumn(fieldRowView.Row, physicalColumnView.Row))
                {
                    physicalColumnView["FOwnerID"] = fieldRowView["FOwnerID"];
                    physicalColumnView["FColumnName"] = fieldRowView["FFieldName"];
                    physicalColumnView["FTableID"] = fieldRowView["FTableID"];
                    physicalColumnView["FChsName"] = fieldRowView["FChsName"];
                    physicalColumnView["FChtName"] = fieldRowView["FChtName"];
                    physicalColumnView["FEnName"] = fieldRowView["FEnName"];
                    physicalColumnView["FIsDesigner"] = true;
                    physicalColumnView.EndEdit();
                    dsPhysicalColumn.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// 判断表的信息是否改变
        /// </summary>
        public bool IsUpdateTableAndSource(DataRow tableRow, DataRow sourceRow)
        {
            // Two non-null keys that differ mean the rows do not belong together. That throws
            // instead of returning a result.
            if (tableRow["FRowID"] != DBNull.Value && sourceRow["FRowID"] != DBNull.Value
                && !Equals(tableRow["FRowID"], sourceRow["FRowID"]))
            {
                throw new Exception("PhysicalSource is not create by TableInfo!");
            }

            // The first differing mirrored column returns true. object.Equals compares boxed
            // values by value, so DBNull on both sides counts as equal.
            if (!Equals(tableRow["FOwnerID"], sourceRow["FOwnerID"]))
            {
                return true;
            }

            if (!Equals(tableRow["FTableName"], sourceRow["FTableName"]))
            {
                return true;
            }

            if (!Equals(tableRow["FChsName"], sourceRow["FChsName"]))
            {
                return true;
            }

            if (!Equals(tableRow["FChtName"], sourceRow["FChtName"]))
            {
                return true;
            }

            if (!Equals(tableRow["FEnName"], sourceRow["FEnName"]))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断字段信息是否改变
        /// </summary>
        public bool IsUpdateFieldAndColumn(DataRow fieldRow, DataRow columnRow)
        {
            // The same key check applies to fields and their physical columns.
            if (fieldRow["FRowID"] != DBNull.Value && columnRow["FRowID"] != DBNull.Value
                && !Equals(fieldRow["FRowID"], columnRow["FRowID"]))
            {
                throw new Exception("PhysicalColumn is not create by FieldInfo!");
            }

            if (!Equals(fieldRow["FOwnerID"], columnRow["FOwnerID"]))
            {
                return true;
            }

            // The field name is compared with the physical column name, because
            // BuildPhysicalColumn copies one into the other.
            if (!Equals(fieldRow["FFieldName"], columnRow["FColumnName"]))
            {
                return true;
            }

            // A field that moved to another table also counts as changed.
            if (!Equals(fieldRow["FTableID"], columnRow["FTableID"]))
            {
                return true;
            }

            if (!Equals(fieldRow["FChsName"], columnRow["FChsName"]))
            {
                return true;
            }

            if (!Equals(fieldRow["FChtName"], columnRow["FChtName"]))
            {
                return true;
            }

            if (!Equals(fieldRow["FEnName"], columnRow["FEnName"]))
            {
                return true;
            }

            return false;
        }


        #endregion

        /// <summary>
        /// 树结点的类型
        /// </summary>
        protected enum DbNodeType
        {
            /// <summary>
            /// These values are stored boxed in each node's FType column. None is used only for the
            /// empty selection in OnCanUseAction.
            /// </summary>
            TableInfoNode = 0,
            FieldInfoNode = 1,
            FieldsNode = 2,
            None = 3
        }
    }
}

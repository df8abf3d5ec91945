/*
 * Hosts a SQL client window: the left pane is a tree of linked database accounts with lazily
 * loaded table, view and column nodes, and the right pane is a tab control holding query and
 * data-editing frames. Each tree node stores its values in the columns FType, FCaption, FObject
 * and FDbAccess, and the Current* properties read the selected node through those names. Menu
 * actions are declared in InitializationActionGroups, bound by key in InitializationActionHandlers
 * and enabled per node type by OnCanUseAction. When a tab is selected, its frame's actions and
 * handlers are merged into the form's through FrameActionGroup and FrameActionHandler. Most state
 * changes end with FunctionalContainer.BuildCurrentUI so the menus are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    public class SqlScriptClientForm : MdiChildForm, IFrameContainer
    {
        /// <summary>
        /// Kept as one instance for the form's lifetime: it is added to the action group list once,
        /// and the FrameActionGroup setter refills it in place, so that list entry always holds the
        /// current tab frame's actions.
        /// </summary>
        private readonly ActionInfoGroup frameActionGroup = new ActionInfoGroup();
        /// <summary>
        /// Keys registered into ActionHandlers for the current frame, remembered so the next
        /// assignment can unregister them.
        /// </summary>
        private readonly IgnoreCaseDictionary<ActionHandler> frameActionHandler = new IgnoreCaseDictionary<ActionHandler>();
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// Numbers new query tabs; it starts at 1 and is only ever incremented.
        /// </summary>
        private int sqlScriptIndex = 1;
        private IHelper commHelper;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraEditors.SplitContainerControl spcControl;
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFObject;
        private DevExpress.Utils.ImageCollection imageSmall;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDbAccess;
        private DevExpress.XtraTab.XtraTabControl tabControl;

        /// <summary>
        /// 当前控件的属性集合
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// 当前选中的节点
        /// </summary>
        public TreeListNode CurrentTreeNode
        {
            // Reads the first entry of the tree's selection; the getters below treat a null result
            // as no selection.
            get { return treeList.Selection[0]; }
        }

        /// <summary>
        /// 当前选中的节点类型
        /// </summary>
        protected SqlClientType CurrentNodeType
        {
            get
            {
                // Returns None both for an unset cell (DBNull) and for no selected node;
                // placeholder rows also carry None explicitly.
                if (CurrentTreeNode != null && CurrentTreeNode["FType"] != DBNull.Value)
                    return (SqlClientType) CurrentTreeNode["FType"];
                return SqlClientType.None;
            }
        }

        /// <summary>
        /// 当前选中的数据库账套
        /// </summary>
        protected ISingleDbAccess CurrentDbAccess
        {
            get
            {
                // Every node built by the Create* methods stores its account's access object in
                // FDbAccess, so folders, tables and columns all resolve to their instance.
                if (CurrentTreeNode != null && CurrentTreeNode["FDbAccess"] != DBNull.Value)
                    return (ISingleDbAccess) CurrentTreeNode["FDbAccess"];
                return null;
            }
        }

        /// <summary>
        /// 当前节点中关联的节点对象
        /// </summary>
        public object CurrentNodeObject
        {
            get
            {
                if (CurrentTreeNode != null)
                    return CurrentTreeNode["FObject"];
                return null;
            }
        }

        /// <summary>
        /// 当前通讯代理对象
        /// </summary>
        public IHelper CommHelper
        {
            // Created on first access and reused afterwards.
            get { return commHelper ?? (commHelper = new Helper()); }
        }

        /// <summary>
        /// 当前窗口对应的框架容器相关的相关操作分组
        /// </summary>
        public ActionInfoGroup FrameActionGroup
        {
            set
            {
                // Clears before copying instead of replacing the field, so the instance already
                // added to CurrentFunctionalInfo.ActionGroups stays the one in use; assigning null
                // or an empty group leaves it empty.
                frameActionGroup.Clear();
                if (value == null || value.Count <= 0)
                    return;
                foreach (ActionInfo actionInfo in value.Values)
                    frameActionGroup.Add(actionInfo);
            }
            get { return frameActionGroup; }
        }

        /// <summary>
        /// 当前窗口对应的框架容器相关的相关操作处理器集合
        /// </summary>
        public IgnoreCaseDictionary<ActionHandler> FrameActionHandler
        {
            set
            {
                // The previous frame's handlers are unregistered first, by the keys remembered in
                // frameActionHandler, so a frame's commands do not stay bound after its tab loses
                // selection.
                foreach (string key in frameActionHandler.Keys)
                {
                    if (ActionHandlers.ContainsKey(key))
                        ActionHandlers.Remove(key);
                }

                frameActionHandler.Clear();
                if (value == null || value.Count <= 0)
                    return;

                foreach (string key in value.Keys)
                    frameActionHandler.Add(key, value[key]);

                // Registration goes through RegisterActionHandler, which overwrites an existing
                // entry with the same key.
                foreach (string key in frameActionHandler.Keys)
                    RegisterActionHandler(key, frameActionHandler[key]);
            }
            get { return frameActionHandler; }
        }

        public SqlScriptClientForm()
        {
            InitializeComponent();
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();

            // Images are appended under keys that GetImageIndex looks up later; they must be added
            // before any tree node is created, otherwise nodes get index -1.
            imageSmall.AddImage(SqlClientResources.InstanceDb, "InstanceNode");
            imageSmall.AddImage(SqlClientResources.TablesDir, "TablesDir");
            imageSmall.AddImage(SqlClientResources.ViewsDir, "ViewsDir");
            imageSmall.AddImage(SqlClientResources.FieldsDir, "FieldsDir");
            imageSmall.AddImage(SqlClientResources.KeysDir, "KeysDir");
            imageSmall.AddImage(SqlClientResources.Table, "Table");
            imageSmall.AddImage(SqlClientResources.View, "View");
            imageSmall.AddImage(SqlClientResources.Key, "Key");
            imageSmall.AddImage(SqlClientResources.Field, "Field");

            // Order matters: the action groups are declared before their handlers are bound, and
            // the tree is emptied last.
            InitializeDataSource();
            InitializationActionGroups();
            InitializationActionHandlers();
            InitializeTreeList();
        }

        private void InitializeDataSource()
        {
        }

        private void InitializeTreeList()
        {
            treeList.Nodes.Clear();
        }

        private void InitializationActionGroups()
        {
            // The functional info's list is cleared and rebuilt, so the order of the Add calls
            // below is the order the groups are stored in.
            List<ActionInfoGroup> actionGroups = CurrentFunctionalInfo.ActionGroups;
            actionGroups.Clear();

            var instanceActionGroups = new ActionInfoGroup
                                           {
                                               new ActionInfo("LinkInstance", "链接数据库账套",
                                                              SqlClientResources.LinkInstance, Shortcut.CtrlL, true),
                                               new ActionInfo("UnLinkInstance", "断开数据库账套",
                                                              SqlClientResources.UnLinkInstance, Shortcut.CtrlD, true),
                                           };

            var dataOperateActionGroups = new ActionInfoGroup
                                              {
                                                  new ActionInfo("CreateSearch", "新建查询", SqlClientResources.CreateSearch,
                                                                 Shortcut.CtrlShiftC, true),
                                                  new ActionInfo("EditData", "编辑数据", SqlClientResources.EditData,
                                                                 Shortcut.CtrlShiftS, true),
                                                  new ActionInfo("DesignSchema", "设计结构", SqlClientResources.DesignSchema,
                                                                 Shortcut.CtrlShiftD, true),
                                              };


            var saveAndUndoActionGroup = new ActionInfoGroup
                                             {
                                                 new ActionInfo("Save", Resources.DocumentBase_Save, Resources.Common_Save,
                                                                Shortcut.CtrlS, true),
                                                 new ActionInfo("Undo", Resources.DocumentBase_Undo, Resources.Common_Undo,
                                                                Shortcut.CtrlU, true)
                                             };


            var exitActionGroun = new ActionInfoGroup
                                      {
                                          new ActionInfo("Exit", Resources.DocumentBase_Close, Resources.Common_Close,
                                                         Shortcut.CtrlShiftE, true)
                                      };


            actionGroups.Add(instanceActionGroups);
            actionGroups.Add(dataOperateActionGroups);
            actionGroups.Add(saveAndUndoActionGroup);
            // The shared frame group sits between the save/undo group and the exit group; its
            // contents change with the selected tab while this position stays fixed.
            actionGroups.Add(FrameActionGroup);

            actionGroups.Add(exitActionGroun);
        }

        private void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            // Adds or replaces, so registering a key twice keeps only the latest handler.
            if (ActionHandlers.ContainsKey(actionKey))
                ActionHandlers[actionKey] = handler;
            else
                ActionHandlers.Add(actionKey, handler);
        }

        private void InitializationActionHandlers()
        {
            RegisterActionHandler("LinkInstance", OnLinkInstance);
            RegisterActionHandler("UnLinkInstance", OnUnLinkInstance);
            RegisterActionHandler("CreateSearch", OnCreateSearch);
            RegisterActionHandler("EditData", OnEditData);
            RegisterActionHandler("DesignSchema", OnDesignSchema);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("Exit", (sender, e) => Close());
        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // A false from the base class disables the action whatever node is selected.
            bool canUse = base.OnCanUseAction(actionInfo);
            if (!canUse)
                return false;

            switch (actionInfo.Key)
            {
                case "LinkInstance":
                    {
                        // With an empty tree, or with no typed node selected, this case breaks out
                        // and the method returns true; once a typed node is selected, linking is
                        // offered only on an instance node. Example: a selected TablesDir node
                        // gives false, an empty tree gives true.
                        if (treeList.Nodes.Count > 0 && CurrentNodeType != SqlClientType.None)
                            return CurrentNodeType == SqlClientType.InstanceNode;
                        break;
                    }
                case "UnLinkInstance":
                    {
                        return CurrentNodeType == SqlClientType.InstanceNode;
                    }
                case "CreateSearch":
                    {
                        // Any typed node qualifies, because each one carries the account access
                        // that the new query frame is bound to.
                        return CurrentNodeType != SqlClientType.None;
                    }
                case "EditData":
                    {
                        return CurrentNodeType == SqlClientType.TableNode || CurrentNodeType == SqlClientType.ViewNode;
                    }
                case "DesignSchema":
                    {
                        return CurrentNodeType == SqlClientType.TableNode;
                    }
                case "Save":
                    // Save and Undo are always reported unusable here.
                    return false;
                case "Undo":
                    return false;
                case "Exit":
                    return true;
                default:
                    // Keys not named above, such as those merged in from a tab frame, fall back to
                    // the base decision.
                    return base.OnCanUseAction(actionInfo);
            }
            return true;
        }

        public TreeListNode CreateInstanceNode(IgnoreCaseHashtable instanceRecord, ISingleDbAccess singleDbAccess)
        {
            // Returns null without touching the tree when there is no access object.
            if (singleDbAccess == null)
                return null;
            string instanceName = instanceRecord["FName"].ToString();
            // Parent -1 appends at the root; the access object is stored both as FObject and as
            // FDbAccess.
            TreeListNode instanceNode = treeList.AppendNode(new object[] {SqlClientType.InstanceNode, instanceName, singleDbAccess, singleDbAccess}, -1);
            instanceNode.ImageIndex = instanceNode.SelectImageIndex = GetImageIndex("InstanceNode");
            CreateInstancePropertyNodes(singleDbAccess, instanceNode);
            return instanceNode;
        }

        public List<TreeListNode> CreateInstancePropertyNodes(ISingleDbAccess singleDbAccess, TreeListNode instanceNode)
        {
            var result = new List<TreeListNode>();
            // The folder carries the access object in FObject and FDbAccess, which
            // TreeListBeforeExpand later reads to load tables.
            TreeListNode tableGroupNode = treeList.AppendNode(new object[] {SqlClientType.TablesDir, "表", singleDbAccess, singleDbAccess}, instanceNode);
            tableGroupNode.ImageIndex = tableGroupNode.SelectImageIndex = GetImageIndex("TablesDir");
            //增加床位节点是为了显示出前面的展开符号
            treeList.AppendNode(new object[] {SqlClientType.None, string.Empty, singleDbAccess}, tableGroupNode);
            tableGroupNode.Expanded = false;

            // The views folder is appended right after the tables folder; TreeListBeforeExpand
            // relies on this sibling order through PrevNode and NextNode.
            TreeListNode viewGroupNode = treeList.AppendNode(new object[] {SqlClientType.ViewsDir, "视图", singleDbAccess, singleDbAccess}, instanceNode);
            viewGroupNode.ImageIndex = viewGroupNode.SelectImageIndex = GetImageIndex("ViewsDir");
            //增加床位节点是为了显示出前面的展开符号
            treeList.AppendNode(new object[] {SqlClientType.None, string.Empty, singleDbAccess}, viewGroupNode);
            tableGroupNode.Expanded = false;

            return result;
        }

        public List<TreeListNode> CreateTableAndViewNodes(ISingleDbAccess singleDbAccess, TreeListNode tableGroupNode, TreeListNode viewGroupNode, TreeListNode invokeGroupNode)
        {
            // Both folders are cleared, which removes both placeholders, so expanding either
            // folder fills tables and views in one ReadTables call and the other folder is not
            // loaded again later.
            tableGroupNode.Nodes.Clear();
            viewGroupNode.Nodes.Clear();

            var result = new List<TreeListNode>();
            string groupCaption = invokeGroupNode["FCaption"].ToString();
            // While reading, the caption gets a suffix; a folder captioned 表 reads 表 (正在展开...)
            // until it is restored below.
            invokeGroupNode["FCaption"] = string.Format("{0} (正在展开...)", groupCaption);

            IList<TableInfo> tableInfos = singleDbAccess.ReadTables(false);
            foreach (TableInfo tableInfo in tableInfos)
            {
                TableInfo info = tableInfo;
                // Each entry is routed by IsView: tables go under the tables folder as TableNode,
                // views under the views folder as ViewNode; both store the TableInfo as FObject
                // and get a column folder.
                if (!info.IsView)
                {
                    TreeListNode tableNode = treeList.AppendNode(new object[] {SqlClientType.TableNode, info.TableName, info, singleDbAccess}, tableGroupNode);
                    tableNode.ImageIndex = tableNode.SelectImageIndex = GetImageIndex("Table");
                    CreateTablePropertyNodes(singleDbAccess, tableNode, info);
                    result.Add(tableNode);
                }
                else
                {
                    TreeListNode viewNode = treeList.AppendNode(new object[] {SqlClientType.ViewNode, info.TableName, info, singleDbAccess}, viewGroupNode);
                    viewNode.ImageIndex = viewNode.SelectImageIndex = GetImageIndex("View");
                    CreateTablePropertyNodes(singleDbAccess, viewNode, info);
                    result.Add(viewNode);
                }
            }

            // The expanding folder is opened here because TreeListBeforeExpand collapsed it before
            // calling.
            invokeGroupNode.Expanded = true;
            invokeGroupNode["FCaption"] = groupCaption;
            return result;
        }

        public List<TreeListNode> CreateTablePropertyNodes(ISingleDbAccess singleDbAccess, TreeListNode tableNode, TableInfo tableInfo)
        {
            var result = new List<TreeListNode>();
            // The column folder stores the TableInfo as FObject, which CreateFieldNodes needs when
            // the folder is expanded.
            TreeListNode fieldGroupNode = treeList.AppendNode(new object[] {SqlClientType.FieldsDir, "列", tableInfo, singleDbAccess}, tableNode);
            fieldGroupNode.ImageIndex = fieldGroupNode.SelectImageIndex = GetImageIndex("FieldsDir");
            //增加床位节点是为了显示出前面的展开符号
            treeList.AppendNode(new object[] {SqlClientType.None, string.Empty, tableInfo}, fieldGroupNode);
            fieldGroupNode.Expanded = false;

            return result;
        }

        public List<TreeListNode> CreateFieldNodes(ISingleDbAccess singleDbAccess, TreeListNode groupNode, TableInfo tableInfo)
        {
            // Removes the placeholder before the real columns are added.
            groupNode.Nodes.Clear();

            var result = new List<TreeListNode>();
            FieldCollection fields = singleDbAccess.ReadFields(tableInfo);
            foreach (FieldInfo fieldInfo in fields.Values)
            {
                TreeListNode kindNode = CreateFieldNode(singleDbAccess, fieldInfo, groupNode);
                if (kindNode != null)
                    result.Add(kindNode);
            }
            return result;
        }

        public TreeListNode CreateFieldNode(ISingleDbAccess singleDbAccess, FieldInfo fieldInfo, TreeListNode groupNode)
        {
            // Primary-key columns become KeyNode with the Key image, others FieldNode with the
            // Field image; the caption is the FieldInfo's ToString text.
            TreeListNode fieldNode = treeList.AppendNode(new object[] {(fieldInfo.IsPrimary ? SqlClientType.KeyNode : SqlClientType.FieldNode), fieldInfo.ToString(), fieldInfo, singleDbAccess}, groupNode);
            fieldNode.ImageIndex = fieldNode.SelectImageIndex = GetImageIndex(fieldInfo.IsPrimary ? "Key" : "Field");
            return fieldNode;
        }

        public void ReBuildActions()
        {
            // Called on focus change so the action state follows the selected node.
            FunctionalContainer.BuildCurrentUI();
        }

        #region IFrameContainer Members

        Control IFrameContainer.Parent
        {
            // Frames hosted by this form get the right-hand split panel as their parent, not the
            // form itself.
            get { return spcControl.Panel2; }
        }

        #endregion

        private void OnLinkInstance(object sender, ActionEventArgs e)
        {
            // A null record means no instance was chosen, and nothing changes.
            IgnoreCaseHashtable instanceRecord = ChoiceInstanceForm.GetInstance();
            if (instanceRecord == null)
                return;

            ISingleDbAccess singleDbAccess;
            string instanceDo = instanceRecord["FNumber"] as string;
            // A blank or missing FNumber makes the form fall back to DbSelvirio instead of an
            // account database.
            if (instanceDo != null && instanceDo.Trim() != string.Empty)
            {
                // The account database is initialized on the middle adapter before the access
                // proxy is resolved by the same number.
                ProxyFactory.ResolveProxy<IMiddleAdapter>().InitializeAccountDbAccess(instanceDo);
                singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(instanceDo);
            }
            else
            {
                singleDbAccess = DbSelvirio;
            }

            if (singleDbAccess != null)
            {
                TreeListNode instanceNode = CreateInstanceNode(instanceRecord, singleDbAccess);
                // Focusing the new node can raise FocusedNodeChanged, which rebuilds the actions
                // for the instance node.
                treeList.SetFocusedNode(instanceNode);
            }
            // The UI is rebuilt even when no access object was obtained.
            FunctionalContainer.BuildCurrentUI();
        }

        private void OnUnLinkInstance(object sender, ActionEventArgs e)
        {
            if (CurrentNodeType != SqlClientType.InstanceNode || CurrentTreeNode == null)
                return;

            // Removing the instance node drops its whole subtree of folders, tables and columns.
            treeList.Nodes.Remove(CurrentTreeNode);
            FunctionalContainer.BuildCurrentUI();
        }

        private void OnCreateSearch(object sender, ActionEventArgs e)
        {
            if (CurrentDbAccess == null)
                return;

            // The frame is bound to the selected node's account, so a query opened from a column
            // node runs against that column's instance.
            var frameScript = new ExcuteScriptFrame(CurrentDbAccess);
            // sqlScriptIndex is read and then incremented, so tabs are titled SqlQuery1.sql,
            // SqlQuery2.sql and so on; numbers are not reused when tabs close.
            var tabPage = new DevExpress.XtraTab.XtraTabPage
                              {
                                  Text = string.Format("SqlQuery{0}.sql", sqlScriptIndex++),
                                  Image = SqlClientResources.ScriptEdit
                              };

            tabPage.Controls.Add(frameScript);
            tabControl.TabPages.Add(tabPage);
            // Selecting the page raises SelectedPageChanged when the selection changes, which
            // merges the frame's actions if it is a SqlScriptClientFrame.
            tabControl.SelectedTabPage = tabPage;

            FunctionalContainer.BuildCurrentUI();
        }

        private void OnEditData(object sender, ActionEventArgs e)
        {
            // Both the node type and the FObject type are checked because the casts below need a
            // TableInfo.
            if ((CurrentNodeType != SqlClientType.TableNode && CurrentNodeType != SqlClientType.ViewNode) || !(CurrentNodeObject is TableInfo))
                return;

            var frameData = new EditDataFrame(CurrentDbAccess, (TableInfo) CurrentNodeObject, 0);
            // The tab is titled with the table or view name; opening the same one again adds
            // another tab.
            var tabPage = new DevExpress.XtraTab.XtraTabPage
                              {
                                  Text = string.Format("{0}", ((TableInfo) CurrentNodeObject).TableName),
                                  Image = SqlClientResources.EditData
                              };

            tabPage.Controls.Add(frameData);
            tabControl.TabPages.Add(tabPage);
            tabControl.SelectedTabPage = tabPage;

            FunctionalContainer.BuildCurrentUI();
        }


        private void OnDesignSchema(object sender, ActionEventArgs e)
        {
            FunctionalContainer.BuildCurrentUI();
        }

        private void OnSave(object sender, ActionEventArgs e)
        {
        }

        private void OnUndo(object sender, ActionEventArgs e)
        {
        }

        private void TreeListBeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            if (e.Node == null)
                return;

            // Unboxes the FType value, so every expandable node needs a SqlClientType in FType.
            var nodeType = (SqlClientType) e.Node["FType"];
            // A single child of type None is the placeholder, meaning the folder has not been
            // loaded yet; after loading this test fails and expansion proceeds normally.
            if (e.Node.Nodes.Count == 1 && (SqlClientType) e.Node.Nodes[0]["FType"] == SqlClientType.None)
            {
                if (nodeType == SqlClientType.TablesDir || nodeType == SqlClientType.ViewsDir)
                {
                    // Collapses first; CreateTableAndViewNodes sets Expanded back to true after
                    // filling the folders.
                    e.Node.Expanded = false;
                    // Folder pairs are found by sibling order: from the tables folder the views
                    // folder is NextNode, from the views folder the tables folder is PrevNode.
                    CreateTableAndViewNodes((ISingleDbAccess) e.Node["FDbAccess"], nodeType == SqlClientType.TablesDir ? e.Node : e.Node.PrevNode, nodeType == SqlClientType.ViewsDir ? e.Node : e.Node.NextNode, e.Node);
                }
            }

            // The check is repeated because the first block may have replaced the children; column
            // folders reach here untouched.
            if (e.Node.Nodes.Count == 1 && (SqlClientType) e.Node.Nodes[0]["FType"] == SqlClientType.None)
            {
                if (nodeType == SqlClientType.FieldsDir || nodeType == SqlClientType.KeysDir)
                {
                    e.Node.Expanded = false;
                    // A column folder's FObject is its table's TableInfo and its FDbAccess the
                    // account.
                    CreateFieldNodes((ISingleDbAccess) e.Node["FDbAccess"], e.Node, (TableInfo) e.Node["FObject"]);
                }
            }
        }

        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Skips the rebuild when focus did not actually move or nothing is selected.
            if (e.Node == e.OldNode || CurrentTreeNode == null)
                return;

            ReBuildActions();
        }

        /// <summary>
        /// Stored in the FType column of every node. None marks placeholder rows and is also what
        /// CurrentNodeType returns with no selection.
        /// </summary>
        protected enum SqlClientType
        {
            InstanceNode = 0,
            TableNode = 1,
            ViewNode = 2,
            KeyNode = 3,
            FieldNode = 4,
            TablesDir = 5,
            ViewsDir = 6,
            FieldsDir = 7,
            KeysDir = 8,
            None = 9
        }

        private void TabControlSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Assigning null clears the shared group and unregisters the previous frame's handlers
            // before the new page is inspected; if the page holds no SqlScriptClientFrame, no
            // frame actions remain.
            FrameActionGroup = null;
            FrameActionHandler = null;
            DevExpress.XtraTab.XtraTabPage selectPage = e.Page;
            // Only the page's first control is checked.
            if (selectPage != null && selectPage.Controls.Count > 0 && selectPage.Controls[0] is SqlScriptClientFrame)
            {
                var frame = (SqlScriptClientFrame) selectPage.Controls[0];
                FrameActionGroup = frame.ReBuildActions();
                FrameActionHandler = frame.ReBuildHandlers();
            }
            FunctionalContainer.BuildCurrentUI();
        }

        protected int GetImageIndex(string key)
        {
            // Returns -1 for a key not in the collection; keys added in OnInitialization sit after
            // the ten images named in InitializeComponent.
            if (imageSmall.Images[key] == null)
                return -1;

            return imageSmall.Images.IndexOf(imageSmall.Images[key]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree columns' FieldName values FType, FCaption, FObject and FDbAccess are the keys
        /// the node indexers use, and only FCaption is visible.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlScriptClientForm));
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            imageSmall = new DevExpress.Utils.ImageCollection(components);
            spcControl = new DevExpress.XtraEditors.SplitContainerControl();
            treeList = new DevExpress.XtraTreeList.TreeList();
            tlcFType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcFCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcFObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcDbAccess = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize) imageSmall).BeginInit();
            ((System.ComponentModel.ISupportInitialize) spcControl).BeginInit();
            spcControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) treeList).BeginInit();
            ((System.ComponentModel.ISupportInitialize) tabControl).BeginInit();
            SuspendLayout();
            // 
            // barDockControlTop
            // 
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(593, 24);
            // 
            // imageSmall
            // 
            imageSmall.ImageStream = (DevExpress.Utils.ImageCollectionStreamer) resources.GetObject("imageSmall.ImageStream");
            imageSmall.Images.SetKeyName(0, "QueryColumnNode");
            imageSmall.Images.SetKeyName(1, "StoreColumnNode");
            imageSmall.Images.SetKeyName(2, "MoveUp");
            imageSmall.Images.SetKeyName(3, "MoveDown");
            imageSmall.Images.SetKeyName(4, "Save");
            imageSmall.Images.SetKeyName(5, "Undo");
            imageSmall.Images.SetKeyName(6, "Exit");
            imageSmall.Images.SetKeyName(7, "ConfigSmartSource");
            imageSmall.Images.SetKeyName(8, "Layout");
            imageSmall.Images.SetKeyName(9, "DeleteColumn");
            // 
            // spcControl
            // 
            spcControl.Dock = DockStyle.Fill;
            spcControl.Location = new System.Drawing.Point(0, 0);
            spcControl.Name = "spcControl";
            spcControl.Panel1.Controls.Add(treeList);
            spcControl.Panel1.Text = "Panel1";
            spcControl.Panel2.Controls.Add(tabControl);
            spcControl.Panel2.Text = "Panel2";
            spcControl.Size = new System.Drawing.Size(790, 488);
            spcControl.SplitterPosition = 209;
            spcControl.TabIndex = 5;
            spcControl.Text = "splitContainerControl1";
            // 
            // treeList
            // 
            treeList.Columns.AddRange(new[] {tlcFType, tlcFCaption, tlcFObject, tlcDbAccess});
            treeList.Dock = DockStyle.Fill;
            treeList.Location = new System.Drawing.Point(0, 0);
            treeList.Name = "treeList";
            treeList.OptionsBehavior.Editable = false;
            treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            treeList.OptionsView.ShowColumns = false;
            treeList.OptionsView.ShowHorzLines = false;
            treeList.OptionsView.ShowIndentAsRowStyle = true;
            treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowVertLines = false;
            treeList.SelectImageList = imageSmall;
            treeList.Size = new System.Drawing.Size(209, 488);
            treeList.TabIndex = 0;
            treeList.TreeLineStyle = LineStyle.None;
            treeList.FocusedNodeChanged += TreeListFocusedNodeChanged;
            treeList.BeforeExpand += TreeListBeforeExpand;
            // 
            // tlcFType
            // 
            tlcFType.Caption = "类型";
            tlcFType.FieldName = "FType";
            tlcFType.Name = "tlcFType";
            // 
            // tlcFCaption
            // 
            tlcFCaption.Caption = "显示";
            tlcFCaption.FieldName = "FCaption";
            tlcFCaption.Name = "tlcFCaption";
            tlcFCaption.Visible = true;
            tlcFCaption.VisibleIndex = 0;
            // 
            // tlcFObject
            // 
            tlcFObject.Caption = "数据";
            tlcFObject.FieldName = "FObject";
            tlcFObject.Name = "tlcFObject";
            // 
            // tlcDbAccess
            // 
            tlcDbAccess.Caption = "账套";
            tlcDbAccess.FieldName = "FDbAccess";
            tlcDbAccess.Name = "tlcDbAccess";
            // 
            // tabControl
            // 
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.Size = new System.Drawing.Size(575, 488);
            tabControl.TabIndex = 0;
            tabControl.SelectedPageChanged += TabControlSelectedPageChanged;
            // 
            // SqlScriptClientForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(790, 488);
            Controls.Add(spcControl);
            Name = "SqlScriptClientForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "XtraFormTest";
            ((System.ComponentModel.ISupportInitialize) imageSmall).EndInit();
            ((System.ComponentModel.ISupportInitialize) spcControl).EndInit();
            spcControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) treeList).EndInit();
            ((System.ComponentModel.ISupportInitialize) tabControl).EndInit();
            ResumeLayout(false);
        }
    }
}

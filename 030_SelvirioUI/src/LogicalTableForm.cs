/*
 * Shows logical metadata as a tree of catalogs, logical tables, each table's column and relation
 * groups, and relation tables that can nest inside one another. The tree is built from a chain of
 * SmartSource data sources that the designer links parent to child: dsCatalog, dsLogicalSource,
 * then dsLogicalColumn and dsTableRelation, then dsColumnRelation. Focusing a node first moves the
 * positions and row filters of those sources to match the node, then shows an editor frame for the
 * node's type in the right panel; one frame per type is created and then reused. OnCanUseAction
 * enables the toolbar actions from edit mode and node type. Most add, copy, save and move actions
 * commit through dsCatalog, the root of the chain, and CancelChanges on it discards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Furious.Design;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using System.Data.SqlClient;
using Selvirio.UI;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using log4net;


namespace Selvirio.UI
{
    public partial class LogicalTableForm : MdiChildForm, IFrameContainer
    {
        /// <summary>
        /// Maps each node type to the frame class that edits it. Only four types are registered, so
        /// a LogicalRelationTables group node gets no frame and UpdateCurrentFrame sets
        /// currentFrame to null for it.
        /// </summary>
        private readonly Dictionary<MetadataNodeType, Type> frameEditors = new Dictionary<MetadataNodeType, Type>();
        /// <summary>
        /// One frame instance per node type, created on first use. Every later node of the same
        /// type gets the same instance, which is refreshed through UpdateEditorValues instead of
        /// being built again.
        /// </summary>
        private readonly Dictionary<MetadataNodeType, FrameBase> frameInstances = new Dictionary<MetadataNodeType, FrameBase>();
        /// <summary>
        /// Shared with every frame through its Properties bag under "SourceTableRecords". This form
        /// only hands it over and never reads it.
        /// </summary>
        private readonly Dictionary<Guid, IgnoreCaseHashtable> sourceTableRecords = new Dictionary<Guid, IgnoreCaseHashtable>();
        /// <summary>
        /// Explicit edit flag. EditMode also reports true while the current frame says it has
        /// changes, so this field alone does not decide the state.
        /// </summary>
        private bool editMode;
        private FrameBase currentFrame;
        private IBarcodeService barcodeService;
        /// <summary>
        /// The node that was focused before the latest focus change. OnUndo moves focus back to it
        /// when it removes a node whose row was never saved.
        /// </summary>
        private TreeListNode previousNode;
        /// <summary>
        /// Created lazily by the CommHelper property.
        /// </summary>
        private IHelper commHelper;

        public LogicalTableForm()
        {
            // Builds the controls, the image collection and the linked data sources. No records
            // are loaded here; OnInitialization loads them.
            InitializeComponent();
        }

        /// <summary>
        /// Gets CurrentDbAccess.
        /// </summary>
        public ISingleDbAccess DbAccess { get; private set; }
        
        /// <summary>
        /// Get selected node in tree.
        /// </summary>
        public TreeListNode CurrentNode { get { return treeList.Selection[0]; } }

        /// <summary>
        /// Gets current row of dataset.
        /// </summary>
        public DataRow CurrentRow
        {
            // Returns the DataRow held in the selected node's FObject column, or null. Column and
            // relation group nodes hold their parent table's row, so for them this is the logical
            // table row.
            get
            {
                if (CurrentNode == null)
                    return null;

                if (CurrentNode["FObject"] != null && CurrentNode["FObject"] is DataRow)
                    return (DataRow)CurrentNode["FObject"];

                return null;
            }
        }

        /// <summary>
        /// Gets currrent Node type of current node.
        /// </summary>
        internal MetadataNodeType CurrentNodeType
        {
            get
            {
                // When there is no selection or no type, the node is treated as a Catalog node.
                if (CurrentNode == null || CurrentNode["FType"] == null)
                    return MetadataNodeType.Catalog;

                return (MetadataNodeType)CurrentNode["FType"];
            }
        }

        /// <summary>
        /// Indicate the editor state of current document.
        /// </summary>
        public bool EditMode
        {
            // True if the flag was set or the active frame has unsaved changes. Either one locks
            // the tree through TreeListBeforeFocusNode and TreeListBeforeCollapse.
            get
            {
                if (editMode)
                    return true;

                return currentFrame != null && currentFrame.HasChanged;
            }
            // Each assignment rebuilds the actions, even when the value does not change. A frame
            // that is itself a container rebuilds its own actions; otherwise the form's functional
            // container rebuilds the whole UI.
            set
            {
                editMode = value;

                if (currentFrame != null && currentFrame is IFrameContainer)
                    ((IFrameContainer)currentFrame).ReBuildActions();
                else
                    FunctionalContainer.BuildCurrentUI();
            }
        }

        /// <summary>
        /// Gets CommHelper.
        /// </summary>
        protected IHelper CommHelper
        {
            // Created on first access and kept for the life of the form.
            get { return commHelper ?? (commHelper = new Helper()); }
        }
        
        /// <summary>
        /// Gets barcodeService.
        /// </summary>
        public IBarcodeService BarcodeService
        {
            // Resolved through ProxyFactory on first access, then cached.
            get { return barcodeService ?? (barcodeService = ProxyFactory.ResolveProxy<IBarcodeService>()); }
        }

        #region Action Hanlder

        /// <summary>
        /// On UI builder test action.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // If the base class refuses the action, the node-specific rules below are never
            // checked.
            bool success = base.OnCanUseAction(actionInfo);
            if (!success)
                return false;

            // Reads the type of the first selected node. The cases below combine it with EditMode,
            // so almost every editing action is off while edits are pending.
            TreeListNode node = treeList.Selection[0];
            MetadataNodeType nodeType = (MetadataNodeType)node["FType"];

            switch (actionInfo.Key)
            {
                // Save and Undo are the only actions that need pending changes. Every other case
                // needs EditMode to be false.
                case "Save":
                case "Undo":
                    return EditMode;

                case "CleanLogicalTable":
                    return !EditMode;

                case "AppendCatalog":
                case "AppendPTable":
                case "QuickProfileLogicalTable":
                    return !EditMode && nodeType == MetadataNodeType.Catalog;

                case "CopyLogicalTable":
                    return !EditMode && nodeType == MetadataNodeType.LogicalTable;

                case "AppendLinkTable":
                    return !EditMode && (nodeType == MetadataNodeType.LogicalRelationTables || nodeType == MetadataNodeType.LogicalRelationTable);

                case "DeleteRelationTable":
                    // Deleting a relation table needs it to have no column relations and no
                    // logical columns. The counts are read from the sources as
                    // UpdateDataSourcePosition last positioned and filtered them for this node.
                    return !EditMode && nodeType == MetadataNodeType.LogicalRelationTable
                        && dsColumnRelation.Count <= 0 && dsLogicalColumn.Count <= 0;

                case "DeleteTable":
                    return !EditMode && nodeType == MetadataNodeType.LogicalTable && dsLogicalColumn.Count <= 0;

                case "MoveUp":
                    // MoveUp needs a previous sibling and works only on table or relation-table
                    // nodes, so the first node in its parent can never move up.
                    return !EditMode
                        && CurrentNode.PrevNode!=null
                        && (CurrentNodeType == MetadataNodeType.LogicalTable || CurrentNodeType == MetadataNodeType.LogicalRelationTable);

                case "MoveDown":
                    return !EditMode
                        && CurrentNode.NextNode != null
                        && (CurrentNodeType == MetadataNodeType.LogicalTable || CurrentNodeType == MetadataNodeType.LogicalRelationTable);

                case "Exit":
                    return !EditMode;
            }

            // Any action key not handled above is disabled.
            return false;
        }

        /// <summary>
        /// Register UI handler.
        /// </summary>
        private void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            // An existing entry is replaced instead of throwing, so a handler registered here
            // overrides one already registered under the same key.
            if (ActionHandlers.ContainsKey(actionKey))
                ActionHandlers[actionKey] = handler;
            else
                ActionHandlers.Add(actionKey, handler);
        }

        #endregion

        #region Life Cycle

        /// <summary>
        /// On handle initializion.
        /// </summary>
        protected override void OnInitialization()
        {
            // The order matters. Images come first because node creation looks up image indexes by
            // key, and the frame editor map must exist before building the tree can focus a node.
            base.OnInitialization();

            InitializationImages();
            InitializationActionGroups();
            InitializationActionHandlers();

            InitializationFrameEditors();
            InitializationTree();
        }

        /// <summary>
        /// Initialization images.
        /// </summary>
        private void InitializationImages()
        {
            // The keys given here, such as "Catalog", "Table", "TableLink" and "TableSetting", are
            // the ones the node-creation methods pass to Images[...] to find their index.
            imageSmall.AddImage(Properties.Resources.Common_FunctionalNode, "Catalog");
            imageSmall.AddImage(Properties.Resources.Simg_Table, "Table");
            imageSmall.AddImage(Properties.Resources.Simg_Folder_Link, "TableLink");
            imageSmall.AddImage(Properties.Resources.Simg_Table_Setting, "TableSetting");
            imageSmall.AddImage(Properties.Resources.Simg_Column, "Column");
            imageSmall.AddImage(Properties.Resources.Simg_FilterColumn, "FilterColumn");
            imageSmall.AddImage(Properties.Resources.Simg_Field, "Field");
            imageSmall.AddImage(Properties.Resources.Common_Functional, "Functional");
            imageSmall.AddImage(Properties.Resources.Simg_Setting, "MetadataNode");
            // String concatenation builds the keys "MetadataSubNode0" to "MetadataSubNode3". This
            // file never looks them up.
            imageSmall.AddImage(Properties.Resources.Simg_Status1, "MetadataSubNode" + 0);
            imageSmall.AddImage(Properties.Resources.Simg_Status2, "MetadataSubNode" + 1);
            imageSmall.AddImage(Properties.Resources.Simg_Status3, "MetadataSubNode" + 2);
            imageSmall.AddImage(Properties.Resources.Simg_Status4, "MetadataSubNode" + 3);
        }

        /// <summary>
        /// Initialization action groups.
        /// </summary>
        private void InitializationActionGroups()
        {
            // The functional info's group list is cleared and refilled. Groups are added below in
            // the order edit, delete, move, save, close, which is their order in the list.
            List<ActionInfoGroup> actionGroups = CurrentFunctionalInfo.ActionGroups;
            actionGroups.Clear();

            ActionInfoGroup tableEditGroup = new ActionInfoGroup {
                new ActionInfo("AppendCatalog", Properties.Resources.LogicalTableForm_AppendCatalog, Properties.Resources.FunctionalTree_AddGroup, Shortcut.None),
                new ActionInfo("AppendPTable", Properties.Resources.LogicalTableForm_AppendTable, Properties.Resources.Simg_Table_Add, Shortcut.None),
                new ActionInfo("CopyLogicalTable", Properties.Resources.LogicalTableForm_CopySource, Properties.Resources.Simg_Table_Copy, Shortcut.CtrlShiftC),
                new ActionInfo("CleanLogicalTable", Properties.Resources.LogicalTableForm_CleanSource, Properties.Resources.Simg_Eye, Shortcut.CtrlShiftE),
                new ActionInfo("AppendLinkTable", Properties.Resources.LogicalTableForm_String3, Properties.Resources.Simg_Table_Add, Shortcut.None)
            };

            ActionInfoGroup tableDeleteGroup = new ActionInfoGroup
            {
                new ActionInfo("DeleteTable", Properties.Resources.LogicalTableForm_String5, Properties.Resources.Simg_Table_Delete, Shortcut.None),
                new ActionInfo("DeleteRelationTable", Properties.Resources.LogicalTableForm_String4, Properties.Resources.Simg_Table_Delete, Shortcut.None)
            };
            
            ActionInfoGroup saveChangesGroup = new ActionInfoGroup
            {
                new ActionInfo("Save", Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save, Shortcut.None),
                new ActionInfo("Undo", Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo, Shortcut.None)
            };

            ActionInfoGroup moveChangesGroup = new ActionInfoGroup
            {
                new ActionInfo("MoveUp", Properties.Resources.FunctionalTree_Up, Properties.Resources.Simg_Up, Shortcut.None),
                new ActionInfo("MoveDown", Properties.Resources.FunctionalTree_Down, Properties.Resources.Simg_Down, Shortcut.None)
            };

            ActionInfoGroup closeGroup = new ActionInfoGroup
            {
                new ActionInfo("Exit", Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close, Shortcut.None)
            };
            
            actionGroups.Add(tableEditGroup);
            actionGroups.Add(tableDeleteGroup);
            actionGroups.Add(moveChangesGroup);
            actionGroups.Add(saveChangesGroup);
            actionGroups.Add(closeGroup);
        }

        /// <summary>
        /// Initialization action handlers.
        /// </summary>
        private void InitializationActionHandlers()
        {
            // Each key must match an ActionInfo key from InitializationActionGroups and a case in
            // OnCanUseAction for its button to be wired and enabled.
            RegisterActionHandler("AppendLinkTable", OnAppendReleationTable);
            RegisterActionHandler("DeleteRelationTable", OnDeleteRelationTable);
            RegisterActionHandler("DeleteTable", OnDeleteTable);

            RegisterActionHandler("AppendPTable", OnAppendPTable);
            RegisterActionHandler("CopyLogicalTable", OnCopyLogicalTable);
            RegisterActionHandler("CleanLogicalTable", OnCleanLogicalTable);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("MoveUp", OnMoveUp);
            RegisterActionHandler("MoveDown", OnMoveDown);
            RegisterActionHandler("Exit", OnClose);
        }

        /// <summary>
        /// Initialization frame editors.
        /// </summary>
        private void InitializationFrameEditors()
        {
            // Node type to frame class. LogicalRelationTable nodes are edited by
            // RelationColumnsFrame, which UpdateCurrentFrame prepares with relation-specific
            // properties.
            frameEditors.Add(MetadataNodeType.Catalog, typeof(CatalogFrame));
            frameEditors.Add(MetadataNodeType.LogicalTable, typeof(LogicalTableFrame));
            frameEditors.Add(MetadataNodeType.LogicalColumns, typeof(LogicalColumnsFrame));
            frameEditors.Add(MetadataNodeType.LogicalRelationTable, typeof(RelationColumnsFrame));
        }

        /// <summary>
        /// Initialization tree view.
        /// </summary>
        private void InitializationTree()
        {
            // Removes the design-time sample nodes appended in InitializeComponent before the real
            // tree is built.
            treeList.ClearNodes();
            // Only the two root sources are given a database connection here: dsCatalog, which
            // heads the chain, and dsErp, which stands alone.
            dsCatalog.DbAccess = DbSelvirio;
            dsErp.DbAccess = DbSelvirio;

            // Reloads the catalog records. The sorts are set right after so that the views
            // enumerated later, such as the relation views and CurrentView, come out in FOrder
            // order.
            dsCatalog.ReloadRecords();
            dsLogicalSource.CurrentView.Sort = "FOrder";
            dsLogicalColumn.CurrentView.Sort = "FOrder";
            dsTableRelation.CurrentView.Sort = "FOrder";

            // The ERP records are loaded before any node is built, because IsInheritedOwnerId and
            // the frames read dsErp.CurrentTable.
            dsErp.ReloadRecords();
            // One top-level node per catalog, in the order of dsCatalog's current view.
            foreach (DataRowView row in dsCatalog.CurrentView)
            {
                CreateCatalogNode(row.Row);
            }
        }

        /// <summary>
        /// Create catalog node.
        /// </summary>
        protected TreeListNode CreateCatalogNode(DataRow row)
        {
            // A parent of -1 makes this a root node. The object array fills the FType, FCaption
            // and FObject columns in that order, with the caption localized from the row.
            TreeListNode rootNode = treeList.AppendNode(
                new object[] { MetadataNodeType.Catalog, ContainerAdapter.Resolve<IHelper>().GetLocalName(row), row }, -1);

            rootNode.ImageIndex = rootNode.SelectImageIndex
                = imageSmall.Images.IndexOf(imageSmall.Images["Catalog"]);

            // Selects the catalog's logical tables by FCatalogID, sorted by FOrder.
            // DataViewRowState.CurrentRows leaves out deleted rows.
            string filter = string.Format("FCatalogID = '{0}'", row["FRowID"]);
            var rows = dsLogicalSource.CurrentTable.Select(filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRow childRow in rows)
            {
                CreateTableNode(childRow, rootNode);
            }
            rootNode.Expanded = true;

            return rootNode;
        }

        /// <summary>
        /// Create primary table node.
        /// </summary>
        protected TreeListNode CreateTableNode(DataRow row, TreeListNode parentNode)
        {
            // A table node gets its two group children right away. The relation-table nodes under
            // the relations group are created lazily in UpdateDataSourcePosition the first time
            // the table or group is focused.
            TreeListNode node = treeList.AppendNode(
                new object[] { MetadataNodeType.LogicalTable, ContainerAdapter.Resolve<IHelper>().GetLocalName(row), row }, parentNode);

            node.ImageIndex = node.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Table"]);
            node.Expanded = true;
            CreateTableChildNodes(row, node);

            return node;
        }

        /// <summary>
        /// Create relation table node.
        /// </summary>
        protected TreeListNode CreateRelationTables(DataRow row, TreeListNode parentNode)
        {
            // Creates a relation-table node and, recursively, nodes for every relation whose
            // FPrimaryTableID equals this relation's FRowID. Example: if relation R2 has
            // FPrimaryTableID equal to R1's FRowID, R2 appears under R1; a relation that no row
            // points to ends the recursion.
            TreeListNode node = treeList.AppendNode(
                new object[] { MetadataNodeType.LogicalRelationTable, ContainerAdapter.Resolve<IHelper>().GetLocalName(row), row }, parentNode);

            node.ImageIndex = node.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Table"]);

            Guid parentTableID = (Guid)row["FRowID"];
            // The filter is the source's parent-row filter for the current logical table joined to
            // the primary-table match. Relations of other logical tables therefore never appear.
            string filter = string.Format("{0} And FPrimaryTableID = '{1}'", dsTableRelation.CreateCurrentFilterByParentRow(), parentTableID);
            var view = new DataView(dsTableRelation.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView childRow in view)
            {
                CreateRelationTables(childRow.Row, node);
            }

            node.Expanded = true;

            return node;
        }

        /// <summary>
        /// Create logical node.
        /// </summary>
        protected void CreateTableChildNodes(DataRow row, TreeListNode tableNode)
        {
            // Both group nodes carry the table's own row, so CurrentRow and FRowID lookups on a
            // group give the table. The columns group is added first and becomes Nodes[0]; the
            // relations group becomes Nodes[1], which UpdateDataSourcePosition indexes directly.
            TreeListNode columnsNode = treeList.AppendNode(
                new object[] { MetadataNodeType.LogicalColumns, Properties.Resources.LogicalTableForm_String1, row }, tableNode);

            columnsNode.ImageIndex = columnsNode.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["TableSetting"]);
            
            TreeListNode relationsNode = treeList.AppendNode(
                new object[] { MetadataNodeType.LogicalRelationTables, Properties.Resources.LogicalTableForm_String2, row }, tableNode);

            relationsNode.ImageIndex = relationsNode.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["TableLink"]);
        }

        #endregion

        #region Event Hanlding

        /// <summary>
        /// Called by frames through IFrameContainer. It rebuilds the container UI so that action
        /// states follow the frame's changes.
        /// </summary>
        public void ReBuildActions()
        {
            FunctionalContainer.BuildCurrentUI();
        }
        /// <summary>
        /// Frames are placed in the right panel of the split container.
        /// </summary>
        Control IFrameContainer.Parent
        {
            get { return splitContainerControl.Panel2; }
        }

        /// <summary>
        /// Update data source postion.
        /// </summary>
        /// <param name="curNode"></param>
        private void UpdateDataSourcePosition(TreeListNode  curNode)
        {
            MetadataNodeType parentNodeType = (MetadataNodeType)curNode["FType"];

            // A detached or added row has not been saved. Positioning by Find is skipped for
            // Catalog and LogicalTable nodes in that case, so the sources stay on the row being
            // created.
            bool isNewRow = CurrentRow != null && (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added);
            // For group nodes this is the logical table's id, because the groups hold the table
            // row. For relation-table nodes it is the relation's id.
            Guid instanceID = (Guid)(((DataRow)curNode["FObject"])["FRowID"]);

            switch (parentNodeType)
            {
                // 逻辑资源
                case MetadataNodeType.Catalog:
                    // Only the catalog position changes. The child sources are left as they are.
                    if (!isNewRow) dsCatalog.Position = dsCatalog.Find("FRowID", (Guid)instanceID);
                    break;

                case MetadataNodeType.LogicalTable:
                    // Positions the catalog, then the table, then filters dsLogicalColumn to the
                    // table's rows. This order matters because each child filter is built from its
                    // parent's current row.
                    if (!isNewRow)
                    {
                        // 设置对应的目录
                        dsCatalog.Position = dsCatalog.Find("FRowID", ((DataRow)curNode["FObject"])["FCatalogID"]);
                        // 设置当前的逻辑表元数据
                        dsLogicalSource.Position = dsLogicalSource.Find("FRowID", instanceID);
                        // 设置当前的逻辑字段元数据
                        dsLogicalColumn.CurrentRowFilter = dsLogicalColumn.CreateCurrentFilterByParentRow();

                        // 关联表
                        TreeListNode relationsNode = curNode.Nodes[1];
                        // The relations group is filled only while it is empty, so revisiting a
                        // table does not duplicate its relation nodes.
                        if (!relationsNode.HasChildren)
                        {
                            string filter = string.Format("{0} And FPrimaryTableID = '{1}'", dsTableRelation.CreateCurrentFilterByParentRow(), instanceID);
                            var view = new DataView(dsTableRelation.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
                            foreach (DataRowView childRow in view)
                            {
                                // 创建关联表
                                CreateRelationTables(childRow.Row, relationsNode);
                            }
                        }
                    }
                    break;

                // Positioned even for new rows. The column filter keeps only rows with no
                // FRelationTableID, that is, the columns taken from the primary table itself.
                case MetadataNodeType.LogicalColumns:
                    // 设置对应的目录
                    dsCatalog.Position = dsCatalog.Find("FRowID", ((DataRow)curNode["FObject"])["FCatalogID"]);
                    // 设置当前的逻辑表元数据
                    dsLogicalSource.Position = dsLogicalSource.Find("FRowID", instanceID);
                    // 设置当前的逻辑字段元数据
                    dsLogicalColumn.CurrentRowFilter = string.Format("{0} And FRelationTableID Is Null", dsLogicalColumn.CreateCurrentFilterByParentRow());
                    break;

                // Same lazy fill as the LogicalTable case, but the group node itself is the
                // parent. The column filter is again limited to primary-table columns.
                case MetadataNodeType.LogicalRelationTables:
                    // 设置对应的目录
                    dsCatalog.Position = dsCatalog.Find("FRowID", ((DataRow)curNode["FObject"])["FCatalogID"]);
                    // 设置当前的逻辑表元数据
                    dsLogicalSource.Position = dsLogicalSource.Find("FRowID", instanceID);

                    // 关联表
                    if (!curNode.HasChildren)
                    {
                        string filter = string.Format("{0} And FPrimaryTableID = '{1}'", dsTableRelation.CreateCurrentFilterByParentRow(), instanceID);
                        var view = new DataView(dsTableRelation.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
                        foreach (DataRowView childRow in view)
                        {
                            // 创建关联表
                            CreateRelationTables(childRow.Row, curNode);
                        }
                    }

                    dsLogicalColumn.CurrentRowFilter = string.Format("{0} And FRelationTableID Is Null", dsLogicalColumn.CreateCurrentFilterByParentRow());
                    break;

                // A relation node can be nested at any depth. The loop climbs parents until a
                // node's row belongs to dsLogicalSource's table. Example: for R2 under R1 under
                // the relations group, it moves from R2 to R1 to the group node, whose row is the
                // table row, and stops there.
                case MetadataNodeType.LogicalRelationTable:
                    // 找主表节点
                    TreeListNode parentNode = curNode;
                    for (; ((DataRow)parentNode["FObject"]).Table != dsLogicalSource.CurrentTable; parentNode = parentNode.ParentNode)
                    { /* Do Nothing. */ }

                    // 设置对应的目录
                    dsCatalog.Position = dsCatalog.Find("FRowID", ((DataRow)parentNode["FObject"])["FCatalogID"]);
                    // 设置当前的逻辑表元数据
                    dsLogicalSource.Position = dsLogicalSource.Find("FRowID", ((DataRow)parentNode["FObject"])["FRowID"]);
                    // 设置当前的关联表元数据
                    dsTableRelation.Position = dsTableRelation.Find("FRowID", instanceID);
                    // 设置当前的逻辑列数据
                    dsLogicalColumn.CurrentRowFilter = string.Format("{0} And FRelationTableID = '{1}'", dsLogicalColumn.CreateCurrentFilterByParentRow(), instanceID);
                    break;
            }
        }

        /// <summary>
        /// Update current frame with current node.
        /// </summary>
        /// <param name="curNode"></param>
        private void UpdateCurrentFrame(TreeListNode  curNode)
        {
            // Decides whether a cached frame exists for this node type, or one must be created
            // from frameEditors.
            MetadataNodeType nodeType = (MetadataNodeType)curNode["FType"];
            bool reused = frameInstances.ContainsKey(nodeType);

            if (!reused)
            {
                if (frameEditors.ContainsKey(nodeType))
                {
                    Type frameType = frameEditors[nodeType];
                    // Created through its parameterless constructor. Every frame gets the same
                    // source instances below, so it edits the form's data directly.
                    FrameBase frame = (FrameBase)Activator.CreateInstance(frameType);
                    
                    frame.Properties["ImageList"] = imageSmall;
                    frame.Properties["ErpSource"] = dsErp;
                    frame.Properties["CatalogSource"] = dsCatalog;
                    frame.Properties["TableSource"] = dsLogicalSource;
                    frame.Properties["ColumnSource"] = dsLogicalColumn;
                    frame.Properties["RelationTableSource"] = dsTableRelation;
                    frame.Properties["RelationColumnSource"] = dsColumnRelation;
                    frame.Properties["SourceTableRecords"] = sourceTableRecords;
                    // Cached so that later nodes of this type reuse the same instance.
                    frameInstances.Add(nodeType, frame);
                    currentFrame = frame;
                }
                else
                    currentFrame = null;
            }
            else
                currentFrame = frameInstances[nodeType];

            if (currentFrame != null)
            {
                // Set on every call because reused frames serve many nodes.
                currentFrame.Properties["CurrentNode"] = curNode;
                switch (nodeType)
                {
                    // The columns frame is given the selectable columns of the primary table. It
                    // relies on dsLogicalSource.CurrentRowView having been positioned by
                    // UpdateDataSourcePosition, which TreeListFocusedNodeChanged calls first.
                    case MetadataNodeType.LogicalColumns:
                        dsLogicalColumn.CurrentRowFilter = string.Format("{0} And FRelationTableID IS NULL", dsLogicalColumn.CreateCurrentFilterByParentRow());
                        currentFrame.Properties["IsRelationColumns"] = false;
                        currentFrame.Properties["AvailableColumns"] = ProxyFactory.ResolveProxy<ISingleDbAccess>()
                            .ExecuteDbRecords(string.Format(Properties.SqlResources.LogicalTableForm_Sql1, dsLogicalSource.CurrentRowView["FPrimaryTableID"], "1=1"));
                        break;

                    // The relation frame gets the columns of the relation's foreign table, read
                    // from FForeignTableID on the relation row, and a column filter narrowed to
                    // this relation.
                    case MetadataNodeType.LogicalRelationTable:
                        dsLogicalColumn.CurrentRowFilter = string.Format("{0} And FRelationTableID = '{1}'", dsLogicalColumn.CreateCurrentFilterByParentRow(), ((DataRow)curNode["FObject"])["FRowID"]);
                        currentFrame.Properties["IsRelationColumns"] = true;
                        currentFrame.Properties["CurrentNode"] = curNode;
                        currentFrame.Properties["AvailableColumns"] = ProxyFactory.ResolveProxy<ISingleDbAccess>()
                            .ExecuteDbRecords(string.Format(Properties.SqlResources.LogicalTableForm_Sql1, ((DataRow)curNode["FObject"])["FForeignTableID"], "1=1"));
                        break;
                }
                
                // A reused frame only reloads its values. A new frame is initialized with the
                // node's row and this form as its container.
                if (reused)
                    currentFrame.UpdateEditorValues(curNode["FObject"]);
                else
                    currentFrame.Initialization(curNode["FObject"], this);

                currentFrame.Visible = currentFrame.Enabled = true;
            }

            // Rebuilt after every frame switch so that action enablement reflects the new node
            // type.
            FunctionalContainer.BuildCurrentUI();
        }

        #region TreeListNode Event Handling

        /// <summary>
        /// On treeviewNode before collapse.
        /// </summary>
        private void TreeListBeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // The tree cannot collapse while edits are pending.
            e.CanCollapse = !EditMode;
        }

        /// <summary>
        /// On treeviewNode before select.
        /// </summary>
        private void TreeListBeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            // Refocusing the same node is always allowed.
            if (e.Node == e.OldNode)
                return;

            // While editing, focus stays on the current node and the user is told why.
            if (EditMode)
            {
                LtMessageBox.MessageExclamation(Properties.Resources.LogicalTableForm_CannotChangeNode);
                e.CanFocus = false;
            }
        }
        
        /// <summary>
        /// On treeviewNode after select.
        /// </summary>
        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // A change to the same node does nothing.
            if (Equals(e.Node, e.OldNode))
                return;

            // The parent's cursor is saved and restored in finally, including on the early return
            // for a null node.
            var oldCursor = MdiParent.Cursor;
            try
            {
                MdiParent.Cursor = Cursors.WaitCursor;

                // Recorded before the null check, so previousNode tracks the last old node even
                // when nothing new is focused.
                previousNode = e.OldNode;
                if (e.Node == null) return;

                // Sources are positioned before the frame is switched, because UpdateCurrentFrame
                // reads the current rows.
                UpdateDataSourcePosition(e.Node);

                // 锁定前一个UI
                if (currentFrame != null && !Equals(e.OldNode["FType"], e.Node["FType"]))
                    currentFrame.Visible = currentFrame.Enabled = false;

                // When the node type changes, the old frame was hidden just above. A node of the
                // same type maps to the same frame instance, which stays visible and is refreshed.
                UpdateCurrentFrame(e.Node);
            }
            finally
            {
                MdiParent.Cursor = oldCursor;
            }
        }

        /// <summary>
        /// True when ownerId equals instanceId or is an ancestor of it, found by following
        /// FParentErpID through dsErp. Example: with rows A (no parent), B (parent A) and C (parent
        /// B), (A, C) goes C→B→A and returns true, while (B, A) reaches A's empty parent and
        /// returns false.
        /// </summary>
        private bool IsInheritedOwnerId(Guid ownerId, Guid instanceId)
        {
            if (Equals(ownerId, instanceId))
                return true; 

            // An instance that is not in dsErp cannot inherit from anyone.
            DataRow[] rows = dsErp.CurrentTable.Select(string.Format("FRowID='{0}'", instanceId));
            if (rows.Length <= 0) return false;

            object parentId = rows[0]["FParentErpID"];
            while (!Equals(ownerId, parentId))
            {
                // A null or DBNull parent ends the chain without a match.
                if (parentId == null || parentId == DBNull.Value) return false;

                DataRow[] parentRows = dsErp.CurrentTable.Select(string.Format("FRowID='{0}'", parentId));
                if (parentRows.Length <= 0) return false;

                parentId = parentRows[0]["FParentErpID"];
            }

            return true;
        }

        #endregion

        #region UI Action Event Hanlding

        /// <summary>
        /// Handle logicl table editor.
        /// </summary>
        private void OnAppendPTable(object sender, ActionEventArgs e)
        {
            // The new logical-table row is added, and given a new id, before the dialog opens so
            // the dialog can fill it in. OK commits it together with its columns; any other result
            // cancels through dsCatalog.
            using (SelectPrimaryTableForm selectPTableForm = new SelectPrimaryTableForm())
            {
                selectPTableForm.Properties["ErpSource"] = dsErp;
                selectPTableForm.Properties["CatalogSource"] = dsCatalog;
                selectPTableForm.Properties["LogicalSource"] = dsLogicalSource;
                selectPTableForm.Properties["ImageList"] = imageSmall;
                dsLogicalSource.AddNew();
                dsLogicalSource.CurrentRowView["FRowID"] = Guid.NewGuid();
                selectPTableForm.Initialization();
                selectPTableForm.StartPosition = FormStartPosition.CenterScreen;
                if (selectPTableForm.ShowDialog() == DialogResult.OK)
                {
                    // The new table goes after the last table of the current catalog. Example:
                    // existing orders 1, 2 and 5 give 6; no tables, or a null last order, give 1.
                    DataView view = new DataView(dsLogicalSource.CurrentTable, string.Format("FCatalogID = '{0}'", dsCatalog.CurrentRowView["FRowID"]), "FOrder", DataViewRowState.CurrentRows);
                    if (view.Count <= 0)
                        dsLogicalSource.CurrentRowView["FOrder"] = 1;
                    else
                        dsLogicalSource.CurrentRowView["FOrder"] = view[view.Count - 1]["FOrder"] == DBNull.Value ? 1 : Convert.ToInt32(view[view.Count - 1]["FOrder"]) + 1;
                    dsLogicalSource.EndEdit();

                    // 添加数据列
                    Dictionary<Guid, ColumnInfo> columns = (Dictionary<Guid, ColumnInfo>)selectPTableForm.Properties["SelectColumns"];
                    // Columns of a new table are numbered from 1 in the order of the dialog's
                    // dictionary.
                    int maxOrder = 1;
                    Guid rootOwnerId = (Guid)dsLogicalSource.CurrentRowView["FOwnerID"];
                    foreach (KeyValuePair<Guid, ColumnInfo> column in columns)
                    {
                        Guid ownerId = (Guid)column.Value.Record["FOwnerID"];
                        DataRowView columnView = dsLogicalColumn.AddNew();
                        columnView["FRowID"] = Guid.NewGuid();
                        // A column keeps its own owner if that owner is the table's owner or
                        // descends from it in dsErp. Otherwise it takes the table's owner.
                        columnView["FOwnerID"] = IsInheritedOwnerId(rootOwnerId, ownerId) ? ownerId : rootOwnerId;
                        columnView["FLinkColumnID"] = column.Value.Record["FRowID"];
                        columnView["FAlias"] = column.Value.Record["FColumnName"];
                        columnView["FChsName"] = column.Value.Record["FChsName"];
                        columnView["FChtName"] = column.Value.Record["FChtName"];
                        columnView["FEnName"] = column.Value.Record["FEnName"];
                        columnView["FTableChsName"] = column.Value.Record["FTableChsName"];
                        columnView["FTableChtName"] = column.Value.Record["FTableChtName"];
                        columnView["FTableEnName"] = column.Value.Record["FTableEnName"];
                        columnView["FOrder"] = maxOrder++;
                        columnView.EndEdit();
                    }

                    // Commits the new table and its columns. A node is then added under the
                    // selected catalog node and focused, which positions the sources and opens the
                    // table frame.
                    dsCatalog.AcceptChanges();
                    TreeListNode tblNode = CreateTableNode(dsLogicalSource.CurrentRowView.Row, CurrentNode);
                    CurrentNode.Expanded = true;
                    treeList.FocusedNode = tblNode;
                }
                else
                    dsCatalog.CancelChanges();
            }
        }

        /// <summary>
        /// Copy logical metadata to other logical catalog.
        /// </summary>
        private void OnCopyLogicalTable(Object sender, ActionEventArgs e)
        {
            // Works only on a logical table node that has a row.
            if (CurrentRow == null)
                return;

            if (CurrentNodeType != MetadataNodeType.LogicalTable)
                return;

            Guid logicalSourceID = (Guid)CurrentRow["FRowID"];
            // Fetches the full stored setting of the table, which holds its record, columns and
            // relations, before checking for pending changes.
            LogicalSetting setting = BarcodeService.GetLogicalSetting(logicalSourceID);

            // Copying is refused while the sources have errors or unsaved changes.
            if (dsCatalog.HasErrors || dsCatalog.HasChanged)
            {
                LtMessageBox.MessageInfo(Properties.Resources.LogicalTableForm_CopyLogicalMessage);
                return;
            }

            if (!LtMessageBox.MessageQuestion(Properties.Resources.LogicalTableForm_CopyLogicalQuestion, CommHelper.GetLocalName(CurrentRow)))
                return;

            try
            {
                // Adds the copied rows to the sources, then commits them all through dsCatalog.
                // The copy's node is appended under the same catalog node as the original.
                DataRowView copiedLogicalRow = CopyLogicalRecord(setting);

                dsCatalog.AcceptChanges();

                TreeListNode rootNode = CurrentNode.ParentNode;
                if (rootNode != null)
                {
                    CreateTableNode(copiedLogicalRow.Row, rootNode);
                }

                LtMessageBox.MessageInfo(Properties.Resources.LogicalTableForm_CopyLogicalSucceed);
            }
            catch (Exception ex)
            {
                // Any failure rolls back every row the copy added.
                dsCatalog.CancelChanges();
                Logger.Error(ex);
                LtMessageBox.MessageInfo(Properties.Resources.LogicalTableForm_CopyLogicalFailed);
            }
        }

        /// <summary>
        /// Clean logical sources.
        /// </summary>
        private void OnCleanLogicalTable(Object sender, ActionEventArgs e)
        {
            // Cleaning is refused while there are unsaved changes.
            if (dsCatalog.HasErrors || dsCatalog.HasChanged)
            {
                LtMessageBox.MessageInfo(Properties.Resources.LogicalTableForm_CleanLogicalMessage);
                return;
            }
            
            try
            {
                LogicalCleanForm.CleanLogicalSources();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageInfo(Properties.Resources.LogicalTableForm_CleanLogicalFailed);
            }
        }
        
        /// <summary>
        /// Handle append relation table editor.
        /// </summary>
        private void OnAppendReleationTable(object sender, ActionEventArgs e)
        {
            // Available on a relations group or a relation-table node. CurrentRow is then the
            // table row or the relation row, so the new relation's FPrimaryTableID makes it a
            // child of whichever node was selected.
            using (CreateRelationTableForm editor = new CreateRelationTableForm())
            {
                editor.Properties["ErpSource"] = dsErp;
                editor.Properties["CatalogSource"] = dsCatalog;
                editor.Properties["LogicalSource"] = dsLogicalSource;
                editor.Properties["ColumnSource"] = dsLogicalColumn;
                editor.Properties["ImageList"] = imageSmall;
                editor.Properties["LogicalTableId"] = dsLogicalSource.CurrentRowView["FRowID"];
                editor.Properties["PrimaryTableRecord"] = ContainerAdapter.Resolve<IHelper>().GetHashtableByRow(CurrentRow);

                editor.StartPosition = FormStartPosition.CenterScreen;
                editor.Initialization();

                if (editor.ShowDialog() == DialogResult.OK)
                {
                    // The relation row is built from the dialog's chosen foreign table record. Its
                    // order comes from CommHelper.GetNextOrder over dsTableRelation.
                    DataRowView tbRelationView = dsTableRelation.AddNew();
                    var sourceRecord = (IgnoreCaseHashtable)editor["SourceRecord"];
                    tbRelationView["FRowID"] = Guid.NewGuid();
                    tbRelationView["FOwnerID"] = editor["OwnerID"];
                    tbRelationView["FPrimaryTableID"] = CurrentRow["FRowID"];
                    tbRelationView["FForeignTableID"] = sourceRecord["FRowID"];
                    tbRelationView["FChsName"] = sourceRecord["FChsName"];
                    tbRelationView["FChtName"] = sourceRecord["FChtName"];
                    tbRelationView["FEnName"] = sourceRecord["FEnName"];
                    tbRelationView["FOrder"] = CommHelper.GetNextOrder(dsTableRelation);
                    tbRelationView.EndEdit();

                    IList<ColumnInfo> ptCols = (IList<ColumnInfo>)editor["RelationPrimaryColumns"];
                    IList<ColumnInfo> ftCols = (IList<ColumnInfo>)editor["RelationForeignColumns"];
                    // Primary and foreign column lists are paired by index: entry i of one joins
                    // entry i of the other. The loop runs over the primary list's length.
                    for (int i = 0; i < ptCols.Count; i++)
                    {
                        DataRowView colRelationView = dsColumnRelation.AddNew();
                        colRelationView["FRowID"] = Guid.NewGuid();
                        colRelationView["FPrimaryColumnID"] = ptCols[i].ColumnId;
                        colRelationView["FForeignColumnID"] = ftCols[i].ColumnId;
                        colRelationView.EndEdit();
                    }
                    
                    Dictionary<Guid, ColumnInfo> columns = (Dictionary<Guid, ColumnInfo>)editor["SelectColumns"];

                    // Numbering continues after the last column of the whole logical table, not
                    // just this relation. Example: if the highest FOrder is 7, the new columns get
                    // 8, 9 and so on.
                    DataView view = new DataView(dsLogicalColumn.CurrentTable, dsLogicalColumn.CreateCurrentFilterByParentRow(), "FOrder", DataViewRowState.CurrentRows);
                    int maxOrder = view.Count <= 0 ? 1 : view[view.Count - 1]["FOrder"] == DBNull.Value ? 1 : Convert.ToInt32(view[view.Count - 1]["FOrder"]) + 1;
                    foreach (KeyValuePair<Guid, ColumnInfo> column in columns)
                    {
                        DataRowView columnView = dsLogicalColumn.AddNew();
                        columnView["FRowID"] = Guid.NewGuid();
                        columnView["FOwnerID"] = column.Value.Record["FOwnerID"];
                        // Links each column to the new relation. This is the value that the
                        // LogicalRelationTable filter on FRelationTableID selects.
                        columnView["FRelationTableID"] = tbRelationView["FRowID"];
                        columnView["FLinkColumnID"] = column.Value.Record["FRowID"];
                        columnView["FAlias"] = column.Value.Record["FColumnName"];
                        columnView["FChsName"] = column.Value.Record["FChsName"];
                        columnView["FChtName"] = column.Value.Record["FChtName"];
                        columnView["FEnName"] = column.Value.Record["FEnName"];
                        columnView["FTableChsName"] = sourceRecord["FChsName"];
                        columnView["FTableChtName"] = sourceRecord["FChtName"];
                        columnView["FTableEnName"] = sourceRecord["FEnName"];
                        columnView["FOrder"] = maxOrder++;
                        columnView.EndEdit();
                    }

                    // Commits the relation, its column pairs and columns, then focuses the new
                    // node created under the selected node.
                    dsCatalog.AcceptChanges();
                    treeList.FocusedNode = CreateRelationTables(dsTableRelation.CurrentRowView.Row, CurrentNode);
                }
            }
        }

        /// <summary>
        /// Undo changes. 
        /// </summary>
        private void OnUndo(Object sender, ActionEventArgs e)
        {
            // After confirmation, discards the source changes and the frame's changes, then clears
            // edit mode, which rebuilds the actions.
            if (LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_UndoMessage))
            {
                dsCatalog.CancelChanges();
                currentFrame.CancelChanges();

                dsCatalog.CancelChanges();

                EditMode = false;

                // A row that was never saved has nothing to show. Focus goes back to previousNode
                // before the node is deleted, so the tree never focuses the removed node.
                if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
                {
                    TreeListNode curNode = CurrentNode;
                    treeList.FocusedNode = previousNode;
                    treeList.DeleteNode(curNode);
                }
            }
        }

        /// <summary>
        /// Save current editor's value.
        /// </summary>
        private void OnSave(Object sender, ActionEventArgs e)
        {
            // The frame pushes its editor values first, then dsCatalog commits. Errors are shown
            // as a message and the cursor is always restored.
            var parentCursor = MdiParent.Cursor;
            try
            {
                MdiParent.Cursor = Cursors.AppStarting;

                currentFrame.AcceptChanges();
                dsCatalog.AcceptChanges();
                EditMode = false;

                // If the table frame changed the catalog, the node is rebuilt under the root node
                // whose row has the new catalog id and then removed from its old parent.
                if (currentFrame is LogicalTableFrame)
                {
                    TreeListNode curNode = CurrentNode;
                    Guid catalogID = (Guid)((DataRow)curNode["FObject"])["FCatalogID"];

                    if (catalogID != (Guid)((DataRow)curNode.ParentNode["FObject"])["FRowID"])
                    {
                        foreach (TreeListNode node in treeList.Nodes)
                        {
                            if ((Guid)((DataRow)node["FObject"])["FRowID"] == catalogID)
                            {
                                CreateTableNode((DataRow)curNode["FObject"], node);
                            }
                        }
                        curNode.ParentNode.Nodes.Remove(curNode);
                    }
                }
                // The relation node's caption is refreshed from the saved row's localized name.
                if (currentFrame is RelationColumnsFrame)
                {
                    CurrentNode["FCaption"] = CommHelper.GetLocalName(CurrentRow);
                }
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                MdiParent.Cursor = parentCursor;
            }
        }

        /// <summary>
        /// Action when move up.
        /// </summary>
        protected void OnMoveUp(Object sender, ActionEventArgs e)
        {
            // With nothing to move, only the UI is rebuilt so that the button state catches up.
            if (CurrentNode == null || CurrentNode.PrevNode == null)
            {
                FunctionalContainer.BuildCurrentUI();
                return;
            }
            
            // Save current.
            Cursor parentCursor = MdiParent.Cursor;
            TreeListNode curNode = CurrentNode;
            TreeListNode targetNode = CurrentNode.PrevNode;

            try
            {
                MdiParent.Cursor = Cursors.AppStarting;

                // A null FOrder counts as 0. If both orders are equal, the current one is bumped
                // so the swap still changes them. Example: 3 and 2 become 2 and 3; 2 and 2 become
                // 2 for the moved node and 3 for the other.
                int currentOrder = ((DataRow)curNode["FObject"])["FOrder"] == DBNull.Value ? 0 : (int)((DataRow)curNode["FObject"])["FOrder"];
                int targetOrder = ((DataRow)targetNode["FObject"])["FOrder"] == DBNull.Value ? 0 : (int)((DataRow)targetNode["FObject"])["FOrder"];
                if (currentOrder == targetOrder)
                {
                    currentOrder = targetOrder + 1;
                }

                ((DataRow)targetNode["FObject"])["FOrder"] = currentOrder;
                ((DataRow)curNode["FObject"])["FOrder"] = targetOrder;
                // Node contents are swapped, not node positions. curNode now shows the neighbour's
                // row and targetNode shows the moved row, which is why targetNode is focused at
                // the end.
                SwapNodeSort(curNode, targetNode);

                // Child nodes were built from the old rows, so both nodes' children are rebuilt
                // from their new rows. Tables get fresh group nodes; relation tables get their
                // nested relations reloaded.
                if (CurrentNodeType == MetadataNodeType.LogicalTable)
                {
                    try
                    {
                        treeList.BeginUpdate();
                        curNode.Nodes.Clear();
                        targetNode.Nodes.Clear();
                        CreateTableChildNodes((DataRow)curNode["FObject"], curNode);
                        CreateTableChildNodes((DataRow)targetNode["FObject"], targetNode);
                    }
                    finally
                    {
                        treeList.EndUpdate();
                    }
                }
                else if (CurrentNodeType == MetadataNodeType.LogicalRelationTable)
                {
                    try
                    {
                        treeList.BeginUpdate();
                        RebuildRelationChildNodes(curNode);
                        RebuildRelationChildNodes(targetNode);
                    }
                    finally
                    {
                        treeList.EndUpdate();
                    }
                }
            }
            catch (Exception exError)
            {
                LtMessageBox.MessageError(exError.Message);
            }
            finally
            {
                // Runs even after an error, so the order values written above are committed in
                // either case.
                currentFrame.AcceptChanges();
                dsTableRelation.AcceptChanges(true);
                dsCatalog.AcceptChanges(true);

                treeList.FocusedNode = targetNode;

                MdiParent.Cursor = parentCursor;
            }
        }


        /// <summary>
        /// Action when move down.
        /// </summary>
        protected void OnMoveDown(Object sender, ActionEventArgs e)
        {
            if (CurrentNode == null || CurrentNode.NextNode == null)
            {
                FunctionalContainer.BuildCurrentUI();
                return;
            }
            
            // Save current.
            Cursor parentCursor = MdiParent.Cursor;
            TreeListNode curNode = CurrentNode;
            // Mirror of OnMoveUp with the next sibling as the target.
            TreeListNode targetNode = CurrentNode.NextNode;

            try
            {
                MdiParent.Cursor = Cursors.AppStarting;

                int currentOrder = ((DataRow)curNode["FObject"])["FOrder"] == DBNull.Value ? 0 : (int)((DataRow)curNode["FObject"])["FOrder"];
                int targetOrder = ((DataRow)targetNode["FObject"])["FOrder"] == DBNull.Value ? 0 : (int)((DataRow)targetNode["FObject"])["FOrder"];
                // On equal orders the target is bumped instead. Example: 2 and 2 become 3 for the
                // moved node and 2 for the node now above it.
                if (currentOrder == targetOrder)
                {
                    targetOrder = currentOrder + 1;
                }
                
                ((DataRow)targetNode["FObject"])["FOrder"] = currentOrder;
                ((DataRow)curNode["FObject"])["FOrder"] = targetOrder;
                SwapNodeSort(curNode, targetNode);

                if (CurrentNodeType == MetadataNodeType.LogicalTable)
                {
                    try
                    {
                        treeList.BeginUpdate();
                        curNode.Nodes.Clear();
                        targetNode.Nodes.Clear();
                        CreateTableChildNodes((DataRow)curNode["FObject"], curNode);
                        CreateTableChildNodes((DataRow)targetNode["FObject"], targetNode);
                    }
                    finally
                    {
                        treeList.EndUpdate();
                    }
                }
                else if (CurrentNodeType == MetadataNodeType.LogicalRelationTable)
                {
                    try
                    {
                        treeList.BeginUpdate();
                        RebuildRelationChildNodes(curNode);
                        RebuildRelationChildNodes(targetNode);
                    }
                    finally
                    {
                        treeList.EndUpdate();
                    }
                }
            }
            catch (Exception exError)
            {
                LtMessageBox.MessageError(exError.Message);
            }
            finally
            {
                // Commits the new orders whatever happened above. The moved row now sits in
                // targetNode, which is focused.
                currentFrame.AcceptChanges();
                dsTableRelation.AcceptChanges(true);

                dsLogicalSource.AcceptChanges();
                treeList.FocusedNode = targetNode;

                MdiParent.Cursor = parentCursor;
            }
        }

        /// <summary>
        /// On close handle.
        /// </summary>
        private void OnClose(object sender, ActionEventArgs e)
        {
            // OnCanUseAction enables Exit only when nothing is being edited.
            Close();
        }

        /// <summary>
        /// On delete relation table.
        /// </summary>
        private void OnDeleteRelationTable(object sender, ActionEventArgs e)
        {
            // Deletes the relation at dsTableRelation's position, which UpdateDataSourcePosition
            // set to the selected relation. No commit is called here.
            if (dsTableRelation.CurrentRowView == null)
                return;

            if (!LtMessageBox.MessageQuestion(Properties.Resources.LogicalTableForm_String7))
                return;

            dsTableRelation.DeleteCurrent();
            treeList.DeleteNode(CurrentNode);
        }

        /// <summary>
        /// On delete primary table.
        /// </summary>
        private void OnDeleteTable(object sender, ActionEventArgs e)
        {
            // Deletes the selected table row and commits dsLogicalSource right away, then removes
            // its node.
            if (dsLogicalSource.CurrentRowView == null)
                return;

            if (!LtMessageBox.MessageQuestion(Properties.Resources.LogicalTableForm_String6))
                return;

            CurrentRow.Delete();
            dsLogicalSource.AcceptChanges();
            treeList.DeleteNode(CurrentNode);
        }

        /// <summary>
        /// Rebuild nested relation nodes for the row a relation node holds.
        /// </summary>
        private void RebuildRelationChildNodes(TreeListNode node)
        {
            // Clears and rebuilds the nested relation nodes of the row this node now holds, using
            // the same filter as CreateRelationTables.
            node.Nodes.Clear();
            string filter = string.Format("{0} And FPrimaryTableID = '{1}'", dsTableRelation.CreateCurrentFilterByParentRow(), ((DataRow)node["FObject"])["FRowID"]);
            var view = new DataView(dsTableRelation.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView childRow in view)
            {
                CreateRelationTables(childRow.Row, node);
            }
        }

        /// <summary>
        /// Swap node.
        /// </summary>
        protected void SwapNodeSort(TreeListNode node1, TreeListNode node2)
        {
            // Swaps only two non-null nodes that both have a type and share the same type.
            if ((node1 == null) || (node2 == null))
                return;

            if ((node1["FType"] == null) || (node2["FType"] == null))
                return;

            if ((MetadataNodeType)node1["FType"] != (MetadataNodeType)node2["FType"])
                return;

            try
            {
                treeList.BeginUpdate();

                // node1's values are saved first because they are overwritten before node2
                // receives them.
                int clickedImageIndex = node1.ImageIndex;
                MetadataNodeType clickedNodeType = (MetadataNodeType)node1["FType"];
                DataRow clickedRow = (DataRow)node1["FObject"];
                string clickedCaption = node1["FCaption"].ToString();
                bool clickedExpanded = node1.Expanded;

                node1["FObject"] = node2["FObject"];
                node1["FType"] = node2["FType"];
                node1["FCaption"] = node2["FCaption"];
                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
                node1.Expanded = node2.Expanded;
                
                node2["FObject"] = clickedRow;
                node2["FCaption"] = clickedCaption;
                node2["FType"] = clickedNodeType;
                node2.ImageIndex = node2.SelectImageIndex = clickedImageIndex;
                node2.Expanded = clickedExpanded;
            }
            finally
            {
                treeList.EndUpdate();
            }
        }
        #endregion

        #region CopyData

        /// <summary>
        /// 将记录的值复制到另一个记录
        /// </summary>
        void CopyDataRowView(DataRowView fromRow, DataRowView toRow)
        {
            // Copies only the columns that exist in both tables. Columns the target lacks are
            // skipped.
            foreach (DataColumn column in fromRow.Row.Table.Columns)
            {
                if (toRow.Row.Table.Columns.Contains(column.ColumnName))
                {
                    toRow[column.ColumnName] = fromRow[column.ColumnName];
                }
            }
        }

        /// <summary>
        /// 将记录的值复制到另一个记录
        /// </summary>
        void CopyDataRowView(IgnoreCaseHashtable fromRecord, DataRowView toRow)
        {
            // Same rule for a hashtable record: keys with no matching target column are ignored.
            foreach (string columnName in fromRecord.Keys)
            {
                if (toRow.Row.Table.Columns.Contains(columnName))
                {
                    toRow[columnName] = fromRecord[columnName];
                }
            }
        }



        /// <summary>
        /// 复制逻辑结构
        /// </summary>
        DataRowView CopyLogicalRecord(LogicalSetting setting)
        {
            // The view is filtered by the source row's FRowID, so it holds at most that one row.
            // The copy's order is the source's FOrder plus 1, or 1 when the row is missing or has
            // no order. Example: source order 4 gives 5.
            DataView orderView = new DataView(dsLogicalSource.CurrentTable, String.Format("FRowID = '{0}'", setting.LogicalRecord["FRowID"]),
                                            "FOrder", DataViewRowState.CurrentRows);
            // All source values are copied first. The id, the three names and the order are then
            // overwritten.
            DataRowView newRow = dsLogicalSource.AddNew();
            CopyDataRowView(setting.LogicalRecord, newRow);
            //复制逻辑表基础信息
            Guid newLogicalId = Guid.NewGuid();
            newRow["FRowID"] = newLogicalId;
            int newOrder = orderView.Count > 0 && orderView[orderView.Count - 1]["FOrder"] != DBNull.Value
                                 ? (int)orderView[orderView.Count - 1]["FOrder"] + 1
                                 : 1;
            // Each of the three name columns gets a prefix, so the copy is distinguishable from
            // the original.
            newRow["FChsName"] = string.Format("复本 {0}", newRow["FChsName"]);
            newRow["FChtName"] = string.Format("複本 {0}", newRow["FChtName"]);
            newRow["FEnName"] = string.Format("Copy {0}", newRow["FEnName"]);
            newRow["FOrder"] = newOrder;
            newRow.EndEdit();

            // Maps each original column id to its copy's id. Column relations later use it to
            // point at the copied primary columns.
            Dictionary<Guid, Guid> columnIDMapping = new Dictionary<Guid, Guid>();

            //首先更新主表的列
            var keyValuePair = setting.GetLogicalColumns(Guid.Empty);
            // Guid.Empty is used here for the table's own columns and a relation id for relation
            // columns. CopyLogicalColumnRecord stores Guid.Empty as a null FRelationTableID.
            foreach (var columnRecord in keyValuePair)
            {
                KeyValuePair<Guid, Guid> kvp = CopyLogicalColumnRecord(columnRecord, setting, newLogicalId, Guid.Empty);
                if (kvp.Key != Guid.Empty)
                {
                    columnIDMapping.Add(kvp.Key, kvp.Value);
                }
            }

            //对于关系表，需要递归
            List<IgnoreCaseHashtable> logicalRelationTables = setting.GetLogicalTableRelations((Guid)setting.LogicalRecord["FRowID"]);
            if (logicalRelationTables.Count > 0)
            {
                foreach (var logicalRelationTable in logicalRelationTables)
                {
                    // Top-level relations get the new table id as their FPrimaryTableID, matching
                    // the filter CreateRelationTables uses for a table's relations.
                    CopyTableRelationRecord(logicalRelationTable, setting, columnIDMapping, newLogicalId, newLogicalId);
                }

            }
            return newRow;
        }

        /// <summary>
        /// 复制列信息
        /// </summary>
        KeyValuePair<Guid, Guid> CopyLogicalColumnRecord(IgnoreCaseHashtable column, LogicalSetting setting, Guid newLogicalId, Guid tableRelationId)
        {
            // The copied column keeps the source values except its id, its table link and its
            // relation link.
            DataRowView newRow = dsLogicalColumn.AddNew();
            CopyDataRowView(column, newRow);
            newRow["FRowID"] = Guid.NewGuid();
            newRow["FLogicalTableID"] = newLogicalId;
            // Guid.Empty becomes DBNull, so the copy matches the "FRelationTableID Is Null" filter
            // used for primary-table columns.
            if (tableRelationId == Guid.Empty)
            {
                newRow["FRelationTableID"] = DBNull.Value;
            }
            else
            {
                newRow["FRelationTableID"] = tableRelationId;
            }
            newRow.EndEdit();
            // Returns the pair of original id and new id so the caller can extend the column
            // mapping.
            KeyValuePair<Guid, Guid> kvp = new KeyValuePair<Guid, Guid>((Guid)column["FRowID"], (Guid)newRow["FRowID"]);
            return kvp;
        }

        /// <summary>
        /// 递归复制这个表的关联表配置信息
        /// </summary>
        KeyValuePair<Guid, Guid> CopyTableRelationRecord(IgnoreCaseHashtable tableRelation,
            LogicalSetting setting, Dictionary<Guid, Guid> columnMapping, Guid newLogicalId, Guid newParentTableRelation)
        {
            // Copies one relation and then recurses into its columns, column pairs and nested
            // relations. Columns are copied before pairs so that the mapping already holds this
            // relation's columns.
            DataRowView newRow = dsTableRelation.AddNew();
            CopyDataRowView(tableRelation, newRow);
            Guid newTableRelation = Guid.NewGuid();
            newRow["FRowID"] = newTableRelation;
            newRow["FLogicalTableID"] = newLogicalId;
            // The parent is the new logical table for top-level relations, or the new parent
            // relation for nested ones.
            newRow["FPrimaryTableID"] = newParentTableRelation;
            newRow.EndEdit();

            List<IgnoreCaseHashtable> logicalCols = setting.GetLogicalColumns((Guid)tableRelation["FRowID"]);
            if (logicalCols.Count > 0)
            {
                foreach (var col in logicalCols)
                {
                    KeyValuePair<Guid, Guid> kvp = CopyLogicalColumnRecord(col, setting, newLogicalId, newTableRelation);
                    if (kvp.Key != Guid.Empty)
                    {
                        columnMapping.Add(kvp.Key, kvp.Value);
                    }

                }
            }

            //找到它的列关系定义记录(主键连接，外键连接)
           List<IgnoreCaseHashtable> logicalColRelations = setting.GetLogicalColumnRelations((Guid)tableRelation["FRowID"]);
            //更新正式的关系定义表
            if (logicalColRelations.Count > 0)
            {
                foreach (var colRelation in logicalColRelations)
                {
                    // The mapping lookup needs the original primary column to have been copied
                    // already, by the primary-table pass or an earlier relation. A missing key
                    // throws KeyNotFoundException and cancels the whole copy.
                    CopyColumnRelationRecord(colRelation, setting,
                                             newTableRelation, columnMapping[(Guid)colRelation["FPrimaryColumnID"]]);
                }
            }

            //递归到
            List<IgnoreCaseHashtable> logicalRelationTables = setting.GetLogicalTableRelations(
                (Guid)tableRelation["FRowID"]);
            // Nested relations are copied with this new relation as their parent, preserving the
            // tree shape.
            if (logicalRelationTables.Count > 0)
            {
                foreach (var table in logicalRelationTables)
                {
                    CopyTableRelationRecord(table, setting,
                        columnMapping, newLogicalId, newTableRelation);
                }
            }

            // Returns the original relation id and the new one.
            KeyValuePair<Guid, Guid> kvp1 = new KeyValuePair<Guid, Guid>((Guid)tableRelation["FRowID"], (Guid)newRow["FRowID"]);
            return kvp1;

        }
        /// <summary>
        /// 复制列
        /// </summary>
        private KeyValuePair<Guid, Guid> CopyColumnRelationRecord(IgnoreCaseHashtable columnRelation, LogicalSetting setting, Guid newTableRelationId,
            Guid newPimaryColumnId)
        {
            // Copies a column pair and re-points it to the new relation and to the copied primary
            // column.
            DataRowView newRow = dsColumnRelation.AddNew();
            CopyDataRowView(columnRelation, newRow);
            newRow["FRowID"] = Guid.NewGuid();

            newRow["FTableRelationID"] = newTableRelationId;
            newRow["FPrimaryColumnID"] = newPimaryColumnId;

            newRow.EndEdit();
            KeyValuePair<Guid, Guid> kvp = new KeyValuePair<Guid, Guid>((Guid)columnRelation["FRowID"], (Guid)newRow["FRowID"]);
            return kvp;
        }


        #endregion
        
        #endregion
        
        #region Dispose

        /// <summary>
        /// Release unmanaged resources,.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns the image collection, then
            // lets the base form dispose the rest.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }
}

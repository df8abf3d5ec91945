/*
 * Edits a tree of data-source definitions stored in T_SmartSource, with each source's column
 * settings and relations held in two child sources linked to the current master row. At startup
 * the master and ERP sources are loaded, then the tree is built recursively from root sources
 * (null FParentSourceID), each source node getting fixed category nodes and a "子数据源" node that
 * holds its child sources. Focusing a node moves dsMaster to that node's row and narrows dsColumns
 * by the flag and sort order the category needs, while frames registered per node type edit the
 * selection. Append actions open a metadata-table picker that shares the same sources, and Save
 * and Undo commit or roll back pending edits and leave edit mode.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing;
using Selvirio.Business;
using Furious.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// 数据源设计器
    /// </summary>
    public class SmartSourceForm : MdiContainerForm
    {
        /// <summary>
        /// Master source over T_SmartSource keyed by FRowID; dsColumns and dsRelation are its
        /// children, so its Position decides which column and relation rows apply.
        /// </summary>
        private SmartSource dsMaster;
        /// <summary>
        /// Column settings linked by FSourceID to the master FRowID; the focused category node
        /// chooses which flag filters them.
        /// </summary>
        private SmartSource dsColumns;
        private SmartColumn smartColumn1;
        private SmartColumn dsColumnFSourceID;
        private SmartColumn smartColumn2;
        private SmartColumn dsColumnFLinkColumnID;
        private SmartColumn smartColumn3;
        private SmartColumn smartColumn4;
        private SmartColumn smartColumn5;
        private SmartColumn dsColumnFIsDisplayColumn;
        private SmartColumn dsColumnFDisplayOrder;
        private SmartColumn dsColumnFIsSearchColumn;
        private SmartColumn dsColumnFSearchOrder;
        private SmartColumn dsColumnFIsReadOnly;
        private SmartColumn dsColumnFIsPrimary;
        private SmartColumn dsColumnFPrimaryOrder;
        private SmartColumn dsColumnFRowID;
        private SmartColumn dsColumnFOwnerID;
        private SmartColumn dsColumnFLinkSourceID;
        private SmartColumn dsColumnFParentSourceID;
        private SmartColumn dsColumnFChsName;
        private SmartColumn dsColumnFChtName;
        private SmartColumn dsColumnFEnName;
        private SmartColumn dsColumnFOrder;
        /// <summary>
        /// Relation rows linked by FChildSourceID to the master FRowID, so they describe how the
        /// current source joins its parent.
        /// </summary>
        private SmartSource dsRelation;
        private SmartColumn smartColumn6;
        private SmartColumn dsColumnFChildSourceID;
        private SmartColumn dsColumnFParentLinkColumnID;
        private SmartColumn dsColumnFChildLinkColumnID;
        /// <summary>
        /// Offline source over V_Erp with no parent; it is handed to the picker and to every frame.
        /// </summary>
        private SmartSource dsErp;
        private System.ComponentModel.IContainer components;
        public SmartSourceForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only the master and ERP sources are reloaded here; the column and relation sources are
        /// configured with FillMode.ByParentSource instead.
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            dsMaster.DbAccess = DbSelvirio;
            dsMaster.ReloadRecords();

            this.dsErp.DbAccess = this.DbSelvirio;
            this.dsErp.ReloadRecords();
        }
        /// <summary>
        /// The keys registered here are the names later passed to AppendNode and resolved through
        /// GetImageIndex.
        /// </summary>
        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            imageSmall.AddImage(Properties.Resources.Component_SmartSource_Icon, "Source");
            imageSmall.AddImage(Properties.Resources.Simg_Folder_Link, "Childs");
            imageSmall.AddImage(Properties.Resources.Simg_TemplateMapping, "Relations");
            imageSmall.AddImage(Properties.Resources.Simg_ReportSystem_EnumParam, "Columns");
            imageSmall.AddImage(Properties.Resources.Simg_Column, "Column");
            imageSmall.AddImage(Properties.Resources.Simg_Field, "Field");
            imageSmall.AddImage(Properties.Resources.Simg_Status2, "Primary");
            imageSmall.AddImage(Properties.Resources.Simg_Search, "Search");
        }
        /// <summary>
        /// Adds a node whose cells hold the node type, the row's localized name from
        /// CommonHelper.GetLocalName, and the row itself, in that order.
        /// </summary>
        private TreeListNode AppendNode(TreeListNode parentNode, DataRow row, NodeType nodeType, string imageKey)
        {
            TreeListNode node = treeList.AppendNode(new object[] { nodeType, CommonHelper.GetLocalName(row), row }, parentNode);
            node.SelectImageIndex = node.ImageIndex = GetImageIndex(imageKey);
            return node;
        }
        /// <summary>
        /// Same as the other overload but with a fixed caption; category nodes carry their source's
        /// row so that focusing them still positions dsMaster on that source.
        /// </summary>
        private TreeListNode AppendNode(TreeListNode parentNode, string caption, DataRow row, NodeType nodeType, string imageKey)
        {
            TreeListNode node = treeList.AppendNode(new object[] { nodeType, caption, row }, parentNode);
            node.SelectImageIndex = node.ImageIndex = GetImageIndex(imageKey);
            return node;
        }
        /// <summary>
        /// Adds one source node per row whose FParentSourceID equals parentKey, sorted by FOrder;
        /// for example a key X gives the filter "FParentSourceID = 'X'", while null gives
        /// "FParentSourceID IS NULL".
        /// </summary>
        private void FillChildSourceNodes(object parentKey, TreeListNode parentNode)
        {
            string filter = string.Format("FParentSourceID = '{0}'", parentKey);
            // A key whose text is empty is treated like null, so it selects root sources rather
            // than matching an empty string.
            if (parentKey == null || string.IsNullOrEmpty(parentKey.ToString()))
            {
                filter = "FParentSourceID IS NULL";
            }
            // CurrentRows keeps added and modified rows but leaves out deleted ones, so removed
            // sources do not reappear on a rebuild.
            DataView sourceView = new DataView(dsMaster.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView rowView in sourceView)
            {
                AppendSourceNode(parentNode, rowView);
            }
        }
        /// <summary>
        /// Child sources (non-null FParentSourceID) get a relations node, root sources get a
        /// search-columns node instead; both get columns and primary nodes. The recursion through
        /// FillChildSourceNodes stops when no row names this FRowID as its parent.
        /// </summary>
        private TreeListNode AppendSourceNode(TreeListNode parentNode, DataRowView rowView)
        {
            TreeListNode sourceNode = AppendNode(parentNode, rowView.Row, NodeType.Source, "Source");
            AppendNode(sourceNode, "可用数据列", rowView.Row, NodeType.Columns, "Columns");
            AppendNode(sourceNode, "主键标识列", rowView.Row, NodeType.Primarys, "Primary");
            if (rowView["FParentSourceID"] != DBNull.Value)
            {
                AppendNode(sourceNode, "数据关系列", rowView.Row, NodeType.Relations, "Relations");
            }
            else
            {
                AppendNode(sourceNode, "查询条件列", rowView.Row, NodeType.SearchColumns, "Search");
            }
            TreeListNode childsNode = AppendNode(sourceNode, "子数据源", rowView.Row, NodeType.Childs, "Childs");
            FillChildSourceNodes(rowView["FRowID"], childsNode);
            return sourceNode;
        }
        /// <summary>
        /// Clearing first keeps a rebuild from duplicating nodes; null key and null parent start at
        /// the top level.
        /// </summary>
        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();
            treeList.ClearNodes();
            FillChildSourceNodes(null, null);
        }

        /// <summary>
        /// The base groups are discarded; the first argument groups the actions, and each key must
        /// match a name used in RegisterActionHandler and OnCanUseAction.
        /// </summary>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            actionGroups.Clear();
            AppendActionInfo(0, "AppendSmartSource", "新建数据源", Properties.Resources.Simg_Source_Add);
            AppendActionInfo(0, "DeleteSmartSource", "删除数据源", Properties.Resources.Simg_Source_Remove);
            AppendActionInfo(1, "AppendChildSmartSource", "新建子级数据源", Properties.Resources.Simg_Source_Add);
            AppendActionInfo(1, "DeleteChildSmartSource", "删除子级数据源", Properties.Resources.Simg_Source_Remove);

            AppendActionInfo(2, "Save", "保存", Properties.Resources.Common_Save, Shortcut.CtrlS);
            AppendActionInfo(2, "Undo", "取消", Properties.Resources.Common_Undo);
            AppendActionInfo(5, "Close", "关闭", Properties.Resources.Simg_Quit);
        }
        /// <summary>
        /// Shows the picker modally with the form's shared sources and the owner id, and returns
        /// its IsSuccessed. Callers add a pending master row first, then commit or cancel it based
        /// on this result.
        /// </summary>
        protected bool SelectMetadataTable(Guid ownerId)
        {
            using (SelectMetadataTableForm select = new SelectMetadataTableForm())
            {
                select.Properties["SmallImages"] = imageSmall;

                select.Properties["SourceSource"] = dsMaster;
                select.Properties["ColumnSource"] = dsColumns;
                select.Properties["RelationSource"] = dsRelation;
                select.Properties["ErpSource"] = this.dsErp;
                select.Properties["OwnerForm"] = this;
                select.Properties["OwnerID"] = ownerId;
                select.ShowDialog();
                return select.IsSuccessed;
            }
        }
        /// <summary>
        /// Both delete keys go to OnDeleteChildSmartSource, which works on dsMaster's current row
        /// whether it is a root or a child source.
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler("Close", delegate(object s, ActionEventArgs h) { Close(); });
            RegisterActionHandler("AppendSmartSource", OnAppendSmartSource);
            RegisterActionHandler("AppendChildSmartSource", OnAppendChildSmartSource);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("DeleteChildSmartSource", OnDeleteChildSmartSource);
            RegisterActionHandler("DeleteSmartSource", OnDeleteChildSmartSource);
        }

        /// <summary>
        /// Deletion is refused while any master row names the current row as parent, so sources are
        /// removed bottom-up; after confirmation the current master row and the focused node are
        /// removed together, which relies on dsMaster being positioned on the focused node's
        /// source.
        /// </summary>
        private void OnDeleteChildSmartSource(object sender, ActionEventArgs e)
        {
            DataRow[] childs = dsMaster.CurrentTable.Select(string.Format("FParentSourceID = '{0}'", dsMaster.CurrentRowView["FRowID"]));
            if (childs.Length > 0)
            {
                LtMessageBox.MessageInfo("当前数据源包含子数据源，您必须先删除所有的子数据源!");
                return;
            }
            if (!LtMessageBox.MessageQuestion("您确定要删除当前的数据源吗？删除操作将会清除当前数据源下面所有的数据列设置！")) return;
            dsMaster.DeleteCurrent();
            treeList.DeleteNode(treeList.FocusedNode);
        }

        /// <summary>
        /// The enabling rule allows this only on a Childs node, so CurrentNode is that category
        /// node and the new source node is appended beneath it; the picker receives CurrentRow's
        /// FOwnerID.
        /// </summary>
        private void OnAppendChildSmartSource(object sender, ActionEventArgs e)
        {
            DataRowView childView = dsMaster.AddNew();
            if (SelectMetadataTable((Guid)CurrentRow["FOwnerID"]))
            {
                // The parent link is written only after the picker succeeds, before EndEdit
                // commits the edit.
                childView["FParentSourceID"] = CurrentRow["FRowID"];
                childView.EndEdit();
                dsMaster.AcceptChanges();
                treeList.FocusedNode = AppendSourceNode(CurrentNode, childView);
            }
            else
            {
                // CancelEdit on a row that AddNew began discards that row.
                childView.CancelEdit();
            }
        }

        /// <summary>
        /// A root source passes Guid.Empty as owner id and its node goes to the top level of the
        /// tree.
        /// </summary>
        private void OnAppendSmartSource(object sender, ActionEventArgs e)
        {
            DataRowView dr = dsMaster.AddNew();
            if (SelectMetadataTable(Guid.Empty))
            {
                dr.EndEdit();
                dsMaster.AcceptChanges();
                treeList.FocusedNode = AppendSourceNode(null, dr);
            }
            else
            {
                dr.CancelEdit();
            }
        }
        /// <summary>
        /// All structural actions are off in edit mode. Example: a focused root source node has no
        /// ParentNode, so DeleteSmartSource is enabled and DeleteChildSmartSource is not; a nested
        /// source node, whose parent is a Childs node, gets the reverse. Save and Undo ignore the
        /// base result and follow EditMode alone.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool enabled = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "AppendSmartSource":
                    return enabled && !EditMode && (CurrentNode == null || CurrentNode.ParentNode == null);
                case "DeleteSmartSource":
                    return enabled && !EditMode && CurrentNode != null && CurrentNode.ParentNode == null;
                case "AppendChildSmartSource":
                    return enabled && !EditMode && CurrentNode != null
                        && object.Equals(CurrentNode["FType"], NodeType.Childs);
                case "DeleteChildSmartSource":
                    return enabled && !EditMode && CurrentNode != null
                        && object.Equals(CurrentNode["FType"], NodeType.Source) && CurrentNode.ParentNode != null;
                case "Save":
                case "Undo":
                    return EditMode;
                case "Close":
                    return !EditMode;
                default:
                    return enabled;
            }
        }
        /// <summary>
        /// Each frame receives these same instances, so its edits land in the rows that Save and
        /// Undo later commit or cancel.
        /// </summary>
        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);
            frame.Properties["SmallImages"] = imageSmall;
            frame.Properties["SourceSource"] = dsMaster;
            frame.Properties["ColumnSource"] = dsColumns;
            frame.Properties["RelationSource"] = dsRelation;
            frame.Properties["ErpSource"] = this.dsErp;
            frame.Properties["OwnerForm"] = this;
        }
        /// <summary>
        /// Primarys and SearchColumns share one frame type and differ only by the filter
        /// OnUpdateDataSourcePosition sets; Childs nodes get no frame here.
        /// </summary>
        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();
            RegisterFrameEditor(NodeType.Source, typeof(SourceFrame));
            RegisterFrameEditor(NodeType.Columns, typeof(SourceColumnsFrame));
            RegisterFrameEditor(NodeType.Primarys, typeof(TagColumnsFrame));
            RegisterFrameEditor(NodeType.SearchColumns, typeof(TagColumnsFrame));
            RegisterFrameEditor(NodeType.Relations, typeof(SourceRelationFrame));
        }
        /// <summary>
        /// Every node built by this form carries its source row, so the master position comes from
        /// that row's FRowID. Example: on a Primarys node the filter becomes "(&lt;parent
        /// filter&gt;) And (FIsPrimary = true)" sorted by FPrimaryOrder; Source and Childs nodes
        /// leave the filter unchanged.
        /// </summary>
        protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
            base.OnUpdateDataSourcePosition(curNode);
            if (curNode == null)
            {
                return;
            }
            NodeType type = (NodeType)curNode["FType"];
            DataRow row = (DataRow)curNode["FObject"];
            // The master is positioned before the filters below are built, so they refer to this
            // node's source.
            dsMaster.Position = dsMaster.Find("FRowID", row["FRowID"]);
            switch (type)
            {
                case NodeType.Columns:
                    dsColumns.CurrentRowFilter = string.Format("({0}) And (FIsDisplayColumn = true)", dsColumns.CreateCurrentFilterByParentRow());
                    dsColumns.CurrentView.Sort = "FDisplayOrder";
                    break;
                case NodeType.Primarys:
                    dsColumns.CurrentRowFilter = string.Format("({0}) And (FIsPrimary = true)", dsColumns.CreateCurrentFilterByParentRow());
                    dsColumns.CurrentView.Sort = "FPrimaryOrder";
                    break;
                case NodeType.SearchColumns:
                    dsColumns.CurrentRowFilter = string.Format("({0}) And (FIsSearchColumn = true)", dsColumns.CreateCurrentFilterByParentRow());
                    dsColumns.CurrentView.Sort = "FSearchOrder";
                    break;
                case NodeType.Relations:
                    dsColumns.CurrentRowFilter = dsColumns.CreateCurrentFilterByParentRow();
                    dsColumns.CurrentView.Sort = "FDisplayOrder";
                    break;
            }
        }
        /// <summary>
        /// After confirmation, pending master and frame edits are cancelled and edit mode ends. A
        /// current row still Detached or Added was never committed, so its node is removed, with
        /// focus moved to PreviousNode first so it does not rest on the node being deleted.
        /// </summary>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            if (!LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_UndoMessage))
            {
                return;
            }
            dsMaster.CancelChanges();
            if (CurrentFrame != null)
            {
                CurrentFrame.CancelChanges();
            }
            dsMaster.CancelChanges();
            EditMode = false;
            if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
            {
                TreeListNode needDeleteNode = CurrentNode;
                treeList.FocusedNode = this.PreviousNode;
                treeList.DeleteNode(needDeleteNode);
            }
            ReBuildActions();
        }
        /// <summary>
        /// The frame commits before the master source; on an exception the message is shown, edit
        /// mode stays on and Save and Undo remain available, and the cursor is restored in every
        /// case.
        /// </summary>
        private void OnSave(object sender, ActionEventArgs e)
        {
            Cursor tempCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.AppStarting;

                CurrentFrame.AcceptChanges();
                dsMaster.AcceptChanges(true);
                EditMode = false;
                ReBuildActions();
            }
            catch (Exception x)
            {
                LtMessageBox.MessageError(x.Message);
            }
            finally
            {
                this.Cursor = tempCursor;
            }
        }
        #region Code
        /// <summary>
        /// Disposes the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartSourceForm));
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsColumns = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFSourceID = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            this.dsColumnFDisplayOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsSearchColumn = new Furious.Data.SmartColumn();
            this.dsColumnFSearchOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsReadOnly = new Furious.Data.SmartColumn();
            this.dsColumnFIsPrimary = new Furious.Data.SmartColumn();
            this.dsColumnFPrimaryOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsRelation = new Furious.Data.SmartSource();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.dsColumnFChildSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFParentLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFChildLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFParentSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsErp = new Furious.Data.SmartSource();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsRelation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.splitContainer.Size = new System.Drawing.Size(829, 572);
            // 
            // gpTree
            // 
            this.gpTree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gpTree.Size = new System.Drawing.Size(196, 568);
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsColumns);
            this.dsMaster.Childs.Add(this.dsRelation);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFLinkSourceID,
            this.dsColumnFParentSourceID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFOrder});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FOwnerID,\r\n  FLinkSourceID,\r\n  FParentSourceID,\r\n  FChsName,\r\n  FCh" +
                    "tName,\r\n  FEnName,\r\n  FOrder\r\nFROM \r\n  T_SmartSource", null, "FOrder");
            this.dsMaster.TableCaption = "数据源";
            this.dsMaster.TableName = "T_SmartSource";
            // 
            // dsColumns
            // 
            this.dsColumns.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSourceID,
            this.smartColumn2,
            this.dsColumnFLinkColumnID,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.dsColumnFIsDisplayColumn,
            this.dsColumnFDisplayOrder,
            this.dsColumnFIsSearchColumn,
            this.dsColumnFSearchOrder,
            this.dsColumnFIsReadOnly,
            this.dsColumnFIsPrimary,
            this.dsColumnFPrimaryOrder});
            this.dsColumns.Fill = Furious.Data.FillMode.ByParentSource;
            this.dsColumns.Key = "dsColumns";
            this.dsColumns.OwnerControl = this;
            this.dsColumns.ParentSource = this.dsMaster;
            this.dsColumns.PrimaryColumns.Add(this.smartColumn1);
            this.dsColumns.Relation.CurrentColumns.Add(this.dsColumnFSourceID);
            this.dsColumns.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsColumns.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsColumns.SourceScript"), "", "FDisplayOrder");
            this.dsColumns.TableCaption = "数据列";
            this.dsColumns.TableName = "T_SmartSource_Column";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSourceID
            // 
            this.dsColumnFSourceID.FieldAlias = null;
            this.dsColumnFSourceID.FieldName = "FSourceID";
            this.dsColumnFSourceID.FullName = "FSourceID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FOwnerID";
            this.smartColumn2.FullName = "FOwnerID";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.AllowEmpty = false;
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldCaption = "数据列标题(简体)";
            this.smartColumn3.FieldName = "FChsName";
            this.smartColumn3.FullName = "FChsName";
            // 
            // smartColumn4
            // 
            this.smartColumn4.AllowEmpty = false;
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldCaption = "数据列标题(繁体)";
            this.smartColumn4.FieldName = "FChtName";
            this.smartColumn4.FullName = "FChtName";
            // 
            // smartColumn5
            // 
            this.smartColumn5.AllowEmpty = false;
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldCaption = "数据列标题(英文)";
            this.smartColumn5.FieldName = "FEnName";
            this.smartColumn5.FullName = "FEnName";
            // 
            // dsColumnFIsDisplayColumn
            // 
            this.dsColumnFIsDisplayColumn.FieldAlias = null;
            this.dsColumnFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.dsColumnFIsDisplayColumn.FullName = "FIsDisplayColumn";
            // 
            // dsColumnFDisplayOrder
            // 
            this.dsColumnFDisplayOrder.FieldAlias = null;
            this.dsColumnFDisplayOrder.FieldName = "FDisplayOrder";
            this.dsColumnFDisplayOrder.FullName = "FDisplayOrder";
            // 
            // dsColumnFIsSearchColumn
            // 
            this.dsColumnFIsSearchColumn.FieldAlias = null;
            this.dsColumnFIsSearchColumn.FieldName = "FIsSearchColumn";
            this.dsColumnFIsSearchColumn.FullName = "FIsSearchColumn";
            // 
            // dsColumnFSearchOrder
            // 
            this.dsColumnFSearchOrder.FieldAlias = null;
            this.dsColumnFSearchOrder.FieldName = "FSearchOrder";
            this.dsColumnFSearchOrder.FullName = "FSearchOrder";
            // 
            // dsColumnFIsReadOnly
            // 
            this.dsColumnFIsReadOnly.FieldAlias = null;
            this.dsColumnFIsReadOnly.FieldName = "FIsReadOnly";
            this.dsColumnFIsReadOnly.FullName = "FIsReadOnly";
            // 
            // dsColumnFIsPrimary
            // 
            this.dsColumnFIsPrimary.FieldAlias = null;
            this.dsColumnFIsPrimary.FieldName = "FIsPrimary";
            this.dsColumnFIsPrimary.FullName = "FIsPrimary";
            // 
            // dsColumnFPrimaryOrder
            // 
            this.dsColumnFPrimaryOrder.FieldAlias = null;
            this.dsColumnFPrimaryOrder.FieldName = "FPrimaryOrder";
            this.dsColumnFPrimaryOrder.FullName = "FPrimaryOrder";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsRelation
            // 
            this.dsRelation.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn6,
            this.dsColumnFChildSourceID,
            this.dsColumnFParentLinkColumnID,
            this.dsColumnFChildLinkColumnID});
            this.dsRelation.Fill = Furious.Data.FillMode.ByParentSource;
            this.dsRelation.Key = "dsRelation";
            this.dsRelation.OwnerControl = this;
            this.dsRelation.ParentSource = this.dsMaster;
            this.dsRelation.PrimaryColumns.Add(this.smartColumn6);
            this.dsRelation.Relation.CurrentColumns.Add(this.dsColumnFChildSourceID);
            this.dsRelation.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsRelation.SourceScript = new Furious.Data.SqlScript("SELECT\r\n  t1.FRowID,\r\n  t1.FChildSourceID,\r\n  t1.FParentLinkColumnID,\r\n  t1.FChild" +
                    "LinkColumnID\r\nFROM T_SmartSource_Relation t1", null, null);
            this.dsRelation.TableCaption = "数据关系";
            this.dsRelation.TableName = "T_SmartSource_Relation";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FRowID";
            this.smartColumn6.FullName = "t1.FRowID";
            // 
            // dsColumnFChildSourceID
            // 
            this.dsColumnFChildSourceID.FieldAlias = null;
            this.dsColumnFChildSourceID.FieldName = "FChildSourceID";
            this.dsColumnFChildSourceID.FullName = "t1.FChildSourceID";
            // 
            // dsColumnFParentLinkColumnID
            // 
            this.dsColumnFParentLinkColumnID.FieldAlias = null;
            this.dsColumnFParentLinkColumnID.FieldName = "FParentLinkColumnID";
            this.dsColumnFParentLinkColumnID.FullName = "t1.FParentLinkColumnID";
            // 
            // dsColumnFChildLinkColumnID
            // 
            this.dsColumnFChildLinkColumnID.FieldAlias = null;
            this.dsColumnFChildLinkColumnID.FieldName = "FChildLinkColumnID";
            this.dsColumnFChildLinkColumnID.FullName = "t1.FChildLinkColumnID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
            // 
            // dsColumnFLinkSourceID
            // 
            this.dsColumnFLinkSourceID.FieldAlias = null;
            this.dsColumnFLinkSourceID.FieldName = "FLinkSourceID";
            this.dsColumnFLinkSourceID.FullName = "FLinkSourceID";
            // 
            // dsColumnFParentSourceID
            // 
            this.dsColumnFParentSourceID.FieldAlias = null;
            this.dsColumnFParentSourceID.FieldName = "FParentSourceID";
            this.dsColumnFParentSourceID.FullName = "FParentSourceID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.AllowEmpty = false;
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "数据源标题(简体)";
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.AllowEmpty = false;
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldCaption = "数据源标题(繁体)";
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.AllowEmpty = false;
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldCaption = "数据源标题(英文)";
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsErp
            // 
            this.dsErp.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID});
            this.dsErp.IsOffline = true;
            this.dsErp.Key = "dsErp";
            this.dsErp.OwnerControl = null;
            this.dsErp.ParentSource = null;
            this.dsErp.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsErp.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FErpType,\r\n  FRowID,\r\n  FParentErpID,\r\n  FName,\r\n  FAdapterID\r\nFROM" +
                    " \r\n  V_Erp", null, null);
            this.dsErp.TableCaption = null;
            this.dsErp.TableName = "V_Erp";
            // 
            // SmartSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 572);
            this.Name = "SmartSourceForm";
            this.Text = "SmartSource 设计器";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsRelation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}

/*
 * Provides a tree-based editor for the data-collection settings of one functional record, which
 * arrives through the ActionInfo passed to the constructor. The overridden initialization hooks
 * load the settings row and its child data sources, filtered by the record's FRowID, and create
 * any missing settings, query, layout or store row. They then build tree nodes that each carry an
 * FType NodeType and the DataRow being edited. Frames registered per NodeType get the shared data
 * sources through frame.Properties, and action handlers add, delete or reorder rows. New-row and
 * row-deleting events fill in defaults and clean up references, and metadata table lookups are
 * cached in metadataColumns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;
using TerminalResources = Selvirio.UI.Properties.TerminalResources;

namespace Selvirio.UI.ErpTerminal
{
    public partial class ErpTerminalSettingForm : SdiTreeContainerForm
    {
        /// <summary>
        /// Kinds of tree node, stored in each node's FType; action enabling, frame registration and
        /// data-source positioning all switch on it. BufferColumns and EditorCollection nodes also
        /// carry a bool Tag that marks the header page versus the detail page.
        /// </summary>
        private enum NodeType
        {
            /// <summary>
            /// 单据采集设置
            /// </summary>
            Root,
            /// <summary>
            /// 缓存区列集合
            /// </summary>
            BufferColumns,
            /// <summary>
            /// 缓存区列
            /// </summary>
            BufferColumn,
            /// <summary>
            /// 缓存浏览区域
            /// </summary>
            BufferView,
            /// <summary>
            /// 关联缓存表
            /// </summary>
            RelationBufferColumns,
            /// <summary>
            /// 条码查询规则(主控表条码及关联表条码)设置
            /// </summary>
            BarcodeQuery,
            /// <summary>
            /// 界面布局设置
            /// </summary>
            Layout,
            /// <summary>
            /// 布局编辑器集合
            /// </summary>
            EditorCollection,
            /// <summary>
            /// 编辑器
            /// </summary>
            Editor,
            /// <summary>
            /// 映射关系查阅
            /// </summary>
            MappingInfo,
            /// <summary>
            /// 库存查阅
            /// </summary>
            StoreQuery,
            /// <summary>
            /// 远程打印设置
            /// </summary>
            RemotePrint
        }
        /// <summary>
        /// Maps a relation table's FRowID to its tree node so CreateBufferColumns adds one node per
        /// relation table, even though it meets that table once for each of its columns.
        /// </summary>
        private readonly Dictionary<Guid, TreeListNode> relationBufferTableNodes = new Dictionary<Guid, TreeListNode>();
        /// <summary>
        /// Cache of metadata tables, with each key's columns as the value. GetMetadataSource finds
        /// entries by scanning keys and comparing their FRowID, not by hashing a Guid.
        /// </summary>
        private readonly Dictionary<IgnoreCaseHashtable, List<RecordInfo>> metadataColumns = new Dictionary<IgnoreCaseHashtable, List<RecordInfo>>();
        /// <summary>
        /// Filled from V_ERP in OnInitializationDataSources. GetMetadataSource passes it to the
        /// owner filter, so metadata lookups need the data sources loaded first.
        /// </summary>
        private DataTable erpTable;
        /// <summary>
        /// Its Properties["CurrentRecord"] holds the functional record. FunctionalRecord and
        /// OwnerId cast it again on every access.
        /// </summary>
        private readonly ActionInfo currentActionInfo;
        /// <summary>
        /// Set in OnInitializationTree. It is the parent for all top-level nodes, including the
        /// remote-print node that OnEnabledRemotePrint adds later.
        /// </summary>
        private TreeListNode rootNode;
        /// <summary>
        /// 条码单据对象
        /// </summary>
        public IgnoreCaseHashtable FunctionalRecord => (IgnoreCaseHashtable)currentActionInfo.Properties["CurrentRecord"];

        /// <summary>
        /// 条码单据对象OwnerId
        /// </summary>
        public Guid OwnerId => (Guid)FunctionalRecord["FOwnerID"];

        /// <summary>
        /// Erp表结构
        /// </summary>
        public DataTable ErpTable => erpTable;

        /// <summary>
        /// 元数据列
        /// </summary>
        public Dictionary<IgnoreCaseHashtable, List<RecordInfo>> MetadataColumns => metadataColumns;

        /// <summary>
        /// 根据ERP单据表获取元数据表
        /// </summary>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetMetadataSource(Guid sourceId)
        {
            //读取缓存
            foreach (KeyValuePair<IgnoreCaseHashtable, List<RecordInfo>> pair in metadataColumns)
            {
                // Equals on the boxed values compares the Guids by value, so a cached table
                // matches any equal id.
                if (Equals(pair.Key["FRowID"], sourceId))
                {
                    // Returns the cached key object itself, which lets GetMetadataColumns use it
                    // directly as the dictionary index.
                    return pair.Key;
                }
            }
            //读取元数据表
            IgnoreCaseHashtable meta = DbSelvirio.ExecuteDbRecord("Select * From V_MetadataTable Where FRowID='{0}'", sourceId);
            // A null result means no metadata table has this id. Nothing is cached in that case,
            // so each later call queries again.
            if (meta != null)
            {
                // Builds a condition on FOwnerID from erpTable and the record's OwnerId. It is
                // wrapped in parentheses below so it combines with the FTableID test as a single
                // term.
                string filter = CommonHelper.GetSupportOwnerFilter(erpTable, OwnerId, "FOwnerID");
                // Columns come back ordered by FOrder, so the cached list and anything built from
                // it keep that order.
                IList<IgnoreCaseHashtable> columns = DbSelvirio.ExecuteDbRecords(string.Format("Select * From V_MetadataColumn Where FTableID='{0}' AND ({1}) Order by FOrder", sourceId, filter));
                List<RecordInfo> result = new List<RecordInfo>();

                foreach (var column in columns)
                {
                    // The Handler produces each column's display text as the local name followed
                    // by the column name in brackets. For example, a local name Qty with column
                    // FQty shows as "Qty[FQty]".
                    result.Add(new RecordInfo(column) { Handler = rec => string.Format("{0}[{1}]", CommonHelper.GetLocalName(rec), rec["FColumnName"]) });
                }
                // Only reached after the scan above found no key with this FRowID, so each table
                // is cached once.
                metadataColumns.Add(meta, result);
                return meta;
            }
            return null;
        }

        /// <summary>
        /// 获取元数据表列集合
        /// </summary>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public List<RecordInfo> GetMetadataColumns(Guid sourceId)
        {
            // GetMetadataSource fills the cache on a miss, so indexing metadataColumns with the
            // returned key cannot miss.
            var table = GetMetadataSource(sourceId);
            if(table == null)
            {
                return null;
            }
            return metadataColumns[table];
        }

        /// <summary>
        /// Looks up one column of a metadata table by its PrimaryKey. It returns null when the
        /// table is unknown or when no column matches, because List.Find yields null for reference
        /// types.
        /// </summary>
        public RecordInfo GetMetadataColumn(Guid sourceId, Guid columnId)
        {
            var columns = GetMetadataColumns(sourceId);
            if (columns == null)
            {
                return null;
            }
            return columns.Find(column => Equals(column.PrimaryKey, columnId));
        }

        /// <summary>
        /// The action info is stored before InitializeComponent so that FunctionalRecord, which
        /// depends on it, is usable by anything that runs later.
        /// </summary>
        public ErpTerminalSettingForm(ActionInfo currentActionInfo)
        {
            this.currentActionInfo = currentActionInfo;
            InitializeComponent();
        }
        public ActionInfo CurrentActionInfo
        {
            get { return currentActionInfo; }
        }

        /// <summary>
        /// Registers the image keys that tree nodes name as their last CreateTreeNode argument,
        /// such as "Root", "BufferTable", "Column", "TableLink", "Layout", "LayoutPage", "Editor",
        /// "Search", "Mapping" and "RemotePrint".
        /// </summary>
        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            imageSmall.AddImage(Resources.Common_Functional, "Root");
            imageSmall.AddImage(Resources.Simg_Field, "Field");

            imageSmall.AddImage(Resources.Simg_Nav, "QueryCollection");
            imageSmall.AddImage(Resources.Simg_Table_QuickProfile, "BufferTable");
            imageSmall.AddImage(Resources.Simg_Table, "RelationTable");
            imageSmall.AddImage(Resources.Simg_Table_Link, "TableLink");
            imageSmall.AddImage(Resources.Simg_Column, "Column");
            imageSmall.AddImage(Resources.Simg_FilterColumn, "LookupColumn");

            imageSmall.AddImage(Resources.Simg_Field, "Item");

            imageSmall.AddImage(Resources.Simg_Search, "Search");
            imageSmall.AddImage(Resources.Simg_Report_Search, "SearchItem");

            imageSmall.AddImage(Resources.Simg_TemplateMapping, "WriteBack");

            imageSmall.AddImage(Resources.Simg_Layout, "Layout");
            imageSmall.AddImage(Resources.Common_Plugin, "LayoutPage");
            imageSmall.AddImage(Resources.Simg_Rename, "Editor");

            imageSmall.AddImage(Resources.Simg_Sequence, "BufferView");
            imageSmall.AddImage(Resources.Simg_AlignLeft, "AlignLeft");
            imageSmall.AddImage(Resources.Simg_AlignCenter, "AlignCenter");
            imageSmall.AddImage(Resources.Simg_AlignRight, "AlignRight");
            imageSmall.AddImage(Resources.Simg_TemplateMapping, "Mapping");

            imageSmall.AddImage(Resources.Simg_RemotePrint, "RemotePrint");
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            // The WHERE clause is set before ReloadRecords, so only this functional record's
            // settings row is loaded. Child sources follow it through their FSettingID relations.
            dsMaster.SourceScript.WhereBase = string.Format("FFunctionalID='{0}'", FunctionalRecord["FRowID"]);
            dsMaster.DbAccess = DbSelvirio;
            dsMaster.ReloadRecords();

            erpTable = DbSelvirio.ExecuteTable("Select * FROM V_ERP");

            // Relation-table columns all share their table's FOrder (see
            // UpdateRelationColumnsOrder), so FRelationOrder decides their order within a group.
            dsBufferColumn.CurrentView.Sort = "FIsHeaderColumn,FOrder,FRelationOrder";
            dsLayoutEditor.CurrentView.Sort = "FIsHeaderColumn,FOrder";
            dsBufferView.CurrentView.Sort = "FOrder";
            dsStoreColumn.Sort = "FOrder";
            dsStoreMapping.Sort = "FOrder";

            // With no settings row yet, one is created and accepted at once. OnInitializationTree
            // and several frames read dsMaster.CurrentRowView without checking it for null.
            if (dsMaster.CurrentRowView == null)
            {
                DataRowView row = dsMaster.AddNew();
                row["FFunctionalID"] = FunctionalRecord["FRowID"];
                dsMaster.AcceptChanges(true);
            }
        }

        protected override void OnInitializationEvents()
        {
            base.OnInitializationEvents();
            // Wires the defaulting handlers for new rows and the cleanup handler that runs when a
            // buffer column is deleted.
            dsMaster.SourceEvents.CurrentTableNewRow += SettingTableNewRow;
            dsBufferColumn.SourceEvents.CurrentTableNewRow += BufferColumnTableNewRow;
            dsBufferRelationTable.SourceEvents.CurrentTableNewRow += BufferRelationColumnsTableNewRow;
            dsBufferColumn.SourceEvents.CurrentTableRowDeleting += BufferColumnTableRowDeleting;
            dsLayoutEditor.SourceEvents.CurrentTableNewRow += LayoutEditorTableNewRow;
            dsBufferView.SourceEvents.CurrentTableNewRow += BufferViewTableNewRow;
        }

        /// <summary>
        /// New buffer-view entries get alignment code 1 and the next FOrder among the rows under
        /// the current settings row.
        /// </summary>
        private void BufferViewTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            //默认对齐方式
            e.Row["FAlign"] = 1;
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsBufferView.CurrentTable, "FOrder", dsBufferView.CreateCurrentFilterByParentRow());
        }

        /// <summary>
        /// New layout editors start read-only with input type 0 and scale length 0, ordered last
        /// under the current layout. OnAppendLayoutEditor sets FIsHeaderColumn after AddNew.
        /// </summary>
        private void LayoutEditorTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["FIsReadOnly"] = true;
            e.Row["FInputType"] = 0;
            e.Row["FInputScaleLength"] = 0;
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsLayoutEditor.CurrentTable, "FOrder", dsLayoutEditor.CreateCurrentFilterByParentRow());
        }

        /// <summary>
        /// Cleans up rows that point at a buffer column being deleted. OnDeleteBufferColumn
        /// triggers it before AcceptChanges, so the cleanup is accepted together with the deletion.
        /// </summary>
        private void BufferColumnTableRowDeleting(object sender, DataRowChangeEventArgs e)
        {
            var row = e.Row;
            var deleteColumnId = row["FRowID"];
            //联动清空查询配置的映射关系
            int index =dsQueryMapping.Find("FBufferColumnID", deleteColumnId);
            // Find yields a single index, so at most one mapping row is deleted at this step.
            if (index >= 0)
            {
                dsQueryMapping.CurrentView[index].Delete();
            }

            //联动清理显示配置
            index = dsLayoutEditor.Find("FValueBufferColumnID", deleteColumnId);
            if (index >= 0)
            {
                dsLayoutEditor.CurrentView[index].Delete();
            }

            //联动显示绑定键值列
            index = dsLayoutEditor.Find("FDisplayBufferColumnID", deleteColumnId);
            // An editor that displayed the deleted column falls back to showing its own value
            // column instead.
            if (index >= 0)
            {
                dsLayoutEditor.CurrentView[index]["FDisplayBufferColumnID"] = dsLayoutEditor.CurrentView[index]["FValueBufferColumnID"];
                dsLayoutEditor.EndEdit();
            }

            //联动清理主缓存列引用
            string filter = string.Format("FMasterBufferColumnID='{0}'", deleteColumnId);
            // This DataView sits directly on CurrentTable with CurrentRows, so it ignores the
            // source's current row filter and clears FMasterBufferColumnID on every column that
            // referenced the deleted one.
            var clearOrders = new DataView(dsBufferColumn.CurrentTable, filter, null, DataViewRowState.CurrentRows);
            foreach (DataRowView order in clearOrders)
            {
                order["FMasterBufferColumnID"]=DBNull.Value;
                order.EndEdit();
            }
        }

        /// <summary>
        /// A relation table takes its FOrder from the buffer-column table with an empty filter.
        /// Relation tables and plain columns therefore draw from one order sequence and interleave
        /// correctly in CreateBufferColumns.
        /// </summary>
        private void BufferRelationColumnsTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["FCanInhertedValue"] = true;//关联表头列通常都是允许继承值的
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsBufferColumn.CurrentTable, "FOrder", string.Empty);
            e.Row["FCanBatchModifyInPackage"] = false;
        }

        /// <summary>
        /// Defaults for a new buffer column. Its FOrder is the next value across the whole
        /// buffer-column table, not per page, which keeps it unique alongside relation tables.
        /// </summary>
        private void BufferColumnTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["FSummaryType"] = 0;
            e.Row["FIsCommit"] = true;
            e.Row["FIsMustInput"] = false;
            e.Row["FIsNewTriggerColumn"] = false;
            e.Row["FCanInhertedValue"] = false;
            e.Row["FIsMatchColumn"] = false;
            e.Row["FCanBatchModifyInPackage"] = false;
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsBufferColumn.CurrentTable, "FOrder", string.Empty);
            //单据采集合计追溯条码或者托码
            e.Row["FCanModifyDeductedBarcode"] = false;
            e.Row["FCanModifyContainerBarcode"] = false;
        }

        /// <summary>
        /// Keeps every new settings row tied to the functional record being edited.
        /// </summary>
        private void SettingTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["FFunctionalID"] = FunctionalRecord["FRowID"];
        }

        /// <summary>
        /// Resolves a column node or a column-collection node to the collection that holds new
        /// columns. Any other node, including a relation-table node, gives null, which is why
        /// OnCanUseAction allows appending only on the first two kinds.
        /// </summary>
        private static TreeListNode GetBufferColumnsNode(TreeListNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (Equals(node["FType"], NodeType.BufferColumn))
            {
                return node.ParentNode;
            }
            if (Equals(node["FType"], NodeType.BufferColumns))
            {
                return node;
            }
            return null;
        }

        /// <summary>
        /// Resolves an editor node or an editor-collection node to the collection whose Tag gives
        /// the header flag for new editors. Other node kinds give null.
        /// </summary>
        private static TreeListNode GetLayoutEditorsNode(TreeListNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (Equals(node["FType"], NodeType.Editor))
            {
                return node.ParentNode;
            }
            if (Equals(node["FType"], NodeType.EditorCollection))
            {
                return node;
            }
            return null;
        }

        /// <summary>
        /// Builds the tree under a root that carries the settings row. The query, layout and store
        /// rows are created if missing because their nodes bind to CurrentRowView.Row, while the
        /// print node appears only when a print row exists.
        /// </summary>
        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();
            Size = new Size(860, 550);
            rootNode = CreateTreeNode(null, Text, NodeType.Root, dsMaster.CurrentRowView.Row, "Root");
            // The detail page is created before the header page, which fixes their order under the
            // root.
            CreateBufferColumns(false);
            CreateBufferColumns(true);
            if (dsQuery.CurrentRowView == null)
            {
                dsQuery.AddNew();
                dsQuery.AcceptChanges(true);
            }
            if (dsLayout.CurrentRowView == null)
            {
                dsLayout.AddNew();
                dsLayout.AcceptChanges();
            }
            TreeListNode layoutNode = CreateTreeNode(rootNode, TerminalResources.Txt_Layout, NodeType.Layout, dsLayout.CurrentRowView.Row, "Layout");
            CreateTreeNode(layoutNode, TerminalResources.ErpTerminalSettingForm_BufferViewTitle, NodeType.BufferView, dsMaster.CurrentRowView.Row, "BufferView");
            CreateLayoutNodes(layoutNode, false);
            CreateLayoutNodes(layoutNode, true);

            CreateTreeNode(rootNode, TerminalResources.Txt_BarcodeQuery, NodeType.BarcodeQuery, dsQuery.CurrentRowView.Row, "Search");

            //库存查询设置
            if (dsStore.CurrentRowView == null)
            {
                dsStore.AddNew().EndEdit();
                dsStore.AcceptChanges(true);
            }
            CreateTreeNode(rootNode, "库存查询设置", NodeType.StoreQuery, dsStore.CurrentRowView.Row, "Search");

            //映射关系查阅
            CreateTreeNode(rootNode, "映射关系查阅", NodeType.MappingInfo, dsMaster.CurrentRowView.Row, "Mapping");


            // Remote print is optional. OnEnabledRemotePrint creates the row and node later, and
            // OnCanUseAction allows that only while no print row exists.
            if (dsPrint.CurrentRowView != null)
            {
                CreateTreeNode(rootNode, "远程打印设置", NodeType.RemotePrint, dsPrint.CurrentRowView.Row, "RemotePrint");
            }
            rootNode.Expanded = true;
        }

        /// <summary>
        /// Adds one editor page and its editors. For the header page the filter reads "&lt;parent
        /// filter&gt; And FIsHeaderColumn = 1", and rows are listed by FOrder. The Tag keeps the
        /// flag for appending and positioning.
        /// </summary>
        private void CreateLayoutNodes(TreeListNode layoutNode, bool isHeader)
        {
            string title = isHeader ? TerminalResources.Page_DocHeader : TerminalResources.Page_ScanEditor;
            string filter = string.Format("{0} And FIsHeaderColumn = {1}", dsLayoutEditor.CreateCurrentFilterByParentRow(), isHeader ? 1 : 0);
            TreeListNode editorsNode = CreateTreeNode(layoutNode, title, NodeType.EditorCollection, dsLayout.CurrentRowView.Row, "LayoutPage");
            editorsNode.Tag = isHeader;
            var rows = new DataView(dsLayoutEditor.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView row in rows)
            {
                CreateTreeNode(editorsNode, NodeType.Editor, row.Row, "Editor");
            }
        }

        /// <summary>
        /// Adds one buffer-column page. Plain columns get a node captioned like "Qty(FQty)".
        /// Columns with FBufferRelationID are not shown one by one; the first such column of a
        /// relation creates that relation table's node, at that column's FOrder position.
        /// </summary>
        private void CreateBufferColumns(bool isHeader)
        {
            string title = isHeader ? TerminalResources.Txt_DetailHeaderColumnsCaption : TerminalResources.Txt_DetailBufferColumnsCaption;
            TreeListNode columnsNode = CreateTreeNode(rootNode, title, NodeType.BufferColumns, dsMaster.CurrentRowView.Row, "BufferTable");
            columnsNode.Tag = isHeader;
            string filter = string.Format("{0} And FIsHeaderColumn = {1}", dsBufferColumn.CreateCurrentFilterByParentRow(), isHeader ? 1 : 0);
            var rows = new DataView(dsBufferColumn.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView row in rows)
            {
                if (row["FBufferRelationID"] != DBNull.Value)
                {
                    //关联缓存表的列
                    var relationId = (Guid)row["FBufferRelationID"];
                    // Later columns of the same relation are skipped. If the relation table row is
                    // not found, those columns get no node at all.
                    if (!relationBufferTableNodes.ContainsKey(relationId))
                    {
                        //先查找表结构(父表)
                        int index = dsBufferRelationTable.Find("FRowID", relationId);
                        if (index >= 0)
                        {
                            //子表
                            DataRowView parentRow = dsBufferRelationTable.CurrentView[index];
                            TreeListNode parentNode = CreateTreeNode(columnsNode, CommonHelper.GetLocalName(parentRow), NodeType.RelationBufferColumns, parentRow.Row, "TableLink");
                            relationBufferTableNodes.Add(relationId, parentNode);
                        }
                    }
                }
                else
                {
                    CreateTreeNode(columnsNode, string.Format(string.Format("{0}({1})", CommonHelper.GetLocalName(row), row["FColumnName"])), NodeType.BufferColumn, row.Row, "Column");
                }
            }
        }

        /// <summary>
        /// Rebuilds the editor nodes of the current page from dsLayoutEditor.CurrentView, which
        /// OnUpdateDataSourcePosition has filtered by header flag. The current node must be an
        /// editor or an editor collection, otherwise node is null here.
        /// </summary>
        internal void RefrushLayoutEditorNodes()
        {
            TreeListNode node = GetLayoutEditorsNode(CurrentNode);
            node.Nodes.Clear();
            foreach (DataRowView row in dsLayoutEditor.CurrentView)
            {
                CreateTreeNode(node, NodeType.Editor, row.Row, "Editor");
            }
        }

        /// <summary>
        /// These keys are how frames reach the form and its data sources, so renaming a key means
        /// changing every frame that reads it.
        /// </summary>
        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);
            frame.Properties["SettingForm"] = this;
            frame.Properties["BufferColumn"] = dsBufferColumn;
            frame.Properties["BufferRelationColumn"] = dsBufferRelationTable;
            frame.Properties["BarcodeQuery"] = dsQuery;
            frame.Properties["BarcodeMapping"] = dsQueryMapping;
            frame.Properties["LayoutSource"] = dsLayout;
            frame.Properties["LayoutEditor"] = dsLayoutEditor;
            frame.Properties["BufferView"] = dsBufferView;

            frame.Properties["StoreQuery"] = dsStore;
            frame.Properties["StoreMapping"] = dsStoreMapping;
            frame.Properties["StoreColumn"] = dsStoreColumn;

            frame.Properties["RemotePrint"] = dsPrint;
            frame.Properties["PrintFilter"] = dsPrintFilter;
        }

        /// <summary>
        /// Only these node kinds open a frame. BufferColumns and Layout nodes have none registered
        /// here.
        /// </summary>
        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();
            RegisterFrameEditor(NodeType.Root, typeof(RootFrame));
            RegisterFrameEditor(NodeType.BufferColumn, typeof(BufferColumnFrame));
            RegisterFrameEditor(NodeType.RelationBufferColumns, typeof(BufferRelationColumnsFrame));
            RegisterFrameEditor(NodeType.BarcodeQuery, typeof(BarcodeQueryFrame));
            RegisterFrameEditor(NodeType.Editor, typeof (LayoutEditorFrame));
            RegisterFrameEditor(NodeType.EditorCollection, typeof(LayoutEditorCollectionFrame));
            RegisterFrameEditor(NodeType.BufferView, typeof(BufferViewFrame));
            RegisterFrameEditor(NodeType.MappingInfo, typeof(MappingInfoForm));
            RegisterFrameEditor(NodeType.StoreQuery, typeof(StoreQueryFrame));
            RegisterFrameEditor(NodeType.RemotePrint, typeof(RemotePrintFrame));
        }

        /// <summary>
        /// Discards the base groups and supplies the form's own four, added in the order move,
        /// append, delete, close.
        /// </summary>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            actionGroups.Clear();
            var appendGroup = new ActionInfoGroup
                        {
                            new ActionInfo("AppendBufferColumn", TerminalResources.Txt_AppendGeneralColumn, Resources.Simg_Column_Add, Shortcut.None, true),
                            new ActionInfo("AppendRelationTable", TerminalResources.Txt_AppendRelationTable, Resources.Simg_Table_Add, Shortcut.None, true),
                            new ActionInfo("AppendLayoutEditor", TerminalResources.Txt_AppendLayoutEditor, Resources.LogicalManagerForm_AddChild, Shortcut.None, true),
                            new ActionInfo("DeleteLayoutEditor", TerminalResources.Txt_RemoveLayoutEditor, Resources.LogicalManagerForm_RemoveChild, Shortcut.None, true),
                            new ActionInfo("EnabledRemotePrint", "启用远程打印", Resources.Simg_RemotePrint_Add, Shortcut.None, true),
                            new ActionInfo("DisableRemotePrint", "禁用远程打印", Resources.Simg_RemotePrint_Remove, Shortcut.None, true)
                        };
            var moveGroup = new ActionInfoGroup
                        {
                            new ActionInfo("MoveUp", Selvirio.UI.Properties.Resources.FunctionalTree_Up, Resources.Simg_Up, Shortcut.None, true),
                            new ActionInfo("MoveDown", Selvirio.UI.Properties.Resources.FunctionalTree_Down, Resources.Simg_Down, Shortcut.None, true)
                        };
            var deleteGroup = new ActionInfoGroup
                        {
                            new ActionInfo("DeleteBufferColumn", TerminalResources.Txt_BufferColumnDelete, Resources.Simg_Column_Delete, Shortcut.None, true),
                            new ActionInfo("DeleteRelationTable", TerminalResources.Txt_RemoveRelationTable, Resources.Simg_Table_Delete, Shortcut.None, true),
                            new ActionInfo("Save", Selvirio.UI.Properties.Resources.DocumentBase_Save, Resources.Common_Save, Shortcut.CtrlS, true),
                            new ActionInfo("Undo", Selvirio.UI.Properties.Resources.DocumentBase_Undo, Resources.Common_Undo, Shortcut.CtrlShiftZ, true)
                        };
            var closeGroup = new ActionInfoGroup
                        {
                            new ActionInfo("Close", Selvirio.UI.Properties.Resources.DocumentBase_Close, Resources.Common_Close, Shortcut.None, true)
                        };
            actionGroups.Add(moveGroup);
            actionGroups.Add(appendGroup);
            actionGroups.Add(deleteGroup);
            actionGroups.Add(closeGroup);
        }

        /// <summary>
        /// Editing actions need EditMode off and a fitting node kind, while Save and Undo need it
        /// on, so a pending edit blocks everything except saving or undoing. Keys not listed fall
        /// back to the base result.
        /// </summary>
        protected override bool OnCanUseAction(ActionInfo actionInfo)
        {
            NodeType type = (NodeType)CurrentNode["FType"];
            bool result = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "AppendBufferColumn":
                    return !EditMode && (type == NodeType.BufferColumn || type == NodeType.BufferColumns);
                case "DeleteBufferColumn":
                    return !EditMode && type == NodeType.BufferColumn;
                case "AppendRelationTable":
                    return !EditMode && (type == NodeType.BufferColumn || type == NodeType.BufferColumns);
                case "DeleteRelationTable":
                    return !EditMode && type == NodeType.RelationBufferColumns;
                case "MoveUp":
                    // Moving needs a sibling on that side, and applies only to kinds whose rows
                    // carry an FOrder that can be swapped.
                    return !EditMode && CurrentNode != null && CurrentNode.PrevNode != null && (type == NodeType.BufferColumn || type == NodeType.RelationBufferColumns || type == NodeType.Editor);
                case "MoveDown":
                    return !EditMode && CurrentNode != null && CurrentNode.NextNode != null && (type == NodeType.BufferColumn || type == NodeType.RelationBufferColumns || type == NodeType.Editor);
                case "AppendLayoutEditor":
                    return !EditMode && CurrentNode != null && (type == NodeType.EditorCollection || type == NodeType.Editor);
                case "DeleteLayoutEditor":
                    return !EditMode && CurrentNode != null && type == NodeType.Editor;
                case "EnabledRemotePrint":
                    return !EditMode && CurrentNode != null && type == NodeType.Root && dsPrint.CurrentRowView == null;
                case "DisableRemotePrint":
                    return !EditMode && CurrentNode != null && type == NodeType.RemotePrint;
                case "Save":
                case "Undo":
                    return EditMode;
                case "Close":
                    return !EditMode;
            }
            return result;
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler("AppendBufferColumn", OnAppendBufferColumn);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("AppendRelationTable", OnAppendRelationTable);
            RegisterActionHandler("MoveUp", OnMoveUp);
            RegisterActionHandler("MoveDown", OnMoveDown);
            RegisterActionHandler("AppendLayoutEditor", OnAppendLayoutEditor);
            RegisterActionHandler("DeleteLayoutEditor", OnDeleteLayoutEditor);
            RegisterActionHandler("DeleteBufferColumn", OnDeleteBufferColumn);
            RegisterActionHandler("DeleteRelationTable", OnDeleteRelationTable);

            RegisterActionHandler("EnabledRemotePrint", OnEnabledRemotePrint);
            RegisterActionHandler("DisableRemotePrint", OnDisableRemotePrint);
            RegisterActionHandler("Close", OnClose);
        }

        /// <summary>
        /// Asks for confirmation, deletes the print row, then moves focus to PreviousNode before
        /// removing the node so focus never rests on a deleted node.
        /// </summary>
        private void OnDisableRemotePrint(object sender, ActionEventArgs e)
        {
            if (!LtMessageBox.MessageQuestion("您确定要禁用远程打印功能吗?"))
            {
                return;
            }

            if (dsPrint.CurrentRowView != null)
            {
                dsPrint.DeleteCurrent();
            }
            //删除树节点
            var current = CurrentNode;
            treeList.FocusedNode = PreviousNode;
            treeList.DeleteNode(current);
        }

        /// <summary>
        /// Creates and accepts the print row first, because the new node binds to
        /// dsPrint.CurrentRowView.Row.
        /// </summary>
        private void OnEnabledRemotePrint(object sender, ActionEventArgs e)
        {
            dsPrint.AddNew().EndEdit();
            dsPrint.AcceptChanges(true);
            treeList.FocusedNode = CreateTreeNode(rootNode, "远程打印设置", NodeType.RemotePrint, dsPrint.CurrentRowView.Row, "RemotePrint");
        }

        private void OnClose(object sender, ActionEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// DeleteCurrent relies on OnUpdateDataSourcePosition having positioned
        /// dsBufferRelationTable on this node's row when the node was focused.
        /// </summary>
        private void OnDeleteRelationTable(object sender, ActionEventArgs e)
        {
            if (LtMessageBox.MessageQuestion("您确定要删除当前选定的关联数据表吗？"))
            {
                dsBufferRelationTable.DeleteCurrent();
                treeList.DeleteNode(CurrentNode);
            }
        }

        /// <summary>
        /// Deleting the current row raises BufferColumnTableRowDeleting, which cleans up mappings,
        /// editors and master references before AcceptChanges(true) runs.
        /// </summary>
        private void OnDeleteBufferColumn(object sender, ActionEventArgs e)
        {
            if (LtMessageBox.MessageQuestion("您确定要删除当前选定的缓存数据列吗？"))
            {
                dsBufferColumn.CurrentRowView.Delete();
                dsBufferColumn.AcceptChanges(true);
                treeList.DeleteNode(CurrentNode);
            }
        }

        /// <summary>
        /// Deletes the row held in the node's FObject, not the source's current position, then
        /// accepts the change.
        /// </summary>
        private void OnDeleteLayoutEditor(object sender, ActionEventArgs e)
        {
            if (LtMessageBox.MessageQuestion("您确定要删除当前选定的布局编辑器吗？"))
            {
                ((DataRow)CurrentNode["FObject"]).Delete();
                dsLayoutEditor.AcceptChanges(true);
                var current = CurrentNode;
                treeList.FocusedNode = PreviousNode;
                treeList.DeleteNode(current);
            }
        }

        /// <summary>
        /// The new editor takes its header flag from the page node's Tag. Turning EditMode on
        /// leaves only Save and Undo enabled until the frame's edits are kept or discarded.
        /// </summary>
        private void OnAppendLayoutEditor(object sender, ActionEventArgs e)
        {
            DataRowView row = dsLayoutEditor.AddNew();
            TreeListNode node = GetLayoutEditorsNode(CurrentNode);
            row["FIsHeaderColumn"] = node.Tag;
            treeList.FocusedNode = CreateTreeNode(node, NodeType.Editor, row.Row, "Editor");
            EditMode = true;
            ReBuildActions();
        }

        /// <summary>
        /// Copies a relation table's FOrder onto all of its buffer columns. For example, after the
        /// table moves to FOrder 5, each of its columns also gets 5, so CreateBufferColumns keeps
        /// them grouped at the table's position.
        /// </summary>
        private void UpdateRelationColumnsOrder(TreeListNode node)
        {
            if (node == null)
            {
                return;
            }
            if (!Equals(node["FType"], NodeType.RelationBufferColumns))
            {
                return;
            }
            DataRow row = (DataRow)node["FObject"];
            var rows = new DataView(dsBufferColumn.CurrentTable, string.Format("FBufferRelationID = '{0}'", row["FRowID"]), string.Empty, DataViewRowState.CurrentRows);
            foreach (DataRowView data in rows)
            {
                data["FOrder"] = row["FOrder"];
                data.EndEdit();
            }
        }

        /// <summary>
        /// After the base swap, each of the two nodes that is a relation table pushes its new order
        /// down to its columns. Other node kinds are ignored by UpdateRelationColumnsOrder.
        /// </summary>
        protected override void SwapNodeSort(TreeListNode node1, TreeListNode node2, string orderField)
        {
            base.SwapNodeSort(node1, node2, orderField);
            UpdateRelationColumnsOrder(node1);
            UpdateRelationColumnsOrder(node2);
        }

        /// <summary>
        /// The new order is accepted straight away through dsMaster.AcceptChanges(true), without
        /// entering EditMode or needing Save.
        /// </summary>
        private void OnMoveDown(object sender, ActionEventArgs e)
        {
            SwapNodeSort(CurrentNode, CurrentNode.NextVisibleNode, "FOrder");
            dsMaster.AcceptChanges(true);
            treeList.FocusedNode = CurrentNode.NextVisibleNode;
        }

        private void OnMoveUp(object sender, ActionEventArgs e)
        {
            SwapNodeSort(CurrentNode, CurrentNode.PrevVisibleNode, "FOrder");
            dsMaster.AcceptChanges(true);
            treeList.FocusedNode = CurrentNode.PrevVisibleNode;
        }

        /// <summary>
        /// The new row's FRowID is read right after AddNew, and the column filter is set to that id
        /// so the frame starts with this relation's columns, of which there are none yet. The
        /// header flag comes from the page node's Tag.
        /// </summary>
        private void OnAppendRelationTable(object sender, ActionEventArgs e)
        {
            DataRowView row = dsBufferRelationTable.AddNew();
            string filter = string.Format("FBufferRelationID = '{0}'", row["FRowID"]);
            dsBufferColumn.CurrentRowFilter = filter;
            TreeListNode node = GetBufferColumnsNode(CurrentNode);
            row["FIsHeaderColumn"] = node.Tag;
            treeList.FocusedNode = CreateTreeNode(node, NodeType.RelationBufferColumns, row.Row, "TableLink");
            EditMode = true;
            ReBuildActions();
        }

        /// <summary>
        /// Syncs data-source positions and filters with the focused node. Added or detached rows
        /// are skipped because they were just created and are already current.
        /// </summary>
        protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
            base.OnUpdateDataSourcePosition(curNode);
            DataRow data = curNode["FObject"] is DataRow ? (DataRow)curNode["FObject"] : null;
            if (data == null)
            {
                return;
            }
            if (data.RowState == DataRowState.Detached || data.RowState == DataRowState.Added)
            {
                return;
            }
            NodeType type = (NodeType)curNode["FType"];
            switch (type)
            {
                case NodeType.BufferColumn:
                    // The filter is reset to the settings row first, because a relation node may
                    // have narrowed it to one relation's columns and Find would then miss this
                    // column.
                    dsBufferColumn.CurrentRowFilter = dsBufferColumn.CreateCurrentFilterByParentRow();
                    int innerIndex = dsBufferColumn.Find("FRowID", data["FRowID"]);
                    if (innerIndex >= 0)
                    {
                        dsBufferColumn.Position = innerIndex;
                        break;
                    }
                    break;
                case NodeType.RelationBufferColumns:
                    string filter = string.Format("FBufferRelationID = '{0}'", data["FRowID"]);
                    // Narrows the columns to this relation so its frame lists only them, and
                    // positions the relation table for DeleteCurrent.
                    dsBufferColumn.CurrentRowFilter = filter;
                    int outterInex = dsBufferRelationTable.Find("FRowID", data["FRowID"]);
                    if (outterInex >= 0)
                    {
                        dsBufferRelationTable.Position = outterInex;
                    }
                    break;
                case
                        NodeType.EditorCollection:
                    string logicalFilter = string.Format("FIsHeaderColumn = {0}", Equals(CurrentNode.Tag, true) ? 1 : 0);
                    dsLayoutEditor.CurrentRowFilter = logicalFilter;
                    dsBufferColumn.CurrentRowFilter = logicalFilter;
                    break;
                case NodeType.BufferView:
                    // The buffer view works only with detail columns, so header columns are
                    // filtered out.
                    dsBufferColumn.CurrentRowFilter = "FIsHeaderColumn = 0";
                    break;
                default:
                    dsBufferColumn.CurrentRowFilter = dsBufferColumn.CreateCurrentFilterByParentRow();
                    dsLayoutEditor.CurrentRowFilter = dsLayoutEditor.CreateCurrentFilterByParentRow();
                    break;
            }
        }

        private void OnAppendBufferColumn(object sender, ActionEventArgs e)
        {
            // The filter is reset to the settings row before AddNew, so the new row is not hidden
            // by a filter left over from a relation node.
            dsBufferColumn.CurrentRowFilter = dsBufferColumn.CreateCurrentFilterByParentRow();
            DataRowView row = dsBufferColumn.AddNew();
            TreeListNode node = GetBufferColumnsNode(CurrentNode);
            row["FIsHeaderColumn"] = node.Tag;
            row["FCanBatchModifyInPackage"] = false;
            treeList.FocusedNode = CreateTreeNode(node, NodeType.BufferColumn, row.Row, "Column");
            EditMode = true;
            ReBuildActions();
        }

        /// <summary>
        /// Undo cancels the settings sources and the open frame. If the focused row was newly
        /// added, its node is removed after focus moves to the previous node.
        /// </summary>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            if (LtMessageBox.MessageQuestion(Selvirio.UI.Properties.Resources.DocumentBase_UndoMessage))
            {
                dsMaster.CancelChanges();
                if (CurrentFrame != null)
                {
                    CurrentFrame.CancelChanges();
                }
                dsMaster.CancelChanges();
                EditMode = false;
                if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
                {
                    TreeListNode node = CurrentNode;
                    treeList.FocusedNode = PreviousNode;
                    treeList.DeleteNode(node);
                }
                ReBuildActions();
            }
        }

        /// <summary>
        /// The frame's edits are accepted before the settings row. If either step throws, the
        /// message is shown and EditMode stays on, so Save and Undo remain available. The cursor is
        /// always restored.
        /// </summary>
        private void OnSave(object sender, ActionEventArgs e)
        {
            Cursor cursor = Cursor;
            try
            {
                Cursor = Cursors.AppStarting;
                CurrentFrame.AcceptChanges();
                dsMaster.AcceptChanges(true);
                EditMode = false;
                ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = cursor;
            }
        }
    }
}

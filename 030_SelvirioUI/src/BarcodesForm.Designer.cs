using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Data;
using Furious.Common;
using Furious;
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Selvirio.Common;
using Selvirio.Business;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionInfoGroup = Selvirio.Business.ActionInfoGroup;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;

namespace Selvirio.UI
{
    public partial class BarcodesForm : SdiTreeContainerForm
    {
        #region #2 属性

        protected enum TreeNodeType
        {
            /// <summary>
            /// 主节点
            /// </summary>
            MasterNode,
            /// <summary>
            /// 查询字段列表节点
            /// </summary>
            QueryColumnListNode,
            /// <summary>
            /// 存储设置节点
            /// </summary>
            StoreSettingNode,
            /// <summary>
            /// 历史条码节点
            /// </summary>
            StoreHistoryNode,
            /// <summary>
            /// 字段映射节点
            /// </summary>
            StoreMappingNode,
            /// <summary>
            /// 条码信息
            /// </summary>
            StoreBarcodeInfoNode
        }

        /// <summary>
        /// 当前树节点对象
        /// </summary>
        protected object CurrentNodeObject
        {
            get
            {
                return CurrentTreeNode["FObject"];
            }
        }

        /// <summary>
        /// 当前树节点对象
        /// </summary>
        protected DataRowView CurrentRowView
        {
            get
            {
                return CurrentNodeObject as DataRowView;
            }

        }

        /// <summary>
        /// 当前树节点行
        /// </summary>
        protected DataRow CurrentRow
        {
            get
            {
                if (CurrentRowView == null)
                    return null;

                return CurrentRowView.Row;
            }

        }

        /// <summary>
        /// 表头ID和关联表ID
        /// </summary>
        private Dictionary<Guid, object> FRelationTableIDDictionary = new Dictionary<Guid, object>();
        /// <summary>
        /// 表头ID和表名
        /// </summary>
        private Dictionary<Guid, object> FColumnNameDictionary = new Dictionary<Guid, object>();
        /// <summary>
        /// 查询报表数据源信息集合
        /// </summary>
        private Dictionary<Guid, Dictionary<Guid, Selvirio.Business.RecordInfo>> dsQueryMetaData = new Dictionary<Guid, Dictionary<Guid, Selvirio.Business.RecordInfo>>();
        /// <summary>
        ///存储报表数据源信息集合
        /// </summary>
        private Dictionary<Guid, Dictionary<Guid, Selvirio.Business.RecordInfo>> dsStoreMetaData = new Dictionary<Guid, Dictionary<Guid, Selvirio.Business.RecordInfo>>();

        internal TreeListNode CurrentTreeNode { get { return this.treeList.Selection[0]; } }

        protected BarcodesForm.TreeNodeType CurrentNodeType
        {
            get { return (BarcodesForm.TreeNodeType)this.CurrentTreeNode["FType"]; }
        }


        private readonly System.Guid functionalId;
        ActionInfo currentActionInfo;
        #endregion #2

        #region #3 构造函数及初始化相关

        public BarcodesForm(System.Guid functionalId, ActionInfo currentActionInfo)
        {
            this.functionalId = functionalId;
            this.currentActionInfo = currentActionInfo;
            this.InitializeComponent();
            this.Size = new System.Drawing.Size(1024, 576);
        }

        DataTable erpTable;
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            erpTable = this.DbSelvirio.ExecuteTable("Select * From V_Erp");
            dsQuerySourceMetaColumns.DbAccess = dsStoreSourceMetaColumns.DbAccess = dsMaster.DbAccess = this.DbSelvirio;
            dsMaster.SourceScript.WhereBase = string.Format("T_BarcodeSource.FFunctionalID='{0}'", functionalId);
            //新增时赋初值
            this.dsMaster.SourceEvents.RecordLoaded += new Furious.Data.SourceEventHandler(dsMaster_RecordLoaded);

            dsMaster.AddValidation("FQuerySourceID", OnMasterSaveValidation);
            dsMaster.AddValidation("FStoreSourceID", OnMasterSaveValidation);

            this.dsMaster.ReloadRecords();

            //赋值纠正
            RefrushStoreColumns();
            RefrushQueryColumns();
            DataTable d = DbSelvirio.ExecuteTable(string.Format("Select FRowID, FRelationTableID From T_Metadata_LogicalColumn"));
            DataTable f = DbSelvirio.ExecuteTable(string.Format("Select FRowID, FChsName,FColumnName From V_MetadataColumn"));
            FRelationTableIDDictionary.Clear();
            FColumnNameDictionary.Clear();
            foreach (DataRow dr in d.Rows)
            {
                FRelationTableIDDictionary.Add(new Guid(dr["FRowID"].ToString()), dr["FRelationTableID"]);
            }
            foreach (DataRow dr in f.Rows)
            {
                FColumnNameDictionary.Add(new Guid(dr["FRowID"].ToString()), dr["FColumnName"]);
            }
        }

        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();

            this.treeList.Nodes.Clear();

            //功能结构
            TreeListNode rootNode = this.treeList.AppendNode(new object[] { TreeNodeType.MasterNode, string.Format(Properties.Resources.BarcodeSource_SettingFormCaption, CommonHelper.GetLocalName(this.dsMaster.CurrentRowView)), this.dsMaster.CurrentRowView }, -1);
            rootNode.ImageIndex = rootNode.SelectImageIndex = GetImageIndex("Img_Root");

            //模块组织结构
            TreeListNode nodeQueryColumns = this.treeList.AppendNode(new object[] { TreeNodeType.QueryColumnListNode, Properties.Resources.BarcodeSource_NavTree_QueryColumns, this.dsMaster.CurrentRowView }, rootNode);
            nodeQueryColumns.ImageIndex = nodeQueryColumns.SelectImageIndex = GetImageIndex("Img_QuerySource");

            TreeListNode nodeStoreSetting = this.treeList.AppendNode(new object[] { TreeNodeType.StoreSettingNode, Properties.Resources.BarcodeSource_NavTree_StoreSetting, this.dsMaster.CurrentRowView }, rootNode);
            nodeStoreSetting.ImageIndex = nodeStoreSetting.SelectImageIndex = GetImageIndex("Img_StorageSource");

            TreeListNode nodeStoreMapping = this.treeList.AppendNode(new object[] { TreeNodeType.StoreMappingNode, "字段映射设置", this.dsMaster.CurrentRowView }, nodeStoreSetting);
            nodeStoreMapping.ImageIndex = nodeStoreMapping.SelectImageIndex = GetImageIndex("Img_Mapping");

            TreeListNode nodeStoreBarcodeInfo = this.treeList.AppendNode(new object[] { TreeNodeType.StoreBarcodeInfoNode, "条码详细信息设置", this.dsMaster.CurrentRowView }, nodeStoreSetting);
            nodeStoreBarcodeInfo.ImageIndex = nodeStoreBarcodeInfo.SelectImageIndex = GetImageIndex("Img_Details");

            TreeListNode nodeStoreHistoryNode = this.treeList.AppendNode(new object[] { TreeNodeType.StoreHistoryNode, "历史条码查询设置", this.dsMaster.CurrentRowView }, nodeStoreSetting);
            nodeStoreHistoryNode.ImageIndex = nodeStoreHistoryNode.SelectImageIndex = GetImageIndex("Img_History");

            this.treeList.ExpandAll();
        }

        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();

            RegisterFrameEditor(TreeNodeType.MasterNode, typeof(BarcodesFirstFrame));
            RegisterFrameEditor(TreeNodeType.QueryColumnListNode, typeof(BarcodesQueryColumnsFrame));
            RegisterFrameEditor(TreeNodeType.StoreSettingNode, typeof(BarcodesStoreColumnsFrame));
            RegisterFrameEditor(TreeNodeType.StoreMappingNode, typeof(BarcodesMappingFrame));
            RegisterFrameEditor(TreeNodeType.StoreBarcodeInfoNode, typeof(BarcodesInfoFrame));
            RegisterFrameEditor(TreeNodeType.StoreHistoryNode, typeof(BarcodesStoreHistoryFrame));
        }

        protected override void OnInitializationActionGroups(List<Selvirio.Business.ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);

            actionGroups.Clear();

            ActionInfoGroup group0 = new ActionInfoGroup()
										{
										    new ActionInfo("Save", Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save, System.Windows.Forms.Shortcut.CtrlS,true),
										    new ActionInfo("Undo", Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo, System.Windows.Forms.Shortcut.CtrlShiftZ,true),
										};

            ActionInfoGroup group1 = new ActionInfoGroup()
										{
										    new ActionInfo("Close", Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close, System.Windows.Forms.Shortcut.None,true)
										};

            actionGroups.Add(group0);
            actionGroups.Add(group1);
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();

            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Close", OnClose);
        }

        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);

            frame.Properties["dsMaster"] = this.dsMaster;

            frame.Properties["dsCopyMapping"] = this.dsCopyMapping;
            frame.Properties["dsProperyGroup"] = this.dsProperyGroup;
            frame.Properties["dsQueryColumn"] = this.dsQueryColumn;
            frame.Properties["dsStoreColumn"] = this.dsStoreColumn;
            frame.Properties["FunctionalRecord"] = this.currentActionInfo.Properties["CurrentRecord"];
            frame.Properties["FRelationTableIDDictionary"] = this.FRelationTableIDDictionary;
            frame.Properties["FColumnNameDictionary"] = this.FColumnNameDictionary;
            frame.Properties["dsQuerySourceMetaColumns"] = this.dsQuerySourceMetaColumns;
            frame.Properties["dsStoreSourceMetaColumns"] = this.dsStoreSourceMetaColumns;
            frame.Properties["Form"] = this;
        }
        #endregion #3

        #region #4 重写操作的方法
        protected override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool result = base.OnCanUseAction(actionInfo);

            switch (actionInfo.Key)
            {
                case "Save":
                case "Undo":
                    return this.EditMode;
                case "Close":
                    return !this.EditMode;
            }

            return result;
        }
        #endregion #4

        #region #5 加载数据

        void dsMaster_RecordLoaded(object sender, Furious.Data.SourceEventArgs e)
        {
            if (e.Source.CurrentView.Count != 0) return;

            DataRowView row = this.dsMaster.AddNew();
            row["FRowID"] = System.Guid.NewGuid();
            row["FFunctionalID"] = functionalId;
            row["FQuerySourceID"] = System.Guid.Empty;
            row["FStoreSourceID"] = System.Guid.Empty;
            row["FReportType"] = 0;

            IgnoreCaseHashtable record = DbSelvirio.ExecuteDbRecord("SELECT * FROM T_Functional WHERE FRowID='{0}'", functionalId);
            row["FChsName"] = record["FChsName"];
            row["FChtName"] = record["FChtName"];
            row["FEnName"] = record["FEnName"];
            row.EndEdit();
            this.dsMaster.AcceptChanges();
        }
        private void OnMasterSaveValidation(System.Data.DataColumn column, object value)
        {
            if (string.Equals(column.ColumnName, "FQuerySourceID", StringComparison.InvariantCultureIgnoreCase))
            {
                if ((Guid)value != System.Guid.Empty && value.Equals(dsMaster.CurrentRowView["FStoreSourceID"]))
                    throw new FuriousException(Properties.Resources.BarcodeSource_Info_SourceError);
            }
            else if (string.Equals(column.ColumnName, "FStoreSourceID", StringComparison.InvariantCultureIgnoreCase))
            {
                if ((Guid)value != System.Guid.Empty && value.Equals(dsMaster.CurrentRowView["FQuerySourceID"]))
                    throw new FuriousException(Properties.Resources.BarcodeSource_Info_SourceError);
            }
        }
        #endregion #5

        #region #7 处理动作
        protected void OnSave(object sender, ActionEventArgs e)
        {
            try
            {
                this.dsMaster.AcceptChanges(true);
                this.CurrentFrame.AcceptChanges();
                this.ReBuildActions();
            }
            catch (Exception err)
            {
                LtMessageBox.MessageError(err.Message);
            }
        }

        protected void OnUndo(object sender, ActionEventArgs e)
        {
            this.dsMaster.CancelChanges();
            this.CurrentFrame.CancelChanges();
            this.ReBuildActions();

            if (this.CurrentRow.RowState == System.Data.DataRowState.Detached
                || this.CurrentRow.RowState == System.Data.DataRowState.Added)
            {
                TreeListNode node = this.CurrentTreeNode;
                this.treeList.FocusedNode = this.PreviousNode;
                this.treeList.DeleteNode(node);
            }
        }

        protected void OnClose(object sender, ActionEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region #9 业务加载

        /// <summary>
        /// 加载查询元数据结构登记
        /// </summary>
        /// <param name="tableID"></param>
        /// <returns></returns>
        public Dictionary<Guid, Selvirio.Business.RecordInfo> LoadsQueryMetaData(System.Guid tableID)
        {
            Selvirio.Business.ISmartDbAccess smartDbAccess = this.ProxyFactory.ResolveProxy<Selvirio.Business.ISmartDbAccess>();
            if (dsQueryMetaData.ContainsKey(tableID))
                return dsQueryMetaData[tableID];

            System.String filter = this.ContainerAdapter.Resolve<Selvirio.Business.IHelper>().GetSupportOwnerFilter(erpTable, (System.Guid)((Furious.Common.IgnoreCaseHashtable)this.currentActionInfo.Properties["CurrentRecord"])["FOwnerID"], "FOwnerID");
            this.dsQuerySourceMetaColumns.SourceScript.WhereBase = string.Format("FTableID='{0}' And ({1})", tableID, filter.Replace("FOwnerID", "v1.FOwnerID"));
            this.dsQuerySourceMetaColumns.ReloadRecords();

            Selvirio.Business.Metadata.ISource source = smartDbAccess.CreateSource(tableID, (System.Guid)((Furious.Common.IgnoreCaseHashtable)this.currentActionInfo.Properties["CurrentRecord"])["FOwnerID"]);

            Dictionary<Guid, Selvirio.Business.RecordInfo> localMetaItems = new Dictionary<Guid, Selvirio.Business.RecordInfo>();


            Selvirio.Business.Metadata.IColumn currentColumn;
            foreach (DataRow dr in this.dsQuerySourceMetaColumns.CurrentTable.Rows)
            {
                currentColumn = source.FindColumn(new Guid(dr["FRowID"].ToString()));
                while (currentColumn.LinkColumn != null)
                {
                    currentColumn = currentColumn.LinkColumn;
                }
                if (dr["FRelationTableID"] == DBNull.Value)
                {
                    //更改默认列为表头
                    dr["FColumnName"] = currentColumn.Name;
                }
                localMetaItems.Add(new Guid(dr["FRowID"].ToString()), new Selvirio.Business.RecordInfo(dr));
            }

            dsQueryMetaData.Add(tableID, localMetaItems);
            return localMetaItems;

        }

        /// <summary>
        /// 加载存储元数据结构登记
        /// </summary>
        /// <param name="tableID"></param>
        /// <returns></returns>
        public Dictionary<Guid, Selvirio.Business.RecordInfo> LoadsStoreMetaData(System.Guid tableID)
        {
            Selvirio.Business.ISmartDbAccess smartDbAccess = this.ProxyFactory.ResolveProxy<Selvirio.Business.ISmartDbAccess>();
            if (dsStoreMetaData.ContainsKey(tableID))
                return dsStoreMetaData[tableID];

            System.String filter = this.ContainerAdapter.Resolve<Selvirio.Business.IHelper>().GetSupportOwnerFilter(erpTable, (System.Guid)((Furious.Common.IgnoreCaseHashtable)this.currentActionInfo.Properties["CurrentRecord"])["FOwnerID"], "FOwnerID");
            this.dsStoreSourceMetaColumns.SourceScript.WhereBase = string.Format("FTableID='{0}' And ({1})", tableID, filter.Replace("FOwnerID", "v1.FOwnerID"));
            this.dsStoreSourceMetaColumns.ReloadRecords();

            Selvirio.Business.Metadata.ISource source = smartDbAccess.CreateSource(tableID, (System.Guid)((Furious.Common.IgnoreCaseHashtable)this.currentActionInfo.Properties["CurrentRecord"])["FOwnerID"]);

            Dictionary<Guid, Selvirio.Business.RecordInfo> localMetaItems = new Dictionary<Guid, Selvirio.Business.RecordInfo>();


            Selvirio.Business.Metadata.IColumn currentColumn;
            foreach (DataRow dr in this.dsStoreSourceMetaColumns.CurrentTable.Rows)
            {
                currentColumn = source.FindColumn(new Guid(dr["FRowID"].ToString()));
                while (currentColumn.LinkColumn != null)
                {
                    currentColumn = currentColumn.LinkColumn;
                }
                if (dr["FRelationTableID"] == DBNull.Value)
                {
                    //更改默认列为表头
                    dr["FColumnName"] = currentColumn.Name;
                }
                localMetaItems.Add(new Guid(dr["FRowID"].ToString()), new Selvirio.Business.RecordInfo(dr));
            }
            dsStoreMetaData.Add(tableID, localMetaItems);
            return localMetaItems;
        }
        public void RefrushStoreColumns()
        {
            if (this.dsMaster.CurrentRowView["FStoreSourceID"] == System.DBNull.Value)
            {
                return;
            }
            var dic = LoadsStoreMetaData(new Guid(dsMaster.CurrentRowView["FStoreSourceID"].ToString()));
            foreach (DataRow dr in this.dsStoreColumn.CurrentTable.Rows)
            {
                dr["FColumnName"] = dic[new Guid(dr["FLinkColumnID"].ToString())]["FColumnName"];
            }
            this.dsStoreColumn.CurrentTable.AcceptChanges();
        }
        public void RefrushQueryColumns()
        {
            if (this.dsMaster.CurrentRowView["FQuerySourceID"] == DBNull.Value)
                return;

            var dic = LoadsQueryMetaData(new Guid(dsMaster.CurrentRowView["FQuerySourceID"].ToString()));
            foreach (DataRow dr in this.dsQueryColumn.CurrentTable.Rows)
            {
                dr["FColumnName"] = dic[new Guid(dr["FLinkColumnID"].ToString())]["FColumnName"];
            }
            this.dsQueryColumn.CurrentTable.AcceptChanges();
        }
        #endregion #9

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodesForm));
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsQueryColumn = new Furious.Data.SmartSource();
            this.smartColumn29 = new Furious.Data.SmartColumn();
            this.dsColumnFBarcodeSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.smartColumn30 = new Furious.Data.SmartColumn();
            this.smartColumn31 = new Furious.Data.SmartColumn();
            this.smartColumn32 = new Furious.Data.SmartColumn();
            this.smartColumn33 = new Furious.Data.SmartColumn();
            this.dsColumnFIsQueryColumn = new Furious.Data.SmartColumn();
            this.dsColumnFQueryOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            this.dsColumnFDisplayOrder = new Furious.Data.SmartColumn();
            this.smartColumn34 = new Furious.Data.SmartColumn();
            this.smartColumn35 = new Furious.Data.SmartColumn();
            this.smartColumn25 = new Furious.Data.SmartColumn();
            this.dsStoreColumn = new Furious.Data.SmartSource();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.dsColumnFPropertyGroupID = new Furious.Data.SmartColumn();
            this.smartColumn15 = new Furious.Data.SmartColumn();
            this.smartColumn23 = new Furious.Data.SmartColumn();
            this.smartColumn24 = new Furious.Data.SmartColumn();
            this.smartColumn36 = new Furious.Data.SmartColumn();
            this.smartColumn37 = new Furious.Data.SmartColumn();
            this.dsColumnFIsReadonly = new Furious.Data.SmartColumn();
            this.smartColumn38 = new Furious.Data.SmartColumn();
            this.smartColumn39 = new Furious.Data.SmartColumn();
            this.smartColumn40 = new Furious.Data.SmartColumn();
            this.smartColumn41 = new Furious.Data.SmartColumn();
            this.dsColumnFIsReportColumn = new Furious.Data.SmartColumn();
            this.dsColumnFReportOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsPropertyColumn = new Furious.Data.SmartColumn();
            this.dsColumnFPropertyOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsStoreColumn = new Furious.Data.SmartColumn();
            this.dsColumnFStoreOrder = new Furious.Data.SmartColumn();
            this.smartColumn42 = new Furious.Data.SmartColumn();
            this.smartColumn43 = new Furious.Data.SmartColumn();
            this.dsProperyGroup = new Furious.Data.SmartSource();
            this.smartColumn16 = new Furious.Data.SmartColumn();
            this.smartColumn17 = new Furious.Data.SmartColumn();
            this.smartColumn18 = new Furious.Data.SmartColumn();
            this.smartColumn19 = new Furious.Data.SmartColumn();
            this.smartColumn20 = new Furious.Data.SmartColumn();
            this.smartColumn44 = new Furious.Data.SmartColumn();
            this.dsCopyMapping = new Furious.Data.SmartSource();
            this.smartColumn21 = new Furious.Data.SmartColumn();
            this.smartColumn22 = new Furious.Data.SmartColumn();
            this.dsColumnFQueryColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFStoreColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFQueryColumnName = new Furious.Data.SmartColumn();
            this.dsColumnFQueryChsName = new Furious.Data.SmartColumn();
            this.dsColumnFQueryAlias = new Furious.Data.SmartColumn();
            this.dsColumnFStoreColumnName = new Furious.Data.SmartColumn();
            this.dsColumnFStoreChsName = new Furious.Data.SmartColumn();
            this.dsColumnFStoreAlias = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFQuerySourceID = new Furious.Data.SmartColumn();
            this.dsColumnFStoreSourceID = new Furious.Data.SmartColumn();
            this.smartColumn26 = new Furious.Data.SmartColumn();
            this.smartColumn27 = new Furious.Data.SmartColumn();
            this.smartColumn28 = new Furious.Data.SmartColumn();
            this.dsColumnFReportType = new Furious.Data.SmartColumn();
            this.dsColumnFCanAppendBarcodes = new Furious.Data.SmartColumn();
            this.dsQuerySourceMetaColumns = new Furious.Data.SmartSource();
            this.dsColumnColumnType = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFTableID = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFColumnName = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFFilter = new Furious.Data.SmartColumn();
            this.dsColumnFRelationTableID = new Furious.Data.SmartColumn();
            this.dsColumnFAlias = new Furious.Data.SmartColumn();
            this.dsStoreSourceMetaColumns = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQueryColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsStoreColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProperyGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCopyMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQuerySourceMetaColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsStoreSourceMetaColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            this.imageSmall.Images.SetKeyName(0, "Img_UnSelect");
            this.imageSmall.Images.SetKeyName(1, "Img_Select");
            this.imageSmall.Images.SetKeyName(2, "Img_Save");
            this.imageSmall.Images.SetKeyName(3, "Img_Undo");
            this.imageSmall.Images.SetKeyName(4, "Img_Down");
            this.imageSmall.Images.SetKeyName(5, "Img_Up");
            this.imageSmall.Images.SetKeyName(6, "Img_StorageSource");
            this.imageSmall.Images.SetKeyName(7, "Img_QuerySource");
            this.imageSmall.Images.SetKeyName(8, "Img_Root");
            this.imageSmall.Images.SetKeyName(9, "Img_Mapping");
            this.imageSmall.Images.SetKeyName(10, "Img_Details");
            this.imageSmall.Images.SetKeyName(11, "Img_History");
            // 
            // gpTree
            // 
            this.gpTree.ShowCaption = false;
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsQueryColumn);
            this.dsMaster.Childs.Add(this.dsStoreColumn);
            this.dsMaster.Childs.Add(this.dsProperyGroup);
            this.dsMaster.Childs.Add(this.dsCopyMapping);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn25,
            this.dsColumnFFunctionalID,
            this.dsColumnFQuerySourceID,
            this.dsColumnFStoreSourceID,
            this.smartColumn26,
            this.smartColumn27,
            this.smartColumn28,
            this.dsColumnFReportType,
            this.dsColumnFCanAppendBarcodes});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = null;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.smartColumn25);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsMaster.SourceScript"), null, null);
            this.dsMaster.TableCaption = "T_BarcodeSource";
            this.dsMaster.TableName = "T_BarcodeSource";
            // 
            // dsQueryColumn
            // 
            this.dsQueryColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn29,
            this.dsColumnFBarcodeSourceID,
            this.dsColumnFLinkColumnID,
            this.smartColumn30,
            this.smartColumn31,
            this.smartColumn32,
            this.smartColumn33,
            this.dsColumnFIsQueryColumn,
            this.dsColumnFQueryOrder,
            this.dsColumnFIsDisplayColumn,
            this.dsColumnFDisplayOrder,
            this.smartColumn34,
            this.smartColumn35});
            this.dsQueryColumn.Key = "dsQueryColumn";
            this.dsQueryColumn.OwnerControl = null;
            this.dsQueryColumn.ParentSource = this.dsMaster;
            this.dsQueryColumn.PrimaryColumns.Add(this.smartColumn29);
            this.dsQueryColumn.Relation.CurrentColumns.Add(this.dsColumnFBarcodeSourceID);
            this.dsQueryColumn.Relation.ParentColumns.Add(this.smartColumn25);
            this.dsQueryColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsQueryColumn.SourceScript"), null, "FDisplayOrder");
            this.dsQueryColumn.TableCaption = "T_BarcodeSource_QueryColumn";
            this.dsQueryColumn.TableName = "T_BarcodeSource_QueryColumn";
            // 
            // smartColumn29
            // 
            this.smartColumn29.FieldAlias = null;
            this.smartColumn29.FieldName = "FRowID";
            this.smartColumn29.FullName = "v1.FRowID";
            // 
            // dsColumnFBarcodeSourceID
            // 
            this.dsColumnFBarcodeSourceID.FieldAlias = null;
            this.dsColumnFBarcodeSourceID.FieldName = "FBarcodeSourceID";
            this.dsColumnFBarcodeSourceID.FullName = "FBarcodeSourceID";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "v1.FLinkColumnID";
            // 
            // smartColumn30
            // 
            this.smartColumn30.FieldAlias = null;
            this.smartColumn30.FieldName = "FChsName";
            this.smartColumn30.FullName = "v1.FChsName";
            // 
            // smartColumn31
            // 
            this.smartColumn31.FieldAlias = null;
            this.smartColumn31.FieldName = "FChtName";
            this.smartColumn31.FullName = "v1.FChtName";
            // 
            // smartColumn32
            // 
            this.smartColumn32.FieldAlias = null;
            this.smartColumn32.FieldName = "FEnName";
            this.smartColumn32.FullName = "v1.FEnName";
            // 
            // smartColumn33
            // 
            this.smartColumn33.FieldAlias = null;
            this.smartColumn33.FieldName = "FAlias";
            this.smartColumn33.FullName = "v1.FAlias";
            // 
            // dsColumnFIsQueryColumn
            // 
            this.dsColumnFIsQueryColumn.FieldAlias = null;
            this.dsColumnFIsQueryColumn.FieldName = "FIsQueryColumn";
            this.dsColumnFIsQueryColumn.FullName = "FIsQueryColumn";
            // 
            // dsColumnFQueryOrder
            // 
            this.dsColumnFQueryOrder.FieldAlias = null;
            this.dsColumnFQueryOrder.FieldName = "FQueryOrder";
            this.dsColumnFQueryOrder.FullName = "FQueryOrder";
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
            // smartColumn34
            // 
            this.smartColumn34.FieldAlias = null;
            this.smartColumn34.FieldName = "FColumnName";
            this.smartColumn34.FullName = "FColumnName";
            // 
            // smartColumn35
            // 
            this.smartColumn35.FieldAlias = null;
            this.smartColumn35.FieldName = "FRelationTableID";
            this.smartColumn35.FullName = "FRelationTableID";
            // 
            // smartColumn25
            // 
            this.smartColumn25.FieldAlias = "FRowID";
            this.smartColumn25.FieldName = "FRowID";
            this.smartColumn25.FullName = "T_BarcodeSource.FRowID";
            // 
            // dsStoreColumn
            // 
            this.dsStoreColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn13,
            this.smartColumn14,
            this.dsColumnFPropertyGroupID,
            this.smartColumn15,
            this.smartColumn23,
            this.smartColumn24,
            this.smartColumn36,
            this.smartColumn37,
            this.dsColumnFIsReadonly,
            this.smartColumn38,
            this.smartColumn39,
            this.smartColumn40,
            this.smartColumn41,
            this.dsColumnFIsReportColumn,
            this.dsColumnFReportOrder,
            this.dsColumnFIsPropertyColumn,
            this.dsColumnFPropertyOrder,
            this.dsColumnFIsStoreColumn,
            this.dsColumnFStoreOrder,
            this.smartColumn42,
            this.smartColumn43});
            this.dsStoreColumn.Key = "smartSource1";
            this.dsStoreColumn.OwnerControl = null;
            this.dsStoreColumn.ParentSource = this.dsMaster;
            this.dsStoreColumn.PrimaryColumns.Add(this.smartColumn13);
            this.dsStoreColumn.Relation.CurrentColumns.Add(this.smartColumn14);
            this.dsStoreColumn.Relation.ParentColumns.Add(this.smartColumn25);
            this.dsStoreColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsStoreColumn.SourceScript"), null, "FPropertyOrder");
            this.dsStoreColumn.TableCaption = "T_BarcodeSource_StoreColumn";
            this.dsStoreColumn.TableName = "T_BarcodeSource_StoreColumn";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = null;
            this.smartColumn13.FieldName = "FRowID";
            this.smartColumn13.FullName = "v1.FRowID";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FBarcodeSourceID";
            this.smartColumn14.FullName = "v1.FBarcodeSourceID";
            // 
            // dsColumnFPropertyGroupID
            // 
            this.dsColumnFPropertyGroupID.FieldAlias = null;
            this.dsColumnFPropertyGroupID.FieldName = "FPropertyGroupID";
            this.dsColumnFPropertyGroupID.FullName = "v1.FPropertyGroupID";
            // 
            // smartColumn15
            // 
            this.smartColumn15.FieldAlias = null;
            this.smartColumn15.FieldName = "FLinkColumnID";
            this.smartColumn15.FullName = "v1.FLinkColumnID";
            // 
            // smartColumn23
            // 
            this.smartColumn23.FieldAlias = null;
            this.smartColumn23.FieldName = "FChsName";
            this.smartColumn23.FullName = "v1.FChsName";
            // 
            // smartColumn24
            // 
            this.smartColumn24.FieldAlias = null;
            this.smartColumn24.FieldName = "FChtName";
            this.smartColumn24.FullName = "v1.FChtName";
            // 
            // smartColumn36
            // 
            this.smartColumn36.FieldAlias = null;
            this.smartColumn36.FieldName = "FEnName";
            this.smartColumn36.FullName = "v1.FEnName";
            // 
            // smartColumn37
            // 
            this.smartColumn37.FieldAlias = null;
            this.smartColumn37.FieldName = "FAlias";
            this.smartColumn37.FullName = "v1.FAlias";
            // 
            // dsColumnFIsReadonly
            // 
            this.dsColumnFIsReadonly.FieldAlias = null;
            this.dsColumnFIsReadonly.FieldName = "FIsReadonly";
            this.dsColumnFIsReadonly.FullName = "v1.FIsReadonly";
            // 
            // smartColumn38
            // 
            this.smartColumn38.FieldAlias = null;
            this.smartColumn38.FieldName = "FIsQueryColumn";
            this.smartColumn38.FullName = "v1.FIsQueryColumn";
            // 
            // smartColumn39
            // 
            this.smartColumn39.FieldAlias = null;
            this.smartColumn39.FieldName = "FQueryOrder";
            this.smartColumn39.FullName = "v1.FQueryOrder";
            // 
            // smartColumn40
            // 
            this.smartColumn40.FieldAlias = null;
            this.smartColumn40.FieldName = "FIsDisplayColumn";
            this.smartColumn40.FullName = "v1.FIsDisplayColumn";
            // 
            // smartColumn41
            // 
            this.smartColumn41.FieldAlias = null;
            this.smartColumn41.FieldName = "FDisplayOrder";
            this.smartColumn41.FullName = "v1.FDisplayOrder";
            // 
            // dsColumnFIsReportColumn
            // 
            this.dsColumnFIsReportColumn.FieldAlias = null;
            this.dsColumnFIsReportColumn.FieldName = "FIsReportColumn";
            this.dsColumnFIsReportColumn.FullName = "v1.FIsReportColumn";
            // 
            // dsColumnFReportOrder
            // 
            this.dsColumnFReportOrder.FieldAlias = null;
            this.dsColumnFReportOrder.FieldName = "FReportOrder";
            this.dsColumnFReportOrder.FullName = "v1.FReportOrder";
            // 
            // dsColumnFIsPropertyColumn
            // 
            this.dsColumnFIsPropertyColumn.FieldAlias = null;
            this.dsColumnFIsPropertyColumn.FieldName = "FIsPropertyColumn";
            this.dsColumnFIsPropertyColumn.FullName = "v1.FIsPropertyColumn";
            // 
            // dsColumnFPropertyOrder
            // 
            this.dsColumnFPropertyOrder.FieldAlias = null;
            this.dsColumnFPropertyOrder.FieldName = "FPropertyOrder";
            this.dsColumnFPropertyOrder.FullName = "v1.FPropertyOrder";
            // 
            // dsColumnFIsStoreColumn
            // 
            this.dsColumnFIsStoreColumn.FieldAlias = null;
            this.dsColumnFIsStoreColumn.FieldName = "FIsStoreColumn";
            this.dsColumnFIsStoreColumn.FullName = "v1.FIsStoreColumn";
            // 
            // dsColumnFStoreOrder
            // 
            this.dsColumnFStoreOrder.FieldAlias = null;
            this.dsColumnFStoreOrder.FieldName = "FStoreOrder";
            this.dsColumnFStoreOrder.FullName = "v1.FStoreOrder";
            // 
            // smartColumn42
            // 
            this.smartColumn42.FieldAlias = null;
            this.smartColumn42.FieldName = "FColumnName";
            this.smartColumn42.FullName = "v2.FColumnName";
            // 
            // smartColumn43
            // 
            this.smartColumn43.FieldAlias = null;
            this.smartColumn43.FieldName = "FRelationTableID";
            this.smartColumn43.FullName = "v3.FRelationTableID";
            // 
            // dsProperyGroup
            // 
            this.dsProperyGroup.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn16,
            this.smartColumn17,
            this.smartColumn18,
            this.smartColumn19,
            this.smartColumn20,
            this.smartColumn44});
            this.dsProperyGroup.Key = "smartSource1";
            this.dsProperyGroup.OwnerControl = null;
            this.dsProperyGroup.ParentSource = this.dsMaster;
            this.dsProperyGroup.PrimaryColumns.Add(this.smartColumn16);
            this.dsProperyGroup.Relation.CurrentColumns.Add(this.smartColumn17);
            this.dsProperyGroup.Relation.ParentColumns.Add(this.smartColumn25);
            this.dsProperyGroup.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FBarcodeSourceID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName" +
        "\r\n,FOrder\r\n  FROM T_BarcodeSource_ProperyGroup", null, "FOrder");
            this.dsProperyGroup.TableCaption = "T_BarcodeSource_ProperyGroup";
            this.dsProperyGroup.TableName = "T_BarcodeSource_ProperyGroup";
            // 
            // smartColumn16
            // 
            this.smartColumn16.FieldAlias = null;
            this.smartColumn16.FieldName = "FRowID";
            this.smartColumn16.FullName = "FRowID";
            // 
            // smartColumn17
            // 
            this.smartColumn17.FieldAlias = null;
            this.smartColumn17.FieldName = "FBarcodeSourceID";
            this.smartColumn17.FullName = "FBarcodeSourceID";
            // 
            // smartColumn18
            // 
            this.smartColumn18.FieldAlias = null;
            this.smartColumn18.FieldName = "FChsName";
            this.smartColumn18.FullName = "FChsName";
            // 
            // smartColumn19
            // 
            this.smartColumn19.FieldAlias = null;
            this.smartColumn19.FieldName = "FChtName";
            this.smartColumn19.FullName = "FChtName";
            // 
            // smartColumn20
            // 
            this.smartColumn20.FieldAlias = null;
            this.smartColumn20.FieldName = "FEnName";
            this.smartColumn20.FullName = "FEnName";
            // 
            // smartColumn44
            // 
            this.smartColumn44.FieldAlias = null;
            this.smartColumn44.FieldName = "FOrder";
            this.smartColumn44.FullName = "FOrder";
            // 
            // dsCopyMapping
            // 
            this.dsCopyMapping.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn21,
            this.smartColumn22,
            this.dsColumnFQueryColumnID,
            this.dsColumnFStoreColumnID,
            this.dsColumnFQueryColumnName,
            this.dsColumnFQueryChsName,
            this.dsColumnFQueryAlias,
            this.dsColumnFStoreColumnName,
            this.dsColumnFStoreChsName,
            this.dsColumnFStoreAlias});
            this.dsCopyMapping.Key = "smartSource1";
            this.dsCopyMapping.OwnerControl = null;
            this.dsCopyMapping.ParentSource = this.dsMaster;
            this.dsCopyMapping.PrimaryColumns.Add(this.smartColumn21);
            this.dsCopyMapping.Relation.CurrentColumns.Add(this.smartColumn22);
            this.dsCopyMapping.Relation.ParentColumns.Add(this.smartColumn25);
            this.dsCopyMapping.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsCopyMapping.SourceScript"), null, null);
            this.dsCopyMapping.TableCaption = "T_BarcodeSource_CopyMapping";
            this.dsCopyMapping.TableName = "T_BarcodeSource_CopyMapping";
            // 
            // smartColumn21
            // 
            this.smartColumn21.FieldAlias = null;
            this.smartColumn21.FieldName = "FRowID";
            this.smartColumn21.FullName = "v1.FRowID";
            // 
            // smartColumn22
            // 
            this.smartColumn22.FieldAlias = null;
            this.smartColumn22.FieldName = "FBarcodeSourceID";
            this.smartColumn22.FullName = "v1.FBarcodeSourceID";
            // 
            // dsColumnFQueryColumnID
            // 
            this.dsColumnFQueryColumnID.FieldAlias = null;
            this.dsColumnFQueryColumnID.FieldName = "FQueryColumnID";
            this.dsColumnFQueryColumnID.FullName = "v1.FQueryColumnID";
            // 
            // dsColumnFStoreColumnID
            // 
            this.dsColumnFStoreColumnID.FieldAlias = null;
            this.dsColumnFStoreColumnID.FieldName = "FStoreColumnID";
            this.dsColumnFStoreColumnID.FullName = "v1.FStoreColumnID";
            // 
            // dsColumnFQueryColumnName
            // 
            this.dsColumnFQueryColumnName.FieldAlias = "FQueryColumnName";
            this.dsColumnFQueryColumnName.FieldName = "FQueryColumnName";
            this.dsColumnFQueryColumnName.FullName = "v4.FColumnName";
            // 
            // dsColumnFQueryChsName
            // 
            this.dsColumnFQueryChsName.FieldAlias = "FQueryChsName";
            this.dsColumnFQueryChsName.FieldName = "FQueryChsName";
            this.dsColumnFQueryChsName.FullName = "v4.FChsName";
            // 
            // dsColumnFQueryAlias
            // 
            this.dsColumnFQueryAlias.FieldAlias = "FQueryAlias";
            this.dsColumnFQueryAlias.FieldName = "FQueryAlias";
            this.dsColumnFQueryAlias.FullName = "v2.FAliasasFQueryAli";
            // 
            // dsColumnFStoreColumnName
            // 
            this.dsColumnFStoreColumnName.FieldAlias = "FStoreColumnName";
            this.dsColumnFStoreColumnName.FieldName = "FStoreColumnName";
            this.dsColumnFStoreColumnName.FullName = "v5.FColumnName";
            // 
            // dsColumnFStoreChsName
            // 
            this.dsColumnFStoreChsName.FieldAlias = "FStoreChsName";
            this.dsColumnFStoreChsName.FieldName = "FStoreChsName";
            this.dsColumnFStoreChsName.FullName = "v5.FChsName";
            // 
            // dsColumnFStoreAlias
            // 
            this.dsColumnFStoreAlias.FieldAlias = "FStoreAlias";
            this.dsColumnFStoreAlias.FieldName = "FStoreAlias";
            this.dsColumnFStoreAlias.FullName = "v3.FAliasasFStoreAli";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFQuerySourceID
            // 
            this.dsColumnFQuerySourceID.FieldAlias = null;
            this.dsColumnFQuerySourceID.FieldName = "FQuerySourceID";
            this.dsColumnFQuerySourceID.FullName = "FQuerySourceID";
            // 
            // dsColumnFStoreSourceID
            // 
            this.dsColumnFStoreSourceID.FieldAlias = null;
            this.dsColumnFStoreSourceID.FieldName = "FStoreSourceID";
            this.dsColumnFStoreSourceID.FullName = "FStoreSourceID";
            // 
            // smartColumn26
            // 
            this.smartColumn26.FieldAlias = null;
            this.smartColumn26.FieldName = "FChsName";
            this.smartColumn26.FullName = "FChsName";
            // 
            // smartColumn27
            // 
            this.smartColumn27.FieldAlias = null;
            this.smartColumn27.FieldName = "FChtName";
            this.smartColumn27.FullName = "FChtName";
            // 
            // smartColumn28
            // 
            this.smartColumn28.FieldAlias = null;
            this.smartColumn28.FieldName = "FEnName";
            this.smartColumn28.FullName = "FEnName";
            // 
            // dsColumnFReportType
            // 
            this.dsColumnFReportType.FieldAlias = null;
            this.dsColumnFReportType.FieldName = "FReportType";
            this.dsColumnFReportType.FullName = "FReportType";
            // 
            // dsColumnFCanAppendBarcodes
            // 
            this.dsColumnFCanAppendBarcodes.FieldAlias = null;
            this.dsColumnFCanAppendBarcodes.FieldName = "FCanAppendBarcodes";
            this.dsColumnFCanAppendBarcodes.FullName = "FCanAppendBarcodes";
            // 
            // dsQuerySourceMetaColumns
            // 
            this.dsQuerySourceMetaColumns.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnColumnType,
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFTableID,
            this.dsColumnFOrder,
            this.dsColumnFColumnName,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFFilter,
            this.dsColumnFRelationTableID,
            this.dsColumnFAlias});
            this.dsQuerySourceMetaColumns.Key = "dsQuerySourceMetaColumns";
            this.dsQuerySourceMetaColumns.OwnerControl = null;
            this.dsQuerySourceMetaColumns.ParentSource = null;
            this.dsQuerySourceMetaColumns.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsQuerySourceMetaColumns.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsQuerySourceMetaColumns.SourceScript"), null, "v1.FOrder");
            this.dsQuerySourceMetaColumns.TableCaption = "V_MetadataColumn";
            this.dsQuerySourceMetaColumns.TableName = "V_MetadataColumn";
            // 
            // dsColumnColumnType
            // 
            this.dsColumnColumnType.FieldAlias = null;
            this.dsColumnColumnType.FieldName = "ColumnType";
            this.dsColumnColumnType.FullName = "v1.ColumnType";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "v1.FRowID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "v1.FOwnerID";
            // 
            // dsColumnFTableID
            // 
            this.dsColumnFTableID.FieldAlias = null;
            this.dsColumnFTableID.FieldName = "FTableID";
            this.dsColumnFTableID.FullName = "v1.FTableID";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "v1.FOrder";
            // 
            // dsColumnFColumnName
            // 
            this.dsColumnFColumnName.FieldAlias = null;
            this.dsColumnFColumnName.FieldName = "FColumnName";
            this.dsColumnFColumnName.FullName = "v1.FColumnName";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "v1.FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "v1.FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "v1.FEnName";
            // 
            // dsColumnFFilter
            // 
            this.dsColumnFFilter.FieldAlias = null;
            this.dsColumnFFilter.FieldName = "FFilter";
            this.dsColumnFFilter.FullName = "v1.FFilter";
            // 
            // dsColumnFRelationTableID
            // 
            this.dsColumnFRelationTableID.FieldAlias = null;
            this.dsColumnFRelationTableID.FieldName = "FRelationTableID";
            this.dsColumnFRelationTableID.FullName = "v2.FRelationTableID";
            // 
            // dsColumnFAlias
            // 
            this.dsColumnFAlias.FieldAlias = null;
            this.dsColumnFAlias.FieldName = "FAlias";
            this.dsColumnFAlias.FullName = "v2.FAlias";
            // 
            // dsStoreSourceMetaColumns
            // 
            this.dsStoreSourceMetaColumns.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8,
            this.smartColumn9,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12});
            this.dsStoreSourceMetaColumns.Key = "dsStoreSourceMetaColumns";
            this.dsStoreSourceMetaColumns.OwnerControl = null;
            this.dsStoreSourceMetaColumns.ParentSource = null;
            this.dsStoreSourceMetaColumns.PrimaryColumns.Add(this.smartColumn2);
            this.dsStoreSourceMetaColumns.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsStoreSourceMetaColumns.SourceScript"), null, "V1.FOrder");
            this.dsStoreSourceMetaColumns.TableCaption = "V_MetadataColumn";
            this.dsStoreSourceMetaColumns.TableName = "V_MetadataColumn";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "ColumnType";
            this.smartColumn1.FullName = "v1.ColumnType";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FRowID";
            this.smartColumn2.FullName = "v1.FRowID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FOwnerID";
            this.smartColumn3.FullName = "v1.FOwnerID";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FTableID";
            this.smartColumn4.FullName = "v1.FTableID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FOrder";
            this.smartColumn5.FullName = "v1.FOrder";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FColumnName";
            this.smartColumn6.FullName = "v1.FColumnName";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FChsName";
            this.smartColumn7.FullName = "v1.FChsName";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FChtName";
            this.smartColumn8.FullName = "v1.FChtName";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FEnName";
            this.smartColumn9.FullName = "v1.FEnName";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldName = "FFilter";
            this.smartColumn10.FullName = "v1.FFilter";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FRelationTableID";
            this.smartColumn11.FullName = "v2.FRelationTableID";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldName = "FAlias";
            this.smartColumn12.FullName = "v2.FAlias";
            // 
            // BarcodesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 400);
            this.Name = "BarcodesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "条形码标签打印功能设置";
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQueryColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsStoreColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProperyGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCopyMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQuerySourceMetaColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsStoreSourceMetaColumns)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region #6 数据定义
        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartSource dsQueryColumn;
        private Furious.Data.SmartSource dsStoreColumn;
        private Furious.Data.SmartSource dsProperyGroup;
        private Furious.Data.SmartSource dsCopyMapping;
        private Furious.Data.SmartSource dsQuerySourceMetaColumns;
        private Furious.Data.SmartColumn dsColumnColumnType;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFTableID;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private Furious.Data.SmartColumn dsColumnFColumnName;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFFilter;
        private Furious.Data.SmartColumn dsColumnFRelationTableID;
        private Furious.Data.SmartColumn dsColumnFAlias;
        private Furious.Data.SmartSource dsStoreSourceMetaColumns;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn smartColumn11;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn smartColumn29;
        private Furious.Data.SmartColumn dsColumnFBarcodeSourceID;
        private Furious.Data.SmartColumn dsColumnFLinkColumnID;
        private Furious.Data.SmartColumn smartColumn30;
        private Furious.Data.SmartColumn smartColumn31;
        private Furious.Data.SmartColumn smartColumn32;
        private Furious.Data.SmartColumn smartColumn33;
        private Furious.Data.SmartColumn dsColumnFIsQueryColumn;
        private Furious.Data.SmartColumn dsColumnFQueryOrder;
        private Furious.Data.SmartColumn dsColumnFIsDisplayColumn;
        private Furious.Data.SmartColumn dsColumnFDisplayOrder;
        private Furious.Data.SmartColumn smartColumn34;
        private Furious.Data.SmartColumn smartColumn35;
        private Furious.Data.SmartColumn smartColumn25;
        private Furious.Data.SmartColumn smartColumn13;
        private Furious.Data.SmartColumn smartColumn14;
        private Furious.Data.SmartColumn dsColumnFPropertyGroupID;
        private Furious.Data.SmartColumn smartColumn15;
        private Furious.Data.SmartColumn smartColumn23;
        private Furious.Data.SmartColumn smartColumn24;
        private Furious.Data.SmartColumn smartColumn36;
        private Furious.Data.SmartColumn smartColumn37;
        private Furious.Data.SmartColumn dsColumnFIsReadonly;
        private Furious.Data.SmartColumn smartColumn38;
        private Furious.Data.SmartColumn smartColumn39;
        private Furious.Data.SmartColumn smartColumn40;
        private Furious.Data.SmartColumn smartColumn41;
        private Furious.Data.SmartColumn dsColumnFIsReportColumn;
        private Furious.Data.SmartColumn dsColumnFReportOrder;
        private Furious.Data.SmartColumn dsColumnFIsPropertyColumn;
        private Furious.Data.SmartColumn dsColumnFPropertyOrder;
        private Furious.Data.SmartColumn dsColumnFIsStoreColumn;
        private Furious.Data.SmartColumn dsColumnFStoreOrder;
        private Furious.Data.SmartColumn smartColumn42;
        private Furious.Data.SmartColumn smartColumn43;
        private Furious.Data.SmartColumn smartColumn16;
        private Furious.Data.SmartColumn smartColumn17;
        private Furious.Data.SmartColumn smartColumn18;
        private Furious.Data.SmartColumn smartColumn19;
        private Furious.Data.SmartColumn smartColumn20;
        private Furious.Data.SmartColumn smartColumn44;
        private Furious.Data.SmartColumn smartColumn21;
        private Furious.Data.SmartColumn smartColumn22;
        private Furious.Data.SmartColumn dsColumnFQueryColumnID;
        private Furious.Data.SmartColumn dsColumnFStoreColumnID;
        private Furious.Data.SmartColumn dsColumnFQueryColumnName;
        private Furious.Data.SmartColumn dsColumnFQueryChsName;
        private Furious.Data.SmartColumn dsColumnFQueryAlias;
        private Furious.Data.SmartColumn dsColumnFStoreColumnName;
        private Furious.Data.SmartColumn dsColumnFStoreChsName;
        private Furious.Data.SmartColumn dsColumnFStoreAlias;
        private Furious.Data.SmartColumn dsColumnFFunctionalID;
        private Furious.Data.SmartColumn dsColumnFQuerySourceID;
        private Furious.Data.SmartColumn dsColumnFStoreSourceID;
        private Furious.Data.SmartColumn smartColumn26;
        private Furious.Data.SmartColumn smartColumn27;
        private Furious.Data.SmartColumn smartColumn28;
        private Furious.Data.SmartColumn dsColumnFReportType;
        private Furious.Data.SmartColumn dsColumnFCanAppendBarcodes;
        #endregion #6
    }
}

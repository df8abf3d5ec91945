namespace Selvirio.UI
{
    partial class LogicalTableForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colObject;
        private Furious.Data.SmartSource dsErp;
        private Furious.Data.SmartColumn dsColumnFErpType;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFParentErpID;
        private Furious.Data.SmartColumn dsColumnFName;
        private Furious.Data.SmartColumn dsColumnFAdapterID;
        private Furious.Data.SmartSource dsCatalog;
        private Furious.Data.SmartSource dsLogicalSource;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFCatalogID;
        private Furious.Data.SmartColumn dsColumnFPrimaryTableID;
        private Furious.Data.SmartColumn dsColumnFAlias;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartSource dsLogicalColumn;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn dsColumnFLogicalTableID;
        private Furious.Data.SmartColumn dsColumnFRelationTableID;
        private Furious.Data.SmartColumn dsColumnFLinkColumnID;
        private Furious.Data.SmartColumn dsColumnFColumnAlias;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn smartColumn11;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn smartColumn13;
        private Furious.Data.SmartSource dsTableRelation;
        private Furious.Data.SmartColumn smartColumn14;
        private Furious.Data.SmartColumn smartColumn15;
        private Furious.Data.SmartColumn smartColumn16;
        private Furious.Data.SmartColumn smartColumn17;
        private Furious.Data.SmartColumn dsColumnFForeignTableID;
        private Furious.Data.SmartSource dsColumnRelation;
        private Furious.Data.SmartColumn smartColumn18;
        private Furious.Data.SmartColumn dsColumnFTableRelationID;
        private Furious.Data.SmartColumn dsColumnFPrimaryColumnID;
        private Furious.Data.SmartColumn dsColumnFForeignColumnID;
        private Furious.Data.SmartColumn smartColumn19;
        private Furious.Data.SmartColumn smartColumn20;
        private Furious.Data.SmartColumn smartColumn21;
        private Furious.Data.SmartColumn smartColumn23;
        private Furious.Data.SmartColumn dsColumnFTableChsName;
        private Furious.Data.SmartColumn dsColumnFTableChtName;
        private Furious.Data.SmartColumn dsColumnFTableEnName;
        private Furious.Data.SmartColumn dsColumnFFilter;
        private Furious.Data.SmartColumn dsColumnFCanDisplayOnLookup;
        private Furious.Data.SmartColumn dsColumnFCanSearchOnLookup;
        public DevExpress.Utils.ImageCollection imageSmall;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicalTableForm));
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dsErp = new Furious.Data.SmartSource();
            this.dsColumnFErpType = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFParentErpID = new Furious.Data.SmartColumn();
            this.dsColumnFName = new Furious.Data.SmartColumn();
            this.dsColumnFAdapterID = new Furious.Data.SmartColumn();
            this.dsCatalog = new Furious.Data.SmartSource();
            this.dsLogicalSource = new Furious.Data.SmartSource();
            this.dsLogicalColumn = new Furious.Data.SmartSource();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.dsColumnFLogicalTableID = new Furious.Data.SmartColumn();
            this.dsColumnFRelationTableID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFColumnAlias = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.smartColumn23 = new Furious.Data.SmartColumn();
            this.dsColumnFFilter = new Furious.Data.SmartColumn();
            this.dsColumnFCanDisplayOnLookup = new Furious.Data.SmartColumn();
            this.dsColumnFCanSearchOnLookup = new Furious.Data.SmartColumn();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.dsColumnFTableChsName = new Furious.Data.SmartColumn();
            this.dsColumnFTableChtName = new Furious.Data.SmartColumn();
            this.dsColumnFTableEnName = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsTableRelation = new Furious.Data.SmartSource();
            this.dsColumnRelation = new Furious.Data.SmartSource();
            this.smartColumn18 = new Furious.Data.SmartColumn();
            this.dsColumnFTableRelationID = new Furious.Data.SmartColumn();
            this.dsColumnFPrimaryColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFForeignColumnID = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.smartColumn15 = new Furious.Data.SmartColumn();
            this.smartColumn16 = new Furious.Data.SmartColumn();
            this.smartColumn17 = new Furious.Data.SmartColumn();
            this.dsColumnFForeignTableID = new Furious.Data.SmartColumn();
            this.smartColumn19 = new Furious.Data.SmartColumn();
            this.smartColumn20 = new Furious.Data.SmartColumn();
            this.smartColumn21 = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFCatalogID = new Furious.Data.SmartColumn();
            this.dsColumnFPrimaryTableID = new Furious.Data.SmartColumn();
            this.dsColumnFAlias = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCatalog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLogicalSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLogicalColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTableRelation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumnRelation)).BeginInit();
            this.SuspendLayout();
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl.Name = "splitContainerControl";
            this.splitContainerControl.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl.Panel1.Text = "Panel1";
            this.splitContainerControl.Panel2.Text = "Panel2";
            this.splitContainerControl.Size = new System.Drawing.Size(638, 432);
            this.splitContainerControl.SplitterPosition = 179;
            this.splitContainerControl.TabIndex = 2;
            this.splitContainerControl.Text = "splitContainerControl1";
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colType,
            this.colCaption,
            this.colObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            null,
            "系统功能清单",
            null}, -1);
            this.treeList.AppendNode(new object[] {
            null,
            "条形码基础设置",
            null}, 0);
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(179, 432);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeListFocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.TreeListBeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.TreeListBeforeFocusNode);
            // 
            // colType
            // 
            this.colType.Caption = "节点类型";
            this.colType.FieldName = "FType";
            this.colType.Name = "colType";
            // 
            // colCaption
            // 
            this.colCaption.Caption = "节点名称";
            this.colCaption.FieldName = "FCaption";
            this.colCaption.MinWidth = 55;
            this.colCaption.Name = "colCaption";
            this.colCaption.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 0;
            // 
            // colObject
            // 
            this.colObject.Caption = "节点数据";
            this.colObject.FieldName = "FObject";
            this.colObject.Name = "colObject";
            // 
            // dsErp
            // 
            this.dsErp.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFErpType,
            this.dsColumnFRowID,
            this.dsColumnFParentErpID,
            this.dsColumnFName,
            this.dsColumnFAdapterID});
            this.dsErp.IsOffline = true;
            this.dsErp.Key = "dsErp";
            this.dsErp.OwnerControl = null;
            this.dsErp.ParentSource = null;
            this.dsErp.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsErp.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FErpType,\r\n  FRowID,\r\n  FParentErpID,\r\n  FName,\r\n  FAdapterID\r\nFROM \r\n  V_Erp", null, null);
            this.dsErp.TableCaption = null;
            this.dsErp.TableName = "V_Erp";
            // 
            // dsColumnFErpType
            // 
            this.dsColumnFErpType.FieldAlias = null;
            this.dsColumnFErpType.FieldName = "FErpType";
            this.dsColumnFErpType.FullName = "FErpType";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFParentErpID
            // 
            this.dsColumnFParentErpID.FieldAlias = null;
            this.dsColumnFParentErpID.FieldName = "FParentErpID";
            this.dsColumnFParentErpID.FullName = "FParentErpID";
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.FieldAlias = null;
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "FName";
            // 
            // dsColumnFAdapterID
            // 
            this.dsColumnFAdapterID.FieldAlias = null;
            this.dsColumnFAdapterID.FieldName = "FAdapterID";
            this.dsColumnFAdapterID.FullName = "FAdapterID";
            // 
            // dsCatalog
            // 
            this.dsCatalog.Childs.Add(this.dsLogicalSource);
            this.dsCatalog.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFOrder,
            this.dsColumnFVersionID});
            this.dsCatalog.Key = "dsCatalog";
            this.dsCatalog.OwnerControl = this;
            this.dsCatalog.ParentSource = null;
            this.dsCatalog.PrimaryColumns.Add(this.smartColumn1);
            this.dsCatalog.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FOrder,\r\n  FVersionID\r\nFROM \r\n  T_Metadata_Catalog", "", "FOrder");
            this.dsCatalog.TableCaption = "元数据分类";
            this.dsCatalog.TableName = "T_Metadata_Catalog";
            // 
            // dsLogicalSource
            // 
            this.dsLogicalSource.Childs.Add(this.dsLogicalColumn);
            this.dsLogicalSource.Childs.Add(this.dsTableRelation);
            this.dsLogicalSource.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn2,
            this.dsColumnFOwnerID,
            this.dsColumnFCatalogID,
            this.dsColumnFPrimaryTableID,
            this.dsColumnFAlias,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn7,
            this.smartColumn6});
            this.dsLogicalSource.Fill = Furious.Data.FillMode.All;
            this.dsLogicalSource.Key = "dsLogicalSource";
            this.dsLogicalSource.OwnerControl = this;
            this.dsLogicalSource.ParentSource = this.dsCatalog;
            this.dsLogicalSource.PrimaryColumns.Add(this.smartColumn2);
            this.dsLogicalSource.Relation.CurrentColumns.Add(this.dsColumnFCatalogID);
            this.dsLogicalSource.Relation.ParentColumns.Add(this.smartColumn1);
            this.dsLogicalSource.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FOwnerID,\r\n  FCatalogID,\r\n  FPrimaryTableID,\r\n  FAlias,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FOrder,\r\n  FVersionID\r\nFROM \r\n  T_Metadata_LogicalTable", null, "FOrder");
            this.dsLogicalSource.TableCaption = "逻辑数据源";
            this.dsLogicalSource.TableName = "T_Metadata_LogicalTable";
            // 
            // dsLogicalColumn
            // 
            this.dsLogicalColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn8,
            this.smartColumn9,
            this.dsColumnFLogicalTableID,
            this.dsColumnFRelationTableID,
            this.dsColumnFLinkColumnID,
            this.dsColumnFColumnAlias,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12,
            this.smartColumn23,
            this.dsColumnFFilter,
            this.dsColumnFCanDisplayOnLookup,
            this.dsColumnFCanSearchOnLookup,
            this.smartColumn13,
            this.dsColumnFTableChsName,
            this.dsColumnFTableChtName,
            this.dsColumnFTableEnName});
            this.dsLogicalColumn.Key = "dsLogicalColumn";
            this.dsLogicalColumn.OwnerControl = this;
            this.dsLogicalColumn.ParentSource = this.dsLogicalSource;
            this.dsLogicalColumn.PrimaryColumns.Add(this.smartColumn8);
            this.dsLogicalColumn.Relation.CurrentColumns.Add(this.dsColumnFLogicalTableID);
            this.dsLogicalColumn.Relation.ParentColumns.Add(this.smartColumn2);
            this.dsLogicalColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsLogicalColumn.SourceScript"), null, "T_Metadata_LogicalColumn.FOrder");
            this.dsLogicalColumn.TableCaption = "逻辑数据列";
            this.dsLogicalColumn.TableName = "T_Metadata_LogicalColumn";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FRowID";
            this.smartColumn8.FullName = "FRowID";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FOwnerID";
            this.smartColumn9.FullName = "FOwnerID";
            // 
            // dsColumnFLogicalTableID
            // 
            this.dsColumnFLogicalTableID.FieldAlias = null;
            this.dsColumnFLogicalTableID.FieldName = "FLogicalTableID";
            this.dsColumnFLogicalTableID.FullName = "FLogicalTableID";
            // 
            // dsColumnFRelationTableID
            // 
            this.dsColumnFRelationTableID.FieldAlias = null;
            this.dsColumnFRelationTableID.FieldName = "FRelationTableID";
            this.dsColumnFRelationTableID.FullName = "FRelationTableID";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
            // 
            // dsColumnFColumnAlias
            // 
            this.dsColumnFColumnAlias.FieldAlias = null;
            this.dsColumnFColumnAlias.FieldCaption = "数据列别名";
            this.dsColumnFColumnAlias.FieldName = "FAlias";
            this.dsColumnFColumnAlias.FullName = "FAlias";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldCaption = "数据列名称";
            this.smartColumn10.FieldName = "FChsName";
            this.smartColumn10.FullName = "FChsName";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FChtName";
            this.smartColumn11.FullName = "FChtName";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldName = "FEnName";
            this.smartColumn12.FullName = "FEnName";
            // 
            // smartColumn23
            // 
            this.smartColumn23.FieldAlias = null;
            this.smartColumn23.FieldName = "FOrder";
            this.smartColumn23.FullName = "T_Metadata_LogicalColumn.FOrder";
            // 
            // dsColumnFFilter
            // 
            this.dsColumnFFilter.FieldAlias = null;
            this.dsColumnFFilter.FieldName = "FFilter";
            this.dsColumnFFilter.FullName = "\r\n  T_Metadata_LogicalColumn.FFilter";
            // 
            // dsColumnFCanDisplayOnLookup
            // 
            this.dsColumnFCanDisplayOnLookup.FieldAlias = null;
            this.dsColumnFCanDisplayOnLookup.FieldName = "FCanDisplayOnLookup";
            this.dsColumnFCanDisplayOnLookup.FullName = "T_Metadata_LogicalColumn.FCanDisplayOnLookup";
            // 
            // dsColumnFCanSearchOnLookup
            // 
            this.dsColumnFCanSearchOnLookup.FieldAlias = null;
            this.dsColumnFCanSearchOnLookup.FieldName = "FCanSearchOnLookup";
            this.dsColumnFCanSearchOnLookup.FullName = "T_Metadata_LogicalColumn.FCanSearchOnLookup";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = null;
            this.smartColumn13.FieldName = "FVersionID";
            this.smartColumn13.FullName = "FVersionID";
            // 
            // dsColumnFTableChsName
            // 
            this.dsColumnFTableChsName.FieldAlias = "FTableChsName";
            this.dsColumnFTableChsName.FieldCaption = "数据源名称";
            this.dsColumnFTableChsName.FieldName = "FTableChsName";
            // 
            // dsColumnFTableChtName
            // 
            this.dsColumnFTableChtName.FieldAlias = "FTableChtName";
            this.dsColumnFTableChtName.FieldName = "FTableChtName";
            // 
            // dsColumnFTableEnName
            // 
            this.dsColumnFTableEnName.FieldAlias = "FTableEnName";
            this.dsColumnFTableEnName.FieldName = "FTableEnName";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FRowID";
            this.smartColumn2.FullName = "FRowID";
            // 
            // dsTableRelation
            // 
            this.dsTableRelation.Childs.Add(this.dsColumnRelation);
            this.dsTableRelation.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn14,
            this.smartColumn15,
            this.smartColumn16,
            this.smartColumn17,
            this.dsColumnFForeignTableID,
            this.smartColumn19,
            this.smartColumn20,
            this.smartColumn21});
            this.dsTableRelation.Key = "dsTableRelation";
            this.dsTableRelation.OwnerControl = this;
            this.dsTableRelation.ParentSource = this.dsLogicalSource;
            this.dsTableRelation.PrimaryColumns.Add(this.smartColumn14);
            this.dsTableRelation.Relation.CurrentColumns.Add(this.smartColumn16);
            this.dsTableRelation.Relation.ParentColumns.Add(this.smartColumn2);
            this.dsTableRelation.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsTableRelation.SourceScript"), null, null);
            this.dsTableRelation.TableCaption = "关联表";
            this.dsTableRelation.TableName = "T_Metadata_LogicalTableRelation";
            // 
            // dsColumnRelation
            // 
            this.dsColumnRelation.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn18,
            this.dsColumnFTableRelationID,
            this.dsColumnFPrimaryColumnID,
            this.dsColumnFForeignColumnID});
            this.dsColumnRelation.Key = "dsColumnRelation";
            this.dsColumnRelation.OwnerControl = this;
            this.dsColumnRelation.ParentSource = this.dsTableRelation;
            this.dsColumnRelation.PrimaryColumns.Add(this.smartColumn18);
            this.dsColumnRelation.Relation.CurrentColumns.Add(this.dsColumnFTableRelationID);
            this.dsColumnRelation.Relation.ParentColumns.Add(this.smartColumn14);
            this.dsColumnRelation.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FTableRelationID,\r\n  FPrimaryColumnID,\r\n  FForeignColumnID\r\nFROM \r\n  T_Metadata_LogicalColumnRelation", null, null);
            this.dsColumnRelation.TableCaption = null;
            this.dsColumnRelation.TableName = "T_Metadata_LogicalColumnRelation";
            // 
            // smartColumn18
            // 
            this.smartColumn18.FieldAlias = null;
            this.smartColumn18.FieldName = "FRowID";
            this.smartColumn18.FullName = "FRowID";
            // 
            // dsColumnFTableRelationID
            // 
            this.dsColumnFTableRelationID.FieldAlias = null;
            this.dsColumnFTableRelationID.FieldName = "FTableRelationID";
            this.dsColumnFTableRelationID.FullName = "FTableRelationID";
            // 
            // dsColumnFPrimaryColumnID
            // 
            this.dsColumnFPrimaryColumnID.FieldAlias = null;
            this.dsColumnFPrimaryColumnID.FieldName = "FPrimaryColumnID";
            this.dsColumnFPrimaryColumnID.FullName = "FPrimaryColumnID";
            // 
            // dsColumnFForeignColumnID
            // 
            this.dsColumnFForeignColumnID.FieldAlias = null;
            this.dsColumnFForeignColumnID.FieldName = "FForeignColumnID";
            this.dsColumnFForeignColumnID.FullName = "FForeignColumnID";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FRowID";
            this.smartColumn14.FullName = "FRowID";
            // 
            // smartColumn15
            // 
            this.smartColumn15.FieldAlias = null;
            this.smartColumn15.FieldName = "FOwnerID";
            this.smartColumn15.FullName = "FOwnerID";
            // 
            // smartColumn16
            // 
            this.smartColumn16.FieldAlias = null;
            this.smartColumn16.FieldName = "FLogicalTableID";
            this.smartColumn16.FullName = "FLogicalTableID";
            // 
            // smartColumn17
            // 
            this.smartColumn17.FieldAlias = null;
            this.smartColumn17.FieldName = "FPrimaryTableID";
            this.smartColumn17.FullName = "FPrimaryTableID";
            // 
            // dsColumnFForeignTableID
            // 
            this.dsColumnFForeignTableID.FieldAlias = null;
            this.dsColumnFForeignTableID.FieldName = "FForeignTableID";
            this.dsColumnFForeignTableID.FullName = "FForeignTableID";
            // 
            // smartColumn19
            // 
            this.smartColumn19.FieldAlias = null;
            this.smartColumn19.FieldName = "FChsName";
            this.smartColumn19.FullName = "FChsName";
            // 
            // smartColumn20
            // 
            this.smartColumn20.FieldAlias = null;
            this.smartColumn20.FieldName = "FChtName";
            this.smartColumn20.FullName = "FChtName";
            // 
            // smartColumn21
            // 
            this.smartColumn21.FieldAlias = null;
            this.smartColumn21.FieldName = "FEnName";
            this.smartColumn21.FullName = "FEnName";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
            // 
            // dsColumnFCatalogID
            // 
            this.dsColumnFCatalogID.FieldAlias = null;
            this.dsColumnFCatalogID.FieldName = "FCatalogID";
            this.dsColumnFCatalogID.FullName = "FCatalogID";
            // 
            // dsColumnFPrimaryTableID
            // 
            this.dsColumnFPrimaryTableID.FieldAlias = null;
            this.dsColumnFPrimaryTableID.FieldName = "FPrimaryTableID";
            this.dsColumnFPrimaryTableID.FullName = "FPrimaryTableID";
            // 
            // dsColumnFAlias
            // 
            this.dsColumnFAlias.FieldAlias = null;
            this.dsColumnFAlias.FieldName = "FAlias";
            this.dsColumnFAlias.FullName = "FAlias";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FChsName";
            this.smartColumn3.FullName = "FChsName";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FChtName";
            this.smartColumn4.FullName = "FChtName";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FEnName";
            this.smartColumn5.FullName = "FEnName";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FOrder";
            this.smartColumn7.FullName = "FOrder";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FVersionID";
            this.smartColumn6.FullName = "FVersionID";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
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
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // LogicalTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 432);
            this.Controls.Add(this.splitContainerControl);
            this.Name = "LogicalTableForm";
            this.Text = "逻辑元数据";
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCatalog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLogicalSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLogicalColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTableRelation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumnRelation)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

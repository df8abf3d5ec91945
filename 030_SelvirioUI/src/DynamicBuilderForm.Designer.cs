namespace Selvirio.UI
{
    partial class DynamicBuilderForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicBuilderForm));
            this.dsSmartSource = new Furious.Data.SmartSource();
            this.dsSmartColumn = new Furious.Data.SmartSource();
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
            this.dsColumnFColumnName = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsSmartRelation = new Furious.Data.SmartSource();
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
            this.dsColumnFTableName = new Furious.Data.SmartColumn();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.dsLayout = new Furious.Data.SmartSource();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.dsColumnFSmartSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFLayoutStream = new Furious.Data.SmartColumn();
            this.dsColumnFBaseEditType = new Furious.Data.SmartColumn();
            this.dsDynamic = new Furious.Data.SmartSource();
            this.dsQuery = new Furious.Data.SmartSource();
            this.dsColumn = new Furious.Data.SmartSource();
            this.smartColumn18 = new Furious.Data.SmartColumn();
            this.dsColumnFQueryID = new Furious.Data.SmartColumn();
            this.dsColumnFSmartColumnID = new Furious.Data.SmartColumn();
            this.smartColumn20 = new Furious.Data.SmartColumn();
            this.smartColumn21 = new Furious.Data.SmartColumn();
            this.smartColumn22 = new Furious.Data.SmartColumn();
            this.dsColumnFAlias = new Furious.Data.SmartColumn();
            this.smartColumn23 = new Furious.Data.SmartColumn();
            this.smartColumn24 = new Furious.Data.SmartColumn();
            this.smartColumn25 = new Furious.Data.SmartColumn();
            this.smartColumn15 = new Furious.Data.SmartColumn();
            this.dsColumnFDynamicID = new Furious.Data.SmartColumn();
            this.smartColumn16 = new Furious.Data.SmartColumn();
            this.dsColumnFParentQuery = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.smartColumn19 = new Furious.Data.SmartColumn();
            this.smartColumn26 = new Furious.Data.SmartColumn();
            this.smartColumn17 = new Furious.Data.SmartColumn();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.dsColumnFReportType = new Furious.Data.SmartColumn();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.tlcFType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartRelation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDynamic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // dsSmartSource
            // 
            this.dsSmartSource.Childs.Add(this.dsSmartColumn);
            this.dsSmartSource.Childs.Add(this.dsSmartRelation);
            this.dsSmartSource.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFLinkSourceID,
            this.dsColumnFParentSourceID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFOrder,
            this.dsColumnFTableName});
            this.dsSmartSource.Key = "dsSmartSource";
            this.dsSmartSource.LimitLoadRecords = 20000;
            this.dsSmartSource.OwnerControl = null;
            this.dsSmartSource.ParentSource = null;
            this.dsSmartSource.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsSmartSource.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsSmartSource.SourceScript"), null, null);
            this.dsSmartSource.TableCaption = "T_SmartSource";
            this.dsSmartSource.TableName = "T_SmartSource";
            // 
            // dsSmartColumn
            // 
            this.dsSmartColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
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
            this.dsColumnFPrimaryOrder,
            this.dsColumnFColumnName});
            this.dsSmartColumn.Key = "dsSmartColumn";
            this.dsSmartColumn.LimitLoadRecords = 20000;
            this.dsSmartColumn.OwnerControl = null;
            this.dsSmartColumn.ParentSource = this.dsSmartSource;
            this.dsSmartColumn.PrimaryColumns.Add(this.smartColumn1);
            this.dsSmartColumn.Relation.CurrentColumns.Add(this.dsColumnFSourceID);
            this.dsSmartColumn.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsSmartColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsSmartColumn.SourceScript"), null, null);
            this.dsSmartColumn.TableCaption = "T_SmartSource_Column";
            this.dsSmartColumn.TableName = "T_SmartSource_Column";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = "FRowID";
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSourceID
            // 
            this.dsColumnFSourceID.FieldAlias = null;
            this.dsColumnFSourceID.FieldName = "FSourceID";
            this.dsColumnFSourceID.FullName = "T_SmartSource_Column.FSourceID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FOwnerID";
            this.smartColumn2.FullName = "T_SmartSource_Column.FOwnerID";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "T_SmartSource_Column.FLinkColumnID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FChsName";
            this.smartColumn3.FullName = "T_SmartSource_Column.FChsName";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FChtName";
            this.smartColumn4.FullName = "T_SmartSource_Column.FChtName";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FEnName";
            this.smartColumn5.FullName = "T_SmartSource_Column.FEnName";
            // 
            // dsColumnFIsDisplayColumn
            // 
            this.dsColumnFIsDisplayColumn.FieldAlias = null;
            this.dsColumnFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.dsColumnFIsDisplayColumn.FullName = "T_SmartSource_Column.FIsDisplayColumn";
            // 
            // dsColumnFDisplayOrder
            // 
            this.dsColumnFDisplayOrder.FieldAlias = null;
            this.dsColumnFDisplayOrder.FieldName = "FDisplayOrder";
            this.dsColumnFDisplayOrder.FullName = "T_SmartSource_Column.FDisplayOrder";
            // 
            // dsColumnFIsSearchColumn
            // 
            this.dsColumnFIsSearchColumn.FieldAlias = null;
            this.dsColumnFIsSearchColumn.FieldName = "FIsSearchColumn";
            this.dsColumnFIsSearchColumn.FullName = "T_SmartSource_Column.FIsSearchColumn";
            // 
            // dsColumnFSearchOrder
            // 
            this.dsColumnFSearchOrder.FieldAlias = null;
            this.dsColumnFSearchOrder.FieldName = "FSearchOrder";
            this.dsColumnFSearchOrder.FullName = "T_SmartSource_Column.FSearchOrder";
            // 
            // dsColumnFIsReadOnly
            // 
            this.dsColumnFIsReadOnly.FieldAlias = null;
            this.dsColumnFIsReadOnly.FieldName = "FIsReadOnly";
            this.dsColumnFIsReadOnly.FullName = "T_SmartSource_Column.FIsReadOnly";
            // 
            // dsColumnFIsPrimary
            // 
            this.dsColumnFIsPrimary.FieldAlias = null;
            this.dsColumnFIsPrimary.FieldName = "FIsPrimary";
            this.dsColumnFIsPrimary.FullName = "T_SmartSource_Column.FIsPrimary";
            // 
            // dsColumnFPrimaryOrder
            // 
            this.dsColumnFPrimaryOrder.FieldAlias = null;
            this.dsColumnFPrimaryOrder.FieldName = "FPrimaryOrder";
            this.dsColumnFPrimaryOrder.FullName = "T_SmartSource_Column.FPrimaryOrder";
            // 
            // dsColumnFColumnName
            // 
            this.dsColumnFColumnName.FieldAlias = null;
            this.dsColumnFColumnName.FieldName = "FColumnName";
            this.dsColumnFColumnName.FullName = "V_MetadataColumn.FColumnName";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsSmartRelation
            // 
            this.dsSmartRelation.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn6,
            this.dsColumnFChildSourceID,
            this.dsColumnFParentLinkColumnID,
            this.dsColumnFChildLinkColumnID});
            this.dsSmartRelation.Key = "dsSmartRelation";
            this.dsSmartRelation.LimitLoadRecords = 200000;
            this.dsSmartRelation.OwnerControl = null;
            this.dsSmartRelation.ParentSource = this.dsSmartSource;
            this.dsSmartRelation.PrimaryColumns.Add(this.smartColumn6);
            this.dsSmartRelation.Relation.CurrentColumns.Add(this.dsColumnFChildSourceID);
            this.dsSmartRelation.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsSmartRelation.SourceScript = new Furious.Data.SqlScript("SELECT \r\n      FRowID,\r\n      FChildSourceID,\r\n      FParentLinkColumnID,\r\n      FChildLinkColumnID\r\nFROM T_SmartSource_Relation", null, null);
            this.dsSmartRelation.TableCaption = "T_SmartSource_Relation";
            this.dsSmartRelation.TableName = "T_SmartSource_Relation";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = "FRowID";
            this.smartColumn6.FieldName = "FRowID";
            this.smartColumn6.FullName = "FRowID";
            // 
            // dsColumnFChildSourceID
            // 
            this.dsColumnFChildSourceID.FieldAlias = null;
            this.dsColumnFChildSourceID.FieldName = "FChildSourceID";
            this.dsColumnFChildSourceID.FullName = "FChildSourceID";
            // 
            // dsColumnFParentLinkColumnID
            // 
            this.dsColumnFParentLinkColumnID.FieldAlias = null;
            this.dsColumnFParentLinkColumnID.FieldName = "FParentLinkColumnID";
            this.dsColumnFParentLinkColumnID.FullName = "FParentLinkColumnID";
            // 
            // dsColumnFChildLinkColumnID
            // 
            this.dsColumnFChildLinkColumnID.FieldAlias = null;
            this.dsColumnFChildLinkColumnID.FieldName = "FChildLinkColumnID";
            this.dsColumnFChildLinkColumnID.FullName = "FChildLinkColumnID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "T_SmartSource.FOwnerID";
            // 
            // dsColumnFLinkSourceID
            // 
            this.dsColumnFLinkSourceID.FieldAlias = null;
            this.dsColumnFLinkSourceID.FieldName = "FLinkSourceID";
            this.dsColumnFLinkSourceID.FullName = "T_SmartSource.FLinkSourceID";
            // 
            // dsColumnFParentSourceID
            // 
            this.dsColumnFParentSourceID.FieldAlias = null;
            this.dsColumnFParentSourceID.FieldName = "FParentSourceID";
            this.dsColumnFParentSourceID.FullName = "T_SmartSource.FParentSourceID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "T_SmartSource.FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "T_SmartSource.FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "T_SmartSource.FEnName";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "T_SmartSource.FOrder";
            // 
            // dsColumnFTableName
            // 
            this.dsColumnFTableName.FieldAlias = null;
            this.dsColumnFTableName.FieldName = "FTableName";
            this.dsColumnFTableName.FullName = "V_MetadataTable.FTableName";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(593, 24);
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControl1);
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
            // barDockControl1
            // 
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(790, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 488);
            this.barDockControlBottom.Size = new System.Drawing.Size(790, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 464);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(790, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 464);
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            this.imageSmall.Images.SetKeyName(0, "QueryColumnNode");
            this.imageSmall.Images.SetKeyName(1, "StoreColumnNode");
            this.imageSmall.Images.SetKeyName(2, "MoveUp");
            this.imageSmall.Images.SetKeyName(3, "MoveDown");
            this.imageSmall.Images.SetKeyName(4, "Save");
            this.imageSmall.Images.SetKeyName(5, "Undo");
            this.imageSmall.Images.SetKeyName(6, "Exit");
            this.imageSmall.Images.SetKeyName(7, "ConfigSmartSource");
            this.imageSmall.Images.SetKeyName(8, "Layout");
            this.imageSmall.Images.SetKeyName(9, "DeleteColumn");
            // 
            // dsLayout
            // 
            this.dsLayout.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn7,
            this.smartColumn8,
            this.dsColumnFSmartSourceID,
            this.dsColumnFLayoutStream,
            this.dsColumnFBaseEditType});
            this.dsLayout.Key = "dsLayout";
            this.dsLayout.LimitLoadRecords = 200000;
            this.dsLayout.OwnerControl = this;
            this.dsLayout.ParentSource = this.dsDynamic;
            this.dsLayout.PrimaryColumns.Add(this.smartColumn7);
            this.dsLayout.Relation.CurrentColumns.Add(this.smartColumn8);
            this.dsLayout.Relation.ParentColumns.Add(this.smartColumn13);
            this.dsLayout.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FDynamicID\r\n      ,FSmartSourceID\r\n      ,FLayoutStream\r\n      ,FBaseEditType\r\nFROM T_Dynamic_LayoutControl", null, "");
            this.dsLayout.TableCaption = "T_Dynamic_LayoutControl";
            this.dsLayout.TableName = "T_Dynamic_LayoutControl";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = "FRowID";
            this.smartColumn7.FieldName = "FRowID";
            this.smartColumn7.FullName = "FRowID";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FDynamicID";
            this.smartColumn8.FullName = "FDynamicID";
            // 
            // dsColumnFSmartSourceID
            // 
            this.dsColumnFSmartSourceID.FieldAlias = null;
            this.dsColumnFSmartSourceID.FieldName = "FSmartSourceID";
            this.dsColumnFSmartSourceID.FullName = "FSmartSourceID";
            // 
            // dsColumnFLayoutStream
            // 
            this.dsColumnFLayoutStream.FieldAlias = null;
            this.dsColumnFLayoutStream.FieldName = "FLayoutStream";
            this.dsColumnFLayoutStream.FullName = "FLayoutStream";
            // 
            // dsColumnFBaseEditType
            // 
            this.dsColumnFBaseEditType.FieldAlias = null;
            this.dsColumnFBaseEditType.FieldName = "FBaseEditType";
            this.dsColumnFBaseEditType.FullName = "FBaseEditType";
            // 
            // dsDynamic
            // 
            this.dsDynamic.Childs.Add(this.dsQuery);
            this.dsDynamic.Childs.Add(this.dsLayout);
            this.dsDynamic.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn13,
            this.smartColumn14,
            this.dsColumnFReportType});
            this.dsDynamic.Key = "dsDynamic";
            this.dsDynamic.LimitLoadRecords = 20000;
            this.dsDynamic.OwnerControl = this;
            this.dsDynamic.ParentSource = null;
            this.dsDynamic.PrimaryColumns.Add(this.smartColumn13);
            this.dsDynamic.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FFunctionalID\r\n      ,FReportType\r\nFROM T_DynamicSource", null, null);
            this.dsDynamic.TableCaption = "T_DynamicSource";
            this.dsDynamic.TableName = "T_DynamicSource";
            // 
            // dsQuery
            // 
            this.dsQuery.Childs.Add(this.dsColumn);
            this.dsQuery.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn15,
            this.dsColumnFDynamicID,
            this.smartColumn16,
            this.dsColumnFParentQuery,
            this.smartColumn12,
            this.smartColumn19,
            this.smartColumn26,
            this.smartColumn17});
            this.dsQuery.Key = "dsQuery";
            this.dsQuery.LimitLoadRecords = 200000;
            this.dsQuery.OwnerControl = this;
            this.dsQuery.ParentSource = this.dsDynamic;
            this.dsQuery.PrimaryColumns.Add(this.smartColumn15);
            this.dsQuery.Relation.CurrentColumns.Add(this.dsColumnFDynamicID);
            this.dsQuery.Relation.ParentColumns.Add(this.smartColumn13);
            this.dsQuery.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FDynamicID\r\n      ,FSmartSourceID\r\n      ,FParentQuery\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r\n      ,FOrder\r\nFROM T_Dynamic_Query", null, "FOrder");
            this.dsQuery.TableCaption = "T_Dynamic_Query";
            this.dsQuery.TableName = "T_Dynamic_Query";
            // 
            // dsColumn
            // 
            this.dsColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn18,
            this.dsColumnFQueryID,
            this.dsColumnFSmartColumnID,
            this.smartColumn20,
            this.smartColumn21,
            this.smartColumn22,
            this.dsColumnFAlias,
            this.smartColumn23,
            this.smartColumn24,
            this.smartColumn25});
            this.dsColumn.Fill = Furious.Data.FillMode.All;
            this.dsColumn.Key = "dsColumn";
            this.dsColumn.LimitLoadRecords = 200000;
            this.dsColumn.OwnerControl = this;
            this.dsColumn.ParentSource = this.dsQuery;
            this.dsColumn.PrimaryColumns.Add(this.smartColumn18);
            this.dsColumn.Relation.CurrentColumns.Add(this.dsColumnFQueryID);
            this.dsColumn.Relation.ParentColumns.Add(this.smartColumn15);
            this.dsColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsColumn.SourceScript"), null, "FDisplayOrder");
            this.dsColumn.TableCaption = "T_Dynamic_QueryColumn";
            this.dsColumn.TableName = "T_Dynamic_QueryColumn";
            // 
            // smartColumn18
            // 
            this.smartColumn18.FieldAlias = "FRowID";
            this.smartColumn18.FieldName = "FRowID";
            this.smartColumn18.FullName = "FRowID";
            // 
            // dsColumnFQueryID
            // 
            this.dsColumnFQueryID.FieldAlias = null;
            this.dsColumnFQueryID.FieldName = "FQueryID";
            this.dsColumnFQueryID.FullName = "FQueryID";
            // 
            // dsColumnFSmartColumnID
            // 
            this.dsColumnFSmartColumnID.FieldAlias = null;
            this.dsColumnFSmartColumnID.FieldName = "FSmartColumnID";
            this.dsColumnFSmartColumnID.FullName = "FSmartColumnID";
            // 
            // smartColumn20
            // 
            this.smartColumn20.FieldAlias = null;
            this.smartColumn20.FieldName = "FChsName";
            this.smartColumn20.FullName = "FChsName";
            // 
            // smartColumn21
            // 
            this.smartColumn21.FieldAlias = null;
            this.smartColumn21.FieldName = "FChtName";
            this.smartColumn21.FullName = "FChtName";
            // 
            // smartColumn22
            // 
            this.smartColumn22.FieldAlias = null;
            this.smartColumn22.FieldName = "FEnName";
            this.smartColumn22.FullName = "FEnName";
            // 
            // dsColumnFAlias
            // 
            this.dsColumnFAlias.FieldAlias = null;
            this.dsColumnFAlias.FieldName = "FAlias";
            this.dsColumnFAlias.FullName = "FAlias";
            // 
            // smartColumn23
            // 
            this.smartColumn23.FieldAlias = null;
            this.smartColumn23.FieldName = "FDisplayOrder";
            this.smartColumn23.FullName = "FDisplayOrder";
            // 
            // smartColumn24
            // 
            this.smartColumn24.FieldAlias = null;
            this.smartColumn24.FieldName = "FIsSearchColumn";
            this.smartColumn24.FullName = "FIsSearchColumn";
            // 
            // smartColumn25
            // 
            this.smartColumn25.FieldAlias = null;
            this.smartColumn25.FieldName = "FSearchOrder";
            this.smartColumn25.FullName = "FSearchOrder";
            // 
            // smartColumn15
            // 
            this.smartColumn15.FieldAlias = "FRowID";
            this.smartColumn15.FieldName = "FRowID";
            this.smartColumn15.FullName = "FRowID";
            // 
            // dsColumnFDynamicID
            // 
            this.dsColumnFDynamicID.FieldAlias = null;
            this.dsColumnFDynamicID.FieldName = "FDynamicID";
            this.dsColumnFDynamicID.FullName = "FDynamicID";
            // 
            // smartColumn16
            // 
            this.smartColumn16.FieldAlias = null;
            this.smartColumn16.FieldName = "FSmartSourceID";
            this.smartColumn16.FullName = "FSmartSourceID";
            // 
            // dsColumnFParentQuery
            // 
            this.dsColumnFParentQuery.FieldAlias = null;
            this.dsColumnFParentQuery.FieldName = "FParentQuery";
            this.dsColumnFParentQuery.FullName = "FParentQuery";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldName = "FChsName";
            this.smartColumn12.FullName = "FChsName";
            // 
            // smartColumn19
            // 
            this.smartColumn19.FieldAlias = null;
            this.smartColumn19.FieldName = "FChtName";
            this.smartColumn19.FullName = "FChtName";
            // 
            // smartColumn26
            // 
            this.smartColumn26.FieldAlias = null;
            this.smartColumn26.FieldName = "FEnName";
            this.smartColumn26.FullName = "FEnName";
            // 
            // smartColumn17
            // 
            this.smartColumn17.FieldAlias = null;
            this.smartColumn17.FieldName = "FOrder";
            this.smartColumn17.FullName = "FOrder";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = null;
            this.smartColumn13.FieldName = "FRowID";
            this.smartColumn13.FullName = "FRowID";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FFunctionalID";
            this.smartColumn14.FullName = "FFunctionalID";
            // 
            // dsColumnFReportType
            // 
            this.dsColumnFReportType.FieldAlias = null;
            this.dsColumnFReportType.FieldName = "FReportType";
            this.dsColumnFReportType.FullName = "FReportType";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(790, 464);
            this.splitContainerControl1.SplitterPosition = 209;
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcFType,
            this.tlcFCaption,
            this.tlcFObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(209, 464);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeList_BeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList_BeforeFocusNode);
            // 
            // tlcFType
            // 
            this.tlcFType.Caption = "类型";
            this.tlcFType.FieldName = "FType";
            this.tlcFType.Name = "tlcFType";
            // 
            // tlcFCaption
            // 
            this.tlcFCaption.Caption = "显示";
            this.tlcFCaption.FieldName = "FCaption";
            this.tlcFCaption.Name = "tlcFCaption";
            this.tlcFCaption.Visible = true;
            this.tlcFCaption.VisibleIndex = 0;
            // 
            // tlcFObject
            // 
            this.tlcFObject.Caption = "数据";
            this.tlcFObject.FieldName = "FObject";
            this.tlcFObject.Name = "tlcFObject";
            // 
            // DynamicBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 488);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControl1);
            this.Name = "DynamicBuilderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XtraFormTest";
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartRelation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDynamic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Furious.Data.SmartSource dsSmartSource;
        private Furious.Data.SmartSource dsSmartColumn;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFSourceID;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn dsColumnFLinkColumnID;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn dsColumnFIsDisplayColumn;
        private Furious.Data.SmartColumn dsColumnFDisplayOrder;
        private Furious.Data.SmartColumn dsColumnFIsSearchColumn;
        private Furious.Data.SmartColumn dsColumnFSearchOrder;
        private Furious.Data.SmartColumn dsColumnFIsReadOnly;
        private Furious.Data.SmartColumn dsColumnFIsPrimary;
        private Furious.Data.SmartColumn dsColumnFPrimaryOrder;
        private Furious.Data.SmartColumn dsColumnFColumnName;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFLinkSourceID;
        private Furious.Data.SmartColumn dsColumnFParentSourceID;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private Furious.Data.SmartColumn dsColumnFTableName;
        private Furious.Data.SmartSource dsSmartRelation;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn dsColumnFChildSourceID;
        private Furious.Data.SmartColumn dsColumnFParentLinkColumnID;
        private Furious.Data.SmartColumn dsColumnFChildLinkColumnID;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private Furious.Data.SmartSource dsLayout;
        private Furious.Data.SmartSource dsDynamic;
        private Furious.Data.SmartColumn smartColumn13;
        private Furious.Data.SmartColumn smartColumn14;
        private Furious.Data.SmartColumn dsColumnFReportType;
        private Furious.Data.SmartSource dsQuery;
        private Furious.Data.SmartColumn smartColumn15;
        private Furious.Data.SmartColumn dsColumnFDynamicID;
        private Furious.Data.SmartColumn smartColumn16;
        private Furious.Data.SmartColumn dsColumnFParentQuery;
        private Furious.Data.SmartColumn smartColumn17;
        private Furious.Data.SmartSource dsColumn;
        private Furious.Data.SmartColumn smartColumn18;
        private Furious.Data.SmartColumn dsColumnFQueryID;
        private Furious.Data.SmartColumn dsColumnFSmartColumnID;
        private Furious.Data.SmartColumn smartColumn20;
        private Furious.Data.SmartColumn smartColumn21;
        private Furious.Data.SmartColumn smartColumn22;
        private Furious.Data.SmartColumn dsColumnFAlias;
        private Furious.Data.SmartColumn smartColumn23;
        private Furious.Data.SmartColumn smartColumn24;
        private Furious.Data.SmartColumn smartColumn25;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn dsColumnFSmartSourceID;
        private Furious.Data.SmartColumn dsColumnFBaseEditType;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFObject;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn smartColumn19;
        private Furious.Data.SmartColumn smartColumn26;
        private Furious.Data.SmartColumn dsColumnFLayoutStream;
        private DevExpress.Utils.ImageCollection imageSmall;
    }
}

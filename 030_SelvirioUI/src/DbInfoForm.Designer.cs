namespace Selvirio.UI
{
    partial class DbInfoForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.Utils.ImageCollection imageSmall;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private Furious.Data.SmartSource dsErp;
        private Furious.Data.SmartSource dsTableInfo;
        private Furious.Data.SmartSource dsFieldInfo;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFFieldName;
        private Furious.Data.SmartColumn dsColumnFTableID;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn dsColumnFFieldType;
        private Furious.Data.SmartColumn dsColumnFIsPrimary;
        private Furious.Data.SmartColumn dsColumnFIsIdentity;
        private Furious.Data.SmartColumn dsColumnFIsUnique;
        private Furious.Data.SmartColumn dsColumnFIsNotNull;
        private Furious.Data.SmartColumn dsColumnFMaxLength;
        private Furious.Data.SmartColumn dsColumnFPrecisionLength;
        private Furious.Data.SmartColumn dsColumnFScaleLength;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFTableName;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private Furious.Data.SmartSource dsPhysicalSource;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn dsColumnFCatalogID;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn smartColumn11;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        private Furious.Data.SmartSource dsPhysicalColumn;
        private Furious.Data.SmartColumn smartColumn13;
        private Furious.Data.SmartColumn smartColumn14;
        private Furious.Data.SmartColumn smartColumn15;
        private Furious.Data.SmartColumn dsColumnFColumnName;
        private Furious.Data.SmartColumn smartColumn16;
        private Furious.Data.SmartColumn smartColumn17;
        private Furious.Data.SmartColumn smartColumn18;
        private Furious.Data.SmartColumn smartColumn19;
        private Furious.Data.SmartColumn smartColumn20;
        private Furious.Data.SmartColumn smartColumn21;
        private Furious.Data.SmartColumn dsColumnFIsDesigner;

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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbInfoForm));
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.dsErp = new Furious.Data.SmartSource();
            this.dsTableInfo = new Furious.Data.SmartSource();
            this.dsFieldInfo = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFFieldName = new Furious.Data.SmartColumn();
            this.dsColumnFTableID = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.dsColumnFFieldType = new Furious.Data.SmartColumn();
            this.dsColumnFIsPrimary = new Furious.Data.SmartColumn();
            this.dsColumnFIsIdentity = new Furious.Data.SmartColumn();
            this.dsColumnFIsUnique = new Furious.Data.SmartColumn();
            this.dsColumnFIsNotNull = new Furious.Data.SmartColumn();
            this.dsColumnFMaxLength = new Furious.Data.SmartColumn();
            this.dsColumnFPrecisionLength = new Furious.Data.SmartColumn();
            this.dsColumnFScaleLength = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsPhysicalSource = new Furious.Data.SmartSource();
            this.dsPhysicalColumn = new Furious.Data.SmartSource();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.smartColumn15 = new Furious.Data.SmartColumn();
            this.dsColumnFColumnName = new Furious.Data.SmartColumn();
            this.smartColumn16 = new Furious.Data.SmartColumn();
            this.smartColumn17 = new Furious.Data.SmartColumn();
            this.smartColumn18 = new Furious.Data.SmartColumn();
            this.smartColumn19 = new Furious.Data.SmartColumn();
            this.smartColumn20 = new Furious.Data.SmartColumn();
            this.smartColumn21 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.dsColumnFCatalogID = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            this.dsColumnFIsDesigner = new Furious.Data.SmartColumn();
            this.dsColumnFTableName = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTableInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFieldInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPhysicalSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPhysicalColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3});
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
            this.treeList.Size = new System.Drawing.Size(210, 410);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeListFocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.TreeListBeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.TreeListBeforeFocusNode);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "FType";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "名称";
            this.treeListColumn2.FieldName = "FCaption";
            this.treeListColumn2.MinWidth = 73;
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 0;
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "treeListColumn3";
            this.treeListColumn3.FieldName = "FObject";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            this.imageSmall.Images.SetKeyName(0, "MasterNode");
            this.imageSmall.Images.SetKeyName(1, "QueryColumnListNode");
            this.imageSmall.Images.SetKeyName(2, "QueryColumnNode");
            this.imageSmall.Images.SetKeyName(3, "StoreSettingNode");
            this.imageSmall.Images.SetKeyName(4, "StoreGroupNode");
            this.imageSmall.Images.SetKeyName(5, "StoreColumnNode");
            this.imageSmall.Images.SetKeyName(6, "AddGroup");
            this.imageSmall.Images.SetKeyName(7, "DeleteGroup");
            this.imageSmall.Images.SetKeyName(8, "MoveUp");
            this.imageSmall.Images.SetKeyName(9, "MoveDown");
            this.imageSmall.Images.SetKeyName(10, "Save");
            this.imageSmall.Images.SetKeyName(11, "Undo");
            this.imageSmall.Images.SetKeyName(12, "Exit");
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageSmall;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(676, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 410);
            this.barDockControlBottom.Size = new System.Drawing.Size(676, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 410);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(676, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 410);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(676, 410);
            this.splitContainerControl1.SplitterPosition = 210;
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // dsErp
            // 
            this.dsErp.IsOffline = true;
            this.dsErp.Key = "dsErp";
            this.dsErp.OwnerControl = null;
            this.dsErp.ParentSource = null;
            this.dsErp.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FErpType,\r\n  FRowID,\r\n  FParentErpID,\r\n  FName,\r\n  FAdapterID\r\nFROM \r\n  V_Erp", ((string)(null)), ((string)(null)));
            this.dsErp.TableCaption = null;
            this.dsErp.TableName = "V_Erp";
            // 
            // dsTableInfo
            // 
            this.dsTableInfo.Childs.Add(this.dsFieldInfo);
            this.dsTableInfo.Childs.Add(this.dsPhysicalSource);
            this.dsTableInfo.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFTableName,
            this.dsColumnFOwnerID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName});
            this.dsTableInfo.Key = "dsTableInfo";
            this.dsTableInfo.LimitLoadRecords = 20000;
            this.dsTableInfo.OwnerControl = this;
            this.dsTableInfo.ParentSource = null;
            this.dsTableInfo.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsTableInfo.SourceScript = new Furious.Data.SqlScript("SELECT     FRowID,\r\n    FTableName,\r\n    FOwnerID,\r\n    FChsName,\r\n    FChtName,\r\n    FEnName \r\nFROM T_TableInfo", ((string)(null)), "FTableName");
            this.dsTableInfo.TableCaption = "T_TableInfo";
            this.dsTableInfo.TableName = "T_TableInfo";
            // 
            // dsFieldInfo
            // 
            this.dsFieldInfo.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFFieldName,
            this.dsColumnFTableID,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.dsColumnFFieldType,
            this.dsColumnFIsPrimary,
            this.dsColumnFIsIdentity,
            this.dsColumnFIsUnique,
            this.dsColumnFIsNotNull,
            this.dsColumnFMaxLength,
            this.dsColumnFPrecisionLength,
            this.dsColumnFScaleLength,
            this.dsColumnFOrder});
            this.dsFieldInfo.Key = "dsFieldInfo";
            this.dsFieldInfo.LimitLoadRecords = 200000;
            this.dsFieldInfo.OwnerControl = this;
            this.dsFieldInfo.ParentSource = this.dsTableInfo;
            this.dsFieldInfo.PrimaryColumns.Add(this.smartColumn1);
            this.dsFieldInfo.Relation.CurrentColumns.Add(this.dsColumnFTableID);
            this.dsFieldInfo.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsFieldInfo.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsFieldInfo.SourceScript"), ((string)(null)), "FOrder");
            this.dsFieldInfo.TableCaption = "T_FieldInfo";
            this.dsFieldInfo.TableName = "T_FieldInfo";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = "FRowID";
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFFieldName
            // 
            this.dsColumnFFieldName.FieldAlias = null;
            this.dsColumnFFieldName.FieldName = "FFieldName";
            this.dsColumnFFieldName.FullName = "FFieldName";
            // 
            // dsColumnFTableID
            // 
            this.dsColumnFTableID.FieldAlias = null;
            this.dsColumnFTableID.FieldName = "FTableID";
            this.dsColumnFTableID.FullName = "FTableID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FOwnerID";
            this.smartColumn2.FullName = "FOwnerID";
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
            // dsColumnFFieldType
            // 
            this.dsColumnFFieldType.FieldAlias = null;
            this.dsColumnFFieldType.FieldName = "FFieldType";
            this.dsColumnFFieldType.FullName = "FFieldType";
            // 
            // dsColumnFIsPrimary
            // 
            this.dsColumnFIsPrimary.FieldAlias = null;
            this.dsColumnFIsPrimary.FieldName = "FIsPrimary";
            this.dsColumnFIsPrimary.FullName = "FIsPrimary";
            // 
            // dsColumnFIsIdentity
            // 
            this.dsColumnFIsIdentity.FieldAlias = null;
            this.dsColumnFIsIdentity.FieldName = "FIsIdentity";
            this.dsColumnFIsIdentity.FullName = "FIsIdentity";
            // 
            // dsColumnFIsUnique
            // 
            this.dsColumnFIsUnique.FieldAlias = null;
            this.dsColumnFIsUnique.FieldName = "FIsUnique";
            this.dsColumnFIsUnique.FullName = "FIsUnique";
            // 
            // dsColumnFIsNotNull
            // 
            this.dsColumnFIsNotNull.FieldAlias = null;
            this.dsColumnFIsNotNull.FieldName = "FIsNotNull";
            this.dsColumnFIsNotNull.FullName = "FIsNotNull";
            // 
            // dsColumnFMaxLength
            // 
            this.dsColumnFMaxLength.FieldAlias = null;
            this.dsColumnFMaxLength.FieldName = "FMaxLength";
            this.dsColumnFMaxLength.FullName = "FMaxLength";
            // 
            // dsColumnFPrecisionLength
            // 
            this.dsColumnFPrecisionLength.FieldAlias = null;
            this.dsColumnFPrecisionLength.FieldName = "FPrecisionLength";
            this.dsColumnFPrecisionLength.FullName = "FPrecisionLength";
            // 
            // dsColumnFScaleLength
            // 
            this.dsColumnFScaleLength.FieldAlias = null;
            this.dsColumnFScaleLength.FieldName = "FScaleLength";
            this.dsColumnFScaleLength.FullName = "FScaleLength";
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
            // dsPhysicalSource
            // 
            this.dsPhysicalSource.Childs.Add(this.dsPhysicalColumn);
            this.dsPhysicalSource.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn6,
            this.smartColumn7,
            this.dsColumnFCatalogID,
            this.smartColumn8,
            this.smartColumn9,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12,
            this.dsColumnFVersionID,
            this.dsColumnFIsDesigner});
            this.dsPhysicalSource.Key = "dsPhysicalSource";
            this.dsPhysicalSource.LimitLoadRecords = 20000;
            this.dsPhysicalSource.OwnerControl = this;
            this.dsPhysicalSource.ParentSource = this.dsTableInfo;
            this.dsPhysicalSource.PrimaryColumns.Add(this.smartColumn6);
            this.dsPhysicalSource.Relation.CurrentColumns.Add(this.smartColumn6);
            this.dsPhysicalSource.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsPhysicalSource.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FOwnerID,\r\n  FCatalogID,\r\n  FTableName,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FOrder,\r\n  FVersionID,\r\n  FIsDesigner\r\nFROM \r\n  T_Metadata_SourceTable ", ((string)(null)), "FOrder");
            this.dsPhysicalSource.TableCaption = "T_Metadata_SourceTable ";
            this.dsPhysicalSource.TableName = "T_Metadata_SourceTable ";
            // 
            // dsPhysicalColumn
            // 
            this.dsPhysicalColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn13,
            this.smartColumn14,
            this.smartColumn15,
            this.dsColumnFColumnName,
            this.smartColumn16,
            this.smartColumn17,
            this.smartColumn18,
            this.smartColumn19,
            this.smartColumn20,
            this.smartColumn21});
            this.dsPhysicalColumn.Key = "dsPhysicalColumn";
            this.dsPhysicalColumn.LimitLoadRecords = 200000;
            this.dsPhysicalColumn.OwnerControl = this;
            this.dsPhysicalColumn.ParentSource = this.dsPhysicalSource;
            this.dsPhysicalColumn.PrimaryColumns.Add(this.smartColumn13);
            this.dsPhysicalColumn.Relation.CurrentColumns.Add(this.smartColumn15);
            this.dsPhysicalColumn.Relation.ParentColumns.Add(this.smartColumn6);
            this.dsPhysicalColumn.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FOwnerID,\r\n  FTableID,\r\n  FColumnName,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FOrder,\r\n  FVersionID,\r\n  FIsDesigner\r\nFROM \r\n  T_Metadata_SourceColumn", ((string)(null)), "FOrder");
            this.dsPhysicalColumn.TableCaption = "T_Metadata_SourceColumn";
            this.dsPhysicalColumn.TableName = "T_Metadata_SourceColumn";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = "FRowID";
            this.smartColumn13.FieldName = "FRowID";
            this.smartColumn13.FullName = "FRowID";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FOwnerID";
            this.smartColumn14.FullName = "FOwnerID";
            // 
            // smartColumn15
            // 
            this.smartColumn15.FieldAlias = null;
            this.smartColumn15.FieldName = "FTableID";
            this.smartColumn15.FullName = "FTableID";
            // 
            // dsColumnFColumnName
            // 
            this.dsColumnFColumnName.FieldAlias = null;
            this.dsColumnFColumnName.FieldName = "FColumnName";
            this.dsColumnFColumnName.FullName = "FColumnName";
            // 
            // smartColumn16
            // 
            this.smartColumn16.FieldAlias = null;
            this.smartColumn16.FieldName = "FChsName";
            this.smartColumn16.FullName = "FChsName";
            // 
            // smartColumn17
            // 
            this.smartColumn17.FieldAlias = null;
            this.smartColumn17.FieldName = "FChtName";
            this.smartColumn17.FullName = "FChtName";
            // 
            // smartColumn18
            // 
            this.smartColumn18.FieldAlias = null;
            this.smartColumn18.FieldName = "FEnName";
            this.smartColumn18.FullName = "FEnName";
            // 
            // smartColumn19
            // 
            this.smartColumn19.FieldAlias = null;
            this.smartColumn19.FieldName = "FOrder";
            this.smartColumn19.FullName = "FOrder";
            // 
            // smartColumn20
            // 
            this.smartColumn20.FieldAlias = null;
            this.smartColumn20.FieldName = "FVersionID";
            this.smartColumn20.FullName = "FVersionID";
            // 
            // smartColumn21
            // 
            this.smartColumn21.FieldAlias = null;
            this.smartColumn21.FieldName = "FIsDesigner";
            this.smartColumn21.FullName = "FIsDesigner";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = "FRowID";
            this.smartColumn6.FieldName = "FRowID";
            this.smartColumn6.FullName = "FRowID";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FOwnerID";
            this.smartColumn7.FullName = "FOwnerID";
            // 
            // dsColumnFCatalogID
            // 
            this.dsColumnFCatalogID.FieldAlias = null;
            this.dsColumnFCatalogID.FieldName = "FCatalogID";
            this.dsColumnFCatalogID.FullName = "FCatalogID";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FTableName";
            this.smartColumn8.FullName = "FTableName";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FChsName";
            this.smartColumn9.FullName = "FChsName";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldName = "FChtName";
            this.smartColumn10.FullName = "FChtName";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FEnName";
            this.smartColumn11.FullName = "FEnName";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldName = "FOrder";
            this.smartColumn12.FullName = "FOrder";
            // 
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // dsColumnFIsDesigner
            // 
            this.dsColumnFIsDesigner.FieldAlias = null;
            this.dsColumnFIsDesigner.FieldName = "FIsDesigner";
            this.dsColumnFIsDesigner.FullName = "FIsDesigner";
            // 
            // dsColumnFTableName
            // 
            this.dsColumnFTableName.FieldAlias = null;
            this.dsColumnFTableName.FieldName = "FTableName";
            this.dsColumnFTableName.FullName = "FTableName";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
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
            // DbInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 410);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "DbInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "条码功能点设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BarcodeSourceForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTableInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFieldInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPhysicalSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPhysicalColumn)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

using Furious;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using Furious.Data;
using DevExpress.XtraEditors;
namespace Selvirio.UI
{
    partial class BarcodeSourceForm
    {
        private DevExpress.XtraTreeList.TreeList treeList;
        private TreeListColumn treeListColumn1;
        private TreeListColumn treeListColumn2;
        private TreeListColumn treeListColumn3;
        private SmartSource dsMaster;
        private System.ComponentModel.IContainer components;
        private SmartSource dsQueryColumn;
        private SmartColumn smartColumn1;
        private SmartColumn dsColumnFBarcodeSourceID;
        private SmartColumn dsColumnFLinkColumnID;
        private SmartColumn dsColumnFChsName;
        private SmartColumn dsColumnFChtName;
        private SmartColumn dsColumnFEnName;
        private SmartColumn dsColumnFAlias;
        private SmartColumn dsColumnFIsQueryColumn;
        private SmartColumn dsColumnFQueryOrder;
        private SmartColumn dsColumnFIsDisplayColumn;
        private SmartColumn dsColumnFDisplayOrder;
        private SmartSource dsStoreColumn;
        private SmartColumn smartColumn2;
        private SmartColumn smartColumn3;
        private SmartColumn dsColumnFPropertyGroupID;
        private SmartColumn smartColumn4;
        private SmartColumn smartColumn5;
        private SmartColumn smartColumn6;
        private SmartColumn smartColumn7;
        private SmartColumn smartColumn8;
        private SmartColumn dsColumnFIsReadonly;
        private SmartColumn smartColumn9;
        private SmartColumn smartColumn10;
        private SmartColumn smartColumn11;
        private SmartColumn smartColumn12;
        private SmartColumn dsColumnFIsReportColumn;
        private SmartColumn dsColumnFReportOrder;
        private SmartColumn dsColumnFIsPropertyColumn;
        private SmartColumn dsColumnFPropertyOrder;
        private SmartSource dsProperyGroup;
        private SmartColumn smartColumn13;
        private SmartColumn smartColumn14;
        private SmartColumn smartColumn15;
        private SmartColumn smartColumn16;
        private SmartColumn smartColumn17;
        private SmartSource dsCopyMapping;
        private SmartColumn smartColumn18;
        private SmartColumn smartColumn19;
        private SmartColumn dsColumnFQueryColumnID;
        private SmartColumn dsColumnFStoreColumnID;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private BarManager barManager;
        private Bar toolBar;
        private ImageCollection images;
        private SmartColumn dsColumnFRowID;
        private SmartColumn dsColumnFFunctionalID;
        private SmartColumn dsColumnFQuerySourceID;
        private SmartColumn dsColumnFStoreSourceID;
        private SmartColumn smartColumn20;
        private SmartColumn smartColumn21;
        private SmartColumn smartColumn22;
        private SmartColumn dsColumnFOrder;
        private SplitContainerControl splitContainerControl1;
        private SmartColumn dsColumnFIsStoreColumn;
        private SmartColumn dsColumnFStoreOrder;
        private SmartColumn dsColumnFReportType;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeSourceForm));
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.images = new DevExpress.Utils.ImageCollection(this.components);
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsQueryColumn = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFBarcodeSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFAlias = new Furious.Data.SmartColumn();
            this.dsColumnFIsQueryColumn = new Furious.Data.SmartColumn();
            this.dsColumnFQueryOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            this.dsColumnFDisplayOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsStoreColumn = new Furious.Data.SmartSource();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.dsColumnFPropertyGroupID = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.dsColumnFIsReadonly = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.dsColumnFIsReportColumn = new Furious.Data.SmartColumn();
            this.dsColumnFReportOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsPropertyColumn = new Furious.Data.SmartColumn();
            this.dsColumnFPropertyOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsStoreColumn = new Furious.Data.SmartColumn();
            this.dsColumnFStoreOrder = new Furious.Data.SmartColumn();
            this.dsProperyGroup = new Furious.Data.SmartSource();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.smartColumn15 = new Furious.Data.SmartColumn();
            this.smartColumn16 = new Furious.Data.SmartColumn();
            this.smartColumn17 = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsCopyMapping = new Furious.Data.SmartSource();
            this.smartColumn18 = new Furious.Data.SmartColumn();
            this.smartColumn19 = new Furious.Data.SmartColumn();
            this.dsColumnFQueryColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFStoreColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFQuerySourceID = new Furious.Data.SmartColumn();
            this.dsColumnFStoreSourceID = new Furious.Data.SmartColumn();
            this.smartColumn20 = new Furious.Data.SmartColumn();
            this.smartColumn21 = new Furious.Data.SmartColumn();
            this.smartColumn22 = new Furious.Data.SmartColumn();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.dsColumnFReportType = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.images)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQueryColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsStoreColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProperyGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCopyMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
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
            this.treeList.SelectImageList = this.images;
            this.treeList.Size = new System.Drawing.Size(233, 538);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeList_BeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList_BeforeFocusNode);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "FNodeType";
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
            // images
            // 
            this.images.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("images.ImageStream")));
            this.images.Images.SetKeyName(0, "MasterNode");
            this.images.Images.SetKeyName(1, "QueryColumnListNode");
            this.images.Images.SetKeyName(2, "QueryColumnNode");
            this.images.Images.SetKeyName(3, "StoreSettingNode");
            this.images.Images.SetKeyName(4, "StoreGroupNode");
            this.images.Images.SetKeyName(5, "StoreColumnNode");
            this.images.Images.SetKeyName(6, "AddGroup");
            this.images.Images.SetKeyName(7, "DeleteGroup");
            this.images.Images.SetKeyName(8, "MoveUp");
            this.images.Images.SetKeyName(9, "MoveDown");
            this.images.Images.SetKeyName(10, "Save");
            this.images.Images.SetKeyName(11, "Undo");
            this.images.Images.SetKeyName(12, "Exit");
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsQueryColumn);
            this.dsMaster.Childs.Add(this.dsStoreColumn);
            this.dsMaster.Childs.Add(this.dsProperyGroup);
            this.dsMaster.Childs.Add(this.dsCopyMapping);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFQuerySourceID,
            this.dsColumnFStoreSourceID,
            this.smartColumn20,
            this.smartColumn21,
            this.smartColumn22,
            this.dsColumnFReportType});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsMaster.SourceScript"), null, null);
            this.dsMaster.TableCaption = "T_BarcodeSource";
            this.dsMaster.TableName = "T_BarcodeSource";
            // 
            // dsQueryColumn
            // 
            this.dsQueryColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFBarcodeSourceID,
            this.dsColumnFLinkColumnID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFAlias,
            this.dsColumnFIsQueryColumn,
            this.dsColumnFQueryOrder,
            this.dsColumnFIsDisplayColumn,
            this.dsColumnFDisplayOrder});
            this.dsQueryColumn.Key = "dsQueryColumn";
            this.dsQueryColumn.OwnerControl = this;
            this.dsQueryColumn.ParentSource = this.dsMaster;
            this.dsQueryColumn.PrimaryColumns.Add(this.smartColumn1);
            this.dsQueryColumn.Relation.CurrentColumns.Add(this.dsColumnFBarcodeSourceID);
            this.dsQueryColumn.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsQueryColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsQueryColumn.SourceScript"), null, "FDisplayOrder");
            this.dsQueryColumn.TableCaption = "T_BarcodeSource_QueryColumn";
            this.dsQueryColumn.TableName = "T_BarcodeSource_QueryColumn";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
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
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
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
            // dsColumnFAlias
            // 
            this.dsColumnFAlias.FieldAlias = null;
            this.dsColumnFAlias.FieldName = "FAlias";
            this.dsColumnFAlias.FullName = "FAlias";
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
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "T_BarcodeSource.FRowID";
            // 
            // dsStoreColumn
            // 
            this.dsStoreColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn2,
            this.smartColumn3,
            this.dsColumnFPropertyGroupID,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8,
            this.dsColumnFIsReadonly,
            this.smartColumn9,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12,
            this.dsColumnFIsReportColumn,
            this.dsColumnFReportOrder,
            this.dsColumnFIsPropertyColumn,
            this.dsColumnFPropertyOrder,
            this.dsColumnFIsStoreColumn,
            this.dsColumnFStoreOrder});
            this.dsStoreColumn.Key = "smartSource1";
            this.dsStoreColumn.OwnerControl = this;
            this.dsStoreColumn.ParentSource = this.dsMaster;
            this.dsStoreColumn.PrimaryColumns.Add(this.smartColumn2);
            this.dsStoreColumn.Relation.CurrentColumns.Add(this.smartColumn3);
            this.dsStoreColumn.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsStoreColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsStoreColumn.SourceScript"), null, "FPropertyOrder");
            this.dsStoreColumn.TableCaption = "T_BarcodeSource_StoreColumn";
            this.dsStoreColumn.TableName = "T_BarcodeSource_StoreColumn";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FRowID";
            this.smartColumn2.FullName = "FRowID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FBarcodeSourceID";
            this.smartColumn3.FullName = "FBarcodeSourceID";
            // 
            // dsColumnFPropertyGroupID
            // 
            this.dsColumnFPropertyGroupID.FieldAlias = null;
            this.dsColumnFPropertyGroupID.FieldName = "FPropertyGroupID";
            this.dsColumnFPropertyGroupID.FullName = "FPropertyGroupID";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FLinkColumnID";
            this.smartColumn4.FullName = "FLinkColumnID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FChsName";
            this.smartColumn5.FullName = "FChsName";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FChtName";
            this.smartColumn6.FullName = "FChtName";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FEnName";
            this.smartColumn7.FullName = "FEnName";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FAlias";
            this.smartColumn8.FullName = "FAlias";
            // 
            // dsColumnFIsReadonly
            // 
            this.dsColumnFIsReadonly.FieldAlias = null;
            this.dsColumnFIsReadonly.FieldName = "FIsReadonly";
            this.dsColumnFIsReadonly.FullName = "FIsReadonly";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FIsQueryColumn";
            this.smartColumn9.FullName = "FIsQueryColumn";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldName = "FQueryOrder";
            this.smartColumn10.FullName = "FQueryOrder";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FIsDisplayColumn";
            this.smartColumn11.FullName = "FIsDisplayColumn";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldName = "FDisplayOrder";
            this.smartColumn12.FullName = "FDisplayOrder";
            // 
            // dsColumnFIsReportColumn
            // 
            this.dsColumnFIsReportColumn.FieldAlias = null;
            this.dsColumnFIsReportColumn.FieldName = "FIsReportColumn";
            this.dsColumnFIsReportColumn.FullName = "FIsReportColumn";
            // 
            // dsColumnFReportOrder
            // 
            this.dsColumnFReportOrder.FieldAlias = null;
            this.dsColumnFReportOrder.FieldName = "FReportOrder";
            this.dsColumnFReportOrder.FullName = "FReportOrder";
            // 
            // dsColumnFIsPropertyColumn
            // 
            this.dsColumnFIsPropertyColumn.FieldAlias = null;
            this.dsColumnFIsPropertyColumn.FieldName = "FIsPropertyColumn";
            this.dsColumnFIsPropertyColumn.FullName = "FIsPropertyColumn";
            // 
            // dsColumnFPropertyOrder
            // 
            this.dsColumnFPropertyOrder.FieldAlias = null;
            this.dsColumnFPropertyOrder.FieldName = "FPropertyOrder";
            this.dsColumnFPropertyOrder.FullName = "FPropertyOrder";
            // 
            // dsColumnFIsStoreColumn
            // 
            this.dsColumnFIsStoreColumn.FieldAlias = null;
            this.dsColumnFIsStoreColumn.FieldName = "FIsStoreColumn";
            this.dsColumnFIsStoreColumn.FullName = "FIsStoreColumn";
            // 
            // dsColumnFStoreOrder
            // 
            this.dsColumnFStoreOrder.FieldAlias = null;
            this.dsColumnFStoreOrder.FieldName = "FStoreOrder";
            this.dsColumnFStoreOrder.FullName = "FStoreOrder";
            // 
            // dsProperyGroup
            // 
            this.dsProperyGroup.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn13,
            this.smartColumn14,
            this.smartColumn15,
            this.smartColumn16,
            this.smartColumn17,
            this.dsColumnFOrder});
            this.dsProperyGroup.Key = "smartSource1";
            this.dsProperyGroup.OwnerControl = this;
            this.dsProperyGroup.ParentSource = this.dsMaster;
            this.dsProperyGroup.PrimaryColumns.Add(this.smartColumn13);
            this.dsProperyGroup.Relation.CurrentColumns.Add(this.smartColumn14);
            this.dsProperyGroup.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsProperyGroup.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FBarcodeSourceID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r" +
                    "\n,FOrder\r\n  FROM T_BarcodeSource_ProperyGroup", null, "FOrder");
            this.dsProperyGroup.TableCaption = "T_BarcodeSource_ProperyGroup";
            this.dsProperyGroup.TableName = "T_BarcodeSource_ProperyGroup";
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
            this.smartColumn14.FieldName = "FBarcodeSourceID";
            this.smartColumn14.FullName = "FBarcodeSourceID";
            // 
            // smartColumn15
            // 
            this.smartColumn15.FieldAlias = null;
            this.smartColumn15.FieldName = "FChsName";
            this.smartColumn15.FullName = "FChsName";
            // 
            // smartColumn16
            // 
            this.smartColumn16.FieldAlias = null;
            this.smartColumn16.FieldName = "FChtName";
            this.smartColumn16.FullName = "FChtName";
            // 
            // smartColumn17
            // 
            this.smartColumn17.FieldAlias = null;
            this.smartColumn17.FieldName = "FEnName";
            this.smartColumn17.FullName = "FEnName";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsCopyMapping
            // 
            this.dsCopyMapping.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn18,
            this.smartColumn19,
            this.dsColumnFQueryColumnID,
            this.dsColumnFStoreColumnID});
            this.dsCopyMapping.Key = "smartSource1";
            this.dsCopyMapping.OwnerControl = this;
            this.dsCopyMapping.ParentSource = this.dsMaster;
            this.dsCopyMapping.PrimaryColumns.Add(this.smartColumn18);
            this.dsCopyMapping.Relation.CurrentColumns.Add(this.smartColumn19);
            this.dsCopyMapping.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsCopyMapping.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n,FBarcodeSourceID\r\n      ,FQueryColumnID\r\n      ,FStoreColumnID" +
                    "\r\n  FROM T_BarcodeSource_CopyMapping", null, null);
            this.dsCopyMapping.TableCaption = null;
            this.dsCopyMapping.TableName = "T_BarcodeSource_CopyMapping";
            // 
            // smartColumn18
            // 
            this.smartColumn18.FieldAlias = null;
            this.smartColumn18.FieldName = "FRowID";
            this.smartColumn18.FullName = "FRowID";
            // 
            // smartColumn19
            // 
            this.smartColumn19.FieldAlias = null;
            this.smartColumn19.FieldName = "FBarcodeSourceID";
            this.smartColumn19.FullName = "FBarcodeSourceID";
            // 
            // dsColumnFQueryColumnID
            // 
            this.dsColumnFQueryColumnID.FieldAlias = null;
            this.dsColumnFQueryColumnID.FieldName = "FQueryColumnID";
            this.dsColumnFQueryColumnID.FullName = "FQueryColumnID";
            // 
            // dsColumnFStoreColumnID
            // 
            this.dsColumnFStoreColumnID.FieldAlias = null;
            this.dsColumnFStoreColumnID.FieldName = "FStoreColumnID";
            this.dsColumnFStoreColumnID.FullName = "FStoreColumnID";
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
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.images;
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
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(784, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 562);
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 538);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 538);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(784, 538);
            this.splitContainerControl1.SplitterPosition = 233;
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // dsColumnFReportType
            // 
            this.dsColumnFReportType.FieldAlias = null;
            this.dsColumnFReportType.FieldName = "FReportType";
            this.dsColumnFReportType.FullName = "FReportType";
            // 
            // BarcodeSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BarcodeSourceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "条码功能点设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BarcodeSourceForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.images)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQueryColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsStoreColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProperyGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCopyMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

namespace Selvirio.UI.Functionals
{
    partial class StandardPackageViewForm
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandardPackageViewForm));
            this.dsPackageEntry = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFParentID = new Furious.Data.SmartColumn();
            this.dsColumnFIsPackage = new Furious.Data.SmartColumn();
            this.dsColumnFBarcodeID = new Furious.Data.SmartColumn();
            this.dsColumnFBarcode = new Furious.Data.SmartColumn();
            this.dsColumnFItemID = new Furious.Data.SmartColumn();
            this.dsColumnFBatchNo = new Furious.Data.SmartColumn();
            this.dsColumnFItemName = new Furious.Data.SmartColumn();
            this.dsColumnFItemNumber = new Furious.Data.SmartColumn();
            this.dsColumnFItemModel = new Furious.Data.SmartColumn();
            this.dsColumnFUnitID = new Furious.Data.SmartColumn();
            this.dsColumnFUnitName = new Furious.Data.SmartColumn();
            this.dsColumnFUnitNumber = new Furious.Data.SmartColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFIsPackage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFBatchNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFItemName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFItemNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFItemModel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFUnitName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFUnitNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dsColumnFAuxQty = new Furious.Data.SmartColumn();
            this.colFAuxQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabpageDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProperties)).BeginInit();
            this.tabControlProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splAppendCard)).BeginInit();
            this.splAppendCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreFill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plStoreContainer)).BeginInit();
            this.plStoreContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.plCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsPackageEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabpageDetail
            // 
            this.tabpageDetail.Controls.Add(this.gridControl1);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "TemplateMapping");
            this.imageCollection.Images.SetKeyName(1, "CodeRuleMapping");
            this.imageCollection.Images.SetKeyName(2, "Status1");
            this.imageCollection.Images.SetKeyName(3, "Status2");
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // dsPackageEntry
            // 
            this.dsPackageEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFParentID,
            this.dsColumnFIsPackage,
            this.dsColumnFBarcodeID,
            this.dsColumnFBarcode,
            this.dsColumnFItemID,
            this.dsColumnFBatchNo,
            this.dsColumnFAuxQty,
            this.dsColumnFItemName,
            this.dsColumnFItemNumber,
            this.dsColumnFItemModel,
            this.dsColumnFUnitID,
            this.dsColumnFUnitName,
            this.dsColumnFUnitNumber});
            this.dsPackageEntry.Key = "packageEntry";
            this.dsPackageEntry.OwnerControl = null;
            this.dsPackageEntry.ParentSource = null;
            this.dsPackageEntry.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsPackageEntry.SourceScript"), null, "t4.FName");
            this.dsPackageEntry.TableCaption = "预装箱标签";
            this.dsPackageEntry.TableName = "T_MELNOMEX_PACKAGEENTRY";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldCaption = "内码";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "t1.FRowID";
            // 
            // dsColumnFParentID
            // 
            this.dsColumnFParentID.FieldAlias = null;
            this.dsColumnFParentID.FieldCaption = "关联列";
            this.dsColumnFParentID.FieldName = "FParentID";
            this.dsColumnFParentID.FullName = "t1.FParentID";
            // 
            // dsColumnFIsPackage
            // 
            this.dsColumnFIsPackage.FieldAlias = null;
            this.dsColumnFIsPackage.FieldCaption = "是否包装箱";
            this.dsColumnFIsPackage.FieldName = "FIsPackage";
            this.dsColumnFIsPackage.FullName = "t1.FIsPackage";
            // 
            // dsColumnFBarcodeID
            // 
            this.dsColumnFBarcodeID.FieldAlias = null;
            this.dsColumnFBarcodeID.FieldCaption = "条形码内码";
            this.dsColumnFBarcodeID.FieldName = "FBarcodeID";
            this.dsColumnFBarcodeID.FullName = "t1.FBarcodeID";
            // 
            // dsColumnFBarcode
            // 
            this.dsColumnFBarcode.FieldAlias = null;
            this.dsColumnFBarcode.FieldCaption = "条形码";
            this.dsColumnFBarcode.FieldName = "FBarcode";
            this.dsColumnFBarcode.FullName = "t2.FBarcode";
            // 
            // dsColumnFItemID
            // 
            this.dsColumnFItemID.FieldAlias = null;
            this.dsColumnFItemID.FieldCaption = "物料内码";
            this.dsColumnFItemID.FieldName = "FItemID";
            this.dsColumnFItemID.FullName = "t2.FItemID";
            // 
            // dsColumnFBatchNo
            // 
            this.dsColumnFBatchNo.FieldAlias = null;
            this.dsColumnFBatchNo.FieldCaption = "批次号";
            this.dsColumnFBatchNo.FieldName = "FBatchNo";
            this.dsColumnFBatchNo.FullName = "t2.FBatchNo";
            // 
            // dsColumnFItemName
            // 
            this.dsColumnFItemName.FieldAlias = "FItemName";
            this.dsColumnFItemName.FieldCaption = "物料名称";
            this.dsColumnFItemName.FieldName = "FItemName";
            // 
            // dsColumnFItemNumber
            // 
            this.dsColumnFItemNumber.FieldAlias = "FItemNumber";
            this.dsColumnFItemNumber.FieldCaption = "物料代码";
            this.dsColumnFItemNumber.FieldName = "FItemNumber";
            // 
            // dsColumnFItemModel
            // 
            this.dsColumnFItemModel.FieldAlias = "FItemModel";
            this.dsColumnFItemModel.FieldCaption = "规格型号";
            this.dsColumnFItemModel.FieldName = "FItemModel";
            // 
            // dsColumnFUnitID
            // 
            this.dsColumnFUnitID.FieldAlias = null;
            this.dsColumnFUnitID.FieldCaption = "计量单位内码";
            this.dsColumnFUnitID.FieldName = "FUnitID";
            this.dsColumnFUnitID.FullName = "t2.FUnitID";
            // 
            // dsColumnFUnitName
            // 
            this.dsColumnFUnitName.FieldAlias = "FUnitName";
            this.dsColumnFUnitName.FieldCaption = "计量单位名称";
            this.dsColumnFUnitName.FieldName = "FUnitName";
            // 
            // dsColumnFUnitNumber
            // 
            this.dsColumnFUnitNumber.FieldAlias = "FUnitNumber";
            this.dsColumnFUnitNumber.FieldCaption = "计量单位代码";
            this.dsColumnFUnitNumber.FieldName = "FUnitNumber";
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.dsPackageEntry;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(713, 397);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFIsPackage,
            this.colFBarcode,
            this.colFBatchNo,
            this.colFItemName,
            this.colFItemNumber,
            this.colFItemModel,
            this.colFUnitName,
            this.colFUnitNumber,
            this.colFAuxQty});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFIsPackage
            // 
            this.colFIsPackage.FieldName = "FIsPackage";
            this.colFIsPackage.Name = "colFIsPackage";
            this.colFIsPackage.OptionsColumn.ReadOnly = true;
            this.colFIsPackage.Visible = true;
            this.colFIsPackage.VisibleIndex = 0;
            this.colFIsPackage.Width = 101;
            // 
            // colFBarcode
            // 
            this.colFBarcode.FieldName = "FBarcode";
            this.colFBarcode.Name = "colFBarcode";
            this.colFBarcode.OptionsColumn.ReadOnly = true;
            this.colFBarcode.Visible = true;
            this.colFBarcode.VisibleIndex = 1;
            // 
            // colFBatchNo
            // 
            this.colFBatchNo.FieldName = "FBatchNo";
            this.colFBatchNo.Name = "colFBatchNo";
            this.colFBatchNo.OptionsColumn.ReadOnly = true;
            this.colFBatchNo.Visible = true;
            this.colFBatchNo.VisibleIndex = 2;
            // 
            // colFItemName
            // 
            this.colFItemName.FieldName = "FItemName";
            this.colFItemName.Name = "colFItemName";
            this.colFItemName.OptionsColumn.ReadOnly = true;
            this.colFItemName.Visible = true;
            this.colFItemName.VisibleIndex = 4;
            // 
            // colFItemNumber
            // 
            this.colFItemNumber.FieldName = "FItemNumber";
            this.colFItemNumber.Name = "colFItemNumber";
            this.colFItemNumber.OptionsColumn.ReadOnly = true;
            this.colFItemNumber.Visible = true;
            this.colFItemNumber.VisibleIndex = 3;
            // 
            // colFItemModel
            // 
            this.colFItemModel.FieldName = "FItemModel";
            this.colFItemModel.Name = "colFItemModel";
            this.colFItemModel.OptionsColumn.ReadOnly = true;
            this.colFItemModel.Visible = true;
            this.colFItemModel.VisibleIndex = 5;
            // 
            // colFUnitName
            // 
            this.colFUnitName.FieldName = "FUnitName";
            this.colFUnitName.Name = "colFUnitName";
            this.colFUnitName.OptionsColumn.ReadOnly = true;
            this.colFUnitName.Visible = true;
            this.colFUnitName.VisibleIndex = 6;
            this.colFUnitName.Width = 92;
            // 
            // colFUnitNumber
            // 
            this.colFUnitNumber.FieldName = "FUnitNumber";
            this.colFUnitNumber.Name = "colFUnitNumber";
            this.colFUnitNumber.OptionsColumn.ReadOnly = true;
            this.colFUnitNumber.Visible = true;
            this.colFUnitNumber.VisibleIndex = 7;
            this.colFUnitNumber.Width = 98;
            // 
            // dsColumnFAuxQty
            // 
            this.dsColumnFAuxQty.FieldAlias = null;
            this.dsColumnFAuxQty.FieldCaption = "基本单位数量";
            this.dsColumnFAuxQty.FieldName = "FAuxQty";
            this.dsColumnFAuxQty.FullName = "t2.FAuxQty";
            // 
            // colFAuxQty
            // 
            this.colFAuxQty.Caption = "基本单位数量";
            this.colFAuxQty.FieldName = "FAuxQty";
            this.colFAuxQty.Name = "colFAuxQty";
            this.colFAuxQty.Visible = true;
            this.colFAuxQty.VisibleIndex = 8;
            this.colFAuxQty.Width = 108;
            // 
            // StandardPackageViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "StandardPackageViewForm";
            this.Text = "装箱单";
            this.tabpageDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProperties)).EndInit();
            this.tabControlProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splAppendCard)).EndInit();
            this.splAppendCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreFill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plStoreContainer)).EndInit();
            this.plStoreContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsPackageEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected Furious.Data.SmartSource dsPackageEntry;
        #region 数据源结构
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFParentID;
        private Furious.Data.SmartColumn dsColumnFIsPackage;
        private Furious.Data.SmartColumn dsColumnFBarcodeID;
        private Furious.Data.SmartColumn dsColumnFBarcode;
        private Furious.Data.SmartColumn dsColumnFItemID;
        private Furious.Data.SmartColumn dsColumnFBatchNo;
        private Furious.Data.SmartColumn dsColumnFItemName;
        private Furious.Data.SmartColumn dsColumnFItemNumber;
        private Furious.Data.SmartColumn dsColumnFItemModel;
        private Furious.Data.SmartColumn dsColumnFUnitID;
        private Furious.Data.SmartColumn dsColumnFUnitName;
        private Furious.Data.SmartColumn dsColumnFUnitNumber;
        #endregion
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsPackage;
        private DevExpress.XtraGrid.Columns.GridColumn colFBarcode;
        private DevExpress.XtraGrid.Columns.GridColumn colFBatchNo;
        private DevExpress.XtraGrid.Columns.GridColumn colFItemName;
        private DevExpress.XtraGrid.Columns.GridColumn colFItemNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFItemModel;
        private DevExpress.XtraGrid.Columns.GridColumn colFUnitName;
        private DevExpress.XtraGrid.Columns.GridColumn colFUnitNumber;
        private Furious.Data.SmartColumn dsColumnFAuxQty;
        private DevExpress.XtraGrid.Columns.GridColumn colFAuxQty;        
    }
}

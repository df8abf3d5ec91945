namespace Selvirio.UI.Functionals
{
    partial class PackageDetailViewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageDetailViewForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.PackageEntry = new Furious.Data.SmartSource();
            this.dsColumnFParentID = new Furious.Data.SmartColumn();
            this.dsColumnFRowId = new Furious.Data.SmartColumn();
            this.dsColumnFBarcode = new Furious.Data.SmartColumn();
            this.dsColumnFCreateDate = new Furious.Data.SmartColumn();
            this.dsColumnFCreateUser = new Furious.Data.SmartColumn();
            this.dsColumnFQty = new Furious.Data.SmartColumn();
            this.dsColumnFitemModel = new Furious.Data.SmartColumn();
            this.dsColumnFitemBrNo = new Furious.Data.SmartColumn();
            this.dsColumnFitemName = new Furious.Data.SmartColumn();
            this.dsColumnFitemNumber = new Furious.Data.SmartColumn();
            this.dsColumnFUnitName = new Furious.Data.SmartColumn();
            this.dsColumnFunitNumber = new Furious.Data.SmartColumn();
            this.packMaster = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsColumnFDescription = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.dsColumnFStatus = new Furious.Data.SmartColumn();
            this.dsColumnFCreateUserName = new Furious.Data.SmartColumn();
            this.dsColumnFConditionItemID = new Furious.Data.SmartColumn();
            this.dsColumnFConditionBatchNo = new Furious.Data.SmartColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFBarcode1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCreateDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCreateUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFitemModel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFitemBrNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFitemName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFitemNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFUnitName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFunitNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCreateDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCreateUserName = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PackageEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.panel2);
            this.plCard.Controls.Add(this.panel1);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridControl2);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(709, 0);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(709, 393);
            this.panel2.TabIndex = 1;
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.PackageEntry;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView2;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(709, 393);
            this.gridControl1.TabIndex = 9;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // PackageEntry
            // 
            this.PackageEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFParentID,
            this.dsColumnFRowId,
            this.dsColumnFBarcode,
            this.dsColumnFCreateDate,
            this.dsColumnFCreateUser,
            this.dsColumnFQty,
            this.dsColumnFitemModel,
            this.dsColumnFitemBrNo,
            this.dsColumnFitemName,
            this.dsColumnFitemNumber,
            this.dsColumnFUnitName,
            this.dsColumnFunitNumber});
            this.PackageEntry.Key = "smartSource1";
            this.PackageEntry.OwnerControl = null;
            this.PackageEntry.ParentSource = this.packMaster;
            this.PackageEntry.Relation.CurrentColumns.Add(this.dsColumnFParentID);
            this.PackageEntry.Relation.ParentColumns.Add(this.smartColumn1);
            this.PackageEntry.SourceScript = new Furious.Data.SqlScript(resources.GetString("PackageEntry.SourceScript"), null, null);
            this.PackageEntry.TableCaption = "装箱表体";
            this.PackageEntry.TableName = "T_MELNOMEX_PACKAGEENTRY ";
            // 
            // dsColumnFParentID
            // 
            this.dsColumnFParentID.FieldAlias = null;
            this.dsColumnFParentID.FieldName = "FParentID";
            this.dsColumnFParentID.FullName = "t1.FParentID";
            // 
            // dsColumnFRowId
            // 
            this.dsColumnFRowId.FieldAlias = null;
            this.dsColumnFRowId.FieldName = "FRowId";
            this.dsColumnFRowId.FullName = "t1.FRowId";
            // 
            // dsColumnFBarcode
            // 
            this.dsColumnFBarcode.FieldAlias = null;
            this.dsColumnFBarcode.FieldCaption = "条形码";
            this.dsColumnFBarcode.FieldName = "FBarcode";
            this.dsColumnFBarcode.FullName = "t3.FBarcode";
            // 
            // dsColumnFCreateDate
            // 
            this.dsColumnFCreateDate.FieldAlias = null;
            this.dsColumnFCreateDate.FieldCaption = "创建日期";
            this.dsColumnFCreateDate.FieldName = "FCreateDate";
            this.dsColumnFCreateDate.FullName = "t3.FCreateDate";
            // 
            // dsColumnFCreateUser
            // 
            this.dsColumnFCreateUser.FieldAlias = null;
            this.dsColumnFCreateUser.FieldCaption = "创建用户";
            this.dsColumnFCreateUser.FieldName = "FCreateUser";
            this.dsColumnFCreateUser.FullName = "t3.FCreateUser";
            // 
            // dsColumnFQty
            // 
            this.dsColumnFQty.FieldAlias = null;
            this.dsColumnFQty.FieldCaption = "常用单位数量";
            this.dsColumnFQty.FieldName = "FQty";
            this.dsColumnFQty.FullName = "t3.FQty";
            // 
            // dsColumnFitemModel
            // 
            this.dsColumnFitemModel.FieldAlias = "FitemModel";
            this.dsColumnFitemModel.FieldCaption = "规格型号";
            this.dsColumnFitemModel.FieldName = "FitemModel";
            this.dsColumnFitemModel.FullName = "t4.FModel";
            // 
            // dsColumnFitemBrNo
            // 
            this.dsColumnFitemBrNo.FieldAlias = "FitemBrNo";
            this.dsColumnFitemBrNo.FieldCaption = "批次";
            this.dsColumnFitemBrNo.FieldName = "FitemBrNo";
            this.dsColumnFitemBrNo.FullName = "t4.FBrNo";
            // 
            // dsColumnFitemName
            // 
            this.dsColumnFitemName.FieldAlias = "FitemName";
            this.dsColumnFitemName.FieldCaption = "物料名称";
            this.dsColumnFitemName.FieldName = "FitemName";
            this.dsColumnFitemName.FullName = "t4.FName";
            // 
            // dsColumnFitemNumber
            // 
            this.dsColumnFitemNumber.FieldAlias = "FitemNumber";
            this.dsColumnFitemNumber.FieldCaption = "物料代码";
            this.dsColumnFitemNumber.FieldName = "FitemNumber";
            this.dsColumnFitemNumber.FullName = "t4.FNumber";
            // 
            // dsColumnFUnitName
            // 
            this.dsColumnFUnitName.FieldAlias = "FUnitName";
            this.dsColumnFUnitName.FieldCaption = "计量单位名称";
            this.dsColumnFUnitName.FieldName = "FUnitName";
            this.dsColumnFUnitName.FullName = "t5.Fname";
            // 
            // dsColumnFunitNumber
            // 
            this.dsColumnFunitNumber.FieldAlias = "FunitNumber";
            this.dsColumnFunitNumber.FieldCaption = "计量单位代码";
            this.dsColumnFunitNumber.FieldName = "FunitNumber";
            this.dsColumnFunitNumber.FullName = "t5.FNumber";
            // 
            // packMaster
            // 
            this.packMaster.Childs.Add(this.PackageEntry);
            this.packMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.smartColumn2,
            this.dsColumnFDescription,
            this.smartColumn3,
            this.dsColumnFStatus,
            this.dsColumnFCreateUserName,
            this.dsColumnFConditionItemID,
            this.dsColumnFConditionBatchNo});
            this.packMaster.Key = "smartSource1";
            this.packMaster.OwnerControl = null;
            this.packMaster.ParentSource = null;
            this.packMaster.SourceScript = new Furious.Data.SqlScript("select \r\nFRowId,\r\nFBarcode,\r\nFDescription,\r\nFCreateDate,\r\nFStatus,\r\nFCreateUserN" +
                    "ame,\r\nFConditionItemID,\r\nFConditionBatchNo\r\n from T_MELNOMEX_PACKAGE", "FStatus <> 99 ", "FCreateDate desc");
            this.packMaster.TableCaption = "装箱标签";
            this.packMaster.TableName = "T_MELNOMEX_PACKAGE";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowId";
            this.smartColumn1.FullName = "FRowId";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "条形码";
            this.smartColumn2.FieldName = "FBarcode";
            this.smartColumn2.FullName = "FBarcode";
            // 
            // dsColumnFDescription
            // 
            this.dsColumnFDescription.FieldAlias = null;
            this.dsColumnFDescription.FieldCaption = "描述";
            this.dsColumnFDescription.FieldName = "FDescription";
            this.dsColumnFDescription.FullName = "FDescription";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldCaption = "创建日期";
            this.smartColumn3.FieldName = "FCreateDate";
            this.smartColumn3.FullName = "FCreateDate";
            // 
            // dsColumnFStatus
            // 
            this.dsColumnFStatus.FieldAlias = null;
            this.dsColumnFStatus.FieldCaption = "状态";
            this.dsColumnFStatus.FieldName = "FStatus";
            this.dsColumnFStatus.FullName = "FStatus";
            // 
            // dsColumnFCreateUserName
            // 
            this.dsColumnFCreateUserName.FieldAlias = null;
            this.dsColumnFCreateUserName.FieldCaption = "创建用户";
            this.dsColumnFCreateUserName.FieldName = "FCreateUserName";
            this.dsColumnFCreateUserName.FullName = "FCreateUserName";
            // 
            // dsColumnFConditionItemID
            // 
            this.dsColumnFConditionItemID.FieldAlias = null;
            this.dsColumnFConditionItemID.FieldName = "FConditionItemID";
            this.dsColumnFConditionItemID.FullName = "FConditionItemID";
            // 
            // dsColumnFConditionBatchNo
            // 
            this.dsColumnFConditionBatchNo.FieldAlias = null;
            this.dsColumnFConditionBatchNo.FieldName = "FConditionBatchNo";
            this.dsColumnFConditionBatchNo.FullName = "FConditionBatchNo";
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFBarcode1,
            this.colFCreateDate1,
            this.colFCreateUser,
            this.colFQty,
            this.colFitemModel,
            this.colFitemBrNo,
            this.colFitemName,
            this.colFitemNumber,
            this.colFUnitName,
            this.colFunitNumber});
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.ReadOnly = true;
            this.gridView2.OptionsSelection.MultiSelect = true;
            this.gridView2.OptionsView.ShowFooter = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // colFBarcode1
            // 
            this.colFBarcode1.FieldName = "FBarcode";
            this.colFBarcode1.Name = "colFBarcode1";
            this.colFBarcode1.OptionsColumn.ReadOnly = true;
            this.colFBarcode1.Visible = true;
            this.colFBarcode1.VisibleIndex = 0;
            // 
            // colFCreateDate1
            // 
            this.colFCreateDate1.FieldName = "FCreateDate";
            this.colFCreateDate1.Name = "colFCreateDate1";
            this.colFCreateDate1.OptionsColumn.ReadOnly = true;
            this.colFCreateDate1.Visible = true;
            this.colFCreateDate1.VisibleIndex = 8;
            // 
            // colFCreateUser
            // 
            this.colFCreateUser.FieldName = "FCreateUser";
            this.colFCreateUser.Name = "colFCreateUser";
            this.colFCreateUser.OptionsColumn.ReadOnly = true;
            this.colFCreateUser.Visible = true;
            this.colFCreateUser.VisibleIndex = 9;
            // 
            // colFQty
            // 
            this.colFQty.FieldName = "FQty";
            this.colFQty.Name = "colFQty";
            this.colFQty.OptionsColumn.ReadOnly = true;
            this.colFQty.Visible = true;
            this.colFQty.VisibleIndex = 7;
            // 
            // colFitemModel
            // 
            this.colFitemModel.FieldName = "FitemModel";
            this.colFitemModel.Name = "colFitemModel";
            this.colFitemModel.OptionsColumn.ReadOnly = true;
            this.colFitemModel.Visible = true;
            this.colFitemModel.VisibleIndex = 5;
            // 
            // colFitemBrNo
            // 
            this.colFitemBrNo.FieldName = "FitemBrNo";
            this.colFitemBrNo.Name = "colFitemBrNo";
            this.colFitemBrNo.OptionsColumn.ReadOnly = true;
            this.colFitemBrNo.Visible = true;
            this.colFitemBrNo.VisibleIndex = 6;
            // 
            // colFitemName
            // 
            this.colFitemName.FieldName = "FitemName";
            this.colFitemName.Name = "colFitemName";
            this.colFitemName.OptionsColumn.ReadOnly = true;
            this.colFitemName.Visible = true;
            this.colFitemName.VisibleIndex = 1;
            // 
            // colFitemNumber
            // 
            this.colFitemNumber.FieldName = "FitemNumber";
            this.colFitemNumber.Name = "colFitemNumber";
            this.colFitemNumber.OptionsColumn.ReadOnly = true;
            this.colFitemNumber.Visible = true;
            this.colFitemNumber.VisibleIndex = 2;
            // 
            // colFUnitName
            // 
            this.colFUnitName.FieldName = "FUnitName";
            this.colFUnitName.Name = "colFUnitName";
            this.colFUnitName.OptionsColumn.ReadOnly = true;
            this.colFUnitName.Visible = true;
            this.colFUnitName.VisibleIndex = 3;
            // 
            // colFunitNumber
            // 
            this.colFunitNumber.FieldName = "FunitNumber";
            this.colFunitNumber.Name = "colFunitNumber";
            this.colFunitNumber.OptionsColumn.ReadOnly = true;
            this.colFunitNumber.Visible = true;
            this.colFunitNumber.VisibleIndex = 4;
            // 
            // gridControl2
            // 
            this.gridControl2.DataSource = this.packMaster;
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.Location = new System.Drawing.Point(0, 0);
            this.gridControl2.MainView = this.gridView1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(713, 397);
            this.gridControl2.TabIndex = 8;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFBarcode,
            this.colFDescription,
            this.colFCreateDate,
            this.colFStatus,
            this.colFCreateUserName});
            this.gridView1.GridControl = this.gridControl2;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFBarcode
            // 
            this.colFBarcode.FieldName = "FBarcode";
            this.colFBarcode.Name = "colFBarcode";
            this.colFBarcode.OptionsColumn.ReadOnly = true;
            this.colFBarcode.Visible = true;
            this.colFBarcode.VisibleIndex = 0;
            // 
            // colFDescription
            // 
            this.colFDescription.FieldName = "FDescription";
            this.colFDescription.Name = "colFDescription";
            this.colFDescription.OptionsColumn.ReadOnly = true;
            this.colFDescription.Visible = true;
            this.colFDescription.VisibleIndex = 2;
            // 
            // colFCreateDate
            // 
            this.colFCreateDate.FieldName = "FCreateDate";
            this.colFCreateDate.Name = "colFCreateDate";
            this.colFCreateDate.OptionsColumn.ReadOnly = true;
            this.colFCreateDate.Visible = true;
            this.colFCreateDate.VisibleIndex = 3;
            // 
            // colFStatus
            // 
            this.colFStatus.FieldName = "FStatus";
            this.colFStatus.Name = "colFStatus";
            this.colFStatus.OptionsColumn.ReadOnly = true;
            this.colFStatus.Visible = true;
            this.colFStatus.VisibleIndex = 1;
            // 
            // colFCreateUserName
            // 
            this.colFCreateUserName.FieldName = "FCreateUserName";
            this.colFCreateUserName.Name = "colFCreateUserName";
            this.colFCreateUserName.OptionsColumn.ReadOnly = true;
            this.colFCreateUserName.Visible = true;
            this.colFCreateUserName.VisibleIndex = 4;
            // 
            // PackageDetailViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "QueryViewPackageForm";
            this.Text = "QueryViewPackageForm";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            this.plCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PackageEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private Furious.Data.SmartSource packMaster;
        private Furious.Data.SmartSource PackageEntry;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colFBarcode;
        private DevExpress.XtraGrid.Columns.GridColumn colFDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colFCreateDate;
        private DevExpress.XtraGrid.Columns.GridColumn colFStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colFCreateUserName;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private Furious.Data.SmartColumn dsColumnFParentID;
        private Furious.Data.SmartColumn dsColumnFRowId;
        private Furious.Data.SmartColumn dsColumnFBarcode;
        private Furious.Data.SmartColumn dsColumnFCreateDate;
        private Furious.Data.SmartColumn dsColumnFCreateUser;
        private Furious.Data.SmartColumn dsColumnFQty;
        private Furious.Data.SmartColumn dsColumnFitemModel;
        private Furious.Data.SmartColumn dsColumnFitemBrNo;
        private Furious.Data.SmartColumn dsColumnFitemName;
        private Furious.Data.SmartColumn dsColumnFitemNumber;
        private Furious.Data.SmartColumn dsColumnFUnitName;
        private Furious.Data.SmartColumn dsColumnFunitNumber;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn dsColumnFDescription;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn dsColumnFStatus;
        private Furious.Data.SmartColumn dsColumnFCreateUserName;
        private Furious.Data.SmartColumn dsColumnFConditionItemID;
        private Furious.Data.SmartColumn dsColumnFConditionBatchNo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colFBarcode1;
        private DevExpress.XtraGrid.Columns.GridColumn colFCreateDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colFCreateUser;
        private DevExpress.XtraGrid.Columns.GridColumn colFQty;
        private DevExpress.XtraGrid.Columns.GridColumn colFitemModel;
        private DevExpress.XtraGrid.Columns.GridColumn colFitemBrNo;
        private DevExpress.XtraGrid.Columns.GridColumn colFitemName;
        private DevExpress.XtraGrid.Columns.GridColumn colFitemNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFUnitName;
        private DevExpress.XtraGrid.Columns.GridColumn colFunitNumber;
    }
}

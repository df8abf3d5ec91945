namespace Selvirio.UI
{
    partial class SchemaTemplateForm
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

        private void InitializeComponent()
        {
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsTemplateEntry = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFTemplateId = new Furious.Data.SmartColumn();
            this.dsColumnFPermissionKey = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.dsColumnFDefaultAccess = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFDescription = new Furious.Data.SmartColumn();
            this.gridMaster = new DevExpress.XtraGrid.GridControl();
            this.gvMaster = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gridEntry = new DevExpress.XtraGrid.GridControl();
            this.gvEntry = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDefaultAccess = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFPermissionKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChtName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChsName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riseFOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplateEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseFOrder)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.gridEntry);
            this.plCard.Controls.Add(this.groupControl1);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridMaster);
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsTemplateEntry);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFChtName,
            this.dsColumnFChsName,
            this.dsColumnFEnName,
            this.dsColumnFDescription});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FChtName\r\n      ,FChsName\r\n      ,FEnName\r\n      ,FDescription\r\n  FROM T_Permission_SchemaTemplate\r\n  ", null, null);
            this.dsMaster.TableCaption = "权限架构模板";
            this.dsMaster.TableName = "T_Permission_SchemaTemplate";
            // 
            // dsTemplateEntry
            // 
            this.dsTemplateEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFTemplateId,
            this.dsColumnFPermissionKey,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.dsColumnFDefaultAccess,
            this.dsColumnFOrder});
            this.dsTemplateEntry.Key = "dsTemplateEntry";
            this.dsTemplateEntry.OwnerControl = this;
            this.dsTemplateEntry.ParentSource = this.dsMaster;
            this.dsTemplateEntry.PrimaryColumns.Add(this.smartColumn1);
            this.dsTemplateEntry.Relation.CurrentColumns.Add(this.dsColumnFTemplateId);
            this.dsTemplateEntry.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsTemplateEntry.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FTemplateId\r\n,FPermissionKey\r\n      ,FChtName\r\n      ,FChsName\r\n      ,FEnName\r\n      ,FDescription\r\n      ,FDefaultAccess\r\n      ,FOrder\r\n  FROM T_Permission_SchemaTemplateEntry", null, "FOrder");
            this.dsTemplateEntry.TableCaption = "模板内容";
            this.dsTemplateEntry.TableName = "T_Permission_SchemaTemplateEntry";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFTemplateId
            // 
            this.dsColumnFTemplateId.FieldAlias = null;
            this.dsColumnFTemplateId.FieldName = "FTemplateId";
            this.dsColumnFTemplateId.FullName = "FTemplateId";
            // 
            // dsColumnFPermissionKey
            // 
            this.dsColumnFPermissionKey.AllowEmpty = false;
            this.dsColumnFPermissionKey.FieldAlias = null;
            this.dsColumnFPermissionKey.FieldCaption = "权限架构";
            this.dsColumnFPermissionKey.FieldName = "FPermissionKey";
            this.dsColumnFPermissionKey.FullName = "FPermissionKey";
            // 
            // smartColumn2
            // 
            this.smartColumn2.AllowEmpty = false;
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "权限架构名称(繁体)";
            this.smartColumn2.FieldName = "FChtName";
            this.smartColumn2.FullName = "FChtName";
            // 
            // smartColumn3
            // 
            this.smartColumn3.AllowEmpty = false;
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldCaption = "权限架构名称(简体)";
            this.smartColumn3.FieldName = "FChsName";
            this.smartColumn3.FullName = "FChsName";
            // 
            // smartColumn4
            // 
            this.smartColumn4.AllowEmpty = false;
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldCaption = "权限架构名称(英文)";
            this.smartColumn4.FieldName = "FEnName";
            this.smartColumn4.FullName = "FEnName";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldCaption = "权限架构说明";
            this.smartColumn5.FieldName = "FDescription";
            this.smartColumn5.FullName = "FDescription";
            // 
            // dsColumnFDefaultAccess
            // 
            this.dsColumnFDefaultAccess.AllowEmpty = false;
            this.dsColumnFDefaultAccess.FieldAlias = null;
            this.dsColumnFDefaultAccess.FieldCaption = "默认访问";
            this.dsColumnFDefaultAccess.FieldName = "FDefaultAccess";
            this.dsColumnFDefaultAccess.FullName = "FDefaultAccess";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.AllowEmpty = false;
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldCaption = "序号";
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.AllowEmpty = false;
            this.dsColumnFChtName.AllowExists = false;
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldCaption = "模板名称(繁体)";
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.AllowEmpty = false;
            this.dsColumnFChsName.AllowExists = false;
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "模板名称(简体)";
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.AllowEmpty = false;
            this.dsColumnFEnName.AllowExists = false;
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldCaption = "模板名称(英文)";
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFDescription
            // 
            this.dsColumnFDescription.FieldAlias = null;
            this.dsColumnFDescription.FieldCaption = "模板说明";
            this.dsColumnFDescription.FieldName = "FDescription";
            this.dsColumnFDescription.FullName = "FDescription";
            // 
            // gridMaster
            // 
            this.gridMaster.DataSource = this.dsMaster;
            this.gridMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMaster.Location = new System.Drawing.Point(0, 0);
            this.gridMaster.MainView = this.gvMaster;
            this.gridMaster.Name = "gridMaster";
            this.gridMaster.Size = new System.Drawing.Size(713, 397);
            this.gridMaster.TabIndex = 0;
            this.gridMaster.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMaster});
            // 
            // gvMaster
            // 
            this.gvMaster.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFChtName,
            this.colFChsName,
            this.colFEnName,
            this.colFDescription});
            this.gvMaster.GridControl = this.gridMaster;
            this.gvMaster.Name = "gvMaster";
            this.gvMaster.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMaster.OptionsView.ColumnAutoWidth = false;
            this.gvMaster.OptionsView.ShowGroupPanel = false;
            // 
            // colFChtName
            // 
            this.colFChtName.FieldName = "FChtName";
            this.colFChtName.Name = "colFChtName";
            this.colFChtName.OptionsColumn.AllowEdit = false;
            this.colFChtName.OptionsColumn.ReadOnly = true;
            this.colFChtName.Visible = true;
            this.colFChtName.VisibleIndex = 1;
            this.colFChtName.Width = 140;
            // 
            // colFChsName
            // 
            this.colFChsName.FieldName = "FChsName";
            this.colFChsName.Name = "colFChsName";
            this.colFChsName.OptionsColumn.AllowEdit = false;
            this.colFChsName.OptionsColumn.ReadOnly = true;
            this.colFChsName.Visible = true;
            this.colFChsName.VisibleIndex = 0;
            this.colFChsName.Width = 140;
            // 
            // colFEnName
            // 
            this.colFEnName.FieldName = "FEnName";
            this.colFEnName.Name = "colFEnName";
            this.colFEnName.OptionsColumn.AllowEdit = false;
            this.colFEnName.OptionsColumn.ReadOnly = true;
            this.colFEnName.Visible = true;
            this.colFEnName.VisibleIndex = 2;
            this.colFEnName.Width = 140;
            // 
            // colFDescription
            // 
            this.colFDescription.FieldName = "FDescription";
            this.colFDescription.Name = "colFDescription";
            this.colFDescription.OptionsColumn.AllowEdit = false;
            this.colFDescription.OptionsColumn.ReadOnly = true;
            this.colFDescription.Visible = true;
            this.colFDescription.VisibleIndex = 3;
            this.colFDescription.Width = 250;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.txtDescription);
            this.groupControl1.Controls.Add(this.txtEnName);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.txtChtName);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.txtChsName);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(709, 199);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "模板信息";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FDescription", true));
            this.txtDescription.Location = new System.Drawing.Point(122, 116);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(562, 77);
            this.txtDescription.TabIndex = 7;
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FEnName", true));
            this.txtEnName.Location = new System.Drawing.Point(122, 89);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(562, 21);
            this.txtEnName.TabIndex = 5;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(44, 121);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(72, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "权限模板说明";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(34, 92);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(82, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "模板名称(英文)";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FChtName", true));
            this.txtChtName.Location = new System.Drawing.Point(122, 62);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(562, 21);
            this.txtChtName.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(34, 65);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "模板名称(繁体)";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FChsName", true));
            this.txtChsName.Location = new System.Drawing.Point(122, 35);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(562, 21);
            this.txtChsName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(34, 38);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(82, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "模板名称(简体)";
            // 
            // gridEntry
            // 
            this.gridEntry.DataSource = this.dsTemplateEntry;
            this.gridEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEntry.Location = new System.Drawing.Point(2, 201);
            this.gridEntry.MainView = this.gvEntry;
            this.gridEntry.Name = "gridEntry";
            this.gridEntry.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riseFOrder});
            this.gridEntry.Size = new System.Drawing.Size(709, 194);
            this.gridEntry.TabIndex = 1;
            this.gridEntry.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEntry});
            // 
            // gvEntry
            // 
            this.gvEntry.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFOrder,
            this.colFDefaultAccess,
            this.colFPermissionKey,
            this.colFChtName1,
            this.colFChsName1,
            this.colFEnName1,
            this.colFDescription1});
            this.gvEntry.GridControl = this.gridEntry;
            this.gvEntry.Name = "gvEntry";
            this.gvEntry.OptionsView.ColumnAutoWidth = false;
            this.gvEntry.OptionsView.ShowGroupPanel = false;
            // 
            // colFOrder
            // 
            this.colFOrder.ColumnEdit = this.riseFOrder;
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 0;
            // 
            // colFDefaultAccess
            // 
            this.colFDefaultAccess.FieldName = "FDefaultAccess";
            this.colFDefaultAccess.Name = "colFDefaultAccess";
            this.colFDefaultAccess.Visible = true;
            this.colFDefaultAccess.VisibleIndex = 2;
            // 
            // colFPermissionKey
            // 
            this.colFPermissionKey.FieldName = "FPermissionKey";
            this.colFPermissionKey.Name = "colFPermissionKey";
            this.colFPermissionKey.Visible = true;
            this.colFPermissionKey.VisibleIndex = 1;
            this.colFPermissionKey.Width = 100;
            // 
            // colFChtName1
            // 
            this.colFChtName1.FieldName = "FChtName";
            this.colFChtName1.Name = "colFChtName1";
            this.colFChtName1.Visible = true;
            this.colFChtName1.VisibleIndex = 4;
            this.colFChtName1.Width = 140;
            // 
            // colFChsName1
            // 
            this.colFChsName1.FieldName = "FChsName";
            this.colFChsName1.Name = "colFChsName1";
            this.colFChsName1.Visible = true;
            this.colFChsName1.VisibleIndex = 3;
            this.colFChsName1.Width = 140;
            // 
            // colFEnName1
            // 
            this.colFEnName1.FieldName = "FEnName";
            this.colFEnName1.Name = "colFEnName1";
            this.colFEnName1.Visible = true;
            this.colFEnName1.VisibleIndex = 5;
            this.colFEnName1.Width = 140;
            // 
            // colFDescription1
            // 
            this.colFDescription1.FieldName = "FDescription";
            this.colFDescription1.Name = "colFDescription1";
            this.colFDescription1.Visible = true;
            this.colFDescription1.VisibleIndex = 6;
            this.colFDescription1.Width = 240;
            // 
            // riseFOrder
            // 
            this.riseFOrder.AutoHeight = false;
            this.riseFOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseFOrder.Name = "riseFOrder";
            // 
            // SchemaTemplateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "SchemaTemplateForm";
            this.Text = "SchemaTemplateForm";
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
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplateEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseFOrder)).EndInit();
            this.ResumeLayout(false);
        }

        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartSource dsTemplateEntry;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFDescription;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFTemplateId;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn dsColumnFDefaultAccess;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private DevExpress.XtraGrid.GridControl gridMaster;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMaster;
        private DevExpress.XtraGrid.Columns.GridColumn colFChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsName;
        private DevExpress.XtraGrid.Columns.GridColumn colFEnName;
        private DevExpress.XtraGrid.Columns.GridColumn colFDescription;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl gridEntry;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEntry;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFDefaultAccess;
        private DevExpress.XtraGrid.Columns.GridColumn colFChtName1;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsName1;
        private DevExpress.XtraGrid.Columns.GridColumn colFEnName1;
        private DevExpress.XtraGrid.Columns.GridColumn colFDescription1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private Furious.Data.SmartColumn dsColumnFPermissionKey;
        private DevExpress.XtraGrid.Columns.GridColumn colFPermissionKey;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseFOrder;
    }
}

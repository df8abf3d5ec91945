namespace Selvirio.UI
{
    partial class BaseDataSchemaControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsEntity = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFSchemaID = new Selvirio.Data.SmartColumn();
            this.dsColumnFField = new Selvirio.Data.SmartColumn();
            this.dsColumnFFieldType = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsNotNull = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsLogicKey = new Selvirio.Data.SmartColumn();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFName = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEnable = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsPubliced = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreateTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreaterName = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyName = new Selvirio.Data.SmartColumn();
            this.dsColumnFStartup = new Selvirio.Data.SmartColumn();
            this.dsColumnFMemo = new Selvirio.Data.SmartColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsEnable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheckBoolean = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFIsPubliced = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCreater = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCreateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFLastModifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFLastModifyTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtFName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gcEntitySchema = new DevExpress.XtraGrid.GridControl();
            this.gvEntitySchema = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSchemaID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFFieldType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiFieldType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsNotNull = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFIsLogicKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dxErrorProvider2 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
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
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckBoolean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEntitySchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntitySchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFieldType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.SelectedTabPage = this.tabPageGrid;
            this.TabControl.Size = new System.Drawing.Size(800, 567);
            // 
            // plTop
            // 
            this.plTop.Size = new System.Drawing.Size(800, 33);
            // 
            // searchPanel
            // 
            this.searchPanel.Size = new System.Drawing.Size(796, 29);
            // 
            // tabPageGrid
            // 
            this.tabPageGrid.Size = new System.Drawing.Size(798, 543);
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageCard.Size = new System.Drawing.Size(798, 543);
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.gcEntitySchema);
            this.plCard.Controls.Add(this.panelControl1);
            this.plCard.Size = new System.Drawing.Size(798, 543);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridControl1);
            this.plGrid.Size = new System.Drawing.Size(798, 543);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.dsMaster;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCheckBoolean});
            this.gridControl1.Size = new System.Drawing.Size(798, 543);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsEntity);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFNumber,
            this.dsColumnFName,
            this.dsColumnFIsEnable,
            this.dsColumnFIsPubliced,
            this.dsColumnFCreateTime,
            this.dsColumnFLastModifyTime,
            this.dsColumnFCreaterName,
            this.dsColumnFLastModifyName,
            this.dsColumnFStartup,
            this.dsColumnFMemo});
            this.dsMaster.Key = "T_BaseDataSchema";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FNumber,FIsEnabled,FIsPublished\r\n,FCreator,FCreateTime,FLastModifier,FLastModi" +
                    "fyTime\r\n,FMemo,FStartup\r\nFROM T_BaseDataSchema", null, "FCreateTime DESC");
            this.dsMaster.TableCaption = "基础资料";
            this.dsMaster.TableName = "T_BaseDataSchema";
            // 
            // dsEntity
            // 
            this.dsEntity.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSchemaID,
            this.dsColumnFField,
            this.dsColumnFFieldType,
            this.dsColumnFOrder,
            this.dsColumnFIsNotNull,
            this.dsColumnFIsLogicKey});
            this.dsEntity.Key = "smartSource1";
            this.dsEntity.OwnerControl = this;
            this.dsEntity.ParentSource = this.dsMaster;
            this.dsEntity.PrimaryColumns.Add(this.smartColumn1);
            this.dsEntity.Relation.CurrentColumns.Add(this.dsColumnFSchemaID);
            this.dsEntity.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsEntity.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FSchemaID,FNumber,FFieldType,FOrder,FIsNotNull,FIsLogicKey\r\nFROM T_BaseD" +
                    "ataSchemaEntity\r\n", null, "FOrder");
            this.dsEntity.TableCaption = "资料明细";
            this.dsEntity.TableName = "T_BaseDataSchemaEntity";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSchemaID
            // 
            this.dsColumnFSchemaID.FieldAlias = null;
            this.dsColumnFSchemaID.FieldName = "FSchemaID";
            this.dsColumnFSchemaID.FullName = "FSchemaID";
            // 
            // dsColumnFField
            // 
            this.dsColumnFField.AllowEmpty = false;
            this.dsColumnFField.FieldAlias = null;
            this.dsColumnFField.FieldCaption = "字段名字";
            this.dsColumnFField.FieldName = "FNumber";
            this.dsColumnFField.FullName = "FNumber";
            this.dsColumnFField.ReadOnly = true;
            // 
            // dsColumnFFieldType
            // 
            this.dsColumnFFieldType.AllowEmpty = false;
            this.dsColumnFFieldType.FieldAlias = null;
            this.dsColumnFFieldType.FieldCaption = "数据类型";
            this.dsColumnFFieldType.FieldName = "FFieldType";
            this.dsColumnFFieldType.FullName = "FFieldType";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldCaption = "序号";
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            this.dsColumnFOrder.ReadOnly = true;
            // 
            // dsColumnFIsNotNull
            // 
            this.dsColumnFIsNotNull.FieldAlias = null;
            this.dsColumnFIsNotNull.FieldCaption = "必填";
            this.dsColumnFIsNotNull.FieldName = "FIsNotNull";
            this.dsColumnFIsNotNull.FullName = "FIsNotNull";
            // 
            // dsColumnFIsLogicKey
            // 
            this.dsColumnFIsLogicKey.FieldAlias = null;
            this.dsColumnFIsLogicKey.FieldCaption = "关键列";
            this.dsColumnFIsLogicKey.FieldName = "FIsLogicKey";
            this.dsColumnFIsLogicKey.FullName = "FIsLogicKey";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.AllowEmpty = false;
            this.dsColumnFNumber.AllowExists = false;
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldCaption = "资料编码";
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            this.dsColumnFNumber.ReadOnly = true;
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.AllowEmpty = false;
            this.dsColumnFName.AllowExists = false;
            this.dsColumnFName.FieldAlias = null;
            this.dsColumnFName.FieldCaption = "资料名称";
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "FName";
            // 
            // dsColumnFIsEnable
            // 
            this.dsColumnFIsEnable.FieldAlias = null;
            this.dsColumnFIsEnable.FieldCaption = "已启用";
            this.dsColumnFIsEnable.FieldName = "FIsEnabled";
            this.dsColumnFIsEnable.FullName = "FIsEnabled";
            this.dsColumnFIsEnable.ReadOnly = true;
            // 
            // dsColumnFIsPubliced
            // 
            this.dsColumnFIsPubliced.FieldAlias = null;
            this.dsColumnFIsPubliced.FieldCaption = "已发布";
            this.dsColumnFIsPubliced.FieldName = "FIsPublished";
            this.dsColumnFIsPubliced.FullName = "FIsPublished";
            this.dsColumnFIsPubliced.ReadOnly = true;
            // 
            // dsColumnFCreateTime
            // 
            this.dsColumnFCreateTime.FieldAlias = null;
            this.dsColumnFCreateTime.FieldCaption = "创建时间";
            this.dsColumnFCreateTime.FieldName = "FCreateTime";
            this.dsColumnFCreateTime.FullName = "FCreateTime";
            this.dsColumnFCreateTime.ReadOnly = true;
            // 
            // dsColumnFLastModifyTime
            // 
            this.dsColumnFLastModifyTime.FieldAlias = null;
            this.dsColumnFLastModifyTime.FieldCaption = "最后修改时间";
            this.dsColumnFLastModifyTime.FieldName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.FullName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.ReadOnly = true;
            // 
            // dsColumnFCreaterName
            // 
            this.dsColumnFCreaterName.FieldAlias = "FCreator";
            this.dsColumnFCreaterName.FieldCaption = "创建人";
            this.dsColumnFCreaterName.FieldName = "FCreator";
            this.dsColumnFCreaterName.FullName = "FCreator";
            this.dsColumnFCreaterName.ReadOnly = true;
            // 
            // dsColumnFLastModifyName
            // 
            this.dsColumnFLastModifyName.FieldAlias = "FLastModifier";
            this.dsColumnFLastModifyName.FieldCaption = "修改人";
            this.dsColumnFLastModifyName.FieldName = "FLastModifier";
            this.dsColumnFLastModifyName.FullName = "FLastModifier";
            this.dsColumnFLastModifyName.ReadOnly = true;
            // 
            // dsColumnFStartup
            // 
            this.dsColumnFStartup.FieldAlias = null;
            this.dsColumnFStartup.FieldName = "FStartup";
            this.dsColumnFStartup.FullName = "FStartup";
            // 
            // dsColumnFMemo
            // 
            this.dsColumnFMemo.FieldAlias = null;
            this.dsColumnFMemo.FieldName = "FMemo";
            this.dsColumnFMemo.FullName = "FMemo";
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID,
            this.colFNumber,
            this.colFName,
            this.colFIsEnable,
            this.colFIsPubliced,
            this.colFCreater,
            this.colFCreateTime,
            this.colFLastModifier,
            this.colFLastModifyTime});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID
            // 
            this.colFRowID.FieldName = "FRowID";
            this.colFRowID.Name = "colFRowID";
            this.colFRowID.OptionsColumn.ReadOnly = true;
            // 
            // colFNumber
            // 
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.OptionsColumn.ReadOnly = true;
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 1;
            this.colFNumber.Width = 93;
            // 
            // colFName
            // 
            this.colFName.FieldName = "FName";
            this.colFName.Name = "colFName";
            this.colFName.OptionsColumn.ReadOnly = true;
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 2;
            this.colFName.Width = 93;
            // 
            // colFIsEnable
            // 
            this.colFIsEnable.ColumnEdit = this.rpiCheckBoolean;
            this.colFIsEnable.FieldName = "FIsPublished";
            this.colFIsEnable.Name = "colFIsEnable";
            this.colFIsEnable.OptionsColumn.ReadOnly = true;
            this.colFIsEnable.Visible = true;
            this.colFIsEnable.VisibleIndex = 0;
            this.colFIsEnable.Width = 61;
            // 
            // rpiCheckBoolean
            // 
            this.rpiCheckBoolean.AutoHeight = false;
            this.rpiCheckBoolean.Caption = "Check";
            this.rpiCheckBoolean.Name = "rpiCheckBoolean";
            this.rpiCheckBoolean.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // colFIsPubliced
            // 
            this.colFIsPubliced.ColumnEdit = this.rpiCheckBoolean;
            this.colFIsPubliced.FieldName = "FIsEnabled";
            this.colFIsPubliced.Name = "colFIsPubliced";
            this.colFIsPubliced.OptionsColumn.ReadOnly = true;
            this.colFIsPubliced.Width = 59;
            // 
            // colFCreater
            // 
            this.colFCreater.FieldName = "FCreator";
            this.colFCreater.Name = "colFCreater";
            this.colFCreater.OptionsColumn.ReadOnly = true;
            this.colFCreater.Visible = true;
            this.colFCreater.VisibleIndex = 3;
            // 
            // colFCreateTime
            // 
            this.colFCreateTime.FieldName = "FCreateTime";
            this.colFCreateTime.Name = "colFCreateTime";
            this.colFCreateTime.OptionsColumn.ReadOnly = true;
            this.colFCreateTime.Visible = true;
            this.colFCreateTime.VisibleIndex = 4;
            this.colFCreateTime.Width = 93;
            // 
            // colFLastModifier
            // 
            this.colFLastModifier.FieldName = "FLastModifier";
            this.colFLastModifier.Name = "colFLastModifier";
            this.colFLastModifier.OptionsColumn.ReadOnly = true;
            this.colFLastModifier.Visible = true;
            this.colFLastModifier.VisibleIndex = 5;
            // 
            // colFLastModifyTime
            // 
            this.colFLastModifyTime.FieldName = "FLastModifyTime";
            this.colFLastModifyTime.Name = "colFLastModifyTime";
            this.colFLastModifyTime.OptionsColumn.ReadOnly = true;
            this.colFLastModifyTime.Visible = true;
            this.colFLastModifyTime.VisibleIndex = 6;
            this.colFLastModifyTime.Width = 93;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl8);
            this.panelControl1.Controls.Add(this.checkEdit2);
            this.panelControl1.Controls.Add(this.dateEdit2);
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Controls.Add(this.dateEdit1);
            this.panelControl1.Controls.Add(this.textEdit5);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.textEdit4);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.memoEdit1);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.txtFName);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.textEdit1);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(2, 2);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(794, 186);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl8
            // 
            this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(18, 155);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(72, 14);
            this.labelControl8.TabIndex = 13;
            this.labelControl8.Text = "最后修改时间";
            // 
            // checkEdit2
            // 
            this.checkEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FIsPublished", true));
            this.checkEdit2.Location = new System.Drawing.Point(373, 155);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "已发布";
            this.checkEdit2.Size = new System.Drawing.Size(96, 19);
            this.checkEdit2.TabIndex = 16;
            // 
            // dateEdit2
            // 
            this.dateEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FLastModifyTime", true));
            this.dateEdit2.EditValue = null;
            this.dateEdit2.Location = new System.Drawing.Point(96, 152);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Size = new System.Drawing.Size(207, 22);
            this.dateEdit2.TabIndex = 14;
            // 
            // labelControl7
            // 
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl7.Location = new System.Drawing.Point(18, 98);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 9;
            this.labelControl7.Text = "创建时间";
            // 
            // dateEdit1
            // 
            this.dateEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FCreateTime", true));
            this.dateEdit1.EditValue = null;
            this.dateEdit1.Location = new System.Drawing.Point(96, 95);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Size = new System.Drawing.Size(207, 22);
            this.dateEdit1.TabIndex = 10;
            // 
            // textEdit5
            // 
            this.textEdit5.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FLastModifier", true));
            this.textEdit5.Location = new System.Drawing.Point(96, 124);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Size = new System.Drawing.Size(207, 22);
            this.textEdit5.TabIndex = 12;
            // 
            // labelControl6
            // 
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(18, 127);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(72, 14);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "最后修改人";
            // 
            // textEdit4
            // 
            this.textEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FCreator", true));
            this.textEdit4.Location = new System.Drawing.Point(96, 66);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(207, 22);
            this.textEdit4.TabIndex = 8;
            // 
            // labelControl5
            // 
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(18, 69);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 14);
            this.labelControl5.TabIndex = 7;
            this.labelControl5.Text = "创建人";
            // 
            // memoEdit1
            // 
            this.memoEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FMemo", true));
            this.memoEdit1.Location = new System.Drawing.Point(375, 13);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(400, 133);
            this.memoEdit1.TabIndex = 6;
            this.memoEdit1.UseOptimizedRendering = true;
            // 
            // labelControl4
            // 
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(321, 16);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "备注说明";
            // 
            // txtFName
            // 
            this.txtFName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FName", true));
            this.txtFName.Location = new System.Drawing.Point(96, 38);
            this.txtFName.Name = "txtFName";
            this.txtFName.Size = new System.Drawing.Size(207, 22);
            this.txtFName.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(18, 41);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "资料名称";
            // 
            // textEdit1
            // 
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FNumber", true));
            this.textEdit1.Location = new System.Drawing.Point(96, 10);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(207, 22);
            this.textEdit1.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(18, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "资料编码";
            // 
            // gcEntitySchema
            // 
            this.gcEntitySchema.DataSource = this.dsEntity;
            this.gcEntitySchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcEntitySchema.Location = new System.Drawing.Point(2, 188);
            this.gcEntitySchema.MainView = this.gvEntitySchema;
            this.gcEntitySchema.Name = "gcEntitySchema";
            this.gcEntitySchema.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiFieldType,
            this.rpiCheck});
            this.gcEntitySchema.Size = new System.Drawing.Size(794, 353);
            this.gcEntitySchema.TabIndex = 1;
            this.gcEntitySchema.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEntitySchema});
            // 
            // gvEntitySchema
            // 
            this.gvEntitySchema.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID1,
            this.colFSchemaID,
            this.colFField,
            this.colFCaption,
            this.colFFieldType,
            this.colFOrder,
            this.colFIsNotNull,
            this.colFIsLogicKey});
            this.gvEntitySchema.GridControl = this.gcEntitySchema;
            this.gvEntitySchema.Name = "gvEntitySchema";
            this.gvEntitySchema.OptionsView.ColumnAutoWidth = false;
            this.gvEntitySchema.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID1
            // 
            this.colFRowID1.FieldName = "FRowID";
            this.colFRowID1.Name = "colFRowID1";
            this.colFRowID1.OptionsColumn.ReadOnly = true;
            // 
            // colFSchemaID
            // 
            this.colFSchemaID.FieldName = "FSchemaID";
            this.colFSchemaID.Name = "colFSchemaID";
            this.colFSchemaID.OptionsColumn.ReadOnly = true;
            // 
            // colFField
            // 
            this.colFField.FieldName = "FNumber";
            this.colFField.Name = "colFField";
            this.colFField.OptionsColumn.ReadOnly = true;
            this.colFField.Visible = true;
            this.colFField.VisibleIndex = 5;
            this.colFField.Width = 106;
            // 
            // colFCaption
            // 
            this.colFCaption.FieldName = "FName";
            this.colFCaption.Name = "colFCaption";
            this.colFCaption.OptionsColumn.ReadOnly = true;
            this.colFCaption.Visible = true;
            this.colFCaption.VisibleIndex = 2;
            this.colFCaption.Width = 177;
            // 
            // colFFieldType
            // 
            this.colFFieldType.ColumnEdit = this.rpiFieldType;
            this.colFFieldType.FieldName = "FFieldType";
            this.colFFieldType.Name = "colFFieldType";
            this.colFFieldType.OptionsColumn.ReadOnly = true;
            this.colFFieldType.Visible = true;
            this.colFFieldType.VisibleIndex = 3;
            this.colFFieldType.Width = 177;
            // 
            // rpiFieldType
            // 
            this.rpiFieldType.AutoHeight = false;
            this.rpiFieldType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiFieldType.Name = "rpiFieldType";
            // 
            // colFOrder
            // 
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.OptionsColumn.ReadOnly = true;
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 1;
            this.colFOrder.Width = 56;
            // 
            // colFIsNotNull
            // 
            this.colFIsNotNull.ColumnEdit = this.rpiCheck;
            this.colFIsNotNull.FieldName = "FIsNotNull";
            this.colFIsNotNull.Name = "colFIsNotNull";
            this.colFIsNotNull.OptionsColumn.ReadOnly = true;
            this.colFIsNotNull.Visible = true;
            this.colFIsNotNull.VisibleIndex = 4;
            this.colFIsNotNull.Width = 60;
            // 
            // rpiCheck
            // 
            this.rpiCheck.AutoHeight = false;
            this.rpiCheck.Caption = "Check";
            this.rpiCheck.Name = "rpiCheck";
            this.rpiCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // colFIsLogicKey
            // 
            this.colFIsLogicKey.ColumnEdit = this.rpiCheck;
            this.colFIsLogicKey.FieldName = "FIsLogicKey";
            this.colFIsLogicKey.Name = "colFIsLogicKey";
            this.colFIsLogicKey.Visible = true;
            this.colFIsLogicKey.VisibleIndex = 0;
            this.colFIsLogicKey.Width = 54;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dsMaster;
            // 
            // dxErrorProvider2
            // 
            this.dxErrorProvider2.ContainerControl = this;
            this.dxErrorProvider2.DataSource = this.dsEntity;
            // 
            // BaseDataSchemaControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseDataSchemaControl";
            this.Size = new System.Drawing.Size(800, 600);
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
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckBoolean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEntitySchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntitySchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFieldType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private Data.SmartSource dsMaster;
        private Data.SmartColumn dsColumnFRowID;
        private Data.SmartColumn dsColumnFNumber;
        private Data.SmartColumn dsColumnFName;
        private Data.SmartColumn dsColumnFIsEnable;
        private Data.SmartColumn dsColumnFIsPubliced;
        private Data.SmartColumn dsColumnFCreateTime;
        private Data.SmartColumn dsColumnFLastModifyTime;
        private Data.SmartColumn dsColumnFCreaterName;
        private Data.SmartColumn dsColumnFLastModifyName;
        private Data.SmartSource dsEntity;
        private Data.SmartColumn smartColumn1;
        private Data.SmartColumn dsColumnFSchemaID;
        private Data.SmartColumn dsColumnFField;
        private Data.SmartColumn dsColumnFFieldType;
        private Data.SmartColumn dsColumnFOrder;
        private Data.SmartColumn dsColumnFIsNotNull;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFName;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsEnable;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsPubliced;
        private DevExpress.XtraGrid.Columns.GridColumn colFCreater;
        private DevExpress.XtraGrid.Columns.GridColumn colFCreateTime;
        private DevExpress.XtraGrid.Columns.GridColumn colFLastModifier;
        private DevExpress.XtraGrid.Columns.GridColumn colFLastModifyTime;
        private DevExpress.XtraEditors.TextEdit txtFName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private Data.SmartColumn dsColumnFMemo;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraGrid.GridControl gcEntitySchema;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEntitySchema;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID1;
        private DevExpress.XtraGrid.Columns.GridColumn colFSchemaID;
        private DevExpress.XtraGrid.Columns.GridColumn colFField;
        private DevExpress.XtraGrid.Columns.GridColumn colFCaption;
        private DevExpress.XtraGrid.Columns.GridColumn colFFieldType;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsNotNull;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheckBoolean;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiFieldType;
        private Data.SmartColumn dsColumnFIsLogicKey;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsLogicKey;
        private Data.SmartColumn dsColumnFStartup;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
    }
}

namespace Selvirio.UI
{
    partial class BaseLabelForInputControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsEntity = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFSchemaID = new Selvirio.Data.SmartColumn();
            this.smartColumn2 = new Selvirio.Data.SmartColumn();
            this.dsColumnFFieldType = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsNotNull = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsLogicKey = new Selvirio.Data.SmartColumn();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEnabled = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsPublished = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreator = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreateTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifier = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFMemo = new Selvirio.Data.SmartColumn();
            this.dsColumnFStartup = new Selvirio.Data.SmartColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSchemaID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFFieldType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsNotNull = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFIsLogicKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.btnRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddColumn = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsEntity);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFNumber,
            this.dsColumnFIsEnabled,
            this.dsColumnFIsPublished,
            this.dsColumnFCreator,
            this.dsColumnFCreateTime,
            this.dsColumnFLastModifier,
            this.dsColumnFLastModifyTime,
            this.dsColumnFMemo,
            this.dsColumnFStartup});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FNumber,FIsEnabled,FIsPublished\r\n,FCreator,FCreateTime,FLastModifier,FLastModifyTime\r\n,FMemo,FStartup\r\nFROM T_BaseDataSchema", null, null);
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_BaseDataSchema";
            // 
            // dsEntity
            // 
            this.dsEntity.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSchemaID,
            this.smartColumn2,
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
            this.dsEntity.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FSchemaID,FNumber,FFieldType,FOrder,FIsNotNull,FIsLogicKey\r\nFROM T_BaseDataSchemaEntity\r\n", null, "FOrder");
            this.dsEntity.TableCaption = null;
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
            // smartColumn2
            // 
            this.smartColumn2.AllowEmpty = false;
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "储存列名";
            this.smartColumn2.FieldName = "FNumber";
            this.smartColumn2.FullName = "FNumber";
            // 
            // dsColumnFFieldType
            // 
            this.dsColumnFFieldType.AllowEmpty = false;
            this.dsColumnFFieldType.FieldAlias = null;
            this.dsColumnFFieldType.FieldCaption = "类型";
            this.dsColumnFFieldType.FieldName = "FFieldType";
            this.dsColumnFFieldType.FullName = "FFieldType";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.AllowEmpty = false;
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldCaption = "序号";
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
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
            this.dsColumnFNumber.FieldCaption = "功能标识";
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            // 
            // dsColumnFIsEnabled
            // 
            this.dsColumnFIsEnabled.FieldAlias = null;
            this.dsColumnFIsEnabled.FieldName = "FIsEnabled";
            this.dsColumnFIsEnabled.FullName = "FIsEnabled";
            // 
            // dsColumnFIsPublished
            // 
            this.dsColumnFIsPublished.FieldAlias = null;
            this.dsColumnFIsPublished.FieldName = "FIsPublished";
            this.dsColumnFIsPublished.FullName = "FIsPublished";
            // 
            // dsColumnFCreator
            // 
            this.dsColumnFCreator.FieldAlias = null;
            this.dsColumnFCreator.FieldName = "FCreator";
            this.dsColumnFCreator.FullName = "FCreator";
            // 
            // dsColumnFCreateTime
            // 
            this.dsColumnFCreateTime.FieldAlias = null;
            this.dsColumnFCreateTime.FieldName = "FCreateTime";
            this.dsColumnFCreateTime.FullName = "FCreateTime";
            // 
            // dsColumnFLastModifier
            // 
            this.dsColumnFLastModifier.FieldAlias = null;
            this.dsColumnFLastModifier.FieldName = "FLastModifier";
            this.dsColumnFLastModifier.FullName = "FLastModifier";
            // 
            // dsColumnFLastModifyTime
            // 
            this.dsColumnFLastModifyTime.FieldAlias = null;
            this.dsColumnFLastModifyTime.FieldName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.FullName = "FLastModifyTime";
            // 
            // dsColumnFMemo
            // 
            this.dsColumnFMemo.FieldAlias = null;
            this.dsColumnFMemo.FieldCaption = "功能备注";
            this.dsColumnFMemo.FieldName = "FMemo";
            this.dsColumnFMemo.FullName = "FMemo";
            // 
            // dsColumnFStartup
            // 
            this.dsColumnFStartup.FieldAlias = null;
            this.dsColumnFStartup.FieldName = "FStartup";
            this.dsColumnFStartup.FullName = "FStartup";
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.dsEntity;
            this.gridControl1.Location = new System.Drawing.Point(4, 33);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCheck,
            this.rpiDataType});
            this.gridControl1.Size = new System.Drawing.Size(683, 514);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID,
            this.colFSchemaID,
            this.colFNumber,
            this.colFFieldType,
            this.colFOrder,
            this.colFIsNotNull,
            this.colFIsLogicKey,
            this.colEntityFName});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID
            // 
            this.colFRowID.FieldName = "FRowID";
            this.colFRowID.Name = "colFRowID";
            // 
            // colFSchemaID
            // 
            this.colFSchemaID.FieldName = "FSchemaID";
            this.colFSchemaID.Name = "colFSchemaID";
            // 
            // colFNumber
            // 
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.OptionsColumn.AllowEdit = false;
            this.colFNumber.OptionsColumn.AllowFocus = false;
            this.colFNumber.OptionsColumn.ReadOnly = true;
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 5;
            // 
            // colFFieldType
            // 
            this.colFFieldType.ColumnEdit = this.rpiDataType;
            this.colFFieldType.FieldName = "FFieldType";
            this.colFFieldType.Name = "colFFieldType";
            this.colFFieldType.Visible = true;
            this.colFFieldType.VisibleIndex = 3;
            this.colFFieldType.Width = 86;
            // 
            // rpiDataType
            // 
            this.rpiDataType.AutoHeight = false;
            this.rpiDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiDataType.Name = "rpiDataType";
            // 
            // colFOrder
            // 
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.OptionsColumn.AllowEdit = false;
            this.colFOrder.OptionsColumn.AllowFocus = false;
            this.colFOrder.OptionsColumn.ReadOnly = true;
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 0;
            this.colFOrder.Width = 43;
            // 
            // colFIsNotNull
            // 
            this.colFIsNotNull.ColumnEdit = this.rpiCheck;
            this.colFIsNotNull.FieldName = "FIsNotNull";
            this.colFIsNotNull.Name = "colFIsNotNull";
            this.colFIsNotNull.Visible = true;
            this.colFIsNotNull.VisibleIndex = 4;
            this.colFIsNotNull.Width = 40;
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
            this.colFIsLogicKey.VisibleIndex = 1;
            this.colFIsLogicKey.Width = 48;
            // 
            // colEntityFName
            // 
            this.colEntityFName.Caption = "显示名称";
            this.colEntityFName.FieldName = "FName";
            this.colEntityFName.Name = "colEntityFName";
            this.colEntityFName.Visible = true;
            this.colEntityFName.VisibleIndex = 2;
            this.colEntityFName.Width = 92;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dsMaster;
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.Location = new System.Drawing.Point(70, 3);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(60, 24);
            this.btnRemoveColumn.TabIndex = 4;
            this.btnRemoveColumn.Text = "移除列";
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Location = new System.Drawing.Point(4, 3);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(60, 24);
            this.btnAddColumn.TabIndex = 3;
            this.btnAddColumn.Text = "添加列";
            // 
            // BaseLabelForInputControl
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRemoveColumn);
            this.Controls.Add(this.btnAddColumn);
            this.Controls.Add(this.gridControl1);
            this.Name = "BaseLabelForInputControl";
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private Selvirio.Data.SmartSource dsMaster;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private Selvirio.Data.SmartColumn dsColumnFRowID;
        private Selvirio.Data.SmartColumn dsColumnFNumber;
        private Selvirio.Data.SmartColumn dsColumnFIsEnabled;
        private Selvirio.Data.SmartColumn dsColumnFIsPublished;
        private Selvirio.Data.SmartColumn dsColumnFCreator;
        private Selvirio.Data.SmartColumn dsColumnFCreateTime;
        private Selvirio.Data.SmartColumn dsColumnFLastModifier;
        private Selvirio.Data.SmartColumn dsColumnFLastModifyTime;
        private Selvirio.Data.SmartColumn dsColumnFMemo;
        private Selvirio.Data.SmartSource dsEntity;
        private Selvirio.Data.SmartColumn smartColumn1;
        private Selvirio.Data.SmartColumn dsColumnFSchemaID;
        private Selvirio.Data.SmartColumn smartColumn2;
        private Selvirio.Data.SmartColumn dsColumnFFieldType;
        private Selvirio.Data.SmartColumn dsColumnFOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsNotNull;
        private Selvirio.Data.SmartColumn dsColumnFIsLogicKey;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID;
        private DevExpress.XtraGrid.Columns.GridColumn colFSchemaID;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFFieldType;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsNotNull;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsLogicKey;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiDataType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityFName;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private Selvirio.Data.SmartColumn dsColumnFStartup;
        private DevExpress.XtraEditors.SimpleButton btnRemoveColumn;
        private DevExpress.XtraEditors.SimpleButton btnAddColumn;
    }
}

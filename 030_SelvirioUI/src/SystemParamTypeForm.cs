/*
 * A document form that lists and edits rows of the T_SystemParameters_ParaType table. One
 * SmartSource, keyed on FRowID, feeds both the grid page and the text boxes on the card page
 * through data bindings. The base class's initialization overrides attach the database access,
 * load the rows, and register this source and grid view as the master pair. New rows are filled
 * with a key, a version and a custom-type flag. Rows flagged as system types cannot be modified or
 * deleted, and the grid shows that flag as a localized label.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Furious.Data;

using Selvirio.Business;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// 系统参数类型基本信息
    /// </summary>
	public class SystemParamTypeForm : DocumentBase
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Holds the loaded rows and the current row. The grid and every card text box bind to this
        /// one source, so moving the current row updates both views.
        /// </summary>
        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFIsSystemType;
        private Furious.Data.SmartColumn dsColumnFValueTypeFullName;
        private Furious.Data.SmartColumn dsColumnFEditorTypeFullName;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsName;
        private DevExpress.XtraGrid.Columns.GridColumn colFChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colFEnName;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsSystemType;
        private DevExpress.XtraGrid.Columns.GridColumn colFValueTypeFullName;
        private DevExpress.XtraGrid.Columns.GridColumn colFEditorTypeFullName;
        private DevExpress.XtraGrid.Columns.GridColumn colFVersionID;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtEditorTypeName;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txtValueTypeName;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        /// <summary>
        /// Text editor assigned to the FIsSystemType grid column. Its displayed text is replaced in
        /// gridView1_CustomColumnDisplayText.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit colEditorIsSystemType;

        /// <summary>
        /// 初始化一个系统参数类型基本信息类
        /// </summary>
		public SystemParamTypeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
		protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            // Set before ReloadRecords so the reload below has the database access object it runs
            // SourceScript through.
            dsMaster.DbAccess = DbSelvirio;

            //加载数据
            dsMaster.ReloadRecords();
        }

        /// <summary>
        /// 初始化数据表格
        /// </summary>
		protected override void OnInitializationDataGrids()
        {
            // Assigning MasterSource and MasterGridView hands this source and view to the base
            // class for its master-grid handling.
            base.OnInitializationDataGrids();

            //指定数据表格绑定的数据源
            MasterSource = dsMaster;

            //数据表格绑定
            MasterGridView = gridView1;
        }

        /// <summary>
        /// 加载搜索栏的搜索选项
        /// </summary>
		public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            // Quick search matches against the three name columns only. The type-name and version
            // columns are left out.
            RegisterQuickSearchFields("FChsName", "FChtName", "FEnName");
        }

        /// <summary>
        /// 判断操作菜单等相关操作的可用状态
        /// </summary>
        /// <param name="actionInfo">当前操作菜单项</param>
        /// <returns>true为可用状态，false为不可用状态</returns>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // The base result is kept and can only be narrowed here. Other action keys, and a null
            // or empty key, return it unchanged.
            bool result = base.OnCanUseAction(actionInfo);
            if (actionInfo == null || string.IsNullOrEmpty(actionInfo.Key))
            {
                return result;
            }
            switch (actionInfo.Key)
            {
                case "Modify":
                case "Delete":
                    // A row whose FIsSystemType is true blocks Modify and Delete, even when the
                    // base class would allow them.
                    result = result
                        && !(bool)dsMaster.CurrentRowView["FIsSystemType"];
                    break;
            }
            return result;
        }

        protected override void OnMasterTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            base.OnMasterTableNewRow(sender, e);
            // FRowID is the source's primary column, so each new row needs a fresh Guid as its
            // key.
            e.Row["FRowID"] = Guid.NewGuid();
            // The version comes from a scalar query stored in SqlResources, run once for each new
            // row.
            e.Row["FVersionID"] = DbSelvirio.ExecuteScalar(
                Selvirio.UI.Properties.SqlResources.Metadata_SqlVersion);
            // New rows start as custom types, so OnCanUseAction leaves Modify and Delete available
            // for them.
            e.Row["FIsSystemType"] = false;
        }

        private void gridView1_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Only the FIsSystemType column is relabeled. All other columns keep their default
            // display text.
            if (!Object.Equals(e.Column, colFIsSystemType))
            {
                return;
            }
            // The stored boolean becomes a resource string, for example true shows the system-type
            // label and false shows the custom-type label.
            e.DisplayText = (bool)e.Value ? Resources.SystemParamTypeForm_SystemType : Resources.SystemParamTypeForm_CustomType;
        }

        /// <summary>
        /// 释放资源代码区开始
        /// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化界面代码的定义
        /// </summary>
		private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFIsSystemType = new Furious.Data.SmartColumn();
            this.dsColumnFValueTypeFullName = new Furious.Data.SmartColumn();
            this.dsColumnFEditorTypeFullName = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsSystemType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFValueTypeFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEditorTypeFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFVersionID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txtValueTypeName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txtEditorTypeName = new DevExpress.XtraEditors.TextEdit();
            this.colEditorIsSystemType = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.plCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValueTypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditorTypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colEditorIsSystemType)).BeginInit();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.TabIndex = 0;
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.plCard.Controls.Add(this.txtEditorTypeName);
            this.plCard.Controls.Add(this.labelControl8);
            this.plCard.Controls.Add(this.txtEnName);
            this.plCard.Controls.Add(this.txtValueTypeName);
            this.plCard.Controls.Add(this.labelControl3);
            this.plCard.Controls.Add(this.labelControl7);
            this.plCard.Controls.Add(this.txtChtName);
            this.plCard.Controls.Add(this.labelControl2);
            this.plCard.Controls.Add(this.txtChsName);
            this.plCard.Controls.Add(this.labelControl1);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridControl1);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.dsMaster;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.colEditorIsSystemType});
            this.gridControl1.Size = new System.Drawing.Size(713, 397);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // dsMaster
            // 
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFIsSystemType,
            this.dsColumnFValueTypeFullName,
            this.dsColumnFEditorTypeFullName,
            this.dsColumnFVersionID});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r\n      ,FIsSystemType\r\n      ,FValueTypeFullName\r\n      ,FEditorTypeFullName\r\n      ,FVersionID\r\n  FROM T_SystemParameters_ParaType", null, null);
            this.dsMaster.TableCaption = "T_SystemParameters_ParaType";
            this.dsMaster.TableName = "T_SystemParameters_ParaType";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "类型名称(简体)";
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldCaption = "类型名称(繁体)";
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldCaption = "类型名称(英文)";
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFIsSystemType
            // 
            this.dsColumnFIsSystemType.FieldAlias = null;
            this.dsColumnFIsSystemType.FieldCaption = "类型";
            this.dsColumnFIsSystemType.FieldName = "FIsSystemType";
            this.dsColumnFIsSystemType.FullName = "FIsSystemType";
            // 
            // dsColumnFValueTypeFullName
            // 
            this.dsColumnFValueTypeFullName.FieldAlias = null;
            this.dsColumnFValueTypeFullName.FieldCaption = "类型值定义";
            this.dsColumnFValueTypeFullName.FieldName = "FValueTypeFullName";
            this.dsColumnFValueTypeFullName.FullName = "FValueTypeFullName";
            // 
            // dsColumnFEditorTypeFullName
            // 
            this.dsColumnFEditorTypeFullName.FieldAlias = null;
            this.dsColumnFEditorTypeFullName.FieldCaption = "编辑控件类型";
            this.dsColumnFEditorTypeFullName.FieldName = "FEditorTypeFullName";
            this.dsColumnFEditorTypeFullName.FullName = "FEditorTypeFullName";
            // 
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID,
            this.colFChsName,
            this.colFChtName,
            this.colFEnName,
            this.colFIsSystemType,
            this.colFValueTypeFullName,
            this.colFEditorTypeFullName,
            this.colFVersionID});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomColumnDisplayText += this.gridView1_CustomColumnDisplayText;
            // 
            // colFRowID
            // 
            this.colFRowID.FieldName = "FRowID";
            this.colFRowID.Name = "colFRowID";
            this.colFRowID.OptionsColumn.ReadOnly = true;
            // 
            // colFChsName
            // 
            this.colFChsName.FieldName = "FChsName";
            this.colFChsName.Name = "colFChsName";
            this.colFChsName.OptionsColumn.ReadOnly = true;
            this.colFChsName.Visible = true;
            this.colFChsName.VisibleIndex = 1;
            this.colFChsName.Width = 206;
            // 
            // colFChtName
            // 
            this.colFChtName.FieldName = "FChtName";
            this.colFChtName.Name = "colFChtName";
            this.colFChtName.OptionsColumn.ReadOnly = true;
            this.colFChtName.Visible = true;
            this.colFChtName.VisibleIndex = 2;
            this.colFChtName.Width = 206;
            // 
            // colFEnName
            // 
            this.colFEnName.FieldName = "FEnName";
            this.colFEnName.Name = "colFEnName";
            this.colFEnName.OptionsColumn.ReadOnly = true;
            this.colFEnName.Visible = true;
            this.colFEnName.VisibleIndex = 3;
            this.colFEnName.Width = 208;
            // 
            // colFIsSystemType
            // 
            this.colFIsSystemType.ColumnEdit = this.colEditorIsSystemType;
            this.colFIsSystemType.FieldName = "FIsSystemType";
            this.colFIsSystemType.Name = "colFIsSystemType";
            this.colFIsSystemType.OptionsColumn.ReadOnly = true;
            this.colFIsSystemType.Visible = true;
            this.colFIsSystemType.VisibleIndex = 0;
            this.colFIsSystemType.Width = 72;
            // 
            // colFValueTypeFullName
            // 
            this.colFValueTypeFullName.FieldName = "FValueTypeFullName";
            this.colFValueTypeFullName.Name = "colFValueTypeFullName";
            this.colFValueTypeFullName.OptionsColumn.ReadOnly = true;
            // 
            // colFEditorTypeFullName
            // 
            this.colFEditorTypeFullName.FieldName = "FEditorTypeFullName";
            this.colFEditorTypeFullName.Name = "colFEditorTypeFullName";
            this.colFEditorTypeFullName.OptionsColumn.ReadOnly = true;
            // 
            // colFVersionID
            // 
            this.colFVersionID.FieldName = "FVersionID";
            this.colFVersionID.Name = "colFVersionID";
            this.colFVersionID.OptionsColumn.ReadOnly = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(49, 34);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(82, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "类型名称(简体)";
            // 
            // txtChsName
            // 
            this.txtChsName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FChsName", true));
            this.txtChsName.Location = new System.Drawing.Point(137, 31);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(552, 21);
            this.txtChsName.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(49, 61);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "类型名称(繁体)";
            // 
            // txtChtName
            // 
            this.txtChtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FChtName", true));
            this.txtChtName.Location = new System.Drawing.Point(137, 58);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(552, 21);
            this.txtChtName.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(49, 88);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(82, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "类型名称(英文)";
            // 
            // txtEnName
            // 
            this.txtEnName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FEnName", true));
            this.txtEnName.Location = new System.Drawing.Point(137, 85);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(552, 21);
            this.txtEnName.TabIndex = 5;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(47, 115);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(84, 14);
            this.labelControl7.TabIndex = 12;
            this.labelControl7.Text = "类型值实例化类";
            // 
            // txtValueTypeName
            // 
            this.txtValueTypeName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FValueTypeFullName", true));
            this.txtValueTypeName.Location = new System.Drawing.Point(137, 112);
            this.txtValueTypeName.Name = "txtValueTypeName";
            this.txtValueTypeName.Size = new System.Drawing.Size(552, 21);
            this.txtValueTypeName.TabIndex = 13;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(11, 142);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(120, 14);
            this.labelControl8.TabIndex = 14;
            this.labelControl8.Text = "类型编辑控件实例化类";
            // 
            // txtEditorTypeName
            // 
            this.txtEditorTypeName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FEditorTypeFullName", true));
            this.txtEditorTypeName.Location = new System.Drawing.Point(137, 139);
            this.txtEditorTypeName.Name = "txtEditorTypeName";
            this.txtEditorTypeName.Size = new System.Drawing.Size(552, 21);
            this.txtEditorTypeName.TabIndex = 15;
            // 
            // colEditorIsSystemType
            // 
            this.colEditorIsSystemType.AutoHeight = false;
            this.colEditorIsSystemType.Name = "colEditorIsSystemType";
            // 
            // SystemParamTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "SystemParamTypeForm";
            this.Text = "SystemParamTypeForm";
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            this.plCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValueTypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditorTypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colEditorIsSystemType)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

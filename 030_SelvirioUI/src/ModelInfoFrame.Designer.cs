  using Selvirio.UI.Properties;
namespace Selvirio.UI
{
    partial class ModelInfoFrame
    {
        /// <summary>
        /// Required designer variable.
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.t1_txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.t1_txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.t1_txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.t1_txtModelKey = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.dsErp = new Furious.Data.SmartSource();
            this.dsColumnFErpType = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFParentErpID = new Furious.Data.SmartColumn();
            this.dsColumnFName = new Furious.Data.SmartColumn();
            this.dsColumnFAdapterID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtModelKey.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(680, 480);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.xtraTabControl1_SelectedPageChanging);
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.t1_txtEnName);
            this.xtraTabPage1.Controls.Add(this.labelControl4);
            this.xtraTabPage1.Controls.Add(this.t1_txtChtName);
            this.xtraTabPage1.Controls.Add(this.labelControl3);
            this.xtraTabPage1.Controls.Add(this.t1_txtChsName);
            this.xtraTabPage1.Controls.Add(this.labelControl2);
            this.xtraTabPage1.Controls.Add(this.t1_txtModelKey);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(673, 450);
            this.xtraTabPage1.Text = "模块基本信息";
            // 
            // t1_txtEnName
            // 
            this.t1_txtEnName.Location = new System.Drawing.Point(114, 111);
            this.t1_txtEnName.Name = "t1_txtEnName";
            this.t1_txtEnName.Size = new System.Drawing.Size(534, 21);
            this.t1_txtEnName.TabIndex = 7;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(26, 114);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(82, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "模块名称(名称)";
            // 
            // t1_txtChtName
            // 
            this.t1_txtChtName.Location = new System.Drawing.Point(114, 84);
            this.t1_txtChtName.Name = "t1_txtChtName";
            this.t1_txtChtName.Size = new System.Drawing.Size(534, 21);
            this.t1_txtChtName.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(26, 87);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(82, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "模块名称(繁体)";
            // 
            // t1_txtChsName
            // 
            this.t1_txtChsName.Location = new System.Drawing.Point(114, 57);
            this.t1_txtChsName.Name = "t1_txtChsName";
            this.t1_txtChsName.Size = new System.Drawing.Size(534, 21);
            this.t1_txtChsName.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(26, 60);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "模块名称(简体)";
            // 
            // t1_txtModelKey
            // 
            this.t1_txtModelKey.Location = new System.Drawing.Point(114, 30);
            this.t1_txtModelKey.Name = "t1_txtModelKey";
            this.t1_txtModelKey.Size = new System.Drawing.Size(534, 21);
            this.t1_txtModelKey.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(60, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "模块标识";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gridControl1);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(673, 450);
            this.xtraTabPage2.Text = "模块系统参数";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(673, 450);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // dsErp
            // 
            this.dsErp.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFErpType,
            this.dsColumnFRowID,
            this.dsColumnFParentErpID,
            this.dsColumnFName,
            this.dsColumnFAdapterID});
            this.dsErp.Key = "dsErp";
            this.dsErp.OwnerControl = this;
            this.dsErp.ParentSource = null;
            this.dsErp.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsErp.SourceScript = new Furious.Data.SqlScript(@"SELECT FErpType
      ,FRowID
      ,FParentErpID
      ,FName
      ,FAdapterID
  FROM V_Erp", null, null);
            this.dsErp.TableCaption = "V_Erp";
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
            // ModelInfoFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "ModelInfoFrame";
            this.Size = new System.Drawing.Size(680, 480);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t1_txtModelKey.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.TextEdit t1_txtEnName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit t1_txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit t1_txtChsName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit t1_txtModelKey;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Furious.Data.SmartSource dsErp;
        private Furious.Data.SmartColumn dsColumnFErpType;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFParentErpID;
        private Furious.Data.SmartColumn dsColumnFName;
        private Furious.Data.SmartColumn dsColumnFAdapterID;
    }
}

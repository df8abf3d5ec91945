namespace Selvirio.UI
{
    partial class ImageSourceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridMaster = new DevExpress.XtraGrid.GridControl();
            this.dsMaster = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.dsColumnFHeight = new Furious.Data.SmartColumn();
            this.gvMaster = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFImageKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colFWidth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFHeight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.lookupColumn1 = new Furious.Data.LookupColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.lookupColumn2 = new Furious.Data.LookupColumn();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(TabControl)).BeginInit();
            TabControl.SuspendLayout();
            tabPageGrid.SuspendLayout();
            tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.plCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.pictureEdit1);
            this.plCard.Controls.Add(this.textEdit4);
            this.plCard.Controls.Add(this.label4);
            this.plCard.Controls.Add(this.textEdit3);
            this.plCard.Controls.Add(this.label3);
            this.plCard.Controls.Add(this.textEdit1);
            this.plCard.Controls.Add(this.label1);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridMaster);
            // 
            // gridMaster
            // 
            this.gridMaster.DataSource = this.dsMaster;
            this.gridMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMaster.Location = new System.Drawing.Point(0, 0);
            this.gridMaster.MainView = this.gvMaster;
            this.gridMaster.Name = "gridMaster";
            this.gridMaster.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.gridMaster.Size = new System.Drawing.Size(713, 397);
            this.gridMaster.TabIndex = 0;
            this.gridMaster.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMaster});
            // 
            // dsMaster
            // 
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.dsColumnFHeight,
            this.lookupColumn2});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = null;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.smartColumn1);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT FRowID, FImageKey, FImage, FHashcode, FWidth, FHeight\r\nFROM T_ImageResou" +
                    "rce", null, null);
            this.dsMaster.TableCaption = "图标资源";
            this.dsMaster.TableName = "T_ImageResource";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.AllowEmpty = false;
            this.smartColumn2.AllowExists = false;
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "图片编码";
            this.smartColumn2.FieldName = "FImageKey";
            this.smartColumn2.FullName = "FImageKey";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldCaption = "图片";
            this.smartColumn3.FieldName = "FImage";
            this.smartColumn3.FullName = "FImage";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldCaption = "哈希值";
            this.smartColumn4.FieldName = "FHashcode";
            this.smartColumn4.FullName = "FHashcode";
            this.smartColumn4.ReadOnly = true;
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldCaption = "宽度";
            this.smartColumn5.FieldName = "FWidth";
            this.smartColumn5.FullName = "FWidth";
            this.smartColumn5.ReadOnly = true;
            // 
            // dsColumnFHeight
            // 
            this.dsColumnFHeight.FieldAlias = null;
            this.dsColumnFHeight.FieldCaption = "高度";
            this.dsColumnFHeight.FieldName = "FHeight";
            this.dsColumnFHeight.FullName = "FHeight";
            // 
            // gvMaster
            // 
            this.gvMaster.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFImageKey,
            this.colFImage,
            this.colFWidth,
            this.colFHeight});
            this.gvMaster.GridControl = this.gridMaster;
            this.gvMaster.Name = "gvMaster";
            this.gvMaster.OptionsView.ShowGroupPanel = false;
            // 
            // colFImageKey
            // 
            this.colFImageKey.FieldName = "FImageKey";
            this.colFImageKey.Name = "colFImageKey";
            this.colFImageKey.OptionsColumn.ReadOnly = true;
            this.colFImageKey.Visible = true;
            this.colFImageKey.VisibleIndex = 0;
            // 
            // colFImage
            // 
            this.colFImage.ColumnEdit = this.repositoryItemPictureEdit1;
            this.colFImage.FieldName = "FImage";
            this.colFImage.Name = "colFImage";
            this.colFImage.OptionsColumn.ReadOnly = true;
            this.colFImage.Visible = true;
            this.colFImage.VisibleIndex = 1;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // colFWidth
            // 
            this.colFWidth.FieldName = "FWidth";
            this.colFWidth.Name = "colFWidth";
            this.colFWidth.OptionsColumn.ReadOnly = true;
            this.colFWidth.Visible = true;
            this.colFWidth.VisibleIndex = 2;
            // 
            // colFHeight
            // 
            this.colFHeight.FieldName = "FHeight";
            this.colFHeight.Name = "colFHeight";
            this.colFHeight.OptionsColumn.ReadOnly = true;
            this.colFHeight.Visible = true;
            this.colFHeight.VisibleIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "图片编码";
            // 
            // textEdit1
            // 
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FImageKey", true));
            this.textEdit1.Location = new System.Drawing.Point(87, 22);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(342, 21);
            this.textEdit1.TabIndex = 1;
            // 
            // textEdit3
            // 
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FHeight", true));
            this.textEdit3.Location = new System.Drawing.Point(87, 49);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Size = new System.Drawing.Size(342, 21);
            this.textEdit3.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 14);
            this.label3.TabIndex = 4;
            this.label3.Text = "图片高度";
            // 
            // textEdit4
            // 
            this.textEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FWidth", true));
            this.textEdit4.Location = new System.Drawing.Point(87, 76);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(342, 21);
            this.textEdit4.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 14);
            this.label4.TabIndex = 6;
            this.label4.Text = "图片宽度";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Location = new System.Drawing.Point(87, 103);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.NullText = "双击选择图标";
            this.pictureEdit1.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.DoubleClick += new System.EventHandler(this.PictureEdit1PropertiesDoubleClick);
            this.pictureEdit1.Size = new System.Drawing.Size(211, 159);
            this.pictureEdit1.TabIndex = 12;
            this.pictureEdit1.Tag = "1";
            this.pictureEdit1.ToolTip = "双击选择图标";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dsMaster;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "选择图像文件";
            // 
            // lookupColumn1
            // 
            this.lookupColumn1.FieldAlias = "222";
            this.lookupColumn1.FieldCaption = "111";
            this.lookupColumn1.FieldName = "lookupColumn1";
            this.lookupColumn1.FullName = "333";
            this.lookupColumn1.LookupProperties.Script = new Furious.Data.SqlScript(null, null, null);
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = "222";
            this.smartColumn6.FieldCaption = "111";
            this.smartColumn6.FieldName = "lookupColumn1";
            this.smartColumn6.FullName = "333";
            // 
            // lookupColumn2
            // 
            this.lookupColumn2.FieldAlias = "222";
            this.lookupColumn2.FieldCaption = "111";
            this.lookupColumn2.FieldName = "lookupColumn1";
            this.lookupColumn2.FullName = "333";
            this.lookupColumn2.LookupProperties.Script = new Furious.Data.SqlScript(null, null, null);
            // 
            // ImageSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "ImageSourceForm";
            this.Text = "ImageSourceForm";
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(TabControl)).EndInit();
            TabControl.ResumeLayout(false);
            tabPageGrid.ResumeLayout(false);
            tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            this.plCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraGrid.GridControl gridMaster;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMaster;
        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn colFImageKey;
        private DevExpress.XtraGrid.Columns.GridColumn colFImage;
        private DevExpress.XtraGrid.Columns.GridColumn colFWidth;
        private DevExpress.XtraGrid.Columns.GridColumn colFHeight;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private Furious.Data.SmartColumn dsColumnFHeight;
        private Furious.Data.LookupColumn lookupColumn1;
        private Furious.Data.LookupColumn lookupColumn2;
        private Furious.Data.SmartColumn smartColumn6;
    }
}

namespace Selvirio.UI
{
	partial class MetadataTableSelectFrame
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetadataTableSelectFrame));
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.MetadataGrid = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.ColFCatalog = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFTableName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.ColFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFObject = new DevExpress.XtraGrid.Columns.GridColumn();
			this.textEditFilter = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MetadataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditFilter.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			// 
			// MetadataGrid
			// 
			this.MetadataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MetadataGrid.Location = new System.Drawing.Point(0, 21);
			this.MetadataGrid.MainView = this.gridView1;
			this.MetadataGrid.Name = "MetadataGrid";
			this.MetadataGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemImageComboBox1});
			this.MetadataGrid.Size = new System.Drawing.Size(550, 404);
			this.MetadataGrid.TabIndex = 0;
			this.MetadataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.ColFCatalog,
			this.colFTableName,
			this.ColFChsName,
			this.colFObject});
			this.gridView1.GridControl = this.MetadataGrid;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsPrint.PrintVertLines = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// ColFCatalog
			// 
			this.ColFCatalog.Caption = "分类";
			this.ColFCatalog.FieldName = "FCatalog";
			this.ColFCatalog.Name = "ColFCatalog";
			this.ColFCatalog.Visible = true;
			this.ColFCatalog.VisibleIndex = 0;
			// 
			// colFTableName
			// 
			this.colFTableName.Caption = "对应的表名";
			this.colFTableName.ColumnEdit = this.repositoryItemImageComboBox1;
			this.colFTableName.FieldName = "FTableName";
			this.colFTableName.Name = "colFTableName";
			this.colFTableName.Visible = true;
			this.colFTableName.VisibleIndex = 1;
			// 
			// repositoryItemImageComboBox1
			// 
			this.repositoryItemImageComboBox1.AutoHeight = false;
			this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
			this.repositoryItemImageComboBox1.SmallImages = this.imageCollection;
			// 
			// ColFChsName
			// 
			this.ColFChsName.Caption = "元数据表名称";
			this.ColFChsName.FieldName = "FChsName";
			this.ColFChsName.Name = "ColFChsName";
			this.ColFChsName.Visible = true;
			this.ColFChsName.VisibleIndex = 2;
			// 
			// colFObject
			// 
			this.colFObject.Caption = "gridColumn1";
			this.colFObject.FieldName = "FObject";
			this.colFObject.Name = "colFObject";
			// 
			// textEditFilter
			// 
			this.textEditFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.textEditFilter.Location = new System.Drawing.Point(0, 0);
			this.textEditFilter.Name = "textEditFilter";
			this.textEditFilter.Size = new System.Drawing.Size(550, 21);
			this.textEditFilter.TabIndex = 1;
			// 
			// MetadataTableSelectFrame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.MetadataGrid);
			this.Controls.Add(this.textEditFilter);
			this.Name = "MetadataTableSelectFrame";
			this.Size = new System.Drawing.Size(550, 425);
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MetadataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditFilter.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.Utils.ImageCollection imageCollection;
		private DevExpress.XtraGrid.GridControl MetadataGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn ColFChsName;
		private DevExpress.XtraGrid.Columns.GridColumn ColFCatalog;
		private DevExpress.XtraGrid.Columns.GridColumn colFObject;
		private DevExpress.XtraEditors.TextEdit textEditFilter;
		private DevExpress.XtraGrid.Columns.GridColumn colFTableName;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
	}
}

namespace Selvirio.UI
{
	partial class BarcodeSourceStoreMappingFrame
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeSourceStoreMappingFrame));
			this.t1_gcSource = new DevExpress.XtraEditors.GroupControl();
			this.t1_cbbQueryColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.t1_gcStore = new DevExpress.XtraEditors.GroupControl();
			this.t1_cbbStoreColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.t1_cbbMappingColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.t1_btnAdd = new DevExpress.XtraEditors.SimpleButton();
			this.t1_btnRemove = new DevExpress.XtraEditors.SimpleButton();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainerControl5 = new DevExpress.XtraEditors.SplitContainerControl();
			this.t1_btnSmartAddMapping = new DevExpress.XtraEditors.SimpleButton();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.t2_btnFilterMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnDisMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnRemoveFilter = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnRemoveDisplay = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnFilterMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnDisMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnAdd2Filter = new DevExpress.XtraEditors.SimpleButton();
			this.t2_btnAdd2Display = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
			this.t2_cbbFilterList = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
			this.t2_cbbDisplayList = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.t2_cbbStoreList = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl12 = new DevExpress.XtraEditors.GroupControl();
			this.t2_gridControl = new DevExpress.XtraGrid.GridControl();
			this.t2_gvPreview = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.searchPanel = new BarcodeSourceSearchPanel();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
			this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
			this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
			this.t3_btnRemoveGroup = new DevExpress.XtraEditors.SimpleButton();
			this.t3_btnGroupMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.t3_cbbPropertyGroup = new DevExpress.XtraEditors.ImageListBoxControl();
			this.t3_btnAddGroup = new DevExpress.XtraEditors.SimpleButton();
			this.t3_btnGroupMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.t3_btnPropertyMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.t3_btnPropertyMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.t3_btnRemoveProperty = new DevExpress.XtraEditors.SimpleButton();
			this.t3_btnAddProperty = new DevExpress.XtraEditors.SimpleButton();
			this.t3_gcCurrGroupProperty = new DevExpress.XtraEditors.GroupControl();
			this.t3_cbbCurrGroupProperty = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.t3_cbbNoGroupProperty = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.t3_detailPreview = new DevExpress.XtraVerticalGrid.PropertyGridControl();
			this.categoryRow1 = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
			this.editorRow1 = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
			this.categoryRow2 = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
			this.editorRow2 = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
			this.editorRow3 = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
			this.editorRow4 = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
			this.editorRow5 = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
			this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainerControl4 = new DevExpress.XtraEditors.SplitContainerControl();
			this.t4_btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.t4_btnRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
			this.t4_btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.t4_btnAddColumn = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
			this.t4_cbbSetedStoreColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
			this.t4_cbbStoreColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl13 = new DevExpress.XtraEditors.GroupControl();
			this.t4_previewGrid = new DevExpress.XtraGrid.GridControl();
			this.t4_previewView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.t5_btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.t5_btnRemove = new DevExpress.XtraEditors.SimpleButton();
			this.t5_btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.t5_btnAdd = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl10 = new DevExpress.XtraEditors.GroupControl();
			this.t5_cbbReportColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl11 = new DevExpress.XtraEditors.GroupControl();
			this.t5_cbbStoreColumns = new DevExpress.XtraEditors.ImageListBoxControl();
			this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
			this.gridPropertySet = new DevExpress.XtraGrid.GridControl();
			this.viewPropertySet = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.t1_gcSource)).BeginInit();
			this.t1_gcSource.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t1_cbbQueryColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.t1_gcStore)).BeginInit();
			this.t1_gcStore.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t1_cbbStoreColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t1_cbbMappingColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl5)).BeginInit();
			this.splitContainerControl5.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
			this.groupControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t2_cbbFilterList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
			this.groupControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t2_cbbDisplayList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t2_cbbStoreList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl12)).BeginInit();
			this.groupControl12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t2_gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.t2_gvPreview)).BeginInit();
			this.xtraTabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
			this.splitContainerControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
			this.splitContainerControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
			this.groupControl7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t3_cbbPropertyGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.t3_gcCurrGroupProperty)).BeginInit();
			this.t3_gcCurrGroupProperty.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t3_cbbCurrGroupProperty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t3_cbbNoGroupProperty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t3_detailPreview)).BeginInit();
			this.xtraTabPage5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).BeginInit();
			this.splitContainerControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl9)).BeginInit();
			this.groupControl9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t4_cbbSetedStoreColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl8)).BeginInit();
			this.groupControl8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t4_cbbStoreColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl13)).BeginInit();
			this.groupControl13.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t4_previewGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.t4_previewView)).BeginInit();
			this.xtraTabPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl10)).BeginInit();
			this.groupControl10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t5_cbbReportColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl11)).BeginInit();
			this.groupControl11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t5_cbbStoreColumns)).BeginInit();
			this.xtraTabPage6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPropertySet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.viewPropertySet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			this.SuspendLayout();
			// 
			// t1_gcSource
			// 
			this.t1_gcSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.t1_gcSource.Controls.Add(this.t1_cbbQueryColumns);
			this.t1_gcSource.Location = new System.Drawing.Point(3, 3);
			this.t1_gcSource.Name = "t1_gcSource";
			this.t1_gcSource.Size = new System.Drawing.Size(381, 261);
			this.t1_gcSource.TabIndex = 0;
			this.t1_gcSource.Text = "条码查询数据源";
			// 
			// t1_cbbQueryColumns
			// 
			this.t1_cbbQueryColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t1_cbbQueryColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t1_cbbQueryColumns.ImageList = this.imageCollection1;
			this.t1_cbbQueryColumns.Location = new System.Drawing.Point(2, 23);
			this.t1_cbbQueryColumns.Name = "t1_cbbQueryColumns";
			this.t1_cbbQueryColumns.Size = new System.Drawing.Size(377, 236);
			this.t1_cbbQueryColumns.TabIndex = 0;
			// 
			// imageCollection1
			// 
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.Images.SetKeyName(0, "bullet_pink");
			this.imageCollection1.Images.SetKeyName(1, "bullet_purple");
			this.imageCollection1.Images.SetKeyName(2, "bullet_orange");
			// 
			// t1_gcStore
			// 
			this.t1_gcStore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.t1_gcStore.Controls.Add(this.t1_cbbStoreColumns);
			this.t1_gcStore.Location = new System.Drawing.Point(388, 3);
			this.t1_gcStore.Name = "t1_gcStore";
			this.t1_gcStore.Size = new System.Drawing.Size(385, 261);
			this.t1_gcStore.TabIndex = 1;
			this.t1_gcStore.Text = "条码存储数据源";
			// 
			// t1_cbbStoreColumns
			// 
			this.t1_cbbStoreColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t1_cbbStoreColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t1_cbbStoreColumns.ImageList = this.imageCollection1;
			this.t1_cbbStoreColumns.Location = new System.Drawing.Point(2, 23);
			this.t1_cbbStoreColumns.Name = "t1_cbbStoreColumns";
			this.t1_cbbStoreColumns.Size = new System.Drawing.Size(381, 236);
			this.t1_cbbStoreColumns.TabIndex = 0;
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.t1_cbbMappingColumns);
			this.groupControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl3.Location = new System.Drawing.Point(0, 0);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(776, 273);
			this.groupControl3.TabIndex = 5;
			this.groupControl3.Text = "已设定条码储存源列";
			// 
			// t1_cbbMappingColumns
			// 
			this.t1_cbbMappingColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t1_cbbMappingColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t1_cbbMappingColumns.ImageList = this.imageCollection1;
			this.t1_cbbMappingColumns.Location = new System.Drawing.Point(2, 23);
			this.t1_cbbMappingColumns.Name = "t1_cbbMappingColumns";
			this.t1_cbbMappingColumns.Size = new System.Drawing.Size(772, 248);
			this.t1_cbbMappingColumns.TabIndex = 0;
			// 
			// t1_btnAdd
			// 
			this.t1_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t1_btnAdd.Image = global::Selvirio.UI.Properties.Resources.Common_Append;
			this.t1_btnAdd.Location = new System.Drawing.Point(23, 270);
			this.t1_btnAdd.Name = "t1_btnAdd";
			this.t1_btnAdd.Size = new System.Drawing.Size(148, 23);
			this.t1_btnAdd.TabIndex = 2;
			this.t1_btnAdd.Text = "添加条码数据映射";
			this.t1_btnAdd.Click += new System.EventHandler(this.t1_btnAdd_Click);
			// 
			// t1_btnRemove
			// 
			this.t1_btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t1_btnRemove.Image = global::Selvirio.UI.Properties.Resources.Common_Remove;
			this.t1_btnRemove.Location = new System.Drawing.Point(175, 270);
			this.t1_btnRemove.Name = "t1_btnRemove";
			this.t1_btnRemove.Size = new System.Drawing.Size(148, 23);
			this.t1_btnRemove.TabIndex = 3;
			this.t1_btnRemove.Text = "移除条码数据映射";
			this.t1_btnRemove.Click += new System.EventHandler(this.t1_btnRemove_Click);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl1.Size = new System.Drawing.Size(783, 607);
			this.xtraTabControl1.TabIndex = 0;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.xtraTabPage1,
				this.xtraTabPage2,
				this.xtraTabPage3,
				this.xtraTabPage5,
				this.xtraTabPage4,
				this.xtraTabPage6});
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.splitContainerControl5);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(776, 577);
			this.xtraTabPage1.Text = "条码数据源映射";
			// 
			// splitContainerControl5
			// 
			this.splitContainerControl5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl5.Horizontal = false;
			this.splitContainerControl5.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl5.Name = "splitContainerControl5";
			this.splitContainerControl5.Panel1.Controls.Add(this.t1_btnAdd);
			this.splitContainerControl5.Panel1.Controls.Add(this.t1_gcSource);
			this.splitContainerControl5.Panel1.Controls.Add(this.t1_btnRemove);
			this.splitContainerControl5.Panel1.Controls.Add(this.t1_gcStore);
			this.splitContainerControl5.Panel1.Controls.Add(this.t1_btnSmartAddMapping);
			this.splitContainerControl5.Panel1.Text = "Panel1";
			this.splitContainerControl5.Panel1.SizeChanged += new System.EventHandler(this.splitContainerControl5_Panel1_SizeChanged);
			this.splitContainerControl5.Panel2.Controls.Add(this.groupControl3);
			this.splitContainerControl5.Panel2.Text = "Panel2";
			this.splitContainerControl5.Size = new System.Drawing.Size(776, 577);
			this.splitContainerControl5.SplitterPosition = 298;
			this.splitContainerControl5.TabIndex = 7;
			this.splitContainerControl5.Text = "splitContainerControl5";
			// 
			// t1_btnSmartAddMapping
			// 
			this.t1_btnSmartAddMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t1_btnSmartAddMapping.Image = global::Selvirio.UI.Properties.Resources.QRCode;
			this.t1_btnSmartAddMapping.Location = new System.Drawing.Point(329, 270);
			this.t1_btnSmartAddMapping.Name = "t1_btnSmartAddMapping";
			this.t1_btnSmartAddMapping.Size = new System.Drawing.Size(148, 23);
			this.t1_btnSmartAddMapping.TabIndex = 4;
			this.t1_btnSmartAddMapping.Text = "智能匹配数据映射";
			this.t1_btnSmartAddMapping.Click += new System.EventHandler(this.t1_btnSmartAddMapping_Click);
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.splitContainerControl1);
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Size = new System.Drawing.Size(776, 577);
			this.xtraTabPage2.Text = "查询网格设定";
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl1.Horizontal = false;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnFilterMoveDown);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnDisMoveDown);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnRemoveFilter);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnRemoveDisplay);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnFilterMoveUp);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnDisMoveUp);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnAdd2Filter);
			this.splitContainerControl1.Panel1.Controls.Add(this.t2_btnAdd2Display);
			this.splitContainerControl1.Panel1.Controls.Add(this.groupControl6);
			this.splitContainerControl1.Panel1.Controls.Add(this.groupControl5);
			this.splitContainerControl1.Panel1.Controls.Add(this.groupControl4);
			this.splitContainerControl1.Panel1.Text = "Panel1";
			this.splitContainerControl1.Panel1.SizeChanged += new System.EventHandler(this.splitContainerControl1_Panel1_SizeChanged);
			this.splitContainerControl1.Panel2.Controls.Add(this.groupControl12);
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.Size = new System.Drawing.Size(776, 577);
			this.splitContainerControl1.SplitterPosition = 285;
			this.splitContainerControl1.TabIndex = 0;
			this.splitContainerControl1.Text = "splitContainerControl1";
			// 
			// t2_btnFilterMoveDown
			// 
			this.t2_btnFilterMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t2_btnFilterMoveDown.Image = global::Selvirio.UI.Properties.Resources.Simg_Down;
			this.t2_btnFilterMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnFilterMoveDown.Location = new System.Drawing.Point(709, 248);
			this.t2_btnFilterMoveDown.Name = "t2_btnFilterMoveDown";
			this.t2_btnFilterMoveDown.Size = new System.Drawing.Size(39, 23);
			this.t2_btnFilterMoveDown.TabIndex = 10;
			this.t2_btnFilterMoveDown.Click += new System.EventHandler(this.t2_btnFilterMoveDown_Click);
			// 
			// t2_btnDisMoveDown
			// 
			this.t2_btnDisMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t2_btnDisMoveDown.Image = global::Selvirio.UI.Properties.Resources.Simg_Down;
			this.t2_btnDisMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnDisMoveDown.Location = new System.Drawing.Point(458, 248);
			this.t2_btnDisMoveDown.Name = "t2_btnDisMoveDown";
			this.t2_btnDisMoveDown.Size = new System.Drawing.Size(39, 23);
			this.t2_btnDisMoveDown.TabIndex = 7;
			this.t2_btnDisMoveDown.Click += new System.EventHandler(this.t2_btnDisMoveDown_Click);
			// 
			// t2_btnRemoveFilter
			// 
			this.t2_btnRemoveFilter.Image = global::Selvirio.UI.Properties.Resources.Common_Left;
			this.t2_btnRemoveFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnRemoveFilter.Location = new System.Drawing.Point(458, 55);
			this.t2_btnRemoveFilter.Name = "t2_btnRemoveFilter";
			this.t2_btnRemoveFilter.Size = new System.Drawing.Size(39, 23);
			this.t2_btnRemoveFilter.TabIndex = 5;
			this.t2_btnRemoveFilter.Click += new System.EventHandler(this.t2_btnRemoveFilter_Click);
			// 
			// t2_btnRemoveDisplay
			// 
			this.t2_btnRemoveDisplay.Image = global::Selvirio.UI.Properties.Resources.Common_Left;
			this.t2_btnRemoveDisplay.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnRemoveDisplay.Location = new System.Drawing.Point(209, 55);
			this.t2_btnRemoveDisplay.Name = "t2_btnRemoveDisplay";
			this.t2_btnRemoveDisplay.Size = new System.Drawing.Size(39, 23);
			this.t2_btnRemoveDisplay.TabIndex = 2;
			this.t2_btnRemoveDisplay.Click += new System.EventHandler(this.t2_btnRemoveDisplay_Click);
			// 
			// t2_btnFilterMoveUp
			// 
			this.t2_btnFilterMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t2_btnFilterMoveUp.Image = global::Selvirio.UI.Properties.Resources.Simg_Up;
			this.t2_btnFilterMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnFilterMoveUp.Location = new System.Drawing.Point(709, 219);
			this.t2_btnFilterMoveUp.Name = "t2_btnFilterMoveUp";
			this.t2_btnFilterMoveUp.Size = new System.Drawing.Size(39, 23);
			this.t2_btnFilterMoveUp.TabIndex = 9;
			this.t2_btnFilterMoveUp.Click += new System.EventHandler(this.t2_btnFilterMoveUp_Click);
			// 
			// t2_btnDisMoveUp
			// 
			this.t2_btnDisMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.t2_btnDisMoveUp.Image = global::Selvirio.UI.Properties.Resources.Simg_Up;
			this.t2_btnDisMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnDisMoveUp.Location = new System.Drawing.Point(458, 219);
			this.t2_btnDisMoveUp.Name = "t2_btnDisMoveUp";
			this.t2_btnDisMoveUp.Size = new System.Drawing.Size(39, 23);
			this.t2_btnDisMoveUp.TabIndex = 6;
			this.t2_btnDisMoveUp.Click += new System.EventHandler(this.t2_btnDisMoveUp_Click);
			// 
			// t2_btnAdd2Filter
			// 
			this.t2_btnAdd2Filter.Image = global::Selvirio.UI.Properties.Resources.Common_Right;
			this.t2_btnAdd2Filter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnAdd2Filter.Location = new System.Drawing.Point(458, 26);
			this.t2_btnAdd2Filter.Name = "t2_btnAdd2Filter";
			this.t2_btnAdd2Filter.Size = new System.Drawing.Size(39, 23);
			this.t2_btnAdd2Filter.TabIndex = 4;
			this.t2_btnAdd2Filter.Click += new System.EventHandler(this.t2_btnAdd2Filter_Click);
			// 
			// t2_btnAdd2Display
			// 
			this.t2_btnAdd2Display.Image = global::Selvirio.UI.Properties.Resources.Common_Right;
			this.t2_btnAdd2Display.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t2_btnAdd2Display.Location = new System.Drawing.Point(209, 26);
			this.t2_btnAdd2Display.Name = "t2_btnAdd2Display";
			this.t2_btnAdd2Display.Size = new System.Drawing.Size(39, 23);
			this.t2_btnAdd2Display.TabIndex = 1;
			this.t2_btnAdd2Display.Click += new System.EventHandler(this.t2_btnAdd2Display_Click);
			// 
			// groupControl6
			// 
			this.groupControl6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl6.Controls.Add(this.t2_cbbFilterList);
			this.groupControl6.Location = new System.Drawing.Point(503, 3);
			this.groupControl6.Name = "groupControl6";
			this.groupControl6.Size = new System.Drawing.Size(200, 276);
			this.groupControl6.TabIndex = 8;
			this.groupControl6.Text = "查询数据列";
			// 
			// t2_cbbFilterList
			// 
			this.t2_cbbFilterList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t2_cbbFilterList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t2_cbbFilterList.ImageList = this.imageCollection1;
			this.t2_cbbFilterList.Location = new System.Drawing.Point(2, 23);
			this.t2_cbbFilterList.Name = "t2_cbbFilterList";
			this.t2_cbbFilterList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t2_cbbFilterList.Size = new System.Drawing.Size(196, 251);
			this.t2_cbbFilterList.TabIndex = 0;
			// 
			// groupControl5
			// 
			this.groupControl5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl5.Controls.Add(this.t2_cbbDisplayList);
			this.groupControl5.Location = new System.Drawing.Point(254, 3);
			this.groupControl5.Name = "groupControl5";
			this.groupControl5.Size = new System.Drawing.Size(200, 276);
			this.groupControl5.TabIndex = 3;
			this.groupControl5.Text = "显示数据列";
			// 
			// t2_cbbDisplayList
			// 
			this.t2_cbbDisplayList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t2_cbbDisplayList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t2_cbbDisplayList.ImageList = this.imageCollection1;
			this.t2_cbbDisplayList.Location = new System.Drawing.Point(2, 23);
			this.t2_cbbDisplayList.Name = "t2_cbbDisplayList";
			this.t2_cbbDisplayList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t2_cbbDisplayList.Size = new System.Drawing.Size(196, 251);
			this.t2_cbbDisplayList.TabIndex = 0;
			// 
			// groupControl4
			// 
			this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl4.Controls.Add(this.t2_cbbStoreList);
			this.groupControl4.Location = new System.Drawing.Point(3, 3);
			this.groupControl4.Name = "groupControl4";
			this.groupControl4.Size = new System.Drawing.Size(200, 276);
			this.groupControl4.TabIndex = 0;
			this.groupControl4.Text = "可选数据列";
			// 
			// t2_cbbStoreList
			// 
			this.t2_cbbStoreList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t2_cbbStoreList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t2_cbbStoreList.ImageList = this.imageCollection1;
			this.t2_cbbStoreList.Location = new System.Drawing.Point(2, 23);
			this.t2_cbbStoreList.Name = "t2_cbbStoreList";
			this.t2_cbbStoreList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t2_cbbStoreList.Size = new System.Drawing.Size(196, 251);
			this.t2_cbbStoreList.TabIndex = 0;
			// 
			// groupControl12
			// 
			this.groupControl12.Controls.Add(this.t2_gridControl);
			this.groupControl12.Controls.Add(this.searchPanel);
			this.groupControl12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl12.Location = new System.Drawing.Point(0, 0);
			this.groupControl12.Name = "groupControl12";
			this.groupControl12.Size = new System.Drawing.Size(776, 285);
			this.groupControl12.TabIndex = 1;
			this.groupControl12.Text = "预览效果";
			// 
			// t2_gridControl
			// 
			this.t2_gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t2_gridControl.Location = new System.Drawing.Point(2, 49);
			this.t2_gridControl.MainView = this.t2_gvPreview;
			this.t2_gridControl.Name = "t2_gridControl";
			this.t2_gridControl.Size = new System.Drawing.Size(772, 234);
			this.t2_gridControl.TabIndex = 0;
			this.t2_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.t2_gvPreview});
			// 
			// t2_gvPreview
			// 
			this.t2_gvPreview.GridControl = this.t2_gridControl;
			this.t2_gvPreview.Name = "t2_gvPreview";
			this.t2_gvPreview.OptionsView.ColumnAutoWidth = false;
			this.t2_gvPreview.OptionsView.ShowGroupPanel = false;
			// 
			// searchPanel
			// 
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.Location = new System.Drawing.Point(2, 23);
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.Size = new System.Drawing.Size(772, 26);
			this.searchPanel.TabIndex = 1;
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.Controls.Add(this.splitContainerControl2);
			this.xtraTabPage3.Name = "xtraTabPage3";
			this.xtraTabPage3.Size = new System.Drawing.Size(776, 577);
			this.xtraTabPage3.Text = "条码详细信息";
			// 
			// splitContainerControl2
			// 
			this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl2.Name = "splitContainerControl2";
			this.splitContainerControl2.Panel1.Controls.Add(this.splitContainerControl3);
			this.splitContainerControl2.Panel1.Text = "Panel1";
			this.splitContainerControl2.Panel2.Controls.Add(this.groupControl2);
			this.splitContainerControl2.Panel2.Text = "Panel2";
			this.splitContainerControl2.Size = new System.Drawing.Size(776, 577);
			this.splitContainerControl2.SplitterPosition = 218;
			this.splitContainerControl2.TabIndex = 0;
			this.splitContainerControl2.Text = "splitContainerControl2";
			// 
			// splitContainerControl3
			// 
			this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl3.Horizontal = false;
			this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl3.Name = "splitContainerControl3";
			this.splitContainerControl3.Panel1.Controls.Add(this.groupControl7);
			this.splitContainerControl3.Panel1.Text = "Panel1";
			this.splitContainerControl3.Panel2.Controls.Add(this.t3_btnPropertyMoveDown);
			this.splitContainerControl3.Panel2.Controls.Add(this.t3_btnPropertyMoveUp);
			this.splitContainerControl3.Panel2.Controls.Add(this.t3_btnRemoveProperty);
			this.splitContainerControl3.Panel2.Controls.Add(this.t3_btnAddProperty);
			this.splitContainerControl3.Panel2.Controls.Add(this.t3_gcCurrGroupProperty);
			this.splitContainerControl3.Panel2.Controls.Add(this.groupControl1);
			this.splitContainerControl3.Panel2.Text = "Panel2";
			this.splitContainerControl3.Panel2.SizeChanged += new System.EventHandler(this.splitContainerControl3_Panel2_SizeChanged);
			this.splitContainerControl3.Size = new System.Drawing.Size(552, 577);
			this.splitContainerControl3.SplitterPosition = 217;
			this.splitContainerControl3.TabIndex = 0;
			this.splitContainerControl3.Text = "splitContainerControl3";
			// 
			// groupControl7
			// 
			this.groupControl7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupControl7.Controls.Add(this.t3_btnRemoveGroup);
			this.groupControl7.Controls.Add(this.t3_btnGroupMoveDown);
			this.groupControl7.Controls.Add(this.t3_cbbPropertyGroup);
			this.groupControl7.Controls.Add(this.t3_btnAddGroup);
			this.groupControl7.Controls.Add(this.t3_btnGroupMoveUp);
			this.groupControl7.Location = new System.Drawing.Point(3, 3);
			this.groupControl7.Name = "groupControl7";
			this.groupControl7.Size = new System.Drawing.Size(546, 209);
			this.groupControl7.TabIndex = 0;
			this.groupControl7.Text = "分组管理";
			// 
			// t3_btnRemoveGroup
			// 
			this.t3_btnRemoveGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.t3_btnRemoveGroup.Image = global::Selvirio.UI.Properties.Resources.Common_Remove;
			this.t3_btnRemoveGroup.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnRemoveGroup.Location = new System.Drawing.Point(500, 55);
			this.t3_btnRemoveGroup.Name = "t3_btnRemoveGroup";
			this.t3_btnRemoveGroup.Size = new System.Drawing.Size(39, 23);
			this.t3_btnRemoveGroup.TabIndex = 2;
			this.t3_btnRemoveGroup.Click += new System.EventHandler(this.t3_btnRemoveGroup_Click);
			// 
			// t3_btnGroupMoveDown
			// 
			this.t3_btnGroupMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.t3_btnGroupMoveDown.Image = global::Selvirio.UI.Properties.Resources.Simg_Down;
			this.t3_btnGroupMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnGroupMoveDown.Location = new System.Drawing.Point(500, 113);
			this.t3_btnGroupMoveDown.Name = "t3_btnGroupMoveDown";
			this.t3_btnGroupMoveDown.Size = new System.Drawing.Size(39, 23);
			this.t3_btnGroupMoveDown.TabIndex = 4;
			this.t3_btnGroupMoveDown.Click += new System.EventHandler(this.t3_btnGroupMoveDown_Click);
			// 
			// t3_cbbPropertyGroup
			// 
			this.t3_cbbPropertyGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.t3_cbbPropertyGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t3_cbbPropertyGroup.ImageList = this.imageCollection1;
			this.t3_cbbPropertyGroup.Location = new System.Drawing.Point(5, 26);
			this.t3_cbbPropertyGroup.Name = "t3_cbbPropertyGroup";
			this.t3_cbbPropertyGroup.Size = new System.Drawing.Size(489, 178);
			this.t3_cbbPropertyGroup.TabIndex = 0;
			this.t3_cbbPropertyGroup.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.t3_cbbPropertyGroup_MouseDoubleClick);
			this.t3_cbbPropertyGroup.SelectedIndexChanged += new System.EventHandler(this.t3_cbbPropertyGroup_SelectedIndexChanged);
			// 
			// t3_btnAddGroup
			// 
			this.t3_btnAddGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.t3_btnAddGroup.Image = global::Selvirio.UI.Properties.Resources.Common_Append;
			this.t3_btnAddGroup.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnAddGroup.Location = new System.Drawing.Point(500, 26);
			this.t3_btnAddGroup.Name = "t3_btnAddGroup";
			this.t3_btnAddGroup.Size = new System.Drawing.Size(39, 23);
			this.t3_btnAddGroup.TabIndex = 1;
			this.t3_btnAddGroup.Click += new System.EventHandler(this.t3_btnAddGroup_Click);
			// 
			// t3_btnGroupMoveUp
			// 
			this.t3_btnGroupMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.t3_btnGroupMoveUp.Image = global::Selvirio.UI.Properties.Resources.Simg_Up;
			this.t3_btnGroupMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnGroupMoveUp.Location = new System.Drawing.Point(500, 84);
			this.t3_btnGroupMoveUp.Name = "t3_btnGroupMoveUp";
			this.t3_btnGroupMoveUp.Size = new System.Drawing.Size(39, 23);
			this.t3_btnGroupMoveUp.TabIndex = 3;
			this.t3_btnGroupMoveUp.Click += new System.EventHandler(this.t3_btnGroupMoveUp_Click);
			// 
			// t3_btnPropertyMoveDown
			// 
			this.t3_btnPropertyMoveDown.Image = global::Selvirio.UI.Properties.Resources.Simg_Down;
			this.t3_btnPropertyMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnPropertyMoveDown.Location = new System.Drawing.Point(503, 64);
			this.t3_btnPropertyMoveDown.Name = "t3_btnPropertyMoveDown";
			this.t3_btnPropertyMoveDown.Size = new System.Drawing.Size(39, 23);
			this.t3_btnPropertyMoveDown.TabIndex = 5;
			this.t3_btnPropertyMoveDown.Click += new System.EventHandler(this.t3_btnPropertyMoveDown_Click);
			// 
			// t3_btnPropertyMoveUp
			// 
			this.t3_btnPropertyMoveUp.Image = global::Selvirio.UI.Properties.Resources.Simg_Up;
			this.t3_btnPropertyMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnPropertyMoveUp.Location = new System.Drawing.Point(503, 35);
			this.t3_btnPropertyMoveUp.Name = "t3_btnPropertyMoveUp";
			this.t3_btnPropertyMoveUp.Size = new System.Drawing.Size(39, 23);
			this.t3_btnPropertyMoveUp.TabIndex = 4;
			this.t3_btnPropertyMoveUp.Click += new System.EventHandler(this.t3_btnPropertyMoveUp_Click);
			// 
			// t3_btnRemoveProperty
			// 
			this.t3_btnRemoveProperty.Image = global::Selvirio.UI.Properties.Resources.Common_Left;
			this.t3_btnRemoveProperty.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnRemoveProperty.Location = new System.Drawing.Point(240, 64);
			this.t3_btnRemoveProperty.Name = "t3_btnRemoveProperty";
			this.t3_btnRemoveProperty.Size = new System.Drawing.Size(39, 23);
			this.t3_btnRemoveProperty.TabIndex = 2;
			this.t3_btnRemoveProperty.Click += new System.EventHandler(this.t3_btnRemoveProperty_Click);
			// 
			// t3_btnAddProperty
			// 
			this.t3_btnAddProperty.Image = global::Selvirio.UI.Properties.Resources.Common_Right;
			this.t3_btnAddProperty.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t3_btnAddProperty.Location = new System.Drawing.Point(240, 35);
			this.t3_btnAddProperty.Name = "t3_btnAddProperty";
			this.t3_btnAddProperty.Size = new System.Drawing.Size(39, 23);
			this.t3_btnAddProperty.TabIndex = 1;
			this.t3_btnAddProperty.Click += new System.EventHandler(this.t3_btnAddProperty_Click);
			// 
			// t3_gcCurrGroupProperty
			// 
			this.t3_gcCurrGroupProperty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.t3_gcCurrGroupProperty.Controls.Add(this.t3_cbbCurrGroupProperty);
			this.t3_gcCurrGroupProperty.Location = new System.Drawing.Point(285, 5);
			this.t3_gcCurrGroupProperty.Name = "t3_gcCurrGroupProperty";
			this.t3_gcCurrGroupProperty.Size = new System.Drawing.Size(212, 346);
			this.t3_gcCurrGroupProperty.TabIndex = 3;
			this.t3_gcCurrGroupProperty.Text = "已设置属性";
			// 
			// t3_cbbCurrGroupProperty
			// 
			this.t3_cbbCurrGroupProperty.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t3_cbbCurrGroupProperty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t3_cbbCurrGroupProperty.ImageList = this.imageCollection1;
			this.t3_cbbCurrGroupProperty.Location = new System.Drawing.Point(2, 23);
			this.t3_cbbCurrGroupProperty.Name = "t3_cbbCurrGroupProperty";
			this.t3_cbbCurrGroupProperty.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t3_cbbCurrGroupProperty.Size = new System.Drawing.Size(208, 321);
			this.t3_cbbCurrGroupProperty.TabIndex = 0;
			// 
			// groupControl1
			// 
			this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl1.Controls.Add(this.t3_cbbNoGroupProperty);
			this.groupControl1.Location = new System.Drawing.Point(3, 5);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(231, 346);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "未分组属性";
			// 
			// t3_cbbNoGroupProperty
			// 
			this.t3_cbbNoGroupProperty.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t3_cbbNoGroupProperty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t3_cbbNoGroupProperty.ImageList = this.imageCollection1;
			this.t3_cbbNoGroupProperty.Location = new System.Drawing.Point(2, 23);
			this.t3_cbbNoGroupProperty.Name = "t3_cbbNoGroupProperty";
			this.t3_cbbNoGroupProperty.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t3_cbbNoGroupProperty.Size = new System.Drawing.Size(227, 321);
			this.t3_cbbNoGroupProperty.TabIndex = 0;
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.t3_detailPreview);
			this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl2.Location = new System.Drawing.Point(0, 0);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(218, 577);
			this.groupControl2.TabIndex = 1;
			this.groupControl2.Text = "预览效果";
			// 
			// t3_detailPreview
			// 
			this.t3_detailPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t3_detailPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t3_detailPreview.Location = new System.Drawing.Point(2, 23);
			this.t3_detailPreview.Name = "t3_detailPreview";
			this.t3_detailPreview.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
				this.categoryRow1,
				this.editorRow1,
				this.categoryRow2,
				this.editorRow2,
				this.editorRow3,
				this.editorRow4,
				this.editorRow5});
			this.t3_detailPreview.Size = new System.Drawing.Size(214, 552);
			this.t3_detailPreview.TabIndex = 0;
			// 
			// categoryRow1
			// 
			this.categoryRow1.Height = 19;
			this.categoryRow1.Name = "categoryRow1";
			// 
			// editorRow1
			// 
			this.editorRow1.Name = "editorRow1";
			this.editorRow1.Properties.Caption = "aaaa";
			this.editorRow1.Properties.FieldName = "aaaaa";
			this.editorRow1.Properties.ReadOnly = true;
			// 
			// categoryRow2
			// 
			this.categoryRow2.Name = "categoryRow2";
			// 
			// editorRow2
			// 
			this.editorRow2.Name = "editorRow2";
			// 
			// editorRow3
			// 
			this.editorRow3.Name = "editorRow3";
			this.editorRow3.Properties.FieldName = "Test";
			this.editorRow3.Properties.ReadOnly = true;
			// 
			// editorRow4
			// 
			this.editorRow4.Name = "editorRow4";
			// 
			// editorRow5
			// 
			this.editorRow5.Name = "editorRow5";
			// 
			// xtraTabPage5
			// 
			this.xtraTabPage5.Controls.Add(this.splitContainerControl4);
			this.xtraTabPage5.Name = "xtraTabPage5";
			this.xtraTabPage5.Size = new System.Drawing.Size(776, 577);
			this.xtraTabPage5.Text = "存储网格设置";
			// 
			// splitContainerControl4
			// 
			this.splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl4.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl4.Horizontal = false;
			this.splitContainerControl4.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl4.Name = "splitContainerControl4";
			this.splitContainerControl4.Panel1.Controls.Add(this.t4_btnMoveDown);
			this.splitContainerControl4.Panel1.Controls.Add(this.t4_btnRemoveColumn);
			this.splitContainerControl4.Panel1.Controls.Add(this.t4_btnMoveUp);
			this.splitContainerControl4.Panel1.Controls.Add(this.t4_btnAddColumn);
			this.splitContainerControl4.Panel1.Controls.Add(this.groupControl9);
			this.splitContainerControl4.Panel1.Controls.Add(this.groupControl8);
			this.splitContainerControl4.Panel1.Text = "Panel1";
			this.splitContainerControl4.Panel1.SizeChanged += new System.EventHandler(this.splitContainerControl4_Panel1_SizeChanged);
			this.splitContainerControl4.Panel2.Controls.Add(this.groupControl13);
			this.splitContainerControl4.Panel2.Text = "Panel2";
			this.splitContainerControl4.Size = new System.Drawing.Size(776, 577);
			this.splitContainerControl4.SplitterPosition = 276;
			this.splitContainerControl4.TabIndex = 0;
			this.splitContainerControl4.Text = "splitContainerControl4";
			// 
			// t4_btnMoveDown
			// 
			this.t4_btnMoveDown.Image = global::Selvirio.UI.Properties.Resources.Simg_Down;
			this.t4_btnMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t4_btnMoveDown.Location = new System.Drawing.Point(718, 55);
			this.t4_btnMoveDown.Name = "t4_btnMoveDown";
			this.t4_btnMoveDown.Size = new System.Drawing.Size(39, 23);
			this.t4_btnMoveDown.TabIndex = 5;
			this.t4_btnMoveDown.Click += new System.EventHandler(this.t4_btnMoveDown_Click);
			// 
			// t4_btnRemoveColumn
			// 
			this.t4_btnRemoveColumn.Image = global::Selvirio.UI.Properties.Resources.Common_Left;
			this.t4_btnRemoveColumn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t4_btnRemoveColumn.Location = new System.Drawing.Point(338, 55);
			this.t4_btnRemoveColumn.Name = "t4_btnRemoveColumn";
			this.t4_btnRemoveColumn.Size = new System.Drawing.Size(39, 23);
			this.t4_btnRemoveColumn.TabIndex = 2;
			this.t4_btnRemoveColumn.Click += new System.EventHandler(this.t4_btnRemoveColumn_Click);
			// 
			// t4_btnMoveUp
			// 
			this.t4_btnMoveUp.Image = global::Selvirio.UI.Properties.Resources.Simg_Up;
			this.t4_btnMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t4_btnMoveUp.Location = new System.Drawing.Point(718, 26);
			this.t4_btnMoveUp.Name = "t4_btnMoveUp";
			this.t4_btnMoveUp.Size = new System.Drawing.Size(39, 23);
			this.t4_btnMoveUp.TabIndex = 4;
			this.t4_btnMoveUp.Click += new System.EventHandler(this.t4_btnMoveUp_Click);
			// 
			// t4_btnAddColumn
			// 
			this.t4_btnAddColumn.Image = global::Selvirio.UI.Properties.Resources.Common_Right;
			this.t4_btnAddColumn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t4_btnAddColumn.Location = new System.Drawing.Point(338, 26);
			this.t4_btnAddColumn.Name = "t4_btnAddColumn";
			this.t4_btnAddColumn.Size = new System.Drawing.Size(39, 23);
			this.t4_btnAddColumn.TabIndex = 1;
			this.t4_btnAddColumn.Click += new System.EventHandler(this.t4_btnAddColumn_Click);
			// 
			// groupControl9
			// 
			this.groupControl9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl9.Controls.Add(this.t4_cbbSetedStoreColumns);
			this.groupControl9.Location = new System.Drawing.Point(383, 3);
			this.groupControl9.Name = "groupControl9";
			this.groupControl9.Size = new System.Drawing.Size(329, 278);
			this.groupControl9.TabIndex = 3;
			this.groupControl9.Text = "已设定显示条码数据源列";
			// 
			// t4_cbbSetedStoreColumns
			// 
			this.t4_cbbSetedStoreColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t4_cbbSetedStoreColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t4_cbbSetedStoreColumns.ImageList = this.imageCollection1;
			this.t4_cbbSetedStoreColumns.Location = new System.Drawing.Point(2, 23);
			this.t4_cbbSetedStoreColumns.Name = "t4_cbbSetedStoreColumns";
			this.t4_cbbSetedStoreColumns.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t4_cbbSetedStoreColumns.Size = new System.Drawing.Size(325, 253);
			this.t4_cbbSetedStoreColumns.TabIndex = 0;
			// 
			// groupControl8
			// 
			this.groupControl8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl8.Controls.Add(this.t4_cbbStoreColumns);
			this.groupControl8.Location = new System.Drawing.Point(3, 3);
			this.groupControl8.Name = "groupControl8";
			this.groupControl8.Size = new System.Drawing.Size(329, 278);
			this.groupControl8.TabIndex = 0;
			this.groupControl8.Text = "所有条码储存数据源列";
			// 
			// t4_cbbStoreColumns
			// 
			this.t4_cbbStoreColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t4_cbbStoreColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t4_cbbStoreColumns.ImageList = this.imageCollection1;
			this.t4_cbbStoreColumns.Location = new System.Drawing.Point(2, 23);
			this.t4_cbbStoreColumns.Name = "t4_cbbStoreColumns";
			this.t4_cbbStoreColumns.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t4_cbbStoreColumns.Size = new System.Drawing.Size(325, 253);
			this.t4_cbbStoreColumns.TabIndex = 0;
			// 
			// groupControl13
			// 
			this.groupControl13.Controls.Add(this.t4_previewGrid);
			this.groupControl13.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl13.Location = new System.Drawing.Point(0, 0);
			this.groupControl13.Name = "groupControl13";
			this.groupControl13.Size = new System.Drawing.Size(776, 276);
			this.groupControl13.TabIndex = 1;
			this.groupControl13.Text = "预览效果";
			// 
			// t4_previewGrid
			// 
			this.t4_previewGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t4_previewGrid.Location = new System.Drawing.Point(2, 23);
			this.t4_previewGrid.MainView = this.t4_previewView;
			this.t4_previewGrid.Name = "t4_previewGrid";
			this.t4_previewGrid.Size = new System.Drawing.Size(772, 251);
			this.t4_previewGrid.TabIndex = 0;
			this.t4_previewGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.t4_previewView});
			// 
			// t4_previewView
			// 
			this.t4_previewView.GridControl = this.t4_previewGrid;
			this.t4_previewView.Name = "t4_previewView";
			this.t4_previewView.OptionsView.ColumnAutoWidth = false;
			this.t4_previewView.OptionsView.ShowGroupPanel = false;
			// 
			// xtraTabPage4
			// 
			this.xtraTabPage4.Controls.Add(this.t5_btnMoveDown);
			this.xtraTabPage4.Controls.Add(this.t5_btnRemove);
			this.xtraTabPage4.Controls.Add(this.t5_btnMoveUp);
			this.xtraTabPage4.Controls.Add(this.t5_btnAdd);
			this.xtraTabPage4.Controls.Add(this.groupControl10);
			this.xtraTabPage4.Controls.Add(this.groupControl11);
			this.xtraTabPage4.Name = "xtraTabPage4";
			this.xtraTabPage4.Size = new System.Drawing.Size(776, 577);
			this.xtraTabPage4.Text = "报表字段";
			this.xtraTabPage4.SizeChanged += new System.EventHandler(this.xtraTabPage4_SizeChanged);
			// 
			// t5_btnMoveDown
			// 
			this.t5_btnMoveDown.Image = global::Selvirio.UI.Properties.Resources.Simg_Down;
			this.t5_btnMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t5_btnMoveDown.Location = new System.Drawing.Point(718, 55);
			this.t5_btnMoveDown.Name = "t5_btnMoveDown";
			this.t5_btnMoveDown.Size = new System.Drawing.Size(39, 23);
			this.t5_btnMoveDown.TabIndex = 5;
			this.t5_btnMoveDown.Click += new System.EventHandler(this.t5_btnMoveDown_Click);
			// 
			// t5_btnRemove
			// 
			this.t5_btnRemove.Image = global::Selvirio.UI.Properties.Resources.Common_Left;
			this.t5_btnRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t5_btnRemove.Location = new System.Drawing.Point(338, 55);
			this.t5_btnRemove.Name = "t5_btnRemove";
			this.t5_btnRemove.Size = new System.Drawing.Size(39, 23);
			this.t5_btnRemove.TabIndex = 2;
			this.t5_btnRemove.Click += new System.EventHandler(this.t5_btnRemove_Click);
			// 
			// t5_btnMoveUp
			// 
			this.t5_btnMoveUp.Image = global::Selvirio.UI.Properties.Resources.Simg_Up;
			this.t5_btnMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t5_btnMoveUp.Location = new System.Drawing.Point(718, 26);
			this.t5_btnMoveUp.Name = "t5_btnMoveUp";
			this.t5_btnMoveUp.Size = new System.Drawing.Size(39, 23);
			this.t5_btnMoveUp.TabIndex = 4;
			this.t5_btnMoveUp.Click += new System.EventHandler(this.t5_btnMoveUp_Click);
			// 
			// t5_btnAdd
			// 
			this.t5_btnAdd.Image = global::Selvirio.UI.Properties.Resources.Common_Right;
			this.t5_btnAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.t5_btnAdd.Location = new System.Drawing.Point(338, 26);
			this.t5_btnAdd.Name = "t5_btnAdd";
			this.t5_btnAdd.Size = new System.Drawing.Size(39, 23);
			this.t5_btnAdd.TabIndex = 1;
			this.t5_btnAdd.Click += new System.EventHandler(this.t5_btnAdd_Click);
			// 
			// groupControl10
			// 
			this.groupControl10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl10.Controls.Add(this.t5_cbbReportColumns);
			this.groupControl10.Location = new System.Drawing.Point(383, 3);
			this.groupControl10.Name = "groupControl10";
			this.groupControl10.Size = new System.Drawing.Size(329, 553);
			this.groupControl10.TabIndex = 3;
			this.groupControl10.Text = "报表显示列";
			// 
			// t5_cbbReportColumns
			// 
			this.t5_cbbReportColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t5_cbbReportColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t5_cbbReportColumns.ImageList = this.imageCollection1;
			this.t5_cbbReportColumns.Location = new System.Drawing.Point(2, 23);
			this.t5_cbbReportColumns.Name = "t5_cbbReportColumns";
			this.t5_cbbReportColumns.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t5_cbbReportColumns.Size = new System.Drawing.Size(325, 528);
			this.t5_cbbReportColumns.TabIndex = 0;
			// 
			// groupControl11
			// 
			this.groupControl11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl11.Controls.Add(this.t5_cbbStoreColumns);
			this.groupControl11.Location = new System.Drawing.Point(3, 3);
			this.groupControl11.Name = "groupControl11";
			this.groupControl11.Size = new System.Drawing.Size(329, 551);
			this.groupControl11.TabIndex = 0;
			this.groupControl11.Text = "所有条码储存数据源列";
			// 
			// t5_cbbStoreColumns
			// 
			this.t5_cbbStoreColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.t5_cbbStoreColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.t5_cbbStoreColumns.ImageList = this.imageCollection1;
			this.t5_cbbStoreColumns.Location = new System.Drawing.Point(2, 23);
			this.t5_cbbStoreColumns.Name = "t5_cbbStoreColumns";
			this.t5_cbbStoreColumns.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.t5_cbbStoreColumns.Size = new System.Drawing.Size(325, 526);
			this.t5_cbbStoreColumns.TabIndex = 0;
			// 
			// xtraTabPage6
			// 
			this.xtraTabPage6.Controls.Add(this.gridPropertySet);
			this.xtraTabPage6.Name = "xtraTabPage6";
			this.xtraTabPage6.Size = new System.Drawing.Size(776, 577);
			this.xtraTabPage6.Text = "字段属性设置";
			// 
			// gridPropertySet
			// 
			this.gridPropertySet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridPropertySet.Location = new System.Drawing.Point(0, 0);
			this.gridPropertySet.MainView = this.viewPropertySet;
			this.gridPropertySet.Name = "gridPropertySet";
			this.gridPropertySet.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemCheckEdit1});
			this.gridPropertySet.Size = new System.Drawing.Size(776, 577);
			this.gridPropertySet.TabIndex = 0;
			this.gridPropertySet.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.viewPropertySet});
			// 
			// viewPropertySet
			// 
			this.viewPropertySet.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gridColumn1,
				this.gridColumn2,
				this.gridColumn3,
				this.gridColumn4});
			this.viewPropertySet.GridControl = this.gridPropertySet;
			this.viewPropertySet.Name = "viewPropertySet";
			this.viewPropertySet.OptionsView.ShowGroupPanel = false;
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "中文标题";
			this.gridColumn1.FieldName = "FChsName";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "繁体标题";
			this.gridColumn2.FieldName = "FChtName";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			// 
			// gridColumn3
			// 
			this.gridColumn3.Caption = "英文标题";
			this.gridColumn3.FieldName = "FEnName";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 2;
			// 
			// gridColumn4
			// 
			this.gridColumn4.Caption = "是否只读";
			this.gridColumn4.ColumnEdit = this.repositoryItemCheckEdit1;
			this.gridColumn4.FieldName = "FIsReadonly";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.Visible = true;
			this.gridColumn4.VisibleIndex = 3;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// BarcodeSourceStoreMappingFrame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.xtraTabControl1);
			this.Name = "BarcodeSourceStoreMappingFrame";
			this.Size = new System.Drawing.Size(783, 607);
			this.Resize += new System.EventHandler(this.BarcodeSourceStoreMappingFrame_Resize);
			((System.ComponentModel.ISupportInitialize)(this.t1_gcSource)).EndInit();
			this.t1_gcSource.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t1_cbbQueryColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.t1_gcStore)).EndInit();
			this.t1_gcStore.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t1_cbbStoreColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t1_cbbMappingColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl5)).EndInit();
			this.splitContainerControl5.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
			this.groupControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t2_cbbFilterList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
			this.groupControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t2_cbbDisplayList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t2_cbbStoreList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl12)).EndInit();
			this.groupControl12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t2_gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.t2_gvPreview)).EndInit();
			this.xtraTabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
			this.splitContainerControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
			this.splitContainerControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl7)).EndInit();
			this.groupControl7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t3_cbbPropertyGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.t3_gcCurrGroupProperty)).EndInit();
			this.t3_gcCurrGroupProperty.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t3_cbbCurrGroupProperty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t3_cbbNoGroupProperty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t3_detailPreview)).EndInit();
			this.xtraTabPage5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).EndInit();
			this.splitContainerControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl9)).EndInit();
			this.groupControl9.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t4_cbbSetedStoreColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl8)).EndInit();
			this.groupControl8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t4_cbbStoreColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl13)).EndInit();
			this.groupControl13.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t4_previewGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.t4_previewView)).EndInit();
			this.xtraTabPage4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl10)).EndInit();
			this.groupControl10.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t5_cbbReportColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl11)).EndInit();
			this.groupControl11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t5_cbbStoreColumns)).EndInit();
			this.xtraTabPage6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridPropertySet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.viewPropertySet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraEditors.GroupControl t1_gcSource;
		private DevExpress.XtraEditors.GroupControl t1_gcStore;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.ImageListBoxControl t1_cbbQueryColumns;
		private DevExpress.XtraEditors.ImageListBoxControl t1_cbbStoreColumns;
		private DevExpress.XtraEditors.ImageListBoxControl t1_cbbMappingColumns;
		private DevExpress.XtraEditors.SimpleButton t1_btnAdd;
		private DevExpress.XtraEditors.SimpleButton t1_btnRemove;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private DevExpress.XtraGrid.GridControl t2_gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView t2_gvPreview;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
		private DevExpress.XtraVerticalGrid.PropertyGridControl t3_detailPreview;
		private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow1;
		private DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow1;
		private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow2;
		private DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow2;
		private DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow3;
		private DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow4;
		private DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow5;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.GroupControl groupControl6;
		private DevExpress.XtraEditors.ImageListBoxControl t2_cbbFilterList;
		private DevExpress.XtraEditors.GroupControl groupControl5;
		private DevExpress.XtraEditors.ImageListBoxControl t2_cbbDisplayList;
		private DevExpress.XtraEditors.ImageListBoxControl t2_cbbStoreList;
		private DevExpress.XtraEditors.SimpleButton t1_btnSmartAddMapping;
		private DevExpress.XtraEditors.SimpleButton t2_btnAdd2Display;
		private DevExpress.XtraEditors.SimpleButton t2_btnFilterMoveDown;
		private DevExpress.XtraEditors.SimpleButton t2_btnDisMoveDown;
		private DevExpress.XtraEditors.SimpleButton t2_btnRemoveFilter;
		private DevExpress.XtraEditors.SimpleButton t2_btnRemoveDisplay;
		private DevExpress.XtraEditors.SimpleButton t2_btnFilterMoveUp;
		private DevExpress.XtraEditors.SimpleButton t2_btnDisMoveUp;
		private DevExpress.XtraEditors.SimpleButton t2_btnAdd2Filter;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
		private DevExpress.XtraEditors.GroupControl groupControl7;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraEditors.SimpleButton t3_btnRemoveProperty;
		private DevExpress.XtraEditors.SimpleButton t3_btnAddProperty;
		private DevExpress.XtraEditors.GroupControl t3_gcCurrGroupProperty;
		private DevExpress.XtraEditors.ImageListBoxControl t3_cbbCurrGroupProperty;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.ImageListBoxControl t3_cbbNoGroupProperty;
		private DevExpress.XtraEditors.ImageListBoxControl t3_cbbPropertyGroup;
		private DevExpress.XtraEditors.SimpleButton t3_btnPropertyMoveDown;
		private DevExpress.XtraEditors.SimpleButton t3_btnPropertyMoveUp;
		private DevExpress.XtraEditors.SimpleButton t3_btnRemoveGroup;
		private DevExpress.XtraEditors.SimpleButton t3_btnGroupMoveDown;
		private DevExpress.XtraEditors.SimpleButton t3_btnAddGroup;
		private DevExpress.XtraEditors.SimpleButton t3_btnGroupMoveUp;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl4;
		private DevExpress.XtraGrid.GridControl t4_previewGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView t4_previewView;
		private DevExpress.XtraEditors.SimpleButton t4_btnMoveDown;
		private DevExpress.XtraEditors.SimpleButton t4_btnRemoveColumn;
		private DevExpress.XtraEditors.SimpleButton t4_btnMoveUp;
		private DevExpress.XtraEditors.SimpleButton t4_btnAddColumn;
		private DevExpress.XtraEditors.GroupControl groupControl9;
		private DevExpress.XtraEditors.ImageListBoxControl t4_cbbSetedStoreColumns;
		private DevExpress.XtraEditors.GroupControl groupControl8;
		private DevExpress.XtraEditors.ImageListBoxControl t4_cbbStoreColumns;
		private DevExpress.XtraEditors.SimpleButton t5_btnMoveDown;
		private DevExpress.XtraEditors.SimpleButton t5_btnRemove;
		private DevExpress.XtraEditors.SimpleButton t5_btnMoveUp;
		private DevExpress.XtraEditors.SimpleButton t5_btnAdd;
		private DevExpress.XtraEditors.GroupControl groupControl10;
		private DevExpress.XtraEditors.ImageListBoxControl t5_cbbReportColumns;
		private DevExpress.XtraEditors.GroupControl groupControl11;
		private DevExpress.XtraEditors.ImageListBoxControl t5_cbbStoreColumns;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.GroupControl groupControl12;
		private DevExpress.XtraEditors.GroupControl groupControl13;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl5;
		private BarcodeSourceSearchPanel searchPanel;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
		private DevExpress.XtraGrid.GridControl gridPropertySet;
		private DevExpress.XtraGrid.Views.Grid.GridView viewPropertySet;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
	}
}

namespace Selvirio.UI
{
    partial class SourceColumnsFrame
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
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ilbcUnSelectColumns = new DevExpress.XtraEditors.ImageListBoxControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.gcSelectColumns = new DevExpress.XtraGrid.GridControl();
            this.gvSelectColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ilbcColumn = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCleanColumns = new DevExpress.XtraEditors.SimpleButton();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcUnSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ilbcUnSelectColumns);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(183, 529);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "未选择的数据列";
            // 
            // ilbcUnSelectColumns
            // 
            this.ilbcUnSelectColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ilbcUnSelectColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcUnSelectColumns.Location = new System.Drawing.Point(2, 23);
            this.ilbcUnSelectColumns.Name = "ilbcUnSelectColumns";
            this.ilbcUnSelectColumns.Size = new System.Drawing.Size(179, 504);
            this.ilbcUnSelectColumns.TabIndex = 1;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.groupControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.groupControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(669, 529);
            this.splitContainerControl1.SplitterPosition = 183;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.gcSelectColumns);
            this.groupControl2.Controls.Add(this.panelControl1);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(480, 529);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "已选择的数据列";
            // 
            // gcSelectColumns
            // 
            this.gcSelectColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSelectColumns.Location = new System.Drawing.Point(52, 23);
            this.gcSelectColumns.MainView = this.gvSelectColumns;
            this.gcSelectColumns.Name = "gcSelectColumns";
            this.gcSelectColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ilbcColumn});
            this.gcSelectColumns.Size = new System.Drawing.Size(426, 504);
            this.gcSelectColumns.TabIndex = 0;
            this.gcSelectColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSelectColumns});
            // 
            // gvSelectColumns
            // 
            this.gvSelectColumns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colColumnName,
            this.colChsName,
            this.colChtName,
            this.colEnName});
            this.gvSelectColumns.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSelectColumns.GridControl = this.gcSelectColumns;
            this.gvSelectColumns.Name = "gvSelectColumns";
            this.gvSelectColumns.OptionsCustomization.AllowFilter = false;
            this.gvSelectColumns.OptionsCustomization.AllowSort = false;
            this.gvSelectColumns.OptionsMenu.EnableColumnMenu = false;
            this.gvSelectColumns.OptionsMenu.EnableFooterMenu = false;
            this.gvSelectColumns.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvSelectColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSelectColumns.OptionsView.ColumnAutoWidth = false;
            this.gvSelectColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.gvSelectColumns.OptionsView.ShowGroupPanel = false;
            this.gvSelectColumns.OptionsView.ShowIndicator = false;
            this.gvSelectColumns.OptionsView.ShowVertLines = false;
            // 
            // colColumnName
            // 
            this.colColumnName.Caption = "列名称";
            this.colColumnName.ColumnEdit = this.ilbcColumn;
            this.colColumnName.FieldName = "FLinkColumnID";
            this.colColumnName.Name = "colColumnName";
            this.colColumnName.OptionsColumn.ReadOnly = true;
            this.colColumnName.Visible = true;
            this.colColumnName.VisibleIndex = 0;
            // 
            // ilbcColumn
            // 
            this.ilbcColumn.AutoHeight = false;
            this.ilbcColumn.Name = "ilbcColumn";
            // 
            // colChsName
            // 
            this.colChsName.Caption = "列标题(简体)";
            this.colChsName.FieldName = "FChsName";
            this.colChsName.Name = "colChsName";
            this.colChsName.Visible = true;
            this.colChsName.VisibleIndex = 1;
            // 
            // colChtName
            // 
            this.colChtName.Caption = "列标题(繁体)";
            this.colChtName.FieldName = "FChtName";
            this.colChtName.Name = "colChtName";
            this.colChtName.Visible = true;
            this.colChtName.VisibleIndex = 2;
            // 
            // colEnName
            // 
            this.colEnName.Caption = "列标题(英文)";
            this.colEnName.FieldName = "FEnName";
            this.colEnName.Name = "colEnName";
            this.colEnName.Visible = true;
            this.colEnName.VisibleIndex = 3;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnCleanColumns);
            this.panelControl1.Controls.Add(this.btnDown);
            this.panelControl1.Controls.Add(this.btnUp);
            this.panelControl1.Controls.Add(this.btnRemoveAll);
            this.panelControl1.Controls.Add(this.btnRemove);
            this.panelControl1.Controls.Add(this.btnAddAll);
            this.panelControl1.Controls.Add(this.btnAdd);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl1.Location = new System.Drawing.Point(2, 23);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(50, 504);
            this.panelControl1.TabIndex = 3;
            // 
            // btnCleanColumns
            // 
            this.btnCleanColumns.Image = global::Selvirio.UI.Properties.Resources.Simg_Eye;
            this.btnCleanColumns.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnCleanColumns.Location = new System.Drawing.Point(4, 133);
            this.btnCleanColumns.Name = "btnCleanColumns";
            this.btnCleanColumns.Size = new System.Drawing.Size(41, 26);
            this.btnCleanColumns.TabIndex = 6;
            this.btnCleanColumns.ToolTip = "清除已失效的列";
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(4, 472);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(41, 26);
            this.btnDown.TabIndex = 5;
            this.btnDown.Text = "↓";
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(4, 440);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(41, 26);
            this.btnUp.TabIndex = 4;
            this.btnUp.Text = "↑";
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Location = new System.Drawing.Point(4, 101);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(41, 26);
            this.btnRemoveAll.TabIndex = 3;
            this.btnRemoveAll.Text = "<<";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(4, 69);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(41, 26);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "<";
            // 
            // btnAddAll
            // 
            this.btnAddAll.Location = new System.Drawing.Point(4, 37);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(41, 26);
            this.btnAddAll.TabIndex = 1;
            this.btnAddAll.Text = ">>";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(4, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(41, 26);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = ">";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(676, 559);
            this.xtraTabControl1.TabIndex = 4;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.splitContainerControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(669, 529);
            this.xtraTabPage1.Text = "数据列设置";
            // 
            // SourceColumnsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "SourceColumnsFrame";
            this.Size = new System.Drawing.Size(676, 559);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcUnSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected DevExpress.XtraEditors.GroupControl groupControl1;
        protected DevExpress.XtraEditors.ImageListBoxControl ilbcUnSelectColumns;
        protected DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraGrid.GridControl gcSelectColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelectColumns;
        private DevExpress.XtraGrid.Columns.GridColumn colColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ilbcColumn;
        private DevExpress.XtraGrid.Columns.GridColumn colChsName;
        private DevExpress.XtraGrid.Columns.GridColumn colChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colEnName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnDown;
        private DevExpress.XtraEditors.SimpleButton btnUp;
        private DevExpress.XtraEditors.SimpleButton btnRemoveAll;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAddAll;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnCleanColumns;
    }
}

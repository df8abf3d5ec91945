namespace Selvirio.UI.ReportSystem
{
    partial class ReportSystemColumnsFrame
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ilbcUnSelectedColumns = new DevExpress.XtraEditors.ImageListBoxControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.gcSelectColumns = new DevExpress.XtraGrid.GridControl();
            this.gvSelectColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ilbcColumn = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisplayFormat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcUnSelectedColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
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
            this.splitContainerControl1.Size = new System.Drawing.Size(693, 520);
            this.splitContainerControl1.SplitterPosition = 239;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ilbcUnSelectedColumns);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(239, 520);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "可用的数据列";
            // 
            // ilbcUnSelectedColumns
            // 
            this.ilbcUnSelectedColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ilbcUnSelectedColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcUnSelectedColumns.Location = new System.Drawing.Point(2, 23);
            this.ilbcUnSelectedColumns.Name = "ilbcUnSelectedColumns";
            this.ilbcUnSelectedColumns.Size = new System.Drawing.Size(235, 495);
            this.ilbcUnSelectedColumns.TabIndex = 0;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.gcSelectColumns);
            this.groupControl2.Controls.Add(this.panelControl1);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(448, 520);
            this.groupControl2.TabIndex = 0;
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
            this.gcSelectColumns.Size = new System.Drawing.Size(394, 495);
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
            this.colEnName,
            this.colDisplayFormat});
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
            this.colColumnName.FieldName = "FColumnName";
            this.colColumnName.Name = "colColumnName";
            this.colColumnName.OptionsColumn.ReadOnly = true;
            this.colColumnName.Visible = true;
            this.colColumnName.VisibleIndex = 0;
            // 
            // ilbcColumn
            // 
            this.ilbcColumn.AutoHeight = false;
            this.ilbcColumn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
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
            // colDisplayFormat
            // 
            this.colDisplayFormat.Caption = "显示格式";
            this.colDisplayFormat.FieldName = "FDisplayFormat";
            this.colDisplayFormat.Name = "colDisplayFormat";
            this.colDisplayFormat.Visible = true;
            this.colDisplayFormat.VisibleIndex = 4;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnDown);
            this.panelControl1.Controls.Add(this.btnUp);
            this.panelControl1.Controls.Add(this.btnRemoveAll);
            this.panelControl1.Controls.Add(this.btnRemove);
            this.panelControl1.Controls.Add(this.btnAddAll);
            this.panelControl1.Controls.Add(this.btnAdd);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl1.Location = new System.Drawing.Point(2, 23);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(50, 495);
            this.panelControl1.TabIndex = 3;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(4, 463);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(41, 26);
            this.btnDown.TabIndex = 5;
            this.btnDown.Text = "↓";
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(4, 431);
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
            // ReportSystemColumnsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "ReportSystemColumnsFrame";
            this.Size = new System.Drawing.Size(693, 520);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcUnSelectedColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcUnSelectedColumns;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnDown;
        private DevExpress.XtraEditors.SimpleButton btnUp;
        private DevExpress.XtraEditors.SimpleButton btnRemoveAll;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAddAll;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraGrid.GridControl gcSelectColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelectColumns;
        private DevExpress.XtraGrid.Columns.GridColumn colColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn colChsName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ilbcColumn;
        private DevExpress.XtraGrid.Columns.GridColumn colChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colEnName;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayFormat;
    }
}

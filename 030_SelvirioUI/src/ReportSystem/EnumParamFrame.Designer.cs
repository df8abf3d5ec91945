#pragma warning disable 1591

namespace Selvirio.UI.ReportSystem
{
    partial class EnumParamFrame
    {
        /// <summary> 
        /// 必需的设计器变量。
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
            this.gcSelectColumns = new DevExpress.XtraGrid.GridControl();
            this.gvSelectColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ribcSummaryType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.ricbColumnName = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribcSummaryType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbColumnName)).BeginInit();
            this.SuspendLayout();
            // 
            // gcSelectColumns
            // 
            this.gcSelectColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcSelectColumns.Location = new System.Drawing.Point(12, 12);
            this.gcSelectColumns.MainView = this.gvSelectColumns;
            this.gcSelectColumns.Name = "gcSelectColumns";
            this.gcSelectColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.ribcSummaryType,
            this.ricbColumnName});
            this.gcSelectColumns.Size = new System.Drawing.Size(466, 398);
            this.gcSelectColumns.TabIndex = 3;
            this.gcSelectColumns.UseEmbeddedNavigator = true;
            this.gcSelectColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSelectColumns});
            // 
            // gvSelectColumns
            // 
            this.gvSelectColumns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChsName,
            this.colChtName,
            this.colEnName,
            this.colValue});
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
            // colChsName
            // 
            this.colChsName.Caption = "值标题(简体)";
            this.colChsName.FieldName = "FChsName";
            this.colChsName.Name = "colChsName";
            this.colChsName.Visible = true;
            this.colChsName.VisibleIndex = 0;
            this.colChsName.Width = 100;
            // 
            // colChtName
            // 
            this.colChtName.Caption = "值标题(繁体)";
            this.colChtName.FieldName = "FChtName";
            this.colChtName.Name = "colChtName";
            this.colChtName.Visible = true;
            this.colChtName.VisibleIndex = 1;
            this.colChtName.Width = 98;
            // 
            // colEnName
            // 
            this.colEnName.Caption = "值标题(英文)";
            this.colEnName.FieldName = "FEnName";
            this.colEnName.Name = "colEnName";
            this.colEnName.Visible = true;
            this.colEnName.VisibleIndex = 2;
            this.colEnName.Width = 99;
            // 
            // colValue
            // 
            this.colValue.Caption = "数据值";
            this.colValue.FieldName = "FValue";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 3;
            this.colValue.Width = 132;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // ribcSummaryType
            // 
            this.ribcSummaryType.AutoHeight = false;
            this.ribcSummaryType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ribcSummaryType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("无", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("分组列", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("汇总合计列", 2, -1)});
            this.ribcSummaryType.Name = "ribcSummaryType";
            // 
            // ricbColumnName
            // 
            this.ricbColumnName.AutoHeight = false;
            this.ricbColumnName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbColumnName.Name = "ricbColumnName";
            // 
            // EnumParamFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcSelectColumns);
            this.Name = "EnumParamFrame";
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribcSummaryType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbColumnName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcSelectColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelectColumns;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricbColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ribcSummaryType;
        private DevExpress.XtraGrid.Columns.GridColumn colChsName;
        private DevExpress.XtraGrid.Columns.GridColumn colChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colEnName;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
    }
}
#pragma warning restore 1591

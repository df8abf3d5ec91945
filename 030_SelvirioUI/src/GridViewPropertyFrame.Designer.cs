using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
namespace Selvirio.UI
{
    public partial class GridViewPropertyFrame
    {
        #region Auto Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridViewPropertyFrame));
            this.gridShow = new DevExpress.XtraGrid.GridControl();
            this.gvShow = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panTop = new DevExpress.XtraEditors.PanelControl();
            this.panColumn = new DevExpress.XtraEditors.PanelControl();
            this.gridColumn = new DevExpress.XtraGrid.GridControl();
            this.dsDynamicColumn = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFQueryID = new Furious.Data.SmartColumn();
            this.dsColumnFSmartColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFAlias = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            this.dsColumnFDisplayOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsSearchColumn = new Furious.Data.SmartColumn();
            this.dsColumnFSearchOrder = new Furious.Data.SmartColumn();
            this.gvColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFAlias = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsDisplayColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDisplayOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riseDisplayOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colFIsSearchColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSearchOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riseSearchOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.spcRight = new DevExpress.XtraEditors.SplitterControl();
            this.panRight = new DevExpress.XtraEditors.PanelControl();
            this.cgcProperty = new DevExpress.XtraVerticalGrid.VGridControl();
            this.ricbIsDisplay = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ricbIsSearch = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riseDplyOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riseSechOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.txtAlias = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.txtEnName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.txtChtName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.txtChsName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.editChsName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editChtName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editEnName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editFieldName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editIsDisplay = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editDplyOrder = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editIsSearch = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.editSechOrder = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.spcLeft = new DevExpress.XtraEditors.SplitterControl();
            this.panLeft = new DevExpress.XtraEditors.PanelControl();
            this.groupField = new DevExpress.XtraEditors.GroupControl();
            this.ilbcField = new DevExpress.XtraEditors.ImageListBoxControl();
            this.spcBottom = new DevExpress.XtraEditors.SplitterControl();
            this.searchPanel = new Selvirio.UI.BarcodeSourceSearchPanel();
            this.panBottom = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panTop)).BeginInit();
            this.panTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panColumn)).BeginInit();
            this.panColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDynamicColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseDisplayOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseSearchOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRight)).BeginInit();
            this.panRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cgcProperty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbIsDisplay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbIsSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseDplyOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseSechOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlias)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panLeft)).BeginInit();
            this.panLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupField)).BeginInit();
            this.groupField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panBottom)).BeginInit();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridShow
            // 
            this.gridShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridShow.Location = new System.Drawing.Point(0, 26);
            this.gridShow.MainView = this.gvShow;
            this.gridShow.Name = "gridShow";
            this.gridShow.Size = new System.Drawing.Size(811, 135);
            this.gridShow.TabIndex = 2;
            this.gridShow.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvShow});
            // 
            // gvShow
            // 
            this.gvShow.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvShow.GridControl = this.gridShow;
            this.gvShow.Name = "gvShow";
            this.gvShow.OptionsView.ColumnAutoWidth = false;
            this.gvShow.OptionsView.ShowFooter = true;
            this.gvShow.OptionsView.ShowGroupPanel = false;
            this.gvShow.ColumnPositionChanged += new System.EventHandler(this.GvShowColumnPositionChanged);
            // 
            // panTop
            // 
            this.panTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panTop.Controls.Add(this.panColumn);
            this.panTop.Controls.Add(this.spcRight);
            this.panTop.Controls.Add(this.panRight);
            this.panTop.Controls.Add(this.spcLeft);
            this.panTop.Controls.Add(this.panLeft);
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(0, 0);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(811, 371);
            this.panTop.TabIndex = 5;
            // 
            // panColumn
            // 
            this.panColumn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panColumn.Controls.Add(this.gridColumn);
            this.panColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panColumn.Location = new System.Drawing.Point(164, 0);
            this.panColumn.Name = "panColumn";
            this.panColumn.Size = new System.Drawing.Size(475, 371);
            this.panColumn.TabIndex = 4;
            // 
            // gridColumn
            // 
            this.gridColumn.DataSource = this.dsDynamicColumn;
            this.gridColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridColumn.Location = new System.Drawing.Point(0, 0);
            this.gridColumn.MainView = this.gvColumn;
            this.gridColumn.Name = "gridColumn";
            this.gridColumn.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riseSearchOrder,
            this.riseDisplayOrder});
            this.gridColumn.Size = new System.Drawing.Size(475, 371);
            this.gridColumn.TabIndex = 3;
            this.gridColumn.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvColumn});
            this.gridColumn.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.GridColumnPreviewKeyDown);
            // 
            // dsDynamicColumn
            // 
            this.dsDynamicColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFQueryID,
            this.dsColumnFSmartColumnID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFAlias,
            this.dsColumnFIsDisplayColumn,
            this.dsColumnFDisplayOrder,
            this.dsColumnFIsSearchColumn,
            this.dsColumnFSearchOrder});
            this.dsDynamicColumn.Fill = Furious.Data.FillMode.Default;
            this.dsDynamicColumn.Key = "dsDynamicColumn";
            this.dsDynamicColumn.LimitLoadRecords = 200000;
            this.dsDynamicColumn.OwnerControl = null;
            this.dsDynamicColumn.ParentSource = null;
            this.dsDynamicColumn.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsDynamicColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsDynamicColumn.SourceScript"), null, "FDisplayOrder");
            this.dsDynamicColumn.TableCaption = "T_Dynamic_QueryColumn";
            this.dsDynamicColumn.TableName = "T_Dynamic_QueryColumn";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFQueryID
            // 
            this.dsColumnFQueryID.FieldAlias = null;
            this.dsColumnFQueryID.FieldName = "FQueryID";
            this.dsColumnFQueryID.FullName = "FQueryID";
            // 
            // dsColumnFSmartColumnID
            // 
            this.dsColumnFSmartColumnID.FieldAlias = null;
            this.dsColumnFSmartColumnID.FieldName = "FSmartColumnID";
            this.dsColumnFSmartColumnID.FullName = "FSmartColumnID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFAlias
            // 
            this.dsColumnFAlias.FieldAlias = null;
            this.dsColumnFAlias.FieldName = "FAlias";
            this.dsColumnFAlias.FullName = "FAlias";
            // 
            // dsColumnFIsDisplayColumn
            // 
            this.dsColumnFIsDisplayColumn.FieldAlias = null;
            this.dsColumnFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.dsColumnFIsDisplayColumn.FullName = "FIsDisplayColumn";
            // 
            // dsColumnFDisplayOrder
            // 
            this.dsColumnFDisplayOrder.FieldAlias = null;
            this.dsColumnFDisplayOrder.FieldName = "FDisplayOrder";
            this.dsColumnFDisplayOrder.FullName = "FDisplayOrder";
            // 
            // dsColumnFIsSearchColumn
            // 
            this.dsColumnFIsSearchColumn.FieldAlias = null;
            this.dsColumnFIsSearchColumn.FieldName = "FIsSearchColumn";
            this.dsColumnFIsSearchColumn.FullName = "FIsSearchColumn";
            // 
            // dsColumnFSearchOrder
            // 
            this.dsColumnFSearchOrder.FieldAlias = null;
            this.dsColumnFSearchOrder.FieldName = "FSearchOrder";
            this.dsColumnFSearchOrder.FullName = "FSearchOrder";
            // 
            // gvColumn
            // 
            this.gvColumn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFChsName,
            this.colFChtName,
            this.colFEnName,
            this.colFAlias,
            this.colFIsDisplayColumn,
            this.colFDisplayOrder,
            this.colFIsSearchColumn,
            this.colFSearchOrder});
            this.gvColumn.GridControl = this.gridColumn;
            this.gvColumn.Name = "gvColumn";
            this.gvColumn.OptionsSelection.MultiSelect = true;
            this.gvColumn.OptionsView.ColumnAutoWidth = false;
            this.gvColumn.OptionsView.ShowGroupPanel = false;
            this.gvColumn.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GvColumnFocusedRowChanged);
            // 
            // colFChsName
            // 
            this.colFChsName.Caption = "简体名称";
            this.colFChsName.FieldName = "FChsName";
            this.colFChsName.Name = "colFChsName";
            this.colFChsName.Visible = true;
            this.colFChsName.VisibleIndex = 0;
            // 
            // colFChtName
            // 
            this.colFChtName.Caption = "繁体名称";
            this.colFChtName.FieldName = "FChtName";
            this.colFChtName.Name = "colFChtName";
            this.colFChtName.Visible = true;
            this.colFChtName.VisibleIndex = 1;
            // 
            // colFEnName
            // 
            this.colFEnName.Caption = "英文名称";
            this.colFEnName.FieldName = "FEnName";
            this.colFEnName.Name = "colFEnName";
            this.colFEnName.Visible = true;
            this.colFEnName.VisibleIndex = 2;
            // 
            // colFAlias
            // 
            this.colFAlias.Caption = "绑定字段";
            this.colFAlias.FieldName = "FAlias";
            this.colFAlias.Name = "colFAlias";
            this.colFAlias.OptionsColumn.ReadOnly = true;
            this.colFAlias.Visible = true;
            this.colFAlias.VisibleIndex = 3;
            // 
            // colFIsDisplayColumn
            // 
            this.colFIsDisplayColumn.Caption = "界面显示";
            this.colFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.colFIsDisplayColumn.Name = "colFIsDisplayColumn";
            this.colFIsDisplayColumn.Visible = true;
            this.colFIsDisplayColumn.VisibleIndex = 4;
            // 
            // colFDisplayOrder
            // 
            this.colFDisplayOrder.Caption = "界面排序";
            this.colFDisplayOrder.ColumnEdit = this.riseDisplayOrder;
            this.colFDisplayOrder.FieldName = "FDisplayOrder";
            this.colFDisplayOrder.Name = "colFDisplayOrder";
            this.colFDisplayOrder.Visible = true;
            this.colFDisplayOrder.VisibleIndex = 5;
            // 
            // riseDisplayOrder
            // 
            this.riseDisplayOrder.AutoHeight = false;
            this.riseDisplayOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseDisplayOrder.Name = "riseDisplayOrder";
            // 
            // colFIsSearchColumn
            // 
            this.colFIsSearchColumn.Caption = "搜索字段";
            this.colFIsSearchColumn.FieldName = "FIsSearchColumn";
            this.colFIsSearchColumn.Name = "colFIsSearchColumn";
            this.colFIsSearchColumn.Visible = true;
            this.colFIsSearchColumn.VisibleIndex = 6;
            // 
            // colFSearchOrder
            // 
            this.colFSearchOrder.Caption = "查询排序";
            this.colFSearchOrder.ColumnEdit = this.riseSearchOrder;
            this.colFSearchOrder.FieldName = "FSearchOrder";
            this.colFSearchOrder.Name = "colFSearchOrder";
            this.colFSearchOrder.Visible = true;
            this.colFSearchOrder.VisibleIndex = 7;
            // 
            // riseSearchOrder
            // 
            this.riseSearchOrder.AutoHeight = false;
            this.riseSearchOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseSearchOrder.Name = "riseSearchOrder";
            // 
            // spcRight
            // 
            this.spcRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.spcRight.Location = new System.Drawing.Point(639, 0);
            this.spcRight.Name = "spcRight";
            this.spcRight.Size = new System.Drawing.Size(6, 371);
            this.spcRight.TabIndex = 3;
            this.spcRight.TabStop = false;
            // 
            // panRight
            // 
            this.panRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panRight.Controls.Add(this.cgcProperty);
            this.panRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panRight.Location = new System.Drawing.Point(645, 0);
            this.panRight.Name = "panRight";
            this.panRight.Size = new System.Drawing.Size(166, 371);
            this.panRight.TabIndex = 2;
            // 
            // cgcProperty
            // 
            this.cgcProperty.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cgcProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cgcProperty.Location = new System.Drawing.Point(0, 0);
            this.cgcProperty.Name = "cgcProperty";
            this.cgcProperty.OptionsBehavior.AutoFocusNewRecord = true;
            this.cgcProperty.RecordWidth = 80;
            this.cgcProperty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricbIsDisplay,
            this.ricbIsSearch,
            this.riseDplyOrder,
            this.riseSechOrder,
            this.txtAlias,
            this.txtEnName,
            this.txtChtName,
            this.txtChsName});
            this.cgcProperty.RowHeaderWidth = 83;
            this.cgcProperty.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.editChsName,
            this.editChtName,
            this.editEnName,
            this.editFieldName,
            this.editIsDisplay,
            this.editDplyOrder,
            this.editIsSearch,
            this.editSechOrder});
            this.cgcProperty.Size = new System.Drawing.Size(166, 371);
            this.cgcProperty.TabIndex = 11;
            this.cgcProperty.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.CgcPropertyCellValueChanged);
            this.cgcProperty.SizeChanged += new System.EventHandler(this.CgcPropertySizeChanged);
            // 
            // ricbIsDisplay
            // 
            this.ricbIsDisplay.AutoHeight = false;
            this.ricbIsDisplay.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbIsDisplay.Name = "ricbIsDisplay";
            // 
            // ricbIsSearch
            // 
            this.ricbIsSearch.AutoHeight = false;
            this.ricbIsSearch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbIsSearch.Name = "ricbIsSearch";
            // 
            // riseDplyOrder
            // 
            this.riseDplyOrder.AutoHeight = false;
            this.riseDplyOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseDplyOrder.Name = "riseDplyOrder";
            // 
            // riseSechOrder
            // 
            this.riseSechOrder.AutoHeight = false;
            this.riseSechOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseSechOrder.Name = "riseSechOrder";
            // 
            // txtAlias
            // 
            this.txtAlias.AutoHeight = false;
            this.txtAlias.Name = "txtAlias";
            // 
            // txtEnName
            // 
            this.txtEnName.AutoHeight = false;
            this.txtEnName.Name = "txtEnName";
            // 
            // txtChtName
            // 
            this.txtChtName.AutoHeight = false;
            this.txtChtName.Name = "txtChtName";
            // 
            // txtChsName
            // 
            this.txtChsName.AutoHeight = false;
            this.txtChsName.Name = "txtChsName";
            // 
            // editChsName
            // 
            this.editChsName.Name = "editChsName";
            this.editChsName.Properties.Caption = "标题(简体)";
            this.editChsName.Properties.FieldName = "FChsName";
            this.editChsName.Properties.RowEdit = this.txtChsName;
            // 
            // editChtName
            // 
            this.editChtName.Name = "editChtName";
            this.editChtName.Properties.Caption = "标题(繁体)";
            this.editChtName.Properties.FieldName = "FChtName";
            this.editChtName.Properties.RowEdit = this.txtChtName;
            // 
            // editEnName
            // 
            this.editEnName.Name = "editEnName";
            this.editEnName.Properties.Caption = "标题(英文)";
            this.editEnName.Properties.FieldName = "FEnName";
            this.editEnName.Properties.RowEdit = this.txtEnName;
            // 
            // editFieldName
            // 
            this.editFieldName.Height = 18;
            this.editFieldName.Name = "editFieldName";
            this.editFieldName.Properties.Caption = "绑定字段";
            this.editFieldName.Properties.FieldName = "FAlias";
            this.editFieldName.Properties.ReadOnly = true;
            this.editFieldName.Properties.RowEdit = this.txtAlias;
            // 
            // editIsDisplay
            // 
            this.editIsDisplay.Height = 18;
            this.editIsDisplay.Name = "editIsDisplay";
            this.editIsDisplay.Properties.Caption = "界面显示";
            this.editIsDisplay.Properties.FieldName = "FIsDisplayColumn";
            this.editIsDisplay.Properties.RowEdit = this.ricbIsDisplay;
            // 
            // editDplyOrder
            // 
            this.editDplyOrder.Height = 18;
            this.editDplyOrder.Name = "editDplyOrder";
            this.editDplyOrder.Properties.Caption = "显示顺序";
            this.editDplyOrder.Properties.FieldName = "FDisplayOrder";
            this.editDplyOrder.Properties.RowEdit = this.riseDplyOrder;
            // 
            // editIsSearch
            // 
            this.editIsSearch.Height = 19;
            this.editIsSearch.Name = "editIsSearch";
            this.editIsSearch.Properties.Caption = "用于搜索栏";
            this.editIsSearch.Properties.FieldName = "FIsSearchColumn";
            this.editIsSearch.Properties.RowEdit = this.ricbIsSearch;
            // 
            // editSechOrder
            // 
            this.editSechOrder.Height = 20;
            this.editSechOrder.Name = "editSechOrder";
            this.editSechOrder.Properties.Caption = "搜索栏顺序";
            this.editSechOrder.Properties.FieldName = "FSearchOrder";
            this.editSechOrder.Properties.RowEdit = this.riseSechOrder;
            // 
            // spcLeft
            // 
            this.spcLeft.Location = new System.Drawing.Point(158, 0);
            this.spcLeft.Name = "spcLeft";
            this.spcLeft.Size = new System.Drawing.Size(6, 371);
            this.spcLeft.TabIndex = 1;
            this.spcLeft.TabStop = false;
            // 
            // panLeft
            // 
            this.panLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panLeft.Controls.Add(this.groupField);
            this.panLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panLeft.Location = new System.Drawing.Point(0, 0);
            this.panLeft.Name = "panLeft";
            this.panLeft.Size = new System.Drawing.Size(158, 371);
            this.panLeft.TabIndex = 0;
            // 
            // groupField
            // 
            this.groupField.Controls.Add(this.ilbcField);
            this.groupField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupField.Location = new System.Drawing.Point(0, 0);
            this.groupField.Name = "groupField";
            this.groupField.Size = new System.Drawing.Size(158, 371);
            this.groupField.TabIndex = 1;
            this.groupField.Text = "可用数据列(双击启用)";
            // 
            // ilbcField
            // 
            this.ilbcField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcField.Location = new System.Drawing.Point(2, 23);
            this.ilbcField.Name = "ilbcField";
            this.ilbcField.Size = new System.Drawing.Size(154, 346);
            this.ilbcField.TabIndex = 0;
            this.ilbcField.DoubleClick += new System.EventHandler(this.IlbcFieldDoubleClick);
            // 
            // spcBottom
            // 
            this.spcBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.spcBottom.Location = new System.Drawing.Point(0, 371);
            this.spcBottom.Name = "spcBottom";
            this.spcBottom.Size = new System.Drawing.Size(811, 6);
            this.spcBottom.TabIndex = 7;
            this.spcBottom.TabStop = false;
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(811, 26);
            this.searchPanel.TabIndex = 8;
            // 
            // panBottom
            // 
            this.panBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panBottom.Controls.Add(this.gridShow);
            this.panBottom.Controls.Add(this.searchPanel);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBottom.Location = new System.Drawing.Point(0, 377);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(811, 161);
            this.panBottom.TabIndex = 9;
            // 
            // GridViewPropertyFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.spcBottom);
            this.Controls.Add(this.panTop);
            this.Name = "GridViewPropertyFrame";
            this.Size = new System.Drawing.Size(811, 538);
            this.SizeChanged += new System.EventHandler(this.GridViewPropertyFrameSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.gridShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panTop)).EndInit();
            this.panTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panColumn)).EndInit();
            this.panColumn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDynamicColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseDisplayOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseSearchOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRight)).EndInit();
            this.panRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cgcProperty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbIsDisplay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbIsSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseDplyOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseSechOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlias)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panLeft)).EndInit();
            this.panLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupField)).EndInit();
            this.groupField.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panBottom)).EndInit();
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private GridControl gridShow;
        private GridView gvShow;
        private DevExpress.XtraEditors.PanelControl panTop;
        private DevExpress.XtraEditors.SplitterControl spcBottom;
        private DevExpress.XtraEditors.PanelControl panLeft;
        private DevExpress.XtraEditors.SplitterControl spcLeft;
        private DevExpress.XtraEditors.PanelControl panRight;
        private DevExpress.XtraEditors.SplitterControl spcRight;
        private DevExpress.XtraEditors.PanelControl panColumn;
        private DevExpress.XtraEditors.GroupControl groupField;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcField;
        private GridControl gridColumn;
        private GridView gvColumn;
        private VGridControl cgcProperty;
        private RepositoryItemComboBox ricbIsDisplay;
        private RepositoryItemComboBox ricbIsSearch;
        private RepositoryItemSpinEdit riseDplyOrder;
        private RepositoryItemSpinEdit riseSechOrder;
        private RepositoryItemTextEdit txtAlias;
        private RepositoryItemTextEdit txtEnName;
        private RepositoryItemTextEdit txtChtName;
        private RepositoryItemTextEdit txtChsName;
        private EditorRow editChsName;
        private EditorRow editChtName;
        private EditorRow editEnName;
        private EditorRow editFieldName;
        private EditorRow editIsDisplay;
        private EditorRow editDplyOrder;
        private EditorRow editIsSearch;
        private EditorRow editSechOrder;
        private Furious.Data.SmartSource dsDynamicColumn;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFQueryID;
        private Furious.Data.SmartColumn dsColumnFSmartColumnID;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFAlias;
        private Furious.Data.SmartColumn dsColumnFIsDisplayColumn;
        private Furious.Data.SmartColumn dsColumnFDisplayOrder;
        private Furious.Data.SmartColumn dsColumnFIsSearchColumn;
        private Furious.Data.SmartColumn dsColumnFSearchOrder;
        private GridColumn colFChsName;
        private GridColumn colFChtName;
        private GridColumn colFEnName;
        private GridColumn colFAlias;
        private GridColumn colFIsDisplayColumn;
        private GridColumn colFDisplayOrder;
        private GridColumn colFIsSearchColumn;
        private GridColumn colFSearchOrder;
        private BarcodeSourceSearchPanel searchPanel;
        private DevExpress.XtraEditors.PanelControl panBottom;
        private RepositoryItemSpinEdit riseDisplayOrder;
        private RepositoryItemSpinEdit riseSearchOrder;
    }
}

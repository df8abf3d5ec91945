namespace Selvirio.UI
{
    partial class SerialLabelEditorPageEdit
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
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.storeAllGrid = new DevExpress.XtraGrid.GridControl();
            this.storeAllView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSchemaID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsAttchColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDataType1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsSystemColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDefaultValue1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCanSearch1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFMustInput1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFOrder1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsSpliteTotal1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsSpliteValue1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFLookupConfig = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDisplayFormat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsStoreGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiStoreAllCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFStoreGridOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsEditorPage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEditorOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsReadonly = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsFilter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnGridMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnGridMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.storeGrid = new DevExpress.XtraGrid.GridControl();
            this.storeView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiStoreGridCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.btnEditorMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditorMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.editorGrid = new DevExpress.XtraGrid.GridControl();
            this.editorView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiEditorCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.storeAllGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.storeAllView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStoreAllCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.storeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.storeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStoreGridCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editorGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiEditorCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.storeAllGrid);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(640, 480);
            this.splitContainerControl1.SplitterPosition = 283;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // storeAllGrid
            // 
            this.storeAllGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storeAllGrid.Location = new System.Drawing.Point(0, 0);
            this.storeAllGrid.MainView = this.storeAllView;
            this.storeAllGrid.Name = "storeAllGrid";
            this.storeAllGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiStoreAllCheck});
            this.storeAllGrid.Size = new System.Drawing.Size(283, 480);
            this.storeAllGrid.TabIndex = 0;
            this.storeAllGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.storeAllView});
            // 
            // storeAllView
            // 
            this.storeAllView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID1,
            this.colFSchemaID1,
            this.colFNumber1,
            this.colFIsAttchColumn1,
            this.colFDataType1,
            this.colFIsSystemColumn1,
            this.colFDefaultValue1,
            this.colFCanSearch1,
            this.colFMustInput1,
            this.colFOrder1,
            this.colFIsSpliteTotal1,
            this.colFIsSpliteValue1,
            this.colFLookupConfig,
            this.colFDisplayFormat,
            this.colFIsStoreGrid,
            this.colFStoreGridOrder,
            this.colFIsEditorPage,
            this.colFEditorOrder,
            this.colFIsReadonly,
            this.colFIsFilter,
            this.gridColumn1});
            this.storeAllView.GridControl = this.storeAllGrid;
            this.storeAllView.Name = "storeAllView";
            this.storeAllView.OptionsView.ColumnAutoWidth = false;
            this.storeAllView.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID1
            // 
            this.colFRowID1.FieldName = "FRowID";
            this.colFRowID1.Name = "colFRowID1";
            this.colFRowID1.OptionsColumn.AllowEdit = false;
            this.colFRowID1.OptionsColumn.AllowFocus = false;
            this.colFRowID1.OptionsColumn.ReadOnly = true;
            // 
            // colFSchemaID1
            // 
            this.colFSchemaID1.FieldName = "FSchemaID";
            this.colFSchemaID1.Name = "colFSchemaID1";
            this.colFSchemaID1.OptionsColumn.AllowEdit = false;
            this.colFSchemaID1.OptionsColumn.AllowFocus = false;
            this.colFSchemaID1.OptionsColumn.ReadOnly = true;
            // 
            // colFNumber1
            // 
            this.colFNumber1.FieldName = "FNumber";
            this.colFNumber1.Name = "colFNumber1";
            this.colFNumber1.OptionsColumn.AllowEdit = false;
            this.colFNumber1.OptionsColumn.AllowFocus = false;
            this.colFNumber1.OptionsColumn.ReadOnly = true;
            this.colFNumber1.Visible = true;
            this.colFNumber1.VisibleIndex = 4;
            // 
            // colFIsAttchColumn1
            // 
            this.colFIsAttchColumn1.FieldName = "FIsAttchColumn";
            this.colFIsAttchColumn1.Name = "colFIsAttchColumn1";
            this.colFIsAttchColumn1.OptionsColumn.AllowEdit = false;
            this.colFIsAttchColumn1.OptionsColumn.AllowFocus = false;
            this.colFIsAttchColumn1.OptionsColumn.ReadOnly = true;
            // 
            // colFDataType1
            // 
            this.colFDataType1.FieldName = "FDataType";
            this.colFDataType1.Name = "colFDataType1";
            this.colFDataType1.OptionsColumn.AllowEdit = false;
            this.colFDataType1.OptionsColumn.AllowFocus = false;
            this.colFDataType1.OptionsColumn.ReadOnly = true;
            this.colFDataType1.Visible = true;
            this.colFDataType1.VisibleIndex = 3;
            // 
            // colFIsSystemColumn1
            // 
            this.colFIsSystemColumn1.FieldName = "FIsSystemColumn";
            this.colFIsSystemColumn1.Name = "colFIsSystemColumn1";
            this.colFIsSystemColumn1.OptionsColumn.AllowEdit = false;
            this.colFIsSystemColumn1.OptionsColumn.AllowFocus = false;
            this.colFIsSystemColumn1.OptionsColumn.ReadOnly = true;
            // 
            // colFDefaultValue1
            // 
            this.colFDefaultValue1.FieldName = "FDefaultValue";
            this.colFDefaultValue1.Name = "colFDefaultValue1";
            this.colFDefaultValue1.OptionsColumn.AllowEdit = false;
            this.colFDefaultValue1.OptionsColumn.AllowFocus = false;
            this.colFDefaultValue1.OptionsColumn.ReadOnly = true;
            // 
            // colFCanSearch1
            // 
            this.colFCanSearch1.FieldName = "FCanSearch";
            this.colFCanSearch1.Name = "colFCanSearch1";
            this.colFCanSearch1.OptionsColumn.AllowEdit = false;
            this.colFCanSearch1.OptionsColumn.AllowFocus = false;
            this.colFCanSearch1.OptionsColumn.ReadOnly = true;
            // 
            // colFMustInput1
            // 
            this.colFMustInput1.FieldName = "FMustInput";
            this.colFMustInput1.Name = "colFMustInput1";
            this.colFMustInput1.OptionsColumn.AllowEdit = false;
            this.colFMustInput1.OptionsColumn.AllowFocus = false;
            this.colFMustInput1.OptionsColumn.ReadOnly = true;
            // 
            // colFOrder1
            // 
            this.colFOrder1.FieldName = "FOrder";
            this.colFOrder1.Name = "colFOrder1";
            this.colFOrder1.OptionsColumn.AllowEdit = false;
            this.colFOrder1.OptionsColumn.AllowFocus = false;
            this.colFOrder1.OptionsColumn.ReadOnly = true;
            // 
            // colFIsSpliteTotal1
            // 
            this.colFIsSpliteTotal1.FieldName = "FIsSpliteTotal";
            this.colFIsSpliteTotal1.Name = "colFIsSpliteTotal1";
            this.colFIsSpliteTotal1.OptionsColumn.AllowEdit = false;
            this.colFIsSpliteTotal1.OptionsColumn.AllowFocus = false;
            this.colFIsSpliteTotal1.OptionsColumn.ReadOnly = true;
            // 
            // colFIsSpliteValue1
            // 
            this.colFIsSpliteValue1.FieldName = "FIsSpliteValue";
            this.colFIsSpliteValue1.Name = "colFIsSpliteValue1";
            this.colFIsSpliteValue1.OptionsColumn.AllowEdit = false;
            this.colFIsSpliteValue1.OptionsColumn.AllowFocus = false;
            this.colFIsSpliteValue1.OptionsColumn.ReadOnly = true;
            // 
            // colFLookupConfig
            // 
            this.colFLookupConfig.FieldName = "FLookupConfig";
            this.colFLookupConfig.Name = "colFLookupConfig";
            this.colFLookupConfig.OptionsColumn.AllowEdit = false;
            this.colFLookupConfig.OptionsColumn.AllowFocus = false;
            this.colFLookupConfig.OptionsColumn.ReadOnly = true;
            // 
            // colFDisplayFormat
            // 
            this.colFDisplayFormat.FieldName = "FDisplayFormat";
            this.colFDisplayFormat.Name = "colFDisplayFormat";
            this.colFDisplayFormat.OptionsColumn.AllowEdit = false;
            this.colFDisplayFormat.OptionsColumn.AllowFocus = false;
            this.colFDisplayFormat.OptionsColumn.ReadOnly = true;
            // 
            // colFIsStoreGrid
            // 
            this.colFIsStoreGrid.Caption = "网格显示";
            this.colFIsStoreGrid.ColumnEdit = this.rpiStoreAllCheck;
            this.colFIsStoreGrid.FieldName = "FIsStoreGrid";
            this.colFIsStoreGrid.Name = "colFIsStoreGrid";
            this.colFIsStoreGrid.Visible = true;
            this.colFIsStoreGrid.VisibleIndex = 0;
            this.colFIsStoreGrid.Width = 65;
            // 
            // rpiStoreAllCheck
            // 
            this.rpiStoreAllCheck.AutoHeight = false;
            this.rpiStoreAllCheck.Caption = "Check";
            this.rpiStoreAllCheck.Name = "rpiStoreAllCheck";
            this.rpiStoreAllCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // colFStoreGridOrder
            // 
            this.colFStoreGridOrder.FieldName = "FStoreGridOrder";
            this.colFStoreGridOrder.Name = "colFStoreGridOrder";
            this.colFStoreGridOrder.OptionsColumn.AllowEdit = false;
            this.colFStoreGridOrder.OptionsColumn.AllowFocus = false;
            this.colFStoreGridOrder.OptionsColumn.ReadOnly = true;
            // 
            // colFIsEditorPage
            // 
            this.colFIsEditorPage.Caption = "编辑页面";
            this.colFIsEditorPage.ColumnEdit = this.rpiStoreAllCheck;
            this.colFIsEditorPage.FieldName = "FIsEditorPage";
            this.colFIsEditorPage.Name = "colFIsEditorPage";
            this.colFIsEditorPage.Visible = true;
            this.colFIsEditorPage.VisibleIndex = 1;
            this.colFIsEditorPage.Width = 70;
            // 
            // colFEditorOrder
            // 
            this.colFEditorOrder.FieldName = "FEditorOrder";
            this.colFEditorOrder.Name = "colFEditorOrder";
            this.colFEditorOrder.OptionsColumn.AllowEdit = false;
            this.colFEditorOrder.OptionsColumn.AllowFocus = false;
            this.colFEditorOrder.OptionsColumn.ReadOnly = true;
            // 
            // colFIsReadonly
            // 
            this.colFIsReadonly.FieldName = "FIsReadonly";
            this.colFIsReadonly.Name = "colFIsReadonly";
            this.colFIsReadonly.OptionsColumn.AllowEdit = false;
            this.colFIsReadonly.OptionsColumn.AllowFocus = false;
            this.colFIsReadonly.OptionsColumn.ReadOnly = true;
            // 
            // colFIsFilter
            // 
            this.colFIsFilter.FieldName = "FIsFilter";
            this.colFIsFilter.Name = "colFIsFilter";
            this.colFIsFilter.OptionsColumn.AllowEdit = false;
            this.colFIsFilter.OptionsColumn.AllowFocus = false;
            this.colFIsFilter.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "标题";
            this.gridColumn1.FieldName = "FName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 135;
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel1;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.Controls.Add(this.groupControl1);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.groupControl2);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(352, 480);
            this.splitContainerControl2.SplitterPosition = 240;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.btnGridMoveDown);
            this.groupControl1.Controls.Add(this.btnGridMoveUp);
            this.groupControl1.Controls.Add(this.storeGrid);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(352, 240);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "流水号标签查询网格";
            // 
            // btnGridMoveDown
            // 
            this.btnGridMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGridMoveDown.Appearance.Options.UseTextOptions = true;
            this.btnGridMoveDown.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnGridMoveDown.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnGridMoveDown.Location = new System.Drawing.Point(323, 55);
            this.btnGridMoveDown.Name = "btnGridMoveDown";
            this.btnGridMoveDown.Size = new System.Drawing.Size(24, 24);
            this.btnGridMoveDown.TabIndex = 2;
            this.btnGridMoveDown.Text = "↓";
            // 
            // btnGridMoveUp
            // 
            this.btnGridMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGridMoveUp.Appearance.Options.UseTextOptions = true;
            this.btnGridMoveUp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnGridMoveUp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnGridMoveUp.Location = new System.Drawing.Point(323, 25);
            this.btnGridMoveUp.Name = "btnGridMoveUp";
            this.btnGridMoveUp.Size = new System.Drawing.Size(24, 24);
            this.btnGridMoveUp.TabIndex = 1;
            this.btnGridMoveUp.Text = "↑";
            // 
            // storeGrid
            // 
            this.storeGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.storeGrid.Location = new System.Drawing.Point(5, 25);
            this.storeGrid.MainView = this.storeView;
            this.storeGrid.Name = "storeGrid";
            this.storeGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiStoreGridCheck});
            this.storeGrid.Size = new System.Drawing.Size(312, 210);
            this.storeGrid.TabIndex = 0;
            this.storeGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.storeView});
            // 
            // storeView
            // 
            this.storeView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            this.storeView.GridControl = this.storeGrid;
            this.storeView.Name = "storeView";
            this.storeView.OptionsView.ColumnAutoWidth = false;
            this.storeView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "查找条件";
            this.gridColumn2.ColumnEdit = this.rpiStoreGridCheck;
            this.gridColumn2.FieldName = "FCanSearch";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 58;
            // 
            // rpiStoreGridCheck
            // 
            this.rpiStoreGridCheck.AutoHeight = false;
            this.rpiStoreGridCheck.Caption = "Check";
            this.rpiStoreGridCheck.Name = "rpiStoreGridCheck";
            this.rpiStoreGridCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "顺序";
            this.gridColumn3.FieldName = "FStoreGridOrder";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            this.gridColumn3.Width = 48;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "标题";
            this.gridColumn4.FieldName = "FName";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowFocus = false;
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 2;
            this.gridColumn4.Width = 104;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "显示格式";
            this.gridColumn5.FieldName = "FDisplayFormat";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 3;
            this.gridColumn5.Width = 122;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "存储字段";
            this.gridColumn6.FieldName = "FNumber";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowFocus = false;
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 4;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.btnEditorMoveDown);
            this.groupControl2.Controls.Add(this.btnEditorMoveUp);
            this.groupControl2.Controls.Add(this.editorGrid);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(352, 235);
            this.groupControl2.TabIndex = 0;
            this.groupControl2.Text = "流水号标签编辑页面";
            // 
            // btnEditorMoveDown
            // 
            this.btnEditorMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditorMoveDown.Appearance.Options.UseTextOptions = true;
            this.btnEditorMoveDown.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnEditorMoveDown.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnEditorMoveDown.Location = new System.Drawing.Point(323, 55);
            this.btnEditorMoveDown.Name = "btnEditorMoveDown";
            this.btnEditorMoveDown.Size = new System.Drawing.Size(24, 24);
            this.btnEditorMoveDown.TabIndex = 5;
            this.btnEditorMoveDown.Text = "↓";
            // 
            // btnEditorMoveUp
            // 
            this.btnEditorMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditorMoveUp.Appearance.Options.UseTextOptions = true;
            this.btnEditorMoveUp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnEditorMoveUp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnEditorMoveUp.Location = new System.Drawing.Point(323, 25);
            this.btnEditorMoveUp.Name = "btnEditorMoveUp";
            this.btnEditorMoveUp.Size = new System.Drawing.Size(24, 24);
            this.btnEditorMoveUp.TabIndex = 4;
            this.btnEditorMoveUp.Text = "↑";
            // 
            // editorGrid
            // 
            this.editorGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.editorGrid.Location = new System.Drawing.Point(5, 25);
            this.editorGrid.MainView = this.editorView;
            this.editorGrid.Name = "editorGrid";
            this.editorGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiEditorCheck});
            this.editorGrid.Size = new System.Drawing.Size(312, 205);
            this.editorGrid.TabIndex = 3;
            this.editorGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.editorView});
            // 
            // editorView
            // 
            this.editorView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11});
            this.editorView.GridControl = this.editorGrid;
            this.editorView.Name = "editorView";
            this.editorView.OptionsView.ColumnAutoWidth = false;
            this.editorView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "顺序";
            this.gridColumn7.FieldName = "FEditorOrder";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.AllowFocus = false;
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 0;
            this.gridColumn7.Width = 52;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "只读";
            this.gridColumn8.ColumnEdit = this.rpiEditorCheck;
            this.gridColumn8.FieldName = "FIsReadonly";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 1;
            this.gridColumn8.Width = 34;
            // 
            // rpiEditorCheck
            // 
            this.rpiEditorCheck.AutoHeight = false;
            this.rpiEditorCheck.Caption = "Check";
            this.rpiEditorCheck.Name = "rpiEditorCheck";
            this.rpiEditorCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // gridColumn9
            // 
            this.gridColumn9.Caption = "显示名称";
            this.gridColumn9.FieldName = "FName";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.AllowFocus = false;
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            this.gridColumn9.Visible = true;
            this.gridColumn9.VisibleIndex = 3;
            this.gridColumn9.Width = 150;
            // 
            // gridColumn10
            // 
            this.gridColumn10.Caption = "存储字段";
            this.gridColumn10.FieldName = "FNumber";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.AllowFocus = false;
            this.gridColumn10.OptionsColumn.ReadOnly = true;
            this.gridColumn10.Visible = true;
            this.gridColumn10.VisibleIndex = 4;
            // 
            // gridColumn11
            // 
            this.gridColumn11.Caption = "触发纠正";
            this.gridColumn11.ColumnEdit = this.rpiEditorCheck;
            this.gridColumn11.FieldName = "FIsRaiseRectify";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.Visible = true;
            this.gridColumn11.VisibleIndex = 2;
            this.gridColumn11.Width = 57;
            // 
            // SerialLabelEditorPageEdit
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "SerialLabelEditorPageEdit";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.storeAllGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.storeAllView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStoreAllCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.storeGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.storeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStoreGridCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiEditorCheck)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl storeAllGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView storeAllView;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID1;
        private DevExpress.XtraGrid.Columns.GridColumn colFSchemaID1;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber1;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsAttchColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn colFDataType1;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsSystemColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn colFDefaultValue1;
        private DevExpress.XtraGrid.Columns.GridColumn colFCanSearch1;
        private DevExpress.XtraGrid.Columns.GridColumn colFMustInput1;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder1;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsSpliteTotal1;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsSpliteValue1;
        private DevExpress.XtraGrid.Columns.GridColumn colFLookupConfig;
        private DevExpress.XtraGrid.Columns.GridColumn colFDisplayFormat;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsStoreGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiStoreAllCheck;
        private DevExpress.XtraGrid.Columns.GridColumn colFStoreGridOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsEditorPage;
        private DevExpress.XtraGrid.Columns.GridColumn colFEditorOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsReadonly;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsFilter;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnGridMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnGridMoveUp;
        private DevExpress.XtraGrid.GridControl storeGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView storeView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiStoreGridCheck;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SimpleButton btnEditorMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnEditorMoveUp;
        private DevExpress.XtraGrid.GridControl editorGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView editorView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiEditorCheck;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
    }
}

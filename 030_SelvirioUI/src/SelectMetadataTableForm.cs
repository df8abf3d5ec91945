/*
 * A two-page wizard dialog that links the record in SourceSource to a metadata table. The caller
 * must fill Properties with SmallImages, ErpSource, SourceSource and OwnerId before the form
 * loads, because OnLoad reads all four. On the first page the user edits the owner level and three
 * names of the current SourceSource row through data bindings. The second page lists
 * V_MetadataTable rows, narrowed by an owner filter that InitializeEditors computes and OnLoad
 * then applies. Finish writes the chosen row's FRowID into FLinkSourceID, commits the edit and
 * sets IsSuccessed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI {
    /// <summary>
    /// 数据源设置向导：从元数据中选取做为数据源的表
    /// </summary>
    public class SelectMetadataTableForm : SelvirioForm {
        /// <summary>
        /// 界面上一次数据操作是否成功
        /// </summary>
        private bool isSuccessed = false;

        /// <summary>
        /// 元数据表的所属级别过滤条件
        /// </summary>
        private string filter;

        /// <summary>
        /// 参数存取对象
        /// </summary>
        /// <remarks>必要参数：SmallImages：图片集合、ErpSource：erp数据源句柄、SourceSource：源数据源句柄、OwnerId：编辑的记录所属级别</remarks>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        #region 构造
        /// <summary>
        /// 无参构造
        /// </summary>
        public SelectMetadataTableForm() {
            // Only builds the controls; all data-dependent setup waits for OnLoad, since
            // Properties is still empty at this point.
            InitializeComponent();
        }
        #endregion 构造

        /// <summary>
        /// 获取界面上一次数据操作是否成功
        /// </summary>
        public bool IsSuccessed {
            get {
                return isSuccessed;
            }
        }

        /// <summary>
        /// 参数存取对象
        /// </summary>
        public IgnoreCaseHashtable Properties {
            get {
                return properties;
            }
        }

        /// <summary>
        /// 图片集合
        /// </summary>
        public DevExpress.Utils.ImageCollection Images {
            get { return (DevExpress.Utils.ImageCollection)this.Properties["SmallImages"]; }
        }

        /// <summary>
        /// erp数据源句柄
        /// </summary>
        public SmartSource ErpSource {
            get { return (SmartSource)this.Properties["ErpSource"]; }
        }

        /// <summary>
        /// 源数据源句柄
        /// </summary>
        public SmartSource SourceSource {
            get { return (SmartSource)this.Properties["SourceSource"]; }
        }

        /// <summary>
        /// 编辑的记录所属级别
        /// </summary>
        public Guid OwnerId {
            // The value must be stored as a boxed Guid; the unboxing cast throws
            // InvalidCastException for any other type.
            get { return (Guid)this.Properties["OwnerId"]; }
        }

        /// <summary>
        /// Finds the image stored under key and returns its position in the same collection, which
        /// the combo items use as their image index.
        /// </summary>
        private int GetImageIndex(string key) {
            return this.Images.Images.IndexOf(Images.Images[key]);
        }

        private void InitializeEditors() {
            // The combo must share the collection that GetImageIndex searches, or the indexes
            // would point at other images.
            this.icbeFOwner.Properties.SmallImages = this.Images;
            Guid commonOwnerId = new Guid("00000000-0000-0000-0000-000000000001");
            // The OwnerId test picks between two helpers: one takes a fixed Guid and one takes
            // OwnerId. The same test on the next line keeps the combo items and the grid filter
            // built from the same choice.
            var availableOwners = OwnerId == Guid.Empty ? CommonHelper.GetAvailableOwners(ErpSource.CurrentTable, commonOwnerId) : CommonHelper.GetSupportOwners(ErpSource.CurrentTable, OwnerId);
            // The filter is built against the "FOwnerID" column, which matches dsSource's column
            // of that name.
            filter = OwnerId == Guid.Empty ? CommonHelper.GetAvailableOwnerFilter(ErpSource.CurrentTable, commonOwnerId, "FOwnerID") : CommonHelper.GetSupportOwnerFilter(ErpSource.CurrentTable, OwnerId, "FOwnerID");
            foreach (var availableOwner in availableOwners) {
                // Each item shows FName and carries FRowID as its value, so the bound FOwnerID
                // value selects the matching owner.
                this.icbeFOwner.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(availableOwner["FName"].ToString(), availableOwner["FRowID"], GetImageIndex("Field")));
            }
            // These bindings write edits straight into SourceSource's current row, which
            // OnFinishClick later commits with EndEdit.
            this.icbeFOwner.DataBindings.Add("EditValue", SourceSource, "FOwnerID");
            this.txtChsName.DataBindings.Add("EditValue", SourceSource, "FChsName");
            this.txtChtName.DataBindings.Add("EditValue", SourceSource, "FChtName");
            this.txtEnName.DataBindings.Add("EditValue", SourceSource, "FEnName");
            // Points the error provider at SourceSource so that validation errors raised there
            // appear next to the bound editors.
            this.dxErrorProvider1.DataSource = SourceSource;
            // Reset here so that closing the dialog without reaching Finish leaves IsSuccessed
            // false.
            isSuccessed = false;
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Must run before ReloadRecords, because it is what assigns filter.
            InitializeEditors();
            dsSource.DbAccess = DbSelvirio;
            // Loads the grid rows that match the owner filter, passing an empty parameter table.
            dsSource.ReloadRecords(filter, new IgnoreCaseHashtable());
            wizardControl.NextClick += OnNextClick;
            wizardControl.FinishClick += OnFinishClick;
        }

        #region 向导按钮事件
        private void OnFinishClick(object sender, System.ComponentModel.CancelEventArgs e) {
            // With no focused grid row, for example when the filter matches nothing, Finish is
            // cancelled and the wizard stays open.
            if (dsSource.CurrentRowView == null) {
                LtMessageBox.MessageInfo(string.Format("请选择作为数据源的元数据表！"));
                e.Cancel = true;
                return;
            }
            // Stores the chosen table's primary key in the record being edited, then EndEdit
            // commits it together with the bound name edits.
            SourceSource.CurrentRowView["FLinkSourceID"] = dsSource.CurrentRowView["FRowID"];
            SourceSource.EndEdit();
            isSuccessed = true;
        }

        private void OnNextClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e) {
            try {
                // Throws when validation fails; setting Handled stops the wizard from moving on to
                // the table page.
                SourceSource.ValidationNow(true);
            } catch (Exception ex) {
                LtMessageBox.MessageInfo(ex.Message);
                e.Handled = true;
            }
        }

        #endregion 向导按钮事件

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.icbeFOwner = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.gridSourceTable = new DevExpress.XtraGrid.GridControl();
            this.gvSourceTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFTableType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dsSource = new Furious.Data.SmartSource();
            this.dsColumnFTableType = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFCatalogID = new Furious.Data.SmartColumn();
            this.dsColumnFTableName = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.welcomeWizardPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbeFOwner.Properties)).BeginInit();
            this.completionWizardPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSourceTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSource)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl.Controls.Add(this.completionWizardPage1);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.completionWizardPage1});
            this.wizardControl.Size = new System.Drawing.Size(540, 405);
            this.wizardControl.Text = "从元数据中选取做为数据源的表";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.Controls.Add(this.txtEnName);
            this.welcomeWizardPage1.Controls.Add(this.labelControl4);
            this.welcomeWizardPage1.Controls.Add(this.txtChtName);
            this.welcomeWizardPage1.Controls.Add(this.labelControl3);
            this.welcomeWizardPage1.Controls.Add(this.txtChsName);
            this.welcomeWizardPage1.Controls.Add(this.labelControl2);
            this.welcomeWizardPage1.Controls.Add(this.icbeFOwner);
            this.welcomeWizardPage1.Controls.Add(this.labelControl1);
            this.welcomeWizardPage1.IntroductionText = "";
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new System.Drawing.Size(480, 243);
            this.welcomeWizardPage1.Text = "设置数据源基本信息";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(122, 100);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(337, 21);
            this.txtEnName.TabIndex = 3;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(21, 103);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(94, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "数据源标题(英文)";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(122, 73);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(337, 21);
            this.txtChtName.TabIndex = 2;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(21, 76);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(94, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "数据源标题(繁体)";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(122, 46);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(337, 21);
            this.txtChsName.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(21, 49);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(94, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "数据源标题(简体)";
            // 
            // icbeFOwner
            // 
            this.icbeFOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.icbeFOwner.Location = new System.Drawing.Point(122, 18);
            this.icbeFOwner.Name = "icbeFOwner";
            this.icbeFOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbeFOwner.Size = new System.Drawing.Size(337, 21);
            this.icbeFOwner.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(67, 21);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "所属级别";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Controls.Add(this.gridSourceTable);
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.Size = new System.Drawing.Size(480, 243);
            this.completionWizardPage1.Text = "选择元数据表";
            // 
            // gridSourceTable
            // 
            this.gridSourceTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridSourceTable.DataSource = this.dsSource;
            this.gridSourceTable.Location = new System.Drawing.Point(5, 3);
            this.gridSourceTable.MainView = this.gvSourceTable;
            this.gridSourceTable.Name = "gridSourceTable";
            this.gridSourceTable.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gridSourceTable.Size = new System.Drawing.Size(470, 237);
            this.gridSourceTable.TabIndex = 1;
            this.gridSourceTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSourceTable});
            // 
            // gvSourceTable
            // 
            this.gvSourceTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFTableType,
            this.colFName,
            this.colFChsName});
            this.gvSourceTable.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSourceTable.GridControl = this.gridSourceTable;
            this.gvSourceTable.Name = "gvSourceTable";
            this.gvSourceTable.OptionsBehavior.Editable = false;
            this.gvSourceTable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSourceTable.OptionsView.ShowAutoFilterRow = true;
            this.gvSourceTable.OptionsView.ShowGroupPanel = false;
            // 
            // colFTableType
            // 
            this.colFTableType.Caption = "数据源类型";
            this.colFTableType.ColumnEdit = this.repositoryItemImageComboBox1;
            this.colFTableType.FieldName = "FTableType";
            this.colFTableType.Name = "colFTableType";
            this.colFTableType.Visible = true;
            this.colFTableType.VisibleIndex = 0;
            this.colFTableType.Width = 114;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("物理数据源", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("逻辑数据源", 2, -1)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // colFName
            // 
            this.colFName.Caption = "数据源名称";
            this.colFName.FieldName = "FTableName";
            this.colFName.Name = "colFName";
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 1;
            this.colFName.Width = 160;
            // 
            // colFChsName
            // 
            this.colFChsName.FieldName = "FChsName";
            this.colFChsName.Name = "colFChsName";
            this.colFChsName.Visible = true;
            this.colFChsName.VisibleIndex = 2;
            this.colFChsName.Width = 163;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // dsSource
            // 
            this.dsSource.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFTableType,
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFCatalogID,
            this.dsColumnFTableName,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFVersionID});
            this.dsSource.Key = "dsSource";
            this.dsSource.OwnerControl = this;
            this.dsSource.ParentSource = null;
            this.dsSource.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsSource.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FTableType,\r\n  FRowID,\r\n  FOwnerID,\r\n  FCatalogID,\r\n  FTableName,\r\n  FChsName,\r\n" +
"  FChtName,\r\n  FEnName,\r\n  FVersionID\r\nFROM \r\n  V_MetadataTable", null, null);
            this.dsSource.TableCaption = null;
            this.dsSource.TableName = "V_MetadataTable";
            // 
            // dsColumnFTableType
            // 
            this.dsColumnFTableType.FieldAlias = null;
            this.dsColumnFTableType.FieldName = "FTableType";
            this.dsColumnFTableType.FullName = "FTableType";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
            // 
            // dsColumnFCatalogID
            // 
            this.dsColumnFCatalogID.FieldAlias = null;
            this.dsColumnFCatalogID.FieldName = "FCatalogID";
            this.dsColumnFCatalogID.FullName = "FCatalogID";
            // 
            // dsColumnFTableName
            // 
            this.dsColumnFTableName.FieldAlias = null;
            this.dsColumnFTableName.FieldCaption = "数据源名称";
            this.dsColumnFTableName.FieldName = "FTableName";
            this.dsColumnFTableName.FullName = "FTableName";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "数据源标题";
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
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // SelectMetadataTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 405);
            this.Controls.Add(this.wizardControl);
            this.Name = "SelectMetadataTableForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据源设置向导";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.welcomeWizardPage1.ResumeLayout(false);
            this.welcomeWizardPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbeFOwner.Properties)).EndInit();
            this.completionWizardPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSourceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSource)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbeFOwner;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.GridControl gridSourceTable;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSourceTable;
        private DevExpress.XtraGrid.Columns.GridColumn colFTableType;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Columns.GridColumn colFName;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsName;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        /// <summary>
        /// Grid source: it queries V_MetadataTable with FRowID as its primary column, and
        /// OnFinishClick reads that column.
        /// </summary>
        private Furious.Data.SmartSource dsSource;
        private Furious.Data.SmartColumn dsColumnFTableType;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFCatalogID;
        private Furious.Data.SmartColumn dsColumnFTableName;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        #endregion
    }
}

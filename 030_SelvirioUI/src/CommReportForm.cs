/*
 * Keeps report label template schemas in a master/detail editor: a master row from
 * T_ReportTemplate_Schema holds localized names and a description, and its detail rows from
 * T_ReportTemplate_SchemaEntry list the data columns a template can use, each with a type and an
 * order. The base document class drives setup through the overridden hooks. Those hooks bind both
 * sources to one data access object, give new rows GUID keys, fill the type combo and add two
 * toolbar actions. The designer action turns the current schema's entries into a one-row DataSet
 * and opens it in TemplateForm. The clean action runs only when the master source has no pending
 * changes or errors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// 公共标签模板。
    /// </summary>
    public class CommReportForm : DocumentBase
    {
        #region 构造函数

        /// <summary>
        /// 初始化一个新的CommReportForm类的实例。
        /// </summary>
        public CommReportForm()
        {
            // Creates the sources, grids and repository items that the initialization overrides
            // below read and wire up.
            InitializeComponent();
        }

        #endregion 构造函数

        #region 覆盖方法

        /// <summary>
        /// 初始化数据源。
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            //
            // 设置主数据源.
            //
            this.MasterSource = this.dsMaster;
            // The resolved access object is given to the master and then shared with the entry
            // source, so both load and save through the same connection object; it must be set
            // before either ReloadRecords call.
            this.MasterSource.DbAccess = ProxyFactory.ResolveProxy<Furious.Data.ISingleDbAccess>();
            this.dsSchemaEntry.DbAccess = this.MasterSource.DbAccess;
            this.dsSchemaEntry.ReloadRecords();
            this.MasterSource.ReloadRecords();
		    //
		    // 创建新行时赋予主键.
		    //
            this.dsMaster.SourceEvents.CurrentTableNewRow +=
                new System.Data.DataTableNewRowEventHandler(this.dsMasterTableNewRow);
            // Detail rows need the master's current FRowID as their FSchemaID, which
            // dsRuleEntryTableNewRow reads when a row is created.
            this.dsSchemaEntry.SourceEvents.CurrentTableNewRow +=
                new System.Data.DataTableNewRowEventHandler(this.dsRuleEntryTableNewRow);
		    //
            // 类型列表.
		    //
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_TypeString, (int)16, -1));
            // Each item's value is what gets stored in FType, and OnTemplateDesigner later casts
            // that stored value to System.Data.DbType to pick a column type.
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_TypeDateTime, (int)6, -1));
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_TypeGuid, (int)9, -1));
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_TypeInt64, (int)12, -1));
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_TypeDouble, (int)8, -1));
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_Boolean, (int)3, -1));
            this.riicbFType.Items.Add(new ImageComboBoxItem(Selvirio.UI.Properties.Resources.CommReportForm_TypeOther, (int)13, -1));
        }

        /// <summary>
        /// 初始化数据表格控件。
        /// </summary>
        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            //
            // 设置主表格控件.
            //
            this.MasterGridView = this.gridView1;
        }

        /// <summary>
        /// 处理表格控件更新后的事件。
        /// </summary>
        /// <param name="updateStatus">更新状态。</param>
        /// <param name="editModeValue">编辑模式。</param>
        /// <param name="gridControl">表格控件。</param>
        public override void OnUpdateGridControlStatus(UpdateStatus updateStatus,
            bool editModeValue, DevExpress.XtraGrid.GridControl gridControl)
        {
            base.OnUpdateGridControlStatus(updateStatus, editModeValue, gridControl);
            //
            // 从表. 
            //
            if (gridControl == this.gridControl2)
            {
                // The detail grid's embedded navigator is shown only while editing; other grids
                // are left as the base class set them.
                gridControl.UseEmbeddedNavigator = editModeValue;
            }
        }

        /// <summary>
        /// 处理表格视图更新后的事件。
        /// </summary>
        /// <param name="updateStatus">更新状态。</param>
        /// <param name="editModeValue">编辑模式。</param>
        /// <param name="view">表格视图。</param>
        public override void OnUpdateGridViewStatus(UpdateStatus updateStatus, bool editModeValue,
            DevExpress.XtraGrid.Views.Base.BaseView view)
        {
            base.OnUpdateGridViewStatus(updateStatus, editModeValue, view);
            //
            // 从表.
            //
            if (view == this.gridView2)
            {
                // In edit mode the detail view gets a new-item row at the top; outside edit mode
                // it has none. After this branch, every view passed in, not only gridView2, gets
                // ColumnAutoWidth turned on.
                this.SetGridViewEditMode(this.gridView2, editModeValue);
                ((DevExpress.XtraGrid.Views.Grid.GridView)view).OptionsView.NewItemRowPosition =
                    editModeValue ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)view).OptionsView.ColumnAutoWidth = true;
        }

        /// <summary>
        /// 初始化快速搜索面板注册项。
        /// </summary>
        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            // The quick search panel matches only the master's three localized names and its
            // description.
            searchPanel.RegisterQuickSearchFields(new string[] { 
                "FChsName",
                "FChtName",
                "FEnName",
                "FDescription" });
        }

        /// <summary>
        /// Gives every new master row a fresh GUID key, since dsColumnFRowID is the primary column
        /// of dsMaster.
        /// </summary>
        private void dsMasterTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            e.Row["FRowID"] = Guid.NewGuid();
        }

        /// <summary>
        /// Fills the key, the link to the parent schema and a default order for each new entry row.
        /// </summary>
        private void dsRuleEntryTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            e.Row["FRowID"] = Guid.NewGuid();
            e.Row["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
            // The order is the last row in the table's default view plus one, not the largest
            // FOrder: if the view shows rows ordered 0, 1, 5, the new row gets 6, and if the view
            // is empty it gets 0. A null FOrder in that last row makes the int cast throw.
            e.Row["FOrder"] = (e.Row.Table.DefaultView.Count > 0) ? (int)e.Row.Table.DefaultView[e.Row.Table.DefaultView.Count - 1]["FOrder"] + 1 : 0;
        }

        /// <summary>
        /// 初始化按钮操作分组。
        /// </summary>
        /// <param name="actionGroups">按钮操作集合。</param>
        /// <remarks>
        /// 按钮操作分组集合定义了单据主界面的工具栏结构。
        /// 可以在此函数中，增加一组自定义的按钮操作。
        /// </remarks>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // 增加自例操作分组
            var action = new ActionInfoGroup() {
                new ActionInfo("ReportTemplateDesigner",Selvirio.UI.Properties.Resources.CommReportForm_ReportTemplateDesigner,Selvirio.UI.Properties.Resources.Simg_Report,Shortcut.CtrlR,true),
                new ActionInfo("CleanReportTemplateInvalidDate",Selvirio.UI.Properties.Resources.CommReportForm_CleanInvalidDate,Selvirio.UI.Properties.Resources.Simg_Eye,Shortcut.CtrlShiftC,true),
            };
            // Inserting at index 1 places this group right after the first group the base
            // produced; if the base list were empty, List.Insert would throw
            // ArgumentOutOfRangeException.
            actionGroups.Insert(1, action);
        }

        /// <summary>
        /// 判断按钮操作是否可用。
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // The base answer is still computed, but it is returned only for keys this form does
            // not handle.
            var _ret = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "ReportTemplateDesigner":
                    // The designer needs a current schema row, because OnTemplateDesigner reads
                    // its FRowID and names; both actions are blocked while the form is in edit
                    // mode.
                    return EditMode ? false : this.MasterSource.CurrentRowView != null;
                case "CleanReportTemplateInvalidDate": return !EditMode;
            }
            return _ret;
        }

        /// <summary>
        /// 初始化按钮事件。
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            // These keys must match the ActionInfo keys added in OnInitializationActionGroups and
            // the cases in OnCanUseAction.
            RegisterActionHandler("ReportTemplateDesigner", OnTemplateDesigner);
            RegisterActionHandler("CleanReportTemplateInvalidDate", OnCleanInvalidDate);
        }

        private void OnTemplateDesigner(object sender, ActionEventArgs e)
        {
            // Relies on OnCanUseAction having allowed this action only when a current master row
            // exists; the unboxing cast throws if FRowID is not a Guid.
            Guid _schemaID = (Guid)this.dsMaster.CurrentRowView["FRowID"];
            var _schemaName = helper.GetLocalName(this.dsMaster.CurrentRowView);
            System.Data.DataSet _dataSet = new System.Data.DataSet(string.Format(Selvirio.UI.Properties.Resources.CommReportForm_TemplateToString,_schemaName));
            System.Data.DataTable _dataTable = new System.Data.DataTable(_schemaName);

            // Each entry row becomes one column named by its local name; two entries with the same
            // local name make Columns.Add throw DuplicateNameException.
            foreach (System.Data.DataRowView _view in this.dsSchemaEntry.CurrentView)
            {
                var _table = new System.Data.DataColumn(helper.GetLocalName(_view));
                System.Type _type;
                // The stored FType is unboxed as a DbType. Any value without its own case below
                // becomes an object column.
                switch ((System.Data.DbType)_view["FType"])
                {
                    case System.Data.DbType.String:
                        _type = typeof(string);
                        break;
                    case System.Data.DbType.DateTime:
                        _type = typeof(System.DateTime);
                        break;
                    case System.Data.DbType.Guid:
                        _type = typeof(System.Guid);
                        break;
                    case System.Data.DbType.Int64:
                        _type = typeof(System.Int64);
                        break;
                    case System.Data.DbType.Double:
                        _type = typeof(System.Double);
                        break;
                    case System.Data.DbType.Int32:
                        _type = typeof(System.Int32);
                        break;
                    default:
                        _type = typeof(object);
                        break;
                }
                // The type is set before the column is added to the table.
                _table.DataType = _type;
                _dataTable.Columns.Add(_table);
            }

            _dataTable.Constraints.Clear();
            // Commits one row whose fields are all DBNull, so the designer has a data row to bind
            // to even before any real data exists.
            _dataTable.DefaultView.AddNew().EndEdit();      // 强制增加一条空行

            _dataSet.Tables.Add(_dataTable);
            
            // The dialog is modal, and the using block disposes it once ShowDialog returns.
            using (TemplateForm fm = new TemplateForm(_schemaID, _schemaName,_dataSet))
            {
                fm.StartPosition = FormStartPosition.CenterParent;
                fm.ShowDialog();
            }
        }

        private void OnCleanInvalidDate(object sender, ActionEventArgs e)
        {
            // Cleaning is refused while the master source holds unsaved edits or validation
            // errors, so those pending changes are not mixed with the cleanup.
            if (this.dsMaster.HasErrors || this.dsMaster.HasChanged)
            {
                LtMessageBox.MessageInfo("当前数据源已经被修改或者存在错误，不允许在此情况下 清理无效数据！");
                return;
            }

            try
            {
                // Any exception from the cleanup is logged and reported with a message instead of
                // leaving this handler.
                CommReportCleanForm.CleanCleanInvalidDate();
            }
            catch (Exception _ex)
            {
                Logger.Error(_ex);
                LtMessageBox.MessageError("清理报表模板无效数据过程中出现错误！详情请参阅日志文件。");
            }
        }

        #endregion 覆盖方法

        #region 释放资源方法

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns components such as the two error providers.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the master source over T_ReportTemplate_Schema and the child source over
        /// T_ReportTemplate_SchemaEntry, linked by FSchemaID to the parent FRowID, then binds
        /// gridControl1 and the text editors to the master and gridControl2 to the entries.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsSchemaEntry = new Furious.Data.SmartSource();
            this.dsColumnEntryFRowID = new Furious.Data.SmartColumn();
            this.dsColumnEntryFSchemaID = new Furious.Data.SmartColumn();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsColumnEntryFType = new Furious.Data.SmartColumn();
            this.dsColumnEntryFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFDescription = new Furious.Data.SmartColumn();
            this.dxMasterError = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupTop = new DevExpress.XtraEditors.GroupControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBottom = new DevExpress.XtraEditors.GroupControl();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFChsName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChtName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicbFType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFOrder1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riseFOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colFOrderIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFEnColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChtColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChsColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.dxEntryError = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.plCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSchemaEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxMasterError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTop)).BeginInit();
            this.groupTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBottom)).BeginInit();
            this.groupBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicbFType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseFOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxEntryError)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.groupBottom);
            this.plCard.Controls.Add(this.splitterControl1);
            this.plCard.Controls.Add(this.groupTop);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridControl1);
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsSchemaEntry);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFChsName,
            this.dsColumnChtName,
            this.dsColumnFEnName,dsColumnFDescription});
            this.dsMaster.Key = "dsReportSchema";
            this.dsMaster.OwnerControl = null;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript =
                new Furious.Data.SqlScript(
                    "SELECT \r\n  FRowID,FChsName,FChtName,FEnName,FDescription\r\nFROM \r\n  T_ReportTemplate_Schema",null,null);
            this.dsMaster.TableCaption = "公共标签模板";
            this.dsMaster.TableName = "T_ReportTemplate_Schema";
            // 
            // dsSchemaEntry
            // 
            this.dsSchemaEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnEntryFRowID,
            this.dsColumnEntryFSchemaID,
            this.smartColumn1,
            this.dsColumnFChtName,
            this.smartColumn2,
            this.dsColumnEntryFType,
            this.dsColumnEntryFOrder});
            this.dsSchemaEntry.Key = "dsReportSchemaEntry";
            this.dsSchemaEntry.OwnerControl = null;
            this.dsSchemaEntry.ParentSource = this.dsMaster;
            this.dsSchemaEntry.PrimaryColumns.Add(this.dsColumnEntryFRowID);
            this.dsSchemaEntry.Relation.CurrentColumns.Add(this.dsColumnEntryFSchemaID);
            this.dsSchemaEntry.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsSchemaEntry.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,FSchemaID,FChsName,FChtName,FEnName,FType,FOrder" +
            "\r\nFROM \r\n  T_ReportTemplate_SchemaEntry ",null,null);
            this.dsSchemaEntry.TableCaption = "公共标签模板分录";
            this.dsSchemaEntry.TableName = "T_ReportTemplate_SchemaEntry ";
            // 
            // dsColumnEntryFRowID
            // 
            this.dsColumnEntryFRowID.AllowEmpty = false;
            this.dsColumnEntryFRowID.FieldAlias = null;
            this.dsColumnEntryFRowID.FieldCaption = "内码";
            this.dsColumnEntryFRowID.FieldName = "FRowID";
            this.dsColumnEntryFRowID.FullName = "FRowID";
            // 
            // dsColumnEntryFSchemaID
            // 
            this.dsColumnEntryFSchemaID.AllowEmpty = false;
            this.dsColumnEntryFSchemaID.FieldAlias = null;
            this.dsColumnEntryFSchemaID.FieldCaption = "模板类别内码";
            this.dsColumnEntryFSchemaID.FieldName = "FSchemaID";
            this.dsColumnEntryFSchemaID.FullName = "FSchemaID";
            // 
            // smartColumn1
            // 
            this.smartColumn1.AllowEmpty = false;
            this.smartColumn1.AllowExists = false;
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldCaption = "数据列名称(简体)";
            this.smartColumn1.FieldName = "FChsName";
            this.smartColumn1.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.AllowEmpty = false;
            this.dsColumnFChtName.AllowExists = false;
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldCaption = "数据列名称(繁体)";
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // smartColumn2
            // 
            this.smartColumn2.AllowEmpty = false;
            this.smartColumn2.AllowExists = false;
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "数据列名称(英文)";
            this.smartColumn2.FieldName = "FEnName";
            this.smartColumn2.FullName = "FEnName";
            // 
            // dsColumnEntryFType
            // 
            this.dsColumnEntryFType.AllowEmpty = false;
            this.dsColumnEntryFType.FieldAlias = null;
            this.dsColumnEntryFType.FieldCaption = "数据列类型";
            this.dsColumnEntryFType.FieldName = "FType";
            this.dsColumnEntryFType.FullName = "FType";
            // 
            // dsColumnEntryFOrder
            // 
            this.dsColumnEntryFOrder.AllowEmpty = false;
            this.dsColumnEntryFOrder.FieldAlias = null;
            this.dsColumnEntryFOrder.FieldCaption = "数据列顺序";
            this.dsColumnEntryFOrder.FieldName = "FOrder";
            this.dsColumnEntryFOrder.FullName = "FOrder";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldCaption = "内码";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.AllowEmpty = false;
            this.dsColumnFChsName.AllowExists = false;
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "标签模板名称(简体)";
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnChtName
            // 
            this.dsColumnChtName.AllowEmpty = false;
            this.dsColumnChtName.AllowExists = false;
            this.dsColumnChtName.FieldAlias = null;
            this.dsColumnChtName.FieldCaption = "标签模板名称(繁体)";
            this.dsColumnChtName.FieldName = "FChtName";
            this.dsColumnChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.AllowEmpty = false;
            this.dsColumnFEnName.AllowExists = false;
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldCaption = "标签模板名称(英文)";
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFDescription
            // 
            this.dsColumnFDescription.FieldAlias = null;
            this.dsColumnFDescription.FieldCaption = "标签模板描述";
            this.dsColumnFDescription.FieldName = "FDescription";
            this.dsColumnFDescription.FullName = "FDescription";
            // 
            // dxMasterError
            // 
            this.dxMasterError.ContainerControl = this;
            this.dxMasterError.DataSource = this.dsMaster;
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.dsMaster;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(713, 397);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFChsName,
            this.colChtName,
            this.colFEnName,
            this.colFDescription});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFChsName
            // 
            this.colFChsName.FieldName = "FChsName";
            this.colFChsName.Name = "colFChsName";
            this.colFChsName.Visible = true;
            this.colFChsName.VisibleIndex = 0;
            // 
            // colChtName
            // 
            this.colChtName.FieldName = "FChtName";
            this.colChtName.Name = "colChtName";
            this.colChtName.Visible = true;
            this.colChtName.VisibleIndex = 1;
            // 
            // colFEnName
            // 
            this.colFEnName.FieldName = "FEnName";
            this.colFEnName.Name = "colFEnName";
            this.colFEnName.Visible = true;
            this.colFEnName.VisibleIndex = 2;
            // 
            // colFDescription
            // 
            this.colFDescription.FieldName = "FDescription";
            this.colFDescription.Name = "colFDescription";
            this.colFDescription.Visible = true;
            this.colFDescription.VisibleIndex = 3;
            // 
            // groupTop
            // 
            this.groupTop.Controls.Add(this.textEdit2);
            this.groupTop.Controls.Add(this.label2);
            this.groupTop.Controls.Add(this.textEdit1);
            this.groupTop.Controls.Add(this.label3);
            this.groupTop.Controls.Add(this.txtChsName);
            this.groupTop.Controls.Add(this.label1);
            this.groupTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupTop.Location = new System.Drawing.Point(2, 2);
            this.groupTop.Name = "groupTop";
            this.groupTop.Size = new System.Drawing.Size(709, 122);
            this.groupTop.TabIndex = 0;
            this.groupTop.Text = "模板类型信息";
            // 
            // textEdit2
            // 
            this.textEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FEnName", true));
            this.textEdit2.Location = new System.Drawing.Point(125, 84);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(564, 21);
            this.textEdit2.TabIndex = 44;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 14);
            this.label2.TabIndex = 45;
            this.label2.Text = "标签模板名称(英文)";
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FChtName", true));
            this.textEdit1.Location = new System.Drawing.Point(125, 57);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(564, 21);
            this.textEdit1.TabIndex = 42;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 14);
            this.label3.TabIndex = 43;
            this.label3.Text = "标签模板名称(繁体)";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FChsName", true));
            this.txtChsName.Location = new System.Drawing.Point(125, 30);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(564, 21);
            this.txtChsName.TabIndex = 37;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 14);
            this.label1.TabIndex = 38;
            this.label1.Text = "标签模板名称(简体)";
            // 
            // groupBottom
            // 
            this.groupBottom.Controls.Add(this.gridControl2);
            this.groupBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBottom.Location = new System.Drawing.Point(2, 130);
            this.groupBottom.Name = "groupBottom";
            this.groupBottom.Size = new System.Drawing.Size(709, 265);
            this.groupBottom.TabIndex = 1;
            this.groupBottom.Text = "模板中可用的数据列";
            // 
            // gridControl2
            // 
            this.gridControl2.DataSource = this.dsSchemaEntry;
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.Location = new System.Drawing.Point(2, 23);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicbFType,
            this.riseFOrder});
            this.gridControl2.Size = new System.Drawing.Size(705, 240);
            this.gridControl2.TabIndex = 0;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFChsName1,
            this.colFChtName,
            this.colFEnName1,
            this.colFType,this.colFOrder1});
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // colFChsName1
            // 
            this.colFChsName1.FieldName = "FChsName";
            this.colFChsName1.Name = "colFChsName1";
            this.colFChsName1.Visible = true;
            this.colFChsName1.VisibleIndex = 2;
            // 
            // colFChtName
            // 
            this.colFChtName.FieldName = "FChtName";
            this.colFChtName.Name = "colFChtName";
            this.colFChtName.Visible = true;
            this.colFChtName.VisibleIndex = 0;
            // 
            // colFEnName1
            // 
            this.colFEnName1.FieldName = "FEnName";
            this.colFEnName1.Name = "colFEnName1";
            this.colFEnName1.Visible = true;
            this.colFEnName1.VisibleIndex = 1;
            // 
            // colFType
            // 
            this.colFType.ColumnEdit = this.riicbFType;
            this.colFType.FieldName = "FType";
            this.colFType.Name = "colFType";
            this.colFType.OptionsColumn.ReadOnly = true;
            this.colFType.Visible = true;
            this.colFType.VisibleIndex = 3;
            // 
            // riicbFType
            // 
            this.riicbFType.AutoHeight = false;
            this.riicbFType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riicbFType.Name = "riicbFType";
            // 
            // colFOrder1
            // 
            this.colFOrder1.ColumnEdit = this.riseFOrder;
            this.colFOrder1.FieldName = "FOrder";
            this.colFOrder1.Name = "colFOrder1";
            this.colFOrder1.Visible = true;
            this.colFOrder1.VisibleIndex = 4;
            // 
            // riseFOrder
            // 
            this.riseFOrder.AutoHeight = false;
            this.riseFOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseFOrder.Name = "riseFOrder";
            // 
            // colFOrderIndex
            // 
            this.colFOrderIndex.FieldName = "FOrderIndex";
            this.colFOrderIndex.Name = "colFOrderIndex";
            this.colFOrderIndex.OptionsColumn.ReadOnly = true;
            this.colFOrderIndex.Visible = true;
            this.colFOrderIndex.VisibleIndex = 0;
            // 
            // colFColumnType
            // 
            this.colFColumnType.FieldName = "FColumnType";
            this.colFColumnType.Name = "colFColumnType";
            this.colFColumnType.OptionsColumn.ReadOnly = true;
            this.colFColumnType.Visible = true;
            this.colFColumnType.VisibleIndex = 0;
            // 
            // colFEnColumnName
            // 
            this.colFEnColumnName.FieldName = "FEnColumnName";
            this.colFEnColumnName.Name = "colFEnColumnName";
            this.colFEnColumnName.OptionsColumn.ReadOnly = true;
            this.colFEnColumnName.Visible = true;
            this.colFEnColumnName.VisibleIndex = 0;
            // 
            // colFChtColumnName
            // 
            this.colFChtColumnName.FieldName = "FChtColumnName";
            this.colFChtColumnName.Name = "colFChtColumnName";
            this.colFChtColumnName.OptionsColumn.ReadOnly = true;
            this.colFChtColumnName.Visible = true;
            this.colFChtColumnName.VisibleIndex = 0;
            // 
            // colFChsColumnName
            // 
            this.colFChsColumnName.FieldName = "FChsColumnName";
            this.colFChsColumnName.Name = "colFChsColumnName";
            this.colFChsColumnName.OptionsColumn.ReadOnly = true;
            this.colFChsColumnName.Visible = true;
            this.colFChsColumnName.VisibleIndex = 0;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterControl1.Location = new System.Drawing.Point(2, 124);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(709, 6);
            this.splitterControl1.TabIndex = 2;
            this.splitterControl1.TabStop = false;
            // 
            // dxEntryError
            // 
            this.dxEntryError.ContainerControl = this;
            this.dxEntryError.DataSource = this.dsSchemaEntry;
            // 
            // colFOrder
            // 
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.OptionsColumn.ReadOnly = true;
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 2;
            // 
            // CommReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "CommReportForm";
            this.Text = "公共标签模板";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSchemaEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxMasterError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTop)).EndInit();
            this.groupTop.ResumeLayout(false);
            this.groupTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBottom)).EndInit();
            this.groupBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicbFType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseFOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxEntryError)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion 释放资源方法

        #region 设计器支持字段

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The master source; both new-row handlers and both action handlers read its current row.
        /// </summary>
        private Furious.Data.SmartSource dsMaster;
        /// <summary>
        /// Supplies the localized display name of a row, used for the DataSet, table and column
        /// names in OnTemplateDesigner.
        /// </summary>
        Selvirio.Business.Helper helper = new Helper();
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxMasterError;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.GroupControl groupTop;
        private DevExpress.XtraEditors.GroupControl groupBottom;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        /// <summary>
        /// Child source whose rows become the columns of the designer's DataSet.
        /// </summary>
        private Furious.Data.SmartSource dsSchemaEntry;
        private Furious.Data.SmartColumn dsColumnEntryFRowID;
        private Furious.Data.SmartColumn dsColumnEntryFSchemaID;
        private Furious.Data.SmartColumn dsColumnEntryFType;
        private Furious.Data.SmartColumn dsColumnEntryFOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrderIndex;
        private DevExpress.XtraGrid.Columns.GridColumn colFColumnType;
        private DevExpress.XtraGrid.Columns.GridColumn colFEnColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn colFChtColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn colFType;
        /// <summary>
        /// Its items are added at run time in OnInitializationDataSources, not in
        /// InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicbFType;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseFOrder;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnChtName ;
        private Furious.Data.SmartColumn dsColumnFEnName ;
        private Furious.Data.SmartColumn dsColumnFDescription;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsName;
        private DevExpress.XtraGrid.Columns.GridColumn colChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colFEnName;
        private DevExpress.XtraGrid.Columns.GridColumn colFDescription;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxEntryError;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn smartColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn colFChsName1;
        private DevExpress.XtraGrid.Columns.GridColumn colFChtName;
        private DevExpress.XtraGrid.Columns.GridColumn colFEnName1;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder1;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        #endregion 设计器支持字段

    }
}

/*
 * Shows a configurable report in a grid, filtered by values the user enters in a query dialog.
 * During initialization it registers toolbar actions and their handlers, then uses the FReportID
 * in CurrentFunctionalInfo to load the report's SQL script, its parameter definitions and its
 * column definitions, all sorted by FOrder. On load it posts a call to FilterRecords.
 * FilterRecords runs the script with the dialog's values: the first query creates the data table,
 * the grid columns and the binding, and later queries only refill that same table. FilterRecords
 * depends on currentSql, queryParams and columnTable, which OnInitializationDataSource fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.ReportService;
using Selvirio.UI.Properties;

namespace Selvirio.UI.ReportSystem
{
    public partial class ReportSystemForm : MdiChildForm
    {
        /// <summary>
        /// Report script read from T_ReportSystem_Config; each filter runs it with the values from
        /// the query dialog.
        /// </summary>
        private string currentSql;
        /// <summary>
        /// Created by the first query that runs and then kept. Later queries replace its rows, so
        /// the binding, the dataSet entry and the grid columns stay valid.
        /// </summary>
        private DataTable currentTable;
        private DataTable paramTable;
        /// <summary>
        /// Column definitions whose DefaultView is sorted by FOrder; they are read only once, when
        /// the grid columns are built.
        /// </summary>
        private DataTable columnTable;
        private ISingleDbAccess dbInstance;
        /// <summary>
        /// Set once the first query has built the table and its columns; from then on FilterRecords
        /// takes the refill branch.
        /// </summary>
        private bool scheamInitialized;

        private readonly BindingSource bindingSource = new BindingSource();
        private readonly IList<QueryParam> queryParams = new List<QueryParam>();
        /// <summary>
        /// Holds currentTable under the function caption and is passed to TemplateForm, so template
        /// design sees the same data as the grid.
        /// </summary>
        private readonly DataSet dataSet = new DataSet("ReportSystem DataSource");

        public ReportSystemForm()
        {
            InitializeComponent();
        }

        protected ISingleDbAccess DbInstance 
        { 
            get
            {
                // Resolved lazily and cached; while no Passport or no SelvirioAuthInfo is available
                // this returns null and nothing is cached, so callers such as FilterRecords would
                // fail on a null reference.
                if (null == this.dbInstance)
                {
                    var passport = GlobalObject["Passport"] as Furious.Authentication.Passport;
                    if (null == passport)
                    {
                        return null;
                    }

                    var authInfo = passport.AuthInfo as SelvirioAuthInfo;
                    if (null == authInfo)
                    {
                        return null;
                    }

                    this.dbInstance = ProxyFactory.ResolveProxy<ISingleDbAccess>(authInfo.ErpAccountNumber);
                }

                return this.dbInstance; 
            }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            OnInitializationActions();
            OnInitializationHandlers();
            OnInitializationDataSource();
        }

        /// <summary>
        /// Overwrites a handler already stored for the key instead of adding it again, so
        /// registering the same key twice keeps the last handler.
        /// </summary>
        public void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            if (ActionHandlers.ContainsKey(actionKey))
            {
                ActionHandlers[actionKey] = handler;
                return;
            }

            ActionHandlers.Add(actionKey, handler);
        }

        protected virtual void OnInitializationActions()
        {
            // Groups are cleared before appending, so running this again does not duplicate
            // actions. The keys used here match those registered in OnInitializationHandlers.
            CurrentFunctionalInfo.ActionGroups.Clear();

            this.AppendActionInfo(0, "First", Selvirio.UI.Properties.Resources.DocumentBase_First,
                Selvirio.UI.Properties.Resources.DocumentBase_First, false, Selvirio.UI.Properties.Resources.Common_First, Shortcut.None);
            this.AppendActionInfo(0, "Previous", Selvirio.UI.Properties.Resources.DocumentBase_Previous,
                Selvirio.UI.Properties.Resources.DocumentBase_Previous, false, Selvirio.UI.Properties.Resources.Common_Previous, Shortcut.None);
            this.AppendActionInfo(0, "Next", Selvirio.UI.Properties.Resources.DocumentBase_Next,
                Selvirio.UI.Properties.Resources.DocumentBase_Next, false, Selvirio.UI.Properties.Resources.Common_Next, Shortcut.None);
            this.AppendActionInfo(0, "Last", Selvirio.UI.Properties.Resources.DocumentBase_Last,
                Selvirio.UI.Properties.Resources.DocumentBase_Last, false, Selvirio.UI.Properties.Resources.Common_Last, Shortcut.None);

            this.AppendActionInfo(1, "Search", "过滤条件", Resources.Simg_Search, Shortcut.F3);
            this.AppendActionInfo(2, "TemplateDesign", "打印模板设计", Resources.Simg_Printer);
            this.AppendActionInfo(2, "ExportToExcel", "导出到Excel", Resources.Simg_TemplatePrev);
            this.AppendActionInfo(5, "Exit", "关闭", Resources.Common_Close);
        }

        protected virtual void OnInitializationHandlers()
        {
            this.RegisterActionHandler("Exit", (s, h) => this.Close());
            this.RegisterActionHandler("Search", this.OnSearch);
            this.RegisterActionHandler("TemplateDesign", this.OnTemplateDesign);
            this.RegisterActionHandler("First", this.OnMoveFirstAction);
            this.RegisterActionHandler("Previous", this.OnMovePreviousAction);
            this.RegisterActionHandler("Next", this.OnMoveNextAction);
            this.RegisterActionHandler("Last", this.OnMoveLastAction);
            this.RegisterActionHandler("ExportToExcel", this.OnExportToExcel);
        }

        private void OnExportToExcel(object sender, ActionEventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Title = "报出报表到Excel";
                dialog.DefaultExt = "*.xls";
                dialog.FileName = "Report.xls";
                dialog.Filter = "Excel 文件 (*.xls)|*.xls";
                // If the dialog is cancelled, nothing is written.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Exports from the grid view, so the file gets the view's columns, captions and
                // formats rather than the raw DataTable.
                gvSourceTable.ExportToXls(dialog.FileName);
            }
        }

        private void OnTemplateDesign(object sender, ActionEventArgs e)
        {
            // Before the first query the dataSet holds no table, so the designer receives an empty
            // data source.
            using (var design = new TemplateForm(CurrentFunctionalInfo.Id, CurrentFunctionalInfo.Caption, this.dataSet))
            {
                design.StartPosition = FormStartPosition.CenterParent;
                design.ShowDialog();
            }
        }

        private void OnSearch(object sender, ActionEventArgs e)
        {
            this.FilterRecords();
        }

        /// <summary>
        /// Opens the query dialog and loads the report rows; the first run also builds the grid
        /// schema, and later runs refill the existing table.
        /// </summary>
        private void FilterRecords()
        {
            using (QueryValuesBuilderForm form = new QueryValuesBuilderForm())
            {
                // The dialog starts from the parameter definitions built in
                // OnInitializationDataSource.
                form.QueryParams.AddRange(this.queryParams);
                form.ShowDialog();
                // When the dialog's Result holds no entries, no query runs and the grid keeps its
                // current rows.
                if (form.Result.Count <= 0) return;
                if (this.scheamInitialized)
                {
                    // Clearing and then merging keeps the same DataTable instance.
                    // MissingSchemaAction.Ignore drops result columns that were not in the first
                    // schema, and AcceptChanges marks the merged rows unchanged.
                    this.currentTable.Rows.Clear();
                    var result = DbInstance.ExecuteTable(this.currentSql, form.Result);
                    this.currentTable.Merge(result, false, MissingSchemaAction.Ignore);
                    this.currentTable.AcceptChanges();
                }
                else
                {
                    // The first result becomes the table's schema. It is bound, added to dataSet
                    // and named after the function caption.
                    this.currentTable = DbInstance.ExecuteTable(this.currentSql, form.Result);
                    this.bindingSource.DataSource = this.currentTable;
                    this.dataSet.Tables.Add(this.currentTable);
                    this.currentTable.TableName = CurrentFunctionalInfo.Caption;
                    this.gvSourceTable.Columns.Clear();

                    // Walks the column definitions in FOrder. Definitions with no matching result
                    // column are skipped, and result columns without a definition get no grid
                    // column.
                    foreach (DataRowView item in this.columnTable.DefaultView)
                    {
                        var columnName = item["FColumnName"].ToString();
                        if (this.currentTable.Columns[columnName] == null)
                            continue;

                        // The name lookup is case-insensitive, so the real name is read back. For
                        // example, the definition "fqty" and the result column "FQty" give the
                        // FieldName "FQty".
                        columnName = this.currentTable.Columns[columnName].ColumnName; //忽略大小写
                        var caption = CommonHelper.GetLocalName(item);
                        this.currentTable.Columns[columnName].Caption = caption;
                        // Using the current column count as VisibleIndex appends each column in
                        // turn, so the display order follows FOrder.
                        var column = new GridColumn
                        {
                            FieldName = columnName,
                            Caption = caption,
                            VisibleIndex = this.gvSourceTable.Columns.Count
                        };

                        // A numeric display format is set only when the definition has an
                        // FDisplayFormat value.
                        if (DBNull.Value != item["FDisplayFormat"])
                        {
                            column.DisplayFormat.FormatType = FormatType.Numeric;
                            column.DisplayFormat.FormatString = item["FDisplayFormat"].ToString();
                        }

                        this.gvSourceTable.Columns.Add(column);
                    }

                    this.gridSourceTable.DataSource = this.bindingSource;
                    this.scheamInitialized = true;
                }

                // Both branches end by resizing the columns to fit the loaded rows.
                this.gvSourceTable.BestFitColumns();
            }
        }

        public Furious.Authentication.Passport Passport
        {
            // Uses a direct cast, so an object of another type under "Passport" throws, unlike the
            // as-cast in DbInstance.
            get { return (Furious.Authentication.Passport)GlobalObject["Passport"]; }
        }

        protected virtual void OnInitializationDataSource()
        {
            // The report key comes from the function's FReportID property, which must hold a Guid.
            var key = (Guid)CurrentFunctionalInfo.Properties["FReportID"];
            this.currentSql = DbSelvirio.ExecuteScalar("Select FScript From T_ReportSystem_Config Where FRowID ='{0}'", key).ToString();
            this.paramTable = DbSelvirio.ExecuteTable("Select * From T_ReportSystem_Param Where FConfigID='{0}'", key);
            // The parameters and columns are iterated through their DefaultView, so sorting here
            // sets the order in the dialog and in the grid.
            this.paramTable.DefaultView.Sort = "FOrder";
            this.columnTable = DbSelvirio.ExecuteTable("Select * From T_ReportSystem_Column Where FConfigID='{0}'", key);
            this.columnTable.DefaultView.Sort = "FOrder";

            var schema = new IgnoreCaseHashtable();
            // Resolved once and used to build the query source of each metadata parameter.
            var smartDbAccess = ProxyFactory.ResolveProxy<ISmartDbAccess>();
            foreach (DataRowView rowView in this.paramTable.DefaultView)
            {
                schema[rowView["FParamName"].ToString()] = DBNull.Value;
                QueryParam param;
                // The kind of parameter is its FParamType.
                if (((ParamType)rowView["FParamType"]) == ParamType.Metadata)
                {
                    // A metadata parameter queries a linked source for the current ERP account.
                    // ValueColumn supplies the value, and ViewColumns, in FOrder from MetaColumn,
                    // are the columns listed, each titled through CurTitle.
                    var metadata = new MetadateParam(rowView);
                    var metadataInfo = DbSelvirio.ExecuteDbRecord("Select * From T_ReportSystem_Param_Meta Where FParamID='{0}'", rowView["FRowID"]);

                    //元数据定义信息
                    metadata.QuerySource = smartDbAccess.CreateSource((Guid)metadataInfo["FLinkSourceID"], ((SelvirioAuthInfo)Passport.AuthInfo).ErpAccountNumber);
                    metadata.ValueColumn = metadata.QuerySource.FindColumn((Guid)metadataInfo["FLinkColumnID"]);

                    //元数据在列表中的显示列信息
                    var columns = DbSelvirio.ExecuteDbRecords("Select * From T_ReportSystem_Param_MetaColumn Where FMetaID = '{0}' Order by FOrder", metadataInfo["FRowID"]);
                    foreach (var column in columns)
                    {
                        var col = metadata.QuerySource.FindColumn((Guid)column["FLinkColumnID"]);
                        if (col != null)
                        {
                            col.Properties["CurTitle"] = CommonHelper.GetLocalName(column);
                        }

                        metadata.ViewColumns.Add(col);
                    }
                    param = metadata;
                }
                else if (((ParamType)rowView["FParamType"]) == ParamType.Enum)
                {
                    // Each row of T_ReportSystem_Param_Enum becomes one selectable item of the
                    // parameter.
                    var enumParam = new EnumParam(rowView);
                    var columns = DbSelvirio.ExecuteDbRecords("Select * From T_ReportSystem_Param_Enum Where FParamID='{0}'", rowView["FRowID"]);
                    foreach (var t in columns)
                    {
                        var item = new EnumParamItem(t, enumParam);
                        enumParam.Items.Add(item);
                    }

                    param = enumParam;
                }
                else if (((ParamType)rowView["FParamType"]) == ParamType.Script)
                {
                    // A script parameter reads a single script record for its FRowID.
                    var script = DbSelvirio.ExecuteDbRecord("Select * From T_ReportSystem_Param_Python Where FParamID = '{0}'", rowView["FRowID"]);
                    var scriptItem = new ScriptParamItem(script);
                    param = new ScriptParam(rowView, scriptItem);
                }

                else
                {
                    // Any other type becomes a plain QueryParam.
                    param = new QueryParam(rowView);
                }

                // Parameters are added in FOrder, and this list seeds every query dialog.
                this.queryParams.Add(param);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // BeginInvoke queues the call on the UI thread, so it runs after OnLoad returns. The
            // sleep then holds that thread for 200 ms before the query dialog opens automatically.
            this.BeginInvoke(new ThreadStart(() =>
            {
                Thread.Sleep(200);
                this.FilterRecords();
            }));
        }

        protected GridView MasterGridView
        {
            get { return this.gvSourceTable; }
        }

        protected BindingSource MasterSource
        {
            get { return this.bindingSource; }
        }

        /// <summary>
        /// Each move action moves the focused row of the grid view when one exists, and otherwise
        /// moves the position of the binding source.
        /// </summary>
        public virtual void OnMoveFirstAction(object sender, ActionEventArgs e)
        {
            if (this.MasterGridView != null)
                this.MasterGridView.MoveFirst();
            else
                this.MasterSource.MoveFirst();
        }

        public virtual void OnMovePreviousAction(object sender, ActionEventArgs e)
        {
            if (this.MasterGridView != null)
                this.MasterGridView.MovePrev();
            else
                this.MasterSource.MovePrevious();
        }

        public virtual void OnMoveNextAction(object sender, ActionEventArgs e)
        {
            if (this.MasterGridView != null)
                this.MasterGridView.MoveNext();
            else
                this.MasterSource.MoveNext();
        }

        public virtual void OnMoveLastAction(object sender, ActionEventArgs e)
        {
            if (this.MasterGridView != null)
                this.MasterGridView.MoveLast();
            else
                this.MasterSource.MoveLast();
        }
    }
}

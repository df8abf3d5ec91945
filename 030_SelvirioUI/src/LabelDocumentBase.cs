/*
 * Pairs a query-source grid (gvSource over QueryTable) with a label store grid (gvStore over
 * StoreTable) and a label print preview frame. OnInitialization builds both table schemas and both
 * grids' columns from FunctionConfig, which is loaded once from the print label controller and
 * extended in place by ISerialLabelFormHelper helpers. Selecting source rows can reload matching
 * labels through SearchNow, and the Append action copies the selected source rows into new store
 * rows and opens a form to finish them. The label buttons blank out, delete, export or file labels
 * into folders, each writing through PrintLabelController before accepting the changes locally.
 * The preview frame is built on the UI thread after a delayed worker call, and
 * previewFrameIsLoaded guards every later refresh of it.
 */
#region usings

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Selvirio.Data;
using LabelCloud.Business.Authentication;
using LabelCloud.Business.LabelServices;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using LabelCloud.Business.DataServices;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionHandler = Selvirio.Common.ActionHandler;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
#endregion

namespace Selvirio.UI
{
    public class LabelDocumentBase : MdiChildControl
    {
        /// <summary>
        /// Maps a store column name to its list of code rule entries, each carrying ruleId,
        /// ruleName and isDefaultUse. It is loaded during data source initialization and reloaded
        /// after the CodeRule dialog closes. New store rows take their default rule from it, and
        /// while EditMode is on the store grid shows rule names in place of rule ids.
        /// </summary>
        private IgnoreCaseHashtable codeRuleSetting;
        /// <summary>
        /// Lazily loaded domain configuration cache, filled on the first read of SystemConfig; the
        /// code reads IsSerialLabelAutoload and LabelDeleteDay from it.
        /// </summary>
        private IgnoreCaseHashtable systemConfig;
        private IDomainService domainService;
        /// <summary>
        /// Cache for FunctionConfig. Nothing in this class clears it after the first load, so
        /// helper extensions run once per document.
        /// </summary>
        private IgnoreCaseHashtable functionConfig;
        /// <summary>
        /// Set on the UI thread once previewFrame has been built. Until then previewFrame is null,
        /// so the selection handler and OnEditModeChanged test this flag before touching the frame.
        /// </summary>
        private bool previewFrameIsLoaded;
        private PreviewFrame previewFrame;
        /// <summary>
        /// Backing field for EditMode; true while the Append action's label creation form is open.
        /// </summary>
        private bool editMode;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl mianSplitControl;
        private DevExpress.XtraEditors.SplitContainerControl splitDataContent;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.SimpleButton btnExportLabel;
        private DevExpress.XtraEditors.SimpleButton btnAddLabelFolder;
        private DevExpress.XtraEditors.SimpleButton btnBlankOutLabel;
        private DevExpress.XtraEditors.SimpleButton btnLabelSearch;
        private DevExpress.XtraEditors.GroupControl gpSerialLabel;
        private DevExpress.XtraEditors.GroupControl printFrameContainer;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        protected DevExpress.XtraEditors.GroupControl gpSource;
        private DevExpress.XtraEditors.SimpleButton btnQuerySearch;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbQuerySearchFilter;
        private DevExpress.XtraEditors.TextEdit txtQuerySearchKeyword;
        private DevExpress.XtraEditors.SimpleButton btnDeleteLabel;
        private DevExpress.XtraEditors.TextEdit txtLabelKeyword;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        /// <summary>
        /// Holds the chosen label search field value; its popup is popupContainerControl1 with the
        /// field list, region choice and status checks.
        /// </summary>
        private DevExpress.XtraEditors.PopupContainerEdit popupFilter;
        private DevExpress.XtraEditors.SimpleButton btnSearchFilterConfirm;
        /// <summary>
        /// Items carry an ImageComboBoxItem whose value is the store field name prefixed with "s_";
        /// SearchNow strips the first two characters.
        /// </summary>
        private DevExpress.XtraEditors.ImageListBoxControl cblabelQueryFields;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Together with chkSearchNore decides the __BlankOut__ condition in SearchNow; it also
        /// turns on the gray row style for blanked-out labels.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkSearchIncludeBlankout;
        private DevExpress.XtraEditors.CheckEdit chkSearchNore;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Value 0 limits the label search to labels keyed by the selected source rows; value 1
        /// adds no such condition.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgLabelSourceRegion;
        public DevExpress.XtraGrid.GridControl gcStore;
        public DevExpress.XtraGrid.Views.Grid.GridView gvStore;
        public DevExpress.XtraGrid.GridControl gcSource;
        public DevExpress.XtraGrid.Views.Grid.GridView gvSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        /// <summary>
        /// When false, the three share columns (__ShareTime__, __ShareDomainNumber__,
        /// __ShareDomainName__) are left out of the source grid and out of its search field list.
        /// </summary>
        protected virtual bool IsDisplayShareFields => false;
        /// <summary>
        /// Resolved from the container on each read under the "ServerObj" name, not cached in a
        /// field.
        /// </summary>
        protected IQuerySourceStoreCenter QueryStoreCenter
        {
            get
            {
                return SelvirioControl.GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
            }
        }

        /// <summary>
        /// Fetches the module table for the domain number held in the current passport and lets the
        /// virtual overload decide.
        /// </summary>
        protected bool CheckLicenses()
        {
            IModulePortal moduleAuthentications = SelvirioControl.GlobalObject.Container.Resolve<IModulePortal>("ServerObj");
            string domainNumber = CurrPassport.Properties.GetString("DomainNumber");
            DataTable moduleInfos = moduleAuthentications.GetModuleInfos(domainNumber, null);

            return CheckLicenses(moduleInfos);
        }

        /// <summary>
        /// Same decision as CheckLicenses(DataTable), but counted over query source records rather
        /// than labels. It fails when the printLabelModule row is missing, passes while the
        /// module's FExpDate is not before the server time, and otherwise passes only while fewer
        /// than 1000 records are stored. For an expired module: 999 records returns true, 1000
        /// records shows the error with the count and returns false.
        /// </summary>
        protected bool CheckQuerySourceLicense()
        {
            IModulePortal moduleAuthentications = SelvirioControl.GlobalObject.Container.Resolve<IModulePortal>("ServerObj");
            string domainNumber = CurrPassport.Properties.GetString("DomainNumber");
            DataTable moduleInfos = moduleAuthentications.GetModuleInfos(domainNumber, null);

            DataRow[] drModules = moduleInfos.Select(string.Format("FModuleKey='{0}'", "printLabelModule"));
            if (drModules.Length == 0)
            {
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }

            DateTime ctime = SelvirioControl.GlobalObject.GetCurrentTime();
            // Only the first matching module row is considered.
            if (drModules[0].GetValue<DateTime>("FExpDate") >= ctime)
            {
                return true;
            }

            // An empty filter counts every query source record of the target domain and function.
            long count = QueryStoreCenter.GetQuerySourceRecordCount(TargetDomainNum, FuncNum, new IgnoreCaseHashtable { });
            if (count < 1000L)
            {
                return true;
            }

            LtMessageBox.MessageError(string.Format("当前功能标签数据源已存储{0}行有效数据，超出试用限制，如需继续使用请购买‘云打印’模块授权", count));
            return false;
        }

        /// <summary>
        /// Gate used by the Append action before labels are created. It fails with a message when
        /// no printLabelModule row exists, passes while the expiry is not past, and for an expired
        /// module passes only while the target function holds fewer than 1000 label records; for
        /// example 1200 existing labels return false after the error message.
        /// </summary>
        protected internal virtual bool CheckLicenses(DataTable moduleInfos)
        {
            DataRow[] drModules = moduleInfos.Select(string.Format("FModuleKey='{0}'", "printLabelModule"));
            if (drModules.Length == 0)
            {
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }

            DateTime ctime = SelvirioControl.GlobalObject.GetCurrentTime();
            if (drModules[0].GetValue<DateTime>("FExpDate") >= ctime)
            {
                return true;
            }

            long count = PrintLabelController.GetLabelRecordCount(TargetDomainNum, FuncNum, new IgnoreCaseHashtable());
            if (count < 1000L)
            {
                return true;
            }

            LtMessageBox.MessageError(string.Format("当前功能已生成{0}行有效标签数据，超出试用限制，如需继续使用请购买‘云打印’模块授权", count));
            return false;
        }
        /// <summary>
        /// Fetched once per document for the domain number of the global object and kept in
        /// systemConfig.
        /// </summary>
        protected IgnoreCaseHashtable SystemConfig
        {
            get
            {
                if (systemConfig == null)
                {
                    systemConfig = DomainService.GetDomainConfig(SelvirioControl.GlobalObject.GetDomainNumber());
                }
                return systemConfig;
            }
        }

        /// <summary>
        /// Resolved on first use and kept in domainService for later reads.
        /// </summary>
        protected IDomainService DomainService
        {
            get
            {
                return domainService ?? (domainService = SelvirioControl.GlobalObject.Container.Resolve<IDomainService>("ServerObj"));
            }
        }

        /// <summary>
        /// On the first read the controller's function setting is fetched, each
        /// ISerialLabelFormHelper among CurrentHelpers extends it in place, and the result is
        /// cached. Grid layout, table schemas, search fields, defaults and column mappings are all
        /// read from this table, so a helper's change here shapes the whole document. Helpers
        /// receive the passport's domain number as well as the target domain number.
        /// </summary>
        public virtual IgnoreCaseHashtable FunctionConfig
        {
            get
            {
                if (functionConfig == null)
                {
                    IgnoreCaseHashtable config = PrintLabelController.GetFunctionSetting(TargetDomainNum, FuncNum);
                    foreach (var f in CurrentHelpers)
                    {
                        ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                        if (f1 != null)
                        {
                            string domainNumber = CurrPassport.Properties.GetString("DomainNumber");
                            f1.ExtendFunctionalSetting(domainNumber, CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, config);
                        }
                    }
                    functionConfig = config;
                }
                return functionConfig;
            }
        }

        /// <summary>
        /// Calls GetPrintLabelController on every access, so an override decides the controller for
        /// each call; the base version resolves it from the container each time.
        /// </summary>
        protected Selvirio.Business.IPrintLabelController PrintLabelController
        {
            get { return GetPrintLabelController(); }
        }

        /// <summary>
        /// The label controller the document works over; the making-label screens hand in their plug-in's own.
        /// </summary>
        protected virtual IPrintLabelController GetPrintLabelController()
        {
            // Resolves by ControllerKey, which throws SelvirioException when the functional args
            // lack "controller", so a missing argument fails before any controller call.
            return Global.Instance.Container.Resolve<IPrintLabelController>(ControllerKey);
        }

        /// <summary>
        /// Read from the functional args on each access; null or empty raises SelvirioException
        /// rather than returning a default.
        /// </summary>
        protected string ControllerKey
        {
            get
            {
                string controllerKey = this.FunctionalArgs.GetString("controller");
                if (string.IsNullOrEmpty(controllerKey))
                {
                    throw new SelvirioException("功能启动参数丢失-controller");
                }
                return controllerKey;
            }
        }
        /// <summary>
        /// Re-entry guard for AddLabelBySelectRow, cleared in its finally block.
        /// </summary>
        protected bool IsCreatingNewLabel { get; private set; }
        /// <summary>
        /// True while FillQueryTable rewrites QueryTable, so the source SelectionChanged handler
        /// does not start a label search for the interim selection changes.
        /// </summary>
        protected bool IsUpdateingQuerySource { get; private set; }
        /// <summary>
        /// QueryTable and StoreTable come from the function config schemas; each is wrapped in a
        /// DataView and a BindingSource, and the grids and edit forms work through the bindings, so
        /// row edits in forms land in these tables.
        /// </summary>
        protected DataTable QueryTable { get; private set; }
        protected DataView QueryView { get; private set; }
        public BindingSource QueryBinding { get; private set; }
        protected DataTable StoreTable { get; private set; }
        protected DataView StoreView { get; private set; }
        protected BindingSource StoreBinding { get; private set; }
        /// <summary>
        /// The setter calls OnEditModeChanged before storing the value, so code in that callback
        /// still reads the old EditMode; the base callback only refreshes the preview.
        /// </summary>
        protected bool EditMode
        {
            get
            {
                return this.editMode;
            }
            set
            {
                OnEditModeChanged(value);
                this.editMode = value;
            }
        }
        /// <summary>
        /// When false, the input, import and delete source actions are disabled, double-click
        /// editing of source rows is skipped and dataSourceId is not looked up.
        /// </summary>
        protected virtual bool CanEditSource => true;
        /// <summary>
        /// Identifies the schema for BaseLabelDetailForm; Guid.Empty disables double-click editing
        /// of source rows.
        /// </summary>
        protected Guid dataSourceId = Guid.Empty;
        /// <summary>
        /// LogicKeys holds query columns flagged isPrimaryKey and NotNullKeys those flagged
        /// isNotNull; OnImportSource refills both before each import and the import callbacks read
        /// them.
        /// </summary>
        readonly IList<string> LogicKeys = new List<string>();
        readonly IList<string> NotNullKeys = new List<string>();

        protected LabelDocumentBase()
        {
            // The handler queues the preview build, so it must be attached after the controls
            // exist.
            InitializeComponent();
            this.Load += LabelDocumentBase_Load;
        }

        /// <summary>
        /// Places the progress bar at the vertical middle of the preview container less 40 pixels,
        /// for example a height of 768 gives y = 344. The preview frame is then built through a
        /// thread pool item so loading does not wait for it.
        /// </summary>
        void LabelDocumentBase_Load(object sender, EventArgs e)
        {
            this.marqueeProgressBarControl1.Location = new Point(5, this.printFrameContainer.Height / 2 - 40);

            ThreadPool.QueueUserWorkItem(owner =>
            {
                InitPreviewFrame();
            }, this);
        }

        /// <summary>
        /// The order matters: data source setup creates the tables and bindings the layout binds to
        /// and reads column types from, and UI events come last because they hook
        /// StoreTable.TableNewRow, which needs StoreTable to exist.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            OnInitializationDataSource();
            OnInitializationUiLayout();
            OnInitializationActionGroups(this.CurrentFunctionalInfo.ActionGroups);
            OnInitializationActionHandle();
            OnInitializationUiEvents();
        }

        internal override void OnInitLocalLangStrings()
        {
            base.OnInitLocalLangStrings();

            // Captions set here are later overwritten by the selection callbacks when rows are
            // selected and restored from the same keys when none are.
            this.gpSource.Text = Global.GetLangAtClient("Global_LabelDoc_SourceTitle");
            this.gpSerialLabel.Text = Global.GetLangAtClient("Global_LabelDoc_LabelTitle");
            this.printFrameContainer.Text = Global.GetLangAtClient("LabelDocumentBase_PrintFrameCaption");

            this.btnQuerySearch.Text = this.btnLabelSearch.Text = Global.GetLangAtClient("Global_Common_Search");
            this.btnAddLabelFolder.Text = Global.GetLangAtClient("LabelDocumentBase_AddToFolder");
            this.btnExportLabel.Text = Global.GetLangAtClient("LabelDocumentBase_ExportLabel");
            this.btnBlankOutLabel.Text = Global.GetLangAtClient("LabelDocumentBase_BlankOutLabel");
            this.btnDeleteLabel.Text = Global.GetLangAtClient("LabelDocumentBase_DeleteLabel");
        }

        /// <summary>
        /// Creates the tables, views and bindings, loads the code rule setting and, for editable
        /// sources, resolves dataSourceId. Overrides that skip the base call must set QueryTable,
        /// StoreTable and the bindings themselves, since layout and event setup use them.
        /// </summary>
        protected virtual void OnInitializationDataSource()
        {
            QueryTable = GetQueryTableSchema();
            QueryView = new DataView(QueryTable);
            QueryBinding = new BindingSource { DataSource = QueryView };
            StoreTable = GetStoreTableSchema();
            StoreView = new DataView(StoreTable);
            StoreBinding = new BindingSource { DataSource = StoreView };
            codeRuleSetting = GetCodeRuleSetting();
            if (CanEditSource )
            {

                // A "dataSourceId" functional argument wins; a string that is not a valid Guid
                // makes the Guid constructor throw.
                var dsidStr = FunctionalArgs.GetString("dataSourceId");
                if (!string.IsNullOrEmpty(dsidStr))
                {
                    dataSourceId = new Guid(dsidStr);
                }
                // Without an argument the id is looked up in T_SerialNumberLabelSchema by FuncNum;
                // no row returns null, which is turned into Guid.Empty.
                if (dataSourceId == Guid.Empty)
                {
                    var result = DbSelvirio.ExecuteScalar("SELECT FBasicDataSchemaID FROM T_SerialNumberLabelSchema WHERE FNumber=@rid", new IgnoreCaseHashtable { { "@rid", FuncNum } });
                    if (result == null)
                        result = Guid.Empty;
                    dataSourceId = (Guid)result;
                }
            }
        }

        /// <summary>
        /// Base schema for QueryTable; QueryLabelSource also returns it when a query yields
        /// nothing, and the import and duplicate checks work from it.
        /// </summary>
        protected virtual DataTable GetQueryTableSchema()
        {
            return this.FunctionConfig.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
        }
        /// <summary>
        /// Base schema for StoreTable; the label folder forms also receive it.
        /// </summary>
        protected virtual DataTable GetStoreTableSchema()
        {
            return this.FunctionConfig.GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
        }

        /// <summary>
        /// Builds grid columns from two config lists, uiLayout.queryGrid for the source grid and
        /// uiLayout.storeGrid for the store grid. Each entry is a field setting with field, caption
        /// and dataType, and may carry displayFormat, isPrimaryKey, sourceColumn or refColumn.
        /// Columns are read-only and shown in config order; numeric columns get a footer sum.
        /// </summary>
        protected virtual void OnInitializationUiLayout()
        {
            IgnoreCaseHashtable queryGird = (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.queryGrid");
            int vIdx = 0;
            this.gcSource.DataSource = QueryBinding;
            this.gvSource.Columns.Clear();
            foreach (KeyValuePair<string, object> keyValue in queryGird)
            {
                IgnoreCaseHashtable fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                string fieldName = fieldSetting.GetString("field");
                if (!IsDisplayShareFields)
                {
                    if (fieldName.Equals("__ShareTime__") || fieldName.Equals("__ShareDomainNumber__") || fieldName.Equals("__ShareDomainName__"))
                    {
                        continue;
                    }
                }
                GridColumn column = new GridColumn { FieldName = fieldName, Caption = fieldSetting["caption"].ToString() };
                // The dataType string is resolved with Type.GetType; a name it cannot resolve
                // yields null, which leaves the column non-numeric.
                Type dataType = Type.GetType(fieldSetting.GetValue<string>("dataType"));
                // Only int, decimal and double count as numeric; long or float columns get no sum
                // and no numeric format.
                bool isNumber = dataType == typeof(int) || dataType == typeof(decimal) || dataType == typeof(double);
                if (isNumber)
                {
                    column.SummaryItem.FieldName = fieldName;
                    column.SummaryItem.SummaryType = SummaryItemType.Sum;
                }
                column.AppearanceHeader.Options.UseFont = true;
                if (fieldSetting.ContainsKey("displayFormat"))
                {
                    // In the source grid the date check uses the QueryTable column type, so a
                    // displayFormat on a date column is applied as a DateTime format even when the
                    // configured dataType differs.
                    if (QueryTable.Columns[column.FieldName].DataType == typeof(DateTime))
                    {
                        column.DisplayFormat.FormatType = FormatType.DateTime;
                    }
                    else if (isNumber)
                    {
                        column.DisplayFormat.FormatType = FormatType.Numeric;
                    }
                    column.DisplayFormat.FormatString = fieldSetting["displayFormat"].ToString();
                }
                else if (QueryTable.Columns[column.FieldName].DataType == typeof(DateTime))
                {
                    column.DisplayFormat.FormatType = FormatType.DateTime;
                    column.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                }
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.ReadOnly = true;
                // Primary key columns get a bold header; the setting may be absent, in which case
                // the header keeps its font.
                if (fieldSetting["isPrimaryKey"] != null && (bool)fieldSetting["isPrimaryKey"])
                {
                    column.AppearanceHeader.Font = new Font(column.AppearanceHeader.Font, FontStyle.Bold);
                }
                column.Visible = true;
                column.VisibleIndex = vIdx++;
                this.gvSource.Columns.Add(column);
            }
            gvSource.SetStyleByGlobal();
            // Shows the selected row count in the group caption, falling back to the plain caption
            // when nothing is selected.
            gvSource.SetSelectionUpdateCallback(rowCount =>
            {
                if (rowCount == 0)
                {
                    this.gpSource.Text = Global.GetLangAtClient("Global_LabelDoc_SourceTitle");
                    return;
                }
                this.gpSource.Text = string.Format(Global.GetLangAtClient("Global_SelectionRowFormat"),
                    Global.GetLangAtClient("Global_LabelDoc_SourceTitle"), rowCount);

            });
            this.gvSource.RowClick += gvSource_RowClick;
            this.gvSource.BestFitColumns();

            IgnoreCaseHashtable storeGrid = (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.storeGrid");
            // Store grid columns take visible indexes from 1, while source columns start at 0.
            vIdx = 1;
            this.gcStore.DataSource = StoreBinding;
            this.gvStore.Columns.Clear();
            foreach (KeyValuePair<string, object> keyValue in storeGrid)
            {
                IgnoreCaseHashtable fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                string fieldName = fieldSetting["field"].ToString();
                GridColumn column = new GridColumn { FieldName = fieldName, Caption = fieldSetting["caption"].ToString() };
                Type dataType = Type.GetType(fieldSetting.GetValue<string>("dataType"));
                bool isNumber = dataType == typeof(int) || dataType == typeof(decimal) || dataType == typeof(double);
                if (isNumber)
                {
                    column.SummaryItem.FieldName = fieldName;
                    column.SummaryItem.SummaryType = SummaryItemType.Sum;
                }
                column.AppearanceHeader.Options.UseFont = true;
                if (fieldSetting.ContainsKey("displayFormat"))
                {
                    // Unlike the source grid, the store grid decides the format type from the
                    // configured dataType rather than the table column type.
                    column.DisplayFormat.FormatString = fieldSetting["displayFormat"].ToString();
                    if (dataType == typeof(DateTime))
                    {
                        column.DisplayFormat.FormatType = FormatType.DateTime;
                    }
                    else if (isNumber)
                    {
                        column.DisplayFormat.FormatType = FormatType.Numeric;
                    }
                }
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.ReadOnly = true;
                // Columns copied from a source column get an italic header and referenced key
                // columns a bold one. new Font(font, style) replaces the style, so a column with
                // both settings ends up bold only.
                if (fieldSetting["sourceColumn"] != null && !string.IsNullOrEmpty(fieldSetting["sourceColumn"].ToString()))
                {
                    column.AppearanceHeader.Font = new Font(column.AppearanceHeader.Font, FontStyle.Italic);
                }
                if (fieldSetting["refColumn"] != null && !string.IsNullOrEmpty(fieldSetting["refColumn"].ToString()))
                {
                    column.AppearanceHeader.Font = new Font(column.AppearanceHeader.Font, FontStyle.Bold);
                }
                column.Visible = true;
                column.VisibleIndex = vIdx++;
                this.gvStore.Columns.Add(column);
            }
            gvStore.SetStyleByGlobal();
            gvStore.SetSelectionUpdateCallback(rowCount =>
            {
                if (rowCount == 0)
                {
                    this.gpSerialLabel.Text = Global.GetLangAtClient("Global_LabelDoc_LabelTitle");
                    return;
                }
                this.gpSerialLabel.Text = string.Format(Global.GetLangAtClient("Global_SelectionRowFormat"),
                Global.GetLangAtClient("Global_LabelDoc_LabelTitle"), rowCount);

            });
            // Gray text marks blanked-out labels, but only while blanked-out labels are included
            // in the search.
            this.gvStore.RowStyle += (sender, e) =>
            {
                if (!this.chkSearchIncludeBlankout.Checked)
                    return;

                var row = (DataRowView)this.gvStore.GetRow(e.RowHandle);
                if (row == null)
                    return;
                if (row.GetValue<bool>("__BlankOut__"))
                {
                    e.Appearance.ForeColor = Color.Gray;
                }
            };
            this.gvStore.BestFitColumns();
            // Filter lists are filled after both grids because they read the same layout lists.
            SetQueryBarFilter();

            // Deleting is offered only in the user's own domain, that is when TargetDomainNum
            // equals the global domain number, and with the DeleteLabel permission.
            this.btnDeleteLabel.Enabled = Equals(this.TargetDomainNum, SelvirioControl.GlobalObject.GetDomainNumber()) && HasPermission("DeleteLabel");
            this.btnBlankOutLabel.Enabled = HasPermission("BlankOutLabel");
            this.btnAddLabelFolder.Enabled = HasPermission("LabelFolder");
            this.btnExportLabel.Enabled = HasPermission("ExportLable");
        }

        /// <summary>
        /// Runs on a thread pool thread. It waits 1300 ms, returns if the control is going away,
        /// and then marshals the build onto the UI thread through Invoke. A dispose between the
        /// check and Invoke surfaces as ObjectDisposedException, which is swallowed; other failures
        /// are logged and leave the progress bar shown and previewFrameIsLoaded false.
        /// </summary>
        void InitPreviewFrame()
        {
            Thread.Sleep(1300);
            if (this.IsDisposed || this.Disposing)
                return;
            try
            {
                this.Invoke(new ThreadStart(() =>
                {
                    previewFrame = new PreviewFrame();
                    previewFrame.OnMelnomexReportPrinted += PreviewFrame_OnMelnomexReportPrinted;
                    // Seeds the template explorer with the report source of the current store
                    // selection; the column predicate accepts every column.
                    previewFrame.UpdateTemplateExplorer(CurrentFunctionalInfo.Caption, PrintTemplateKey, GetReportSource(), gvStore, col => true);
                    previewFrame.Parent = printFrameContainer;
                    previewFrame.Dock = DockStyle.Fill;
                    previewFrame.UpdateTemplateViewer();
                    // From here on, store selection changes and edit mode switches refresh the
                    // viewer.
                    previewFrameIsLoaded = true;
                    this.marqueeProgressBarControl1.Visible = false;
                }));
            }
            catch (ObjectDisposedException)
            { }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes one info entry with log code 990001 for the domain, counting the store rows
        /// selected when the frame reports a print. Failures are logged and not shown to the user.
        /// </summary>
        protected virtual void PreviewFrame_OnMelnomexReportPrinted(object sender, EventArgs e)
        {
            try
            {
                int[] selectRows = gvStore.GetSelectedRows();
                IDomainLogService log = SelvirioControl.GlobalObject.Container.Resolve<IDomainLogService>("ServerObj");
                const int LOGCODE = 990001;
                string domainNumber = SelvirioControl.GlobalObject.GetDomainNumber();
                string logMsg = string.Format("打印{0}个标签", selectRows.Length);
                log.Info(LOGCODE, domainNumber, logMsg, new IgnoreCaseHashtable { { "printCount", selectRows.Length } });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Fills two search field lists from the layout: label fields flagged isQueryFilter in
        /// storeGrid with values prefixed "s_", and source fields flagged isQueryFilter in
        /// queryGrid with values prefixed "q_". The search handlers drop the two-character prefix,
        /// so "q_FNumber" queries FNumber.
        /// </summary>
        void SetQueryBarFilter()
        {
            cblabelQueryFields.Items.Clear();
            foreach (var keyValue in (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.storeGrid"))
            {
                var fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                if (fieldSetting.ContainsKey("isQueryFilter") && (bool)fieldSetting["isQueryFilter"])
                {
                    cblabelQueryFields.Items.Add(new ImageComboBoxItem(
                        fieldSetting.GetString("caption"), string.Format("s_{0}", fieldSetting["field"])
                    ));
                }
            }
            // The first label field becomes the default, so a search can run without opening the
            // popup.
            if (cblabelQueryFields.Items.Count > 0)
            {
                cblabelQueryFields.SelectedIndex = 0;
                this.popupFilter.EditValue = cblabelQueryFields.SelectedValue;
            }
            // Double-click and the confirm button both copy the highlighted field into popupFilter
            // and close the popup.
            this.cblabelQueryFields.DoubleClick += (sender, e) =>
            {
                this.popupFilter.EditValue = cblabelQueryFields.SelectedValue;
                popupFilter.ClosePopup();
            };
            this.btnSearchFilterConfirm.Click += (sender, e) =>
            {
                this.popupFilter.EditValue = cblabelQueryFields.SelectedValue;
                popupFilter.ClosePopup();
            };
            // On close the list selection is set back from popupFilter's value, so reopening shows
            // the field that is in effect.
            this.popupFilter.Closed += (sender, e) =>
            {
                cblabelQueryFields.SelectedValue = popupFilter.EditValue;
            };

            cbQuerySearchFilter.Properties.Items.Clear();
            foreach (var keyValue in (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.queryGrid"))
            {
                var fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                if (fieldSetting.ContainsKey("isQueryFilter") && (bool)fieldSetting["isQueryFilter"])
                {
                    // Share fields are kept out of the source search list under the same rule as
                    // the grid columns.
                    if (!IsDisplayShareFields)
                    {
                        string fieldName = fieldSetting.GetString("field");
                        if (fieldName.Equals("__ShareTime__") || fieldName.Equals("__ShareDomainNumber__") || fieldName.Equals("__ShareDomainName__"))
                        {
                            continue;
                        }
                    }
                    cbQuerySearchFilter.Properties.Items.Add(
                        new ImageComboBoxItem(fieldSetting.GetString("caption"), string.Format("q_{0}", fieldSetting["field"]))
                    );
                }
            }
            if (cbQuerySearchFilter.Properties.Items.Count > 0)
            {
                cbQuerySearchFilter.SelectedIndex = 0;
            }
            // Both keywords start empty; the search handlers treat an empty keyword as no text
            // condition (labels) or a match-all pattern (source).
            txtQuerySearchKeyword.EditValue = string.Empty;
            txtLabelKeyword.EditValue = string.Empty;
        }

        /// <summary>
        /// Clears the passed list and appends the nine actions; each key matches a handler
        /// registered in OnInitializationActionHandle and a permission test in OnCanUseAction, so
        /// adding an action needs all three.
        /// </summary>
        protected virtual void OnInitializationActionGroups(IList<ActionInfoGroup> actionGroups)
        {
            actionGroups.Clear();
            AppendActionInfo(3, "Append", Global.GetLangAtClient("Global_BarcodePrintControlBase_Append"), Resources.Img_B_007, Keys.Control | Keys.N);
            AppendActionInfo(4, "LabelFolder", Global.GetLangAtClient("Global_BarcodePrintControlBase_LabelFolder"), Resources.Img_B_009, Keys.None);
            AppendActionInfo(5, "InputSource", Global.GetLangAtClient("Global_SerialLabelPermission_InputSource"), Resources.Img_B_010);
            AppendActionInfo(5, "ImportSource", Global.GetLangAtClient("Global_BarcodePrintControlBase_ImportSource"), Resources.Img_B_005);
            AppendActionInfo(5, "ExportSource", Global.GetLangAtClient("Global_SerialLabelPermission_ExportSource"), Resources.Img_B_006);
            AppendActionInfo(5, "DeleteSource", Global.GetLangAtClient("Global_SerialLabelPermission_DeleteSource"), Resources.Img_B_003);
            AppendActionInfo(9, "Print", Global.GetLangAtClient("Global_DocumentBase_PrintTemplate"), Resources.Img_B_004);
            AppendActionInfo(9, "CodeRule", Global.GetLangAtClient("Global_BarcodePrintControlBase_CodeRule"), Resources.Img_B_008);
            AppendActionInfo(99, "Help", Global.GetLangAtClient("Global_Common_Help"), Resources.Img_B_039);
        }

        protected virtual void OnInitializationActionHandle()
        {
            RegisterActionHandler("Append", OnAppendAction);
            RegisterActionHandler("CodeRule", OnCodeRuleAction);
            RegisterActionHandler("LabelFolder", OnLabelFolderAction);
            RegisterActionHandler("InputSource", OnInputSource);
            RegisterActionHandler("ImportSource", OnImportSource);
            RegisterActionHandler("ExportSource", OnExportSource);
            RegisterActionHandler("DeleteSource", OnDeleteSource);
            RegisterActionHandler("Print", OnPrintAction);
            RegisterActionHandler("Help", OnHelperAction);
        }

        /// <summary>
        /// Starts from the base decision and narrows it with the permission of the same name.
        /// Input, import and delete of source rows also require CanEditSource. Help and any key not
        /// listed keep the base result unchanged.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var canUse = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Append":
                    canUse &= HasPermission("Append");
                    break;
                case "CodeRule":
                    canUse &= HasPermission("CodeRule");
                    break;
                case "LabelFolder":
                    canUse &= HasPermission("LabelFolder");
                    break;
                case "Print":
                    canUse &= HasPermission("Print");
                    break;
                case "InputSource":
                    canUse &= CanEditSource && HasPermission("InputSource");
                    break;
                case "ImportSource":
                    canUse &= CanEditSource && HasPermission("ImportSource");
                    break;
                case "ExportSource":
                    canUse &= HasPermission("ExportSource");
                    break;
                case "DeleteSource":
                    canUse &= CanEditSource && HasPermission("DeleteSource");
                    break;
            }
            return canUse;
        }
        protected virtual void OnInitializationUiEvents()
        {
            // Ctrl+A selects every source row; every key-up is marked handled, not just Ctrl+A.
            this.gvSource.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.A && e.Control)
                {
                    this.gvSource.SelectAll();
                }
                e.Handled = true;
            };
            // Styles unread shared rows only when QueryTable has __ShareUnreadFlag__ and the row
            // has a share domain number. In the user's own domain, where the passport domain
            // equals TargetDomainNum, they are blue; otherwise bold.
            this.gvSource.RowStyle += (sender, e) =>
            {
                if (QueryTable == null || QueryTable.Columns["__ShareUnreadFlag__"] == null)
                {
                    return;
                }
                var row = (DataRowView)this.gvSource.GetRow(e.RowHandle);
                if (row == null)
                    return;
                if (string.IsNullOrEmpty(row.GetValue<string>("__ShareDomainNumber__")))
                {
                    return;
                }
                if (row.GetValue<bool>("__ShareUnreadFlag__"))
                {
                    if (Equals(CurrPassport.Properties.GetValue<string>("DomainNumber"), TargetDomainNum))
                    {
                        e.Appearance.ForeColor = Color.Blue;
                    }
                    else
                    {
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    }
                }
            };
            // Auto-loading labels for the selected source rows runs only when the domain config
            // turns on IsSerialLabelAutoload, and is suppressed while editing or while
            // FillQueryTable is rewriting the source table.
            this.gvSource.SelectionChanged += (sender, e) =>
            {
                if (EditMode || IsUpdateingQuerySource)
                    return;
                if (!SystemConfig.GetValue<bool>("IsSerialLabelAutoload"))
                {
                    return;
                }
                GetStoreSourceByQueryViewRecords();
            };
            // Keeps the preview in step with the selected labels outside edit mode.
            this.gvStore.SelectionChanged += (sender, e) =>
            {
                if (!EditMode && this.previewFrameIsLoaded)
                {
                    previewFrame.UpdateTemplateViewer(GetReportSource());
                }
            };
            this.gvStore.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.A && e.Control)
                {
                    this.gvStore.SelectAll();
                }
                e.Handled = true;
            };
            // While editing, a code rule column would show raw rule ids; this replaces the text
            // with the rule name. The cell value is parsed as a Guid and compared with each
            // entry's ruleId through Equals, so a match needs ruleId stored as an equal Guid. A
            // value that does not parse leaves the raw text.
            this.gvStore.CustomColumnDisplayText += (sender, e) =>
            {
                if (!EditMode || codeRuleSetting == null)
                {
                    return;
                }
                if (!codeRuleSetting.ContainsKey(e.Column.FieldName) || e.Value == DBNull.Value)
                {
                    return;
                }
                try
                {
                    Guid codeRuleId = new Guid(e.Value.ToString());
                    foreach (IgnoreCaseHashtable codeRule in (IList<IgnoreCaseHashtable>)codeRuleSetting[e.Column.FieldName])
                    {
                        if (Equals(codeRule["ruleId"], codeRuleId))
                        {
                            e.DisplayText = codeRule["ruleName"].ToString();
                            break;
                        }
                    }
                }
                catch
                {
                    return;
                }
            };
            // Blanked-out labels get red text whenever StoreTable has a __BlankOut__ column,
            // independent of the search checkboxes.
            this.gvStore.RowCellStyle += (sender, e1) =>
            {
                if (StoreTable == null)
                {
                    return;
                }


                if (StoreTable.Columns["__BlankOut__"] != null)
                {
                    DataRowView row = (DataRowView)this.gvStore.GetRow(e1.RowHandle);
                    if (row == null)
                    {
                        return;
                    }
                    if (Equals(row["__BlankOut__"], true))
                    {
                        e1.Appearance.ForeColor = Color.Red;
                    }
                }
            };
            // Enter runs the source search and Down moves focus into the source grid; the label
            // keyword box behaves the same for the store grid.
            this.txtQuerySearchKeyword.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    btnQuerySearch_Click(sender, e);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    this.gvSource.Focus();
                    e.Handled = true;
                }
            };
            this.txtLabelKeyword.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    btnLabelSearch_Click(sender, e);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    this.gvStore.Focus();
                    e.Handled = true;
                }
            };
            this.btnQuerySearch.Click += btnQuerySearch_Click;
            this.btnLabelSearch.Click += btnLabelSearch_Click;
            // Every new store row, including those AddLabelBySelectRow adds through
            // StoreView.AddNew, gets its id and defaults from StoreTable_TableNewRow.
            this.StoreTable.TableNewRow += StoreTable_TableNewRow;

            this.btnBlankOutLabel.Click += btnBlankOutLabel_Click;
            this.btnDeleteLabel.Click += btnDeleteLabel_Click;
            this.btnAddLabelFolder.Click += btnAddLabelFolder_Click;
            this.btnExportLabel.Click += btnExportLabel_Click;
        }

        /// <summary>
        /// A left double-click on a data row opens the source detail form over QueryBinding. It is
        /// skipped for read-only sources or when no dataSourceId was found. On OK the edited
        /// changes are pushed and the rows the server returns replace the local edit; on cancel all
        /// pending QueryTable changes are rolled back.
        /// </summary>
        void gvSource_RowClick(object sender, RowClickEventArgs e)
        {
            if (!CanEditSource)
            {
                return;
            }
            if (dataSourceId == Guid.Empty)
                return;
            if (e.Clicks < 2 || e.Button != MouseButtons.Left)
                return;

            // The hit test rejects double-clicks on headers, footers or empty grid area.
            var hitInfo = (GridHitInfo)this.gvSource.CalcHitInfo(e.Location);
            if (!hitInfo.InRow)
            {
                return;
            }
            var queryRow = (DataRowView)this.gvSource.GetRow(e.RowHandle);
            if (queryRow == null)
                return;
            var form = new BaseLabelDetailForm(dataSourceId, QueryBinding, true, QueryStoreCenter, FuncNum, false);
            if (form.ShowDialog() == DialogResult.OK)
            {
                queryRow.EndEdit();
                var queryTable = queryRow.Row.Table;
                // GetChanges returns null when the form changed nothing, so there is nothing to
                // push.
                var queryChanges = queryTable.GetChanges();
                if (queryChanges == null)
                    return;
                var refreshedQuerySource = QueryStoreCenter.PushQuerySource(TargetDomainNum, FuncNum, queryChanges);
                // The local edit is rolled back before merging so the server's copy replaces it;
                // Merge without preserving changes and ignoring extra columns brings in only
                // columns QueryTable already has, and AcceptChanges marks the result unchanged.
                queryTable.RejectChanges();
                queryTable.Merge(refreshedQuerySource, false, MissingSchemaAction.Ignore);
                queryTable.AcceptChanges();
            }
            else
            {
                QueryTable.RejectChanges();
            }
        }
        /// <summary>
        /// Fills a new store row in three steps: a new __ROWID__, defaults from uiLayout.editorPage
        /// (keyed by column name), then a code rule for each code rule column. The tokens {GETDATE}
        /// and {NEWID} become the server time and a new Guid. Other values are converted to the
        /// column type; a value that fails conversion is logged and the column keeps its prior
        /// value.
        /// </summary>
        void StoreTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            if (e == null || e.Row == null)
                return;

            var storeGridFields = (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.editorPage");
            // The time is read once, so every {GETDATE} field in a row gets the same value.
            var ctime = SelvirioControl.GlobalObject.GetCurrentTime();

            // 自动赋值系统列
            e.Row["__ROWID__"] = Guid.NewGuid();

            // 自动赋值页面配置的默认值字段
            foreach (KeyValuePair<string, object> keyValue in storeGridFields)
            {
                var fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                // Only entries that have a defaultValue and whose key is an existing column are
                // applied.
                if (fieldSetting.ContainsKey("defaultValue") && e.Row.Table.Columns.Contains(keyValue.Key))
                {
                    var defaultValue = fieldSetting["defaultValue"];
                    if (Equals(defaultValue, "{GETDATE}"))
                    {
                        defaultValue = ctime;
                    }
                    else if (Equals(defaultValue, "{NEWID}"))
                    {
                        defaultValue = Guid.NewGuid();
                    }
                    try
                    {
                        DataColumn column = e.Row.Table.Columns[keyValue.Key];
                        if (column.DataType == typeof(decimal) || column.DataType == typeof(float) || column.DataType == typeof(double))
                        {
                            e.Row[keyValue.Key] = Convert.ToDouble(defaultValue);
                        }
                        else if (column.DataType == typeof(int))
                        {
                            e.Row[keyValue.Key] = Convert.ToInt32(defaultValue);
                        }
                        else if (column.DataType == typeof(DateTime))
                        {
                            e.Row[keyValue.Key] = Convert.ToDateTime(defaultValue);
                        }
                        else if (column.DataType == typeof(bool))
                        {
                            e.Row[keyValue.Key] = Convert.ToBoolean(defaultValue);
                        }
                        else if (column.DataType == typeof(Guid))
                        {
                            // Guid defaults are parsed from text; {NEWID} has already been turned
                            // into a Guid, whose text parses back to the same value.
                            e.Row[keyValue.Key] = new Guid(defaultValue.ToString());
                        }
                        else
                        {
                            e.Row[keyValue.Key] = defaultValue;
                        }
                    }
                    catch
                    {
                        Logger.ErrorFormat("默认值填充错误  列：{0}  值：{1}", keyValue.Key, defaultValue);
                    }
                }
            }

            // 自动赋值适用码制为系统默认的码制
            if (codeRuleSetting == null)
                return;
            // For each column with code rules, the first entry marked isDefaultUse wins; with none
            // marked, the first entry in the list is used.
            foreach (DataColumn column in StoreTable.Columns)
            {
                if (codeRuleSetting.ContainsKey(column.ColumnName))
                {
                    var appliedDefault = false;
                    var codeRuleArray = codeRuleSetting.GetValue<List<IgnoreCaseHashtable>>(column.ColumnName);
                    foreach (var codeRule in codeRuleArray)
                    {
                        if (codeRule.GetValue<bool>("isDefaultUse"))
                        {
                            e.Row[column.ColumnName] = codeRule.GetValue<Guid>("ruleId");
                            appliedDefault = true;
                            break;
                        }
                    }
                    if (!appliedDefault)
                    {
                        e.Row[column.ColumnName] = codeRuleArray[0].GetValue<Guid>("ruleId");
                    }
                }
            }
        }

        /// <summary>
        /// Turns each selected source row into one new store row. Each row is copied through
        /// AddNewLabelForQueryStore, given FQty 1 when that column exists and is empty, and ended
        /// before the next is added, so three selected rows give three store rows. For shared
        /// sources seen from another domain, unread rows are marked read locally and on the server.
        /// </summary>
        void AddLabelBySelectRow()
        {
            if (IsCreatingNewLabel)
                return;
            try
            {
                IsCreatingNewLabel = true;
                var storeRow = StoreView.AddNew();
                int[] rowSources = this.gvSource.GetSelectedRows();
                if (rowSources.Length == 0)
                    return;
                var sharedRecordIds = new List<Guid>();
                var currDomainNum = CurrPassport.Properties.GetValue<string>("DomainNumber");
                // A source counts as shared only when it has both __ShareUnreadFlag__ and
                // __ROWID__ and the target domain differs from the passport domain.
                var isSharedQuerySource = QueryTable.Columns["__ShareUnreadFlag__"] != null
                    && QueryTable.Columns["__ROWID__"] != null
                    && !Equals(TargetDomainNum, currDomainNum);
                var i = 0;
                do
                {
                    var queryRow = (DataRowView)this.gvSource.GetRow(rowSources[i]);
                    AddNewLabelForQueryStore(queryRow, storeRow);
                    if (isSharedQuerySource && queryRow.GetValue<bool>("__ShareUnreadFlag__"))
                    {
                        sharedRecordIds.Add(queryRow.GetValue<Guid>("__ROWID__"));
                        queryRow["__ShareUnreadFlag__"] = false;
                        queryRow.EndEdit();
                    }
                    if (storeRow.Row.Table.Columns.Contains("FQty") && storeRow["FQty"] == DBNull.Value)
                    {
                        storeRow["FQty"] = 1;
                    }
                    storeRow.EndEdit();
                    // The next store row is added only while selected rows remain, so no empty row
                    // is left after the last one.
                    if (++i < rowSources.Length)
                    {
                        storeRow = StoreView.AddNew();
                    }
                } while (i < rowSources.Length);

                // 设置共享信息为已读
                if (sharedRecordIds.Count > 0)
                {
                    // The local flag edits are accepted before the server call so they are not
                    // pushed later as pending source changes.
                    QueryTable.AcceptChanges();
                    ((ICooperationService)SelvirioControl.GlobalObject.Container.Resolve<ICooperationService>("ServerObj")).
                        SetQuerySourceReaded(TargetDomainNum, FuncNum, sharedRecordIds.ToArray());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // The guard is cleared on every exit path, including the early return and
                // exceptions.
                IsCreatingNewLabel = false;
            }
        }

        /// <summary>
        /// Rules come from the controller for the target domain and function; OnCodeRuleAction
        /// calls this again to pick up edited mappings.
        /// </summary>
        protected virtual IgnoreCaseHashtable GetCodeRuleSetting()
        {
            return PrintLabelController.GetLabelRule(TargetDomainNum, FuncNum);
        }

        /// <summary>
        /// Refreshes the preview with the current store selection; it is a no-op until the preview
        /// frame has loaded.
        /// </summary>
        protected virtual void OnEditModeChanged(bool editModeValue)
        {
            if (!previewFrameIsLoaded)
                return;
            previewFrame.UpdateTemplateViewer(GetReportSource());
        }

        /// <summary>
        /// Copies values from a source row into a new store row using
        /// dataSource.storeSource.columnInfo: entries with sourceColumn copy that column, entries
        /// with refColumn copy the referenced one. refColumn is applied second, so it wins when
        /// both are set. For example name FCode with refColumn FNumber copies the source FNumber
        /// into FCode. A failing entry is logged and the rest still run.
        /// </summary>
        protected virtual void AddNewLabelForQueryStore(DataRowView sourceRow, DataRowView newRow)
        {
            var refStoreFields = (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("dataSource.storeSource.columnInfo");
            foreach (KeyValuePair<string, object> keyValue in refStoreFields)
            {
                try
                {
                    var fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                    if (fieldSetting["sourceColumn"] != null && !string.IsNullOrEmpty(fieldSetting["sourceColumn"].ToString()))
                    {
                        newRow[fieldSetting["name"].ToString()] = sourceRow[fieldSetting["sourceColumn"].ToString()];
                    }
                    if (fieldSetting["refColumn"] != null && !string.IsNullOrEmpty(fieldSetting["refColumn"].ToString()))
                    {
                        newRow[fieldSetting["name"].ToString()] = sourceRow[fieldSetting["refColumn"].ToString()];
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Called when the source selection changes with auto-load on; the base reruns the label
        /// search.
        /// </summary>
        protected virtual void GetStoreSourceByQueryViewRecords()
        {
            SearchNow();
        }

        /// <summary>
        /// Builds the print data set from the selected store rows. It copies their values into a
        /// clone of StoreTable, drops internal columns, then passes the table through each
        /// ILabelFormHelper in turn, each receiving the previous helper's result. The data set is
        /// named after the function caption; with no store table the method logs a warning and
        /// returns null.
        /// </summary>
        private DataSet GetReportSource()
        {
            var ds = new DataSet { DataSetName = CurrentFunctionalInfo.Caption };
            int[] selectRows = this.gvStore.GetSelectedRows();
            if (StoreTable == null)
            {
                Logger.Warn("StoreTable is null, can't load Report Schema");
                return null;
            }
            var dtv = StoreTable.Clone();
            // The clone carries StoreTable's primary key; clearing it means the copied rows are
            // not checked for key uniqueness.
            dtv.PrimaryKey = new DataColumn[] { };
            // With no selection the table keeps only the schema, so the preview and export get no
            // rows.
            if (selectRows.Length != 0)
            {
                foreach (var index in selectRows)
                {
                    var sourceRow = (DataRowView)this.gvStore.GetRow(index);
                    var newRow = dtv.DefaultView.AddNew();
                    foreach (DataColumn column in dtv.Columns)
                    {
                        newRow[column.ColumnName] = sourceRow[column.ColumnName];
                    }
                    newRow.EndEdit();
                }
            }
            if (dtv.Columns.Contains("__ROWID__"))
            {
                dtv.Columns.Remove("__ROWID__");
            }
            if (dtv.Columns.Contains("_id"))
            {
                dtv.Columns.Remove("_id");
            }
            if (dtv.Columns.Contains("FFuncKey"))
            {
                dtv.Columns.Remove("FFuncKey");
            }
            if (dtv.Columns.Contains("_LC_DateMark_"))
            {
                dtv.Columns.Remove("_LC_DateMark_");
            }
            if (dtv.Columns.Contains("_CLOUDKEY_"))
            {
                dtv.Columns.Remove("_CLOUDKEY_");
            }
            if (dtv.Columns.Contains("FFuncKey"))
            {
                dtv.Columns.Remove("FFuncKey");
            }
            if (dtv.Columns.Contains("FDeleteFlag"))
            {
                dtv.Columns.Remove("FDeleteFlag");
            }
            DataTable dt = dtv;
            foreach (var helper in CurrentHelpers)
            {
                var formHelper = helper as ILabelFormHelper;
                if (formHelper != null)
                {
                    dt = formHelper.GetPrintTableSource(dt);
                }
            }
            ds.Tables.Add(dt);
            return ds;
        }
        /// <summary>
        /// Drops the "q_" prefix from the chosen field and queries with the keyword, using an empty
        /// string when none was typed. SelvirioException messages are shown as they are; other
        /// errors are logged and shown with a generic prefix.
        /// </summary>
        void btnQuerySearch_Click(object sender, EventArgs e)
        {
            if (cbQuerySearchFilter.EditValue == null)
                return;
            try
            {
                var field = cbQuerySearchFilter.EditValue.ToString();
                FillQueryTable(QueryLabelSource(field.Substring(2), this.txtQuerySearchKeyword.EditValue ?? string.Empty));
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
                Logger.Error(ex.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError("未处理错误：" + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the source grid's rows by the rows of a query result.
        /// </summary>
        protected void FillQueryTable(DataTable tempTable)
        {
            // Replaces all source rows with the rows of tempTable. Only columns present in both
            // tables and holding a non-null value are copied; the rest keep their defaults.
            // AcceptChanges then marks every row unchanged, so later GetChanges calls see only
            // user edits. The flag is cleared even when a conversion throws.
            try
            {
                this.IsUpdateingQuerySource = true;
                QueryTable.Rows.Clear();
                foreach (DataRow sourceRow in tempTable.Rows)
                {
                    var destRow = QueryTable.NewRow();
                    foreach (DataColumn destColumn in QueryTable.Columns)
                    {
                        if (tempTable.Columns.Contains(destColumn.ColumnName) && sourceRow[destColumn.ColumnName] != DBNull.Value)
                        {
                            // Values are converted to the local column type. A value that
                            // cannot be converted throws, and the caller reports it.
                            destRow[destColumn] = Convert.ChangeType(sourceRow[destColumn.ColumnName], destColumn.DataType);
                        }
                    }
                    QueryTable.Rows.Add(destRow);
                    destRow.EndEdit();
                }
                QueryTable.AcceptChanges();
                this.gvSource.BestFitColumns();
            }
            finally
            {
                this.IsUpdateingQuerySource = false;
            }
        }
        /// <summary>
        /// Builds a one-field filter. For DateTime columns the keyword must parse as a date, and
        /// any time on that day matches from midnight inclusive to the next midnight exclusive.
        /// Other columns get a case-insensitive pattern with the keyword between ".*" wildcards, so
        /// "ab" matches "xAbY". The filter then goes through the helpers and the controller.
        /// </summary>
        protected DataTable QueryLabelSource(string field, object keyword)
        {
            var currFilter = new IgnoreCaseHashtable { };
            if (QueryTable.Columns[field].DataType == typeof(DateTime))
            {
                DateTime day;
                if (!DateTime.TryParse(keyword.ToString(), out day))
                {
                    LtMessageBox.MessageError("请输入合法的日期格式(yyyy/MM/dd)");
                    // An unparsable date shows a message and returns the schema table instead of
                    // querying.
                    return GetQueryTableSchema();
                }
                var dayStart = new DateTime(day.Year, day.Month, day.Day, 0, 0, 0);
                currFilter[field] = new IgnoreCaseHashtable { { "$gte", dayStart }, { "$lt", dayStart.AddDays(1) } };
            }
            else
            {
                currFilter[field] = new IgnoreCaseHashtable
                {
                    {"$regex",string.Format(".*{0}.*",keyword)},{"$options","i"}
                };
            }
            return QueryLabelSourceByHelpers(currFilter);
        }

        /// <summary>
        /// The query source by a filter, the helpers extending the filter and the result.
        /// </summary>
        protected DataTable QueryLabelSourceByHelpers(IgnoreCaseHashtable currFilter)
        {
            // Helpers may edit the filter before the query and the result table after it, in
            // CurrentHelpers order; both steps use the global domain number.
            var currentDomainNumber = SelvirioControl.GlobalObject.GetDomainNumber();
            foreach (var f in CurrentHelpers)
            {
                ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                if (f1 != null)
                    f1.ExtendQuerySourceFilter(currentDomainNumber, CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, currFilter);
            }

            var tempTable = QueryLabelSource(currFilter);
            foreach (var f in CurrentHelpers)
            {
                ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                if (f1 != null)
                    f1.ExtendQuerySourceResult(currentDomainNumber, CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, tempTable);
            }
            return tempTable;
        }
        /// <summary>
        /// Queries the controller for at most MaxRecordCount rows; a null result becomes the schema
        /// table so callers always get a table.
        /// </summary>
        protected virtual DataTable QueryLabelSource(IgnoreCaseHashtable filterArgs)
        {
            return PrintLabelController.GetQueryTable(TargetDomainNum, FuncNum, filterArgs, MaxRecordCount) ?? GetQueryTableSchema();
        }
        /// <summary>
        /// Unlike the source search, SelvirioException here is shown without logging the stack
        /// trace.
        /// </summary>
        void btnLabelSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchNow();
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError("未处理错误：" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the label filter and replaces StoreTable's rows with the result. The filter has a
        /// blank-out status condition, an optional selected-source-rows condition, an optional
        /// keyword pattern on the chosen field, and whatever AppendLabelQueryFilter and the helpers
        /// add. The search returns early with no field chosen, or with selected-rows mode and
        /// nothing selected.
        /// </summary>
        void SearchNow()
        {
            if (cblabelQueryFields.SelectedValue == null || cblabelQueryFields.SelectedItem == null)
                return;
            IgnoreCaseHashtable currFilter = new IgnoreCaseHashtable();
            // Status outcome: normal only gives __BlankOut__ false, blanked-out only gives true,
            // and both or neither remove the condition. With the defaults (normal checked) only
            // normal labels are found.
            if (!this.chkSearchIncludeBlankout.Checked)
            {
                currFilter["__BlankOut__"] = false;
            }
            else
            {
                currFilter["__BlankOut__"] = true;
            }
            if (this.chkSearchNore.Checked)
            {
                currFilter["__BlankOut__"] = false;
            }
            if ((this.chkSearchNore.Checked && this.chkSearchIncludeBlankout.Checked) || (this.chkSearchNore.Checked == false && this.chkSearchIncludeBlankout.Checked == false))
            {
                currFilter.Remove("__BlankOut__");
            }


            // In selected-rows mode the store columns whose refColumn names a primary key column
            // of the query source act as foreign keys. Each selected source row contributes one
            // set of those values to an $or list, and rows with the same key values are added
            // once. For example selected rows keyed A1, A1 and B2 give two alternatives.
            if (rgLabelSourceRegion.EditValue.ConvertTo<int>() == 0)
            {
                int[] selectRows = this.gvSource.GetSelectedRows();
                if (selectRows.Length == 0)
                    return;
                var storeGridFields = (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("dataSource.storeSource.columnInfo");
                var queryGridFields = (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("dataSource.querySource.columnInfo");
                var queryFkFields = new IgnoreCaseHashtable { };
                foreach (KeyValuePair<string, object> keyValue in storeGridFields)
                {
                    var fieldSetting = (IgnoreCaseHashtable)keyValue.Value;
                    if (fieldSetting["refColumn"] != null)
                    {
                        var queryColumnName = fieldSetting["refColumn"].ToString();
                        if (!string.IsNullOrEmpty(queryColumnName))
                        {
                            var querySetting = (IgnoreCaseHashtable)queryGridFields[queryColumnName];
                            if (querySetting["isPrimaryKey"] != null && (bool)querySetting["isPrimaryKey"])
                            {
                                queryFkFields.Add(keyValue.Key, queryColumnName);
                            }
                        }
                    }
                }
                var currFilterValues = new List<string>();
                var currOrFilter = new List<IgnoreCaseHashtable>();
                foreach (var rowIndex in selectRows)
                {
                    var queryRow = (DataRowView)this.gvSource.GetRow(rowIndex);
                    string currKey = "";
                    var orArg = new IgnoreCaseHashtable { };
                    foreach (KeyValuePair<string, object> keyValue in queryFkFields)
                    {
                        var value = queryRow[keyValue.Value.ToString()];
                        currKey += value;
                        orArg.Add(keyValue.Key, value);
                    }
                    if (currFilterValues.Contains(currKey))
                        continue;
                    currFilterValues.Add(currKey);
                    currOrFilter.Add(orArg);
                }
                if (currOrFilter.Count > 0)
                    currFilter.Add("$or", currOrFilter);
            }
            // The list item's value is the ImageComboBoxItem, whose value is the "s_"-prefixed
            // field name; the prefix is dropped.
            var searchFieldIndex = ((ImageComboBoxItem)((ImageListBoxItem)this.cblabelQueryFields.SelectedItem).Value).Value.ToString().Substring(2);
            if (this.txtLabelKeyword.EditValue != null && !string.IsNullOrEmpty(this.txtLabelKeyword.EditValue.ToString()))
            {
                currFilter[searchFieldIndex] = new IgnoreCaseHashtable { { "$regex", string.Format(".*{0}.*", this.txtLabelKeyword.EditValue) }, { "$options", "i" } };
            }
            // The subclass hook runs first, then each helper may extend the filter before the
            // controller query and the result after it; the subclass result hook runs last.
            AppendLabelQueryFilter(currFilter);
            foreach (var f in CurrentHelpers)
            {
                ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                if (f1 != null)
                    f1.ExtendBarcodeQueryFilter(CurrPassport.Properties.GetString("DomainNumber"), CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, currFilter);
            }
            DataTable barcodeResult = PrintLabelController.GetLabelTable(TargetDomainNum, FuncNum, currFilter, MaxRecordCount);
            foreach (var f in CurrentHelpers)
            {
                ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                if (f1 != null)
                    f1.ExtendBarcodeResult(CurrPassport.Properties.GetString("DomainNumber"), CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, barcodeResult);
            }
            ExtendBarcodeResult(barcodeResult);
            // The store rows are cleared and the result merged in, keeping only existing columns,
            // and then accepted so nothing counts as a pending change. Selecting all rows
            // afterwards also refreshes the preview through the store SelectionChanged handler.
            StoreTable.Rows.Clear();
            StoreTable.Merge(barcodeResult, false, MissingSchemaAction.Ignore);
            StoreTable.AcceptChanges();
            gvStore.SelectAll();
            this.gvStore.BestFitColumns();
        }

        /// <summary>
        /// Hook for subclasses to add conditions to the label filter before helpers extend it.
        /// </summary>
        protected virtual void AppendLabelQueryFilter(IgnoreCaseHashtable currFilter)
        {
        }

        /// <summary>
        /// Hook for subclasses to adjust the label result after the helpers and before it replaces
        /// StoreTable's rows.
        /// </summary>
        protected virtual void ExtendBarcodeResult(DataTable barcodeResult)
        {
        }
        /// <summary>
        /// Creates labels from the selected source rows. After the license and selection checks it
        /// enters edit mode and limits the store view to added rows, so only the new labels show.
        /// It then adds them and opens the creation form over StoreBinding. OK shows all rows again
        /// with everything selected; cancel discards every pending store change, which removes the
        /// added rows.
        /// </summary>
        void OnAppendAction(object sender, ActionEventArgs e)
        {
            if (!CheckLicenses())
            {
                return;
            }

            if (this.gvSource.GetSelectedRows().Length == 0)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BarcodeDocument_NotSourceSelect"));
                return;
            }
            EditMode = true;
            // Existing labels stay in StoreTable but drop out of the view and the grid while the
            // form is open.
            StoreView.RowStateFilter = DataViewRowState.Added;
            this.FunctionalContainer.BuildCurrentUI();
            AddLabelBySelectRow();
            var form = CreateLabelForm(codeRuleSetting);
            if (form.ShowDialog() == DialogResult.OK)
            {
                StoreView.RowStateFilter = DataViewRowState.CurrentRows;
                EditMode = false;
                this.gvStore.BestFitColumns();
                gvStore.SelectAll();
                this.FunctionalContainer.BuildCurrentUI();
            }
            else
            {
                StoreView.RowStateFilter = DataViewRowState.CurrentRows;
                EditMode = false;
                // Pending cell edits are posted first so RejectChanges also rolls them back.
                this.gvStore.PostEditor();
                StoreTable.RejectChanges();
                this.FunctionalContainer.BuildCurrentUI();
            }
        }

        /// <summary>
        /// The window the new labels are completed and saved in.
        /// </summary>
        protected virtual Form CreateLabelForm(IgnoreCaseHashtable codeRules)
        {
            // The form receives StoreBinding, so it edits and saves the same rows
            // AddLabelBySelectRow just added.
            return new CreateSerialLabelForm(FuncNum, CurrentFunctionalInfo.Caption, TargetDomainNum, PrintLabelController, StoreBinding, FunctionConfig, codeRules, this.CurrentHelpers);
        }

        void OnLabelFolderAction(object sender, ActionEventArgs e)
        {
            // After the folder list closes, SearchNow reloads the labels so changes made in the
            // dialog show.
            var form = new LabelFolderListForm(TargetDomainNum, SettingKey, FuncNum, CurrentFunctionalInfo.Caption, PrintLabelController, GetStoreTableSchema()) { FunctionalInfo = this.FunctionalInfo };
            form.ShowDialog();
            SearchNow();
        }

        void OnCodeRuleAction(object sender, ActionEventArgs e)
        {
            // After the mapping dialog closes, the rules are reloaded so new rows and edit-mode
            // display use the edited mappings.
            var form = new CodeRuleMappingForm(SettingKey, StoreTable, GetCodeRuleAppKey());
            form.ShowDialog();
            codeRuleSetting = GetCodeRuleSetting();
        }

        protected virtual string GetCodeRuleAppKey()
        {
            // Reads FAppKey from the app instance info; subclasses may supply another key.
            return AppInstanceInfo.GetString("FAppKey");
        }

        protected virtual void OnPrintAction(object sender, ActionEventArgs e)
        {
            // The template form gets the report source of the current store selection and is
            // disposed when it closes.
            using (var printTempdForm = new TemplateForm(PrintTemplateKey, CurrentFunctionalInfo.Caption, GetReportSource(), true, this.FunctionalInfo))
            {
                printTempdForm.StartPosition = FormStartPosition.CenterParent;
                printTempdForm.ShowDialog();
            }
        }

        /// <summary>
        /// Subclasses supply the online help key; the base throws, so the Help action fails unless
        /// overridden.
        /// </summary>
        protected virtual string GetHelpKey()
        {
            throw new SelvirioException("程序未设置HELP KEY！");
        }

        void OnHelperAction(object sender, ActionEventArgs e)
        {
            LtMessageBox.OnlineHelp(GetHelpKey());
        }

        /// <summary>
        /// Marks the selected labels as blanked out. After a confirmation, the labels' _id values
        /// go to BlankOutLabels, then each row gets the flag, the server time and the login mail,
        /// and the changes are saved and merged back. When blanked-out labels are hidden from the
        /// search, the rows are deleted locally. AcceptChanges then removes them from the table
        /// without sending the deletions.
        /// </summary>
        void btnBlankOutLabel_Click(object sender, EventArgs e)
        {
            int[] selectRows = this.gvStore.GetSelectedRows();
            if (selectRows == null || selectRows.Length == 0)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_LabelDocument_BlankOutNotSelect"));
                return;
            }
            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_LabelDocument_ConfirmBlankOutLabel")))
            {
                return;
            }
            var filter = new List<string>();
            var dataRows = new List<DataRow>();
            foreach (var selectRow in selectRows)
            {
                var row = (DataRowView)gvStore.GetRow(selectRow);
                filter.Add(row.GetValue<string>("_id"));
                dataRows.Add(row.Row);
            }
            try
            {
                var ctime = SelvirioControl.GlobalObject.GetCurrentTime();
                PrintLabelController.BlankOutLabels(TargetDomainNum, FuncNum, filter.ToArray());
                foreach (var dataRow in dataRows)
                {
                    dataRow["__BlankOut__"] = true;
                    dataRow["__BlankOutTime__"] = ctime;
                    dataRow["__BlankOutUser__"] = CurrPassport.Properties.GetString("LoginMail");
                    dataRow.EndEdit();
                }
                // GetChanges takes every pending change in StoreTable, not only the rows edited
                // here.
                var changedTable = StoreTable.GetChanges();
                var savedTable = PrintLabelController.SaveLabelTable(TargetDomainNum, FuncNum, changedTable);
                StoreTable.Merge(savedTable, false, MissingSchemaAction.Ignore);
                if (!this.chkSearchIncludeBlankout.Checked)
                {
                    foreach (var dataRow in dataRows)
                    {
                        dataRow.Delete();
                    }
                }
                StoreTable.AcceptChanges();
                LtMessageBox.MessageInfo("作废成功！！");
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError("未处理错误：" + ex.Message);
            }
        }

        /// <summary>
        /// Deletes selected labels that have been blanked out for at least LabelDeleteDay days.
        /// With 30 days, a label blanked out 31 days ago is flagged and one blanked out 10 days ago
        /// is skipped. The flagged rows are shown in a confirmation grid; cancel clears the flags,
        /// and confirm deletes them and saves the deletions through SaveLabelTable.
        /// </summary>
        void btnDeleteLabel_Click(object sender, EventArgs e)
        {
            int[] selectRows = this.gvStore.GetSelectedRows();
            if (selectRows.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_LabelDocument_DeleteInfo1"));
                return;
            }
            try
            {
                // FDeleteFlag is added on first use as a local marker; it is removed from the
                // confirmation copy.
                if (StoreTable.Columns["FDeleteFlag"] == null)
                {
                    StoreTable.Columns.Add("FDeleteFlag", typeof(bool));
                }
                var ctime = SelvirioControl.GlobalObject.GetCurrentTime();
                var canDeleteTime = ctime.AddDays(SystemConfig.GetValue<int>("LabelDeleteDay") * -1);
                foreach (var rowHandle in selectRows)
                {
                    var selectRow = (DataRowView)this.gvStore.GetRow(rowHandle);
                    if (selectRow == null)
                        continue;
                    var blankOut = selectRow.GetValue<bool>("__BlankOut__");
                    if (!blankOut)
                        continue;
                    var blankOutTime = selectRow.GetValue<DateTime>("__BlankOutTime__");
                    if (blankOutTime > canDeleteTime)
                        continue;
                    selectRow["FDeleteFlag"] = true;
                    selectRow.EndEdit();
                }
                // CurrentRows with FDeleteFlag=true covers every row flagged in this pass, plus any
                // row still flagged from an earlier pass that was not cleared.
                var deleteView = new DataView(StoreTable, "FDeleteFlag=true", "", DataViewRowState.CurrentRows);
                if (deleteView.Count == 0)
                {
                    LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_LabelDocument_DeleteInfo2"));
                    return;
                }
                var deleteTable = deleteView.ToTable();
                // DataColumnCollection.Remove throws when a column is absent, so the store schema
                // must contain each of these columns.
                deleteTable.Columns.Remove("FDeleteFlag");
                deleteTable.Columns.Remove("__ROWID__");
                deleteTable.Columns.Remove("_id");
                deleteTable.Columns.Remove("FFuncKey");
                deleteTable.Columns.Remove("_LC_DateMark_");
                if (!LtMessageBox.MessageGrid(deleteTable, Global.GetLangAtClient("Global_LabelDocument_DeleteInfo3"), true))
                {
                    // The view filters on FDeleteFlag=true, so clearing the flag drops the row from
                    // the view at once. Going from the last index down keeps the remaining indexes
                    // valid.
                    for (var i = deleteView.Count - 1; i >= 0; i--)
                    {
                        deleteView[i]["FDeleteFlag"] = false;
                    }
                    return;
                }
                // Deleted rows leave the CurrentRows view too, so the same last-to-first walk
                // applies; the deletions stay pending until GetChanges collects them.
                for (var i = deleteView.Count - 1; i >= 0; i--)
                {
                    deleteView.Delete(i);
                }
                var deleteChanges = StoreTable.GetChanges();
                if (deleteChanges == null)
                    return;
                PrintLabelController.SaveLabelTable(TargetDomainNum, FuncNum, deleteChanges);
                StoreTable.AcceptChanges();
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_LabelDocument_DeleteInfo4"));
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError("未处理错误：" + ex.Message);
            }
        }

        /// <summary>
        /// Exports the selected labels in their print form, after internal columns are dropped and
        /// helpers have shaped the table.
        /// </summary>
        void btnExportLabel_Click(object sender, EventArgs e)
        {
            SaveFileDialog fdlg = new SaveFileDialog { Filter = "Microsoft Excel 2003 files|*.xls|All files|*.*" };
            if (fdlg.ShowDialog() != DialogResult.OK)
                return;
            ExcelHelper.ExportSheets(fdlg.FileName, CurrentFunctionalInfo.Caption, GetReportSource().Tables[0], false, true);
        }

        /// <summary>
        /// Files selected labels into a label folder. Rows with no folder number that are not
        /// blanked out are grouped by FBarcode; all others are copied into filterTable and shown as
        /// excluded. With no eligible rows only the excluded grid or a message is shown; with both
        /// kinds the user must confirm. The folder is either created or picked in
        /// LabelFolderSelectionForm. The barcodes are added to it and every grouped row gets the
        /// folder number.
        /// </summary>
        void btnAddLabelFolder_Click(object sender, EventArgs e)
        {
            var labelRecordsByBarCode = new Dictionary<string, List<DataRowView>>();
            var filterTable = StoreTable.Clone();
            int[] rowselectors = this.gvStore.GetSelectedRows();
            if (rowselectors.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_NoLabelSelected"));
                return;
            }
            foreach (int item in rowselectors)
            {

                var dataRow = (DataRowView)this.gvStore.GetRow(item);
                var blankOut = dataRow.GetValue<bool>("__BlankOut__");
                // A DBNull or empty folder number both count as not yet in a folder.
                if (dataRow["__LabelFolderNumber__"] == DBNull.Value || dataRow["__LabelFolderNumber__"].Equals(string.Empty))
                {
                    if (!blankOut)
                    {
                        // Rows sharing a barcode go in one group: barcodes X, X and Y send two
                        // keys to the server but all three rows receive the folder number.
                        var barCode = dataRow["FBarcode"].ToString();
                        if (labelRecordsByBarCode.ContainsKey(barCode))
                        {

                            labelRecordsByBarCode[barCode].Add(dataRow);
                            continue;
                        }
                        else
                        {
                            labelRecordsByBarCode.Add(barCode, new List<DataRowView> { dataRow });
                            continue;
                        }
                    }
                }

                DataRow unfilrow = filterTable.NewRow();
                foreach (DataColumn column in filterTable.Columns)
                {
                    unfilrow[column.ColumnName] = dataRow[column.ColumnName];
                }
                filterTable.Rows.Add(unfilrow);
                unfilrow.EndEdit();
            }
            if (filterTable.Rows.Count > 0)//再弹出窗口，剔除不满足的行
            {
                filterTable.PrimaryKey = new DataColumn[] { };
                // The excluded rows are shown without internal columns and without a primary key.
                ConstantsClient.RemoveColumns(filterTable, "_id", "__PARENTID__", "FFuncKey", "_LC_DateMark_", "_CLOUDKEY_", "__ROWID__", "__BlankOutUser__");
                if (labelRecordsByBarCode.Count == 0)
                {
                    LtMessageBox.MessageGrid(filterTable, Global.GetLangAtClient("Global_BarcodePrintControlBase_NoLabelSelected1"), false);
                    return;
                }
                if (!LtMessageBox.MessageGrid(filterTable, Global.GetLangAtClient("Global_BarcodePrintControlBase_ExtLabels"), true))
                {
                    return;
                }
            }
            if (labelRecordsByBarCode.Count == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_NoLabelSelected1"));
                return;
            }
            var selection = new LabelFolderSelectionForm(FuncNum, TargetDomainNum, PrintLabelController);
            if (selection.ShowDialog() != DialogResult.OK)
                return;
            string newNumber;
            // LabelFolderType 0 creates a new folder from the form's bill record; any other value
            // uses the folder number picked in the form.
            if (selection.LabelFolderType == 0)
            {
                try
                {
                    newNumber = PrintLabelController.CreateLabelFolder(TargetDomainNum, FuncNum, selection.BillRecord);
                }
                catch (SelvirioException ex)
                {
                    LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_CreateLabelFolderError"), ex.Message);
                    return;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return;
                }
            }
            else
            {
                newNumber = selection.LabelFolderNumber;
            }
            try
            {
                PrintLabelController.AddLabelToFolder(TargetDomainNum, FuncNum, newNumber, labelRecordsByBarCode.Keys.ToList());
                foreach (var labelRecords in labelRecordsByBarCode.Values)
                {
                    foreach (var record in labelRecords)
                    {
                        record["__LabelFolderNumber__"] = newNumber;
                        record.EndEdit();
                    }
                }
                StoreTable.AcceptChanges();
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_AddToLabelFolderError"), ex.Message);
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return;
            }
            // When the user asked to print, the folder list opens on the new folder and the labels
            // are searched again afterwards.
            if (selection.IsPrint)
            {
                var form = new LabelFolderListForm(TargetDomainNum, SettingKey, FuncNum, CurrentFunctionalInfo.Caption, PrintLabelController, GetStoreTableSchema(), newNumber) { FunctionalInfo = this.FunctionalInfo };
                form.ShowDialog();
                SearchNow();
            }
        }

        /// <summary>
        /// Deletes the selected source rows after confirmation, pushes the deletions through
        /// PushQuerySourceAsyn and accepts them locally right after that call. Errors are shown and
        /// the wait cursor is restored in all cases.
        /// </summary>
        void OnDeleteSource(object sender, ActionEventArgs e)
        {
            int[] selectRows = this.gvSource.GetSelectedRows();
            if (selectRows.Length == 0)
            {
                return;
            }
            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_DocumentBase_OnDeleteMessage")))
            {
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Walking from the last selected handle down keeps the earlier handles pointing at
                // the same rows as deleted rows drop out of the view.
                for (int i = selectRows.Length - 1; i >= 0; i--)
                {
                    DataRowView dataRow = (DataRowView)gvSource.GetRow(selectRows[i]);
                    dataRow.Row.Delete();
                }
                var deleteChanges = QueryTable.GetChanges();
                if (deleteChanges != null)
                {
                    QueryStoreCenter.PushQuerySourceAsyn(TargetDomainNum, FuncNum, deleteChanges);
                }
                QueryTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        void OnExportSource(object sender, ActionEventArgs e)
        {
            SaveFileDialog fdlg = new SaveFileDialog { Filter = "Microsoft Excel 2003 files|*.xls|All files|*.*" };
            if (fdlg.ShowDialog() != DialogResult.OK)
                return;

            // Exports the selected source rows with internal and share columns removed.
            ExcelHelper.ExportSheets(fdlg.FileName, CurrentFunctionalInfo.Caption, GetSelectQuerySource(), false, true);
        }

        /// <summary>
        /// Adds one source row through the detail form. After the query-source license check, a new
        /// row is added to QueryBinding and edited in BaseLabelDetailForm. OK pushes the change and
        /// replaces the local row with the server's copy. Cancel ends the pending new row and rolls
        /// back any other edits.
        /// </summary>
        void OnInputSource(object sender, ActionEventArgs e)
        {
            if (!CheckQuerySourceLicense())
            {
                return;
            }

            var newQueryRow = (DataRowView)QueryBinding.AddNew();
            if (newQueryRow == null)
                return;
            // The entry form edits the binding's current row (Mono's BindingSource leaves it on the one before).
            QueryBinding.Position = QueryBinding.IndexOf(newQueryRow);
            var form = new BaseLabelDetailForm(dataSourceId, QueryBinding, true, QueryStoreCenter, FuncNum, false);
            if (form.ShowDialog() == DialogResult.OK)
            {
                newQueryRow.EndEdit();
                var queryTable = newQueryRow.Row.Table;
                var queryChanges = queryTable.GetChanges();
                if (queryChanges == null)
                    return;
                var refreshedQuerySource = QueryStoreCenter.PushQuerySource(TargetDomainNum, FuncNum, queryChanges);
                queryTable.RejectChanges();
                queryTable.Merge(refreshedQuerySource, false, MissingSchemaAction.Ignore);
                queryTable.AcceptChanges();
            }
            else
            {
                newQueryRow.CancelEdit();
                QueryTable.RejectChanges();
            }
        }


        void OnImportSource(object sender, ActionEventArgs e)
        {
            if (!CheckQuerySourceLicense())
            {
                return;
            }

            // The key lists are rebuilt for each import from querySource.columnInfo, so config
            // changes between imports take effect.
            LogicKeys.Clear();
            NotNullKeys.Clear();
            var fields = this.FunctionConfig.GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo");
            foreach (KeyValuePair<string, object> keyValue in fields)
            {
                if (((IgnoreCaseHashtable)keyValue.Value).GetValue<bool>("isPrimaryKey"))
                {
                    LogicKeys.Add(keyValue.Key);
                }
                if (((IgnoreCaseHashtable)keyValue.Value).GetValue<bool>("isNotNull"))
                {
                    NotNullKeys.Add(keyValue.Key);
                }
            }

            // Both .xls and .xlsx can be chosen for import, while the exports here write .xls.
            OpenFileDialog fileDlg = new OpenFileDialog { Filter = "Microsoft Excel files|*.xls;*.xlsx" };
            if (fileDlg.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // The import template is the query schema without share and internal columns, so
                // an Excel sheet does not need to supply them.
                var tableTempl = GetQueryTableSchema().Clone();
                if (tableTempl.Columns.Contains("__ShareDomainName__")) { tableTempl.Columns.Remove("__ShareDomainName__"); }
                if (tableTempl.Columns.Contains("__ShareDomainNumber__")) { tableTempl.Columns.Remove("__ShareDomainNumber__"); }
                if (tableTempl.Columns.Contains("__ShareTime__")) { tableTempl.Columns.Remove("__ShareTime__"); }
                if (tableTempl.Columns.Contains("__ShareUnreadFlag__")) { tableTempl.Columns.Remove("__ShareUnreadFlag__"); }
                if (tableTempl.Columns.Contains("__asynKey__")) { tableTempl.Columns.Remove("__asynKey__"); }
                if (tableTempl.Columns.Contains("__FOrderState__")) { tableTempl.Columns.Remove("__FOrderState__"); }
                if (tableTempl.Columns.Contains("__redisKey__")) { tableTempl.Columns.Remove("__redisKey__"); }
                // ExcelHelperEx.ImportData receives the template and three callbacks: record
                // validation, duplicate matching and saving.
                ExcelHelperEx.ImportData(fileDlg.FileName, tableTempl,
                     CheckImportDataInvail, CheckImportDataExites, SaveImportData, false);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Rejects a record in which any NotNullKeys column is present with an empty text value;
        /// columns missing from the record are not checked. With NotNullKeys [FNumber], a record
        /// with FNumber "" returns false. No not-null keys accepts everything.
        /// </summary>
        bool CheckImportDataInvail(IgnoreCaseHashtable importRecord)
        {
            if (NotNullKeys.Count == 0)
                return true;
            foreach (KeyValuePair<string, object> keyValue in importRecord)
            {
                foreach (var notNullKey in NotNullKeys)
                {
                    if (Equals(keyValue.Key, notNullKey) && string.IsNullOrEmpty(keyValue.Value.ToString()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns copies of the import rows, filled with stored values where a record with the
        /// same logical key already exists. Each row's key text joins "name:value;" pairs, so keys
        /// FNumber and FLot with A1 and L7 give "FNumber:A1;FLot:L7;". One server query with an $or
        /// of all key sets and no row limit fetches matches. Every column of a match is copied into
        /// each import copy with that key. With no logical keys or no rows the input comes back
        /// unchanged.
        /// </summary>
        IList<IgnoreCaseHashtable> CheckImportDataExites(IList<IgnoreCaseHashtable> importRows)
        {
            if (LogicKeys.Count == 0)
                return importRows;
            if (importRows.Count == 0)
                return importRows;
            var setMap = new Dictionary<string, List<IgnoreCaseHashtable>>();
            var keyFilter = new List<IgnoreCaseHashtable>();
            var invailRows = new List<IgnoreCaseHashtable>();
            foreach (var fromRow in importRows)
            {
                var keyRow = new IgnoreCaseHashtable { };
                var setKey = string.Empty;
                foreach (var keyValue in LogicKeys)
                {
                    keyRow.Add(keyValue, fromRow[keyValue]);
                    setKey += string.Format("{0}:{1};", keyValue, fromRow[keyValue]);
                }
                keyFilter.Add(keyRow);
                if (!setMap.ContainsKey(setKey))
                    setMap.Add(setKey, new List<IgnoreCaseHashtable>());
                var toRow = new IgnoreCaseHashtable { };
                toRow.CopyFrom(fromRow);
                invailRows.Add(toRow);
                setMap[setKey].Add(toRow);
            }
            var queryFilter = new IgnoreCaseHashtable { { "$or", keyFilter } };
            var queryTable = QueryStoreCenter.PullQuerySource(TargetDomainNum, FuncNum,
                GetQueryTableSchema(), queryFilter, int.MaxValue);
            // With no server result the copies are returned without stored values.
            if (queryTable == null)
                return invailRows;
            foreach (DataRow row in queryTable.Rows)
            {
                var setKey = string.Empty;
                foreach (var keyValue in LogicKeys)
                {
                    setKey += string.Format("{0}:{1};", keyValue, row[keyValue]);
                }
                if (setMap.ContainsKey(setKey))
                {
                    foreach (var toRow in setMap[setKey])
                    {
                        foreach (DataColumn column in queryTable.Columns)
                        {
                            toRow[column.ColumnName] = row[column.ColumnName];
                        }
                    }
                }
            }
            return invailRows;
        }

        /// <summary>
        /// Saves imported rows when the table has pending changes. The whole table is pushed, the
        /// helpers may extend the server's returned rows, and those rows replace QueryTable's
        /// contents, accepted as unchanged.
        /// </summary>
        void SaveImportData(DataTable importdata)
        {
            if (importdata.GetChanges() == null)
            {
                return;
            }
            var queryStoreCenter = Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
            DataTable refreshedQuerySource = queryStoreCenter.PushQuerySource(this.TargetDomainNum, FuncNum, importdata);
            foreach (var helper in CurrentHelpers)
            {
                ISerialLabelFormHelper labelHelper = helper as ISerialLabelFormHelper;
                if (labelHelper != null)
                    labelHelper.ExtendQuerySourceResult(SelvirioControl.GlobalObject.GetDomainNumber(),
                        CurrentFunctionalInfo.Key, this.TargetDomainNum, FuncNum, refreshedQuerySource);
            }
            QueryTable.Rows.Clear();
            QueryTable.Merge(refreshedQuerySource, false, MissingSchemaAction.Ignore);
            QueryTable.AcceptChanges();
        }

        /// <summary>
        /// Copies the selected source rows into a clone of QueryTable and drops internal and share
        /// columns; no helper is applied. With no selection only the schema is returned.
        /// </summary>
        private DataTable GetSelectQuerySource()
        {
            int[] selectRows = this.gvSource.GetSelectedRows();
            DataTable dt = QueryTable.Clone();
            if (selectRows.Length != 0)
            {
                foreach (var index in selectRows)
                {
                    var sourceRow = (DataRowView)this.gvSource.GetRow(index);
                    var newRow = dt.DefaultView.AddNew();
                    foreach (DataColumn column in dt.Columns)
                    {
                        newRow[column.ColumnName] = sourceRow[column.ColumnName];
                    }
                    newRow.EndEdit();
                }
            }
            if (dt.Columns.Contains("__ROWID__"))
            {
                dt.Columns.Remove("__ROWID__");
            }
            if (dt.Columns.Contains("_id"))
            {
                dt.Columns.Remove("_id");
            }
            if (dt.Columns.Contains("FFuncKey"))
            {
                dt.Columns.Remove("FFuncKey");
            }
            if (dt.Columns.Contains("__BlankOut__"))
            {
                dt.Columns.Remove("__BlankOut__");
            }
            if (dt.Columns.Contains("_LC_DateMark_"))
            {
                dt.Columns.Remove("_LC_DateMark_");
            }
            if (dt.Columns.Contains("_CLOUDKEY_"))
            {
                dt.Columns.Remove("_CLOUDKEY_");
            }
            if (dt.Columns.Contains("__ShareUnreadFlag__"))
            {
                dt.Columns.Remove("__ShareUnreadFlag__");
            }
            if (dt.Columns.Contains("__asynKey__"))
            {
                dt.Columns.Remove("__asynKey__");
            }
            if (dt.Columns.Contains("__ShareDomainNumber__"))
            {
                dt.Columns.Remove("__ShareDomainNumber__");
            }
            if (dt.Columns.Contains("__ShareDomainName__"))
            {
                dt.Columns.Remove("__ShareDomainName__");
            }
            if (dt.Columns.Contains("__ShareTime__"))
            {
                dt.Columns.Remove("__ShareTime__");
            }
            return dt;
        }

        /// <summary>
        /// Disposes the component container when disposing from code, then defers to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: mianSplitControl holds the data area and a fixed 272-pixel preview
        /// panel, and splitDataContent stacks the source group over the label group. The search
        /// popup starts with region 0 and only the normal-status check on, which sets the default
        /// label search to normal labels of the selected source rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.mianSplitControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitDataContent = new DevExpress.XtraEditors.SplitContainerControl();
            this.gpSource = new DevExpress.XtraEditors.GroupControl();
            this.gcSource = new DevExpress.XtraGrid.GridControl();
            this.gvSource = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnQuerySearch = new DevExpress.XtraEditors.SimpleButton();
            this.cbQuerySearchFilter = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.txtQuerySearchKeyword = new DevExpress.XtraEditors.TextEdit();
            this.gpSerialLabel = new DevExpress.XtraEditors.GroupControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.btnSearchFilterConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.cblabelQueryFields = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.chkSearchIncludeBlankout = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchNore = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.rgLabelSourceRegion = new DevExpress.XtraEditors.RadioGroup();
            this.popupFilter = new DevExpress.XtraEditors.PopupContainerEdit();
            this.txtLabelKeyword = new DevExpress.XtraEditors.TextEdit();
            this.btnDeleteLabel = new DevExpress.XtraEditors.SimpleButton();
            this.gcStore = new DevExpress.XtraGrid.GridControl();
            this.gvStore = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnLabelSearch = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportLabel = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddLabelFolder = new DevExpress.XtraEditors.SimpleButton();
            this.btnBlankOutLabel = new DevExpress.XtraEditors.SimpleButton();
            this.printFrameContainer = new DevExpress.XtraEditors.GroupControl();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            ((System.ComponentModel.ISupportInitialize)(this.mianSplitControl)).BeginInit();
            this.mianSplitControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitDataContent)).BeginInit();
            this.splitDataContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpSource)).BeginInit();
            this.gpSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQuerySearchFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuerySearchKeyword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpSerialLabel)).BeginInit();
            this.gpSerialLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cblabelQueryFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchIncludeBlankout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchNore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLabelSourceRegion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabelKeyword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printFrameContainer)).BeginInit();
            this.printFrameContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // mianSplitControl
            // 
            this.mianSplitControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mianSplitControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.mianSplitControl.Location = new System.Drawing.Point(0, 0);
            this.mianSplitControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mianSplitControl.Name = "mianSplitControl";
            this.mianSplitControl.Panel1.Controls.Add(this.splitDataContent);
            this.mianSplitControl.Panel1.Text = "Panel1";
            this.mianSplitControl.Panel2.Controls.Add(this.printFrameContainer);
            this.mianSplitControl.Panel2.Text = "Panel2";
            this.mianSplitControl.Size = new System.Drawing.Size(1024, 768);
            this.mianSplitControl.SplitterPosition = 272;
            this.mianSplitControl.TabIndex = 1;
            this.mianSplitControl.Text = "splitContainerControl1";
            // 
            // splitDataContent
            // 
            this.splitDataContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDataContent.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitDataContent.Horizontal = false;
            this.splitDataContent.Location = new System.Drawing.Point(0, 0);
            this.splitDataContent.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitDataContent.Name = "splitDataContent";
            this.splitDataContent.Panel1.Controls.Add(this.gpSource);
            this.splitDataContent.Panel1.Text = "Panel1";
            this.splitDataContent.Panel2.Controls.Add(this.gpSerialLabel);
            this.splitDataContent.Panel2.Text = "Panel2";
            this.splitDataContent.Size = new System.Drawing.Size(747, 768);
            this.splitDataContent.SplitterPosition = 252;
            this.splitDataContent.TabIndex = 0;
            this.splitDataContent.Text = "splitContainerControl2";
            // 
            // gpSource
            // 
            this.gpSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpSource.Controls.Add(this.gcSource);
            this.gpSource.Controls.Add(this.btnQuerySearch);
            this.gpSource.Controls.Add(this.cbQuerySearchFilter);
            this.gpSource.Controls.Add(this.txtQuerySearchKeyword);
            this.gpSource.Location = new System.Drawing.Point(0, 0);
            this.gpSource.Name = "gpSource";
            this.gpSource.Size = new System.Drawing.Size(747, 252);
            this.gpSource.TabIndex = 9;
            this.gpSource.Text = "制作标签数据源";
            // 
            // gcSource
            // 
            this.gcSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcSource.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcSource.Location = new System.Drawing.Point(5, 51);
            this.gcSource.MainView = this.gvSource;
            this.gcSource.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcSource.Name = "gcSource";
            this.gcSource.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageEdit1});
            this.gcSource.Size = new System.Drawing.Size(737, 197);
            this.gcSource.TabIndex = 1;
            this.gcSource.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSource});
            // 
            // gvSource
            // 
            this.gvSource.GridControl = this.gcSource;
            this.gvSource.Name = "gvSource";
            this.gvSource.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSource.OptionsSelection.MultiSelect = true;
            this.gvSource.OptionsView.ColumnAutoWidth = false;
            this.gvSource.OptionsView.ShowFooter = true;
            this.gvSource.OptionsView.ShowGroupPanel = false;
            // 
            // btnQuerySearch
            // 
            this.btnQuerySearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuerySearch.Location = new System.Drawing.Point(682, 23);
            this.btnQuerySearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnQuerySearch.Name = "btnQuerySearch";
            this.btnQuerySearch.Size = new System.Drawing.Size(60, 24);
            this.btnQuerySearch.TabIndex = 7;
            this.btnQuerySearch.Text = "查找";
            // 
            // cbQuerySearchFilter
            // 
            this.cbQuerySearchFilter.Location = new System.Drawing.Point(5, 24);
            this.cbQuerySearchFilter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbQuerySearchFilter.Name = "cbQuerySearchFilter";
            this.cbQuerySearchFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbQuerySearchFilter.Size = new System.Drawing.Size(143, 22);
            this.cbQuerySearchFilter.TabIndex = 4;
            // 
            // txtQuerySearchKeyword
            // 
            this.txtQuerySearchKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQuerySearchKeyword.Location = new System.Drawing.Point(154, 24);
            this.txtQuerySearchKeyword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtQuerySearchKeyword.Name = "txtQuerySearchKeyword";
            this.txtQuerySearchKeyword.Size = new System.Drawing.Size(524, 22);
            this.txtQuerySearchKeyword.TabIndex = 6;
            // 
            // gpSerialLabel
            // 
            this.gpSerialLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpSerialLabel.Controls.Add(this.popupContainerControl1);
            this.gpSerialLabel.Controls.Add(this.popupFilter);
            this.gpSerialLabel.Controls.Add(this.txtLabelKeyword);
            this.gpSerialLabel.Controls.Add(this.btnDeleteLabel);
            this.gpSerialLabel.Controls.Add(this.gcStore);
            this.gpSerialLabel.Controls.Add(this.btnLabelSearch);
            this.gpSerialLabel.Controls.Add(this.btnExportLabel);
            this.gpSerialLabel.Controls.Add(this.btnAddLabelFolder);
            this.gpSerialLabel.Controls.Add(this.btnBlankOutLabel);
            this.gpSerialLabel.Location = new System.Drawing.Point(0, 0);
            this.gpSerialLabel.Name = "gpSerialLabel";
            this.gpSerialLabel.Size = new System.Drawing.Size(747, 511);
            this.gpSerialLabel.TabIndex = 0;
            this.gpSerialLabel.Text = "流水号标签";
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.popupContainerControl1.Controls.Add(this.btnSearchFilterConfirm);
            this.popupContainerControl1.Controls.Add(this.cblabelQueryFields);
            this.popupContainerControl1.Controls.Add(this.labelControl2);
            this.popupContainerControl1.Controls.Add(this.chkSearchIncludeBlankout);
            this.popupContainerControl1.Controls.Add(this.chkSearchNore);
            this.popupContainerControl1.Controls.Add(this.labelControl1);
            this.popupContainerControl1.Controls.Add(this.rgLabelSourceRegion);
            this.popupContainerControl1.Location = new System.Drawing.Point(291, 58);
            this.popupContainerControl1.MinimumSize = new System.Drawing.Size(220, 200);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(221, 200);
            this.popupContainerControl1.TabIndex = 17;
            // 
            // btnSearchFilterConfirm
            // 
            this.btnSearchFilterConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchFilterConfirm.Location = new System.Drawing.Point(158, 173);
            this.btnSearchFilterConfirm.Name = "btnSearchFilterConfirm";
            this.btnSearchFilterConfirm.Size = new System.Drawing.Size(60, 24);
            this.btnSearchFilterConfirm.TabIndex = 4;
            this.btnSearchFilterConfirm.Text = "确定";
            // 
            // cblabelQueryFields
            // 
            this.cblabelQueryFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cblabelQueryFields.Location = new System.Drawing.Point(3, 3);
            this.cblabelQueryFields.Name = "cblabelQueryFields";
            this.cblabelQueryFields.Size = new System.Drawing.Size(97, 194);
            this.cblabelQueryFields.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Location = new System.Drawing.Point(108, 73);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 11;
            this.labelControl2.Text = "标签状态";
            // 
            // chkSearchIncludeBlankout
            // 
            this.chkSearchIncludeBlankout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSearchIncludeBlankout.Location = new System.Drawing.Point(106, 118);
            this.chkSearchIncludeBlankout.Name = "chkSearchIncludeBlankout";
            this.chkSearchIncludeBlankout.Properties.Caption = "作废标签";
            this.chkSearchIncludeBlankout.Size = new System.Drawing.Size(102, 19);
            this.chkSearchIncludeBlankout.TabIndex = 3;
            // 
            // chkSearchNore
            // 
            this.chkSearchNore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSearchNore.EditValue = true;
            this.chkSearchNore.Location = new System.Drawing.Point(106, 93);
            this.chkSearchNore.Name = "chkSearchNore";
            this.chkSearchNore.Properties.Caption = "正常标签";
            this.chkSearchNore.Size = new System.Drawing.Size(102, 19);
            this.chkSearchNore.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Location = new System.Drawing.Point(108, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "搜索范围";
            // 
            // rgLabelSourceRegion
            // 
            this.rgLabelSourceRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rgLabelSourceRegion.EditValue = 0;
            this.rgLabelSourceRegion.Location = new System.Drawing.Point(108, 22);
            this.rgLabelSourceRegion.Name = "rgLabelSourceRegion";
            this.rgLabelSourceRegion.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgLabelSourceRegion.Properties.Appearance.Options.UseBackColor = true;
            this.rgLabelSourceRegion.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgLabelSourceRegion.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "数据源选中行"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "全部")});
            this.rgLabelSourceRegion.Size = new System.Drawing.Size(110, 45);
            this.rgLabelSourceRegion.TabIndex = 1;
            // 
            // popupFilter
            // 
            this.popupFilter.Location = new System.Drawing.Point(291, 31);
            this.popupFilter.Name = "popupFilter";
            this.popupFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupFilter.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
            this.popupFilter.Properties.PopupControl = this.popupContainerControl1;
            this.popupFilter.Properties.PopupFormMinSize = new System.Drawing.Size(220, 200);
            this.popupFilter.Properties.PopupFormSize = new System.Drawing.Size(221, 200);
            this.popupFilter.Properties.ShowPopupCloseButton = false;
            this.popupFilter.Properties.ShowPopupShadow = false;
            this.popupFilter.Size = new System.Drawing.Size(100, 22);
            this.popupFilter.TabIndex = 4;
            // 
            // txtLabelKeyword
            // 
            this.txtLabelKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLabelKeyword.Location = new System.Drawing.Point(397, 31);
            this.txtLabelKeyword.Name = "txtLabelKeyword";
            this.txtLabelKeyword.Size = new System.Drawing.Size(281, 22);
            this.txtLabelKeyword.TabIndex = 5;
            // 
            // btnDeleteLabel
            // 
            this.btnDeleteLabel.Location = new System.Drawing.Point(223, 29);
            this.btnDeleteLabel.Name = "btnDeleteLabel";
            this.btnDeleteLabel.Size = new System.Drawing.Size(60, 24);
            this.btnDeleteLabel.TabIndex = 3;
            this.btnDeleteLabel.Text = "删除";
            // 
            // gcStore
            // 
            this.gcStore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcStore.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcStore.Location = new System.Drawing.Point(5, 58);
            this.gcStore.MainView = this.gvStore;
            this.gcStore.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcStore.Name = "gcStore";
            this.gcStore.Size = new System.Drawing.Size(737, 449);
            this.gcStore.TabIndex = 7;
            this.gcStore.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStore});
            // 
            // gvStore
            // 
            this.gvStore.GridControl = this.gcStore;
            this.gvStore.Name = "gvStore";
            this.gvStore.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvStore.OptionsSelection.MultiSelect = true;
            this.gvStore.OptionsView.ColumnAutoWidth = false;
            this.gvStore.OptionsView.ShowFooter = true;
            this.gvStore.OptionsView.ShowGroupPanel = false;
            // 
            // btnLabelSearch
            // 
            this.btnLabelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLabelSearch.Location = new System.Drawing.Point(682, 29);
            this.btnLabelSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnLabelSearch.Name = "btnLabelSearch";
            this.btnLabelSearch.Size = new System.Drawing.Size(60, 24);
            this.btnLabelSearch.TabIndex = 6;
            this.btnLabelSearch.Text = "查找";
            // 
            // btnExportLabel
            // 
            this.btnExportLabel.Location = new System.Drawing.Point(91, 29);
            this.btnExportLabel.Name = "btnExportLabel";
            this.btnExportLabel.Size = new System.Drawing.Size(60, 24);
            this.btnExportLabel.TabIndex = 1;
            this.btnExportLabel.Text = "导出";
            // 
            // btnAddLabelFolder
            // 
            this.btnAddLabelFolder.Location = new System.Drawing.Point(5, 29);
            this.btnAddLabelFolder.Name = "btnAddLabelFolder";
            this.btnAddLabelFolder.Size = new System.Drawing.Size(80, 24);
            this.btnAddLabelFolder.TabIndex = 0;
            this.btnAddLabelFolder.Text = "加入标签夹";
            // 
            // btnBlankOutLabel
            // 
            this.btnBlankOutLabel.Location = new System.Drawing.Point(157, 29);
            this.btnBlankOutLabel.Name = "btnBlankOutLabel";
            this.btnBlankOutLabel.Size = new System.Drawing.Size(60, 24);
            this.btnBlankOutLabel.TabIndex = 2;
            this.btnBlankOutLabel.Text = "作废";
            // 
            // printFrameContainer
            // 
            this.printFrameContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.printFrameContainer.Controls.Add(this.marqueeProgressBarControl1);
            this.printFrameContainer.Location = new System.Drawing.Point(0, 0);
            this.printFrameContainer.Name = "printFrameContainer";
            this.printFrameContainer.Size = new System.Drawing.Size(272, 768);
            this.printFrameContainer.TabIndex = 0;
            this.printFrameContainer.Text = "标签打印预览";
            // 
            // marqueeProgressBarControl1
            // 
            this.marqueeProgressBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.marqueeProgressBarControl1.EditValue = 0;
            this.marqueeProgressBarControl1.Location = new System.Drawing.Point(5, 297);
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            this.marqueeProgressBarControl1.Size = new System.Drawing.Size(262, 24);
            this.marqueeProgressBarControl1.TabIndex = 0;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // LabelDocumentBase
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.mianSplitControl);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "LabelDocumentBase";
            this.Size = new System.Drawing.Size(1024, 768);
            ((System.ComponentModel.ISupportInitialize)(this.mianSplitControl)).EndInit();
            this.mianSplitControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitDataContent)).EndInit();
            this.splitDataContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpSource)).EndInit();
            this.gpSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQuerySearchFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuerySearchKeyword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpSerialLabel)).EndInit();
            this.gpSerialLabel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            this.popupContainerControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cblabelQueryFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchIncludeBlankout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchNore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLabelSourceRegion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabelKeyword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printFrameContainer)).EndInit();
            this.printFrameContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

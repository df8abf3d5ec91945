/*
 * Shows the records of the current ERP account in a read-only, multi-select grid whose columns and
 * quick-search fields come from a DynamicSerialSetting fetched through the barcode service.
 * OnInitialization loads that setting first. It then lets the base class run, builds the grid from
 * the setting, and binds the master source. OnInitializationDataSources builds that source from
 * metadata and attaches its handlers. Two extra actions are registered: one opens the code-rule
 * mapping dialog, and one opens SerialConfigForm with the form's shared objects and then selects
 * the rows it added. A checkbox shows or hides a template preview pane that refreshes when the
 * grid selection changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using Selvirio.Business;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using Selvirio.Business.Metadata;
using Furious.Data;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Furious.Common;
using DevExpress.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// 动态流水号界面
    /// </summary>
    public partial class DynamicSerialNumberForm : DocumentBase
    {
        /// <summary>
        /// Starts true, but the constructor sets ShowPreview to false, so the preview panes are
        /// hidden until the checkbox turns them on.
        /// </summary>
        private bool showPreview = true;
        /// <summary>
        /// Bound to MasterSource twice, once when the source is built and again in
        /// OnInitialization.
        /// </summary>
        private readonly DXErrorProvider querySourceError = new DXErrorProvider();
        private IHelper commHelper;
        private ISingleDbAccess instanceAccess;
        private IBarcodeService barcodeService;
        /// <summary>
        /// Null until OnInitialization fetches it; Setting, InitializationUI and the preview
        /// handler read it afterwards.
        /// </summary>
        private DynamicSerialSetting setting;
        private string instanceNumber;
        /// <summary>
        /// Created on the first ShowPreview = true and kept afterwards; setting ShowPreview to
        /// false only hides its panel.
        /// </summary>
        private PreviewFrame previewFrame;

        /// <summary>
        /// The four images are added under string keys to imageCollection, which is later handed to
        /// SerialConfigForm. MasterSource stays null until OnInitializationDataSources assigns it.
        /// </summary>
        public DynamicSerialNumberForm()
        {
            InitializeComponent();
            imageCollection.AddImage(Properties.Resources.Simg_TemplateMapping, "TemplateMapping");
            imageCollection.AddImage(Properties.Resources.Simg_CodeRule, "CodeRuleMapping");
            imageCollection.AddImage(Properties.Resources.Simg_Status2, "Status1");
            imageCollection.AddImage(Properties.Resources.Simg_Status3, "Status2");
            MasterGridView = gvMaster;
            MasterSource = null;
            ShowPreview = false;
        }

        //是否可以触发表体行变集事件
        public bool CanRaiseMasterGridRowChangedEvent { get; set; }

        [Browsable(false)]
        private IHelper CommHelper
        {
            // Creates one Helper on first use and shares it between column captions and
            // SerialConfigForm; the source builder makes its own Helper.
            get { return commHelper ?? (commHelper = new Helper()); }
        }

        [Browsable(false)]
        protected DynamicSerialSetting Setting
        {
            // Null until OnInitialization has run.
            get { return setting; }
        }

        [Browsable(false)]
        public DXErrorProvider QuerySourceError
        {
            get { return querySourceError; }
        }

        [Browsable(false)]
        private string InstnaceNumber
        {
            // Reads the ERP account number from the Passport in GlobalObject and caches it. A null
            // or empty result is not cached, so every call reads it again.
            get
            {
                if (string.IsNullOrEmpty(instanceNumber))
                {
                    Furious.Authentication.Passport passPort = (Furious.Authentication.Passport)
                        GlobalObject["Passport"];
                    SelvirioAuthInfo authInfo = (SelvirioAuthInfo)passPort.AuthInfo;
                    instanceNumber = authInfo.ErpAccountNumber;
                }
                return instanceNumber;
            }
        }

        [Browsable(false)]
        private ISingleDbAccess InstanceAccess
        {
            get
            {
                if (instanceAccess != null)
                {
                    return instanceAccess;
                }
                // Resolved once per form for the current ERP account. Records are read and written
                // through this, not DbSelvirio.
                instanceAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(InstnaceNumber);
                return instanceAccess;
            }
        }

        public bool ShowPreview
        {
            get { return showPreview; }
            // The splitter and the panel are enabled and shown together. Passing true for the
            // first time also creates the preview frame, docked to fill panPreview.
            set
            {
                splPreview.Enabled = splPreview.Visible = value;
                panPreview.Enabled = panPreview.Visible = value;
                if (value && previewFrame == null)
                {
                    previewFrame = new PreviewFrame { Dock = DockStyle.Fill, Parent = panPreview };
                }
                showPreview = value;
            }
        }

        [Browsable(false)]
        public SelvirioAuthInfo CurrentAuthInfo
        {
            get
            {
                // Unlike InstnaceNumber, this is not cached; every call reads the Passport again.
                Furious.Authentication.Passport passPort = (Furious.Authentication.Passport)GlobalObject["Passport"];
                return ((SelvirioAuthInfo)passPort.AuthInfo);
            }
        }

        [Browsable(false)]
        public IBarcodeService BarcodeService
        {
            // Resolved on first access and reused for the life of the form.
            get { return barcodeService ?? (barcodeService = ProxyFactory.ResolveProxy<IBarcodeService>()); }
        }

        protected override void OnInitialization()
        {
            // Fetched by functional id and account number before the base initialization, so later
            // steps that read Setting find it loaded.
            setting = BarcodeService.GetDynamicSerialSetting(CurrentFunctionalInfo.Id, InstnaceNumber);
            base.OnInitialization();
            InitializationUI();
            // The grid stays read-only; new records come only through the AppendBarcode action.
            CanAppend = false;
            CanDelete = false;
            CanModify = false;
            // Skips binding while MasterSource is still null, i.e. when
            // OnInitializationDataSources has not assigned it.
            if (MasterSource != null)
            {
                gridMaster.DataSource = MasterSource;
                searchPanel.DataSource = MasterSource;
                querySourceError.DataSource = MasterSource;
            }
            MasterGridView.BestFitColumns();
            CanRaiseMasterGridRowChangedEvent = true;
            // Attached after binding, so selection changes made while the grid is first filled do
            // not reach the preview handler.
            MasterGridView.SelectionChanged += MasterViewSelectionChanged;
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            // Subclass hook that runs after the base data sources and before the master source is
            // built.
            OnInitializationBarcodeDataSources();

            SourceBuilder builder = new SourceBuilder { DbAccess = DbSelvirio, Helper = new Helper() };
            MasterSource = builder.CreateSmartSource(Setting.Source);
            // The source is built from metadata in DbSelvirio, then pointed at the ERP instance
            // before its schema is loaded.
            MasterSource.DbAccess = InstanceAccess;
            MasterSource.InitializationSchema();
            MasterSource.CurrentChanged += MasterSourceCurrentChanged;
            MasterSource.SourceEvents.RecordLoaded += SourceEventsRecordLoaded;
            querySourceError.DataSource = MasterSource;
            // If the source has an FRowID column, it is made a primary column; appended rows are
            // later told apart and found by FRowID.
            SmartColumn maintable_FRowID = MasterSource.Columns["FRowID"];
            if (maintable_FRowID != null && !MasterSource.PrimaryColumns.Contains(maintable_FRowID))
            {
                MasterSource.PrimaryColumns.Add(maintable_FRowID);
            }
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);

            // A group is keyed by its action's key, so each action is made with its key.
            ActionInfoGroup group1 = new ActionInfoGroup { new ActionInfo("SetRuleMapping",
                Properties.Resources.BarcodeDocument_SetRuleMapping, Properties.Resources.Simg_CodeRule, Shortcut.None, true) };

            ActionInfoGroup group2 = new ActionInfoGroup { new ActionInfo("AppendBarcode",
                Properties.Resources.BarcodeDocument_AppendBarcode, Properties.Resources.Common_DocAppend, Shortcut.CtrlIns, true) };

            // Puts the new groups at positions 2 and 3. List.Insert throws
            // ArgumentOutOfRangeException if the base list holds fewer than two groups.
            actionGroups.Insert(2, group1);
            actionGroups.Insert(3, group2);
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            // The keys must match the ActionInfo keys created in OnInitializationActionGroups.
            RegisterActionHandler("SetRuleMapping", OnSetRuleMapping);
            RegisterActionHandler("AppendBarcode", OnAppendBarcode);
        }

        public void InitializationUI()
        {
            var serialRecord = Setting.SerialRecord;
            // Without a serial record, the grid gets no columns and no quick-search fields.
            if (serialRecord == null)
            {
                return;
            }

            var columnRecords = Setting.SortColumns();
            //初始化视图
            InitializationView(gvMaster);
            //构建列
            BuildGridViewColumn(gvMaster, columnRecords);

            //注册快速检索字段，只处理表头字段且为检索字段的列
            List<string> quickSearchFields = new List<string>();
            var parentColumns = Setting.GetParentSearchColumns();
            // A field is kept only if FIsSearchColumn equals boolean true and FAlias is a string.
            // A DBNull flag or alias drops the record.
            foreach (IgnoreCaseHashtable record in parentColumns)
            {
                if (!object.Equals(record["FIsSearchColumn"], true))
                {
                    continue;
                }
                if (!(record["FAlias"] is string))
                {
                    continue;
                }
                quickSearchFields.Add(record["FAlias"].ToString());
            }
            RegisterQuickSearchFields(quickSearchFields.ToArray());
            // ToArray made a copy, so clearing the list does not affect the fields already
            // registered.
            quickSearchFields.Clear();
        }

        private void InitializationView(GridView gridView)
        {
            // BeginUpdate/EndUpdate batch the option changes into one repaint.
            gridView.BeginUpdate();
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsPrint.AutoWidth = true;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            // Multi-select lets OnAppendBarcode select all newly added rows at once.
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.BorderStyle = BorderStyles.NoBorder;
            gridView.EndUpdate();
        }

        private void BuildGridViewColumn(GridView gridView, List<IgnoreCaseHashtable> columnRecords)
        {
            foreach (var item in columnRecords)
            {
                // Only records whose FIsDisplayColumn equals true get a column. Inside this branch
                // the Visible expression is therefore true.
                if(Equals(item["FIsDisplayColumn"], true))
                {
                    GridColumn column = new GridColumn
                                            {
                                                Caption = CommHelper.GetLocalName(item),
                                                FieldName = item["FAlias"].ToString(),
                                                Tag = item
                                            };
                    column.OptionsColumn.ReadOnly = true;
                    column.Visible = item["FIsDisplayColumn"] != DBNull.Value && (bool)item["FIsDisplayColumn"];
                    // A null order sends the column to index 1000. With orders 1, 2 and null, the
                    // null column ends up last.
                    column.VisibleIndex = item["FDisplayOrder"] == DBNull.Value ? 1000 : (int)item["FDisplayOrder"];
                    gridView.Columns.Add(column);
                }
            }
        }

        private void ChkPreviewCheckedChanged(object sender, EventArgs e)
        {
            // Turning preview off just hides the panes; the template is loaded only when it is
            // turned on.
            ShowPreview = chkPreview.Checked;

            if (!ShowPreview)
            {
                return;
            }

            if (setting.ReportTemplateType == ReportTemplateType.Simple)
            {
                // The functional id fills the {0} placeholder, and the query reads uncommitted
                // data. If no active mapping exists, a message is shown and the viewer is not
                // refreshed.
                IgnoreCaseHashtable hashMapping = DbSelvirio.ExecuteDbRecord(
                    "Select FSchemaID,FRowID From T_ReportTemplate_SchemaMapping Where FIsActive = 1 And FFunctionalID = '{0}'",
                    System.Data.IsolationLevel.ReadUncommitted,
                    this.CurrentFunctionalInfo.Id);
                if (hashMapping == null)
                {
                    LtMessageBox.MessageInfo(Properties.Resources.BarcodeDocument_UnBindingCommonTemplateFields);
                    return;
                }
                Guid schemaId = (Guid)hashMapping["FRowID"];
                Guid functionalId = (Guid)hashMapping["FSchemaID"];
                previewFrame.UpdateTemplateExplorer(this.CurrentFunctionalInfo.Caption, functionalId, schemaId, MasterSource,
                                                    gvMaster);
            }
            else
            {
                // Other template types are looked up by the functional id directly, with no schema
                // mapping.
                previewFrame.UpdateTemplateExplorer(CurrentFunctionalInfo.Caption, CurrentFunctionalInfo.Id, MasterSource,
                                                    gvMaster, null);
            }
            // Refreshed after the explorer has its template, so it renders the current grid
            // selection.
            previewFrame.UpdateTemplateViewer();
        }

        public virtual void OnInitializationBarcodeDataSources()
        {
        }

        /// <summary>
        /// In View status, only grids bound to a SmartSource are changed, and only columns with a
        /// matching field in CurrentTable. Numeric fields get a spin editor. Float, double and
        /// decimal show three decimals (2.5 → 2.500), while int and long show none. Short gets the
        /// spin editor but keeps its default format.
        /// </summary>
        public override void OnUpdateGridColumnStatus(UpdateStatus updateStatus, bool editModeValue, GridColumn column)
        {
            base.OnUpdateGridColumnStatus(updateStatus, editModeValue, column);

            if (updateStatus == UpdateStatus.View)
            {
                if (!(column.View.GridControl.DataSource is SmartSource))
                {
                    return;
                }
                SmartSource source = (SmartSource)column.View.GridControl.DataSource;
                DataColumn dataColumn = source.CurrentTable.Columns[column.FieldName];
                if (dataColumn == null)
                {
                    return;
                }
                if (dataColumn.DataType == typeof(float)
                    || dataColumn.DataType == typeof(double)
                    || dataColumn.DataType == typeof(decimal)
                    || dataColumn.DataType == typeof(short)
                    || dataColumn.DataType == typeof(int)
                    || dataColumn.DataType == typeof(long)
                    || dataColumn.DataType == typeof(float))
                {
                    RepositoryItemSpinEdit spinEdit = new RepositoryItemSpinEdit();
                    column.ColumnEdit = spinEdit;
                }
                if (dataColumn.DataType == typeof(float)
                    || dataColumn.DataType == typeof(float)
                    || dataColumn.DataType == typeof(double)
                    || dataColumn.DataType == typeof(decimal))
                {
                    // RealColumnEdit is the spin editor assigned just above, so the format is set
                    // on it.
                    column.RealColumnEdit.DisplayFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.DisplayFormat.FormatString = "F3";
                    column.RealColumnEdit.EditFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.EditFormat.FormatString = "F3";
                }
                if (dataColumn.DataType == typeof(int)
                    || dataColumn.DataType == typeof(long))
                {
                    column.RealColumnEdit.DisplayFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.DisplayFormat.FormatString = "F0";
                    column.RealColumnEdit.EditFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.EditFormat.FormatString = "F0";
                }
            }
        }

        private void OnSetRuleMapping(object sender, ActionEventArgs e)
        {
            // Every column of the current table is passed, whether or not the grid shows it. The
            // dialog's result is not read.
            IList<DataColumn> maintableColumns = new List<DataColumn>();
            foreach (DataColumn column in MasterSource.CurrentTable.Columns)
            {
                maintableColumns.Add(column);
            }

            CodeRuleMappingForm frm = new CodeRuleMappingForm(CurrentFunctionalInfo.Id, maintableColumns);
            frm.ShowDialog();
        }

        private void OnAppendBarcode(object sender, ActionEventArgs e)
        {
            // Takes a snapshot of the existing FRowIDs so that rows added by the dialog can be
            // picked out later. Each FRowID must be a non-null Guid, or the cast throws.
            List<Guid> exists = new List<Guid>();
            if (MasterSource.CurrentTable.Columns["FRowID"] != null)
            {
                foreach (DataRowView row in MasterSource.CurrentView)
                {
                    exists.Add((Guid) row["FRowID"]);
                }
            }

            SerialConfigForm frm = new SerialConfigForm();
            try
            {
                // The dialog gets its context only through these named entries; the key names,
                // including "InstnaceNumber", are used exactly as written.
                frm.Properties["InstnaceNumber"] = InstnaceNumber;
                frm.Properties["CommHelper"] = CommHelper;
                frm.Properties["InstanceAccess"] = InstanceAccess;
                frm.Properties["CurrentAuthInfo"] = CurrentAuthInfo;
                frm.Properties["BarcodeService"] = BarcodeService;
                frm.Properties["CurrentFunctionalInfo"] = CurrentFunctionalInfo;
                frm.Properties["MasterSource"] = MasterSource;
                frm.Properties["UserId"] = UserId;
                frm.Properties["Setting"] = Setting;
                frm.Properties["ImageCollection"] = imageCollection;
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    // Commits the dialog's changes. Resetting the filter to CurrentRows makes the
                    // view list every current row, new ones included.
                    MasterSource.AcceptChanges();
                    MasterSource.CurrentView.RowStateFilter = DataViewRowState.CurrentRows;
                    MasterGridView.BestFitColumns();

                    List<Guid> appends = new List<Guid>();
                    if (MasterSource.CurrentTable.Columns["FRowID"] != null)
                    foreach (DataRowView row in MasterSource.CurrentView)
                    {
                        bool bFind = false;
                        // A linear scan over the snapshot for each row: with 100 old rows and 5
                        // new, that is up to 500 comparisons.
                        foreach (Guid guid in exists)
                        {
                            if (object.Equals(row["FRowID"], guid))
                            {
                                bFind = true;
                                break;
                            }
                        }
                        if (!bFind)
                        {
                            appends.Add((Guid) row["FRowID"]);
                        }
                    }

                    List<int> rowHandles = new List<int>();
                    foreach (Guid guid in appends)
                    {
                        // Find gives the index in the source, and GetRowHandle maps it to the
                        // grid's row handle. Rows that are not found or have no valid handle are
                        // skipped.
                        int iFind = MasterSource.Find("FRowID", guid);
                        if (iFind >= 0)
                        {
                            int rowHandle = MasterGridView.GetRowHandle(iFind);
                            if (rowHandle >= 0)
                            {
                                rowHandles.Add(rowHandle);
                            }
                        }
                    }
                    
                    // The selection is replaced so that only the newly appended rows end up
                    // selected.
                    MasterGridView.ClearSelection();
                    foreach (var rowHandle in rowHandles)
                    {
                        MasterGridView.SelectRow(rowHandle);
                    }
                }
            }
            finally
            {
                // The dialog is disposed whether it returns OK, is cancelled or throws.
                if (frm != null)
                {
                    frm.Dispose();
                }
            }
        }

        private void SourceEventsRecordLoaded(object sender, SourceEventArgs e)
        {
            // Column widths are refitted after each load, because the values may be wider than
            // before.
            MasterGridView.BestFitColumns();
        }

        private void MasterSourceCurrentChanged(object sender, EventArgs e)
        {
            // A change of the current record rebuilds the container's UI for that record.
            FunctionalContainer.BuildCurrentUI();
        }

        private void MasterViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The preview is skipped while editing, while it is hidden or not yet created, and
            // while the source has suppressed its row or column events.
            if (EditMode)
            {
                return;
            }
            if (!ShowPreview)
            {
                return;
            }
            if (previewFrame == null)
            {
                return;
            }
            if (!MasterSource.CanRaiseColumnChangeEvent || !MasterSource.CanRaiseRowChangeEvent)
            {
                return;
            }
            previewFrame.UpdateTemplateViewer();
        }

        protected override void OnAllSourceRecordLoaded(object sender, SourceEventArgs e)
        {
            base.OnAllSourceRecordLoaded(sender, e);
            if (sender == MasterSource)
            {
                // 常用打印默认只打一张.
                foreach (DataRowView row in MasterSource.CurrentView)
                {
                    // Skipped for rows whose table has no _PrintCount column.
                    if (row.Row.Table.Columns.Contains("_PrintCount"))
                    {
                        row["_PrintCount"] = 1;
                        row.EndEdit();
                    }
                }
                // Accepted so that the defaults written here do not count as pending user changes.
                MasterSource.CurrentTable.AcceptChanges();
            }
        }
    }
}

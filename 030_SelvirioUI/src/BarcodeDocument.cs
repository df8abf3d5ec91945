// Written for the build from its callers (DynamicBarcodeForm, 031 PackageViewForm and its subclasses,
// BarcodeBuilderLoadAdapter): the base of the barcode documents. The list page shows the stored
// barcodes (StoreSource) with a property tab beside them; the card page queries the ERP source
// (QuerySource) and appends the selected rows to the store through the setting's column mappings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.UI.AdvancedQuery;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    public class BarcodeDocument : DocumentBase
    {
        public const string AppendBarcodeKey = "AppendBarcode";

        private IBarcodeService barcodeService;
        private BarcodeSetting setting;
        private ISingleDbAccess instanceAccess;
        private SearchPanel querySearchPanel;

        public BarcodeDocument()
        {
            InitializeComponent();
        }

        #region Properties

        [Browsable(false)]
        public IBarcodeService BarcodeService
        {
            get { return barcodeService ?? (barcodeService = ProxyFactory.ResolveProxy<IBarcodeService>()); }
        }

        /// <summary>
        /// The function's barcode setting for the logged-in ERP account, read on first use.
        /// </summary>
        [Browsable(false)]
        protected BarcodeSetting Setting
        {
            get { return setting ?? (setting = BarcodeService.GetBarcodeSetting(CurrentFunctionalInfo.Id, InstanceNumber)); }
            set { setting = value; }
        }

        [Browsable(false)]
        protected string InstanceNumber
        {
            get { return ((SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo).ErpAccountNumber; }
        }

        /// <summary>
        /// Data access of the logged-in ERP account (the query and the store go through it).
        /// </summary>
        [Browsable(false)]
        protected ISingleDbAccess InstanceAccess
        {
            get { return instanceAccess ?? (instanceAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(InstanceNumber)); }
        }

        [Browsable(false)]
        public SmartSource QuerySource { get; protected set; }

        [Browsable(false)]
        public SmartSource StoreSource { get; protected set; }

        /// <summary>The grid of the queried ERP rows (card page).</summary>
        [Browsable(false)]
        public GridView SourceQueryView { get; set; }

        /// <summary>The grid of the rows being appended to the store (card page).</summary>
        [Browsable(false)]
        public GridView StoreAppendView { get; set; }

        /// <summary>The grid of the stored barcodes (list page).</summary>
        [Browsable(false)]
        public GridView StoreQueryView { get; set; }

        #endregion

        #region Initialization

        /// <summary>
        /// Reads the setting again; subclasses build QuerySource and StoreSource after this.
        /// </summary>
        protected virtual void OnInitializationBarcodeDataSources()
        {
            setting = null;
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            OnInitializationBarcodeDataSources();

            QuerySource.InitializationSchema();
            StoreSource.InitializationSchema();
            if (MasterSource == null)
                MasterSource = StoreSource;
            AppendDataSource(QuerySource);
            AppendDataSource(StoreSource);

            searchPanel.DataSource = StoreSource;
            querySearchPanel.DataSource = QuerySource;
        }

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            MasterGridView = StoreQueryView;
            BindView(StoreQueryView, StoreSource, Setting.StoreInGridColumns);
            BindView(SourceQueryView, QuerySource, Setting.QueryInGridColumns);
            // The append grid shows only the rows added since the last save.
            BindView(StoreAppendView, new DataView(StoreSource.CurrentTable, null, null, DataViewRowState.Added), Setting.StoreInAppendColumns);
        }

        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            RegisterQuickSearchFields(Aliases(Setting.StoreSearchColumns));
            querySearchPanel.RegisterQuickSearchFields(Aliases(Setting.QuerySearchColumns));
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            actionGroups.Add(new ActionInfoGroup
            {
                new ActionInfo(AppendBarcodeKey, Resources.BarcodeDocument_AppendBarcode, Resources.Common_DocAppend, Shortcut.None, true)
            });
            CanModify = false;
            CanAppend = Setting.CanAppendBarcodes;
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler(AppendBarcodeKey, OnAppendBarcodeAction);
        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            if (actionInfo.Key == AppendBarcodeKey)
                return EditMode && TabControl.SelectedTabPage == tabPageCard && SourceQueryView.SelectedRowsCount > 0;
            return base.OnCanUseAction(actionInfo);
        }

        #endregion

        #region Actions

        /// <summary>
        /// Appending opens the query page; rows are added by the AppendBarcode action.
        /// </summary>
        public override void OnAppendAction(object sender, ActionEventArgs e)
        {
            EditMode = true;
            TabControl.SelectedTabPage = tabPageCard;
        }

        private void OnAppendBarcodeAction(object sender, ActionEventArgs e)
        {
            AppendBarcodes(SourceQueryView.GetSelectedRows());
        }

        /// <summary>
        /// Adds one store row per selected query row, copying the mapped columns; with
        /// "remove selected" checked the appended rows leave the query list.
        /// </summary>
        public void AppendBarcodes(int[] queryRowHandles)
        {
            var appended = new List<DataRow>();
            foreach (int handle in queryRowHandles)
            {
                var queryRow = SourceQueryView.GetDataRow(handle);
                if (queryRow == null) continue;

                DataRow storeRow = StoreSource.CurrentTable.NewRow();
                foreach (ColumnMapping mapping in Setting.ColumnMappings)
                    storeRow[mapping.StoreColumn.Alias] = queryRow[mapping.QueryColumn.Alias];
                StoreSource.CurrentTable.Rows.Add(storeRow);
                appended.Add(queryRow);
            }

            if (chkSelectedRemove.Checked)
                foreach (DataRow row in appended)
                    row.Delete();
            StoreAppendView.GridControl.RefreshDataSource();
        }

        public override void OnSaveAction(object sender, ActionEventArgs e)
        {
            base.OnSaveAction(sender, e);
            if (!EditMode)
            {
                TabControl.SelectedTabPage = tabPageGrid;
                StoreAppendView.GridControl.RefreshDataSource();
            }
        }

        #endregion

        private static string[] Aliases(List<IColumn> columns)
        {
            var aliases = new List<string>();
            foreach (IColumn column in columns)
                aliases.Add(column.Alias);
            return aliases.ToArray();
        }

        private static void BindView(GridView view, object dataSource, List<IColumn> columns)
        {
            view.GridControl.DataSource = dataSource;
            view.Columns.Clear();
            foreach (IColumn column in columns)
            {
                var gridColumn = new GridColumn
                {
                    FieldName = column.Alias,
                    Caption = column.Title,
                    Visible = true,
                    VisibleIndex = view.Columns.Count
                };
                gridColumn.OptionsColumn.AllowEdit = false;
                view.Columns.Add(gridColumn);
            }
            view.BestFitColumns();
        }

        #region Designer

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl1 = new SplitContainerControl();
            this.tabControlProperties = new XtraTabControl();
            this.splAppendCard = new SplitContainerControl();
            this.groupControl1 = new GroupControl();
            this.panelErp = new PanelControl();
            this.querySearchPanel = new SearchPanel();
            this.chkSelectedRemove = new CheckEdit();
            this.plStoreContainer = new PanelControl();
            this.gpStoreFill = new GroupControl();
            this.splStore = new SplitterControl();
            this.gpStoreRight = new GroupControl();
            this.imageCollection = new ImageCollection(this.components);
            this.SuspendLayout();

            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel2.Controls.Add(this.tabControlProperties);
            this.tabControlProperties.Dock = DockStyle.Fill;
            this.tabControlProperties.Name = "tabControlProperties";
            this.plGrid.Controls.Add(this.splitContainerControl1);

            this.splAppendCard.Dock = DockStyle.Fill;
            this.splAppendCard.Horizontal = false;
            this.splAppendCard.Name = "splAppendCard";
            this.splAppendCard.Panel1.Controls.Add(this.groupControl1);
            this.splAppendCard.Panel2.Controls.Add(this.plStoreContainer);
            this.plCard.Controls.Add(this.splAppendCard);

            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Text = "ERP";
            this.groupControl1.Controls.Add(this.panelErp);
            this.panelErp.Dock = DockStyle.Top;
            this.panelErp.Height = 34;
            this.panelErp.Name = "panelErp";
            this.panelErp.Controls.Add(this.querySearchPanel);
            this.panelErp.Controls.Add(this.chkSelectedRemove);
            this.querySearchPanel.Dock = DockStyle.Fill;
            this.chkSelectedRemove.Dock = DockStyle.Right;
            this.chkSelectedRemove.Name = "chkSelectedRemove";
            this.chkSelectedRemove.Properties.Caption = "Remove appended";
            this.chkSelectedRemove.Checked = true;

            this.plStoreContainer.Dock = DockStyle.Fill;
            this.plStoreContainer.Name = "plStoreContainer";
            this.plStoreContainer.Controls.Add(this.gpStoreFill);
            this.plStoreContainer.Controls.Add(this.splStore);
            this.plStoreContainer.Controls.Add(this.gpStoreRight);
            this.gpStoreFill.Dock = DockStyle.Fill;
            this.gpStoreFill.Name = "gpStoreFill";
            this.gpStoreFill.Text = Resources.BarcodeDocument_AppendBarcode;
            this.splStore.Dock = DockStyle.Right;
            this.splStore.Name = "splStore";
            this.gpStoreRight.Dock = DockStyle.Right;
            this.gpStoreRight.Name = "gpStoreRight";
            this.gpStoreRight.Text = Resources.BarcodeDocument_PropertiesModifyGroup;

            this.Name = "BarcodeDocument";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private IContainer components;
        protected SplitContainerControl splitContainerControl1;
        protected XtraTabControl tabControlProperties;
        protected SplitContainerControl splAppendCard;
        protected GroupControl groupControl1;
        protected PanelControl panelErp;
        protected CheckEdit chkSelectedRemove;
        protected PanelControl plStoreContainer;
        protected GroupControl gpStoreFill;
        protected SplitterControl splStore;
        protected GroupControl gpStoreRight;
        protected ImageCollection imageCollection;

        #endregion
    }
}

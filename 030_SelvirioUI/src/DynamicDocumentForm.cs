/*
 * A DevExpress WinForms document form that builds its master grid, child grids, card layout and
 * quick-search fields at run time from a DynamicSetting fetched through the barcode service for
 * the current functional entry and ERP account number. The data-source step creates MasterSource
 * and initializes its schema, and the grid step builds the grids from Setting and that source.
 * OnInitialization then binds MasterSource to the search panel, layout control and error provider,
 * and uses MasterGridView, so it must run after both of those steps. Helper objects are created
 * lazily and cached in fields on first read. An optional print-preview panel, toggled by a check
 * box, renders master rows through a report template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;

namespace Selvirio.UI
{
    public class DynamicDocumentForm : DocumentBase
    {
        /// <summary>
        /// Created on first read of CommHelper and used only to get the localized captions of query
        /// and data-source records.
        /// </summary>
        private IHelper commHelper;

        /// <summary>
        /// Readonly; its DataSource is pointed at MasterSource once that source exists.
        /// </summary>
        private readonly DXErrorProvider querySourceError = new DXErrorProvider();

        private ISingleDbAccess instanceAccess;

        private IBarcodeService barcodeService;

        /// <summary>
        /// Null until Setting is first read, which then fetches and caches it.
        /// </summary>
        private DynamicSetting setting;

        private string instanceNumber;

        /// <summary>
        /// Starts true, but the constructor immediately sets ShowPreview to false, so a new form
        /// has its preview hidden.
        /// </summary>
        private bool showPreview = true;

        private PreviewFrame previewFrame;

        private SmartSourceBuilder smartSourceBuilder;

        private DataLayoutBuilder dataLayoutBuilder;

        /// <summary>
        /// Holds the main views of the child grids built by InitializationUserInterface, so that
        /// SourceEventsRecordLoaded can best-fit them; it is cleared at the start of every rebuild.
        /// </summary>
        private readonly List<GridView> childViews = new List<GridView>();

        public bool CanRaiseMasterGridRowChangedEvent { get; set; }

        #region 属性

        [Browsable(false)]
        private IHelper CommHelper
        {
            get { return commHelper ?? (commHelper = new Helper()); }
        }

        [Browsable(false)]
        protected DynamicSetting Setting
        {
            // Fetched once with the functional id and the account number. Assigning null through
            // the setter makes the next read fetch it again.
            get { return setting ?? (setting = BarcodeService.GetDynamicSetting(CurrentFunctionalInfo.Id, InstnaceNumber)); }
            set { setting = value; }
        }

        [Browsable(false)]
        public DXErrorProvider QuerySourceError
        {
            get { return querySourceError; }
        }

        [Browsable(false)]
        private string InstnaceNumber
        {
            get
            {
                // Read from the Passport's auth info in GlobalObject. An empty account number is
                // not cached, so every read looks it up again.
                if (string.IsNullOrEmpty(instanceNumber))
                {
                    var passport = (Passport)GlobalObject["Passport"];
                    var authInfo = (SelvirioAuthInfo)passport.AuthInfo;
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

                // The proxy is resolved with the account number, so the database access is tied to
                // that account's instance.
                instanceAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(InstnaceNumber);
                return instanceAccess;
            }
        }

        /// <summary>
        /// 是否显示打印预览
        /// </summary>
        public bool ShowPreview
        {
            get
            {
                return showPreview;
            }
            set
            {
                // The chained assignments set Enabled and Visible to the same value for both the
                // splitter and the panel.
                splPreview.Enabled = splPreview.Visible = value;
                panPreview.Enabled = panPreview.Visible = value;

                // The frame is created only on the first enable. Turning the preview off hides it
                // but keeps it, and a later enable reuses it.
                if (value && previewFrame == null)
                {
                    previewFrame = new PreviewFrame
                    {
                        Dock = DockStyle.Fill,
                        Parent = panPreview
                    };
                }
                showPreview = value;
            }
        }

        [Browsable(false)]
        public SelvirioAuthInfo CurrentAuthInfo
        {
            get
            {
                return (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo;
            }
        }

        [Browsable(false)]
        public SmartSourceBuilder SmartSourceBuilder
        {
            get
            {
                return smartSourceBuilder ?? (smartSourceBuilder = new SmartSourceBuilder());
            }
        }

        [Browsable(false)]
        public DataLayoutBuilder DataLayoutBuilder
        {
            get
            {
                if (dataLayoutBuilder != null)
                {
                    return dataLayoutBuilder;
                }

                // MasterSource is captured at first read, so this getter must not be read before
                // OnInitializationDataSources has assigned MasterSource.
                dataLayoutBuilder = new DataLayoutBuilder
                {
                    LayoutSetting =
                    {
                        LayoutControl = dataLayoutControl,
                        LayoutGroup = layoutControlGroup,
                        SmartSource = MasterSource
                    }
                };
                return dataLayoutBuilder;
            }
        }

        [Browsable(false)]
        public IBarcodeService BarcodeService
        {
            get
            {
                return barcodeService ?? (barcodeService = ProxyFactory.ResolveProxy<IBarcodeService>());
            }
        }
        #endregion

        #region 构造函数

        public DynamicDocumentForm()
        {
            // Must run first, because the image collection and the preview controls used below are
            // created there.
            InitializeComponent();

            // Images are stored under keys; GetImageIndex later resolves "Status1" and "Status2"
            // for the status combo box.
            imageCollection.AddImage(Properties.Resources.Simg_TemplateMapping, "TemplateMapping");
            imageCollection.AddImage(Properties.Resources.Simg_CodeRule, "CodeRuleMapping");

            imageCollection.AddImage(Properties.Resources.Simg_Status2, "Status1");
            imageCollection.AddImage(Properties.Resources.Simg_Status3, "Status2");

            ShowPreview = false;
        }
        #endregion

        #region 初始化方法

        protected override void OnInitialization()
        {
            base.OnInitialization();

            // All three flags are cleared, so the base form offers no append, delete or modify
            // actions.
            CanAppend = false;
            CanDelete = false;
            CanModify = false;

            if (MasterSource != null)
            {
                searchPanel.DataSource = MasterSource;
                dataLayoutControl.DataSource = MasterSource;
                querySourceError.DataSource = MasterSource;
                dataLayoutControl.DataSource = MasterSource;

                // When a layout record exists, the saved layout is loaded from its binary stream.
                // A missing FLayoutStream value yields an empty stream.
                IgnoreCaseHashtable LayoutRecord = Setting.LayoutRecord;
                if (LayoutRecord != null)
                {
                    DataLayoutBuilder.LayoutSetting.IsXml = false;
                    DataLayoutBuilder.LayoutSetting.LayoutStream = new MemoryStream(LayoutRecord["FLayoutStream"] as byte[] ?? new byte[0]);
                    DataLayoutBuilder.LayoutSetting.EditTypeString = LayoutRecord["FBaseEditType"].ToString();
                }

                // Runs whether or not a saved layout record was found.
                DataLayoutBuilder.BuildDataLayout();
            }

            // Called directly with null arguments, which the handler ignores, to best-fit all
            // columns once the grids exist.
            SourceEventsRecordLoaded(null, null);
            //数据准备完成

            //设置触发事件
            CanRaiseMasterGridRowChangedEvent = true;
            // Subscribed last, so preview refreshes start only after setup is finished.
            MasterGridView.SelectionChanged += MasterViewSelectionChanged;
        }

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            // Builds the master and child grids; it needs MasterSource from the data-source step.
            InitializationUserInterface();
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            // RecordSetting is assigned before CreateSmartSource, which receives it along with the
            // parent source's FRowID and the account number.
            SmartSourceBuilder.RecordSetting = Setting.SmartSourceSetting;
            MasterSource = SmartSourceBuilder.CreateSmartSource((Guid)SmartSourceBuilder.RecordSetting.ParentSource["FRowID"], SmartSourceBuilder.RecordSetting, InstnaceNumber);

            // DbAccess is assigned before InitializationSchema, so the schema is read through the
            // account's instance connection.
            MasterSource.DbAccess = InstanceAccess;
            MasterSource.InitializationSchema();

            // A current-row change rebuilds the container UI; a record load best-fits the grid
            // columns.
            MasterSource.CurrentChanged += MasterSourceCurrentChanged;
            MasterSource.SourceEvents.RecordLoaded += SourceEventsRecordLoaded;

            querySourceError.DataSource = MasterSource;
        }
        #endregion

        /// <summary>
        /// Returns -1 when no image has that key; otherwise returns the image's position in the
        /// collection.
        /// </summary>
        protected int GetImageIndex(string key)
        {
            if (imageCollection.Images[key] == null) return -1;
            return imageCollection.Images.IndexOf(imageCollection.Images[key]);
        }

        /// <summary>
        /// Status values 0, 1 and DBNull all show the Status1 caption and image; 99 shows the
        /// Status2 caption and image.
        /// </summary>
        private void InitFStatusDescription(RepositoryItemImageComboBox comboBox)
        {
            comboBox.Items.Add(new ImageComboBoxItem(Properties.Resources.BarcodeDocument_Status1, 0, GetImageIndex("Status1")));
            comboBox.Items.Add(new ImageComboBoxItem(Properties.Resources.BarcodeDocument_Status1, 1, GetImageIndex("Status1")));
            comboBox.Items.Add(new ImageComboBoxItem(Properties.Resources.BarcodeDocument_Status1, DBNull.Value, GetImageIndex("Status1")));
            comboBox.Items.Add(new ImageComboBoxItem(Properties.Resources.BarcodeDocument_Status2, 99, GetImageIndex("Status2")));
        }

        /// <summary>
        /// Applies only in the Prepare phase and only to the master view. It makes sure an FStatus
        /// column, when the table has one, appears as a read-only image combo.
        /// </summary>
        public override void OnUpdateGridViewStatus(UpdateStatus updateStatus, bool editModeValue, BaseView view)
        {
            base.OnUpdateGridViewStatus(updateStatus, editModeValue, view);

            if (updateStatus == UpdateStatus.Prepare && view == MasterGridView)
            {
                DataColumn column = MasterSource.CurrentTable.Columns["FStatus"];
                if (column != null)
                {
                    // When the grid has no column for FStatus, one is created and inserted as the
                    // first, visible column.
                    GridColumn access = MasterGridView.Columns[column.ColumnName];
                    if (access == null)
                    {
                        access = new GridColumn
                        {
                            FieldName = column.ColumnName,
                            Caption = column.Caption,
                            VisibleIndex = 0,
                            Visible = true
                        };
                        MasterGridView.Columns.Insert(0, access);
                    }
                    if (access != null)
                    {
                        // A new image combo repository item is created on each Prepare pass and
                        // uses the form's image collection.
                        var repositoryItemImageComboBox = new RepositoryItemImageComboBox
                        {
                            SmallImages = imageCollection
                        };
                        InitFStatusDescription(repositoryItemImageComboBox);
                        access.ColumnEdit = repositoryItemImageComboBox;
                        access.OptionsColumn.AllowEdit = false;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化表格形式的用户界面。
        /// </summary>
        public void InitializationUserInterface()
        {
            // Both the child panel and childViews are cleared first, so calling this again does
            // not stack duplicate grids.
            panChilds.Controls.Clear();
            childViews.Clear();
            // With no ParentQuery in Setting, nothing is built: no master grid and no child panel
            // changes.
            IgnoreCaseHashtable parent = Setting.ParentQuery;
            if (parent != null)
            {
                //创建表头
                List<IgnoreCaseHashtable> childs = Setting.GetChildQuerys((Guid)parent["FRowID"]);

                MasterGridView = (GridView)BuildGridControl(MasterSource).MainView;
                plGrid.Controls.Add(MasterGridControl);

                if (childs != null && childs.Count > 0)
                {
                    XtraTabControl childTabControl = null;
                    GroupControl childGroupControl = null;
                    // More than one child query gives a tab control with one page per child.
                    // Exactly one gives a group control captioned with that child query's local
                    // name.
                    if (childs.Count > 1)
                        childTabControl = new XtraTabControl { Dock = DockStyle.Fill };
                    else
                        childGroupControl = new GroupControl { Text = CommHelper.GetLocalName(childs[0]), Dock = DockStyle.Fill };

                    if (childTabControl != null)
                        panChilds.Controls.Add(childTabControl);
                    else
                        panChilds.Controls.Add(childGroupControl);

                    splChilds.Visible = splChilds.Enabled = true;
                    panChilds.Visible = panChilds.Enabled = true;

                    foreach (var child in childs)
                    {
                        // Child queries whose FSmartSourceID is DBNull are skipped, so there can
                        // be fewer tabs than child queries.
                        if (child["FSmartSourceID"] != DBNull.Value)
                        {
                            SmartSource currentSource = SmartSourceBuilder.FindSource((Guid)child["FSmartSourceID"]);
                            IgnoreCaseHashtable dataSourceRecord = SmartSourceBuilder[currentSource];

                            GridControl gridControl = BuildGridControl(currentSource);
                            childViews.Add((GridView)gridControl.MainView);
                            if (childTabControl != null)
                            {
                                // Tab captions come from the data-source record, while the
                                // single-child group caption comes from the child query record.
                                var xtraTabPage = new XtraTabPage { Text = CommHelper.GetLocalName(dataSourceRecord) };
                                xtraTabPage.Controls.Add(gridControl);
                                childTabControl.TabPages.Add(xtraTabPage);
                            }
                            else
                            {
                                childGroupControl.Controls.Add(gridControl);
                            }
                        }
                    }
                }
                else
                {
                    // With no child queries, the splitter and child panel are hidden so the card
                    // layout fills the page.
                    splChilds.Visible = splChilds.Enabled = false;
                    panChilds.Visible = panChilds.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 初始化查询字段的自动提示。
        /// </summary>
        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();

            List<string> searchColumns = new List<string>();

            // A column is registered only when FIsSearchColumn is boxed true and FAlias is a
            // string. Null or DBNull values skip the column.
            List<IgnoreCaseHashtable> infoList = Setting.GetParentSearchColumns();
            foreach (var info in infoList)
            {
                if (object.Equals(info["FIsSearchColumn"], true) && info["FAlias"] is string)
                {
                    searchColumns.Add(info["FAlias"].ToString());
                }
            }

            RegisterQuickSearchFields(searchColumns.ToArray());
            searchColumns.Clear();
        }

        /// <summary>
        /// 创建表格界面
        /// </summary>
        private GridControl BuildGridControl(SmartSource dataSource)
        {
            // The grid is bound to the source before its view is built, because GetQueryByGridView
            // finds the query through the grid's DataSource.
            var tempGridControl = new GridControl { Dock = DockStyle.Fill };
            tempGridControl.DataSource = dataSource;

            var gridView = new GridView { GridControl = tempGridControl };
            tempGridControl.MainView = gridView;
            tempGridControl.ViewCollection.Add(gridView);

            // Option and column changes are bracketed by BeginUpdate and EndUpdate so the view
            // repaints once.
            gridView.BeginUpdate();
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsPrint.AutoWidth = true;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.BorderStyle = BorderStyles.NoBorder;

            IgnoreCaseHashtable query = GetQueryByGridView(gridView);
            List<IgnoreCaseHashtable> displayColumns = Setting.GetColumns((Guid)query["FRowID"]);
            foreach (var d in displayColumns)
            {
                GridColumn columnExt = new GridColumn
                {
                    Caption = CommHelper.GetLocalName(d),
                    FieldName = d["FAlias"].ToString()
                };
                columnExt.OptionsColumn.ReadOnly = true;
                // A column is visible only when FIsDisplayColumn is non-null and true.
                columnExt.Visible = d["FIsDisplayColumn"] != DBNull.Value && (bool)d["FIsDisplayColumn"];
                // FDisplayOrder 3 gives index 3. A DBNull order gives 1000, which places the
                // column after the ordered ones. A hidden column gets -1.
                columnExt.VisibleIndex = columnExt.Visible ? d["FDisplayOrder"] == DBNull.Value ? 1000 : (int)d["FDisplayOrder"] : -1;
                gridView.Columns.Add(columnExt);
            }

            gridView.EndUpdate();
            return tempGridControl;
        }

        /// <summary>
        /// Shows or hides the preview and, when it is shown, loads the report template into the
        /// preview frame.
        /// </summary>
        private void ChkPreviewCheckedChanged(object sender, EventArgs e)
        {
            ShowPreview = chkPreview.Checked;

            if (!ShowPreview)
            {
                return;
            }

            //绑定替换关系     

            if (setting.ReportTemplateType == ReportTemplateType.Normal)
            {
                // For Normal templates, the active schema mapping for this functional id is read.
                // With no row, a message is shown and the panel stays visible but unloaded.
                var result = DbSelvirio.ExecuteDbRecord("Select FSchemaID,FRowID From T_ReportTemplate_SchemaMapping Where FIsActive = 1 And FFunctionalID = '{0}'", IsolationLevel.ReadUncommitted, CurrentFunctionalInfo.Id);
                if (result == null)
                {
                    LtMessageBox.MessageInfo(Properties.Resources.BarcodeDocument_UnBindingCommonTemplateFields);
                    return;
                }

                // The mapping row's FRowID identifies the template and FSchemaID gives its edit
                // type.
                Guid templateId = (Guid)result["FRowID"];
                Guid templateEditType = (Guid)result["FSchemaID"];

                previewFrame.UpdateTemplateExplorer(CurrentFunctionalInfo.Caption, templateEditType, templateId, MasterSource, MasterGridView);
            }
            else
            {
                // Other template types are opened by functional id, with no schema mapping lookup.
                previewFrame.UpdateTemplateExplorer(CurrentFunctionalInfo.Caption, CurrentFunctionalInfo.Id, MasterSource, MasterGridView, null);
            }
            // The viewer is refreshed after the explorer has been given its template.
            previewFrame.UpdateTemplateViewer();
        }


        /// <summary>
        /// Runs in the Prepare phase for columns of any grid bound to a SmartSource, including
        /// child grids. It sets editors and decimal formats from the backing DataColumn type.
        /// </summary>
        public override void OnUpdateGridColumnStatus(UpdateStatus updateStatus, bool editModeValue, GridColumn column)
        {
            base.OnUpdateGridColumnStatus(updateStatus, editModeValue, column);

            if (updateStatus == UpdateStatus.Prepare && (column.View.GridControl.DataSource as SmartSource) != null)
            {
                SmartSource source = (SmartSource)column.View.GridControl.DataSource;

                DataColumn sourceCloum = source.CurrentTable.Columns[column.FieldName];
                // Columns with no matching DataColumn in the current table are left unchanged.
                if (sourceCloum == null)
                {
                    return;
                }

                //以下控制小数位数
                if (sourceCloum.DataType == typeof(float)
                    || sourceCloum.DataType == typeof(double)
                    || sourceCloum.DataType == typeof(decimal)
                    || sourceCloum.DataType == typeof(short)
                    || sourceCloum.DataType == typeof(int)
                    || sourceCloum.DataType == typeof(long)
                    || sourceCloum.DataType == typeof(float))
                {
                    // Each listed numeric type gets a spin editor, which RealColumnEdit then
                    // returns for the formatting below.
                    RepositoryItemSpinEdit spinEdit = new RepositoryItemSpinEdit();
                    column.ColumnEdit = spinEdit;
                }

                // Floating types show three decimals, so a decimal 2.5 displays as 2.500. Only int
                // and long get F0, so 42 stays 42. A short column gets the spin editor but no
                // format.
                if (sourceCloum.DataType == typeof(float) || sourceCloum.DataType == typeof(float)
                    || sourceCloum.DataType == typeof(double) || sourceCloum.DataType == typeof(decimal))
                {
                    column.RealColumnEdit.DisplayFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.DisplayFormat.FormatString = "F3";
                    column.RealColumnEdit.EditFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.EditFormat.FormatString = "F3";
                }

                if (sourceCloum.DataType == typeof(int) || sourceCloum.DataType == typeof(long))
                {
                    column.RealColumnEdit.DisplayFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.DisplayFormat.FormatString = "F0";
                    column.RealColumnEdit.EditFormat.FormatType = FormatType.Numeric;
                    column.RealColumnEdit.EditFormat.FormatString = "F0";
                }
            }
        }

        /// <summary>
        /// The arguments are not used, which lets OnInitialization call this with nulls.
        /// </summary>
        private void SourceEventsRecordLoaded(object sender, SourceEventArgs e)
        {
            MasterGridView.BestFitColumns();

            foreach (GridView current in childViews)
            {
                current.BestFitColumns();
            }
        }

        private void MasterSourceCurrentChanged(object sender, EventArgs e)
        {
            // Every change of the master source's current row rebuilds the container UI.
            FunctionalContainer.BuildCurrentUI();
        }

        /// <summary>
        /// The preview is refreshed only outside edit mode, with the preview shown and its frame
        /// created, and while the master source has both row and column change events enabled.
        /// </summary>
        private void MasterViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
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

            if (MasterSource.CanRaiseColumnChangeEvent &&
                MasterSource.CanRaiseRowChangeEvent)
            {
                previewFrame.UpdateTemplateViewer();
            }
        }

        private void plCard_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the child panel at half the card height; for example, a 400-pixel card gives a
            // 200-pixel child panel.
            panChilds.Height = plCard.Height / 2;
        }

        /// <summary>
        /// Returns null when the grid is not bound to a SmartSource or the builder has no record
        /// for it. Otherwise it finds the query through that record's FRowID.
        /// </summary>
        private IgnoreCaseHashtable GetQueryByGridView(GridView gridView)
        {
            if (Setting.QueryRecords.Count < 0)
            {
                return null;
            }

            var gridControl = gridView.GridControl.DataSource as SmartSource;

            if (gridControl == null)
            {
                return null;
            }

            var sourceQueryRecord = SmartSourceBuilder[gridControl];
            if (sourceQueryRecord != null)
            {
                return Setting.GetQueryBySmartSourceId((Guid)sourceQueryRecord["FRowID"]);
            }
            return null;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicDocumentForm));
            this.groupTop = new DevExpress.XtraEditors.GroupControl();
            this.dataLayoutControl = new DevExpress.XtraDataLayout.DataLayoutControl();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.panChilds = new DevExpress.XtraEditors.PanelControl();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.chkPreview = new DevExpress.XtraEditors.CheckEdit();
            this.splPreview = new DevExpress.XtraEditors.SplitterControl();
            this.panPreview = new DevExpress.XtraEditors.PanelControl();
            this.panChkPreview = new DevExpress.XtraEditors.PanelControl();
            this.splChilds = new DevExpress.XtraEditors.SplitterControl();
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
            ((System.ComponentModel.ISupportInitialize)(this.groupTop)).BeginInit();
            this.groupTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panChilds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panChkPreview)).BeginInit();
            this.panChkPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.panChkPreview);
            this.plTop.Controls.SetChildIndex(this.panChkPreview, 0);
            this.plTop.Controls.SetChildIndex(this.searchPanel, 0);
            // 
            // searchPanel
            // 
            this.searchPanel.Size = new System.Drawing.Size(629, 29);
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.groupTop);
            this.plCard.Controls.Add(this.splChilds);
            this.plCard.Controls.Add(this.panChilds);
            this.plCard.SizeChanged += new System.EventHandler(this.plCard_SizeChanged);
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.splPreview);
            this.plGrid.Controls.Add(this.panPreview);
            // 
            // groupTop
            // 
            this.groupTop.Controls.Add(this.dataLayoutControl);
            this.groupTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupTop.Location = new System.Drawing.Point(2, 2);
            this.groupTop.Name = "groupTop";
            this.groupTop.Size = new System.Drawing.Size(709, 241);
            this.groupTop.TabIndex = 0;
            this.groupTop.Text = "详细属性";
            // 
            // dataLayoutControl
            // 
            this.dataLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLayoutControl.Location = new System.Drawing.Point(2, 23);
            this.dataLayoutControl.Name = "dataLayoutControl";
            this.dataLayoutControl.Root = this.layoutControlGroup;
            this.dataLayoutControl.Size = new System.Drawing.Size(705, 216);
            this.dataLayoutControl.TabIndex = 4;
            this.dataLayoutControl.Text = "dataLayoutControl1";
            // 
            // layoutControlGroup
            // 
            this.layoutControlGroup.CustomizationFormText = "dataLayoutControl";
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "layoutControlGroup";
            this.layoutControlGroup.Size = new System.Drawing.Size(705, 216);
            this.layoutControlGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.Text = "layoutControlGroup";
            this.layoutControlGroup.TextVisible = false;
            // 
            // panChilds
            // 
            this.panChilds.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panChilds.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panChilds.Location = new System.Drawing.Point(2, 249);
            this.panChilds.Name = "panChilds";
            this.panChilds.Size = new System.Drawing.Size(709, 146);
            this.panChilds.TabIndex = 1;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // chkPreview
            // 
            this.chkPreview.Location = new System.Drawing.Point(4, 5);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Properties.Caption = "打印预览";
            this.chkPreview.Size = new System.Drawing.Size(75, 19);
            this.chkPreview.TabIndex = 1;
            this.chkPreview.CheckedChanged += new System.EventHandler(this.ChkPreviewCheckedChanged);
            // 
            // splPreview
            // 
            this.splPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.splPreview.Location = new System.Drawing.Point(507, 0);
            this.splPreview.Name = "splPreview";
            this.splPreview.Size = new System.Drawing.Size(6, 397);
            this.splPreview.TabIndex = 5;
            this.splPreview.TabStop = false;
            // 
            // panPreview
            // 
            this.panPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.panPreview.Location = new System.Drawing.Point(513, 0);
            this.panPreview.Name = "panPreview";
            this.panPreview.Size = new System.Drawing.Size(200, 397);
            this.panPreview.TabIndex = 6;
            // 
            // panChkPreview
            // 
            this.panChkPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panChkPreview.Controls.Add(this.chkPreview);
            this.panChkPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.panChkPreview.Location = new System.Drawing.Point(631, 2);
            this.panChkPreview.Name = "panChkPreview";
            this.panChkPreview.Size = new System.Drawing.Size(82, 29);
            this.panChkPreview.TabIndex = 1;
            // 
            // splChilds
            // 
            this.splChilds.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splChilds.Location = new System.Drawing.Point(2, 243);
            this.splChilds.Name = "splChilds";
            this.splChilds.Size = new System.Drawing.Size(709, 6);
            this.splChilds.TabIndex = 2;
            this.splChilds.TabStop = false;
            // 
            // DynamicDocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "DynamicDocumentForm";
            this.Text = "DynamicDocumentForm";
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
            ((System.ComponentModel.ISupportInitialize)(this.groupTop)).EndInit();
            this.groupTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panChilds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panChkPreview)).EndInit();
            this.panChkPreview.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;

        public GroupControl groupTop;
        /// <summary>
        /// Cleared and refilled by InitializationUserInterface and resized to half the card height
        /// whenever plCard changes size.
        /// </summary>
        protected internal PanelControl panChilds;

        /// <summary>
        /// Holds the designer-loaded images plus the four keyed images added in the constructor.
        /// </summary>
        public DevExpress.Utils.ImageCollection imageCollection;


        private CheckEdit chkPreview;
        private SplitterControl splPreview;
        private PanelControl panPreview;
        private PanelControl panChkPreview;
        private DevExpress.XtraDataLayout.DataLayoutControl dataLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private SplitterControl splChilds;
        #endregion
    }
}

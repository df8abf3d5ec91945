/*
 * Shows a configured report as a read-only grid with an optional side panel for print preview.
 * OnInitialization loads the report setting first, then builds the action bar, registers handlers
 * and creates grid columns from the setting's column records. The search action opens a parameter
 * dialog, runs the report script and merges the result into masterTable, which the grid is bound
 * to. Each selection change copies the selected rows into previewTable, whose columns are named
 * after the master columns' captions. PreviewSet wraps that table for both the preview frame and
 * the print dialog, and EditMode blocks navigation, printing, closing and selection copying.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    public partial class DynamicReportForm: MdiChildForm
    {
        /// <summary>
        /// Created once and never replaced; the setters merge into it, so the grid binding and any
        /// other holder of the reference keep seeing the same table.
        /// </summary>
        private readonly DataTable masterTable = new DataTable();
        private readonly DataSet previewSet = new DataSet();
        /// <summary>
        /// Filled from the grid selection; its schema is copied lazily from masterTable by the
        /// PreviewTable getter.
        /// </summary>
        private readonly DataTable previewTable = new DataTable();
        private IHelper commHelper;
        private bool editMode;
        private ISingleDbAccess instanceAccess;
        private Selvirio.Business.IBarcodeService barcodeService;
        private DynamicReportSetting setting;
        private string instanceNumber;
        /// <summary>
        /// Starts true, but the constructor assigns false through the property, which also hides
        /// the panel and splitter.
        /// </summary>
        private bool showPreview = true;
        /// <summary>
        /// Created only on the first switch to showing the preview and null until then, so callers
        /// check it before use.
        /// </summary>
        private PreviewFrame previewFrame;

        /// <summary>
        ///   无参构造函数
        /// </summary>
        public DynamicReportForm()
        {
            InitializeComponent();       
            // Images are added after InitializeComponent because the collection is created there;
            // the collection is later passed to the report configuration dialog. ErrorColumn and
            // ErrorParam get the same image.
            imageCollection.AddImage(Resources.Simg_TemplateMapping, "TemplateMapping");
            imageCollection.AddImage(Resources.Simg_CodeRule, "CodeRuleMapping");
            imageCollection.AddImage(Resources.Simg_Status2, "Status1");
            imageCollection.AddImage(Resources.Simg_Status3, "Status2");
            imageCollection.AddImage(Resources.Simg_Report, "Report");
            imageCollection.AddImage(Resources.Common_FunctionalNode, "Group");
            imageCollection.AddImage(Resources.Simg_Column, "Column");
            imageCollection.AddImage(Resources.Simg_Variable, "Param");
            imageCollection.AddImage(Resources.Simg_Error, "ErrorColumn");
            imageCollection.AddImage(Resources.Simg_Error, "ErrorParam");
            imageCollection.AddImage(SourceResources.Common_FieldType,"FieldType");
            // Going through the setter hides the splitter and panel at once; no previewFrame is
            // created because the value is false.
            ShowPreview = false;
        }

        /// <summary>
        ///   显示打印预览
        /// </summary>
        public bool ShowPreview
        {
            get { return showPreview; }
            set
            {
                // The splitter and panel are shown and enabled together, so the preview area can't
                // be resized while it is hidden.
                splPreview.Enabled = splPreview.Visible = value;
                panPreview.Enabled = panPreview.Visible = value;
                // The frame is created once and kept across later hide and show toggles, so its
                // contents survive hiding.
                if (value && previewFrame == null)
                {
                    previewFrame =  new PreviewFrame
                    {
                        Dock = DockStyle.Fill,
                        Parent = panPreview
                    };
                }
                showPreview = value;
            }
        }

        #region 属性

        /// <summary>
        ///   主DataTable
        /// </summary>
        [Browsable(false)]
        public DataTable MasterTable
        {
            get { return masterTable; }
            set
            {
                // Rows are always cleared first while columns are kept, so assigning null or an
                // empty table leaves an empty table with the previous schema.
                masterTable.Rows.Clear();
                if (value == null || value.Rows.Count <= 0) return;
                // Merge with preserveChanges false takes the incoming values and, with the default
                // missing-schema action, adds columns the table lacks. Example: a first result
                // with columns A and B gives masterTable columns A and B plus its rows.
                masterTable.Merge(value, false);
                masterTable.Namespace = value.Namespace;
                masterTable.Prefix = value.Prefix;
                masterTable.RemotingFormat = value.RemotingFormat;
            }
        }


        public DataSet PreviewSet
        {
            get
            {
                // Each read removes and re-adds PreviewTable, so the set holds exactly that one
                // table; the read also triggers the lazy schema copy in PreviewTable.
                previewSet.Tables.Clear();
                previewSet.Tables.Add(PreviewTable);
                return previewSet;
            }
        }

        /// <summary>
        ///  打印预览DataTable
        /// </summary>
        public DataTable PreviewTable
        {
            get
            {
                // The schema is copied only while the preview table has no columns and the master
                // has some; after that first copy, later column changes on masterTable are not
                // carried over.
                if (previewTable.Columns.Count <= 0 && masterTable.Columns.Count > 0)
                {
                    CopyDataTableSchema(masterTable, previewTable);
                }
                return previewTable;
            }
            set
            {
                // Same clear-then-merge rule as MasterTable; a null or empty value just leaves no
                // rows.
                previewTable.Rows.Clear();
                if (value == null || value.Rows.Count <= 0) return;
                previewTable.Merge(value, false);
                previewTable.Namespace = value.Namespace;
                previewTable.Prefix = value.Prefix;
                previewTable.RemotingFormat = value.RemotingFormat;
            }
        }

        /// <summary>
        ///   业务Helper
        /// </summary>
        [Browsable(false)]
        private IHelper CommHelper
        {
            // One Helper is created on first use and reused afterwards.
            get { return commHelper ?? (commHelper = new Helper()); }
        }

        /// <summary>
        ///   动态报表配置
        /// </summary>
        [Browsable(false)]
        protected DynamicReportSetting Setting
        {
            get { return setting; }
        }

        [Browsable(false)]
        private string InstnaceNumber
        {
            get
            {
                // Read from the passport's auth info on first use and cached; an empty account
                // number is read again on the next access.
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
                // The proxy is resolved for the current account number and cached for the life of
                // the form.
                instanceAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(InstnaceNumber);
                return instanceAccess;
            }
        }

        [Browsable(false)]
        public SelvirioAuthInfo CurrentAuthInfo
        {
            // Read anew from the global "Passport" entry on each access; nothing is cached.
            get { return (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo; }
        }

        [Browsable(false)]
        public IBarcodeService BarcodeService
        {
            // Resolved without an account number, unlike InstanceAccess, and cached after the
            // first call.
            get { return barcodeService ?? (barcodeService = ProxyFactory.ResolveProxy<IBarcodeService>()); }
        }

        /// <summary>
        ///   获取当前自动程序的Passport对象
        /// </summary>
        [Browsable(false)]
        public Passport Passport
        {
            get { return (Passport)GlobalObject["Passport"]; }
        }

        /// <summary>
        ///   获取当前登录用户的Id
        /// </summary>
        [Browsable(false)]
        public Guid UserId
        {
            get
            {
                var authInfo = (SelvirioAuthInfo)Passport.AuthInfo;
                // The Guid is cached in GlobalObject rather than in the form, so the lookup runs
                // once per GlobalObject and later forms reuse the stored value.
                if (!GlobalObject.ContainsKey("UserGuid"))
                {
                    // Looks up the Guid from the login user id and account number through a
                    // freshly resolved data access proxy.
                    object result = ContainerAdapter.Resolve<IProxyFactory>().ResolveProxy
                        <ISingleDbAccess>().ExecuteScalar(SqlResources.TemplateFrame_GetUserId, authInfo.UserId,
                                                          authInfo.ErpAccountNumber);
                    // A null result is stored as Guid.Empty, so the query is not repeated and the
                    // unboxing below has a Guid to read.
                    if (result != null)
                        GlobalObject["UserGuid"] = result;
                    else
                        GlobalObject["UserGuid"] = Guid.Empty;
                }
                return (Guid) GlobalObject["UserGuid"];
            }
        }

        /// <summary>
        ///   打印选择页面模式
        /// </summary>
        [Browsable(false)]
        public bool EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                // The functional UI is rebuilt on every assignment, even when the value is
                // unchanged; OnCanUseAction reads EditMode for print, navigation and close.
                FunctionalContainer.BuildCurrentUI();
            }
        }

        #endregion 属性

        /// <summary>
        /// Order matters: Setting must be loaded before InitializationUI reads ReportRecord and the
        /// column records, and the action groups and handlers are set up before
        /// base.OnInitialization runs.
        /// </summary>
        protected override void OnInitialization()
        {
            //初始化配置
            setting = BarcodeService.GetDynamicReportSetting(CurrentFunctionalInfo.Id, InstnaceNumber);
            OnInitializationDataSources();
            OnInitializationActionGroups(CurrentFunctionalInfo.ActionGroups);
            OnInitializationActionHandlers();
            if (MasterTable == null)
                throw new FuriousException("MasterTable is Null");

            // Reading PreviewSet re-adds PreviewTable and, if the master already has columns,
            // copies its schema; the set name is the functional caption followed by a fixed
            // suffix.
            PreviewSet.DataSetName = string.Format("{0} 数据源", CurrentFunctionalInfo.Caption);
            // The master table takes the functional caption as its name; a schema copy made after
            // this line passes that name on to the preview table.
            MasterTable.TableName = CurrentFunctionalInfo.Caption;
            
            base.OnInitialization();
            InitializationUI();
            //初始化自动显示列宽
            gvMaster.BestFitColumns();

            // Subscribed last, after the columns are built, so no selection change during setup
            // reaches MasterViewSelectionChanged.
            gvMaster.SelectionChanged += MasterViewSelectionChanged;
        }

        /// <summary>
        /// Called in OnInitialization after Setting is loaded and before the action groups are
        /// built; empty here.
        /// </summary>
        protected virtual void OnInitializationDataSources()
        { }

        protected virtual void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            // Any groups already in the list are removed, so the bar gets exactly the five groups
            // inserted below.
            actionGroups.Clear();
            //前进后退GROUP
            var moveActionGroup = new ActionInfoGroup
                                          {
                                              new ActionInfo("First", Resources.DocumentBase_First,
                                                             Resources.Common_First, Shortcut.AltUpArrow, false),
                                              new ActionInfo("Previous", Resources.DocumentBase_Previous,
                                                             Resources.Common_Previous, Shortcut.AltLeftArrow, false),
                                              new ActionInfo("Next", Resources.DocumentBase_Next,
                                                             Resources.Common_Next, Shortcut.AltRightArrow, false),
                                              new ActionInfo("Last", Resources.DocumentBase_Last,
                                                             Resources.Common_Last, Shortcut.AltDownArrow, false)
                                          };
            ActionInfoGroup reportSet = new ActionInfoGroup
                                            {
                                                new ActionInfo
                                                    {
                                                        Key = "SerchReport",
                                                        Caption = "查询报表",
                                                        Glyph = Resources.Simg_Search,
                                                        DisplayCaptionInBar = true,
                                                        Shortcut = Shortcut.None
                                                    }
                                            };
            ActionInfoGroup previwSet = new ActionInfoGroup
                                            {
                                                new ActionInfo
                                                    {
                                                        // The caption reflects the preview state at the time
                                                        // the groups are built; OnShowPreview updates it on
                                                        // each toggle.
                                                        Key = "ShowPreview",
                                                        Caption = ShowPreview ? "关闭预览" : "显示预览",
                                                        Glyph = Resources.Simg_Report_Preview,
                                                        DisplayCaptionInBar = true,
                                                        Shortcut = Shortcut.None
                                                    }
                                            };

            ActionInfoGroup itemActionGroup = new ActionInfoGroup
                                                  {
                                                      new ActionInfo("Print",
                                                                     "打印",
                                                                     Resources.Simg_TemplatePrev,
                                                                     Shortcut.CtrlShiftP, true)
                                                  };

            var sysActionhGroup = new ActionInfoGroup
                                      {
                                          new ActionInfo("Close", Resources.DocumentBase_Close,
                                                         Resources.Common_Close, Shortcut.None, true)
                                      };
            // Inserting at fixed indexes 0 to 4 into the emptied list keeps the order move,
            // search, preview, print, close.
            actionGroups.Insert(0, moveActionGroup);
            actionGroups.Insert(1, reportSet);
            actionGroups.Insert(2, previwSet);
            actionGroups.Insert(3, itemActionGroup);
            actionGroups.Insert(4, sysActionhGroup);
        }

        /// <summary>
        /// Keys must match those used in OnInitializationActionGroups; because
        /// RegisterActionHandler replaces existing entries, an override can register a different
        /// handler for the same key.
        /// </summary>
        protected virtual void OnInitializationActionHandlers()
        {
            RegisterActionHandler("First", OnMoveFirstAction);
            RegisterActionHandler("Previous", OnMovePreviousAction);
            RegisterActionHandler("Next", OnMoveNextAction);
            RegisterActionHandler("Last", OnMoveLastAction);
            RegisterActionHandler("Close", OnClose);
            RegisterActionHandler("ShowPreview", OnShowPreview);
            RegisterActionHandler("SerchReport", OnSerchReport);
            RegisterActionHandler("Print", OnPrint);
        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // A permission entry set to false disables the action whatever its key; keys without
            // an entry fall through to the switch.
            if (CurrentFunctionalInfo.Permissions.ContainsKey(actionInfo.Key)
                && !CurrentFunctionalInfo.Permissions[actionInfo.Key])
                return false;
            switch (actionInfo.Key)
            {
                case "ShowPreview":
                    return true;
                case "SerchReport":
                    return true;
                // Print, navigation and close are off in EditMode, while search and preview stay
                // available.
                case "Print":
                    return !EditMode;
                case "First":
                case "Previous":
                case "Next":
                case "Last":
                case "Close":
                    return !EditMode;
                default:
                    return true;
            }
        }

        public void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            // Registering a key again replaces its handler instead of failing on a duplicate key.
            if (ActionHandlers.ContainsKey(actionKey))
                ActionHandlers[actionKey] = handler;
            else
                ActionHandlers.Add(actionKey, handler);
        }

        public void InitializationUI()
        {
            // Without a report record no grid columns are built and the view keeps its designer
            // options.
            IgnoreCaseHashtable reportpRecord = Setting.ReportRecord;
            if (reportpRecord != null)
            {
                // Columns are added in the order SortColumns returns them; their display position
                // comes from FOrder.
                List<IgnoreCaseHashtable> columnRecords = Setting.SortColumns();
                InitializationView(gvMaster);
                BuildGridViewColumn(gvMaster, columnRecords);
            }
        }

        private void InitializationView(GridView gridView)
        {
            // BeginUpdate and EndUpdate batch the option changes into a single redraw.
            gridView.BeginUpdate();
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsView.ShowGroupPanel = false;
            //列宽随数据长度变化
            gridView.OptionsView.ColumnAutoWidth = false;
            //打印视图自动调整为合适的表格
            gridView.OptionsPrint.AutoWidth = true;
            // The grid is read-only and multi-select, so several rows can be picked and copied
            // into the preview table.
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.BorderStyle = BorderStyles.NoBorder;
            gridView.EndUpdate();
        }

        private void BuildGridViewColumn(GridView gridView, List<IgnoreCaseHashtable> columnRecords)
        {
            foreach (var ht in columnRecords)
            {
                // FieldName binds the column to the data column of that name once a DataSource is
                // set; the whole record is kept in Tag.
                var column = new DevExpress.XtraGrid.Columns.GridColumn
                                 {
                                     Caption = CommHelper.GetLocalName(ht),
                                     FieldName = ht["FName"].ToString(),
                                     Tag = ht
                                 };
                column.OptionsColumn.ReadOnly = true;
                // Only a boxed false hides the column; true, DBNull or any other value shows it.
                column.Visible = !ht["FIsDisplayColumn"].Equals(false);
                // Shown columns take FOrder as their position, or 1000 when it is DBNull so they
                // sort after ordered ones; hidden columns get -1. Example: orders 2, DBNull, 1
                // give positions 2, 1000, 1. The cast needs FOrder to be a boxed int; any other
                // numeric type throws InvalidCastException.
                column.VisibleIndex = !ht["FIsDisplayColumn"].Equals(false)
                                          ? (ht["FOrder"] == DBNull.Value
                                                 ? 1000
                                                 : (int)ht["FOrder"])
                                          : -1;
                gridView.Columns.Add(column);
            }
        }

        public virtual void OnInitializationBarcodeDataSources()
        {}

        public virtual void OnMoveFirstAction(object sender, ActionEventArgs e)
        {
            if (gvMaster != null)
                gvMaster.MoveFirst();
        }

        public virtual void OnMovePreviousAction(object sender, ActionEventArgs e)
        {
            if (gvMaster != null)
                gvMaster.MovePrev();
        }

        public virtual void OnMoveNextAction(object sender, ActionEventArgs e)
        {
            if (gvMaster != null)
                gvMaster.MoveNext();
        }

        public virtual void OnMoveLastAction(object sender, ActionEventArgs e)
        {
            if (gvMaster != null)
                gvMaster.MoveLast();
        }

        private void OnShowPreview(object sender, ActionEventArgs e)
        {
            // The setter shows or hides the panel and creates the frame on the first show.
            ShowPreview = !ShowPreview;
            e.ActionInfo.Caption = ShowPreview ? "关闭预览" : "显示预览";
            // The UI is rebuilt so the new caption appears in the bar.
            FunctionalContainer.BuildCurrentUI();
            // When hidden, the frame keeps its earlier contents and is not updated.
            if (!ShowPreview)
            {
                return;
            }
            // The frame receives a freshly rebuilt PreviewSet and the grid, and the viewer is then
            // refreshed with the rows currently in the preview table.
            previewFrame.UpdateTemplateExplorer(CurrentFunctionalInfo.Caption, CurrentFunctionalInfo.Id,
                                                       PreviewSet, gvMaster, null);
            previewFrame.UpdateTemplateViewer();
        }

        private void OnSerchReport(object sender, ActionEventArgs e)
        {
            using (var form = new ReportConfigForm())
            {
                // The dialog gets its dependencies through its Properties dictionary under these
                // string keys, including the live MasterTable and Setting objects.
                form.Properties["InstnaceNumber"] = InstnaceNumber;
                form.Properties["CommHelper"] = CommHelper;
                form.Properties["InstanceAccess"] = InstanceAccess;
                form.Properties["CurrentAuthInfo"] = CurrentAuthInfo;
                form.Properties["BarcodeService"] = BarcodeService;
                form.Properties["CurrentFunctionalInfo"] = CurrentFunctionalInfo;
                form.Properties["MasterTable"] = MasterTable;
                form.Properties["UserId"] = UserId;
                form.Properties["Setting"] = Setting;
                form.Properties["ImageCollection"] = imageCollection;
                form.ShowDialog();
                // Only an OK result runs the query; cancelling leaves the grid and its rows as
                // they were.
                if (form.DialogResult == DialogResult.OK)
                {
                    // The report script from the setting runs with the dialog's parameters; the
                    // setter clears the old rows and merges the result, so an empty result leaves
                    // the grid empty.
                    MasterTable = InstanceAccess.ExecuteTable(Setting.ReportRecord["FScript"].ToString(),
                                                              form.Parameters);
                    // Captions are localized from the setting's matching column record; columns
                    // without a record keep their existing caption. These captions later become
                    // the preview table's column names.
                    foreach (DataColumn column in MasterTable.Columns)
                    {
                        IgnoreCaseHashtable columnRecord = Setting.GetColumn(column.ColumnName);
                        if (columnRecord != null && columnRecord.Count > 0)
                        {
                            column.Caption = CommHelper.GetLocalName(columnRecord);
                        }
                    }
                    // The same table object is assigned on each search; the columns built from the
                    // setting bind to it by FieldName.
                    gridMaster.DataSource = MasterTable;
                    gvMaster.BestFitColumns();
                }
            }
        }

        public virtual void OnPrint(object sender, ActionEventArgs e)
        {
            // The template dialog gets PreviewSet, so it prints only the rows currently selected
            // and copied into the preview table.
            using (var form = new TemplateForm(CurrentFunctionalInfo.Id, CurrentFunctionalInfo.Caption, PreviewSet))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        public virtual void OnClose(object sender, ActionEventArgs e)
        {
            Close();
        }

        #region Control Events

        private void MasterViewSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // In EditMode the preview table is left as it was.
            if (EditMode) return;
            // The preview table is rebuilt from scratch on every change. Example: selecting the
            // rows with handles 3 and 7 leaves two preview rows, in the order GetSelectedRows
            // returns them.
            PreviewTable.Rows.Clear();
            var rows = gvMaster.GetSelectedRows();
            for (int i = 0; i < rows.Length; i++)
            {
                var fromRow = gvMaster.GetDataRow(rows[i]);
                var toRow = PreviewTable.NewRow();
                CopuDataRow(fromRow, toRow);
                PreviewTable.Rows.Add(toRow);
            }
            // The rows are kept current while the preview is hidden too, so printing sees the
            // selection. The viewer is refreshed only when it is shown and its frame exists.
            if (ShowPreview && previewFrame != null)
                previewFrame.UpdateTemplateViewer();
        }

        /// <summary>
        /// Source columns are matched to target columns by the source caption, because
        /// CopyDataTableSchema named the preview columns after captions; source columns without a
        /// matching target are skipped. Example: a master column FQty captioned Quantity writes
        /// into preview column Quantity.
        /// </summary>
        public void CopuDataRow(DataRow fromRow, DataRow toRow)
        {
            foreach (DataColumn column in fromRow.Table.Columns)
                if (toRow.Table.Columns.Contains(column.Caption))
                    toRow[column.Caption] = fromRow[column.ColumnName];
        }

        /// <summary>
        /// Only the name and data type carry over; constraints, keys and captions do not. Because
        /// columns are named by caption, two master columns with the same caption make Add throw
        /// DuplicateNameException.
        /// </summary>
        public void CopyDataTableSchema(DataTable fromTable, DataTable toTable)
        {
            toTable.TableName = fromTable.TableName;
            toTable.Columns.Clear();
            foreach (DataColumn column in fromTable.Columns)
            {
                var newCol = new DataColumn(column.Caption, column.DataType);
                toTable.Columns.Add(newCol);
            }
        }

        protected virtual void OnAllSourceRecordLoaded(object sender, SourceEventArgs e)
        {
        }

        #endregion Control Events
    }
}

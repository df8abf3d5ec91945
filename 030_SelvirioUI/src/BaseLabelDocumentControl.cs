/*
 * Shows the label records of one function in a grid beside a print preview, and lets the user
 * view, add, edit, delete, import, export, search and print them. OnLoad reads one schema head row
 * and its ordered field rows for CurrSettingKey. OnInitializationMongoSource turns those rows into
 * a typed DataTable, grid columns and search filter items, then pulls stored records from the
 * store center into dsMaster. Each grid selection change rebuilds a DataSet from the selected rows
 * through GetReportSource, which feeds the preview, the print dialog and the export. Edits go
 * through dsMaster and are pushed back to the store center. EditMode, position changes and
 * searches rebuild the container UI so that OnCanUseAction re-checks which actions are available.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using Selvirio.Business;
using LabelCloud.Business.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Properties;
using Selvirio.UI.Utils;
using LabelCloud.Business.DataServices;
using Microsoft.Practices.Unity;
using Stimulsoft.Report.Design;
using GridHitInfo=DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionHandler = Selvirio.Common.ActionHandler;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using Constants = Selvirio.Business.Constants;

namespace Selvirio.UI
{
    /// <summary>
    /// Relies on MdiChildControl for FunctionalContainer, ActionHandlers, CurrentHelpers,
    /// CurrentFunctionalInfo, FunctionalArgs and HasPermission.
    /// </summary>
    public class BaseLabelDocumentControl : MdiChildControl
    {
        private bool editMode;
        /// <summary>
        /// Empty typed table built from the field rows. It shapes the first pull, the
        /// duplicate-check pull, Excel import and every print table. It is set only when OnLoad
        /// finds exactly one head row and at least one field row.
        /// </summary>
        private DataTable baseDataScheam;
        /// <summary>
        /// The single T_BaseDataSchema row for the current setting key; its FNumber becomes the
        /// name of baseDataScheam.
        /// </summary>
        private DataTable schemaHead;
        /// <summary>
        /// Field rows of the schema, ordered by FOrder, so grid columns and filter items appear in
        /// that order.
        /// </summary>
        private DataTable schemaEntiy;
        /// <summary>
        /// Created once in OnInitializationPrintFrame and refreshed after selection changes,
        /// modify, delete and import-free edits that change shown rows.
        /// </summary>
        private PreviewFrame previewFrame;
        private IContainer components;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
        /// <summary>
        /// Binds the record table to the grid. Its Current row decides whether View, Modify and
        /// Delete are allowed, and the detail form edits records through it.
        /// </summary>
        private BindingSource dsMaster;
        private DXErrorProvider dxErrorProvider1;
        private DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.TextEdit cbSearchKeyword;
        private DevExpress.XtraGrid.GridControl masterGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView masterGridView;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbSearchFilter;
        private DevExpress.XtraEditors.GroupControl plPrint;



        /// <summary>
        /// Read from the local user setting on every access, and passed as the last argument of the
        /// search pull.
        /// </summary>
        protected int MaxRecordCount
        {
            get
            {
                return ConstantsClient.GetLocalUserSetting().GetValue<int>("DefaultRecourdCount");
            }
        }

        /// <summary>
        /// Cast from the global object store on each access; CheckLicenses reads DomainNumber from
        /// its properties.
        /// </summary>
        protected Authentication.Passport CurrPassport
        {
            get { return (Authentication.Passport)SelvirioControl.GlobalObject["Passport"]; }
        }

        /// <summary>
        /// Setting the value rebuilds the container UI, so the action states are re-evaluated while
        /// a detail dialog is open and again when it closes.
        /// </summary>
        public bool EditMode
        {
            get { return this.editMode; }
            set
            {
                editMode = value;
                this.FunctionalContainer.BuildCurrentUI();
            }
        }

        /// <summary>
        /// Resolved from the Unity container under the name "ServerObj" on every access, not
        /// cached.
        /// </summary>
        protected IQuerySourceStoreCenter StoreCenter
        {
            get
            {
                return SelvirioControl.GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
            }
        }
        /// <summary>
        /// 非空字段
        /// </summary>
        private readonly IList<String> NotEmptyFields = new List<String>();
        /// <summary>
        /// 逻辑主键
        /// </summary>
        private readonly IList<string> LogicKeys=new List<string>();
        /// <summary>
        /// Names of ImageLink columns, whose grid text is replaced by the attachment display text
        /// in masterGridView_CustomColumnDisplayText.
        /// </summary>
        private readonly IList<string> AttachmentKeys = new List<string>();

        #region 业务操作

        public BaseLabelDocumentControl()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Returns true when the current domain's printLabelModule row has an FExpDate at or after
        /// the current time. When that date has passed, it still returns true if the function has
        /// fewer than 1000 stored records. For example, with an expired date, 999 records pass and
        /// 1000 records show the count in an error and return false. A missing module row also
        /// shows an error and returns false.
        /// </summary>
        private bool CheckLicenses()
        {
            var moduleService = SelvirioControl.GlobalObject.Container.Resolve<IModulePortal>("ServerObj");

            var currentDomain = this.CurrPassport.Properties.GetString("DomainNumber");

            var moduleInfos = moduleService.GetModuleInfos(currentDomain, (IgnoreCaseHashtable)null);
            var modules = moduleInfos.Select("FModuleKey='printLabelModule'");
            if(modules.Length==0){
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }
            // Uses the time from the global object, not the local clock, for the expiry
            // comparison.
            var currTime = SelvirioControl.GlobalObject.GetCurrentTime();
            if(modules[0].GetValue<DateTime>("FExpDate")>=currTime)
                return true;
            var count = this.StoreCenter.GetQuerySourceRecordCount(SelvirioControl.GlobalObject.GetDomainNumber(), CurrentFunctionalInfo.Key, new IgnoreCaseHashtable());

            if(count<1000){
                return true;
            }
            LtMessageBox.MessageError(string.Format("当前功能已生成{0}行有效标签数据，超出试用限制，如需继续使用请购买‘云打印’模块授权",count));
            return false;
        }

        /// <summary>
        /// Replaces the action list before registering handlers under the same keys; both must run
        /// after the base initialization has set CurrentFunctionalInfo.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            this.OnInitializationActionGroups(this.CurrentFunctionalInfo.ActionGroups);
            this.OnInitializationActionHandle();
        }

        //语言字符重构
        internal override void OnInitLocalLangStrings()
        {
            base.OnInitLocalLangStrings();
            this.groupControl1.Text = Global.GetLangAtClient("Global_BaseLabelDoc_SourceTitle");
            this.btnSearch.Text = Global.GetLangAtClient("Global_Common_Search");

        }
        /// <summary>
        /// 当前设置的Key值
        /// </summary>
        private Guid CurrSettingKey
        {
            // Parses the settingKey argument as a Guid, so a malformed string throws
            // FormatException here. When the parsed key equals Guid.Empty, the current function's
            // Id is used instead.
            get
            {
                var key = new Guid(this.FunctionalArgs.GetString("settingKey"));
                if (key == Guid.Empty)
                    return this.CurrentFunctionalInfo.Id;
                return key;
            }
        }

        /// <summary>
        /// Reads the schema head and field rows for CurrSettingKey, then builds the grid, the data
        /// source and the preview.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.schemaHead = this.DbSelvirio.ExecuteTable("SELECT * FROM T_BaseDataSchema WHERE FRowID=@gid",
                                                     new IgnoreCaseHashtable(new Dictionary<String, object>
                                                         {
                                                             {"@gid", this.CurrSettingKey}
                                                         }));
            this.schemaEntiy = DbSelvirio.ExecuteTable("SELECT * FROM T_BaseDataSchemaEntity WHERE FSchemaID=@gid ORDER BY FOrder",
                                                      new IgnoreCaseHashtable(new Dictionary<String, object>
                                                          {
                                                              {"@gid", this.CurrSettingKey}
                                                          }));

            // Requires exactly one head row and at least one field row. Otherwise it shows an
            // error and returns before the table, the preview and the event handlers below are set
            // up.
            if (this.schemaHead.Rows.Count != 1||this.schemaEntiy.Rows.Count==0)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseData_BaseDataMgrControl_Err1"));
                return;
            }

            // Must run before the print frame, because GetReportSource clones baseDataScheam,
            // which this step creates.
            this.OnInitializationMongoSource();
            this.OnInitializationPrintFrame();

            // Subscribed only after the data source is bound, so the first binding does not go
            // through these handlers.
            this.dsMaster.PositionChanged += dsMaster_PositionChanged;
            this.masterGridView.CustomColumnDisplayText += masterGridView_CustomColumnDisplayText;
        }

        /// <summary>
        /// Leaves the text unchanged when there are no attachment columns, the value is null or
        /// DBNull, or the column is not an ImageLink column. Otherwise it shows AttachmentHelper's
        /// display text for the stored string.
        /// </summary>
        void masterGridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if ((AttachmentKeys.Count == 0) || (e.Value == null) || ((e.Value != null) && (e.Value == DBNull.Value)))
                return;
            if (!AttachmentKeys.Contains(e.Column.FieldName))
                return;
            e.DisplayText = AttachmentHelper.GetAttachmentDisplay(e.Value.ToString());
        }

        /// <summary>
        /// Rebuilds the UI on each position change so that View, Modify and Delete follow
        /// dsMaster.Current.
        /// </summary>
        void dsMaster_PositionChanged(object sender, EventArgs e)
        {
            this.FunctionalContainer.BuildCurrentUI();
        }

        /// <summary>
        /// Hands the preview the caption, the setting key, the current selection's DataSet and the
        /// grid, with a predicate that accepts every column. It then docks the preview in plPrint
        /// and refreshes it from then on through SelectionChanged.
        /// </summary>
        private void OnInitializationPrintFrame()
        {
            this.previewFrame = new PreviewFrame();
            this.previewFrame.UpdateTemplateExplorer(this.CurrentFunctionalInfo.Caption, CurrSettingKey,
                                                     GetReportSource(), this.masterGridView, col => (true));
            this.previewFrame.Parent = this.plPrint;
            this.previewFrame.Dock = DockStyle.Fill;
            this.previewFrame.UpdateTemplateViewer();
            this.masterGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.masterGridView_SelectionChanged);
        }

        /// <summary>
        /// Rebuilds the whole report DataSet on every selection change instead of updating it in
        /// place.
        /// </summary>
        private void masterGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            this.previewFrame.UpdateTemplateViewer(GetReportSource());
        }

        /// <summary>
        /// Builds a DataSet named after the function caption with one table. For example, three
        /// selected grid rows give a table with three rows and the schema's columns minus _id and
        /// __ROWID__. Each ILabelFormHelper in CurrentHelpers then receives the output of the
        /// previous one, in order, and the last result is the table added.
        /// </summary>
        private DataSet GetReportSource()
        {
            var reportSource = new DataSet {DataSetName = this.CurrentFunctionalInfo.Caption};
            //加载选中的数据
            var idxList = this.masterGridView.GetSelectedRows();
            // Clone copies columns and keys but no rows, so with nothing selected the result is an
            // empty table with the schema's columns.
            var printTable = this.baseDataScheam.Clone();
            if (idxList.Length != 0)
            {
                foreach (var idx in idxList)
                {
                    var rowView = (DataRowView)this.masterGridView.GetRow(idx);
                    // Adds the row through the DefaultView and commits it with EndEdit, copying
                    // each print column by name from the selected grid row.
                    var row = printTable.DefaultView.AddNew();
                    foreach (DataColumn column in printTable.Columns)
                    {
                        row[column.ColumnName] = rowView[column.ColumnName];
                    }
                    row.EndEdit();
                }
            }

            // Dropped after the values are copied, so neither column reaches the preview, the
            // print dialog or the export.
            if (printTable.Columns.Contains("_id"))
            {
                printTable.Columns.Remove("_id");
            }
            if (printTable.Columns.Contains("__ROWID__"))
            {
                printTable.Columns.Remove("__ROWID__");
            }
            var finalPrintTable = printTable;

            foreach (var formHelper in this.CurrentHelpers)
            {
                var helper = formHelper as ILabelFormHelper;
                if (helper != null)
                {
                    finalPrintTable = helper.GetPrintTableSource(finalPrintTable);
                }
            }
            reportSource.Tables.Add(finalPrintTable);
            return reportSource;
        }

        /// <summary>
        /// 初始化通过MongoDB的数据库数据来初始化数据库
        /// </summary>
        private void OnInitializationMongoSource()
        {
            // Names the table after the head row's FNumber and adds a Guid __ROWID__ column ahead
            // of the schema fields.
            this.baseDataScheam = new DataTable(schemaHead.Rows[0]["FNumber"].ToString());
            this.baseDataScheam.AddColumn("__ROWID__", typeof (Guid), string.Empty);
            // Filter items, logic keys and attachment keys are cleared before rebuilding.
            // NotEmptyFields is not cleared; the Contains check below keeps it free of duplicates.
            cbSearchFilter.Properties.Items.Clear();
            LogicKeys.Clear();
            AttachmentKeys.Clear();
            // Collects only newly added logic-key columns; they become the table's primary key
            // after the loop.
            var keyColumn = new List<DataColumn>();
            foreach (DataRowView rowView in schemaEntiy.DefaultView)
            {

                var colName = rowView["FNumber"].ToString();
                // The column name itself is the language key for its caption.
                var caption = Global.GetLangAtClient(colName);

                var isLogicKey = rowView.GetValue<Boolean>("FIsLogicKey");

                if(isLogicKey){
                    LogicKeys.Add(colName);
                }

                // A repeated FNumber adds no second data column, type or key column, though the
                // grid column and the filter item below are still added for it.
                if (!this.baseDataScheam.Columns.Contains(colName))
                {
                    if (new LabelFieldTypeInfo(rowView["FFieldType"]).CurrentType == LabelFieldType.ImageLink)
                    {
                        AttachmentKeys.Add(colName);
                    }

                    // The column's .NET type comes from the field type value through
                    // LabelFieldTypeInfo.Convert.
                    Type type = LabelFieldTypeInfo.Convert(rowView["FFieldType"]);

                    var column = baseDataScheam.AddColumn(colName, type, String.Empty);
                    column.Caption = caption;

                    if(isLogicKey){
                        keyColumn.Add(column);
                    }

                }
                // Logic keys count as required even when FIsNotNull is false, so import rejects
                // rows with a blank key.
                if (rowView.GetValue<Boolean>("FIsNotNull")||rowView.GetValue<Boolean>("FIsLogicKey"))
                {
                    if (!this.NotEmptyFields.Contains(colName))
                    {
                        this.NotEmptyFields.Add(colName);
                    }
                }
                DevExpress.XtraGrid.Columns.GridColumn gridColumn = new GridColumn()
                {
                    Caption = caption,
                    FieldName = colName,
                    Visible = true
                };

                // String and memo fields get a maximum length. The three date/time kinds get
                // display formats. The listed numeric and image kinds need nothing. Any other
                // field type throws ArgumentOutOfRangeException and stops the load.
                switch (new LabelFieldTypeInfo(rowView["FFieldType"]).CurrentType)
                {
                    case LabelFieldType.String:
                        {
                            baseDataScheam.Columns[colName].MaxLength = Constants.Val_StringValueMaxLength;
                        }
                        break;
                    case LabelFieldType.SimpleDate:
                        {
                            gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
                            gridColumn.DisplayFormat.FormatString = "yyyy-MM-dd";
                        }
                        break;
                    case LabelFieldType.SimpleTime:
                        {
                            gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
                            gridColumn.DisplayFormat.FormatString = "HH:mm:ss";
                        }
                        break;
                    case LabelFieldType.SimpleDateTime:
                        {
                            gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
                            gridColumn.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                        }
                        break;
                    case LabelFieldType.MemoString:
                        {
                            baseDataScheam.Columns[colName].MaxLength = Constants.Val_MemoValueMaxLength;
                        }
                        break;
                    case LabelFieldType.Int32:
                    case LabelFieldType.Float:
                    case LabelFieldType.Money:
                    case LabelFieldType.Image:
                    case LabelFieldType.ImageLink:
                    case LabelFieldType.VectorDiagram:
                        {

                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Grid cells are read-only; edits happen only in BaseLabelDetailForm.
                this.masterGridView.Columns.Add(gridColumn);
                this.masterGridView.Columns[colName].OptionsColumn.AllowEdit = false;
                this.masterGridView.Columns[colName].OptionsColumn.ReadOnly = true;

                // The item's value is the column name; btnSearch_Click uses it as the condition
                // key.
                cbSearchFilter.Properties.Items.Add(new ImageComboBoxItem(caption, colName, 0));
            }
            // With no logic keys, the table gets an empty primary key.
            baseDataScheam.PrimaryKey = keyColumn.ToArray();
            if (cbSearchFilter.Properties.Items.Count > 0)
            {
                cbSearchFilter.SelectedIndex = 0;
            }
            // The first pull uses an empty condition and passes a fixed 50 where the search passes
            // MaxRecordCount. A null result falls back to an empty clone, so dsMaster always holds
            // a DataTable with the schema's columns.
            DataTable dt = this.StoreCenter.PullQuerySource(SelvirioControl.GlobalObject.GetDomainNumber(),
                this.CurrentFunctionalInfo.Key, baseDataScheam,
                new IgnoreCaseHashtable(), 50);
            if (dt == null)
                dt = baseDataScheam.Clone();
            // Binds the table to dsMaster before the grid, then sizes the columns to the loaded
            // data.
            dsMaster.DataSource = dt;
            this.masterGrid.DataSource = this.dsMaster;
            this.masterGridView.BestFitColumns();

            this.FunctionalContainer.BuildCurrentUI();
        }


        #endregion

        #region 操作项

        /// <summary>
        /// Clears the function's action groups and appends eight actions. Their keys must match
        /// those registered in OnInitializationActionHandle and checked in OnCanUseAction. Append
        /// is bound to Ctrl+N and Delete to the Delete key.
        /// </summary>
        private void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            actionGroups.Clear();
            AppendActionInfo(2, "View",
                              Global.GetLangAtClient("Global_DocumentBase_View"),
                              Resources.Img_B_028, Keys.None);
            AppendActionInfo(2, "Append",
                              Global.GetLangAtClient("Global_DocumentBase_Append"),
                              Resources.Img_B_001, Keys.Control | Keys.N);
            AppendActionInfo(2, "Modify",
                              Global.GetLangAtClient("Global_DocumentBase_Modify"),
                              Resources.Img_B_002, Keys.None);
            AppendActionInfo(2, "Delete",
                              Global.GetLangAtClient("Global_DocumentBase_Delete"),
                              Resources.Img_B_003, Keys.Delete);
            AppendActionInfo(5, "Import",
                              Global.GetLangAtClient("Global_BaseData_Schema_Import"), Resources.Img_B_005);
            AppendActionInfo(5, "Export",
                              Global.GetLangAtClient("Global_BaseData_Schema_Export"),
                              Resources.Img_B_006);

            AppendActionInfo(8, "Print",
                              Global.GetLangAtClient("Global_DocumentBase_PrintTemplate"),
                              Resources.Img_B_004, Keys.None);
            AppendActionInfo(99, "Help",
                              Global.GetLangAtClient("Global_Common_Help"),
                              Resources.Img_B_039);
        }

        /// <summary>
        /// Maps each action key to its handler; Help opens a fixed online help topic.
        /// </summary>
        private void OnInitializationActionHandle()
        {
            RegisterActionHandler("View", OnViewAction);
            RegisterActionHandler("Append", OnAppendAction);
            RegisterActionHandler("Modify", OnModifyAction);
            RegisterActionHandler("Delete", OnDeleteAction);
            RegisterActionHandler("Print", OnTemplatePrint);
            RegisterActionHandler("Import", OnImport);
            RegisterActionHandler("Export", OnExport);
            RegisterActionHandler("Help", (sender, e) =>
            {
                LtMessageBox.OnlineHelp("PrintLableApp_Index#PrintLabelApp_BLOper");
            });
            GridViewHelper.SetStyleByGlobal(masterGridView);

            // With no selected rows, the group title is the plain source title. With, say, 3 rows,
            // the selection format string is filled with that title and 3.
            GridViewHelper.SetSelectionUpdateCallback(masterGridView, (rowCount) =>
                {
                    if (rowCount == 0)
                    {
                        groupControl1.Text = Global.GetLangAtClient("Global_BaseLabelDoc_SourceTitle");
                        return;
                    }
                    groupControl1.Text = string.Format(Global.GetLangAtClient("Global_SelectionRowFormat"), Global.GetLangAtClient("Global_BaseLabelDoc_SourceTitle"), rowCount);
                });

            // Pressing Enter in the keyword box runs the same search as the button and marks the
            // key as handled.
            this.cbSearchKeyword.KeyUp += (sender, e) =>
            {
                if (e.KeyCode != Keys.Return)
                    return;
                this.btnSearch_Click(sender, e);
                e.Handled = true;
            };
        }

        /// <summary>
        /// 详情查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewAction(object sender, ActionEventArgs e)
        {
            // Opens the detail form for the current record, passing false where Append and Modify
            // pass true.
            var baseDataDetailView = new BaseLabelDetailForm(this.CurrSettingKey, this.schemaHead, this.schemaEntiy, this.dsMaster, false, this.StoreCenter, this.CurrentFunctionalInfo.Key,true );
            baseDataDetailView.ShowDialog();
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAppendAction(object sender, ActionEventArgs e)
        {
            // Adding records is blocked when the licence check fails; Import runs the same check.
            if(!this.CheckLicenses())
                return;

            this.EditMode = true;
            try
            {

                // AddNew creates a pending row that the dialog fills. On OK the grid moves to the
                // last row. On cancel, CancelEdit drops the pending row and RejectChanges reverts
                // every uncommitted change in the whole table.
                this.dsMaster.AddNew();
                var baseDataDetailView = new BaseLabelDetailForm(CurrSettingKey, this.schemaHead, this.schemaEntiy, this.dsMaster, true, this.StoreCenter, this.CurrentFunctionalInfo.Key,true);
                if (baseDataDetailView.ShowDialog() == DialogResult.OK)
                {
                    this.masterGridView.MoveLast();
                }
                else
                {
                    this.dsMaster.CancelEdit();
                    ((DataTable)this.dsMaster.DataSource).RejectChanges();

                }
            }
            finally
            {
                // Reset in finally so the action states are rebuilt even if the dialog throws.
                this.EditMode = false;
            }

        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModifyAction(object sender, ActionEventArgs e)
        {
            // On OK the preview is refreshed from the current selection. On cancel, the current
            // row is reverted first, then any remaining changes in the table.
            this.EditMode = true;
            try
            {
                var baseDataDetailView = new BaseLabelDetailForm(CurrSettingKey, this.schemaHead, this.schemaEntiy, this.dsMaster, true, this.StoreCenter, this.CurrentFunctionalInfo.Key,true);
                if (baseDataDetailView.ShowDialog() == DialogResult.OK)
                {
                    this.previewFrame.UpdateTemplateViewer(GetReportSource());
                }
                else
                {
                    ((DataRowView)this.dsMaster.Current).Row.RejectChanges();
                    ((DataTable)this.dsMaster.DataSource).RejectChanges();
                }
            }
            finally
            {
                this.EditMode = false;
            }

        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteAction(object sender, ActionEventArgs e)
        {
            // Returns without asking when nothing is selected; otherwise it deletes only after the
            // user confirms.
            var idxList = this.masterGridView.GetSelectedRows();
            if (idxList.Length == 0)
            {
                return;
            }
            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_DocumentBase_OnDeleteMessage")))
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                // Deletes from the last selected handle to the first, so deleting a row does not
                // shift the handles still to be processed.
                for (var i = idxList.Length - 1; i >= 0; i--)
                {
                    ((DataRowView)this.masterGridView.GetRow(idxList[i])).Delete();
                }
                var dTable = (DataTable)this.dsMaster.DataSource;
                // GetChanges holds the deleted rows together with any other uncommitted changes in
                // the table, and the whole set is pushed asynchronously. AcceptChanges then
                // removes the deleted rows locally without waiting for that push.
                var diff = dTable.GetChanges();
                if (diff != null)
                {
                    this.StoreCenter.PushQuerySourceAsyn(SelvirioControl.GlobalObject.GetDomainNumber(), CurrentFunctionalInfo.Key, diff);
                }
                dTable.AcceptChanges();
                this.previewFrame.UpdateTemplateViewer(GetReportSource());


            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImport(object sender, ActionEventArgs e)
        {
            

            // Requires the licence check, then an Excel file. ExcelHelperEx.ImportData drives the
            // three callbacks below: row validation, duplicate lookup and saving.
            // SelvirioException messages are shown to the user; any other exception is only
            // logged.
            if (!CheckLicenses())
                return;
            
            var ofd = new OpenFileDialog
                          {
                              Filter = "Microsoft Excel files|*.xls;*.xlsx",
                          };
            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                ExcelHelperEx.ImportData(ofd.FileName, baseDataScheam, CheckImportDataInvail, CheckImportDataExites, SaveImportData,
                    false);
            }
            catch (SelvirioException selvirioEx)
            {

                LtMessageBox.MessageError(selvirioEx.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //检查是合法的行
        private bool CheckImportDataInvail(IgnoreCaseHashtable importRecord)
        {
            foreach (var kv in importRecord)
            {
                if ((baseDataScheam.Columns[kv.Key] != null) && NotEmptyFields.Contains(kv.Key))
                {
                    if(kv.Value==null||kv.Value==DBNull.Value)
                        return false;
                    if (string.IsNullOrEmpty(kv.Value.ToString()))
                        return false;
                }
            }
            return true;
        }

        //检查数据是否已经存在
        private IList<IgnoreCaseHashtable> CheckImportDataExites(IList<IgnoreCaseHashtable> importRows)
        {
            if(LogicKeys.Count==0)
                return importRows;
            if(importRows.Count==0)
                return importRows;
            var importKeys = new Dictionary<string, List<IgnoreCaseHashtable>>();

            var condition = new List<IgnoreCaseHashtable>();
            var returnValue = new  List<IgnoreCaseHashtable>();
            foreach (var importRow in importRows)
            {
                
                var individual=new IgnoreCaseHashtable();
                var key = string.Empty;

                foreach (var logicKey in LogicKeys)
                {
                    individual.Add(logicKey,importRow[logicKey]);
                    // The key string is built from the values' text, so stored and imported values
                    // match when their text matches, regardless of their types.
                    key += string.Format("{0}:{1};",logicKey,importRow[logicKey]);
                }
                condition.Add(individual);
                if(!importKeys.ContainsKey(key)){
                    importKeys.Add(key,new List<IgnoreCaseHashtable>());
                }

                var row = new IgnoreCaseHashtable();
                row.CopyFrom(importRow);
                returnValue.Add(row);

                // Several imported rows with the same key share one group, and all of them get the
                // stored values.
                importKeys[key].Add(row);

            }

            var constraintFilter = new IgnoreCaseHashtable();
            constraintFilter.Add("$or",condition);

            // Int32.MaxValue is passed so that every matching stored record is returned.
            var existsData = this.StoreCenter.PullQuerySource(SelvirioControl.GlobalObject.GetDomainNumber(), CurrentFunctionalInfo.Key,
                                            this.baseDataScheam.Clone(),
                                            constraintFilter,
                                            Int32.MaxValue);
            if (existsData == null)
                return returnValue;

            // For each stored record whose key string matches a group, every column of the
            // returned table overwrites the same field in each imported copy. Stored values
            // therefore replace imported ones for those columns, and stored records with no
            // matching import are skipped.
            foreach (var row in existsData.Rows.OfType<DataRow>())
            {
                var key = string.Empty;
                foreach (var logicKey in LogicKeys)
                {
                    key += string.Format("{0}:{1};", logicKey, row[logicKey]);
                }

                if(!importKeys.ContainsKey(key))
                    continue;

                foreach (var importRow in importKeys[key])
                {
                    foreach (DataColumn column in existsData.Columns)
                    {
                        importRow[column.ColumnName] = row[column.ColumnName];
                    }
                }
            }


            return returnValue;
            
        }

        /// <summary>
        /// Pushes only the changed rows. It then replaces the bound table's rows with the returned
        /// table and accepts them, so the grid shows the push result rather than the earlier pull.
        /// If dsMaster is not bound to a DataTable, the accepted result is bound directly.
        /// </summary>
        private void SaveImportData(DataTable importdata)
        {
            var diff = importdata.GetChanges();
            if (diff == null) return;
            var pushResult = this.StoreCenter.PushQuerySource(SelvirioControl.GlobalObject.GetDomainNumber(),
                                                              this.CurrentFunctionalInfo.Key, diff);
            var ds = this.dsMaster.DataSource as DataTable;
            if (ds != null)
            {
                ds.Rows.Clear();
                ds.Merge(pushResult);
                ds.AcceptChanges();

            }
            else
            {
                pushResult.AcceptChanges();
                this.dsMaster.DataSource = pushResult;
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExport(object sender, ActionEventArgs e)
        {
            // Exports only the selected rows, taken from the print source after the helpers have
            // run.
            var ds = this.GetReportSource();
            if (ds == null || ds.Tables.Count == 0)
                return;

            var sfd = new SaveFileDialog
            {
                Filter = "Microsoft Excel 2003 files|*.xls|All files|*.*"
            };
            if (sfd.ShowDialog() != DialogResult.OK)
                return;

            // ImageLink columns are removed by looking them up in the schema field rows, so they
            // never reach the Excel file.
            foreach (DataRowView rowV in schemaEntiy.DefaultView)
            {
                if (new LabelFieldTypeInfo(rowV["FFieldType"]).CurrentType == LabelFieldType.ImageLink)
                {
                    var key = rowV.GetValue<String>("FNumber");
                    if (ds.Tables[0].Columns.Contains(key))
                    {
                        ds.Tables[0].Columns.Remove(key);
                    }
                }
            }
            
            ExcelHelper.ExportSheets(sfd.FileName, this.CurrentFunctionalInfo.Caption, ds.Tables[0], false, true);
        }

        /// <summary>
        /// Opens the template dialog on the current selection's DataSet. A COMException from the
        /// report designer shows an error instead of propagating, and the using block disposes the
        /// dialog either way.
        /// </summary>
        private void OnTemplatePrint(object sender, ActionEventArgs e)
        {
            using (var dlg = new TemplateForm(
                CurrSettingKey, 
                CurrentFunctionalInfo.Caption, 
                GetReportSource(), true,
                FunctionalInfo))
            {
                try
                {
                    dlg.StartPosition = FormStartPosition.CenterParent;
                    dlg.ShowDialog();
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    LtMessageBox.MessageError("抱歉！报表设计器开小差了，请重新唤醒这家伙。");
                }
            }
        }

        /// <summary>
        /// A later registration under the same key replaces the earlier handler.
        /// </summary>
        public void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            if (this.ActionHandlers.ContainsKey(actionKey))
            {
                this.ActionHandlers[actionKey] = handler;
            }
            else
            {
                this.ActionHandlers.Add(actionKey, handler);
            }
        }

        /// <summary>
        /// Starts from the base result and ANDs in each action's own rule: a current record for
        /// View, Modify and Delete, plus the matching permission. Import and Export check the
        /// permission names "Import" and "Export". Help and unknown keys keep the base result.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var returnValue = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "View":
                    {
                        returnValue = returnValue && this.dsMaster.Current != null;
                    }
                    break;
                case "Append":
                    {
                        returnValue = returnValue && this.HasPermission("CanAdd");
                    }
                    break;
                case "Modify":
                    {
                        returnValue = returnValue &&
                                      this.HasPermission("CanModify") && this.dsMaster.Current != null;
                    }
                    break;
                case "Delete":
                    {
                        returnValue = returnValue &&
                                      this.HasPermission("CanDelete") && this.dsMaster.Current != null;
                    }
                    break;
                case "Print":
                    {
                        returnValue = returnValue && this.HasPermission("CanPrint");
                    }
                    break;
                case "Import":
                    {
                        returnValue = returnValue && this.HasPermission("Import");
                    }
                    break;
                case "Export":
                    {
                        returnValue = returnValue && this.HasPermission("Export");
                    }
                    break;
                default:
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Does nothing without a chosen filter column or a bound table. A non-empty keyword
        /// becomes a case-insensitive regex on that column; for example, "A.1" becomes ".*A\.1.*"
        /// with option "i". An empty keyword sends an empty condition. Results replace the table's
        /// rows and are accepted, and a null result clears the table.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (this.cbSearchFilter.EditValue == null)
                return;

            var dTable = (DataTable)this.dsMaster.DataSource;
            if (dTable == null)
                return;

            var condition = new IgnoreCaseHashtable();
            if ((this.cbSearchKeyword.EditValue != null) && !string.IsNullOrEmpty(this.cbSearchKeyword.EditValue.ToString()))
            {
                var mongCondition = new IgnoreCaseHashtable { { "$regex", string.Format(@".*{0}.*", Regex.Escape(this.cbSearchKeyword.EditValue.ToString())) }, { "$options", "i" } };
                condition[(string)this.cbSearchFilter.EditValue] = mongCondition;
            }
            var dt = this.StoreCenter.PullQuerySource(SelvirioControl.GlobalObject.GetDomainNumber(),
                CurrentFunctionalInfo.Key, dTable.Clone(),
                condition, this.MaxRecordCount);
            // Clearing and accepting leaves an empty, unchanged table; the UI is rebuilt so
            // record-bound actions are disabled.
            if (dt == null)
            {
                ((DataTable)this.dsMaster.DataSource).Rows.Clear();
                ((DataTable)this.dsMaster.DataSource).AcceptChanges();
                this.FunctionalContainer.BuildCurrentUI();
                return;
            }
            dTable.Rows.Clear();
            dTable.Merge(dt);
            dTable.AcceptChanges();
            this.FunctionalContainer.BuildCurrentUI();
        }
        #endregion

        /// <summary>
        /// A left double-click that lands on a row opens Modify when the user may modify records,
        /// and View otherwise. Null sender and arguments are passed because neither handler reads
        /// them.
        /// </summary>
        private void masterGridView_RowClick(object sender, RowClickEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (e.Clicks >= 2))
            {
                GridHitInfo hitInfo = this.masterGridView.CalcHitInfo(e.Location);
                if (!hitInfo.InRow)
                    return;
                if (this.HasPermission("CanModify"))
                {
                    this.OnModifyAction(null, null);
                }
                else
                {
                    this.OnViewAction(null, null);
                }

            }

        }


        /// <summary>
        /// Disposes the components container, which owns dsMaster and the two error providers,
        /// before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a split container with the search box, filter and grid group on the left and the
        /// preview group in the fixed right panel. MultiSelect on masterGridView allows the
        /// multi-row selection that printing, export and delete work on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            this.dsMaster = new System.Windows.Forms.BindingSource(this.components);
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.cbSearchKeyword = new DevExpress.XtraEditors.TextEdit();
            this.masterGrid = new DevExpress.XtraGrid.GridControl();
            this.masterGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbSearchFilter = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.plPrint = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSearchKeyword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSearchFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plPrint)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutViewCard1
            // 
            this.layoutViewCard1.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutViewCard1.Name = "layoutViewTemplateCard";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dsMaster;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.groupControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.plPrint);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(800, 600);
            this.splitContainerControl1.SplitterPosition = 243;
            this.splitContainerControl1.TabIndex = 3;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.btnSearch);
            this.groupControl1.Controls.Add(this.cbSearchKeyword);
            this.groupControl1.Controls.Add(this.masterGrid);
            this.groupControl1.Controls.Add(this.cbSearchFilter);
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(551, 600);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "普通标签数据区";
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(486, 25);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(60, 24);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "查找";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cbSearchKeyword
            // 
            this.cbSearchKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSearchKeyword.Location = new System.Drawing.Point(154, 25);
            this.cbSearchKeyword.Name = "cbSearchKeyword";
            this.cbSearchKeyword.Size = new System.Drawing.Size(326, 22);
            this.cbSearchKeyword.TabIndex = 2;
            // 
            // masterGrid
            // 
            this.masterGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.masterGrid.Location = new System.Drawing.Point(0, 53);
            this.masterGrid.MainView = this.masterGridView;
            this.masterGrid.Name = "masterGrid";
            this.masterGrid.Size = new System.Drawing.Size(551, 547);
            this.masterGrid.TabIndex = 0;
            this.masterGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.masterGridView});
            // 
            // masterGridView
            // 
            this.masterGridView.GridControl = this.masterGrid;
            this.masterGridView.Name = "masterGridView";
            this.masterGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.masterGridView.OptionsSelection.MultiSelect = true;
            this.masterGridView.OptionsView.ColumnAutoWidth = false;
            this.masterGridView.OptionsView.ShowGroupPanel = false;
            this.masterGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.masterGridView_RowClick);
            // 
            // cbSearchFilter
            // 
            this.cbSearchFilter.Location = new System.Drawing.Point(5, 25);
            this.cbSearchFilter.Name = "cbSearchFilter";
            this.cbSearchFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSearchFilter.Size = new System.Drawing.Size(143, 22);
            this.cbSearchFilter.TabIndex = 0;
            // 
            // plPrint
            // 
            this.plPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.plPrint.Location = new System.Drawing.Point(0, 0);
            this.plPrint.Name = "plPrint";
            this.plPrint.Size = new System.Drawing.Size(243, 600);
            this.plPrint.TabIndex = 1;
            this.plPrint.Text = "标签打印预览";
            // 
            // BaseLabelDocumentControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "BaseLabelDocumentControl";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbSearchKeyword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSearchFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plPrint)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

/*
 * Hosts a label-printing screen: a searchable grid on the left and a print preview on the right.
 * On load it builds grid columns from the function setting's "uiLayout.queryGrid" entries, binds
 * the first query result, and attaches a PreviewFrame that is rebuilt from the selected rows
 * whenever the selection changes. Searching turns the keyword into a case-insensitive regex "$or"
 * filter over the fields flagged isQueryFilter. The Print action opens TemplateForm with the same
 * selected-row data set, which GetReportSource builds for both the preview and printing.
 * Subclasses must override CreateLabelController, because the base version throws and every data
 * path goes through LabelController.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using LabelCloud.Business.LabelServices;
using Selvirio.Common;
using LabelCloud.Business.Authentication;
using LabelCloud.Business.DataServices;
using Selvirio.Business;
using Selvirio.UI.Utils;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using Selvirio.UI;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionHandler = Selvirio.Common.ActionHandler;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    /// <summary>
    /// 普通标签主功能单元
    /// </summary>
    public partial class GeneralLabelControlBase : MdiChildControl
    {

        #region 属性

        /// <summary>
        /// 读取记录的个数限制
        /// </summary>
        protected int MaxRecordCount
        {
            // Read from local user settings on every access, so changes apply to the next search;
            // the initial load in OnInitializationDataSource uses a fixed limit of 50 instead.
            get { return ConstantsClient.GetLocalUserSetting().GetValue<int>("DefaultRecourdCount"); }
        }

        /// <summary>
        /// 标签控制器
        /// </summary>
        protected IGeneralLabelController LabelController
        {
            get
            {
                // Created once and cached in the field; because the base CreateLabelController
                // throws SelvirioException, the first access fails unless a subclass overrides it.
                if (this.labelController == null)
                {
                    labelController = this.CreateLabelController(GlobalObject.GetDomainNumber(), this.CurrentFunctionalInfo.Key);
                }
                return labelController;
            }
        }

        /// <summary>
        /// 设置Key
        /// </summary>
        protected Guid CurrSettingKey
        {
            get
            {
                // A missing or empty "settingKey" argument falls back to the functional Id; a
                // non-empty string that is not a GUID makes the Guid constructor throw
                // FormatException.
                var key = this.FunctionalArgs.GetString("settingKey");
                if(string.IsNullOrEmpty(key))
                    return this.CurrentFunctionalInfo.Id;
                
                var currSettingKey = new System.Guid(key);
                // The empty GUID is treated like a missing key and also falls back to the
                // functional Id.
                if (currSettingKey == Guid.Empty)
                    return CurrentFunctionalInfo.Id;

                return currSettingKey;

            }
        }

        #endregion

        /// <summary>
        /// 功能点控制器实例
        /// </summary>
        private LabelCloud.Business.LabelServices.IGeneralLabelController labelController;

        /// <summary>
        /// 模糊查询时可以用于查询的字段列表
        /// </summary>
        private readonly IList<string> QueryFields = new List<string>();

        public GeneralLabelControlBase()
        {
            InitializeComponent();
            this.Load += new EventHandler(GeneralLabelControl_Load);
        }



        /// <summary>
        /// 检查当前功能是否符合收费模块的规定
        /// </summary>
        protected bool CheckLicenses()
        {
            var modulePortal = GlobalObject.Container.Resolve<IModulePortal>("ServerObj");

            var domainNumber = GlobalObject.GetDomainNumber();
            // The cast gives the null argument a type, which overload resolution needs.
            var moduleInfos = modulePortal.GetModuleInfos(domainNumber, (IgnoreCaseHashtable)null);

            return this.CheckLicenses(moduleInfos);
        }

        /// <summary>
        /// 根据模块信息验证身份
        /// </summary>
        /// <param name="moduleInfos"></param>
        /// <returns></returns>
        protected virtual bool CheckLicenses(DataTable moduleInfos)
        {
            // Only the first row matching the module key is examined; with no row, the user is
            // told and the check fails.
            var rows = moduleInfos.Select("FModuleKey='printLabelModule'");
            if (rows.Length == 0)
            {
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }
            var currTime = GlobalObject.GetCurrentTime();

            // An unexpired module passes without counting records; the comparison is inclusive, so
            // an expiry equal to the current time still passes.
            if (rows[0].GetValue<DateTime>("FExpDate") >= currTime)
                return true;

            var queryCount = GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj").GetQuerySourceRecordCount(GlobalObject.GetDomainNumber(), this.CurrentFunctionalInfo.Key, new IgnoreCaseHashtable());
            // After expiry the function still works as a trial while stored records stay under
            // 1000: 999 passes, 1000 fails and shows the count in the message.
            if (queryCount < 1000)
                return true;

            LtMessageBox.MessageError(string.Format("当前功能已存有{0}行有效标签数据，超出试用限制，如需继续使用请购买‘云打印’模块授权", queryCount));

            return false;
        }

        protected override void OnInitialization()
        {
            // Base initialization runs first, then the action list is rebuilt, then handlers are
            // registered for the keys that list defines.
            base.OnInitialization();
            OnInitializationActionGroups(this.CurrentFunctionalInfo.ActionGroups);
            OnInitializationActionHandle();
        }

        private void GeneralLabelControl_Load(object sender, EventArgs e)
        {
            // The preview frame is set up before the grid has columns or data, so its first report
            // source holds the schema with no rows; the search click is wired only after the data
            // source exists.
            this.OnInitializationPrintFrame();
        
            this.OnInitializationDataSource();
            this.btnSearch.Click += new EventHandler(this.BtnSearch_Click);
        }

        /// <summary>
        /// 初始化数据源及数据列
        /// </summary>
        private void OnInitializationDataSource()
        {
            // The initial load uses an empty filter and at most 50 records; the settings give both
            // the schema table (queryTable) and the column layout (queryGrid).
            var queryTable = this.LabelController.GetQueryTable(GlobalObject.GetDomainNumber(), this.CurrentFunctionalInfo.Key, new IgnoreCaseHashtable(), 50);
            var funcSettingHt = this.LabelController.GetFunctionSetting(GlobalObject.GetDomainNumber(), this.CurrentFunctionalInfo.Key);
            var dtQueryData = funcSettingHt.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            var queryGridHt = funcSettingHt.GetValueByPath<IgnoreCaseHashtable>("uiLayout.queryGrid");

            var visibleIndex = 0;
            this.masterGridView.Columns.Clear();
            this.QueryFields.Clear();

            // A layout entry is skipped when its setting is null or its field is not in the schema
            // table; VisibleIndex counts only added columns, so if the second of three entries is
            // skipped the columns get 0 and 1.
            foreach (var item in queryGridHt)
            {
                var colSetting = (IgnoreCaseHashtable)item.Value;
                if (colSetting == null || dtQueryData.Columns[colSetting.GetString("field")] == null)
                    continue;

                // Only fields flagged here are searched by BtnSearch_Click; the list is cleared
                // first so a reload does not duplicate entries.
                if (colSetting.ContainsKey("isQueryFilter") && (bool)colSetting["isQueryFilter"])
                    this.QueryFields.Add(colSetting["field"].ToString());

                var gridColumn = new GridColumn()
                {
                    FieldName = colSetting["field"].ToString(),
                    Caption = colSetting["caption"].ToString()
                };
                gridColumn.AppearanceHeader.Options.UseFont = true;

                // An explicit displayFormat wins; otherwise only DateTime columns get a default
                // format, and other types show raw values.
                if (colSetting.ContainsKey("displayFormat"))
                {
                    gridColumn.DisplayFormat.FormatString = colSetting["displayFormat"].ToString();
                }
                else if (dtQueryData.Columns[gridColumn.FieldName].DataType == typeof(DateTime))
                {
                    gridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gridColumn.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                }

                gridColumn.OptionsColumn.AllowEdit = false;
                gridColumn.OptionsColumn.ReadOnly = true;

                // Primary-key columns are marked by a bold header only; this does not affect
                // editing or sorting.
                if (colSetting["isPrimaryKey"] != null && (bool)colSetting["isPrimaryKey"])
                    gridColumn.AppearanceHeader.Font = new Font(gridColumn.AppearanceHeader.Font, FontStyle.Bold);

                gridColumn.Visible = true;
                gridColumn.VisibleIndex = visibleIndex++;
                this.masterGridView.Columns.Add(gridColumn);
            }

            // A null query result is replaced by an empty clone of the schema, so the configured
            // columns still bind.
            if (queryTable == null)
                queryTable = dtQueryData.Clone();

            this.dsMaster.DataSource = queryTable;
            this.masterGrid.DataSource = this.dsMaster;
            this.masterGridView.BestFitColumns();
            this.masterGridView.SetStyleByGlobal();
            this.FunctionalContainer.BuildCurrentUI();
        }

        /// <summary>
        /// 搜索按钮
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            // The keyword is wrapped as ".*keyword.*" with option "i"; for keyword "ab" and fields
            // A and B the filter is {$or: [{A: {$regex: ".*ab.*", $options: "i"}}, {B: the
            // same}]}, and both branches share one inner hashtable.
            var searchKeywordQueryHasht = new IgnoreCaseHashtable()
            {
                { "$regex", string.Format(".*{0}.*", this.cbSearchKeyword.EditValue) },
                { "$options", "i" }
            };

            var orQueryList = new List<IgnoreCaseHashtable>(
                        from field in this.QueryFields
                        select new IgnoreCaseHashtable(){ { field, searchKeywordQueryHasht } }
                     );

            // With no filter fields the query hashtable is empty and the keyword is ignored.
            var queryHt = orQueryList.Count != 0
                ? new IgnoreCaseHashtable() { { "$or", orQueryList } }
                : new IgnoreCaseHashtable();


            try
            {
                // Searches are capped by MaxRecordCount rather than the fixed 50 used at load.
                var queryTable = this.LabelController.GetQueryTable(GlobalObject.GetDomainNumber(), this.CurrentFunctionalInfo.Key, queryHt, this.MaxRecordCount);

                this.dsMaster.DataSource = queryTable;
                this.FunctionalContainer.BuildCurrentUI();
            }
            catch (SelvirioException err)
            {
                // SelvirioException messages are shown to the user; any other exception is only
                // logged, and the grid keeps its previous data.
                LtMessageBox.MessageError(err.Message);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        protected virtual IGeneralLabelController CreateLabelController(string domainNumber, string funcNumber)
        {
            throw new SelvirioException("功能点控制器配置错误");
        }

        /// <summary>
        /// 初始化ActionInfo信息
        /// </summary>
        protected virtual void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            // Whatever groups came with the functional info are discarded, leaving only Print and
            // Help.
            actionGroups.Clear();
            this.AppendActionInfo(
               8,
               "Print",
               Selvirio.Common.Global.GetLangAtClient("Global_DocumentBase_PrintTemplate"),
               Properties.Resources.Img_B_004,
               Keys.None);

            this.AppendActionInfo(99, "Help", Selvirio.Common.Global.GetLangAtClient("Global_Common_Help"), Properties.Resources.Img_B_039);
        }

        /// <summary>
        /// 初始化ActionHandle事件
        /// </summary>
        protected virtual void OnInitializationActionHandle()
        {
            // Keys must match those appended in OnInitializationActionGroups;
            // RegisterActionHandler replaces any earlier handler for the same key.
            this.RegisterActionHandler("Print", this.OnTemplatePrint);

            this.RegisterActionHandler("Help", (sender, e) => { LtMessageBox.OnlineHelp("PrintLabelApp_BaseLabel#PrintLabelApp_BLOper"); });

            this.masterGridView.SetStyleByGlobal();
            // The group caption shows the plain source title when nothing is selected, or the
            // title formatted with the selected-row count.
            this.masterGridView.SetSelectionUpdateCallback(delegate(int rowCount)
            {
                if (rowCount == 0)
                    this.groupControl1.Text = Selvirio.Common.Global.GetLangAtClient("Global_BaseLabelDoc_SourceTitle");
                else
                    this.groupControl1.Text = string.Format(Selvirio.Common.Global.GetLangAtClient("Global_SelectionRowFormat"), Selvirio.Common.Global.GetLangAtClient("Global_BaseLabelDoc_SourceTitle"), rowCount);
            });


            this.cbSearchKeyword.KeyUp += new KeyEventHandler(delegate(object sender, KeyEventArgs e)
            {
                // Only Enter triggers a search; it is marked handled after the search runs.
                if (e.KeyCode != System.Windows.Forms.Keys.Return)
                    return;
                this.BtnSearch_Click(sender, e);
                e.Handled = true;
            });


        }



        /// <summary>
        /// Print additionally requires the CanPrint permission on top of the base decision; other
        /// actions keep the base result.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {

            var canUse = base.OnCanUseAction(actionInfo);

            var actionKey = actionInfo.Key;
            switch (actionKey)
            {
                case "Print":
                    canUse &= this.HasPermission("CanPrint");
                    break;
            }

            return canUse;
        }

        /// <summary>
        /// 响应打印按钮
        /// </summary>
        private void OnTemplatePrint(object sender, ActionEventArgs e)
        {
             // The report source is built from the current selection when Print is clicked; the
             // using block disposes the form after the dialog closes or fails.
             using (var reportForm = new TemplateForm(this.CurrSettingKey, this.CurrentFunctionalInfo.Caption, this.GetReportSource(),true, this.FunctionalInfo))
             {
                try
                {
                  reportForm.StartPosition = FormStartPosition.CenterParent;

                  reportForm.ShowDialog();
              
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Only COM errors are caught here; any other exception from the dialog
                    // propagates.
                    LtMessageBox.MessageError("抱歉！报表设计器加载时出错，请重新打开功能点。");
                }
             }
        }


        #region 打印

        /// <summary>
        /// 打印框架
        /// </summary>
        PreviewFrame previewFrame;

        private void OnInitializationPrintFrame()
        {

            // In design mode no frame is created and no selection handler is attached, so
            // masterGridView_SelectionChanged never sees a null previewFrame.
            if (this.IsDesignMode)
                return;

            previewFrame = new PreviewFrame();
            // The predicate accepts every column.
            previewFrame.UpdateTemplateExplorer(this.CurrentFunctionalInfo.Caption,this.CurrSettingKey, this.GetReportSource(), this.masterGridView, col => true);
            previewFrame.Parent = this.plPrint;
            previewFrame.Dock = DockStyle.Fill;
            previewFrame.UpdateTemplateViewer();
            this.masterGridView.SelectionChanged += new SelectionChangedEventHandler(masterGridView_SelectionChanged);
        }

        void masterGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each selection change rebuilds the whole report source, including a fresh
            // GetFunctionSetting call.
            this.previewFrame.UpdateTemplateViewer(this.GetReportSource());
        }

        private DataSet GetReportSource()
        {
            // Settings are fetched on every call so the output table's columns follow the
            // configured schema, not the grid's columns.
            var funcSettingHt = this.LabelController.GetFunctionSetting(GlobalObject.GetDomainNumber(), this.CurrentFunctionalInfo.Key);

            var reportSource = new DataSet() { DataSetName = this.CurrentFunctionalInfo.Caption };

            // With no selected rows the table keeps its schema but has no rows.
            var masterGridRowSelection = this.masterGridView.GetSelectedRows();
            var dtQueryData = funcSettingHt.GetValueByPath<DataTable>("dataSource.querySource.queryTable").Clone();

            /*导出选中的行数据*/
            if (masterGridRowSelection.Length > 0)
            {
                foreach (var rowIndex in masterGridRowSelection)
                {
                    var selDr = ((DataRowView)this.masterGridView.GetRow(rowIndex));

                    // Rows go through the DefaultView; EndEdit commits each new row into
                    // dtQueryData.
                    var newDr = dtQueryData.DefaultView.AddNew();

                    foreach (DataColumn col in dtQueryData.Columns)
                    {
                        newDr[col.ColumnName] = selDr[col.ColumnName];
                    }
                    newDr.EndEdit();
                }
            }

            // The internal id columns are removed after copying, so they never reach templates or
            // helpers.
            if (dtQueryData.Columns.Contains("_id"))
                dtQueryData.Columns.Remove("_id");

            if (dtQueryData.Columns.Contains("__ROWID__"))
                dtQueryData.Columns.Remove("__ROWID__");

            var printTable = dtQueryData;
            // Helpers implementing ILabelFormHelper run in order, each receiving the previous
            // one's table, so the last helper's result is printed.
            foreach (var helper in this.CurrentHelpers)
            {
                if (helper is ILabelFormHelper)
                {
                    printTable = (helper as ILabelFormHelper).GetPrintTableSource(printTable);
                }
            }
            reportSource.Tables.Add(printTable);


            return reportSource;
        }

        #endregion
        #region rule

        /// <summary>
        /// 注册事件响应
        /// </summary>
        protected void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            // A second registration for the same key replaces the first instead of throwing.
            if (this.ActionHandlers.ContainsKey(actionKey))
            {
                this.ActionHandlers[actionKey] = handler;
            }
            else
            {
                this.ActionHandlers.Add(actionKey, handler);
            }
        }

        #endregion

    }
}

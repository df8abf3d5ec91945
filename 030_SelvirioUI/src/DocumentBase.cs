/*
 * Provides a base form for master/detail document screens, built around a master SmartSource with
 * an optional master GridView, a search panel and a tab control holding a grid page and a card
 * page. OnInitialization runs the virtual setup hooks in a fixed order (data sources, action
 * groups, action handlers, grids, control status, search fields), then requires MasterSource to be
 * set and hooks its events. Actions are enabled by OnCanUseAction from the function's permission
 * map, the Can* flags and EditMode. The EditMode setter drives OnEditModeChange, which hides the
 * grid page and walks every control, switching bound editors between read-only and editable.
 * During that walk each SmartSource gets its events hooked once, and lookup columns get key and
 * button handlers whose results are written back later through BeginInvoke.
 */
#region Using namespace

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using Selvirio.Business.PrintService;
using Selvirio.UI.AdvancedQuery;
using Selvirio.UI.Properties;

#endregion

namespace Selvirio.UI
{
    /// <summary>
    /// 业务界面基类, 具有主从界面主要特性
    /// </summary>
    public class DocumentBase : MdiChildForm
    {
        #region Control Event

        /// <summary>
        /// Raised by the EditMode setter after the new value is stored and before the container UI
        /// is rebuilt.
        /// </summary>
        public event EventHandler EditModeChanged;

        #endregion

        #region Members

        /// <summary>
        /// Tracks, for each grid view passed to SetGridViewEditMode, whether it was last made
        /// editable; GridViewKeyUp deletes rows only in views that are present here and flagged
        /// true.
        /// </summary>
        private readonly Dictionary<GridView, bool> viewEditModeStatus =
            new Dictionary<GridView, bool>();

        /// <summary>
        /// Maps each lookup column to the editors and grid views that display it, so
        /// OnAllSourceLookuped can push a lookup result to all of them; AppendLookupColumnEditor
        /// keeps each list free of duplicates.
        /// </summary>
        private readonly Dictionary<LookupColumn, List<object>> lookupControls =
            new Dictionary<LookupColumn, List<object>>();

        /// <summary>
        /// Holds the SmartSources whose events are already hooked; AppendDataSource checks this
        /// list so the handlers are attached only once per source.
        /// </summary>
        private readonly List<SmartSource> dataSources =
            new List<SmartSource>();

        #endregion

        #region Constructors

        public DocumentBase()
        {
            // Builds the designer layout: a top panel holding the search panel, and a tab control
            // with a grid page and a card page.
            InitializeComponent();
        }

        #endregion

        #region Action Methods

        public void RegisterActionHandler
            (string actionKey, ActionHandler handler)
        {
            // A key that is already registered has its handler replaced rather than gaining a
            // second one, so an override can call the base registration and then re-register
            // individual keys.
            if (ActionHandlers.ContainsKey(actionKey))
                ActionHandlers[actionKey] = handler;
            else
                ActionHandlers.Add(actionKey, handler);
        }

        #endregion

        #region Properties

        /// <summary>
        /// 主Grid对象属性
        /// </summary>
        [Browsable(false)]
        public GridView MasterGridView { get; protected set; }

        /// <summary>
        /// 主数据集合对象属性
        /// </summary>
        [Browsable(false)]
        public SmartSource MasterSource { get; protected set; }

        /// <summary>
        /// ERP统账号数据库访问实例
        /// </summary>
        protected ISingleDbAccess DbInstance
        {
            get
            {
                // The proxy is resolved once and cached. The getter returns null without caching
                // when there is no Passport or the auth info is not SelvirioAuthInfo, so a later
                // call retries.
                if (dbInstance == null)
                {
                    var passport = GlobalObject["Passport"] as Passport;

                    if (passport == null) return null;
                    if (!(passport.AuthInfo is SelvirioAuthInfo)) return null;

                    var authInfo = passport.AuthInfo as SelvirioAuthInfo;
                    // The data access proxy is resolved for the ERP account number of the
                    // logged-in user.
                    dbInstance = ProxyFactory.ResolveProxy<ISingleDbAccess>(authInfo.ErpAccountNumber);
                }

                return dbInstance;
            }
        }
        private ISingleDbAccess dbInstance;

        [Browsable(false)]
        public GridControl MasterGridControl
        {
            // Returns null when no master grid view has been assigned.
            get { return MasterGridView == null ? null : MasterGridView.GridControl; }
        }
        /// <summary>
        /// 是否可以添加属性
        /// </summary>
        protected bool CanAppend { get; set; }
        /// <summary>
        /// 是否可以更改属性
        /// </summary>
        protected bool CanModify { get; set; }

        /// <summary>
        /// 是否可以删除属性
        /// </summary>
        protected bool CanDelete { get; set; }

        /// <summary>
        /// 是否可以打印属性
        /// </summary>
        protected bool CanPrint { get; set; }

        /// <summary>
        /// 当前登录验证
        /// </summary>
        public Passport Passport
        {
            // Uses a direct cast, so a value of another type throws, whereas DbInstance returns
            // null in that case.
            get { return (Passport)GlobalObject["Passport"]; }
        }

        /// <summary>
        /// 编辑模式
        /// </summary>
        [Browsable(false)]
        public bool EditMode
        {
            get { return editMode; }
            set
            {
                // OnEditModeChange runs before the field is stored, so code it calls still reads
                // the old EditMode value; the setter runs in full even when the value does not
                // change.
                OnEditModeChange(value);

                editMode = value;

                if (EditModeChanged != null) 
                    EditModeChanged(this, EventArgs.Empty);

                // Runs last, so the container rebuild sees the new EditMode value and everything
                // OnEditModeChange has changed.
                FunctionalContainer.BuildCurrentUI();
            }
        }
        private bool editMode;
        #endregion

        #region Protected Properties
        /// <summary>
        /// 获取当前用户的Guid
        /// </summary>
        public Guid UserId
        {
            get
            {
                var authInfo = (SelvirioAuthInfo)Passport.AuthInfo;

                // The user Guid is queried once and cached in GlobalObject; a null query result is
                // cached as Guid.Empty, so it is not queried again.
                if (!GlobalObject.ContainsKey("UserGuid"))
                {
                    var result = ContainerAdapter
                        .Resolve<IProxyFactory>()
                        .ResolveProxy<ISingleDbAccess>()
                        .ExecuteScalar(SqlResources.TemplateFrame_GetUserId,
                            authInfo.UserId, authInfo.ErpAccountNumber);

                    if (result != null)
                        GlobalObject["UserGuid"] = result;
                    else
                        GlobalObject["UserGuid"] = Guid.Empty;
                }

                // The cast assumes the cached scalar is a Guid.
                return (Guid)GlobalObject["UserGuid"];
            }
        }
        /// <summary>
        /// 视图编辑状态
        /// </summary>
        /// <remarks>仅当视图字段可编辑时，有效</remarks>
        protected Dictionary<GridView, bool> ViewEditModeStatus
        {
            get { return viewEditModeStatus; }
        }

        protected Dictionary<LookupColumn, List<object>> LookupControls
        {
            get { return lookupControls; }
        }

        protected List<SmartSource> DataSources
        {
            get { return dataSources; }
        }
        /// <summary>
        /// 当前容器(主)窗体
        /// </summary>
        protected Form ContainerForm
        {
            get
            {
                // Cursor changes made during save and delete go to the MDI parent when this form
                // is hosted as an MDI child.
                if (IsMdiChild)
                    return MdiParent;
                else
                    return this;
            }
        }

        #endregion

        #region Protected Part for Default Actions

        /// <summary>
        /// 获得下一个TabPage
        /// </summary>
        /// <param name="tabControl"></param>
        /// <returns></returns>
        protected XtraTabPage GetNextTabPage(XtraTabControl tabControl)
        {
            // Starts at the page after the selected one and wraps to index 0 only when the
            // selected page is the last; from there it scans forward to the end and returns the
            // first page that is both enabled and visible, or null.
            var currentIndex = tabControl.SelectedTabPageIndex;
            // With three pages and index 1 selected, the scan covers only page 2, and a hidden
            // page 2 gives null. With index 2 selected, the scan covers 0 to 2, so it can return
            // the selected page itself.
            var nextIndex = currentIndex >= TabControl.TabPages.Count - 1 ? 0 : currentIndex + 1;

            XtraTabPage result = null;
            for (var i = nextIndex; i < tabControl.TabPages.Count; i++)
            {
                var aTabPage = tabControl.TabPages[i];
                if (aTabPage.PageEnabled && aTabPage.PageVisible)
                {
                    result = aTabPage;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 初始化Action组
        /// </summary>
        protected virtual void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            // Clears any groups already present, so the list holds only the groups built here.
            actionGroups.Clear();

            var navigationGroup = new ActionInfoGroup
            {
                new ActionInfo("First", Resources.DocumentBase_First, Resources.Common_First, Shortcut.AltUpArrow, false),
                new ActionInfo("Previous", Resources.DocumentBase_Previous, Resources.Common_Previous, Shortcut.AltLeftArrow, false),
                new ActionInfo("Next", Resources.DocumentBase_Next, Resources.Common_Next, Shortcut.AltRightArrow, false),
                new ActionInfo("Last", Resources.DocumentBase_Last, Resources.Common_Last, Shortcut.AltDownArrow, false)
            };

            // The PageChange button shows the page it would switch to, falling back to the current
            // page when no other page qualifies.
            var page = GetNextTabPage(TabControl) ?? TabControl.SelectedTabPage;
            var pageChangeAction = new ActionInfo("PageChange", page.Text, page.Image, Shortcut.F4);
            // OnPageChangeAction later overwrites this entry with the page the next press would
            // show.
            pageChangeAction.Properties["CurrentPage"] = TabControl.SelectedTabPage; // 初始页面

            var pageChangeGroup = new ActionInfoGroup { pageChangeAction };

            var activeGroup = new ActionInfoGroup
            {
                new ActionInfo("Append", Resources.DocumentBase_Append, Resources.Common_DocAppend, Shortcut.CtrlIns, true),
                new ActionInfo("Modify", Resources.DocumentBase_Modify, Resources.Common_DocModify, Shortcut.F2, true),
                new ActionInfo("Delete", Resources.DocumentBase_Delete, Resources.Common_DocDelete, Shortcut.CtrlDel, true),
                new ActionInfo("Save", Resources.DocumentBase_Save, Resources.Common_Save, Shortcut.CtrlShiftS, true),
                new ActionInfo("Undo", Resources.DocumentBase_Undo, Resources.Common_Undo, Shortcut.CtrlShiftZ, true),
            };

            var printGroup = new ActionInfoGroup
            {
                new ActionInfo("Print", Resources.DocumentBase_Print, Resources.Simg_TemplatePrev ,Shortcut.CtrlShiftP, true)
            };

            // The two inserts at position 0 put the page-change group first and navigation second,
            // and the edit and print groups follow at the end.
            actionGroups.Insert(0, navigationGroup);
            actionGroups.Insert(0, pageChangeGroup);
            actionGroups.Add(activeGroup);
            actionGroups.Add(printGroup);

            // Close is added separately through the inherited AppendActionInfo rather than as part
            // of a group.
            AppendActionInfo(10, "Close", Resources.DocumentBase_Close, Resources.Common_Close);

            // OnInitialization sets CanAppend, CanModify and CanDelete from HasPermission before
            // calling this method, so these assignments replace those values; OnCanUseAction still
            // checks the function's own Permissions map first.
            CanAppend = true;
            CanModify = true;
            CanDelete = true;
            CanPrint = true;
        }
        /// <summary>
        /// 初始化Action的Enabled属性
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // A permission entry set to false disables the action whatever the state, while a key
            // with no entry falls through to the rules below.
            if (CurrentFunctionalInfo.Permissions.ContainsKey(actionInfo.Key))
                if (!CurrentFunctionalInfo.Permissions[actionInfo.Key]) return false;

            switch (actionInfo.Key)
            {
                case "PageChange":
                    // Only visible pages are counted, so PageChange is enabled only when more than
                    // one page is visible; enabled state is not counted.
                    var pageCount = 0;
                    foreach (XtraTabPage aTabPage in TabControl.TabPages)
                        pageCount += aTabPage.PageVisible ? 1 : 0;
                    return pageCount > 1;
                case "Append":
                    return !EditMode && CanAppend;
                case "Modify":
                    // Modify also needs a current master row, and this case reads MasterSource
                    // without a null check.
                    return !EditMode && CanModify && MasterSource.CurrentRowView != null;
                case "Delete":
                    // Delete is allowed only from the grid page and outside edit mode.
                    return !EditMode && CanDelete
                        && TabControl.SelectedTabPage == tabPageGrid
                        && MasterSource.CurrentRowView != null;
                case "Print":
                    return CanPrint && !EditMode;
                case "First":
                case "Previous":
                case "Next":
                case "Last":
                case "Close":
                    return !EditMode;
                case "Save":
                case "Undo":
                    return EditMode;
                default:
                    // Keys not listed here, including those added by subclasses, are enabled.
                    return true;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// 注册需要查询的字段(在搜索框显示的字段，用于快速搜索)
        /// </summary>
        protected void RegisterQuickSearchFields(params string[] columns)
        {
            // Passes the field names to the search panel for its quick search.
            searchPanel.RegisterQuickSearchFields(columns);
        }
        /// <summary>
        /// 初始化行动处理程序
        /// </summary>
        protected virtual void OnInitializationActionHandlers()
        {
            // Each key matches an ActionInfo key created in OnInitializationActionGroups;
            // OnInitialization calls this method right after building the groups.
            RegisterActionHandler("PageChange", OnPageChangeAction);
            RegisterActionHandler("First", OnMoveFirstAction);
            RegisterActionHandler("Previous", OnMovePreviousAction);
            RegisterActionHandler("Next", OnMoveNextAction);
            RegisterActionHandler("Last", OnMoveLastAction);
            RegisterActionHandler("Append", OnAppendAction);
            RegisterActionHandler("Modify", OnModifyAction);
            RegisterActionHandler("Undo", OnUndoAction);
            RegisterActionHandler("Save", OnSaveAction);
            RegisterActionHandler("Delete", OnDeleteAction);
            RegisterActionHandler("Print", OnPrint);
            RegisterActionHandler("Close", OnClose);
        }
        /// <summary>
        /// 初始化数据绑定对象
        /// </summary>
        /// <remarks>
        /// 系统设计为所有的数据源对象都集中在此方法初始化, 此方法将逻辑干预限制在最小范围
        /// </remarks>
        protected virtual void OnInitializationDataSources()
        {

        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        protected virtual void OnInitializationDataGrids()
        {
        }
        /// <summary>
        /// 初始化界面控件的状态(Readonly,Enabled)
        /// </summary>
        public virtual void OnInitializationControlStatus()
        {
            // Walks the whole form with edit mode off, so every bound editor starts read-only, and
            // each SmartSource and lookup editor found is registered.
            RaiseUpdateControlStatus(UpdateStatus.OnInitialization, false, this);
        }
        /// <summary>
        /// 初始化查询面板查询字段定义
        /// </summary>
        public virtual void OnInitializationRegisterSearchFields()
        {
            // Runs after OnInitializationDataSources, so MasterSource must already be set by then
            // for the panel to have a source.
            searchPanel.DataSource = MasterSource;
        }
        /// <summary>
        /// 呈现页面改变的动作
        /// </summary>
        public virtual void OnPageChangeAction(object sender, ActionEventArgs e)
        {
            // Selects the next page and then computes the page after it, so the button caption,
            // glyph and CurrentPage describe what the next press will show. With a grid page and a
            // card page and the grid page selected, the card page is selected and the button then
            // names the grid page.
            var nextPage = GetNextTabPage(TabControl);
            if (nextPage != null)
            {
                TabControl.SelectedTabPage = nextPage;
                nextPage = GetNextTabPage(TabControl);
                if (nextPage != null)
                {
                    e.ActionInfo.Caption = nextPage.Text;
                    e.ActionInfo.Glyph = nextPage.Image;
                    e.ActionInfo.Properties["CurrentPage"] = nextPage;
                }
            }
            // The UI is rebuilt even when there is no next page and the selection does not change.
            FunctionalContainer.BuildCurrentUI();
        }

        /// <summary>
        /// 呈现第一个
        /// </summary>
        public virtual void OnMoveFirstAction(object sender, ActionEventArgs e)
        {
            // With a master grid view, navigation moves the grid's focused row in its displayed
            // order; otherwise the source's position moves directly.
            if (MasterGridView != null)
                MasterGridView.MoveFirst();
            else
                MasterSource.MoveFirst();
        }

        /// <summary>
        /// 呈现前一个
        /// </summary>
        public virtual void OnMovePreviousAction(object sender, ActionEventArgs e)
        {
            if (MasterGridView != null)
                MasterGridView.MovePrev();
            else
                MasterSource.MovePrevious();
        }

        /// <summary>
        /// 呈现下一个
        /// </summary>
        public virtual void OnMoveNextAction(object sender, ActionEventArgs e)
        {
            if (MasterGridView != null)
                MasterGridView.MoveNext();
            else
                MasterSource.MoveNext();
        }

        /// <summary>
        /// 呈现最后一个
        /// </summary>
        public virtual void OnMoveLastAction(object sender, ActionEventArgs e)
        {
            if (MasterGridView != null)
                MasterGridView.MoveLast();
            else
                MasterSource.MoveLast();
        }

        /// <summary>
        /// 添加新记录
        /// </summary>
        public virtual void OnAppendAction(object sender, ActionEventArgs e)
        {
            // Edit mode is entered before AddNew, so the grid page is already hidden and the
            // editors unlocked when the new row appears.
            EditMode = true;
            MasterSource.AddNew();
        }

        /// <summary>
        /// 修改当前记录
        /// </summary>
        public virtual void OnModifyAction(object sender, ActionEventArgs e)
        {
            EditMode = true;
        }

        /// <summary>
        /// 撤销当前事务
        /// </summary>
        public virtual void OnUndoAction(object sender, ActionEventArgs e)
        {
            // Declining leaves edit mode on; confirming leaves edit mode even when there were no
            // changes to cancel.
            if (LtMessageBox.MessageQuestion(Resources.DocumentBase_UndoMessage))
            {
                if (MasterSource.HasChanged)
                    MasterSource.CancelChanges();

                EditMode = false;
            }
        }

        /// <summary>
        /// 保存当前事务
        /// </summary>
        public virtual void OnSaveAction(object sender, ActionEventArgs e)
        {
            Cursor originalCursor = ContainerForm.Cursor;

            try
            {
                ContainerForm.Cursor = Cursors.AppStarting;

                // Moving focus to the tab control and back makes the active editor leave and
                // re-enter focus, so its pending value is pushed into the bound row before
                // AcceptChanges.
                var activeControl = ActiveControl;
                TabControl.Focus();
                activeControl.Focus();

                // EditMode is cleared only when AcceptChanges returns without throwing; on an
                // exception the error is logged and shown, and edit mode stays on so the user can
                // retry or undo.
                MasterSource.AcceptChanges();

                EditMode = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                // The original cursor is restored whether or not the save succeeded.
                ContainerForm.Cursor = originalCursor;
            }
        }

        /// <summary>
        /// 删除当前记录
        /// </summary>
        public virtual void OnDeleteAction(object sender, ActionEventArgs e)
        {
            // Without a current row there is nothing to delete, and no prompt is shown.
            if (MasterSource.CurrentRowView == null) return;

            if (LtMessageBox.MessageQuestion(Resources.DocumentBase_OnDeleteMessage))
            {
                var originalCursor = ContainerForm.Cursor;

                try
                {
                    ContainerForm.Cursor = Cursors.WaitCursor;

                    // Errors here are shown to the user but not logged, unlike save errors.
                    MasterSource.DeleteCurrent();
                }
                catch (Exception ex)
                {
                    LtMessageBox.MessageError(ex.Message);
                }
                finally
                {
                    ContainerForm.Cursor = originalCursor;
                }
            }
        }

        /// <summary>
        /// 获取当前状态下打印的记录集
        /// </summary>
        /// <remarks>
        /// 目前只支持,主从模式,仅打印主表的数据
        /// </remarks>
        protected virtual List<DataRow> GetCurrentPrintDataRows()
        {
            var result = new List<DataRow>();
            // Each selected grid row handle is converted to a data source index and looked up in
            // MasterSource.CurrentView, so the grid must be bound to that same view.
            var selectRowIndexs = MasterGridView != null ? MasterGridView.GetSelectedRows() : new int[0];

            foreach (var rowIndex in selectRowIndexs)
                result.Add(MasterSource.CurrentView[MasterGridView.GetDataSourceRowIndex(rowIndex)].Row);

            // With no master grid view or no selection, every row of CurrentView is printed
            // instead.
            if (result.Count <= 0)
                foreach (DataRowView drv in MasterSource.CurrentView)
                    result.Add(drv.Row);

            return result;
        }

        /// <summary>
        /// 打印
        /// </summary>
        public virtual void OnPrint(object sender, ActionEventArgs e)
        {
            // Builds the print data set from the master source and the chosen rows, names it after
            // the function caption and shows the template form modally, disposing it afterwards.
            var builder = new TemplateSourceBuilder(ProxyFactory.ResolveProxy<ISmartDbAccess>());

            var dataSetting = builder.CreateDataSource(MasterSource, GetCurrentPrintDataRows(), null);

            dataSetting.DataSetName = CurrentFunctionalInfo.Caption;

            using (var frmPrint = new TemplateForm(CurrentFunctionalInfo.Id,
                CurrentFunctionalInfo.Caption, dataSetting))
            {
                frmPrint.StartPosition = FormStartPosition.CenterParent;
                frmPrint.ShowDialog();
            }
        }

        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        public virtual void OnClose(object sender, ActionEventArgs e)
        {
            // Closes the form.
            Close();
        }
        #endregion

        #region Protected Part for Control Behaviors

        /// <summary>
        /// 初始化编辑器状态
        /// </summary>
        public virtual void OnUpdateEditorStatus(UpdateStatus updateStatus, bool editModeValue, BaseEdit editor)
        {
            // Unbound editors are skipped, and only the first data binding is considered.
            if (editor.DataBindings.Count <= 0) return;

            var binding = editor.DataBindings[0];

            // Editors bound to anything other than a SmartSource are left unchanged.
            if (binding.DataSource is SmartSource)
            {
                var source = (SmartSource)binding.DataSource;

                // During initialization each bound source is registered, so its events are hooked
                // once.
                if (updateStatus == UpdateStatus.OnInitialization)
                    AppendDataSource(source);

                // The schema is built before the column is read, so the column is found even when
                // the source was not initialized yet.
                source.InitializationSchema();

                // The column is looked up by the bound field name and can be null when the source
                // has no such column.
                var wColumn = source.Columns[binding.BindingMemberInfo.BindingField];
                
                // Key and button handlers are attached only during initialization, so later edit
                // mode passes do not attach them again.
                if (updateStatus == UpdateStatus.OnInitialization && editor is ButtonEdit
                    && wColumn is LookupColumn)
                {
                    var button = (ButtonEdit) editor;

                    button.Properties.KeyDown += LookupEditorKeyDown;
                    button.ButtonClick += LookupEditorButtonClick;

                    AppendLookupColumnEditor((LookupColumn)wColumn, editor);
                }

                // A read-only column keeps the editor read-only in both modes; otherwise the
                // editor is editable only in edit mode.
                if (wColumn != null && wColumn.ReadOnly)
                    editor.Properties.ReadOnly = true;
                else
                    editor.Properties.ReadOnly = !editModeValue;
            }
        }

        protected void AppendLookupColumnEditor(LookupColumn column, object editor)
        {
            // The first editor creates the column's list, and an editor added again is ignored, so
            // each editor receives one update per lookup.
            if (!lookupControls.ContainsKey(column))
                lookupControls.Add(column, new List<object>(new[] { editor }));
            else
            {
                if (!lookupControls[column].Contains(editor))
                    lookupControls[column].Add(editor);
            }
        }

        protected void AppendDataSource(SmartSource source)
        {
            // Calling this again for the same source does nothing, so handlers are never attached
            // twice.
            if (dataSources.Contains(source)) { return; }

            dataSources.Add(source);

            // Every handler hooked here is a virtual hook on this class, so subclasses react to
            // events from all registered sources by overriding them.
            source.CurrentChanged += OnAllSourceCurrentChanged;
            source.SourceEvents.CurrentTableNewRow += OnAllSourceTableNewRow;
            source.SourceEvents.RecordLoaded += OnAllSourceRecordLoaded;
            source.SourceEvents.Lookuped += OnAllSourceLookuped;
            source.SourceEvents.Commiting += OnAllSourceCommiting;
            source.SourceEvents.CurrentTableColumnChanged += OnAllSourceColumnChanged;
            source.SourceEvents.CurrentTableColumnChanging += OnAllSourceColumnChanging;
            source.SourceEvents.CurrentTableRowChanging += OnAllSourceRowChanging;
            source.SourceEvents.CurrentTableRowChanged += OnAllSouceRowChanged;
            source.SourceEvents.CurrentTableRowDeleted += OnAllSourceRowDeleted;
            source.SourceEvents.CurrentTableRowDeleting += OnAllSourceRowDeleting;
        }
        /// <summary>
        /// 数据集行删除执行时触发的事件
        /// </summary>
        protected virtual void OnAllSourceRowDeleting(object sender, DataRowChangeEventArgs e)
        {
        }
        /// <summary>
        /// 数据集行删除后触发的事件
        /// </summary>
        protected virtual void OnAllSourceRowDeleted(object sender, DataRowChangeEventArgs e)
        {
        }
        /// <summary>
        /// 数据集行改变后触发的事件
        /// </summary>
        protected virtual void OnAllSouceRowChanged(object sender, DataRowChangeEventArgs e)
        {
        }
        /// <summary>
        /// 数据集行改变之前触发的事件
        /// </summary>
        protected virtual void OnAllSourceRowChanging(object sender, DataRowChangeEventArgs e)
        {

        }
        /// <summary>
        /// 数据集列改变之前触发的事件
        /// </summary>
        protected virtual void OnAllSourceColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
        }
        /// <summary>
        /// 数据集列改变之后触发的事件
        /// </summary>
        protected virtual void OnAllSourceColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
        }
        /// <summary>
        /// 数据集数据提交时触发的事件
        /// </summary>
        protected virtual void OnAllSourceCommiting(object sender, SourceCommitEventArgs e)
        {
        }
        /// <summary>
        /// LookUp事件触发编辑器值变更事件
        /// </summary>
        protected virtual void OnAllSourceLookuped(object sender, LookupEventArges e)
        {
            // Only columns with registered editors are handled, and failed lookups are ignored.
            if (!LookupControls.ContainsKey(e.Column)) { return; }

            if (!e.Succeed) { return; }

            foreach (var theControl in LookupControls[e.Column])
            {
                // Plain editors get the looked-up value straight from the row.
                if (theControl is BaseEdit)
                {
                    ((BaseEdit)theControl).EditValue = e.Row[e.Column.FieldName];
                }
                else if (theControl is GridView)
                {
                    var theView = (GridView)theControl;
                    // Grid views that are not editable are skipped.
                    if (!theView.OptionsBehavior.Editable) { continue; }
                    if (e.Row.RowState == DataRowState.Detached)
                    {
                        // A new row that has not yet been added to its table is committed first,
                        // so the deferred write below goes to a row that belongs to the table.
                        e.Source.CurrentRowView.EndEdit();
                    }
                    // The row handle is captured now, so the deferred refresh targets the row that
                    // was focused when the lookup finished.
                    var rowHandle = theView.GetRowHandle(theView.GetFocusedDataSourceRowIndex());

                    // The delegate runs later on the UI thread, after the current handler returns,
                    // and itself waits 100 ms before writing.
                    BeginInvoke(new ThreadStart(() =>
                        {
                            Thread.Sleep(100);
                            // Column change events are turned off while the value is written and
                            // restored to their previous setting in finally, so the write does not
                            // set off column change handling.
                            var enableRaiseColumnChangeEvent = e.Source.CanRaiseColumnChangeEvent;
                            e.Source.CanRaiseColumnChangeEvent = false;

                            try
                            {
                                e.Source.CanRaiseColumnChangeEvent = false;
                                // The value comes from the lookup record and is written only when
                                // the record contains the column's field; errors are logged and
                                // not shown.
                                if (e.Record.ContainsKey(e.Column.FieldName))
                                    e.Row[e.Column.FieldName] = e.Record[e.Column.FieldName];
                                    
                                theView.RefreshRow(rowHandle);
                                theView.PostEditor();
                            }
                            catch (Exception err)
                            {
                                Logger.Error(err);
                            }
                            finally
                            {
                                e.Source.CanRaiseColumnChangeEvent = enableRaiseColumnChangeEvent;
                            }
                        }
                    ));
                }
            }
        }
        /// <summary>
        /// 数据集数据初始化完成后触发的事件
        /// </summary>
        protected virtual void OnAllSourceRecordLoaded(object sender, SourceEventArgs e)
        {
        }
        /// <summary>
        /// 数据集检索直接创建新行触发的事件
        /// </summary>
        protected virtual void OnAllSourceTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
        }
        /// <summary>
        /// 数据集中心滑动指针移动事件
        /// </summary>
        protected virtual void OnAllSourceCurrentChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 单据体列表编辑框执行LookUp
        /// </summary>
        #region

        private void LookupEditorButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Lookups run only in edit mode.
            if (!EditMode) { return; }

            var buttonEdit = sender as ButtonEdit;

            if (buttonEdit == null) { return; }

            var index = buttonEdit.Properties.Buttons.IndexOf(e.Button);

            // Only the editor's last button starts a lookup; with two buttons only index 1 does,
            // and other buttons keep their own behavior.
            if (index != buttonEdit.Properties.Buttons.Count - 1) { return; }

            RaiseLookupEditorEvent(buttonEdit);
        }

        private void LookupEditorKeyDown(object sender, KeyEventArgs e)
        {
            // F7, Enter and Tab start a lookup; other keys, or any key outside edit mode, are
            // ignored.
            if (!EditMode || (e.KeyCode != Keys.F7 && e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab))
            { return; }

            // A key already handled by another handler does not start a second lookup.
            if (e.Handled) { return; }

            var buttonEdit = sender as ButtonEdit;

            if (buttonEdit == null) { return; }

            // This handler is attached only to editors that had a data binding during
            // initialization, so index 0 exists.
            var binding = buttonEdit.DataBindings[0];

            if (binding.DataSource is SmartSource)
            {
                var source = (SmartSource)binding.DataSource;
                var fieldName = binding.BindingMemberInfo.BindingField;

                // Pressing Enter when the editor still shows the row's current value skips the
                // lookup; F7 and Tab always look up.
                if (e.KeyCode == Keys.Return && Equals(source.CurrentRowView[fieldName], buttonEdit.EditValue))
                { return; }
            }
            
            RaiseLookupEditorEvent(buttonEdit);
        }

        #endregion
        /// <summary>
        /// Grid事件
        /// </summary>
        #region

        private void GridViewKeyUp(object sender, KeyEventArgs e)
        {
            // Views never passed to SetGridViewEditMode are ignored, and Ctrl+Delete is not marked
            // handled for them.
            var gridView = (GridView)sender;
            if (!ViewEditModeStatus.ContainsKey(gridView)) { return; }

            if (!e.Control || e.KeyCode != Keys.Delete) { return; }

            // For tracked views the key is marked handled even if nothing is deleted below.
            e.Handled = true;

            // Rows are deleted only when the view is focused, was last set editable and has at
            // least one selected row.
            if (!gridView.IsFocusedView) { return; }
            if (!ViewEditModeStatus[gridView]) { return; }
            if (gridView.SelectedRowsCount <= 0) { return; }

            gridView.DeleteSelectedRows();
        }
        
        /// <summary>
        /// 触发执行Lookup
        /// </summary>
        private static void RaiseLookupEditorEvent(ButtonEdit buttonEdit)
        {
            // The column cast assumes a LookupColumn, which holds because only editors bound to
            // lookup columns get the handlers that call this method.
            var binding = buttonEdit.DataBindings[0];

            if (binding.DataSource is SmartSource)
            {
                var source = (SmartSource)binding.DataSource;
                var column = (LookupColumn)source.Columns[binding.BindingMemberInfo.BindingField];

                try
                {
                    // A null or empty editor value is sent as "%" instead of its text.
                    var filterValue = 
                        buttonEdit.EditValue == null || String.IsNullOrEmpty(buttonEdit.EditValue.ToString())
                        ? "%" : buttonEdit.EditValue;

                    if (source.LookupNow(column, filterValue))
                    {
                        // After a successful lookup, the bound field's current row value is
                        // captured for the deferred write.
                        var currentValue = source.CurrentRowView[binding.BindingMemberInfo.BindingField];
                        var fieldName = binding.BindingMemberInfo.BindingField;
                        var rowView = source.CurrentRowView;

                        // After 200 ms on the UI thread, the editor and the captured row are set
                        // to that value with column change events off, restoring their previous
                        // setting afterwards.
                        buttonEdit.BeginInvoke(new ThreadStart(() =>
                            {
                                Thread.Sleep(200);
                                buttonEdit.EditValue = currentValue;

                                bool oldValue = source.CanRaiseColumnChangeEvent;
                                source.CanRaiseColumnChangeEvent = false;
                                try
                                {
                                    rowView[fieldName] = currentValue;
                                }
                                finally
                                {
                                    source.CanRaiseColumnChangeEvent = oldValue;
                                }
                            }
                        
                        ));
                    }
                }
                catch (Exception err)
                {
                    // A lookup failure becomes an error on the current row's column and is not
                    // rethrown.
                    source.CurrentRowView.Row.SetColumnError(column.FieldName, err.Message);
                }
            }
        }

        /// <summary>
        /// 初始化表格视图状态
        /// </summary>
        /// <remarks>重载时需要设定当前焦点的GridView</remarks>
        public virtual void OnUpdateGridViewStatus(UpdateStatus updateStatus, bool editModeValue, BaseView view)
        {
            // Views that are not GridViews are ignored.
            if (view is GridView)
            {
                var gridView = (GridView)view;

                if (updateStatus == UpdateStatus.OnInitialization)
                {
                    // Ctrl+Delete handling is hooked only during initialization.
                    view.KeyUp += GridViewKeyUp;
                }

                // The master grid view is always set non-editable; other views keep their editable
                // state unless a subclass calls SetGridViewEditMode.
                if (gridView == MasterGridView)
                    SetGridViewEditMode(gridView, false);

                foreach (GridColumn aColumn in gridView.Columns)
                {
                    OnUpdateGridColumnStatus(updateStatus, editModeValue, aColumn);
                }
            }
        }
       
        /// <summary>
        /// 初始化表格控件状态
        /// </summary>
        public virtual void OnUpdateGridControlStatus(UpdateStatus updateStatus, 
            bool editModeValue, GridControl gridControl)
        {
            // Every view in the control's collection is updated, not only the main view.
            foreach (BaseView aView in gridControl.ViewCollection)
            {
                OnUpdateGridViewStatus(updateStatus, editModeValue, aView);
            }
        }
        /// <summary>
        /// 初始化表格列状态
        /// </summary>
        /// <remarks>重载时需要设定当前焦点的Column</remarks>
        public virtual void OnUpdateGridColumnStatus(UpdateStatus updateStatus, 
            bool editModeValue, GridColumn column)
        {
            // The base method changes columns only during initialization; edit mode passes leave
            // them as they are.
            if (updateStatus == UpdateStatus.OnInitialization)
            {
                if (column.View.GridControl.DataSource is SmartSource)
                {
                    var source = (SmartSource)column.View.GridControl.DataSource;
                    AppendDataSource(source);
                    source.InitializationSchema();

                    var smartColumn = source.Columns[column.FieldName];

                    // ADO.NET column lookup ignores case, so this sets the grid column's FieldName
                    // to the exact casing of the DataColumn name.
                    if (source.CurrentTable.Columns[column.FieldName] is DataColumn)
                    {
                        column.FieldName = source.CurrentTable.Columns[column.FieldName].ColumnName;
                    }

                    if (smartColumn != null)
                    {
                        // A caption already set in the designer is kept; the source column's
                        // caption fills only empty ones.
                        if (string.IsNullOrEmpty(column.Caption))
                            column.Caption = smartColumn.FieldCaption;

                        column.OptionsColumn.ReadOnly = smartColumn.ReadOnly;
                    }
                    if (smartColumn is LookupColumn)
                    {
                        // For read-only lookup columns the method returns here, so they get no
                        // bold header and no key handler.
                        if (smartColumn.ReadOnly) { return; }

                        var newHeadFont = new Font(column.AppearanceHeader.Font, FontStyle.Bold);
                        
                        column.AppearanceHeader.Font = newHeadFont;
                        // The repository item's Tag holds the view so that RealColumnEditKeyDown
                        // can find the grid from the in-place editor.
                        column.RealColumnEdit.Tag = column.View;
                        column.RealColumnEdit.KeyDown += RealColumnEditKeyDown;

                        // The view is registered so that OnAllSourceLookuped can write lookup
                        // results into its focused row.
                        AppendLookupColumnEditor((LookupColumn)smartColumn, column.View);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 枚举控件
        /// </summary>
        protected void EnumControls(UpdateStatus updateStatus, 
            bool editModeValue, Control control, EnumControlHandler handler)
        {
            // Visits the children of the given control depth first but not the control itself; the
            // handler can set findChildControl to false to skip a child's descendants, and a null
            // handler visits everything without doing anything.
            bool findChildControl;

            foreach (Control subControl in control.Controls)
            {
                // The flag is reset for each child, so skipping one control's descendants does not
                // affect its siblings.
                findChildControl = true;

                if (handler != null)
                    handler(updateStatus, editModeValue, subControl, ref findChildControl);

                if (findChildControl) 
                    EnumControls(updateStatus, editModeValue, subControl, handler);
            }
        }
        /// <summary>
        /// 控件枚举委托函数
        /// </summary>
        protected virtual void EnumControlOnStatusChange(UpdateStatus updateStatus,
            bool editModeValue, Control childControl, ref bool findChildControl)
        {
            // The top search panel and everything inside it are skipped, so its editors are never
            // made read-only.
            if (childControl == plTop)
            {
                findChildControl = false;
                return;
            }
            
            // Editors are handled as a unit and their inner controls are not visited.
            if (childControl is BaseEdit)
            {
                OnUpdateEditorStatus(updateStatus, editModeValue, (BaseEdit)childControl);
                findChildControl = false;
                return;
            }
            
            // Grid controls are handled through their views and columns, not their child controls.
            if (childControl is GridControl)
            {
                OnUpdateGridControlStatus(updateStatus, editModeValue, (GridControl)childControl);
                findChildControl = false;
                return;
            }

            findChildControl = true;
        }
        /// <summary>
        /// 触发控件状态变更事件
        /// </summary>
        public virtual void RaiseUpdateControlStatus(UpdateStatus updateStatus, 
            bool editModeValue, Control containerControl)
        {
            // Applies EnumControlOnStatusChange to every control under the given container.
            EnumControls(updateStatus, editModeValue, containerControl, 
                EnumControlOnStatusChange);
        }
        /// <summary>
        /// 编辑模式变更事件
        /// </summary>
        public virtual void OnEditModeChange(bool editModeValue)
        {
            try
            {
                // Tab control updates are suspended while pages change and resumed in finally,
                // even when an exception is thrown.
                TabControl.BeginUpdate();

                // The PageChange action's Properties store the grid page's state between entering
                // and leaving edit mode.
                var pageChangeAction = CurrentFunctionalInfo.ActionInfos["PageChange"];
            
                if (editModeValue)
                {
                    // Entering edit mode saves the grid page's Enabled and Visible values, moves
                    // off the grid page if it is selected, and then disables and hides it.
                    pageChangeAction.Properties["GridPageEnabledNotEditMode"] = tabPageGrid.PageEnabled;
                    pageChangeAction.Properties["GridPageVisibleNotEditMode"] = tabPageGrid.PageVisible;
                    if (TabControl.SelectedTabPage == tabPageGrid)
                        OnPageChangeAction(this, new ActionEventArgs(pageChangeAction));
                    tabPageGrid.PageEnabled = tabPageGrid.PageVisible = false;
                }
                else
                {
                    // Leaving edit mode restores only the values that were saved, so the first
                    // call with false changes nothing on the grid page.
                    if (pageChangeAction.Properties.ContainsKey("GridPageEnabledNotEditMode"))
                        tabPageGrid.PageEnabled = (bool)pageChangeAction.Properties["GridPageEnabledNotEditMode"];
                    if (pageChangeAction.Properties.ContainsKey("GridPageVisibleNotEditMode"))
                        tabPageGrid.PageVisible = (bool)pageChangeAction.Properties["GridPageVisibleNotEditMode"];
                }
            
                // Only visible pages are walked, so the grid page hidden just above is not updated
                // when entering edit mode.
                foreach (XtraTabPage aTabPage in TabControl.TabPages)
                {
                    if (aTabPage.PageVisible)
                        RaiseUpdateControlStatus(UpdateStatus.OnEditMode, editModeValue, aTabPage);
                }

                // The search panel is hidden and disabled for as long as edit mode is on.
                plTop.Enabled = plTop.Visible = !editModeValue;
            }
            finally
            {
                TabControl.EndUpdate();
            }
        }
        /// <summary>
        /// 设置表格的编辑状态
        /// </summary>
        /// <remarks>视图可编辑,并且进入编辑模式时,设置有效</remarks>
        protected virtual void SetGridViewEditMode(GridView gridView, bool editModeValue)
        {
            // In edit mode the view shows cell focus and the focused cell; otherwise it highlights
            // whole rows. Auto column width, group panel and footer are set the same way in both
            // modes.
            gridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = editModeValue;
            gridView.OptionsSelection.EnableAppearanceHideSelection = editModeValue;

            gridView.FocusRectStyle = editModeValue ?
                DrawFocusRectStyle.CellFocus : DrawFocusRectStyle.RowFocus;

            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowFooter = true;

            gridView.OptionsBehavior.Editable = editModeValue;

            // The state is recorded so that GridViewKeyUp allows Ctrl+Delete only in views made
            // editable here.
            if (!ViewEditModeStatus.ContainsKey(gridView))
                ViewEditModeStatus.Add(gridView, editModeValue);
            else
                ViewEditModeStatus[gridView] = editModeValue;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInitialization()
        {
            // These flags are set again to true by the base OnInitializationActionGroups, which
            // runs below.
            CanAppend = HasPermission("CanAdd");
            CanModify = HasPermission("CanEdit");
            CanDelete = HasPermission("CanDelete");

            // Initialization TabControl
            TabControl.ShowTabHeader = DefaultBoolean.False;

            // Initialization DataSource
            OnInitializationDataSources();
            // Initialization Action
            OnInitializationActionGroups(CurrentFunctionalInfo.ActionGroups);
            // Initialization Action Handler
            OnInitializationActionHandlers();
            // Initialization DataGrid
            OnInitializationDataGrids();
            // Initialization Controls Status
            OnInitializationControlStatus();
            // Initialization Search
            OnInitializationRegisterSearchFields();

            // One of the hooks above must assign MasterSource, or initialization stops with this
            // exception.
            if (MasterSource == null) { throw new FuriousException("MasterSource is Null"); }

            // These master handlers are in addition to the AppendDataSource hooks, which a master
            // source found during the control walk also gets.
            MasterSource.CurrentChanged += OnMasterCurrentChanged;
            MasterSource.SourceEvents.RecordLoaded += OnMasterRecordLoaded;
            MasterSource.SourceEvents.CurrentTableNewRow += OnMasterTableNewRow;

            if (MasterGridView != null)
            {
                // Columns are sized to their content once here and again after each record load.
                MasterGridView.BestFitColumns();
                MasterGridView.DoubleClick += OnMasterGridViewDoubleClick;
            }

            // The base initialization runs last, after all hooks and master handlers are in place.
            base.OnInitialization();
        }

        protected virtual void OnMasterTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
        }

        protected virtual void OnMasterGridViewDoubleClick(object sender, EventArgs e)
        {
            // DoubleClick carries no position, so the hit point is taken from the screen cursor
            // position converted to grid coordinates.
            var gridView = (GridView)sender;

            var pt = gridView.GridControl.PointToClient(Cursor.Position);

            GridHitInfo info = gridView.CalcHitInfo(pt);

            if (info == null) { return; }

            // Only a double-click on a data cell reacts: Modify is preferred, and when Modify is
            // not allowed the handler falls back to switching pages.
            if (info.InRowCell)
            {
                if (OnCanUseAction(CurrentFunctionalInfo.ActionInfos["Modify"]))
                {
                    OnModifyAction(this, new ActionEventArgs(CurrentFunctionalInfo.ActionInfos["Modify"]));
                    return;
                }
                if (OnCanUseAction(CurrentFunctionalInfo.ActionInfos["PageChange"]))
                {
                    OnPageChangeAction(this, new ActionEventArgs(CurrentFunctionalInfo.ActionInfos["PageChange"]));
                }
            }
        }

        /// <summary>
        /// 数据集数据初始化完成后触发的事件
        /// </summary>
        protected virtual void OnMasterRecordLoaded(object sender, SourceEventArgs e)
        {
            // Refits master grid columns after each record load.
            if (MasterGridView != null)
                MasterGridView.BestFitColumns();
        }
        /// <summary>
        /// 数据集中心滑动指针移动事件
        /// </summary>
        protected virtual void OnMasterCurrentChanged(object sender, EventArgs e)
        {
            // Rebuilds the container UI whenever the master position moves, so action states that
            // depend on the current row are refreshed.
            FunctionalContainer.BuildCurrentUI();
        }

        private static void RealColumnEditKeyDown(object sender, KeyEventArgs e)
        {
            // && binds tighter than ||, so the method returns when the key is not Enter, F7 or
            // Tab, or when it was already handled.
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.F7 && e.KeyCode != Keys.Tab || e.Handled)
            { return; }

            // Expects the in-place editor's Tag to hold its repository item, whose Tag was set to
            // the owning view in OnUpdateGridColumnStatus.
            var gridView = (GridView)((RepositoryItem)((TextEdit)sender).Tag).Tag;

            // Acts only while a cell is being edited in an editable, non-read-only lookup column
            // with a current row.
            if (!gridView.IsEditing) { return; }

            var gridColumn = gridView.FocusedColumn;

            if (!gridColumn.OptionsColumn.AllowEdit || gridColumn.OptionsColumn.ReadOnly)
            { return; }

            var gridSource = (SmartSource)gridView.GridControl.DataSource;
            var smartColumn = gridSource.Columns[gridColumn.FieldName];

            if (smartColumn == null) { return; }
            if (!(smartColumn is LookupColumn)) { return; }
            if (gridSource.CurrentRowView == null) { return; }

            var editor = (BaseEdit)sender;

            // 如果在编辑模式下直接回车，此时值和之前值一样，则认为不执行Lookup
            if (e.KeyCode == Keys.Return && Equals(gridSource.CurrentRowView[smartColumn.FieldName], editor.EditValue)) { return; }

            // The select form is forced on for this lookup only, and the previous setting is
            // restored in finally even if the lookup throws.
            var oldValue = ((LookupColumn)smartColumn).LookupProperties.AlwayShowSelectForm;

            try
            {
                ((LookupColumn) smartColumn).LookupProperties.AlwayShowSelectForm = true;
            
                // The typed text is wrapped in % on both sides; an editor value "ab" becomes
                // "%ab%".
                gridSource.LookupNow((LookupColumn)smartColumn, string.Format("%{0}%", editor.EditValue));

                // The value the lookup left in the current row is copied to the editor and the
                // grid cell, so the visible cell matches the row.
                editor.EditValue = gridSource.CurrentRowView[smartColumn.FieldName];

                gridView.SetRowCellValue(gridView.FocusedRowHandle, gridColumn, gridSource.CurrentRowView[smartColumn.FieldName]);

                ((TextEdit)sender).EditValue = gridSource.CurrentRowView[smartColumn.FieldName];
            }
            finally
            {
                ((LookupColumn)smartColumn).LookupProperties.AlwayShowSelectForm = oldValue;
            }
        }

        #endregion

        #region Release Resource

        /// <summary>
        /// 【释放】所用的资源, 哪些属于资源请参考类型文档
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Wizard Generated Code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer layout: the top panel docks above the tab control, and the grid page is
        /// selected at start.
        /// </summary>
        private void InitializeComponent()
        {
            this.plTop = new DevExpress.XtraEditors.PanelControl();
            this.searchPanel = new Selvirio.UI.AdvancedQuery.SearchPanel();
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageGrid = new DevExpress.XtraTab.XtraTabPage();
            this.plGrid = new DevExpress.XtraEditors.PanelControl();
            this.tabPageCard = new DevExpress.XtraTab.XtraTabPage();
            this.plCard = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.SuspendLayout();
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.searchPanel);
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(715, 33);
            this.plTop.TabIndex = 0;
            // 
            // searchPanel
            // 
            this.searchPanel.DataSource = null;
            this.searchPanel.DefaultSymbolKey = null;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPanel.Location = new System.Drawing.Point(2, 2);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(711, 29);
            this.searchPanel.TabIndex = 0;
            // 
            // TabControl
            // 
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 33);
            this.TabControl.Name = "TabControl";
            this.TabControl.PaintStyleName = "PropertyView";
            this.TabControl.SelectedTabPage = this.tabPageGrid;
            this.TabControl.Size = new System.Drawing.Size(715, 421);
            this.TabControl.TabIndex = 1;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageGrid,
            this.tabPageCard});
            // 
            // tabPageGrid
            // 
            this.tabPageGrid.Controls.Add(this.plGrid);
            this.tabPageGrid.Image = global::Selvirio.UI.Properties.Resources.DocumentBase_Grid;
            this.tabPageGrid.Name = "tabPageGrid";
            this.tabPageGrid.Size = new System.Drawing.Size(713, 397);
            this.tabPageGrid.Text = "数据清单";
            // 
            // plGrid
            // 
            this.plGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.plGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plGrid.Location = new System.Drawing.Point(0, 0);
            this.plGrid.Name = "plGrid";
            this.plGrid.Size = new System.Drawing.Size(713, 397);
            this.plGrid.TabIndex = 1;
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageCard.Controls.Add(this.plCard);
            this.tabPageCard.Image = global::Selvirio.UI.Properties.Resources.DocumentBase_Card;
            this.tabPageCard.Name = "tabPageCard";
            this.tabPageCard.Size = new System.Drawing.Size(713, 397);
            this.tabPageCard.Text = "数据卡片";
            // 
            // plCard
            // 
            this.plCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plCard.Location = new System.Drawing.Point(0, 0);
            this.plCard.Name = "plCard";
            this.plCard.Size = new System.Drawing.Size(713, 397);
            this.plCard.TabIndex = 0;
            // 
            // DocumentBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.plTop);
            this.Name = "DocumentBase";
            this.Text = "DocumentBase";
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 选项TabControl
        /// </summary>
        protected XtraTabControl TabControl;

        /// <summary>
        /// Hidden in edit mode and skipped by the control status walk.
        /// </summary>
        public PanelControl plTop;

        /// <summary>
        /// Bound to MasterSource in OnInitializationRegisterSearchFields and given quick search
        /// fields through RegisterQuickSearchFields.
        /// </summary>
        public SearchPanel searchPanel;

        /// <summary>
        /// Hidden and disabled during edit mode; Delete is enabled only while this page is
        /// selected.
        /// </summary>
        public XtraTabPage tabPageGrid;

        public XtraTabPage tabPageCard;

        public PanelControl plCard;

        public PanelControl plGrid;

        #endregion
    }
}

/*
 * Shows the results of a configured query in a read-only grid. OnInitialization first points
 * SourceQueryView at the designer grid view. It then loads the CustomQuerySetting for the current
 * function and ERP instance, builds grid columns from it and registers quick-search fields.
 * OnInitializationDataSources turns the setting's query source into a SmartSource, binds it to
 * that grid and makes it the master source. The instance number, database access and query service
 * are fetched lazily and cached in private fields, and page-change, append, modify and delete
 * actions are refused.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Common;
using ActionInfo = Selvirio.Business.ActionInfo;

namespace Selvirio.UI
{
    /// <summary>
    /// 查询表单
    /// </summary>
    public class CustomQueryForm : DocumentBase
    {
        #region Constructors

        public CustomQueryForm()
        {
            InitializeComponent();
        }

        #endregion

        public SmartSource QuerySource { get; protected set; }
        /// <summary>
        /// InitializeGridColumns turns this flag off while it rebuilds columns and then restores
        /// it. OnInitialization sets it to true once setup is finished.
        /// </summary>
        public bool CanRaisePropertyGridRowChangedEvent { get; set; }
        /// <summary>
        /// When true, InitializeGridColumns leaves the view's existing columns and selection
        /// options untouched.
        /// </summary>
        protected bool DisableFillSourceQueryGrid { get; set; }
        public GridView SourceQueryView { get; set; }

        [Browsable(false)]
        protected CustomQuerySetting Setting
        {
            get { return setting; }
        }

        [Browsable(false)]
        public string InstnaceNumber
        {
            // The value is cached only when non-empty, so an empty ErpAccountNumber is read again
            // on every access. The global Passport entry must hold a Passport whose AuthInfo is a
            // SelvirioAuthInfo, or the casts throw.
            get
            {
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
        public ISingleDbAccess InstanceAccess
        {
            get
            {
                // The proxy is resolved once per form, keyed by the instance number, and every
                // later access returns that same proxy.
                if (instanceAccess != null) return instanceAccess;
                    instanceAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(InstnaceNumber);
                return instanceAccess;
            }
        }

        [Browsable(false)]
        public ICustomQueryService CustomQueryService
        {
            get { return customQueryService ?? (customQueryService = ProxyFactory.ResolveProxy<ICustomQueryService>()); }
        }

        [Browsable(false)]
        public GridControl SourceQueryGrid
        {
            // This is null until SourceQueryView is assigned in OnInitialization.
            get { return SourceQueryView == null ? null : SourceQueryView.GridControl; }
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            // Setting and SourceQueryView must both be assigned before this runs, because it reads
            // the setting's query source and binds the result to SourceQueryGrid.
            var builder = new SourceBuilder();

            //创建数据结果集
            QuerySource = builder.CreateSmartSource(Setting.QuerySource, null);
            QuerySource.DbAccess = InstanceAccess;
            SourceQueryGrid.DataSource = QuerySource;
            QuerySource.InitializationSchema();
            // Makes the query results the form's master source.
            MasterSource = QuerySource;
        }

        protected override void OnInitialization()
        {
            //设置指向
            SourceQueryView = gvMaster;

            //获取配置值
            setting = CustomQueryService.GetCustomQuerySetting(CurrentFunctionalInfo.Id, InstnaceNumber);

            //初始化GridControl
            InitializeGridColumns();

            //基类初始化
            base.OnInitialization();

            //添加查询列
            var fields = new List<string>();
            // Quick search covers the aliases of the configured search columns. With no such
            // columns, an empty array is registered.
            foreach (IColumn item in setting.QuerySearchColumns)
            {
                fields.Add(item.Alias);
            }
            RegisterQuickSearchFields(fields.ToArray());
            SourceQueryView.BestFitColumns();
            // This is enabled only here, after the columns, the base setup and the column fitting
            // are done.
            CanRaisePropertyGridRowChangedEvent = true;     
        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // These four keys are refused outright, and every other action falls through to the
            // base decision.
            switch (actionInfo.Key)
            {
                case "PageChange":
                case "Append":
                case "Modify":
                case "Delete":
                    return false;
            }
            
            return base.OnCanUseAction(actionInfo);
        }

        public override void OnUpdateGridControlStatus(UpdateStatus updateStatus, bool editModeValue, GridControl gridControl)
        {
            base.OnUpdateGridControlStatus(updateStatus, editModeValue, gridControl);

            // Points the master view back at gvMaster after the base update, then refits the
            // column widths to the current data.
            MasterGridView = gvMaster;
            SourceQueryView.BestFitColumns();
        }

        #region Helpers

        private void InitializeGridColumns()
        {
            //禁止属性行改变事件触发
            var org = CanRaisePropertyGridRowChangedEvent;
            CanRaisePropertyGridRowChangedEvent = false;
            try
            {
                //如果不需要禁止处理则根据配置设置指向表格列
                //因为关系功能处理指向关联表格就不能使用配置的表格列
                if (!DisableFillSourceQueryGrid)
                {
                    //清理数据源表格栏
                    SourceQueryView.Columns.Clear();
                    // Columns follow the list order: with three configured columns the
                    // VisibleIndex values are 0, 1 and 2. Each column binds by Alias, shows Title
                    // as its caption and is read-only.
                    for (var i = 0; i < setting.QueryInGridColumns.Count; i++)
                    {
                        var item = setting.QueryInGridColumns[i];
                        var column = new GridColumn
                        {
                            Caption = item.Title,
                            FieldName = item.Alias,
                        };
                        column.OptionsColumn.ReadOnly = true;
                        column.Visible = true;
                        column.VisibleIndex = i;
                        SourceQueryView.Columns.Add(column);
                    }

                    //查询结果集禁止多笔选择
                    SourceQueryView.OptionsSelection.MultiSelect = false;
                    // With auto width off, columns keep their own fitted widths rather than being
                    // stretched to the grid width.
                    SourceQueryView.OptionsView.ColumnAutoWidth = false;
                    SourceQueryView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                }
            }
            finally
            {
                // Restores the caller's value even if building a column throws.
                CanRaisePropertyGridRowChangedEvent = org;
            }
        }

        #endregion

        /// <summary>
        /// Clean any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            gridMaster = new GridControl();
            gvMaster = new GridView();
            ((ISupportInitialize)(TabControl)).BeginInit();
            TabControl.SuspendLayout();
            ((ISupportInitialize)(plTop)).BeginInit();
            plTop.SuspendLayout();
            tabPageGrid.SuspendLayout();
            tabPageCard.SuspendLayout();
            ((ISupportInitialize)(plCard)).BeginInit();
            ((ISupportInitialize)(plGrid)).BeginInit();
            plGrid.SuspendLayout();
            ((ISupportInitialize)(gridMaster)).BeginInit();
            ((ISupportInitialize)(gvMaster)).BeginInit();
            SuspendLayout();
            // 
            // tabPageCard
            // 
            tabPageCard.Appearance.PageClient.BackColor = Color.White;
            tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plGrid
            // 
            plGrid.Controls.Add(gridMaster);
            // 
            // gridMaster
            // 
            gridMaster.Dock = DockStyle.Fill;
            gridMaster.Location = new Point(0, 0);
            gridMaster.MainView = gvMaster;
            gridMaster.Name = "gridMaster";
            gridMaster.Size = new Size(713, 397);
            gridMaster.TabIndex = 0;
            gridMaster.ViewCollection.AddRange(new BaseView[] { gvMaster });
            // 
            // gvMaster
            // 
            gvMaster.GridControl = gridMaster;
            gvMaster.Name = "gvMaster";
            gvMaster.OptionsBehavior.Editable = false;
            gvMaster.OptionsView.ShowGroupPanel = false;
            gvMaster.OptionsView.ShowIndicator = false;
            // 
            // CustomQueryForm
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(715, 454);
            Name = "CustomQueryForm";
            Text = "CustomQueryForm";
            ((ISupportInitialize)(TabControl)).EndInit();
            TabControl.ResumeLayout(false);
            ((ISupportInitialize)(plTop)).EndInit();
            plTop.ResumeLayout(false);
            tabPageGrid.ResumeLayout(false);
            tabPageCard.ResumeLayout(false);
            ((ISupportInitialize)(plCard)).EndInit();
            ((ISupportInitialize)(plGrid)).EndInit();
            plGrid.ResumeLayout(false);
            ((ISupportInitialize)(gridMaster)).EndInit();
            ((ISupportInitialize)(gvMaster)).EndInit();
            ResumeLayout(false);

        }
        #endregion

        #region Variables

        private ICustomQueryService customQueryService;
        private CustomQuerySetting setting;
        private ISingleDbAccess instanceAccess;
        private string instanceNumber;
        private IContainer components;
        private GridControl gridMaster;
        private GridView gvMaster;

        #endregion
    }
}

// Written from its callers: the base of the ERP plug-ins' label-making controls (004 KdMakingLabelControl, 007
// K3cMakingLabelControl) and the control MakingLabelControlFormHelperBase's helpers work on. It is LabelDocumentBase's
// label-making screen over the LabelCloud IMakingLabelController that a plug-in hands in (PrintLabelController); only the
// members its callers use are here: the function's arguments (TargetDomainNum, FuncNum, SettingKey, PrintTemplateKey,
// FunctionConfig), the query-source grid (gvSource over QueryBinding/QueryTable: its columns from the function's
// uiLayout.queryGrid, loaded when the function opens through AppendLabelQueryFilter and the helpers, shared rows hidden
// by chkHideShare), the action hooks the plug-ins extend and the licence check.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LabelCloud.Business.Authentication;
using LabelCloud.Business.LabelServices;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionHandler = Selvirio.Common.ActionHandler;

namespace Selvirio.UI
{
    public class MakingLabelControlBase : MdiChildControl
    {
        private IgnoreCaseHashtable functionConfig;
        private GridControl gcSource;
        public GridView gvSource;
        protected CheckEdit chkHideShare;

        public MakingLabelControlBase()
        {
            this.QueryBinding = new BindingSource();
            this.gcSource = new GridControl();
            this.gvSource = new GridView();
            this.chkHideShare = new CheckEdit();
            this.gcSource.MainView = this.gvSource;
            this.gcSource.Dock = DockStyle.Fill;
            this.gcSource.DataSource = this.QueryBinding;
            this.chkHideShare.Dock = DockStyle.Top;
            this.chkHideShare.Text = "隐藏已共享";
            this.chkHideShare.CheckedChanged += (sender, e) => ApplyHideShare();
            this.Controls.Add(this.gcSource);
            this.Controls.Add(this.chkHideShare);
        }

        /// <summary>
        /// The plug-in's label controller; without an override it is resolved by the function's "controller" argument.
        /// </summary>
        protected virtual IMakingLabelController PrintLabelController
        {
            get
            {
                string controllerKey = this.FunctionalArgs.GetString("controller");
                if (string.IsNullOrEmpty(controllerKey))
                {
                    throw new SelvirioException("功能启动参数丢失-controller");
                }
                return GlobalObject.Container.Resolve<IMakingLabelController>(controllerKey);
            }
        }

        /// <summary>
        /// The function's settings from the controller, extended by the serial-label helpers; read once.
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
        /// Whether the share bookkeeping columns (__ShareTime__, __ShareDomainNumber__, __ShareDomainName__) are shown.
        /// </summary>
        protected virtual bool IsDisplayShareFields => false;

        /// <summary>
        /// Whether the query source can be edited in the grid.
        /// </summary>
        protected virtual bool CanEditSource => true;

        /// <summary>
        /// The app key whose code rules the function uses.
        /// </summary>
        protected virtual string GetCodeRuleAppKey()
        {
            return AppInstanceInfo.GetString("FAppKey");
        }

        protected virtual string GetHelpKey()
        {
            // Subclasses must override this; no help key is set for the base screen.
            throw new SelvirioException("程序未设置HELP KEY！");
        }

        /// <summary>
        /// Lets a subclass add conditions to the query-source filter.
        /// </summary>
        protected virtual void AppendLabelQueryFilter(IgnoreCaseHashtable currFilter)
        {
        }

        /// <summary>
        /// Defines the function's actions; the groups passed in are cleared first.
        /// </summary>
        protected virtual void OnInitializationActionGroups(IList<ActionInfoGroup> actionGroups)
        {
            actionGroups.Clear();
        }

        protected virtual void OnInitializationActionHandle()
        {
        }

        public ActionInfo AppendActionInfo(ActionGroupType group, string key, string caption, Image image)
        {
            return AppendActionInfo((int)group, key, caption, image);
        }

        protected DataTable QueryTable { get; private set; }

        public BindingSource QueryBinding { get; private set; }

        protected override void OnInitialization()
        {
            this.OnInitializationActionGroups(this.CurrentFunctionalInfo.ActionGroups);
            this.OnInitializationActionHandle();
            this.OnInitializationUiLayout();
            this.QueryTable = QueryLabelSource();
            this.QueryBinding.DataSource = this.QueryTable;
            ApplyHideShare();
            base.OnInitialization();
        }

        /// <summary>
        /// The grid's columns from the function's uiLayout.queryGrid; share columns only when IsDisplayShareFields.
        /// </summary>
        private void OnInitializationUiLayout()
        {
            this.gvSource.Columns.Clear();
            this.gvSource.OptionsBehavior.Editable = CanEditSource;
            var queryGrid = FunctionConfig.GetValueByPath("uiLayout.queryGrid") as IgnoreCaseHashtable;
            if (queryGrid == null)
            {
                return;
            }
            int vIdx = 0;
            foreach (var keyValue in queryGrid)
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
                GridColumn column = new GridColumn { FieldName = fieldName, Caption = fieldSetting.GetString("caption") };
                this.gvSource.Columns.Add(column);
                column.VisibleIndex = vIdx++;
            }
        }

        /// <summary>
        /// The query source through the controller, with the subclass's and the helpers' filters and results.
        /// </summary>
        private DataTable QueryLabelSource()
        {
            IgnoreCaseHashtable currFilter = new IgnoreCaseHashtable();
            AppendLabelQueryFilter(currFilter);
            var currentDomainNumber = GlobalObject.GetDomainNumber();
            foreach (var f in CurrentHelpers)
            {
                ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                if (f1 != null)
                    f1.ExtendQuerySourceFilter(currentDomainNumber, CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, currFilter);
            }
            var table = PrintLabelController.GetQueryTable(TargetDomainNum, FuncNum, currFilter, MaxRecordCount) ?? new DataTable();
            foreach (var f in CurrentHelpers)
            {
                ISerialLabelFormHelper f1 = f as ISerialLabelFormHelper;
                if (f1 != null)
                    f1.ExtendQuerySourceResult(currentDomainNumber, CurrentFunctionalInfo.Key, TargetDomainNum, FuncNum, table);
            }
            return table;
        }

        /// <summary>
        /// With chkHideShare checked, rows already shared with a supplier are hidden.
        /// </summary>
        private void ApplyHideShare()
        {
            bool hide = this.chkHideShare.Checked && this.QueryTable != null && this.QueryTable.Columns.Contains("__ShareDomainNumber__");
            this.QueryBinding.Filter = hide ? "__ShareDomainNumber__ IS NULL OR __ShareDomainNumber__ = ''" : null;
        }

        protected bool CheckLicenses()
        {
            IModulePortal moduleAuthentications = GlobalObject.Container.Resolve<IModulePortal>("ServerObj");
            string domainNumber = CurrPassport.Properties.GetString("DomainNumber");
            DataTable moduleInfos = moduleAuthentications.GetModuleInfos(domainNumber, null);

            return CheckLicenses(moduleInfos);
        }

        /// <summary>
        /// A valid licence (FExpDate not yet passed) allows use; after expiry, only while fewer than 1000 labels exist.
        /// </summary>
        protected virtual bool CheckLicenses(DataTable moduleInfos)
        {
            DataRow[] drModules = moduleInfos.Select(string.Format("FModuleKey='{0}'", "printLabelModule"));
            if (drModules.Length == 0)
            {
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }

            DateTime ctime = GlobalObject.GetCurrentTime();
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
    }
}

/*
 * Lets a managing domain share selected query rows with one supplier's domain and recall them,
 * while other domains get a restricted view. Most members compare TargetDomainNum with the current
 * domain number from the global object. When the two match, source editing, share fields, the
 * hide-share checkbox and the share, unshare, print and code-rule actions are enabled. Otherwise
 * extra form helpers are loaded from the server and queries are filtered by creating domain.
 * Sharing and recalling both copy selected grid rows into a clone of QueryTable, send that clone
 * to the cooperation service, update the share columns of the local rows and then call
 * AcceptChanges on QueryTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selvirio.UI;
using Selvirio.UI.Utils;
using System.Windows.Forms;
using Selvirio.Common;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Microsoft.Practices.Unity;
using System.Data;
using DevExpress.XtraGrid;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using IFormHelper = Selvirio.Common.IFormHelper;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
    public partial class U8AppShareLabelControl : U8AppMakingLabelControl
    {
        public U8AppShareLabelControl()
        {
            InitializeComponent();
            
            // The visibility of chkHideShare is decided in the Load handler, not during
            // construction.
            this.Load += new EventHandler(U8AppShareLabelControl_Load);
        }

        /// <summary>
        /// Uses the same target-equals-current-domain test as IsDisplayShareFields.
        /// </summary>
        void U8AppShareLabelControl_Load(object sender, EventArgs e)
        {
            //只在管理域显示隐藏共享数据选项
            chkHideShare.Visible = object.Equals(TargetDomainNum, SelvirioControl.GlobalObject.GetDomainNumber());
        }

        #region 覆盖基类实现

        /// <summary>
        /// 重写基类中的属性，设置打印模板的ID
        /// </summary>
        public override Guid PrintTemplateKey
        {
            get
            {
                // An explicit printTemplateKey functional argument takes priority and must be a
                // GUID string, because the Guid constructor throws on any other text.
                string str = this.FunctionalArgs.GetString("printTemplateKey");
                if (string.IsNullOrEmpty(str))
                {
                    // Without that argument, the managing domain (CanEditSource true) uses
                    // SettingKey and every other domain uses the Id of the current functional
                    // info.
                    if (!this.CanEditSource)
                        return this.CurrentFunctionalInfo.Id;
                    return this.SettingKey;
                }
                else
                    return new Guid(str);
            }
        }

        /// <summary>
        /// 重写基类中的属性，设置打印模板的控制器
        /// </summary>
        protected override IMakingLabelController PrintLabelController
        {
            get
            {
                // Builds one U8AppShareLabelController on first read and caches it in the
                // controller field, so later changes to FunctionalInfo or AppInstanceInfo do not
                // reach it.
                return controller ?? (controller = new U8AppShareLabelController
                {
                    FunctionalInfo = FunctionalInfo,
                    AppInstanceInfo = AppInstanceInfo
                });
            }
        }

        private LabelCloud.Business.LabelServices.IMakingLabelController controller;

        /// <summary>
        /// 重写属性，确保在管理域显示指定的共享更新或删除字段
        /// </summary>
        protected override bool IsDisplayShareFields
        {
            get
            {
                // True only when the current domain is the target domain; CanEditSource,
                // GetHelpKey, OnInitFormHelper and OnCanUseAction all depend on this same
                // comparison.
                return object.Equals(SelvirioControl.GlobalObject.GetDomainNumber(), TargetDomainNum);
            }
        }

        /// <summary>
        /// 重写属性，在管理域允许编辑标签
        /// </summary>
        protected override bool CanEditSource
        {
            get
            {
                return IsDisplayShareFields ;
            }
        }

        /// <summary>
        /// 重载属性，设置帮助信息
        /// </summary>
        protected override string GetHelpKey()
        {
            // Non-managing domains get the share-label help key and the managing domain gets the
            // serial-label key string.
            if (!object.Equals(TargetDomainNum, SelvirioControl.GlobalObject.GetDomainNumber()))
                return "PrintLabelApp_SLOper_ShareLabel";
            else
                return "PrintLabelApp_SerialLabel#PrintLabelApp_SLOper"; 
        }
        
        protected override void AppendLabelQueryFilter(IgnoreCaseHashtable currFilter)
        {
            string domainNumber = SelvirioControl.GlobalObject.GetDomainNumber();
            // The filter changes only when targetDomain is set and differs from the current
            // domain; a missing targetDomain or the same domain leaves currFilter untouched.
            string sourceDomain =this.FunctionalArgs.GetString("targetDomain");
            if (!string.IsNullOrEmpty(sourceDomain) && !sourceDomain.Equals(domainNumber))
            {
                // Limits the query by __CreateDomainNumber__ to the current domain number.
                currFilter["__CreateDomainNumber__"] = domainNumber;
            }
        }

        #endregion

        protected override void OnInitFormHelper()
        {
            //在管理域不创建帮助对象
            if (object.Equals(SelvirioControl.GlobalObject.GetDomainNumber(), TargetDomainNum))
                return;
            // Non-managing domains ask the server for the helpers registered in the target domain
            // under FuncNum plus "_Share".
            IChannelManager channelMgr = SelvirioControl.GlobalObject.Container.Resolve<IChannelManager>("ServerObj");
            //服务中得到该域下所有相关帮助对象。
            IList<string> helpers = channelMgr.GetFunctionalHelpers(TargetDomainNum, this.FuncNum + "_Share");

            //根据得到的帮助对象，用反射方法创建帮助类，并加入到当前帮助类集合中
            foreach (string str in helpers)
            {
                IFormHelper helper = CreateFormHelper(TargetDomainNum, this.FuncNum + "_Share", str);
                // CreateFormHelper can return null, and such entries are skipped instead of being
                // added to CurrentHelpers.
                if (helper != null)
                {
                    CurrentHelpers.Add(helper);
                }
            }
        }

        #region Actions处理
        /// <summary>
        /// 重写相关操作加载
        /// </summary>
        protected override void OnInitializationActionGroups(IList<ActionInfoGroup> actionGroups)
        {
            // Base actions are added first, so the three program actions below follow them; the
            // delivery-plan caption is a fixed literal, not a language key.
            base.OnInitializationActionGroups(actionGroups);

            //增加共享和回收动作
            AppendActionInfo((int)ActionType.ProgramAction, "NewShareData",
                Global.GetLangAtClient("Global_BarcodePrintControlBase_ShareData"),
                Selvirio.UI.Properties.Resources.Img_B_018);
            AppendActionInfo((int)ActionType.ProgramAction, "UnShareData",
                Global.GetLangAtClient("Global_BarcodePrintControlBase_UnShareData"),
                Selvirio.UI.Properties.Resources.Img_B_018);

            AppendActionInfo((int)ActionType.ProgramAction, "DeliveryPlan", "送货计划",
                Selvirio.UI.Properties.Resources.Img_S_022);
        }

        protected override void OnInitializationActionHandle()
        {
            // The keys registered here must match the keys passed to AppendActionInfo, otherwise
            // the actions have no handler.
            base.OnInitializationActionHandle();
            //绑定Handle
            RegisterActionHandler("NewShareData", OnShareDataAction);
            RegisterActionHandler("UnShareData", OnUnShareDataAction);
            RegisterActionHandler("DeliveryPlan", OnDeliveryPlan);
        }

        private void OnDeliveryPlan(object sender, ActionEventArgs e)
        {
            IGlobalEnvironment global =
                SelvirioControl.GlobalObject.Container.Resolve<IGlobalEnvironment>("ServerObj");
            
            // Opens, through Process.Start, the address the server environment builds from the
            // template with its {0} placeholder.
            System.Diagnostics.Process.Start(global.GetWebPartAddress("http://delivery-plan.example/#/initdomain/{0}"));

        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var isSource = object.Equals(this.TargetDomainNum, SelvirioControl.GlobalObject.GetDomainNumber());

            // The base result is always required. Print, CodeRule, NewShareData and UnShareData
            // also need the managing domain and the matching permission, so for example Print
            // stays disabled in a supplier domain even with permission. DeliveryPlan needs one of
            // two fixed target domain numbers, and all other keys return the base result
            // unchanged.
            bool canUse = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Print":
                    return canUse && isSource && HasPermission("Print");
                case "CodeRule":
                    return canUse && isSource && HasPermission("CodeRule");
                case "NewShareData":
                    return canUse && isSource && HasPermission("NewShareData");
                case "UnShareData":
                    return canUse && isSource && HasPermission("UnShareData");
                case "DeliveryPlan":
                    return canUse && ("260000584".Equals(this.TargetDomainNum) || "600527".Equals(this.TargetDomainNum));
            }
            return canUse;
        }
        #endregion

        /// <summary>
        /// 处理共享事件
        /// </summary>
        private void OnShareDataAction(object sender, ActionEventArgs e)
        {
            // The license check comes before any selection or dialog, so an unlicensed user sees
            // neither.
            if (!CheckLicenses())
                return;

            var selectedRows = gvSource.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectShareData")
                    , new object[] { });
                return;
            }

            //选择供应商的窗口。
            SupplierSelectionForm selectForm = new SupplierSelectionForm()
            {
                SingleSelelct = true,
                SerialLabelFunctionalKey = this.FuncNum
            };
            // The supplier dialog allows a single selection; cancelling it, or confirming with no
            // supplier, returns before any row is touched.
            if (selectForm.ShowDialog() != DialogResult.OK)
                return;

            var suppliers = selectForm.GetSelectedSupplier();
            if(suppliers == null || suppliers.Count ==0) return;

            // The unread flag column may be absent from the query result, and it is written only
            // when present.
            bool unreadExist = this.QueryTable.Columns["__ShareUnreadFlag__"] != null;
            // Clone copies only the schema, so tbl holds exactly the rows being shared.
            var tbl = this.QueryTable.Clone();
            var time = SelvirioControl.GlobalObject.Container.Resolve<IGlobalEnvironment>("ServerObj" ).GetCurrentTime();
            foreach ( var i in selectedRows)
            {
                #region 进行本地数据的状态记录
                var row = (DataRowView)gvSource.GetRow(i);
                var addedrow = tbl.NewRow();
                // Every column is copied first, and the share fields are overwritten afterwards on
                // both the copy and the grid row.
                foreach (DataColumn c in tbl.Columns)
                {
                    addedrow[c.ColumnName] = row[c.ColumnName];
                }
                if (unreadExist)
                {
                    row["__ShareUnreadFlag__"] = true;
                    row.EndEdit();
                }
                // Both the grid row and the copy get the supplier's FNumber and FName.
                row["__ShareDomainNumber__"] = addedrow["__ShareDomainNumber__"] = suppliers["FNumber"];
                row["__ShareDomainName__"] = addedrow["__ShareDomainName__"] = suppliers["FName"];
                row["__ShareTime__"] = time;
                addedrow.EndEdit();
                tbl.Rows.Add(addedrow);
                #endregion
            }
            // AcceptChanges runs before the server call, so the local share values remain whatever
            // ShareQuerySource then does.
            this.QueryTable.AcceptChanges();

            //进行服务端操作
            try
            {
                var sourceDomainNumber = SelvirioControl.GlobalObject.GetDomainNumber();
                var targetDomainNumber = suppliers.GetString("FNumber");
                // Sends the copied rows with the current domain as source and the chosen supplier
                // number as target; the success message receives the row count.
                SelvirioControl.GlobalObject.Container.Resolve<ICooperationService>("ServerObj").ShareQuerySource(sourceDomainNumber,
                    this.CurrentFunctionalInfo.Key, targetDomainNumber, tbl);

                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_SendDataOK")
                    , new object[] { tbl.Rows.Count });
            }
            catch (SelvirioException ex)
            {
                // Only SelvirioException is reported here; any other exception propagates to the
                // caller.
                LtMessageBox.MessageError(ex.Message, new object[0]);
            }
        }

        /// <summary>
        /// 处理回收事件
        /// </summary>
        private void OnUnShareDataAction(object sender, ActionEventArgs e)        
        {
            var selectedRows = gvSource.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectShareData")
                    , new object[] { });
                return;
            }
            // Adds the unread column when it is missing, so the reset loop after the server call
            // can write it, and the clone below includes it.
            if (this.QueryTable.Columns["__ShareUnreadFlag__"] == null)
                this.QueryTable.Columns.Add("__ShareUnreadFlag__", typeof(bool));

            var tbl = this.QueryTable.Clone();
            var rows = new List<DataRow>();

            foreach (var i in selectedRows)
            {
                var row = (DataRowView)gvSource.GetRow(i);
                // Only rows with a non-empty __ShareDomainNumber__ are recalled. For example, if
                // three rows are selected and one was shared, one row is sent. rows keeps the
                // underlying DataRow objects for the later reset.
                if (!string.IsNullOrEmpty(row.GetValue<string>("__ShareDomainNumber__")))
                {
                    rows.Add(row.Row);

                    var addedrow = tbl.NewRow();
                    foreach (DataColumn c in tbl.Columns)
                    {
                        addedrow[c.ColumnName] = row[c.ColumnName];
                    }
                    // The copy sent to the server has its share number and name emptied and its
                    // share time set to DBNull.
                    addedrow["__ShareDomainNumber__"] = string.Empty;
                    addedrow["__ShareDomainName__"] = string.Empty;
                    addedrow["__ShareTime__"] = DBNull.Value;
                    addedrow.EndEdit();
                    tbl.Rows.Add(addedrow);
                }
            }

            // If none of the selected rows was shared, the user is told so and nothing is sent.
            if (tbl.Rows.Count == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_ShareLabel_NotUnShareData")
                    , new object[] { });
                return;
            }

            // Shows the rows to be recalled in a confirmation grid, and a negative answer aborts
            // without changes.
            if (!LtMessageBox.MessageGrid(tbl, Global.GetLangAtClient("Global_ShareLabel_ConfirmUnShare"), true))
            {
                return;
            }

            try
            {
                var sourceDomainNumber = SelvirioControl.GlobalObject.GetDomainNumber();
                // Unlike sharing, only the source domain, the functional key and the rows are
                // passed.
                SelvirioControl.GlobalObject.Container.Resolve<ICooperationService>("ServerObj").RecycleQuerySource(sourceDomainNumber,
                    this.CurrentFunctionalInfo.Key, tbl);

                // Local rows are cleared only after RecycleQuerySource returns, so a
                // SelvirioException leaves them marked as shared.
                foreach (var row in rows)
                {
                    row["__ShareUnreadFlag__"] = false;
                    row["__ShareDomainNumber__"] = string.Empty;
                    row["__ShareDomainName__"] = string.Empty;
                    row["__ShareTime__"] = DBNull.Value;
                    row.EndEdit();
                }
                this.QueryTable.AcceptChanges();

                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_RecycleDataOK")
                    , new object[] { tbl.Rows.Count });
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message, new object[0]);
            }
        }
    }
}

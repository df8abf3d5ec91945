/*
 * A WinForms label control whose behaviour depends on whether TargetDomainNum equals the current
 * domain number. When the two match, the control works on the domain's own data. It shows the
 * share fields, allows source editing and printing, and offers share and unshare actions. When
 * they differ, the control is viewing another domain's shared labels: it loads that domain's
 * "_Share" helpers, allows CodeRule, and prints with the current function's own template id.
 * Sharing and unsharing each build a payload in a clone of QueryTable, send it through
 * ICooperationService, and only then write the same values back to the grid rows and accept the
 * changes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using Selvirio.Business;
using Selvirio.Common;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.LabelServices;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Drawing;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdShareLabelControl : KdMakingLabelControl
    {
        public KdShareLabelControl()
            : base()
        {
            InitializeComponent();
            // The local-versus-other-domain check runs on Load and decides whether chkHideShare is
            // shown at all.
            this.Load += KdShareLabelControl_Load;
        }

        void KdShareLabelControl_Load(object sender, EventArgs e)
        {
            chkHideShare.Visible = (this.TargetDomainNum == GlobalObject.GetDomainNumber());
        }

        /// <summary>
        /// Cached after first use. FunctionalInfo and AppInstanceInfo are copied in at that moment,
        /// so reassigning them later does not reach an existing controller.
        /// </summary>
        IMakingLabelController controller;
        protected override IMakingLabelController PrintLabelController
        {
            get
            {
                return controller ?? (controller = new KdShareLabelController()
                {
                    FunctionalInfo = this.FunctionalInfo,
                    AppInstanceInfo = this.AppInstanceInfo,
                });
            }
        }

        /// <summary>
        /// True only when the control shows the current domain's own data.
        /// </summary>
        protected override bool IsDisplayShareFields
        {
            get
            {
                return this.TargetDomainNum == GlobalObject.GetDomainNumber();
            }
        }

        /// <summary>
        /// Editing the source is tied to the same local-domain test as the share fields.
        /// </summary>
        protected override bool CanEditSource
        {
            get
            {
                return this.IsDisplayShareFields;
            }
        }

        /// <summary>
        /// 条码打印模板
        /// </summary>
        public override Guid PrintTemplateKey
        {
            get
            {
                //优先获取参数
                var printTemplate = this.FunctionalArgs.GetString("printTemplateKey");
                // Lookup order: a "printTemplateKey" functional argument always wins. Without it,
                // a non-editable source uses CurrentFunctionalInfo.Id and an editable one uses
                // SettingKey.
                if (string.IsNullOrEmpty(printTemplate))
                {
                    if (!CanEditSource /*原则上讲是对方模板*/)
                    {
                        return this.CurrentFunctionalInfo.Id;
                    }
                    return this.SettingKey;
                }
                // The argument must be a valid GUID string; new Guid throws FormatException
                // otherwise.
                return new Guid(printTemplate);
            }
        }

        protected override string GetHelpKey()
        {
            // The first help key is used for the local view and the second for another domain's
            // shared view.
            return this.TargetDomainNum == GlobalObject.GetDomainNumber() ?
                "PrintLabelApp_SerialLabel#PrintLabelApp_SLOper" : "PrintLabelApp_SLOper_ShareLabel";
        }

        /// <summary>
        /// Reads the "targetDomain" functional argument, not TargetDomainNum. Example: current
        /// domain "A" with targetDomain "B" adds __CreateDomainNumber__ = "A" to the filter. An
        /// empty targetDomain, or one equal to "A" under the case-sensitive Equals, leaves the
        /// filter unchanged.
        /// </summary>
        protected override void AppendLabelQueryFilter(IgnoreCaseHashtable currFilter)
        {
            #region 供应商
            var curDomain = GlobalObject.GetDomainNumber();
            var targetDomain = this.FunctionalArgs.GetString("targetDomain");
            if (!string.IsNullOrEmpty(targetDomain) && !targetDomain.Equals(curDomain))//这个值是非自己的值
            {
                currFilter["__CreateDomainNumber__"] = curDomain;
            }
            #endregion
        }

        #region 动作
        protected override void OnInitFormHelper()
        {
            string domainNum = GlobalObject.GetDomainNumber();
            // The local view gets no extra helpers from here.
            if (TargetDomainNum == domainNum)
            {
                return;
            }
            //当前为对方共享控件，添加共享的帮助
            var locals = GlobalObject.Container.Resolve<IChannelManager>("ServerObj").GetFunctionalHelpers(
                TargetDomainNum, FuncNum + "_Share");
            foreach (var local in locals)
            {
                var helper = this.CreateFormHelper(TargetDomainNum, FuncNum + "_Share", local);
                if (helper != null)
                {
                    this.CurrentHelpers.Add(helper);
                }
            }
        }

        const ActionGroupType ActionGroupKey = ActionGroupType.Share;
        protected override void OnInitializationActionGroups(IList<ActionInfoGroup> actionGroups)
        {
            // The base groups come first; the two share actions are then appended to the Share
            // group.
            base.OnInitializationActionGroups(actionGroups);

            AppendActionInfo(ActionGroupKey, "NewShareData", Global.GetLangAtClient("Global_BarcodePrintControlBase_ShareData"), Selvirio.UI.Properties.Resources.Img_B_018);
            AppendActionInfo(ActionGroupKey, "UnShareData", Global.GetLangAtClient("Global_BarcodePrintControlBase_UnShareData"), Selvirio.UI.Properties.Resources.Img_B_018);
        }

        protected override void OnInitializationActionHandle()
        {
            base.OnInitializationActionHandle();
            // These keys must match those appended in OnInitializationActionGroups and tested in
            // OnCanUseAction, or the actions never fire.
            this.RegisterActionHandler("NewShareData", OnShareDataAction);
            this.RegisterActionHandler("UnShareData", OnUnShareDataAction);
        }

        /// <summary>
        /// The base result is ANDed with extra rules. Print, NewShareData and UnShareData need the
        /// local view, while CodeRule needs the other-domain view, and each also needs a permission
        /// of the same name. For example, Print on another domain's data is always false, whatever
        /// the permissions. Any other key keeps the base result.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool thisIsLocal = (this.TargetDomainNum == GlobalObject.GetDomainNumber());
            bool flag = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Print":
                    flag &= thisIsLocal && HasPermission("Print");
                    break;
                case "CodeRule":
                    flag &= !thisIsLocal && HasPermission("CodeRule");
                    break;
                case "NewShareData":
                    flag &= thisIsLocal && HasPermission("NewShareData");
                    break;
                case "UnShareData":
                    flag &= thisIsLocal && HasPermission("UnShareData");
                    break;
                default:
                    break;
            }
            return flag;
        }

        void OnShareDataAction(object sender, ActionEventArgs e)
        {
            // The licence check comes first, so nothing is read or shown without it.
            if (!this.CheckLicenses()) return;
            var selsRows = gvSource.GetSelectedRows();
            if (selsRows.Length == 0)
            {
                LtMessageBox.MessageInfo(Selvirio.Common.Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectShareData"));
                return;
            }

            //弹出供应商选择
            SupplierSelectionForm form = new SupplierSelectionForm();
            // Single selection means the returned hashtable holds one supplier, read below by its
            // FNumber and FName keys.
            form.SingleSelelct = true;
            form.SerialLabelFunctionalKey = FuncNum;
            if (form.ShowDialog() != DialogResult.OK) return;

            IgnoreCaseHashtable selSuppliers = form.GetSelectedSupplier();
            if (selSuppliers == null || selSuppliers.Count == 0) return;

            // Checked once up front; the unread flag is set later only when the grid already has
            // that column.
            var isShow = this.QueryTable.Columns["__ShareUnreadFlag__"] != null;

            // Clone copies the schema only. The payload is built in this separate table so the
            // grid stays untouched if sending fails.
            DataTable dt = this.QueryTable.Clone();
            // The time comes from the server, so every row in one share gets the same timestamp.
            var time = GlobalObject.Container.Resolve<IGlobalEnvironment>("ServerObj").GetCurrentTime();
            List<DataRowView> sharedRows = new List<DataRowView>();

            foreach (var rowIndex in selsRows)
            {
                DataRowView dr = (DataRowView)gvSource.GetRow(rowIndex);
                DataRow toRow = dt.NewRow();
                // Values are copied by column name. The three __Share*__ columns set below must
                // exist in QueryTable, otherwise the assignments throw.
                foreach (DataColumn column in dt.Columns)
                {
                    toRow[column.ColumnName] = dr[column.ColumnName];
                }

                #region 分享数据信息
                sharedRows.Add(dr);

                // The supplier number, name and share time go to the payload. The grid row gets
                // them after the service call succeeds.
                toRow["__ShareDomainNumber__"] = selSuppliers["FNumber"];
                toRow["__ShareDomainName__"] = selSuppliers["FName"];
                toRow["__ShareTime__"] = time;

                toRow.EndEdit();

                dt.Rows.Add(toRow);
                #endregion
            }

            #region 开始发送数据

            try
            {
                var local = GlobalObject.GetDomainNumber();
                var target = selSuppliers.GetString("FNumber");
                var service = GlobalObject.Container.Resolve<ICooperationService>("ServerObj");
                //发送数据
                service.ShareQuerySource(local, this.CurrentFunctionalInfo.Key, target, dt);

                // Reached only when ShareQuerySource returned without throwing; only then do the
                // selected grid rows get the supplier, time and unread flag.
                foreach (var sharedRow in sharedRows)
                {
                    if (isShow)
                    {
                        sharedRow["__ShareUnreadFlag__"] = true;
                    }
                    sharedRow["__ShareDomainNumber__"] = selSuppliers["FNumber"];
                    sharedRow["__ShareDomainName__"] = selSuppliers["FName"];
                    sharedRow["__ShareTime__"] = time;
                    sharedRow.EndEdit();
                }
                //接受更改
                this.QueryTable.AcceptChanges();

                LtMessageBox.MessageInfo(Selvirio.Common.Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_SendDataOK"), dt.Rows.Count);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            #endregion
        }

        void OnUnShareDataAction(object sender, ActionEventArgs e)
        {
            #region 取消标已读
            var selsRows = gvSource.GetSelectedRows();
            if (selsRows.Length == 0)
            {
                LtMessageBox.MessageInfo(Selvirio.Common.Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectShareData"));
                return;
            }

            // Added when missing so the flag can be reset on the original rows after a successful
            // recall.
            if (this.QueryTable.Columns["__ShareUnreadFlag__"] == null)
            {
                this.QueryTable.Columns.Add("__ShareUnreadFlag__", typeof(Boolean));
            }

            DataTable dt = this.QueryTable.Clone();

            #region 需要收回的原始数据
            //用来保存，真的有效的需要收回的数据，以便修改状态
            List<DataRow> unshareOriList = new List<DataRow>();
            foreach (var rowIndex in selsRows)
            {
                DataRowView dr = (DataRowView)gvSource.GetRow(rowIndex);
                //原始数据是否有数据
                if (!string.IsNullOrEmpty(dr.GetValue<string>("__ShareDomainNumber__")))
                {
                    // The underlying DataRow is kept so its share fields can be cleared once the
                    // service call succeeds.
                    unshareOriList.Add(dr.Row);

                    DataRow toRow = dt.NewRow();
                    foreach (DataColumn column in dt.Columns)
                    {
                        toRow[column.ColumnName] = dr[column.ColumnName];
                    }
                    #region 收回数据的信息，专门赋为空值

                    // The payload carries blank share fields, which is the state the original rows
                    // will take after the recall.
                    toRow["__ShareDomainNumber__"] = string.Empty;
                    toRow["__ShareDomainName__"] = string.Empty;
                    toRow["__ShareTime__"] = DBNull.Value;

                    toRow.EndEdit();

                    dt.Rows.Add(toRow);

                    #endregion
                }
            }
            // Every selected row was unshared, so nothing is sent.
            if (dt.Rows.Count == 0)
            {
                LtMessageBox.MessageInfo(Selvirio.Common.Global.GetLangAtClient("Global_ShareLabel_NotUnShareData"));
                return;
            }
            // The user sees the exact payload rows, and cancelling stops before any service call.
            if (!LtMessageBox.MessageGrid(dt, Selvirio.Common.Global.GetLangAtClient("Global_ShareLabel_ConfirmUnShare"), true))
            {
                return;
            }
            #endregion

            #region 收回共享数据
            try
            {
                var local = GlobalObject.GetDomainNumber();
                var service = GlobalObject.Container.Resolve<ICooperationService>("ServerObj");
                //发送数据
                service.RecycleQuerySource(local, this.CurrentFunctionalInfo.Key, dt);
                //成功后，修改本地状态
                foreach (var source in unshareOriList)
                {
                    // Local rows change only after RecycleQuerySource returned, so on a failure
                    // they still show their share data.
                    source["__ShareUnreadFlag__"] = false;
                    source["__ShareDomainNumber__"] = string.Empty;
                    source["__ShareDomainName__"] = string.Empty;
                    source["__ShareTime__"] = DBNull.Value;
                    source.EndEdit();
                }
                //接受更改
                this.QueryTable.AcceptChanges();
                LtMessageBox.MessageInfo(Selvirio.Common.Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_RecycleDataOK"), dt.Rows.Count);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            #endregion
            #endregion
        }
        #endregion

        #region Dispose Components
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed before the base class disposes its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}

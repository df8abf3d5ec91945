/*
 * Adapts the label-making control for order bills by adding an integer __FOrderState__ column (0
 * to 4) to the query source and grid layout, plus accept and reject actions. The display handler
 * fills in a missing state from whether the row has a share domain name, then shows text that
 * differs for the owning domain and other domains. AfterAction and the two action handlers write
 * new states into the selected grid rows. They collect each changed row's __ROWID__ and state into
 * a two-column table, which they pass to the order service's asynchronous update with the target
 * domain and function numbers.
 */
using System;
using System.Data;
using Selvirio.Common;
using Selvirio.Authentication;
using Selvirio.Business;
using LabelCloud.Business;
using LabelCloud.Business.LabelServices;
using Selvirio.UI.Utils;
using DevExpress.XtraGrid.Views.Base;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionHandler = Selvirio.Common.ActionHandler;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    public class OrderBillMakingLabelControlFormHelper : MakingLabelControlFormHelperBase
    {
        /// <summary>
        /// 自定义条码功能模块属性
        /// </summary>
        public override void ExtendFunctionalSetting(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable funcSetting)
        {
            // The column is added both to the query table and to columnInfo so the data schema and
            // its description agree.
            DataTable funcQuerySource = funcSetting.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            funcQuerySource.AddColumn("__FOrderState__", typeof(Int32), "协作状态");
            funcSetting.GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo")["__FOrderState__"] = new IgnoreCaseHashtable()
                {
                    {"name", "__FOrderState__"},
                    {"caption", "协作状态"},
                    {"dataType", typeof(Int32)},
                    {"isPrimaryKey", false},
                    {"isNotNull", false}
                };
            IgnoreCaseHashtable uiQueryGrid = funcSetting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.queryGrid");
            IgnoreCaseHashtable bakUIQueryGrid = new IgnoreCaseHashtable();
            // Backing up, clearing and copying back inserts the new grid entry before the existing
            // ones, so any order the table keeps puts it first. If the old layout already had
            // __FOrderState__, the copied-back entry replaces the new one.
            bakUIQueryGrid.CopyFrom(uiQueryGrid);
            uiQueryGrid.Clear();
            uiQueryGrid["__FOrderState__"] = new IgnoreCaseHashtable()
                {
                    {"field", "__FOrderState__"},
                    {"caption", "协作状态"},
                    {"dataType", typeof(Int32).FullName},
                    {"isQueryFilter", false}
                };
            uiQueryGrid.CopyFrom(bakUIQueryGrid);
        }

        /// <summary>
        /// 窗体初始化完成后会执行
        /// </summary>
        public override void AfterInitialization()
        {
            // OnCanUseAction later enables these two keys only when the current domain differs
            // from the target domain.
            this.MakingLabelControl.AppendActionInfo(6, "btnOrderBill_Confirm", "接受", global::Selvirio.UI.Properties.Resources.Img_B_052);
            this.MakingLabelControl.AppendActionInfo(6, "btnOrderBill_Cancel", "拒绝", global::Selvirio.UI.Properties.Resources.Img_B_053);
            this.MakingLabelControl.ActionHandlers["btnOrderBill_Confirm"] = new ActionHandler(OnOrderBill_Confirm);
            this.MakingLabelControl.ActionHandlers["btnOrderBill_Cancel"] = new ActionHandler(OnOrderBill_Cancel);
            // Each change of focused row rebuilds the owning container's current UI.
            this.MakingLabelControl.gvSource.FocusedRowChanged += new FocusedRowChangedEventHandler(GvSource_FocusedRowChanged);
            this.MakingLabelControl.gvSource.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(GvSource_CustomColumnDisplayText);
        }

        void GvSource_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Only the state column gets custom text; every other column keeps its default
            // display.
            if (!e.Column.FieldName.Equals("__FOrderState__"))
            {
                return;
            }
            // The current user owns the labels when their domain number equals the control's
            // target domain number.
            Boolean isLabelOwner = Object.Equals(this.GlobalObject.GetDomainNumber(), this.MakingLabelControl.TargetDomainNum);
            Object stateValue = e.Value;
            // A missing state is derived and stored back in the row so later readers such as
            // AfterAction see it. For example, a row with a share domain name and a null state
            // becomes 1, and a row without one becomes 0.
            if (stateValue == null || stateValue == DBNull.Value)
            {
                DataRow row = this.MakingLabelControl.gvSource.GetDataRow(e.RowHandle);
                if (row == null)
                {
                    return;
                }
                if (String.IsNullOrEmpty(row.GetValue<String>("__ShareDomainName__")))
                {
                    row["__FOrderState__"] = 0;
                    row.EndEdit();
                }
                else
                {
                    row["__FOrderState__"] = 1;
                    row.EndEdit();
                }
                stateValue = row["__FOrderState__"];
            }
            // For example, state 1 reads "已发送" to the owner and "未确认" to others. Values outside 0
            // to 4 leave the grid's default text.
            switch (stateValue.ConvertTo<Int32>())
            {
                case 0:
                    e.DisplayText = isLabelOwner ? "未发送" : "";
                    break;
                case 1:
                    e.DisplayText = isLabelOwner ? "已发送" : "未确认";
                    break;
                case 2:
                    e.DisplayText = isLabelOwner ? "已接受" : "已确认";
                    break;
                case 3:
                    e.DisplayText = isLabelOwner ? "已关闭" : "已完成";
                    break;
                case 4:
                    e.DisplayText = isLabelOwner ? "被拒绝" : "已拒绝";
                    break;
            }
        }

        /// <summary>
        /// 必做的动作函数执行完后会执行
        /// </summary>
        public override void AfterAction(ActionInfo actionInfo)
        {
            // The table carries only the row id and new state of rows whose state this method
            // actually changes.
            DataTable dt = new DataTable();
            dt.AddColumn("__ROWID__", typeof(Guid));
            dt.AddColumn("__FOrderState__", typeof(Int32));
            // For a send, only rows that have a share domain name and are still in state 0 move to
            // 1. Rows already sent are not included again.
            if (actionInfo.Key.Equals("NewShareData")) //发送
            {
                foreach (Int32 selRowHandle in this.MakingLabelControl.gvSource.GetSelectedRows())
                {
                    DataRow row = this.MakingLabelControl.gvSource.GetDataRow(selRowHandle);
                    if (!String.IsNullOrEmpty(row.GetValue<String>("__ShareDomainName__"))
                        && row.GetValue<Int32>("__FOrderState__") == 0)
                    {
                        row["__FOrderState__"] = 1;
                        row.EndEdit();
                        DataRow newsf = dt.NewRow();
                        newsf["__ROWID__"] = row["__ROWID__"];
                        newsf["__FOrderState__"] = row["__FOrderState__"];
                        dt.Rows.Add(newsf);
                        newsf.EndEdit();
                    }
                }
            }
            // For an unsend, selected rows with an empty __ShareDomainNumber__ and a nonzero state
            // go back to 0.
            if (actionInfo.Key.Equals("UnShareData")) //取消发送
            {
                foreach (Int32 selRowHandle in this.MakingLabelControl.gvSource.GetSelectedRows())
                {
                    DataRow row = this.MakingLabelControl.gvSource.GetDataRow(selRowHandle);
                    if (String.IsNullOrEmpty(row.GetValue<String>("__ShareDomainNumber__"))
                        && row.GetValue<Int32>("__FOrderState__") != 0)
                    {
                        row["__FOrderState__"] = 0;
                        row.EndEdit();
                        DataRow newsf = dt.NewRow();
                        newsf["__ROWID__"] = row["__ROWID__"];
                        newsf["__FOrderState__"] = row["__FOrderState__"];
                        dt.Rows.Add(newsf);
                        newsf.EndEdit();
                    }
                }
            }
            // When no row changed, the service call is skipped.
            if (dt.Rows.Count > 0)
            {
                this.GlobalObject.GetService<IOrderModeService>("ServerObj").UpdateOrderBillStateAsyn(this.MakingLabelControl.TargetDomainNum, this.MakingLabelControl.FuncNum, dt);
            }
        }

        #region Event Handlers

        void GvSource_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            this.Owner.FunctionalContainer.BuildCurrentUI();
        }
        
        void OnOrderBill_Confirm(object sender, ActionEventArgs e)
        {
            // Accepting sets every selected non-null row to 2 whatever its current state, updating
            // the grid before the asynchronous server update.
            if (!LtMessageBox.MessageQuestion("是否接受选中订单？"))
            {
                return;
            }
            DataTable dt = new DataTable();
            dt.AddColumn("__ROWID__", typeof(Guid));
            dt.AddColumn("__FOrderState__", typeof(Int32));
            foreach (Int32 selRowHandle in this.MakingLabelControl.gvSource.GetSelectedRows())
            {
                DataRow row = this.MakingLabelControl.gvSource.GetDataRow(selRowHandle);
                if (row != null)
                {
                    row["__FOrderState__"] = 2;
                    row.EndEdit();
                    DataRow newsf = dt.NewRow();
                    newsf["__ROWID__"] = row["__ROWID__"];
                    newsf["__FOrderState__"] = row["__FOrderState__"];
                    dt.Rows.Add(newsf);
                    newsf.EndEdit();
                }
            }
            if (dt.Rows.Count > 0)
            {
                this.GlobalObject.GetService<IOrderModeService>("ServerObj").UpdateOrderBillStateAsyn(this.MakingLabelControl.TargetDomainNum, this.MakingLabelControl.FuncNum, dt);
            }
        }

        void OnOrderBill_Cancel(object sender, ActionEventArgs e)
        {
            // Rejecting mirrors accept, but uses state 4, which the display handler shows to the
            // owner as rejected.
            if (!LtMessageBox.MessageQuestion("是否拒绝选中订单？"))
            {
                return;
            }
            DataTable dt = new DataTable();
            dt.AddColumn("__ROWID__", typeof(Guid));
            dt.AddColumn("__FOrderState__", typeof(Int32));
            foreach (Int32 selRowHandle in this.MakingLabelControl.gvSource.GetSelectedRows())
            {
                DataRow row = this.MakingLabelControl.gvSource.GetDataRow(selRowHandle);
                if (row != null)
                {
                    row["__FOrderState__"] = 4;
                    row.EndEdit();
                    DataRow newsf = dt.NewRow();
                    newsf["__ROWID__"] = row["__ROWID__"];
                    newsf["__FOrderState__"] = row["__FOrderState__"];
                    dt.Rows.Add(newsf);
                    newsf.EndEdit();
                }
            }
            if (dt.Rows.Count > 0)
            {
                this.GlobalObject.GetService<IOrderModeService>("ServerObj").UpdateOrderBillStateAsyn(this.MakingLabelControl.TargetDomainNum, this.MakingLabelControl.FuncNum, dt);
            }
        }

        #endregion

        #region Improve Functions
        
        /// <summary>
        /// 指定动作是否可用判定
        /// </summary>
        /// <param name="actionInfo">动作定义</param>
        /// <param name="canUse">原判定结果</param>
        public override Boolean OnCanUseAction(ActionInfo actionInfo, Boolean canUse)
        {
            String domainNumber = this.GlobalObject.GetDomainNumber();
            // The base decision is computed first and then narrowed with &=. This means the order
            // actions can only be turned off here, never turned on. Other keys return the base
            // result unchanged.
            canUse = base.OnCanUseAction(actionInfo, canUse);
            switch (actionInfo.Key)
            {
                case "btnOrderBill_Confirm":
                    canUse &= !Object.Equals(this.MakingLabelControl.TargetDomainNum, domainNumber);
                    break;
                case "btnOrderBill_Cancel":
                    canUse &= !Object.Equals(this.MakingLabelControl.TargetDomainNum, domainNumber);
                    break;
            }
            return canUse;
        }
        #endregion
    }
}

/*
 * Adds a remark-entry action to a labelling control's query grid and extends that grid's data
 * source with extra fields. AfterInitialization registers a toolbar action and a grid double-click
 * handler, and both open the same edit dialog for the single selected row. OnCanUseAction disables
 * the action unless exactly one row is selected. ExtendFunctionalSetting fetches extra field
 * definitions from a resolved service. It adds each field to the column metadata, the query
 * DataTable and the grid layout, then adds an int column for each row's edit type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Selvirio.UI.Utils;
using Selvirio.Common;   
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using Selvirio.Business;
using LabelCloud.Business.LabelServices;
using Microsoft.Practices.Unity;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    /// <summary>
    /// 查询数据源编辑窗体辅助类对象。
    /// </summary>
    public class QuerySourceEditFormHelper : MakingLabelControlFormHelperBase
    {
        #region Overrides of MakingLabelControlFormHelperBase

        /// <summary>
        /// 初始化要求调用引擎的控件使用到的按钮。
        /// </summary>
        public override void AfterInitialization()
        {
            MakingLabelControl.AppendActionInfo(3, "btnQueryEdit_Input", "录入备注", Properties.Resources.Img_B_001);
            // This key must match the key passed to AppendActionInfo and the key tested in
            // OnCanUseAction, or the button will not run the handler or be enabled correctly.
            MakingLabelControl.ActionHandlers["btnQueryEdit_Input"] = btnQueryEdit_Input;

            MakingLabelControl.gvSource.RowCellClick += GvSource_RowCellClick;
        }

        private void GvSource_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // Only double clicks (Clicks of 2 or more) open the editor, so a single click just
            // selects the row.
            if (e.Clicks < 2) return;
            // Clicks that do not land on a data row, such as on a header, are ignored.
            if (!MakingLabelControl.gvSource.CalcHitInfo(e.Location).InRow) return;

            // The event args are passed as null, which is fine because btnQueryEdit_Input never
            // reads them.
            btnQueryEdit_Input(sender, null);
        }


        /// <summary>
        /// 判断工具栏中的某个按钮是否可用（要求调用引擎的控件）。
        /// </summary>
        /// <param name="actionInfo">要判断的按钮项。</param>
        /// <param name="canUse">如果没有重写该方法时，系统建议的该按钮的可用状态。</param>
        /// <returns>返回true表示按钮可用，返回false表示按钮不可用。</returns>
        public override bool OnCanUseAction(ActionInfo actionInfo, bool canUse)
        {
            bool ret = base.OnCanUseAction(actionInfo, canUse);

            if (actionInfo.Key == "btnQueryEdit_Input")
            {
                // With zero or several rows selected, this returns false whatever the base
                // decided; in every other case the base result stands.
                if (MakingLabelControl.gvSource.GetSelectedRows().Length != 1)
                {
                    return false;
                }
            }

            return ret;
        }

        /// <summary>
        /// 打开查询数据源编辑窗体的方法。
        /// </summary>
        /// <param name="sender">事件的发送者。</param>
        /// <param name="e">按钮事件参数。</param>
        private void btnQueryEdit_Input(object sender, ActionEventArgs e)
        {
            int[] rows = MakingLabelControl.gvSource.GetSelectedRows();
            // The double-click path does not go through OnCanUseAction, so the single-row rule is
            // checked again here.
            if (rows.Length != 1) return;

            DataRowView rowView = MakingLabelControl.gvSource.GetRow(rows[0]) as DataRowView;
            // Rows that are not backed by a DataRowView have no underlying DataRow to edit, so
            // nothing opens.
            if (rowView == null) return;

            IgnoreCaseHashtable gridBaseSetting = MakingLabelControl.FunctionConfig.GetValueByPath<IgnoreCaseHashtable>("uiLayout.queryGrid");

            string domainNum = this.MakingLabelControl.TargetDomainNum;
            // In the local domain, the current function's key is used; otherwise FuncNum gets a
            // "_Share" suffix, so "F01" becomes "F01_Share". ExtendFunctionalSetting names its
            // table the same way.
            string funcNum = (Global.Instance.GetDomainNumber() == domainNum) ? this.MakingLabelControl.CurrentFunctionalInfo.Key : this.MakingLabelControl.FuncNum + "_Share";

            QuerySourceEditForm frm = new QuerySourceEditForm(domainNum, funcNum, gridBaseSetting, MakingLabelControl.QueryBinding, rowView.Row);
            frm.Text = MakingLabelControl.CurrentFunctionalInfo.Caption + " - 查询数据源编辑";
            frm.StartPosition = FormStartPosition.CenterParent;

            // The dialog is modal and blocks until closed, and its result is not read.
            frm.ShowDialog();
        }

        public override void ExtendFunctionalSetting(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable funcSetting)
        {
            string queryTablename = (currDomainNum == targetDomainNum) ? currFuncNum : targetFuncNum + "_Share";

            IQuerySourceEditService queryEditService = Global.Instance.Container.Resolve<IQuerySourceEditService>("ServerObj");

            IList<IgnoreCaseHashtable> extendFields = queryEditService.GetExpendFields(targetDomainNum, queryTablename);
            // Returning here also skips the __sourceEditType__ column, so that column exists only
            // when at least one extra field is returned.
            if (extendFields == null || extendFields.Count == 0) return;

            IgnoreCaseHashtable columnInfo = funcSetting.GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo");
            DataTable queryTable = funcSetting.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            IgnoreCaseHashtable gridBaseSetting = funcSetting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.queryGrid");

            foreach (var kv in extendFields)
            {
                string fieldName = kv.GetString("FieldName");
                string fieldType = kv.GetString("FieldType");

                // The type name must resolve through Type.GetType, for example "System.String"; an
                // unresolved field is skipped and added to none of the three settings.
                Type colType = Type.GetType(fieldType);
                if (colType == null) continue;

                // Assigning by key replaces any existing column entry with the same name; isExpend
                // marks it as an extra field.
                columnInfo[fieldName] = new IgnoreCaseHashtable()
                    {
                        { "name", fieldName },
                        { "caption", fieldName },
                        { "dataType", colType },
                        { "isPrimaryKey", false },
                        { "isNotNull", false },
                        { "isExpend", true }
                    };

                queryTable.AddColumn(fieldName, colType);

                // The grid entry keeps the type as the original string, whereas the column
                // metadata above stores the resolved Type.
                gridBaseSetting[fieldName] = new IgnoreCaseHashtable()
                    {
                        { "field", fieldName },
                        { "caption", fieldName },
                        { "dataType", fieldType },
                        { "isQueryFilter", false },
                        { "isExpend", true }
                    };
            }

            //增加一个列，用于表示当前编辑行的类型。
            columnInfo["__sourceEditType__"] = new IgnoreCaseHashtable() 
                    {
                        { "name", "__sourceEditType__" },
                        { "caption", "__sourceEditType__" },
                        { "dataType", typeof(int) },
                        { "isPrimaryKey", false },
                        { "isNotNull", false }
                    };
            // This column gets no grid layout entry, unlike the extra fields.
            queryTable.AddColumn("__sourceEditType__", typeof(int));
        }

        #endregion
    }
}

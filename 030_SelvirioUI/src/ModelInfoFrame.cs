/*
 * Shows one module record on two tabs: four text boxes bound to master fields, and a grid of the
 * module's system parameters built from DsParaValue. Each grid row joins a parameter value to its
 * type name through DsParaType and to its owner name through dsErp, found by moving each source's
 * Position with Find. The grid table is rebuilt after every editor refresh and cancel, while
 * OnAddPara appends rows of the same shape to it. Actions are offered only on the parameter tab,
 * and each completed tab change makes the container rebuild its actions.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Selvirio.Business;
using Selvirio.Common;
using Furious.Data;
using Selvirio.UI.Properties;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;


namespace Selvirio.UI
{
    /// <summary>
    /// 本控件由于没有使用SmartSource赋值，操作底表，
    /// 只包含系统参数定义，不做此处理
    /// </summary>
    public partial class ModelInfoFrame : FrameBase
    {
        /// <summary>
        /// Looked up by key in Properties on every access rather than held in a field, so the
        /// source must be stored under "dsMaster" before the tab-changing handler reads HasChanged.
        /// </summary>
        protected Furious.Data.SmartSource DsMaster
        {
            get { return (Furious.Data.SmartSource)Properties["dsMaster"]; }
        }

        protected Furious.Data.SmartSource DsParaValue
        {
            get { return (Furious.Data.SmartSource)Properties["dsParaValue"]; }
        }

        protected Furious.Data.SmartSource DsParaType
        {
            get { return (Furious.Data.SmartSource)Properties["dsParaType"]; }
        }

        protected IHelper CommHelper
        {
            // Resolved from the container on each access, not cached.
            get { return ContainerAdapter.Resolve<IHelper>(); }
        }


        public ModelInfoFrame()
            : base()
        {
            InitializeComponent();

            // The access object must be set before ReloadRecords so the V_Erp query can run; owner
            // names in the grid are read from these records.
            dsErp.DbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
            dsErp.ReloadRecords();
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();

            // Each call binds one master field to the matching text box through its EditValue
            // property.
            this.RegisterEditor("FModelKey", "FModelKey", "EditValue", this.t1_txtModelKey);
            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.t1_txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.t1_txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.t1_txtEnName);

        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // Rebuilding regenerates the grid from DsParaValue's current view after the base
            // cancel, so rows added by OnAddPara are not kept separately.
            this.ReBuildUI();
        }

        /// <param name="currentObject"></param>
        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            // New rows open on the basic info tab (index 0) and existing rows on the parameter tab
            // (index 1).
            this.xtraTabControl1.SelectedTabPageIndex = ((SystemParameterForm)this.FrameContainer).CurrentIsNewRow ? 0 : 1;

            this.ReBuildUI();
        }

        private void ReBuildUI()
        {
            // The columns must stay in this order, because the caption and visibility code below
            // addresses grid columns by index 0 to 5.
            DataTable dtValue = new DataTable("SystemParamenters");
            dtValue.Columns.Add("FRowID", typeof(Guid));
            dtValue.Columns.Add("FParameterKey", typeof(String));
            dtValue.Columns.Add("FCaption", typeof(String));
            dtValue.Columns.Add("FParaTypeName", typeof(String));
            dtValue.Columns.Add("FValueTips", typeof(String));
            dtValue.Columns.Add("FOwnerErp", typeof(String));

            DataRowView row;
            foreach (DataRowView viewItem in DsParaValue.CurrentView)
            {
                // AddNew gives a pending row that EndEdit commits to the table once all six fields
                // are filled.
                row = dtValue.DefaultView.AddNew();
                row["FRowID"] = viewItem["FRowID"];
                row["FParameterKey"] = viewItem["FParameterKey"];
                row["FCaption"] = CommHelper.GetLocalName(viewItem);

                // Find's result is assigned to Position so that CurrentRowView becomes the
                // matching type row; DsParaType is left on the last row found.
                DsParaType.Position = DsParaType.Find("FRowID", viewItem["FParaTypeID"]);
                row["FParaTypeName"] = CommHelper.GetLocalName(DsParaType.CurrentRowView);

                row["FValueTips"] = viewItem["FParaValueTips"];

                // The owner name comes from dsErp the same way, matching FOwnerID against its
                // FRowID key.
                dsErp.Position = dsErp.Find("FRowID", viewItem["FOwnerID"]);
                row["FOwnerErp"] = dsErp.CurrentRowView["FName"];

                row.EndEdit();
            }

            // Each rebuild swaps in a new table instead of editing the old one.
            this.gridControl1.DataSource = dtValue;

            this.gridView1.Columns[0].Visible = false;//RowID

            this.gridView1.Columns[1].Caption = Resources.SystemParameterForm_ModelInfoFrame_Grid_FParameterKey;
            this.gridView1.Columns[2].Caption = Resources.SystemParameterForm_ModelInfoFrame_Grid_FCaption;
            this.gridView1.Columns[3].Caption = Resources.SystemParameterForm_ModelInfoFrame_Grid_ParaTypeName;
            this.gridView1.Columns[4].Caption = Resources.SystemParameterForm_ModelInfoFrame_Grid_ValueTips;
            this.gridView1.Columns[5].Caption = Resources.SystemParameterForm_ModelInfoFrame_Grid_OwnerErp;
        }

        /// <param name="actionInfo"></param>
        /// <param name="baseCanUse"></param>
        /// <returns></returns>
        public bool OnCanUseAction(ActionInfo actionInfo, bool baseCanUse)
        {
            // Any action is refused unless the base allows it and the parameter tab (index 1) is
            // selected.
            if (!baseCanUse || this.xtraTabControl1.SelectedTabPageIndex != 1) return false;

            bool result = false;

            switch (actionInfo.Key)
            {
                case "CanAddPara":
                    result = true;
                    break;
                case "CanEditPara":
                case "CanRemovePara":
                    // Edit and remove also need a current parameter row; unknown keys keep result
                    // false.
                    result = this.DsParaValue != null && this.DsParaValue.CurrentRowView != null;
                    break;
            }

            return result;
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAddPara(Object sender, ActionEventArgs e)
        {
            // The new row gets a fresh Guid so the grid row can carry the same FRowID.
            DataRowView rowSystemParaValue = this.DsParaValue.AddNew();
            rowSystemParaValue["FRowID"] = Guid.NewGuid();

            SystemParameterValueForm dialog = new SystemParameterValueForm(rowSystemParaValue, this.DsParaType);
            // Any result other than OK cancels the pending row, leaving both DsParaValue and the
            // grid unchanged.
            if (dialog.ShowDialog() != DialogResult.OK) { rowSystemParaValue.CancelEdit(); return; }

            rowSystemParaValue.EndEdit();

            // This cast relies on ReBuildUI having already set a DataTable as the grid's source.
            DataTable dt = (DataTable)this.gridControl1.DataSource;
            DataRowView row = dt.DefaultView.AddNew();
            row["FRowID"] = rowSystemParaValue["FRowID"];
            row["FParameterKey"] = rowSystemParaValue["FParameterKey"];
            row["FCaption"] = CommHelper.GetLocalName(rowSystemParaValue);

            DsParaType.Position = DsParaType.Find("FRowID", rowSystemParaValue["FParaTypeID"]);
            row["FParaTypeName"] = CommHelper.GetLocalName(DsParaType.CurrentRowView);

            row["FValueTips"] = rowSystemParaValue["FParaValueTips"];

            dsErp.Position = dsErp.Find("FRowID", rowSystemParaValue["FOwnerID"]);
            row["FOwnerErp"] = dsErp.CurrentRowView["FName"];

            row.EndEdit();
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnEditPara(Object sender, ActionEventArgs e)
        {
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnRemovePara(Object sender, ActionEventArgs e)
        {
        }

        private void xtraTabControl1_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {

            // Switching tabs is cancelled when an existing record has unsaved master changes; a
            // new record may switch freely.
            if (this.DsMaster.HasChanged
                && !((SystemParameterForm)this.FrameContainer).CurrentIsNewRow)
            {
                LtMessageBox.MessageInfo(Resources.SystemParameterForm_ModelInfoFrame_CanNotChangeEditPage);
                ((DevExpress.XtraTab.TabPageChangingEventArgs)e).Cancel = true;
            }
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // OnCanUseAction's answer depends on the selected tab, so the actions are rebuilt
            // after every completed change.
            this.FrameContainer.ReBuildActions();
        }
    }
}

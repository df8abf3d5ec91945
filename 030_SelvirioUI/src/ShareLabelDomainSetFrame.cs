/*
 * Lists the domain's suppliers with an FIsAllow check column and turns ticks into allow or deny
 * calls on ICooperationService for the current function's FRawNumber. UpdateEditorValues fetches
 * the suppliers, marks those in the allowed domain list, and accepts the table so only later edits
 * count. HasChanged, AcceptChanges and CancelChanges then all work from the table's pending
 * changes.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// The partner page of a share function in ShareLabelSettingControl: which of the domain's suppliers
    /// may open the function (ICooperationService allow/deny on its source function number).
    /// Written from its caller.
    /// </summary>
    public class ShareLabelDomainSetFrame : FrameBase
    {
        private readonly GridControl gridControl1 = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gridView1 = new GridView();
        /// <summary>
        /// Stays null until the first UpdateEditorValues; the null-conditional uses in HasChanged
        /// and CancelChanges cover that.
        /// </summary>
        private DataTable suppliers;

        public ShareLabelDomainSetFrame()
        {
            gridControl1.MainView = gridView1;
            Controls.Add(gridControl1);
        }

        protected ICooperationService CooperationService
        {
            get { return GlobalObject.Container.Resolve<ICooperationService>("ServerObj"); }
        }

        private string RawNumber
        {
            get { return ((DataRow)Current).GetValue<string>("FRawNumber"); }
        }

        public override bool HasChanged
        {
            get { return base.HasChanged || suppliers?.GetChanges() != null; }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            suppliers = GlobalObject.Container.Resolve<IPartnerShip>("ServerObj").GetMySuppliers(false, string.Empty);
            suppliers.AddColumn("FIsAllow", typeof(bool), "");
            // A supplier whose FNumber is not in the allowed list gets false.
            var allowed = new HashSet<string>(CooperationService.GetAllowAccessFunctionalDomainList(GlobalObject.GetDomainNumber(), RawNumber));
            foreach (DataRow row in suppliers.Rows)
            {
                row["FIsAllow"] = allowed.Contains(row.GetValue<string>("FNumber"));
            }
            // Without this, filling FIsAllow would leave every row Modified, and HasChanged would
            // be true at once.
            suppliers.AcceptChanges();
            // Attached to each newly fetched table, so any cell edit rebuilds the container's
            // actions.
            suppliers.ColumnChanged += (sender, e) => FrameContainer.ReBuildActions();
            gridControl1.DataSource = suppliers;
        }

        public override void AcceptChanges()
        {
            // Only modified rows come back. For example, ticking one supplier and unticking
            // another gives two rows: one AllowAccessFunctional call and one
            // DeniedAccessFunctional call, each chosen by the row's current FIsAllow.
            var changes = suppliers.GetChanges();
            if (changes != null)
            {
                foreach (DataRow row in changes.Rows)
                {
                    if (row.GetValue<bool>("FIsAllow"))
                        CooperationService.AllowAccessFunctional(GlobalObject.GetDomainNumber(), RawNumber, row.GetValue<string>("FNumber"));
                    else
                        CooperationService.DeniedAccessFunctional(GlobalObject.GetDomainNumber(), RawNumber, row.GetValue<string>("FNumber"));
                }
                // Accepted only after every call has returned, so if one throws, the table keeps
                // its pending changes.
                suppliers.AcceptChanges();
            }
            base.AcceptChanges();
        }

        public override void CancelChanges()
        {
            // Restores the FIsAllow values that were loaded.
            suppliers?.RejectChanges();
            base.CancelChanges();
        }
    }
}

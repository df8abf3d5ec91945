// Written from its callers (ShareLabelDocumentControl; the plug-ins' share controls 004 KdShareLabelControl and 015
// U8AppShareLabelControl): the dialog that picks the supplier a label source is shared with. It lists the domain's
// suppliers (IPartnerShip.GetMySuppliers), narrowed, when a serial-label function is given, to the suppliers that
// function is open to (ICooperationService.GetAllowAccessFunctionalDomainList), filtered by a keyword.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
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
    /// The caller reads the result through GetSelectedSupplier once ShowDialog returns OK. The
    /// Confirm button and a double-click on the grid both go through BtnConfirm_Click, and Cancel
    /// only sets the dialog result.
    /// </summary>
    public class SupplierSelectionForm : SelvirioForm
    {
        /// <summary>
        /// GetSelectedSupplier returns this same instance rather than a copy. Each confirm clears
        /// and refills it, so a caller still holding the reference sees the latest pick.
        /// </summary>
        private readonly IgnoreCaseHashtable selectedSupplier = new IgnoreCaseHashtable();
        private PanelControl panelTop;
        private TextEdit txtKeyword;
        private SimpleButton btnQuery;
        private GridControl gridControl1;
        private GridView gridView1;
        private PanelControl panelBottom;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;
        private BindingSource bindingSource1;

        public SupplierSelectionForm()
        {
            InitializeComponent();
            // The Query button and Return in the keyword box both run the same reload, so either
            // one re-reads the list with the current keyword.
            btnQuery.Click += (sender, e) => ReloadSuppliers();
            txtKeyword.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    ReloadSuppliers();
                }
            };
            btnConfirm.Click += BtnConfirm_Click;
            btnCancel.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };
            // A double-click confirms the focused row, just as the Confirm button does.
            gridView1.DoubleClick += BtnConfirm_Click;
        }

        /// <summary>
        /// Only one supplier may be picked.
        /// </summary>
        public bool SingleSelelct { get; set; }

        /// <summary>
        /// The serial-label function being shared; only the suppliers it is open to are listed.
        /// </summary>
        public string SerialLabelFunctionalKey { get; set; }

        /// <summary>
        /// The picked supplier's record (FNumber, FName, …); empty until the dialog is confirmed.
        /// </summary>
        public IgnoreCaseHashtable GetSelectedSupplier()
        {
            return selectedSupplier;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer the dialog must not resolve server objects, so it stops before any
            // configuration or loading.
            if (IsDesignMode)
            {
                return;
            }
            // MultiSelect follows SingleSelelct, but BtnConfirm_Click reads only the focused row,
            // so the result holds one record either way.
            gridView1.OptionsSelection.MultiSelect = !SingleSelelct;
            ReloadSuppliers();
        }

        private void ReloadSuppliers()
        {
            Execute(() =>
            {
                // A null Text is sent to the server as an empty keyword.
                string keyword = txtKeyword.Text ?? string.Empty;
                DataTable suppliers = GlobalObject.Container.Resolve<IPartnerShip>("ServerObj").GetMySuppliers(false, keyword);
                // The allow-list filter runs only when a function key is set. With a null or empty
                // key, every supplier returned by GetMySuppliers is listed.
                if (!string.IsNullOrEmpty(SerialLabelFunctionalKey))
                {
                    IList<string> allows = GlobalObject.Container.Resolve<ICooperationService>("ServerObj")
                        .GetAllowAccessFunctionalDomainList(GlobalObject.GetDomainNumber(), SerialLabelFunctionalKey);
                    // Select() returns an array snapshot of the rows, so rows can be removed from
                    // the table inside the loop. Enumerating Rows directly while removing would
                    // throw. For example, with five suppliers and an allow-list holding two of
                    // their FNumbers, three rows are removed and two remain.
                    foreach (DataRow row in suppliers.Select())
                    {
                        if (!allows.Contains(Convert.ToString(row["FNumber"])))
                        {
                            suppliers.Rows.Remove(row);
                        }
                    }
                }
                // The whole table is rebound on every reload. BestFitColumns runs afterwards so
                // the column widths fit the new data.
                bindingSource1.DataSource = suppliers;
                gridView1.BestFitColumns();
            });
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            // The result is null when no row is focused, for example when the filter left the grid
            // empty. The dialog then shows a message and stays open.
            var data = gridView1.GetFocusedRow() as DataRowView;
            if (data == null)
            {
                LtMessageBox.MessageInfo("请选择一个供应商");
                return;
            }
            // The record is cleared before copying so that keys from an earlier pick cannot remain
            // beside the new ones.
            selectedSupplier.Clear();
            selectedSupplier.CopyFrom(Global.ConvertRecord(data.Row), true);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.panelTop = new PanelControl();
            this.txtKeyword = new TextEdit();
            this.btnQuery = new SimpleButton();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.panelBottom = new PanelControl();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.bindingSource1 = new BindingSource();
            this.SuspendLayout();

            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Height = 36;
            this.txtKeyword.Location = new System.Drawing.Point(8, 8);
            this.txtKeyword.Size = new System.Drawing.Size(260, 20);
            this.btnQuery.Location = new System.Drawing.Point(276, 6);
            this.btnQuery.Size = new System.Drawing.Size(75, 23);
            this.btnQuery.Text = "查询";
            this.panelTop.Controls.Add(this.txtKeyword);
            this.panelTop.Controls.Add(this.btnQuery);

            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.DataSource = this.bindingSource1;
            this.gridView1.OptionsBehavior.Editable = false;

            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Height = 40;
            this.btnConfirm.Location = new System.Drawing.Point(200, 8);
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.Text = "确定";
            this.btnCancel.Location = new System.Drawing.Point(284, 8);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.panelBottom.Controls.Add(this.btnConfirm);
            this.panelBottom.Controls.Add(this.btnCancel);

            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择供应商";
            this.ResumeLayout(false);
        }
    }
}

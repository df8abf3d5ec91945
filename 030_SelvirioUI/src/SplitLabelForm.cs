using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    /// <summary>
    /// Splits a label's quantity into packages: LabelTotalQty (editable when the label's quantity is),
    /// PackageQty, the number of labels it gives (the last one holds ModLabelQty when the total is
    /// not a multiple). Written from its callers (CreateSerialLabelForm, BuildSerialLabelForm).
    /// </summary>
    public class SplitLabelForm : SelvirioForm
    {
        private readonly SpinEdit spinTotal = new SpinEdit();
        private readonly SpinEdit spinPackage = new SpinEdit();
        private readonly LabelControl lblCount = new LabelControl();
        private readonly SimpleButton btnOk = new SimpleButton { Text = "确定", DialogResult = DialogResult.OK };

        public SplitLabelForm(decimal labelTotalQty, bool totalQtyInputable)
        {
            Text = "拆分标签";
            Width = 320;
            Height = 180;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            spinTotal.EditValue = labelTotalQty;
            spinTotal.Properties.ReadOnly = !totalQtyInputable;
            spinPackage.EditValue = labelTotalQty;
            spinTotal.SetBounds(12, 12, 280, 20);
            spinPackage.SetBounds(12, 40, 280, 20);
            lblCount.SetBounds(12, 70, 280, 20);
            var btnCancel = new SimpleButton { Text = "取消", DialogResult = DialogResult.Cancel };
            btnOk.SetBounds(136, 100, 75, 23);
            btnCancel.SetBounds(217, 100, 75, 23);
            spinTotal.EditValueChanged += (sender, e) => UpdateCount();
            spinPackage.EditValueChanged += (sender, e) => UpdateCount();
            Controls.AddRange(new Control[] { spinTotal, spinPackage, lblCount, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            UpdateCount();
        }

        public decimal LabelTotalQty
        {
            get { return Convert.ToDecimal(spinTotal.EditValue); }
        }

        public decimal PackageQty
        {
            get { return Convert.ToDecimal(spinPackage.EditValue); }
            set { spinPackage.EditValue = value; }
        }

        /// <summary>The number of labels: the total over the package quantity, rounded up.</summary>
        public int SplitLabelCount
        {
            get { return PackageQty <= 0 ? 0 : (int)Math.Ceiling(LabelTotalQty / PackageQty); }
        }

        /// <summary>The last label's quantity when the total is not a multiple of the package quantity.</summary>
        public decimal ModLabelQty
        {
            get { return LabelTotalQty % PackageQty; }
        }

        private void UpdateCount()
        {
            btnOk.Enabled = PackageQty > 0 && PackageQty <= LabelTotalQty;
            lblCount.Text = btnOk.Enabled ? SplitLabelCount.ToString() : string.Empty;
        }
    }
}

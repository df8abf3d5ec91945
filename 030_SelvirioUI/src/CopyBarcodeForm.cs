/*
 * A fixed-size dialog whose spin editor holds a whole count from 1 to 9999, starting at 1; OK and
 * Cancel close it through their DialogResult, and the caller reads the count afterwards.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    /// <summary>
    /// Asks how many copies of the selected labels to make. Written from its callers
    /// (CreateSerialLabelForm, BuildSerialLabelForm: ShowDialog, then GetCopyCount).
    /// </summary>
    public class CopyBarcodeForm : SelvirioForm
    {
        private readonly SpinEdit spinCount = new SpinEdit();

        public CopyBarcodeForm()
        {
            Text = "复制标签";
            Width = 300;
            Height = 130;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // The range keeps the count between 1 and 9999, and with IsFloatValue off the editor
            // takes whole numbers only.
            spinCount.Properties.MinValue = 1;
            spinCount.Properties.MaxValue = 9999;
            spinCount.Properties.IsFloatValue = false;
            spinCount.EditValue = 1m;
            spinCount.SetBounds(12, 12, 260, 20);
            var btnOk = new SimpleButton { Text = "确定", DialogResult = DialogResult.OK };
            var btnCancel = new SimpleButton { Text = "取消", DialogResult = DialogResult.Cancel };
            btnOk.SetBounds(116, 50, 75, 23);
            btnCancel.SetBounds(197, 50, 75, 23);
            Controls.AddRange(new Control[] { spinCount, btnOk, btnCancel });
            // Enter and Esc close the dialog with the same OK or Cancel result the two buttons
            // set.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public int GetCopyCount()
        {
            // EditValue holds a decimal (1m at the start), so Convert.ToInt32 turns it into the
            // count; for example, 3m gives 3.
            return Convert.ToInt32(spinCount.EditValue);
        }
    }
}

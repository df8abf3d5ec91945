using System.Windows.Forms;
using DevExpress.XtraEditors;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// The base info page of a serial-label scheme in SerialLabelSettingControl: the scheme's number
    /// (read-only), name and memo on its T_SerialNumberLabelSchema row (the tree node's object). Saving
    /// it makes the container refresh the tree caption and the name's language entry. Written from its caller.
    /// </summary>
    public class SerialLabelBaseInfoFrame : FrameBase
    {
        private readonly TextEdit txtNumber = new TextEdit();
        private readonly TextEdit txtName = new TextEdit();
        private readonly MemoEdit txtMemo = new MemoEdit();

        public SerialLabelBaseInfoFrame()
        {
            txtNumber.Properties.ReadOnly = true;
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 140 };
            layout.Controls.Add(new LabelControl { Text = Global.GetLangAtClient("Global_Common_Number") }, 0, 0);
            layout.Controls.Add(txtNumber, 1, 0);
            layout.Controls.Add(new LabelControl { Text = Global.GetLangAtClient("Global_Common_Name") }, 0, 1);
            layout.Controls.Add(txtName, 1, 1);
            layout.Controls.Add(new LabelControl { Text = Global.GetLangAtClient("Global_Common_Memo") }, 0, 2);
            layout.Controls.Add(txtMemo, 1, 2);
            txtNumber.Width = txtName.Width = txtMemo.Width = 300;
            Controls.Add(layout);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FNumber", "FNumber", "EditValue", txtNumber);
            RegisterEditor("FName", "FName", "EditValue", txtName);
            RegisterEditor("FMemo", "FMemo", "EditValue", txtMemo);
        }
    }
}

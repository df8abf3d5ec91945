using System.Windows.Forms;
using DevExpress.XtraEditors;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// The root page of a share function in ShareLabelSettingControl: its number and source function
    /// (read-only) and its caption, which the container writes to the language store on save.
    /// Written from its caller.
    /// </summary>
    public class ShareLabelInfoFrame : FrameBase
    {
        private readonly TextEdit txtNumber = new TextEdit();
        private readonly TextEdit txtRawNumber = new TextEdit();
        private readonly TextEdit txtCaption = new TextEdit();

        public ShareLabelInfoFrame()
        {
            txtNumber.Properties.ReadOnly = txtRawNumber.Properties.ReadOnly = true;
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 100 };
            layout.Controls.Add(new LabelControl { Text = Global.GetLangAtClient("Global_Common_Number") }, 0, 0);
            layout.Controls.Add(txtNumber, 1, 0);
            layout.Controls.Add(new LabelControl { Text = Global.GetLangAtClient("Global_Common_Source") }, 0, 1);
            layout.Controls.Add(txtRawNumber, 1, 1);
            layout.Controls.Add(new LabelControl { Text = Global.GetLangAtClient("Global_Common_Name") }, 0, 2);
            layout.Controls.Add(txtCaption, 1, 2);
            txtNumber.Width = txtRawNumber.Width = txtCaption.Width = 300;
            Controls.Add(layout);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FNumber", "FNumber", "EditValue", txtNumber);
            RegisterEditor("FRawNumber", "FRawNumber", "EditValue", txtRawNumber);
            RegisterEditor("FCaption", "FCaption", "EditValue", txtCaption);
        }
    }
}

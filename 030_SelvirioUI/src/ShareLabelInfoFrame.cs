using DevExpress.XtraEditors;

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
            AddEditorRows(new[] { "Global_Common_Number", "Global_Common_Source", "Global_Common_Name" }, txtNumber, txtRawNumber, txtCaption);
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

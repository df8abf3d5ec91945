using DevExpress.XtraEditors;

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
            AddEditorRows(new[] { "Global_Common_Number", "Global_Common_Name", "Global_Common_Memo" }, txtNumber, txtName, txtMemo);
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

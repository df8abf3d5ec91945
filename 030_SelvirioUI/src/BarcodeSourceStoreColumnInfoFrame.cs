/*
 * Binds the designer's three title text boxes and read-only check box, by EditValue, to fields
 * FChsName, FChtName, FEnName and FIsReadonly, after the base frame's own editors are registered.
 */
namespace Selvirio.UI
{
    public partial class BarcodeSourceStoreColumnInfoFrame : FrameBase
    {
        public BarcodeSourceStoreColumnInfoFrame()
        {
            InitializeComponent();
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
            RegisterEditor("FIsReadonly", "FIsReadonly", "EditValue", chkReadOnly);
        }
    }
}

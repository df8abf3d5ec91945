// Written for the build from its caller (DbInfoForm): the editor of a T_FieldInfo row (field name, local
// names, type, key/identity/unique/not-null flags and lengths); UpdateValue fills the editors of a new field.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class FieldInfoPropertyFrame : FrameBase
    {
        private readonly TextEdit txtFieldName = new TextEdit();
        private readonly TextEdit txtChsName = new TextEdit();
        private readonly TextEdit txtChtName = new TextEdit();
        private readonly TextEdit txtEnName = new TextEdit();
        private readonly TextEdit txtFieldType = new TextEdit();
        private readonly CheckEdit chkIsPrimary = new CheckEdit();
        private readonly CheckEdit chkIsIdentity = new CheckEdit();
        private readonly CheckEdit chkIsUnique = new CheckEdit();
        private readonly CheckEdit chkIsNotNull = new CheckEdit();
        private readonly TextEdit txtMaxLength = new TextEdit();
        private readonly TextEdit txtPrecisionLength = new TextEdit();
        private readonly TextEdit txtScaleLength = new TextEdit();

        public FieldInfoPropertyFrame()
        {
            PropertyFrameLayout.Build(this,
                new[] { "FFieldName", "FChsName", "FChtName", "FEnName", "FFieldType", "FIsPrimary", "FIsIdentity", "FIsUnique", "FIsNotNull", "FMaxLength", "FPrecisionLength", "FScaleLength" },
                new Control[] { txtFieldName, txtChsName, txtChtName, txtEnName, txtFieldType, chkIsPrimary, chkIsIdentity, chkIsUnique, chkIsNotNull, txtMaxLength, txtPrecisionLength, txtScaleLength });
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FFieldName", "FFieldName", "EditValue", txtFieldName);
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
            RegisterEditor("FFieldType", "FFieldType", "EditValue", txtFieldType);
            RegisterEditor("FIsPrimary", "FIsPrimary", "EditValue", chkIsPrimary);
            RegisterEditor("FIsIdentity", "FIsIdentity", "EditValue", chkIsIdentity);
            RegisterEditor("FIsUnique", "FIsUnique", "EditValue", chkIsUnique);
            RegisterEditor("FIsNotNull", "FIsNotNull", "EditValue", chkIsNotNull);
            RegisterEditor("FMaxLength", "FMaxLength", "EditValue", txtMaxLength);
            // Each registration uses the same string for the key and the member, and binds the
            // control's EditValue property. A new column therefore needs a line here as well as an
            // entry in both constructor arrays.
            RegisterEditor("FPrecisionLength", "FPrecisionLength", "EditValue", txtPrecisionLength);
            RegisterEditor("FScaleLength", "FScaleLength", "EditValue", txtScaleLength);
        }

        /// <summary>
        /// Puts the given field name and local names into the editors (written back like typed values).
        /// </summary>
        public void UpdateValue(string fieldName, string chsName, string chtName, string enName)
        {
            // Only the four name editors are set. The type, the flags and the lengths keep
            // whatever values they already hold, and a null argument leaves its editor's EditValue
            // null.
            txtFieldName.EditValue = fieldName;
            txtChsName.EditValue = chsName;
            txtChtName.EditValue = chtName;
            txtEnName.EditValue = enName;
        }
    }
}

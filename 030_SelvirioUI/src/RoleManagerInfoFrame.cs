// Written for the build from its caller (RoleManagerForm, a role node): the editor of a T_Role row — its local
// names and descriptions; RoleManagerForm saves the row.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class RoleManagerInfoFrame : FrameBase
    {
        private static readonly string[] Fields = { "FChsName", "FChtName", "FEnName", "FChsDescription", "FChtDescription", "FEnDescription" };
        private readonly TextEdit[] editors = new TextEdit[Fields.Length];

        public RoleManagerInfoFrame()
        {
            for (int i = 0; i < Fields.Length; i++)
            {
                editors[i] = new TextEdit();
            }
            PropertyFrameLayout.Build(this, Fields, editors);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            for (int i = 0; i < Fields.Length; i++)
            {
                RegisterEditor(Fields[i], Fields[i], "EditValue", editors[i]);
            }
        }
    }
}

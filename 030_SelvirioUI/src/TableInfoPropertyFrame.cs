// Written for the build from its caller (DbInfoForm): the editor of a T_TableInfo row (table name and
// its three local names); UpdateValue fills the editors of a new table.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class TableInfoPropertyFrame : FrameBase
    {
        private readonly TextEdit txtTableName = new TextEdit();
        private readonly TextEdit txtChsName = new TextEdit();
        private readonly TextEdit txtChtName = new TextEdit();
        private readonly TextEdit txtEnName = new TextEdit();

        public TableInfoPropertyFrame()
        {
            PropertyFrameLayout.Build(this, new[] { "FTableName", "FChsName", "FChtName", "FEnName" },
                new Control[] { txtTableName, txtChsName, txtChtName, txtEnName });
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FTableName", "FTableName", "EditValue", txtTableName);
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
        }

        /// <summary>
        /// Puts the given table name and local names into the editors (written back like typed values).
        /// </summary>
        public void UpdateValue(string tableName, string chsName, string chtName, string enName)
        {
            txtTableName.EditValue = tableName;
            txtChsName.EditValue = chsName;
            txtChtName.EditValue = chtName;
            txtEnName.EditValue = enName;
        }
    }
}

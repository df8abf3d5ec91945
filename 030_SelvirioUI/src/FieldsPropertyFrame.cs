// Written for the build from its caller (DbInfoForm): the view of a table's "Fields" node — the fields
// under that node (each child node's FObject row), listed read-only.
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace Selvirio.UI
{
    public class FieldsPropertyFrame : FrameBase
    {
        private readonly DataGridView gridFields = new DataGridView();

        public FieldsPropertyFrame()
        {
            gridFields.Dock = DockStyle.Fill;
            gridFields.ReadOnly = true;
            gridFields.AllowUserToAddRows = false;
            gridFields.AutoGenerateColumns = true;
            Controls.Add(gridFields);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            DataTable fields = null;
            TreeListNode fieldsNode = Properties["CurrentNode"] as TreeListNode;
            if (fieldsNode != null)
            {
                foreach (TreeListNode node in fieldsNode.Nodes)
                {
                    DataRowView field = node["FObject"] as DataRowView;
                    if (field == null) continue;
                    if (fields == null) fields = field.Row.Table.Clone();
                    fields.ImportRow(field.Row);
                }
            }
            gridFields.DataSource = fields;
        }
    }
}

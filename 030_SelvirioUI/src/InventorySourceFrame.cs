// Written for the build from its caller (InventoryForm, the setting's "settings" node): the setting's columns
// (T_Fa_DataColumn) in a grid, where a user marks which the inventory shows, which it groups by, and their order.
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Data;

namespace Selvirio.UI
{
    public class InventorySourceFrame : FrameBase
    {
        private readonly GridControl gridColumns = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView viewColumns = new GridView();

        public InventorySourceFrame()
        {
            gridColumns.MainView = viewColumns;
            viewColumns.GridControl = gridColumns;
            viewColumns.OptionsView.ShowGroupPanel = false;
            // The four columns are added in array order, and VisibleIndex comes from the running
            // count, so they appear left to right as listed. Each caption is the raw field name.
            foreach (string field in new[] { "FChsName", "FIsDataColumn", "FIsGroupColumn", "FOrder" })
            {
                var column = new GridColumn { FieldName = field, Caption = field, Visible = true, VisibleIndex = viewColumns.Columns.Count };
                // Only the name column is read-only; the two flags and the order can be edited in
                // the grid.
                column.OptionsColumn.AllowEdit = field != "FChsName";
                viewColumns.Columns.Add(column);
            }
            // Every cell edit rebuilds the container's actions, so they pick up the new HasChanged
            // value straight away.
            viewColumns.CellValueChanged += (sender, e) => FrameContainer.ReBuildActions();
            Controls.Add(gridColumns);
        }

        protected SmartSource Columns { get { return GetProperitesObject<SmartSource>("ds_Column"); } }

        public override bool HasChanged
        {
            get { return base.HasChanged || Columns.HasChanged; }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            // The source is rebound on every update and refreshed, so the grid shows rows that
            // InventoryInfoFrame may have deleted and added after a source change.
            gridColumns.DataSource = Columns;
            gridColumns.RefreshDataSource();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            Columns.CancelChanges();
            // After the column changes are cancelled, the grid is refreshed so the restored rows
            // appear in place of the edited ones.
            gridColumns.RefreshDataSource();
        }
    }
}

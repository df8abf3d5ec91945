// Written for the build from its caller (BarcodeSourceForm, the query column list node): the query source's
// columns in a grid, where a user marks which are searched and which are shown, and in what order; saving
// rebuilds the column nodes under the list node.
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Data;

namespace Selvirio.UI
{
    public class BarcodeSourceQueryColumnsFrame : FrameBase
    {
        private readonly GridControl gridColumns = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView viewColumns = new GridView();

        public BarcodeSourceQueryColumnsFrame()
        {
            gridColumns.MainView = viewColumns;
            viewColumns.GridControl = gridColumns;
            viewColumns.OptionsView.ShowGroupPanel = false;
            foreach (string field in new[] { "FChsName", "FAlias", "FIsQueryColumn", "FQueryOrder", "FIsDisplayColumn", "FDisplayOrder" })
            {
                var column = new GridColumn { FieldName = field, Caption = field, Visible = true, VisibleIndex = viewColumns.Columns.Count };
                column.OptionsColumn.AllowEdit = field != "FAlias";
                viewColumns.Columns.Add(column);
            }
            viewColumns.CellValueChanged += (sender, e) => FrameContainer.ReBuildActions();
            Controls.Add(gridColumns);
        }

        protected SmartSource DsMaster { get { return (SmartSource)Properties["dsMaster"]; } }
        protected SmartSource DsQueryColumn { get { return (SmartSource)Properties["dsQueryColumn"]; } }

        public override bool HasChanged { get { return DsMaster.HasChanged; } }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            gridColumns.DataSource = DsQueryColumn;
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            gridColumns.RefreshDataSource();
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            var form = (BarcodeSourceForm)FrameContainer;
            form.BuildQueryColumnNodes(form.CurrentTreeNode);
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            gridColumns.RefreshDataSource();
        }
    }
}

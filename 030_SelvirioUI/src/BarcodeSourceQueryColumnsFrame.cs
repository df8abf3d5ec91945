// Written for the build from its callers (BarcodeSourceForm's query column list node; BarcodesForm's frames): the
// rows of one of the barcode source's column sources in a grid, where a user marks where each column shows
// (search, list, store, report, properties) and in what order. BarcodeSourceQueryColumnsFrame shows the query
// source's columns; saving rebuilds the column nodes under its node.
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Data;

namespace Selvirio.UI
{
    public class BarcodeSourceColumnsFrame : FrameBase
    {
        private readonly string sourceKey;
        private readonly GridControl gridColumns = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView viewColumns = new GridView();

        protected BarcodeSourceColumnsFrame(string sourceKey, params string[] fields)
        {
            this.sourceKey = sourceKey;
            gridColumns.MainView = viewColumns;
            viewColumns.GridControl = gridColumns;
            viewColumns.OptionsView.ShowGroupPanel = false;
            foreach (string field in fields)
            {
                var column = new GridColumn { FieldName = field, Caption = field, Visible = true, VisibleIndex = viewColumns.Columns.Count };
                column.OptionsColumn.AllowEdit = field != "FAlias";
                viewColumns.Columns.Add(column);
            }
            viewColumns.CellValueChanged += (sender, e) => FrameContainer.ReBuildActions();
            Controls.Add(gridColumns);
        }

        protected SmartSource DsMaster { get { return (SmartSource)Properties["dsMaster"]; } }
        protected SmartSource Rows { get { return (SmartSource)Properties[sourceKey]; } }

        public override bool HasChanged { get { return DsMaster.HasChanged; } }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            gridColumns.DataSource = Rows;
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            gridColumns.RefreshDataSource();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            gridColumns.RefreshDataSource();
        }
    }

    public class BarcodeSourceQueryColumnsFrame : BarcodeSourceColumnsFrame
    {
        public BarcodeSourceQueryColumnsFrame()
            : base("dsQueryColumn", "FChsName", "FAlias", "FIsQueryColumn", "FQueryOrder", "FIsDisplayColumn", "FDisplayOrder")
        {
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            var form = FrameContainer as BarcodeSourceForm;
            if (form != null)
                form.BuildQueryColumnNodes(form.CurrentTreeNode);
        }
    }
}

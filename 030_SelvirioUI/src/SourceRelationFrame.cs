// Written for the build from its caller (SmartSourceForm registers it for the "数据关系列" node of a child source;
// dsRelation holds T_SmartSource_Relation rows by FChildSourceID): the join of the child source to its parent,
// one row per column pair. Both columns are metadata column ids (FLinkColumnID), as 023 SmartSourceBuilder's
// CreateSmartRelation reads them. SmartSourceForm saves the rows with their source.
using System;
using System.Data;
using System.Windows.Forms;

namespace Selvirio.UI
{
    public class SourceRelationFrame : SmartSourceBaseFrame
    {
        private readonly DataGridView gridRelations = new DataGridView();
        private readonly DataGridViewComboBoxColumn colParent = new DataGridViewComboBoxColumn();
        private readonly DataGridViewComboBoxColumn colChild = new DataGridViewComboBoxColumn();
        private readonly Button btnAdd = new Button();
        private readonly Button btnRemove = new Button();

        public SourceRelationFrame()
        {
            colParent.HeaderText = "父数据源列";
            colParent.DataPropertyName = "FParentLinkColumnID";
            colChild.HeaderText = "当前数据源列";
            colChild.DataPropertyName = "FChildLinkColumnID";
            foreach (var column in new[] { colParent, colChild })
            {
                column.DisplayMember = "FChsName";
                column.ValueMember = "FLinkColumnID";
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            gridRelations.AutoGenerateColumns = false;
            gridRelations.AllowUserToAddRows = false;
            gridRelations.Columns.AddRange(colParent, colChild);
            gridRelations.Dock = DockStyle.Fill;
            gridRelations.CellValueChanged += (sender, e) => FrameContainer.ReBuildActions();
            btnAdd.Text = "添加";
            btnRemove.Text = "移除";
            btnAdd.Click += (sender, e) => AddRelation();
            btnRemove.Click += (sender, e) => RemoveRelation();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            buttons.Controls.AddRange(new Control[] { btnAdd, btnRemove });
            Controls.Add(gridRelations);
            Controls.Add(buttons);
        }

        public override bool HasChanged
        {
            get { return base.HasChanged || RelationSource.HasChanged; }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            FillRelations();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            FillRelations();
        }

        private DataView ColumnsOf(object sourceId)
        {
            return new DataView(ColumnSource.CurrentTable, string.Format("FSourceID = '{0}'", sourceId), "FDisplayOrder",
                DataViewRowState.CurrentRows);
        }

        private void FillRelations()
        {
            gridRelations.DataSource = null;
            if (CurrentRow == null) return;
            colParent.DataSource = ColumnsOf(CurrentRow["FParentSourceID"]);
            colChild.DataSource = ColumnsOf(CurrentRow["FRowID"]);
            gridRelations.DataSource = RelationSource.CurrentView;
        }

        /// <summary>A new pair: the FRowID and FChildSourceID come from the source (its parent row).</summary>
        public DataRowView AddRelation()
        {
            DataRowView relation = RelationSource.AddNew();
            relation.EndEdit();
            FrameContainer.ReBuildActions();
            return relation;
        }

        private void RemoveRelation()
        {
            if (gridRelations.CurrentRow == null) return;
            ((DataRowView)gridRelations.CurrentRow.DataBoundItem).Delete();
            FrameContainer.ReBuildActions();
        }
    }
}

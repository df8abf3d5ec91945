// Written for the build from its caller (SmartSourceForm registers it for the "主键标识列" and "查询条件列" nodes and
// filters dsColumns to FIsPrimary/FIsSearchColumn, sorted by FPrimaryOrder/FSearchOrder): a check list of the
// source's selected columns; checking one tags it (the flag and the next order), unchecking clears the flag.
// SmartSourceForm saves the columns with their source.
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace Selvirio.UI
{
    public class TagColumnsFrame : SmartSourceBaseFrame
    {
        private readonly CheckedListBox lstColumns = new CheckedListBox();
        /// <summary>
        /// Adding an item with its checked state raises ItemCheck. This flag keeps OnItemCheck from
        /// treating FillColumns' own additions as user changes and rewriting flags and orders.
        /// </summary>
        private bool isFilling;

        public TagColumnsFrame()
        {
            lstColumns.Dock = DockStyle.Fill;
            lstColumns.CheckOnClick = true;
            lstColumns.FormattingEnabled = true;
            lstColumns.Format += (sender, e) => e.Value = CommonHelper.GetLocalName((DataRow)e.ListItem);
            lstColumns.ItemCheck += OnItemCheck;
            Controls.Add(lstColumns);
        }

        private bool IsPrimary
        {
            // The current tree node's FType selects which pair of flag and order columns the frame
            // edits. Primarys selects the primary-key pair and any other type selects the search
            // pair.
            get { return object.Equals(GetProperitesObject<TreeListNode>("CurrentNode")["FType"], NodeType.Primarys); }
        }

        private string FlagColumn
        {
            get { return IsPrimary ? "FIsPrimary" : "FIsSearchColumn"; }
        }

        private string OrderColumn
        {
            get { return IsPrimary ? "FPrimaryOrder" : "FSearchOrder"; }
        }

        public override bool HasChanged
        {
            // Checks made here change ColumnSource rows, so ColumnSource.HasChanged is included to
            // count them as unsaved.
            get { return base.HasChanged || ColumnSource.HasChanged; }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            FillColumns();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // The list is refilled after the base cancel so the check marks are rebuilt from the
            // column rows as they now stand.
            FillColumns();
        }

        private void FillColumns()
        {
            isFilling = true;
            try
            {
                lstColumns.Items.Clear();
                if (CurrentRow == null) return;
                // The view holds only the current source's columns, excludes deleted rows through
                // CurrentRows, and is ordered by FDisplayOrder.
                var view = new DataView(ColumnSource.CurrentTable, string.Format("FSourceID = '{0}'", CurrentRow["FRowID"]),
                    "FDisplayOrder", DataViewRowState.CurrentRows);
                foreach (DataRowView column in view)
                {
                    // An item is checked only when the flag is boolean true, so DBNull and false
                    // both show unchecked.
                    lstColumns.Items.Add(column.Row, object.Equals(column[FlagColumn], true));
                }
            }
            finally
            {
                isFilling = false;
            }
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isFilling) return;
            var column = (DataRow)lstColumns.Items[e.Index];
            // ItemCheck fires before the item's state changes, so the new state must be read from
            // e.NewValue.
            bool tagged = e.NewValue == CheckState.Checked;
            column[FlagColumn] = tagged;
            // The flag is set first, so this column already matches the filter that GetNextOrder
            // is given. Unchecking only nulls this column's order and leaves the other tagged
            // columns' orders unchanged, so gaps can remain.
            column[OrderColumn] = tagged
                ? (object)CommonHelper.GetNextOrder(ColumnSource.CurrentTable, OrderColumn,
                    string.Format("FSourceID = '{0}' And {1} = true", CurrentRow["FRowID"], FlagColumn))
                : DBNull.Value;
            // EndEdit commits the row edit so the change shows in the table's change state before
            // the container rebuilds its actions.
            column.EndEdit();
            FrameContainer.ReBuildActions();
        }
    }
}

// Written for the build from its caller (InventoryForm, the setting's node): the fixed-asset inventory setting of a
// function (T_Fa_Setting): the metadata table its assets come from (among the function's owners) and the column
// that counts them. Choosing another table lists its columns again as the setting's columns (T_Fa_DataColumn: a
// row per column, FRowID the column's id, none shown or grouped yet).
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI
{
    public class InventoryInfoFrame : FrameBase
    {
        /// <summary>
        /// Both combo items hold a metadata row's FRowID as their value and its local name as their
        /// text, so EditValue is an id, not a name; -1 means the item has no image.
        /// </summary>
        private readonly ImageComboBoxEdit cbbSource = new ImageComboBoxEdit();
        private readonly ImageComboBoxEdit cbbQtyColumn = new ImageComboBoxEdit();

        public InventoryInfoFrame()
        {
            PropertyFrameLayout.Build(this, new[] { "FSourceID", "FQtyLinkColumnID" }, new Control[] { cbbSource, cbbQtyColumn });
        }

        /// <summary>
        /// Both sources are taken from the frame's properties under "ds_Setting" and "ds_Column".
        /// They must be present before any member that reads them runs.
        /// </summary>
        protected SmartSource Setting { get { return GetProperitesObject<SmartSource>("ds_Setting"); } }
        protected SmartSource Columns { get { return GetProperitesObject<SmartSource>("ds_Column"); } }

        public override bool HasChanged
        {
            // Column rows are edited outside the registered editors, so their changes are added to
            // the base check.
            get { return base.HasChanged || Columns.HasChanged; }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The cast fails unless Properties["OwnerId"] holds a Guid. The resulting owner filter
            // is placed straight into the WHERE clause.
            string filter = CommonHelper.GetSupportOwnerFilter(GetProperitesObject<DataTable>("erpTable"), (Guid)Properties["OwnerId"], "FOwnerID");
            // The source list is filled once, at initialization, ordered by FOrder. It is not
            // reloaded when the current object changes.
            foreach (DataRow table in DbSelvirio.ExecuteTable("SELECT FRowID, FChsName, FChtName, FEnName FROM V_MetadataTable WHERE " + filter + " ORDER BY FOrder").Rows)
                cbbSource.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(table), table["FRowID"], -1));
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FSourceID", "FSourceID", "EditValue", cbbSource);
            RegisterEditor("FQtyLinkColumnID", "FQtyLinkColumnID", "EditValue", cbbQtyColumn);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            // Current is set before the quantity list is filled so that GetMemberValue reads the
            // new object's FSourceID. The base write comes last, so the stored quantity column id
            // finds a matching item.
            Current = currentObject;
            FillQtyColumns(GetMemberValue("FSourceID"));
            base.UpdateEditorValues(currentObject);
        }

        private DataTable GetSourceColumns(object sourceId)
        {
            return DbSelvirio.ExecuteTable("SELECT FRowID, FColumnName, FChsName, FChtName, FEnName, FOrder FROM V_MetadataColumn WHERE FTableID = @FTableID ORDER BY FOrder",
                new IgnoreCaseHashtable { { "@FTableID", sourceId } });
        }

        private void FillQtyColumns(object sourceId)
        {
            // The list is cleared first so a previous table's columns never remain. A null or
            // DBNull source leaves it empty.
            cbbQtyColumn.Properties.Items.Clear();
            if (!(sourceId is Guid)) return;
            foreach (DataRow column in GetSourceColumns(sourceId).Rows)
                cbbQtyColumn.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(column), column["FRowID"], -1));
        }

        protected override void OnWriteMemberValue(EditorInfo editorInfo, object oldValue, object newValue)
        {
            base.OnWriteMemberValue(editorInfo, oldValue, newValue);
            // The columns are rebuilt only when the source actually changes to a Guid. Clearing
            // the source keeps the existing column rows.
            if (editorInfo.Key == "FSourceID" && !Equals(oldValue, newValue) && newValue is Guid)
            {
                // The rows the column view's filter shows, that is the setting's current columns,
                // are deleted through a separate DataView over the same table.
                foreach (DataRowView column in new DataView(Columns.CurrentTable, Columns.CurrentView.RowFilter, null, DataViewRowState.CurrentRows))
                    column.Delete();
                foreach (DataRow column in GetSourceColumns(newValue).Rows)
                {
                    // Each metadata column becomes one setting row with the same FRowID, FOrder
                    // and FChsName, neither shown nor grouped. EndEdit commits the row into the
                    // source.
                    DataRowView row = Columns.AddNew();
                    row["FRowID"] = column["FRowID"];
                    row["FIsDataColumn"] = false;
                    row["FIsGroupColumn"] = false;
                    row["FOrder"] = column["FOrder"];
                    row["FChsName"] = column["FChsName"];
                    row.EndEdit();
                }
                FillQtyColumns(newValue);
            }
            // This runs after every member write, not only a source change, so the container's
            // actions follow HasChanged.
            FrameContainer.ReBuildActions();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // The column source is cancelled as well, because HasChanged counts it and the base
            // only covers the editors.
            Columns.CancelChanges();
        }
    }
}

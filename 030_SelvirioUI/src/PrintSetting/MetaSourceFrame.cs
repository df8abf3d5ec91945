// Written for the build from its caller (PrintSettingForm, the data source node of a remote print item whose
// source type is 0): the metadata table the item prints from (FSourceID, among the tables of the item's
// owners) and, checked in a list, the columns a print request filters by (T_PrintSetting_Config_Filter rows,
// each with the request parameter it takes, "@" and the column name).
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI.PrintSetting
{
    public class MetaSourceFrame : FrameBase
    {
        private readonly ImageComboBoxEdit cbbSource = new ImageComboBoxEdit();
        private readonly CheckedListBox lstColumns = new CheckedListBox { CheckOnClick = true, Height = 200 };
        /// <summary>
        /// This flag is set while the list is rebuilt, so checks made by filling add or delete no
        /// filter rows.
        /// </summary>
        private bool fillingColumns;

        public MetaSourceFrame()
        {
            lstColumns.ItemCheck += OnColumnCheck;
            // Captions and controls pair by position: FSourceID with cbbSource and Filter with
            // lstColumns.
            PropertyFrameLayout.Build(this, new[] { "FSourceID", "Filter" }, new Control[] { cbbSource, lstColumns });
        }

        public SmartSource Configs { get { return GetProperitesObject<SmartSource>("Configs"); } }
        public SmartSource Filter { get { return GetProperitesObject<SmartSource>("Filter"); } }
        public DataTable OwnerTable { get { return GetProperitesObject<DataTable>("OwnerTable"); } }

        public override bool HasChanged
        {
            // Filter rows are edited outside the registered editors, so their changes are counted
            // separately.
            get { return base.HasChanged || Filter.HasChanged; }
        }

        /// <summary>The sources the item can print from (FRowID and names), among those of its owners.</summary>
        protected virtual DataTable GetSources(string ownerFilter)
        {
            // ownerFilter is inserted as the whole WHERE condition and must be a complete boolean
            // expression.
            return DbSelvirio.ExecuteTable("SELECT FRowID, FChsName, FChtName, FEnName FROM V_MetadataTable WHERE " + ownerFilter + " ORDER BY FOrder");
        }

        /// <summary>The columns of a source (FRowID, FColumnName and names).</summary>
        protected virtual DataTable GetColumns(Guid sourceId)
        {
            return DbSelvirio.ExecuteTable("SELECT FRowID, FColumnName, FChsName, FChtName, FEnName FROM V_MetadataColumn WHERE FTableID = @FTableID ORDER BY FOrder",
                new IgnoreCaseHashtable { { "@FTableID", sourceId } });
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FSourceID", "FSourceID", "EditValue", cbbSource);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            cbbSource.Properties.Items.Clear();
            // The current config's FOwnerID is cast to Guid, so a DBNull there throws
            // InvalidCastException.
            string ownerFilter = CommonHelper.GetSupportOwnerFilter(OwnerTable, (Guid)Configs.CurrentRowView["FOwnerID"], "FOwnerID");
            foreach (DataRow source in GetSources(ownerFilter).Rows)
                cbbSource.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(source), source["FRowID"], -1));
            // The items are added before the base sets the values, so the combo can show the
            // stored FSourceID.
            base.UpdateEditorValues(currentObject);
            // The columns are filled after the values because FillColumns reads FSourceID.
            FillColumns();
        }

        protected override void OnWriteMemberValue(EditorInfo editorInfo, object oldValue, object newValue)
        {
            base.OnWriteMemberValue(editorInfo, oldValue, newValue);
            // Another source: the filters named the old source's columns.
            foreach (DataRowView filter in new DataView(Filter.CurrentView.Table, Filter.CurrentView.RowFilter, null, DataViewRowState.CurrentRows))
                filter.Delete();
            // This is rebuilt after the deletions, so no column shows as checked.
            FillColumns();
            // The actions are rebuilt because HasChanged now includes the deleted filter rows.
            FrameContainer.ReBuildActions();
        }

        private void FillColumns()
        {
            fillingColumns = true;
            lstColumns.Items.Clear();
            object sourceId = GetMemberValue("FSourceID");
            // When no source is chosen (null or DBNull), the list stays empty.
            if (sourceId is Guid)
                foreach (DataRow column in GetColumns((Guid)sourceId).Rows)
                    lstColumns.Items.Add(new ColumnItem(column, CommonHelper.GetLocalName(column)), FindFilter(column["FRowID"]) != null);
            fillingColumns = false;
        }

        private DataRowView FindFilter(object columnId)
        {
            // This returns the first filter row whose FLinkColumnID matches, or null when the
            // column has none.
            foreach (DataRowView row in Filter.CurrentView)
                if (Equals(row["FLinkColumnID"], columnId)) return row;
            return null;
        }

        private void OnColumnCheck(object sender, ItemCheckEventArgs e)
        {
            // Checks raised while filling the list are ignored.
            if (fillingColumns) return;
            DataRow column = ((ColumnItem)lstColumns.Items[e.Index]).Row;
            if (e.NewValue == CheckState.Checked)
            {
                DataRowView row = Filter.AddNew();
                row["FRowID"] = Guid.NewGuid();
                // The filter's FSourceID takes the FRowID of the row being edited, not the chosen
                // source's id.
                row["FSourceID"] = GetMemberValue("FRowID");
                row["FLinkColumnID"] = column["FRowID"];
                // For example, column FBillNo gives the request parameter "@FBillNo".
                row["FParamName"] = "@" + column["FColumnName"];
                // The order comes from the view's count when the row is added. Deleted filters
                // leave gaps that are not renumbered.
                row["FOrder"] = Filter.CurrentView.Count;
                row.EndEdit();
            }
            else
            {
                // Unchecking deletes the filter row that links to this column.
                FindFilter(column["FRowID"]).Delete();
            }
            FrameContainer.ReBuildActions();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // Filter rows are reverted here as well, and then the checks are redrawn to match.
            Filter.CancelChanges();
            FillColumns();
        }

        /// <summary>
        /// The list shows the local name and keeps the column row for the check handler.
        /// </summary>
        private sealed class ColumnItem
        {
            public readonly DataRow Row;
            private readonly string caption;
            public ColumnItem(DataRow row, string caption) { Row = row; this.caption = caption; }
            public override string ToString() { return caption; }
        }
    }
}

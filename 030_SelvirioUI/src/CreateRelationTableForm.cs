// Written for the build from its caller (LogicalTableForm.OnAppendReleationTable, which hands it its sources, ImageList,
// LogicalTableId and PrimaryTableRecord — the row of the focused logical table or relation table — and on OK adds the
// relation from SourceRecord and OwnerID, its key pairs from RelationPrimaryColumns/RelationForeignColumns (paired by
// index) and its columns from SelectColumns): the source table joined in, as SelectPrimaryTableForm chooses a table, its
// owner level and columns, with the key pair: a logical column of the primary record and a column of the joined table.
// RelationColumnsFrame adds or drops pairs later.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Furious.Data;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    public class CreateRelationTableForm : SelectPrimaryTableForm
    {
        private readonly ComboBox cbbPrimaryColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbbForeignColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public CreateRelationTableForm()
        {
            Text = "新增关联表";
            AddRow("主键数据列", cbbPrimaryColumn);
            AddRow("外键数据列", cbbForeignColumn);
        }

        /// <summary>The dialog's values (its Properties).</summary>
        public object this[string key]
        {
            get { return Properties[key]; }
        }

        /// <summary>Also lists the primary record's logical columns: the table's own, or the relation table's.</summary>
        public override void Initialization()
        {
            base.Initialization();
            var primary = (IgnoreCaseHashtable)Properties["PrimaryTableRecord"];
            object logicalTableId = Properties["LogicalTableId"];
            string filter = Equals(primary["FRowID"], logicalTableId)
                ? string.Format("FLogicalTableID = '{0}' And FRelationTableID Is Null", logicalTableId)
                : string.Format("FLogicalTableID = '{0}' And FRelationTableID = '{1}'", logicalTableId, primary["FRowID"]);
            foreach (DataRowView row in new DataView(((SmartSource)Properties["ColumnSource"]).CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows))
            {
                IgnoreCaseHashtable record = CommonHelper.GetHashtableByRow(row);
                record["FColumnName"] = record["FAlias"];
                cbbPrimaryColumn.Items.Add(new ColumnInfo(record));
            }
        }

        protected override void OnTableChanged()
        {
            base.OnTableChanged();
            cbbForeignColumn.Items.Clear();
            foreach (ColumnInfo column in TableColumns)
            {
                cbbForeignColumn.Items.Add(column);
            }
        }

        protected override void Confirm()
        {
            DataRowView table = SelectedTable;
            if (table == null || OwnerId == null)
            {
                LtMessageBox.MessageInfo("请选择数据表及所属级别!");
                return;
            }
            var primaryColumns = new List<ColumnInfo>();
            var foreignColumns = new List<ColumnInfo>();
            if (cbbPrimaryColumn.SelectedItem != null && cbbForeignColumn.SelectedItem != null)
            {
                primaryColumns.Add((ColumnInfo)cbbPrimaryColumn.SelectedItem);
                foreignColumns.Add((ColumnInfo)cbbForeignColumn.SelectedItem);
            }
            Properties["SourceRecord"] = CommonHelper.GetHashtableByRow(table);
            Properties["OwnerID"] = OwnerId;
            Properties["RelationPrimaryColumns"] = primaryColumns;
            Properties["RelationForeignColumns"] = foreignColumns;
            Properties["SelectColumns"] = CheckedColumns();
            DialogResult = DialogResult.OK;
        }
    }
}

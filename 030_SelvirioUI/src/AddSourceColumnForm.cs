// Written for the build from its caller (SourceTableForm.OnAppendSourceColumn, which hands it the sources and
// builds a node for each of AddFields): names new physical columns of TableSource's current table and stores
// them (T_Metadata_SourceColumn) as DbInfoForm builds one — the table's owner, the next order, the current
// version. A column without a title takes its name as title.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Furious.Data;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    public class AddSourceColumnForm : SelvirioForm
    {
        /// <summary>
        /// The caller must put "TableSource" and "ColumnSource" SmartSources in here before Confirm
        /// runs, because the casts below read them from it.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// Holds only what the user types in the grid; it is never saved itself, and Confirm copies
        /// its rows into ColumnSource.
        /// </summary>
        private readonly DataTable fields = new DataTable();
        private readonly DataGridView gridFields = new DataGridView { Dock = DockStyle.Fill };
        private readonly List<DataRowView> addFields = new List<DataRowView>();

        public AddSourceColumnForm()
        {
            Text = "新增物理字段";
            Width = 480;
            Height = 360;
            fields.Columns.Add("FColumnName", typeof(string)).Caption = "物理字段名";
            fields.Columns.Add("FChsName", typeof(string)).Caption = "标题(简体)";
            fields.Columns.Add("FChtName", typeof(string)).Caption = "标题(繁体)";
            fields.Columns.Add("FEnName", typeof(string)).Caption = "标题(英文)";
            gridFields.DataSource = fields;
            Controls.Add(gridFields);
            DialogButtons.AddOkCancel(this, Confirm);
        }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>The column rows added (ColumnSource's), in order.</summary>
        public List<DataRowView> AddFields
        {
            get { return addFields; }
        }

        private SmartSource ColumnSource
        {
            get { return (SmartSource)Properties["ColumnSource"]; }
        }

        /// <summary>
        /// Title falls back to the column name when the title is null, empty or only spaces. For
        /// example, FColumnName "FQty" with FChsName "  " stores "FQty"; a non-blank title is
        /// stored untrimmed.
        /// </summary>
        private static object Title(DataRow field, string column)
        {
            return field.IsNull(column) || field[column].ToString().Trim().Length == 0 ? field["FColumnName"] : field[column];
        }

        private void Confirm()
        {
            // EndEdit commits the cell still being edited, so its value is in fields before the
            // rows are read.
            gridFields.EndEdit();
            var names = new List<DataRow>();
            foreach (DataRow field in fields.Rows)
            {
                // Rows with a blank name are skipped silently, and only the name is trimmed.
                if (!field.IsNull("FColumnName") && field["FColumnName"].ToString().Trim().Length > 0) names.Add(field);
            }
            // When no row has a name, the dialog stays open and nothing is written.
            if (names.Count == 0)
            {
                LtMessageBox.MessageInfo("请输入物理字段名!");
                return;
            }
            DataRowView table = ((SmartSource)Properties["TableSource"]).CurrentRowView;
            // The version is read once, so every column added in this batch gets the same
            // FVersionID.
            object version = DbSelvirio.ExecuteScalar(Selvirio.UI.Properties.SqlResources.Metadata_SqlVersion);
            // The filter limits the order calculation to the columns of the current table.
            string filter = string.Format("FTableID = '{0}'", table["FRowID"]);
            try
            {
                foreach (DataRow field in names)
                {
                    DataRowView column = ColumnSource.AddNew();
                    column["FRowID"] = Guid.NewGuid();
                    column["FOwnerID"] = table["FOwnerID"];
                    column["FTableID"] = table["FRowID"];
                    column["FColumnName"] = field["FColumnName"].ToString().Trim();
                    column["FChsName"] = Title(field, "FChsName");
                    column["FChtName"] = Title(field, "FChtName");
                    column["FEnName"] = Title(field, "FEnName");
                    column["FIsDesigner"] = false;
                    // The order is computed inside the loop, after the previous row's EndEdit,
                    // over ColumnSource's current table filtered to this table.
                    column["FOrder"] = CommonHelper.GetNextOrder(ColumnSource.CurrentTable, "FOrder", filter);
                    column["FVersionID"] = version;
                    column.EndEdit();
                    addFields.Add(column);
                }
                // All new rows are saved in a single call after the loop, so a failure on any row
                // falls into the catch, which cancels the whole batch.
                ColumnSource.AcceptChanges(true);
            }
            catch (Exception ex)
            {
                // addFields is cleared so the caller builds no nodes for rows that were cancelled;
                // the dialog stays open for another try.
                addFields.Clear();
                ColumnSource.CancelChanges();
                LtMessageBox.MessageError(ex.Message);
                return;
            }
            // The dialog closes with OK only once the save has succeeded.
            DialogResult = DialogResult.OK;
        }
    }
}

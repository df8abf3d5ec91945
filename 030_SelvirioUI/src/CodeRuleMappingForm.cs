/*
 * Loads a function's code rule mappings into an editable grid and offers the store column names
 * and all code rules as drop-downs. Append, Delete and cell edits change only the in-memory table,
 * which tracks each row's state. Save writes the added, changed and deleted rows in one
 * transaction and then accepts the changes, so the next Save sends only new edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// The code rule mapping window a document opens for its function: which code rule (T_Code_Rule)
    /// fills which store column, in which order, and which one is used by default. The rows are the
    /// function's T_Code_Rule_Mapping records (FCodeInstanceID = the function's id), as
    /// BarcodeService.GetMappings and SerialConfigForm read them. Written from its callers; the
    /// per-item column mappings (T_Code_Rule_MappingEntry) are not edited here.
    /// </summary>
    public class CodeRuleMappingForm : SelvirioForm
    {
        /// <summary>
        /// The same id filters the rows on load and is written as FCodeInstanceID on every insert.
        /// </summary>
        private readonly Guid functionalId;
        private readonly DataTable mappingTable;
        private readonly GridView gvMapping;

        public CodeRuleMappingForm(Guid functionalId, IList<DataColumn> columns)
        {
            this.functionalId = functionalId;
            Text = "CodeRuleMapping";
            Width = 720;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            var grid = new GridControl { Dock = DockStyle.Fill };
            gvMapping = new GridView(grid);
            grid.MainView = gvMapping;

            var storeColumnEdit = new RepositoryItemComboBox();
            foreach (DataColumn column in columns)
            {
                storeColumnEdit.Items.Add(column.ColumnName);
            }
            var ruleEdit = new RepositoryItemImageComboBox();
            // Each rule shows as its number followed by its name, while the cell stores the rule's
            // FRowID.
            foreach (DataRow rule in DbSelvirio.ExecuteTable("Select FRowID, FNumber, FChsName From T_Code_Rule").Rows)
            {
                ruleEdit.Items.Add(new ImageComboBoxItem(string.Format("{0} {1}", rule["FNumber"], rule["FChsName"]), rule["FRowID"], -1));
            }
            grid.RepositoryItems.Add(storeColumnEdit);
            grid.RepositoryItems.Add(ruleEdit);

            mappingTable = DbSelvirio.ExecuteTable(
                "Select FRowID, FStoreColumn, FRuleID, FOrder, FIsDefaultUse, FIsAppendCheckCode, FCheckCodeLength From T_Code_Rule_Mapping Where FCodeInstanceID = @FCodeInstanceID Order By FOrder",
                new IgnoreCaseHashtable { { "@FCodeInstanceID", functionalId } });
            mappingTable.TableName = "T_Code_Rule_Mapping";
            // Accepting right after the load marks every loaded row Unchanged, so Save writes only
            // what the user changes.
            mappingTable.AcceptChanges();
            grid.DataSource = mappingTable;

            // FStoreColumn picks from the names of the columns passed in. FRuleID picks from the
            // rules loaded above.
            gvMapping.Columns.AddField("FStoreColumn").ColumnEdit = storeColumnEdit;
            gvMapping.Columns.AddField("FRuleID").ColumnEdit = ruleEdit;
            gvMapping.Columns.AddField("FOrder");
            gvMapping.Columns.AddField("FIsDefaultUse");
            gvMapping.Columns.AddField("FIsAppendCheckCode");
            gvMapping.Columns.AddField("FCheckCodeLength");
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in gvMapping.Columns)
            {
                column.Caption = column.FieldName;
                column.Visible = true;
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new SimpleButton { Text = "Close" };
            var btnSave = new SimpleButton { Text = "Save" };
            var btnDelete = new SimpleButton { Text = "Delete" };
            var btnAppend = new SimpleButton { Text = "Append" };
            btnClose.Click += (sender, e) => Close();
            btnSave.Click += (sender, e) => SaveMappings();
            btnDelete.Click += (sender, e) =>
            {
                var row = gvMapping.GetFocusedDataRow();
                // Deleting a row that was appended but never saved removes it from the table
                // entirely, so Save never sends it.
                if (row != null) row.Delete();
            };
            btnAppend.Click += (sender, e) =>
            {
                var row = mappingTable.NewRow();
                row["FRowID"] = Guid.NewGuid();
                // Rows.Count still includes deleted rows that have not been saved. With two rows,
                // one of them deleted, the new row gets FOrder 3.
                row["FOrder"] = mappingTable.Rows.Count + 1;
                // Only the first row of an empty table becomes the default.
                row["FIsDefaultUse"] = mappingTable.Rows.Count == 0;
                row["FIsAppendCheckCode"] = false;
                row["FCheckCodeLength"] = 0;
                mappingTable.Rows.Add(row);
            };
            buttons.Controls.AddRange(new Control[] { btnClose, btnSave, btnDelete, btnAppend });
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        /// <summary>
        /// The label documents' form: their setting key is the code instance, the store table gives
        /// the columns. T_Code_Rule holds no app key, so every rule is offered.
        /// </summary>
        public CodeRuleMappingForm(Guid settingKey, DataTable storeTable, string appKey)
            : this(settingKey, new List<DataColumn>(storeTable.Columns.Cast<DataColumn>()))
        {
        }

        /// <summary>
        /// Writes the added, changed and deleted mappings in one transaction.
        /// </summary>
        private void SaveMappings()
        {
            // Posting the active cell editor commits its pending value to the row before the row
            // states are read.
            gvMapping.PostEditor();
            using (var conn = DbSelvirio.CreateConnection())
            using (var trans = conn.BeginTransaction())
            {
                foreach (DataRow row in mappingTable.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        // A deleted row's current values cannot be read, so its key comes from the
                        // Original version.
                        DbSelvirio.ExecuteNonQuery(trans, "Delete From T_Code_Rule_Mapping Where FRowID = @FRowID",
                            new IgnoreCaseHashtable { { "@FRowID", row["FRowID", DataRowVersion.Original] } });
                        continue;
                    }
                    // Unchanged rows are skipped.
                    if (row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified) continue;
                    var values = new IgnoreCaseHashtable
                    {
                        { "@FRowID", row["FRowID"] },
                        { "@FCodeInstanceID", functionalId },
                        { "@FStoreColumn", row["FStoreColumn"] },
                        { "@FRuleID", row["FRuleID"] },
                        { "@FOrder", row["FOrder"] },
                        { "@FIsDefaultUse", row["FIsDefaultUse"] },
                        { "@FIsAppendCheckCode", row["FIsAppendCheckCode"] },
                        { "@FCheckCodeLength", row["FCheckCodeLength"] }
                    };
                    // The row state decides the statement: Added rows are inserted and Modified
                    // rows are updated by FRowID.
                    DbSelvirio.ExecuteNonQuery(trans, row.RowState == DataRowState.Added
                        ? "Insert Into T_Code_Rule_Mapping (FRowID, FCodeInstanceID, FStoreColumn, FRuleID, FOrder, FIsDefaultUse, FIsAppendCheckCode, FCheckCodeLength) Values (@FRowID, @FCodeInstanceID, @FStoreColumn, @FRuleID, @FOrder, @FIsDefaultUse, @FIsAppendCheckCode, @FCheckCodeLength)"
                        : "Update T_Code_Rule_Mapping Set FStoreColumn = @FStoreColumn, FRuleID = @FRuleID, FOrder = @FOrder, FIsDefaultUse = @FIsDefaultUse, FIsAppendCheckCode = @FIsAppendCheckCode, FCheckCodeLength = @FCheckCodeLength Where FRowID = @FRowID",
                        values);
                }
                // If any statement throws, Commit and the AcceptChanges below are not reached, so
                // the rows keep their states for another Save.
                trans.Commit();
            }
            // Deleted rows are dropped and the rest become Unchanged. Without this, the next Save
            // would insert the same rows again.
            mappingTable.AcceptChanges();
        }
    }
}

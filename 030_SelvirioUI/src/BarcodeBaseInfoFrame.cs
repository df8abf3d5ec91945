// Written for the build from its caller (BarcodeSourceForm, the master node): the barcode source's names,
// its query and store sources (metadata tables of the function's owners) and its template type. Choosing
// another source replaces that source's column rows with one row per column of the chosen table (flags off),
// and drops the copy mappings, which named the old columns.
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Furious.Data;
using Selvirio.Business.Metadata;

namespace Selvirio.UI
{
    public class BarcodeBaseInfoFrame : BarcodeSourceInfoFrame
    {
        private readonly TextEdit txtChsName = new TextEdit();
        private readonly TextEdit txtChtName = new TextEdit();
        private readonly TextEdit txtEnName = new TextEdit();
        private readonly ImageComboBoxEdit cbbQuerySource = new ImageComboBoxEdit();
        private readonly ImageComboBoxEdit cbbStoreSource = new ImageComboBoxEdit();
        private readonly ImageComboBoxEdit cbbReportType = new ImageComboBoxEdit();

        public BarcodeBaseInfoFrame()
        {
            // Field names and editors are paired by position, so both arrays must keep the same
            // order and length.
            PropertyFrameLayout.Build(this,
                new[] { "FChsName", "FChtName", "FEnName", "FQuerySourceID", "FStoreSourceID", "FReportType" },
                new BaseEdit[] { txtChsName, txtChtName, txtEnName, cbbQuerySource, cbbStoreSource, cbbReportType });
        }

        /// <summary>
        /// The caller must set "dsMaster", "dsQueryColumn", "dsStoreColumn" and "dsCopyMapping" in
        /// Properties; each getter casts the stored value.
        /// </summary>
        protected SmartSource DsMaster { get { return (SmartSource)Properties["dsMaster"]; } }
        protected SmartSource DsQueryColumn { get { return (SmartSource)Properties["dsQueryColumn"]; } }
        protected SmartSource DsStoreColumn { get { return (SmartSource)Properties["dsStoreColumn"]; } }
        protected SmartSource DsCopyMapping { get { return (SmartSource)Properties["dsCopyMapping"]; } }

        /// <summary>
        /// Only the master source is checked, so column and mapping rows changed by ReplaceColumns
        /// are not counted here.
        /// </summary>
        public override bool HasChanged { get { return DsMaster.HasChanged; } }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The function record must carry FOwnerID as a Guid, because the cast below unboxes it
            // directly.
            var functional = (IgnoreCaseHashtable)Properties["FunctionalRecord"];
            DataTable owners = DbSelvirio.ExecuteTable("Select * From V_Erp");
            string filter = CommonHelper.GetSupportOwnerFilter(owners, (Guid)functional["FOwnerID"], "FOwnerID");
            // The owner filter built from V_Erp and the function's owner is concatenated into the
            // WHERE, and the tables come back in FOrder order.
            DataTable tables = DbSelvirio.ExecuteTable("SELECT FRowID, FChsName, FChtName, FEnName FROM V_MetadataTable WHERE " + filter + " ORDER BY FOrder");
            foreach (DataRow table in tables.Rows)
            {
                // Both source combos get the same list. The item value is the table's FRowID, so a
                // selection sets EditValue to a Guid, and an image index of -1 shows no image.
                cbbQuerySource.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(table), table["FRowID"], -1));
                cbbStoreSource.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(table), table["FRowID"], -1));
            }
            // Only these two template types are offered, and each is stored as its int value.
            foreach (ReportTemplateType type in new[] { ReportTemplateType.PublicTemplate, ReportTemplateType.PrivateTemplate })
                cbbReportType.Properties.Items.Add(new ImageComboBoxItem(type.ToString(), (int)type, -1));
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
            RegisterEditor("FQuerySourceID", "FQuerySourceID", "EditValue", cbbQuerySource);
            RegisterEditor("FStoreSourceID", "FStoreSourceID", "EditValue", cbbStoreSource);
            RegisterEditor("FReportType", "FReportType", "EditValue", cbbReportType);
        }

        protected override void OnWriteMemberValue(EditorInfo editorInfo, object oldValue, object newValue)
        {
            base.OnWriteMemberValue(editorInfo, oldValue, newValue);
            // The base call runs first, so the row already holds the new value. Clearing a combo,
            // picking the same table again or editing a name or the int report type returns here
            // and leaves the columns alone.
            if (Equals(oldValue, newValue) || !(newValue is Guid)) return;
            if (editorInfo.Key == "FQuerySourceID")
                ReplaceColumns(DsQueryColumn, (Guid)newValue);
            else if (editorInfo.Key == "FStoreSourceID")
                ReplaceColumns(DsStoreColumn, (Guid)newValue);
            // This is reached only after a changed Guid value, so the actions are rebuilt only
            // after a source table changes.
            FrameContainer.ReBuildActions();
        }

        private void ReplaceColumns(SmartSource columnSource, Guid tableId)
        {
            // All current copy mappings are deleted when either source changes, not only those on
            // the changed side.
            foreach (DataRowView mapping in new DataView(DsCopyMapping.CurrentTable, null, null, DataViewRowState.CurrentRows))
                mapping.Delete();
            // Only the column rows of the source that changed are deleted; the other source keeps
            // its rows.
            foreach (DataRowView column in new DataView(columnSource.CurrentTable, null, null, DataViewRowState.CurrentRows))
                column.Delete();

            // The chosen table's columns are read through a parameter, in their FOrder order.
            DataTable columns = DbSelvirio.ExecuteTable(
                "SELECT FRowID, FColumnName, FChsName, FChtName, FEnName FROM V_MetadataColumn WHERE FTableID = @FTableID ORDER BY FOrder",
                new IgnoreCaseHashtable { { "@FTableID", tableId } });
            DataTable table = columnSource.CurrentTable;
            foreach (DataRow column in columns.Rows)
            {
                DataRow row = table.NewRow();
                row["FRowID"] = Guid.NewGuid();
                // Each new row points at the master's current row.
                row["FBarcodeSourceID"] = DsMaster.CurrentRowView["FRowID"];
                row["FLinkColumnID"] = column["FRowID"];
                row["FChsName"] = column["FChsName"];
                row["FChtName"] = column["FChtName"];
                row["FEnName"] = column["FEnName"];
                // The alias starts out as the physical column name.
                row["FAlias"] = column["FColumnName"];
                foreach (DataColumn flag in table.Columns)
                {
                    // Matching ignores case, and the FIs check comes first, so a column named
                    // "FIsOrder" would get false, not 0.
                    if (flag.ColumnName.StartsWith("FIs", StringComparison.OrdinalIgnoreCase)) row[flag] = false;
                    else if (flag.ColumnName.EndsWith("Order", StringComparison.OrdinalIgnoreCase)) row[flag] = 0;
                }
                // FPropertyGroupID is set to Guid.Empty only when the schema has that column.
                if (table.Columns.Contains("FPropertyGroupID")) row["FPropertyGroupID"] = Guid.Empty;
                // Rows are added straight to the source's current table rather than through
                // AddNew.
                table.Rows.Add(row);
            }
        }
    }
}

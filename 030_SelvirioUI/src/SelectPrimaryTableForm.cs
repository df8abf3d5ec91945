// Written for the build from its caller (LogicalTableForm.OnAppendPTable, which adds a logical table row to LogicalSource,
// hands the dialog ErpSource, CatalogSource, LogicalSource and ImageList, and on OK numbers the row, takes the dialog's
// SelectColumns as the table's columns and saves): the source table a new logical table is built on, the owner level
// and the columns to take. The row gets the table's name as alias and its names (LogicalTableFrame edits them after);
// each column record carries its table's names (FTableChsName...). A table must be chosen.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Furious.Data;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    public class SelectPrimaryTableForm : SelvirioForm
    {
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        private readonly ComboBox cbbTable = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbbOwner = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckedListBox lstColumns = new CheckedListBox { CheckOnClick = true, Height = 200 };
        private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };

        public SelectPrimaryTableForm()
        {
            Text = "选择主数据表";
            Width = 460;
            Height = 400;
            AddRow("数据表", cbbTable);
            AddRow("所属级别", cbbOwner);
            AddRow("数据列", lstColumns);
            Controls.Add(layout);
            DialogButtons.AddOkCancel(this, Confirm);
        }

        protected void AddRow(string caption, Control editor)
        {
            DialogButtons.AddRow(layout, caption, editor);
        }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>The chosen metadata table (V_MetadataTable), null when none.</summary>
        protected DataRowView SelectedTable
        {
            get { return cbbTable.SelectedItem as DataRowView; }
        }

        protected object OwnerId
        {
            get { return cbbOwner.SelectedValue; }
        }

        /// <summary>The chosen table's columns (LogicalTableForm_Sql1), as listed.</summary>
        protected readonly List<ColumnInfo> TableColumns = new List<ColumnInfo>();

        /// <summary>Lists the source tables and the owner levels.</summary>
        public virtual void Initialization()
        {
            cbbOwner.DisplayMember = "FName";
            cbbOwner.ValueMember = "FRowID";
            cbbOwner.DataSource = new DataView(((SmartSource)Properties["ErpSource"]).CurrentTable, string.Empty, string.Empty, DataViewRowState.CurrentRows);
            cbbTable.DisplayMember = "FChsName";
            cbbTable.ValueMember = "FRowID";
            cbbTable.DataSource = DbSelvirio.ExecuteTable("Select FRowID, FOwnerID, FTableName, FChsName, FChtName, FEnName From V_MetadataTable Where FTableType = 1 Order By FOrder").DefaultView;
            cbbTable.SelectedIndex = -1;
            cbbTable.SelectedIndexChanged += (sender, e) => OnTableChanged();
        }

        /// <summary>Lists the chosen table's columns, each record with the table's names.</summary>
        protected virtual void OnTableChanged()
        {
            TableColumns.Clear();
            lstColumns.Items.Clear();
            DataRowView table = SelectedTable;
            if (table == null) return;
            foreach (IgnoreCaseHashtable record in DbSelvirio.ExecuteDbRecords(Selvirio.UI.Properties.SqlResources.LogicalTableForm_Sql1, table["FRowID"], "1=1"))
            {
                record["FTableChsName"] = table["FChsName"];
                record["FTableChtName"] = table["FChtName"];
                record["FTableEnName"] = table["FEnName"];
                var column = new ColumnInfo(record);
                TableColumns.Add(column);
                lstColumns.Items.Add(column);
            }
        }

        /// <summary>The checked columns by id, in list order.</summary>
        protected Dictionary<Guid, ColumnInfo> CheckedColumns()
        {
            var columns = new Dictionary<Guid, ColumnInfo>();
            foreach (ColumnInfo column in lstColumns.CheckedItems)
            {
                columns.Add(column.ColumnId, column);
            }
            return columns;
        }

        protected virtual void Confirm()
        {
            DataRowView table = SelectedTable;
            if (table == null || OwnerId == null)
            {
                LtMessageBox.MessageInfo("请选择数据表及所属级别!");
                return;
            }
            DataRowView logical = ((SmartSource)Properties["LogicalSource"]).CurrentRowView;
            logical["FOwnerID"] = OwnerId;
            logical["FPrimaryTableID"] = table["FRowID"];
            logical["FAlias"] = table["FTableName"];
            logical["FChsName"] = table["FChsName"];
            logical["FChtName"] = table["FChtName"];
            logical["FEnName"] = table["FEnName"];
            logical["FVersionID"] = DbSelvirio.ExecuteScalar(Selvirio.UI.Properties.SqlResources.Metadata_SqlVersion);
            Properties["SelectColumns"] = CheckedColumns();
            DialogResult = DialogResult.OK;
        }
    }
}

// Written for the build from its caller (SourceTableForm.OnAppendSourceTable, which hands it CatalogSource,
// TableSource, ColumnSource, ErpSource and ImageList): names a new physical table of the focused catalog and
// stores it (T_Metadata_SourceTable) as DbInfoForm builds one — the next order, the current version. On OK the
// new table is TableSource's current row.
using System;
using System.Data;
using System.Windows.Forms;
using Furious.Data;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    public class AddSourceTableForm : SelvirioForm
    {
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        private readonly TextBox txtTableName = new TextBox();
        /// <summary>
        /// DropDownList allows only an existing owner, and SelectedValue stays null until one is
        /// picked, which Confirm checks.
        /// </summary>
        private readonly ComboBox cbbOwner = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtChsName = new TextBox();
        private readonly TextBox txtChtName = new TextBox();
        private readonly TextBox txtEnName = new TextBox();
        private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };

        public AddSourceTableForm()
        {
            Text = "新增物理数据表";
            Width = 420;
            Height = 260;
            AddRow("物理表名", txtTableName);
            AddRow("所属级别", cbbOwner);
            AddRow("标题(简体)", txtChsName);
            AddRow("标题(繁体)", txtChtName);
            AddRow("标题(英文)", txtEnName);
            Controls.Add(layout);
            DialogButtons.AddOkCancel(this, Confirm);
        }

        private void AddRow(string caption, Control editor)
        {
            // Rows go into the layout in call order, so the order of the AddRow calls sets the
            // order of the fields on screen.
            DialogButtons.AddRow(layout, caption, editor);
        }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        private SmartSource CatalogSource
        {
            get { return (SmartSource)Properties["CatalogSource"]; }
        }

        private SmartSource TableSource
        {
            get { return (SmartSource)Properties["TableSource"]; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binding is skipped when IsDesignMode is true, so Properties is read only at run
            // time.
            if (IsDesignMode) return;
            cbbOwner.DisplayMember = "FName";
            cbbOwner.ValueMember = "FRowID";
            // CurrentRows leaves deleted ErpSource rows out of the list; FName is what the user
            // sees and FRowID is the value stored as FOwnerID.
            cbbOwner.DataSource = new DataView(((SmartSource)Properties["ErpSource"]).CurrentTable, string.Empty, string.Empty, DataViewRowState.CurrentRows);
        }

        private void Confirm()
        {
            string tableName = txtTableName.Text.Trim();
            // Only the table name, after trimming, and the owner are required; the three titles
            // may be empty.
            if (tableName.Length == 0 || cbbOwner.SelectedValue == null)
            {
                LtMessageBox.MessageInfo("请输入物理表名并选择所属级别!");
                return;
            }
            // The new table goes under the catalog row currently focused in CatalogSource, and the
            // same id limits the order calculation below.
            object catalogId = CatalogSource.CurrentRowView["FRowID"];
            DataRowView table = TableSource.AddNew();
            table["FRowID"] = Guid.NewGuid();
            table["FTableType"] = 1;
            table["FOwnerID"] = cbbOwner.SelectedValue;
            table["FCatalogID"] = catalogId;
            table["FTableName"] = tableName;
            // The titles are stored as typed, and unlike AddSourceColumnForm an empty title does
            // not fall back to the table name.
            table["FChsName"] = txtChsName.Text;
            table["FChtName"] = txtChtName.Text;
            table["FEnName"] = txtEnName.Text;
            table["FIsDesigner"] = false;
            // The next order counts only the tables of the same catalog.
            table["FOrder"] = CommonHelper.GetNextOrder(TableSource.CurrentTable, "FOrder", string.Format("FCatalogID = '{0}'", catalogId));
            table["FVersionID"] = DbSelvirio.ExecuteScalar(Selvirio.UI.Properties.SqlResources.Metadata_SqlVersion);
            try
            {
                // EndEdit sits inside the try, so a failure while committing the row also cancels
                // the pending changes.
                table.EndEdit();
                TableSource.AcceptChanges(true);
            }
            catch (Exception ex)
            {
                TableSource.CancelChanges();
                LtMessageBox.MessageError(ex.Message);
                return;
            }
            // After the save the position moves to the new table, found by its key, so the caller
            // reads it as TableSource's current row once OK returns.
            TableSource.Position = TableSource.Find("FRowID", table["FRowID"]);
            DialogResult = DialogResult.OK;
        }
    }
}

// Written for the build from its callers (the desktop client's toolbar 条形码导入, key Func_ImportXls, and ImportXlsData,
// which holds the sheet, its preview and its column mapping): the rows of an .xls sheet from the start row become
// barcodes of the signed-in account through IOnlineUserInfo.ImportXlsData; 撤销导入 removes the last import's barcodes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Authentication;
using NPOI.SS.UserModel;
using Selvirio.Business;
using Selvirio.Business.ServerLoginState;

namespace Selvirio.UI.LoginState
{
    public class ImportXlsForm : MdiChildForm
    {
        /// <summary>
        /// The open workbook, its current sheet, start row, mapping table, error list and import
        /// history; it is disposed when another file is opened and when the form closes.
        /// </summary>
        private ImportXlsData data;
        private readonly ComboBox cbbSheet = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        /// <summary>
        /// Defaults to row 2 because ShowSheet reads the captions from row 1.
        /// </summary>
        private readonly NumericUpDown spinStartRow = new NumericUpDown { Minimum = 1, Maximum = 65536, Value = 2, Width = 60 };
        private readonly GridControl gridSheet = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gvSheet = new GridView();
        private readonly GridControl gridMap = new GridControl { Dock = DockStyle.Right, Width = 260 };
        private readonly GridView gvMap = new GridView();
        private readonly SimpleButton btnImport = new SimpleButton { Text = "导入" };

        public ImportXlsForm()
        {
            Text = "条形码导入";
            gvSheet.OptionsBehavior.Editable = false;
            gridSheet.MainView = gvSheet;
            gridMap.MainView = gvMap;
            var btnOpen = new SimpleButton { Text = "打开" };
            var btnCancelImport = new SimpleButton { Text = "撤销导入" };
            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.AddRange(new Control[] { btnOpen, cbbSheet, new Label { Text = "起始行", AutoSize = true }, spinStartRow, btnImport, btnCancelImport });
            Controls.Add(gridSheet);
            Controls.Add(gridMap);
            Controls.Add(tools);
            btnOpen.Click += BtnOpenClick;
            // Setting SelectedIndex in LoadWorkbook raises this event, so opening a file also
            // shows its first sheet.
            cbbSheet.SelectedIndexChanged += (sender, e) => ShowSheet();
            spinStartRow.ValueChanged += (sender, e) => ShowPreview();
            btnImport.Click += (sender, e) => Execute(Import);
            btnCancelImport.Click += (sender, e) => Execute(CancelImport);
        }

        private SelvirioAuthInfo AuthInfo
        {
            get { return (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo; }
        }

        private void BtnOpenClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Excel (*.xls)|*.xls" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadWorkbook(dialog.FileName);
            }
        }

        private void LoadWorkbook(string path)
        {
            // The previous workbook is released before it is replaced.
            if (data != null)
                data.Dispose();
            data = new ImportXlsData(path);
            cbbSheet.Items.Clear();
            for (int i = 0; i < data.CurrWorkbook.NumberOfSheets; i++)
                cbbSheet.Items.Add(data.CurrWorkbook.GetSheetName(i));
            cbbSheet.SelectedIndex = 0;
        }

        /// <summary>
        /// Each field maps to the sheet column whose first row reads the field's caption; the user changes the column
        /// (ColLeft, the sheet column's number) in the mapping grid.
        /// </summary>
        private void ShowSheet()
        {
            data.CurrSheet = data.CurrWorkbook.GetSheetAt(cbbSheet.SelectedIndex);
            data.ResetSheet();
            // Row 1 is read as the header. Its cells are matched against each field's caption to
            // guess the mapping.
            DataTable header = data.GetSheetTable(1);
            var map = (DataTable)data.MapSource.DataSource;
            // RightHashtable is used with Key as the target field name (for example FBarcode) and
            // Value as the caption shown in the mapping grid.
            foreach (var field in data.RightHashtable)
            {
                // If the header table has no rows, or no cell equals the caption, the field stays
                // unmapped and gets a null column.
                DataColumn column = header.Rows.Count == 0 ? null
                    : header.Columns.Cast<DataColumn>().FirstOrDefault(c => Equals(header.Rows[0][c], field.Value));
                map.Rows.Add(column == null ? null : column.ColumnName, field.Value);
            }
            gridMap.DataSource = data.MapSource;
            ShowPreview();
        }

        private void ShowPreview()
        {
            // The spin's ValueChanged can fire before any workbook or sheet is chosen.
            if (data == null || data.CurrSheet == null)
                return;
            data.StartRow = (int)spinStartRow.Value;
            gvSheet.Columns.Clear();
            gridSheet.DataSource = data.GetSheetTable(data.StartRow);
        }

        /// <summary>
        /// The mapped columns of every row from the start row: rows without barcode or item, or with a quantity, date or
        /// shelf life that does not read, stay in ErrorList; the server refuses unknown items and known barcodes.
        /// </summary>
        private void Import()
        {
            if (data == null || data.CurrSheet == null)
                return;
            // Commits a cell still being edited in the mapping grid, so the latest column choice
            // counts.
            gvMap.PostEditor();
            var mapped = new Dictionary<string, int>();
            foreach (DataRow map in ((DataTable)data.MapSource.DataSource).Rows)
            {
                int column;
                // A ColLeft that does not parse as an integer leaves the field unmapped. A number
                // is 1-based, so "3" becomes cell index 2.
                if (int.TryParse(map["ColLeft"].ToString(), out column))
                    mapped[data.RightHashtable.First(f => Equals(f.Value, map["ColRight"])).Key] = column - 1;
            }
            // Barcode and item number are the two fields every row must have.
            if (!mapped.ContainsKey("FBarcode") || !mapped.ContainsKey("FItemNumber"))
            {
                LtMessageBox.MessageExclamation("请指定条形码和物料代码所在的列");
                return;
            }
            var table = new DataTable("ImportXls");
            // Only mapped fields become columns, which is why Check tests Columns.Contains before
            // reading a field.
            foreach (string field in mapped.Keys)
                table.Columns.Add(field, typeof(string));
            var rowNumbers = new List<int>();
            data.ErrorList.Clear();
            // StartRow is 1-based and i is the 0-based sheet index. With StartRow 2, i runs from 1
            // through LastRowNum inclusive, and i + 1 is the row number shown to the user.
            for (int i = data.StartRow - 1; i <= data.CurrSheet.LastRowNum; i++)
            {
                IRow row = data.CurrSheet.GetRow(i);
                // Physically missing rows are skipped without an error entry.
                if (row == null)
                    continue;
                DataRow newRow = table.NewRow();
                foreach (var field in mapped)
                    newRow[field.Key] = (row.GetCell(field.Value) + "").Trim();
                // Rows that fail the local check go to ErrorList and are neither sent nor counted
                // in rowNumbers.
                string error = Check(newRow);
                if (error != null)
                {
                    data.ErrorList.Add(new ImportXlsError { RowNumber = i + 1, Row = row, RowErrString = error });
                    continue;
                }
                table.Rows.Add(newRow);
                // rowNumbers[k] is the sheet row of the k-th row sent, so it lines up with the
                // k-th result row below.
                rowNumbers.Add(i + 1);
            }
            // Result row i is read as the answer for sent row i: a non-null FRowID means the
            // barcode was created, otherwise FError holds the reason.
            DataTable result = ProxyFactory.ResolveProxy<IOnlineUserInfo>().ImportXlsData(table, AuthInfo.ErpAccountNumber, AuthInfo.UserId);
            // Only the latest import is kept, so 撤销导入 undoes just that one. The history is keyed
            // by sheet row, with the created row id as value.
            data.HistoryList.Clear();
            for (int i = 0; i < result.Rows.Count; i++)
            {
                if (result.Rows[i]["FRowID"] != DBNull.Value)
                    data.HistoryList[rowNumbers[i]] = (string)result.Rows[i]["FRowID"];
                else
                    data.ErrorList.Add(new ImportXlsError { RowNumber = rowNumbers[i], Row = data.CurrSheet.GetRow(rowNumbers[i] - 1), RowErrString = result.Rows[i]["FError"].ToString() });
            }
            // Both the local and the server errors are listed, sorted by sheet row number.
            LtMessageBox.MessageInfo("已导入 {0} 个条形码。\r\n{1}", data.HistoryList.Count,
                string.Join("\r\n", data.ErrorList.OrderBy(e => e.RowNumber).Select(e => string.Format("第 {0} 行：{1}", e.RowNumber, e.RowErrString))));
        }

        private static string Check(DataRow row)
        {
            decimal quantity;
            DateTime date;
            int days;
            // The checks run in order and the first failure is returned. A null return means the
            // row passes.
            if (row["FBarcode"].ToString() == string.Empty || row["FItemNumber"].ToString() == string.Empty)
                return "条形码和物料代码不能为空";
            // An empty quantity fails here, because decimal.TryParse rejects an empty string.
            if (row.Table.Columns.Contains("FAuxQty") && !decimal.TryParse(row["FAuxQty"].ToString(), out quantity))
                return "数量不是数字";
            // The date and shelf-life fields may be empty. They are rejected only when text is
            // present and does not parse.
            if (row.Table.Columns.Contains("FKFDate") && row["FKFDate"].ToString() != string.Empty && !DateTime.TryParse(row["FKFDate"].ToString(), out date))
                return "生产/采购日期无效";
            if (row.Table.Columns.Contains("FKFPeriod") && row["FKFPeriod"].ToString() != string.Empty && !int.TryParse(row["FKFPeriod"].ToString(), out days))
                return "保质期不是整数";
            return null;
        }

        private void CancelImport()
        {
            // Returns with nothing done when no file is open, nothing was imported, or the user
            // declines.
            if (data == null || data.HistoryList.Count == 0 || !LtMessageBox.MessageQuestion("是否撤销上次导入的条形码？"))
                return;
            // The server's reply text is shown as it comes back.
            LtMessageBox.MessageInfo(ProxyFactory.ResolveProxy<IOnlineUserInfo>().CancelImportData(data.HistoryList, AuthInfo.ErpAccountNumber));
            // Cleared so a second 撤销导入 cannot send the same ids again.
            data.HistoryList.Clear();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Releases the workbook when the window closes.
            if (data != null)
                data.Dispose();
            base.OnClosed(e);
        }
    }
}

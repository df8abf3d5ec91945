/*
 * Holds the state of an .xls import: the workbook opened lazily from a path, the chosen sheet and
 * start row, and BindingSources that drive a column-mapping screen. LeftSource lists the sheet's
 * columns as read by GetSheetTable. RightSource lists the captions of the target fields in
 * RightHashtable. MapSource is an empty two-column table for left/right pairs. ResetSheet drops
 * the cached sources so they are rebuilt after CurrSheet changes, and Dispose releases the
 * workbook. The error and history collections are only exposed here, never filled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Selvirio.UI.LoginState
{
    public class ImportXlsData : IDisposable
    {
        /// <summary>
        /// Caps the preview, so GetSheetTable reads at most this many rows from the start row.
        /// </summary>
        private const int ShowLine = 50;
        private readonly string _path;
        private HSSFWorkbook _currWorkbook;
        private readonly IList<ImportXlsError> _errorList = new List<ImportXlsError>();
        private readonly Dictionary<int, string> _historyList = new Dictionary<int, string>();
        private BindingSource _leftSource;
        private Furious.Common.IgnoreCaseHashtable _rightHashtable;
        private BindingSource _rightSource;
        private BindingSource _mapSource;

        public ImportXlsData(string path)
        {
            _path = path;
        }

        public Dictionary<int, string> HistoryList
        {
            get { return _historyList; }
        }

        public HSSFWorkbook CurrWorkbook
        {
            get
            {
                if (_currWorkbook == null)
                {
                    // The file is opened read-only, and the stream is closed right after the
                    // workbook is built from it, so the file is not held open afterwards.
                    var stream = new FileStream(_path, FileMode.Open, FileAccess.Read);
                    _currWorkbook = new HSSFWorkbook(stream);
                    stream.Dispose();
                }
                return _currWorkbook;
            }
        }

        public int StartRow { get; set; }
       
        public ISheet CurrSheet { get; set; }

        public DataTable SelectTable { get; set; }
        
        public BindingSource LeftSource
        {
             get
            {
                if (_leftSource == null)
                {
                    // Built from GetSheetTable(1), so it reflects at most the first 50 rows and
                    // also sets SelectTable. Each sheet column, named "1", "2" and so on, becomes
                    // one row here.
                    var newTable = new DataTable("LeftTable");
                    DataColumn colName = newTable.Columns.Add("name", typeof(string));
                    foreach (DataColumn col in GetSheetTable(1).Columns)
                    {
                        DataRow newRow = newTable.NewRow();
                        newRow[colName] = col;
                        newTable.Rows.Add(newRow);
                    }
                    _leftSource = new BindingSource
                    {
                        DataSource = newTable
                    };
                }
                return _leftSource;
            }
        }

        public Furious.Common.IgnoreCaseHashtable RightHashtable
        {
            get
            {
                if (_rightHashtable == null)
                {
                    // Maps target field names to the captions shown to the user; lookups ignore
                    // case.
                    _rightHashtable = new Furious.Common.IgnoreCaseHashtable();
                    _rightHashtable["FItemNumber"] = "物料代码";
                    _rightHashtable["FUnitNumber"] = "计量单位代码";
                    _rightHashtable["FAuxQty"] = "数量";
                    _rightHashtable["FBarcode"] = "条形码";
                    _rightHashtable["FBatchNo"] = "批次号";
                    _rightHashtable["FKFDate"] = "生产/采购日期";
                    _rightHashtable["FKFPeriod"] = "保质期(天)";
                }
                return _rightHashtable;
            }
        }
        public BindingSource RightSource
        {
            get
            {
                if (_rightSource == null) 
                {
                    var newTable = new DataTable("RightTable");
                    DataColumn colName = newTable.Columns.Add("name", typeof(string));
                    // Rows follow the hashtable's enumeration order, which need not match the
                    // order the entries were added.
                    foreach (var col in RightHashtable)
                    {
                        DataRow newRow = newTable.NewRow();
                        newRow[colName] = col.Value;
                        newTable.Rows.Add(newRow);
                    }
                    _rightSource=new BindingSource
                    {
                        DataSource = newTable
                    };
                }
                return _rightSource;
            }
        }

        public BindingSource MapSource
        {
            get
            {
                if (_mapSource == null)
                {
                   // Starts empty; each row pairs one left-hand entry in ColLeft with one
                   // right-hand entry in ColRight.
                   var  newTable = new DataTable("MapTable");
                    newTable.Columns.Add("ColLeft", typeof (string));
                    newTable.Columns.Add("ColRight", typeof (string));
                    _mapSource = new BindingSource
                    {
                      DataSource = newTable
                    }; 
                }
                return _mapSource; 
            }
        }

        public void ResetSheet()
        {
            // RightHashtable is kept because its entries do not depend on the sheet.
            _leftSource = null;
            _rightSource = null;
            _mapSource = null;
        }

        public IList<ImportXlsError> ErrorList
        {
            get { return _errorList; }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            // The workbook is the only disposable resource here; the cached sources are just
            // released.
            if (_currWorkbook != null)
                _currWorkbook.Dispose();
            _leftSource = null;
            _rightSource = null;
            _rightHashtable = null;
            _mapSource = null;
        }
        #endregion

        public DataTable GetSheetTable(int start)
        {
            if (CurrSheet == null)
                return null;

            var newTable = new DataTable("SheetTable");
            // Sheet rows are zero-based and start is one-based. For example, start 3 reads from
            // index 2, and the break at index ShowLine + start - 1 = 52 stops after 50 rows, or
            // earlier at LastRowNum.
            for (int i = start - 1; i <= CurrSheet.LastRowNum; i++)
            {
                if (i >= ShowLine + start - 1)
                    break;
                DataRow newRow = newTable.NewRow();
                // Missing rows are skipped rather than added blank, so the table can have fewer
                // rows than the sheet span.
                if (CurrSheet.GetRow(i) != null)
                {
                    for (int j = 0; j < CurrSheet.GetRow(i).LastCellNum; j++)
                    {
                        // Columns are added as wider rows appear and are named by one-based
                        // position. Each cell is stored as its text, and absent cells stay DBNull.
                        if (!newTable.Columns.Contains((j + 1).ToString(CultureInfo.InvariantCulture)))
                        {
                            newTable.Columns.Add((j + 1).ToString(CultureInfo.InvariantCulture), typeof(string));
                        }
                        if (CurrSheet.GetRow(i).GetCell(j) != null)
                            newRow[j] = CurrSheet.GetRow(i).GetCell(j) + "";
                    }
                    newTable.Rows.Add(newRow);
                }
            }
            // The last table built is kept in SelectTable.
            SelectTable = newTable;
            return newTable;
        }

    }


    public class ImportXlsError
    {
        public int RowNumber { get; set; }
        public IRow Row { get; set; }
        public string RowErrString { get; set; }
    }
}

/*
 * Runs an Excel import dialog that reads an .xls or .xlsx workbook with NPOI and turns its rows
 * into a DataTable shaped like a given store schema, which it hands to a save callback.
 * InitWorkbook must load the workbook before the form's Load event. Load then runs MainFunc on a
 * thread-pool thread, which matches sheet headers to schema columns, merges sibling sheets named
 * like "Name#n", converts cell text to column types, and filters rows through a validity callback.
 * It then passes the rows in batches of 50 to an existence callback and builds the commit table.
 * Every UI change goes through Invoke, and the jobDone, isRunning and isComming flags are shared
 * between the worker and the UI thread to decide when the window may close. Any collected error
 * blocks the commit and is shown in a grid instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Common;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Text.RegularExpressions;

namespace Selvirio.UI
{
    public class ExcelImportForm : SelvirioForm
    {
        #region  Variable
        /// <summary>
        /// Messages gathered while reading and validating; if it holds any row at the end, nothing
        /// is committed and the dialog closes with Abort.
        /// </summary>
        private DataTable errorMessage;
        /// <summary>
        /// Once true, FormClosing lets the window close without asking; the worker sets it just
        /// before it sets a final DialogResult.
        /// </summary>
        private bool jobDone = false;   //正常情况下，导入处理完成之前不允许关闭窗口
        /// <summary>
        /// Cleared by FormClosed; the worker loops check it and stop reading or skip further UI
        /// work.
        /// </summary>
        private bool isRunning = true;
        /// <summary>
        /// True while data is being submitted; FormClosing refuses every close while it is set.
        /// </summary>
        private bool isComming = false;
        private readonly string filePath;
        /// <summary>
        /// Count of non-null sheet rows read so far, whether accepted or rejected; it is the
        /// numerator of the progress value.
        /// </summary>
        private int readRecordCount = 0;
        /// <summary>
        /// Sum over the merged sheets of their physical row count minus one header row each; it is
        /// used as the progress denominator and in the final message.
        /// </summary>
        private int totalImportRecordCount = 0;
        /// <summary>
        /// Target structure: its column names and captions drive header matching, its column types
        /// drive conversion, and a clone of it becomes the commit table.
        /// </summary>
        private readonly DataTable storeSchema;
        /// <summary>
        /// Returns true when an imported row may be queued; a false result is recorded as an error.
        /// </summary>
        private readonly CheckRecordInvailCallback checkInvailCallbackHandler;
        /// <summary>
        /// Receives each queued batch and returns the items to commit; items carrying a non-empty
        /// _id are merged as existing records.
        /// </summary>
        private readonly LoadExitesRecordCallback checkExitesHandler;
        /// <summary>
        /// Called on the UI thread with the finished commit table when no errors were recorded.
        /// </summary>
        private readonly SaveImportDataCallback dataCallbackHandler;
        /// <summary>
        /// When true, the sheet's first row holds schema column names and the second row holds
        /// captions, so data starts one row later.
        /// </summary>
        private readonly bool includeFieldName;
        /// <summary>
        /// Loaded by InitWorkbook; MainFunc returns at once while it is null.
        /// </summary>
        private IWorkbook workbook;
        #endregion
        #region Construct
        /// <summary>
        /// Import forms process data.
        /// </summary>
        /// <param name="filePath">The file path</param>
        /// <param name="storeSchema">The database data structures</param>
        /// <param name="includeFieldName">When true, the first line of the file as a field name</param>
        /// <param name="checkInvailCallbackHandler">The check invail record callback function</param>
        /// <param name="checkExitesHandler">The check exited record callback function</param>
        /// <param name="dataCallbackHandler">The save import data to database callback function</param>
        internal ExcelImportForm(string filePath, DataTable storeSchema, CheckRecordInvailCallback checkInvailCallbackHandler,
            LoadExitesRecordCallback checkExitesHandler, SaveImportDataCallback dataCallbackHandler, bool includeFieldName)
        {
            InitializeComponent();
            this.filePath = filePath;
            this.storeSchema = storeSchema;
            this.checkInvailCallbackHandler = checkInvailCallbackHandler;
            this.checkExitesHandler = checkExitesHandler;
            this.dataCallbackHandler = dataCallbackHandler;
            this.includeFieldName = includeFieldName;
            // Load starts the background import, so the fields above must be set before the form
            // is shown.
            Load += ExcelImportForm_Load;
            btnCancel.Click += btnCancel_Click;
            FormClosing += ExcelImportForm_FormClosing;
            FormClosed += ExcelImportForm_FormClosed;
        }
        #endregion
        #region Form Event
        /// <summary>
        /// Closing is decided in order: after the job is done the window always closes; during
        /// submission it never closes; otherwise the user is asked and answering no keeps the
        /// dialog open.
        /// </summary>
        private void ExcelImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (jobDone) return;
            if (isComming)
            {
                LtMessageBox.MessageInfo("正在提交数据，不允许取消操作");
                e.Cancel = true;
                return;
            }
            e.Cancel = !LtMessageBox.MessageQuestion("是否取消导入？");
        }
        /// <summary>
        /// Setting DialogResult starts a close when the form is shown modally, so this still passes
        /// through the confirmation in FormClosing.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }
        /// <summary>
        /// Clearing isRunning before disposing lets the worker see that the form is gone at its
        /// next check, and CheckIsDisp returns true from then on.
        /// </summary>
        private void ExcelImportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            isRunning = false;
            Dispose();
        }
        /// <summary>
        /// The maximum is 110 so the validation progress, which reaches at most 100, never fills
        /// the bar; only a successful commit sets it to 110.
        /// </summary>
        private void ExcelImportForm_Load(object sender, EventArgs e)
        {
            errorMessage = GetMessageTable();
            this.progressBar.Properties.Minimum = 0;
            this.progressBar.Properties.Maximum = 110;
            this.progressBar.EditValue = 0;
            // The form is passed as the state object but not used; the work item calls MainFunc
            // directly.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    MainFunc();
                }
                catch (ObjectDisposedException)
                {
                }
                catch (Exception ex)
                {
                    // Other failures are logged, then reported on the UI thread unless the form is
                    // already gone, and the dialog closes with Abort; a failure while reporting is
                    // swallowed.
                    Logger.Error(ex);
                    try
                    {
                        if (CheckIsDisp()) return;
                        Invoke(new ThreadStart(() =>
                        {
                            LtMessageBox.MessageError("导入数据时发生了：{0}", ex.Message);
                            jobDone = true;
                            this.DialogResult = DialogResult.Abort;
                        }));
                    }
                    catch (Exception)
                    {
                    }
                }
            }, this);
        }
        #endregion
        #region Private Method
        /// <summary>
        /// 检查是否销毁
        /// </summary>
        private bool CheckIsDisp()
        {
            // Checked before each Invoke from the worker, because invoking on a closed or
            // disposing form would throw.
            return !isRunning || IsDisposed || Disposing || progressBar.IsDisposed || progressBar.Disposing;
        }
        /// <summary>
        /// 读取Excel工作簿，校验并提交导入数据
        /// </summary>
        private void MainFunc()
        {
            // Nothing is shown and the dialog stays open when InitWorkbook was not called or
            // failed.
            if (workbook == null)
            {
                return;
            }
            // Columns of this table are named from row 0 of the first sheet and hold text only;
            // every data row read is later appended to it as well.
            DataTable importData = GetSheetSchema(workbook, 0, 0, includeFieldName);
            Dictionary<string, string> importColumns = new Dictionary<string, string>();
            foreach (DataColumn col in storeSchema.Columns)
            {
                // These listed columns are never filled from the sheet.
                if (col.ColumnName == "_id" || col.ColumnName == "__ROWID__" || col.ColumnName == "FFuncKey" ||
                    col.ColumnName == "_CLOUDKEY_" || col.ColumnName == "__PARENTID__" || col.ColumnName == "__ShareDomainNumber__" ||
                    col.ColumnName == "__ShareDomainName__" || col.ColumnName == "__LabelFolderNumber__" || col.ColumnName == "__CreateDomainNumber__"
                    || col.ColumnName == "__CreateDomainName__" || col.ColumnName == "__ShareUnreadFlag__" || col.ColumnName == "__CreateTime__" || col.ColumnName == "__BlankOut__" || col.ColumnName == "_LC_DateMark_")
                    continue;
                // Example: a schema column "FQty" with caption "Quantity" is looked for as a sheet
                // column named "Quantity", or as "FQty" when includeFieldName is set or the
                // caption is empty.
                string b = string.IsNullOrEmpty(col.Caption) || includeFieldName ? col.ColumnName : col.Caption;
                if (importData.Columns[b] != null)
                {
                    // Keys are schema column names and values are matching sheet column names;
                    // only matched columns are imported.
                    importColumns.Add(col.ColumnName, b);
                }
            }
            // When no schema column matched a header, the dialog reports it and closes with
            // Cancel.
            if (importColumns.Count == 0)
            {
                Invoke(new ThreadStart(() =>
                {
                    LtMessageBox.MessageError("Excel表格中没匹配的导入结构");
                    jobDone = true;
                    this.DialogResult = DialogResult.Cancel;
                }));
                return;
            }

            //合并同名的分表数据（表名格式: 名称#序号）
            List<ISheet> allSheet = new List<ISheet>();
            string firstSheetName = workbook.GetSheetName(0);
            // Only the first sheet's name decides merging. Example: with sheets "Orders#1",
            // "Orders#2" and "Other", the first two are read in workbook order and "Other" is
            // skipped; all of them are read by the first sheet's column positions.
            Regex identReg = new Regex(@"^\w+#\d+$", RegexOptions.IgnoreCase);
            if (identReg.IsMatch(firstSheetName))
            {
                // The prefix can only hold word characters, because the pattern above matched it,
                // so it needs no escaping inside this pattern.
                Regex restReg = new Regex(string.Format(@"^{0}#\d+$", firstSheetName.Split('#')[0]));
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    ISheet sheet = workbook.GetSheetAt(i);
                    if (restReg.IsMatch(sheet.SheetName))
                    {
                        allSheet.Add(sheet);
                        totalImportRecordCount = totalImportRecordCount + sheet.PhysicalNumberOfRows - 1;
                    }
                }
            }
            else
            {
                ISheet sheet = workbook.GetSheetAt(0);
                allSheet.Add(workbook.GetSheetAt(0));
                // Without the "#n" form only the first sheet is imported.
                totalImportRecordCount = sheet.PhysicalNumberOfRows - 1;
            }
            //读取文件内容导入数据库
            if (CheckIsDisp()) return;
            Invoke(new ThreadStart(() =>
            {
                labTips.Text = string.Format("正在校验导入数据 0/{0} ", totalImportRecordCount);
            }));

            //这是提交到服务器的结果数据，使用克隆原始用于验证的Schema
            DataTable commitData = storeSchema.Clone();
            // Both key columns are added when the schema lacks them, because every committed row
            // has its __ROWID__ set and merged rows may have their _id set.
            if (commitData.Columns["_id"] == null)
            {
                commitData.Columns.Add("_id", typeof(string));
            }
            if (commitData.Columns["__ROWID__"] == null)
            {
                commitData.Columns.Add("__ROWID__", typeof(Guid));
            }
            // Rows accepted by the validity callback and waiting for the next existence-check
            // batch.
            List<IgnoreCaseHashtable> waitCheckImpData = new List<IgnoreCaseHashtable>();
            // One-based position of the current sheet within the merged list; it is shown as the
            // page in messages.
            int pageCount = 1;
            readRecordCount = 0;
            foreach (ISheet sheet in allSheet)
            {
                if (!isRunning) break;
                //从特定行开始导入
                int startRowIndex = sheet.FirstRowNum + 1;
                if (includeFieldName)
                {
                    ++startRowIndex;
                }

                for (int rowIndex = startRowIndex; rowIndex <= sheet.LastRowNum && isRunning; rowIndex++)
                {
                    IRow impRowObj = sheet.GetRow(rowIndex);
                    // Rows that do not exist in the sheet are skipped and are not counted as read.
                    if (impRowObj == null) continue;
                    DataRow impRow = ConvertToImportRow(importData, impRowObj);
                    // Each item carries the page, the zero-based sheet row index, every mapped
                    // value keyed by schema column name, and under ##IMP## a table of just the
                    // converted values.
                    IgnoreCaseHashtable impitem = new IgnoreCaseHashtable();
                    impitem["##PAGE##"] = pageCount; //所在分页
                    impitem["##ROW##"] = rowIndex; //数据行所在行
                    IgnoreCaseHashtable columnValues = new IgnoreCaseHashtable();
                    foreach (KeyValuePair<string, string> kv in importColumns)
                    {
                        // An empty cell yields DBNull, which is not null, so it is converted too;
                        // in a bool column its empty text becomes false.
                        object srcValue = impRow[kv.Value];
                        impitem[kv.Key] = srcValue;
                        if (storeSchema.Columns.Contains(kv.Key) && srcValue != null)
                        {
                            Type colType = storeSchema.Columns[kv.Key].DataType;
                            try
                            {
                                if (colType == typeof(bool))
                                {
                                    string strValue = srcValue.ToString();
                                    // Only "是", "true" or "yes" give true, the last two compared
                                    // without case; any other text gives false, and this branch
                                    // never throws.
                                    srcValue = ("是".Equals(strValue) || "true".Equals(strValue, StringComparison.InvariantCultureIgnoreCase) ||
                                        "yes".Equals(strValue, StringComparison.InvariantCultureIgnoreCase));
                                }
                                else
                                {
                                    // Conversion uses the current culture. Example: "12.5" into a
                                    // decimal column gives 12.5, but into an int column it throws
                                    // and the catch below handles it.
                                    srcValue = Convert.ChangeType(srcValue, colType);
                                }
                            }
                            catch (Exception)
                            {
                                // Blank text becomes DBNull for any column type instead of an
                                // error.
                                if (string.IsNullOrEmpty(impitem.GetString(kv.Key)))
                                {
                                    srcValue = DBNull.Value;
                                }
                                else if (colType == typeof(int))
                                {
                                    double num = 0;
                                    if (double.TryParse(impitem.GetString(kv.Key), out num))
                                    {
                                        // Example: "12.5" parses to 12.5 and Math.Round's default
                                        // midpoint-to-even rounding gives 12, while "13.5" gives
                                        // 14; text that is not numeric becomes DBNull.
                                        srcValue = Convert.ToInt32(Math.Round(num, 0));
                                    }
                                    else
                                    {
                                        srcValue = DBNull.Value;
                                    }
                                }
                                else
                                {
                                    // For other types the error is recorded and srcValue keeps the
                                    // unconverted value, so the row continues but the recorded
                                    // error blocks the commit.
                                    ErrMessage("分页{0}_第{1}行[{2}]列：值'{3}'转换成{4}类型是发生错误。",
                                        impitem["##PAGE##"], impitem["##ROW##"], kv.Value, impitem.GetString(kv.Key),
                                        GetTypeName(commitData.Columns[kv.Key].DataType));
                                }
                            }
                        }
                        // The outcome of conversion, or the original value after a recorded
                        // failure, goes to both the item and the ##IMP## table.
                        columnValues[kv.Key] = impitem[kv.Key] = srcValue;
                    }
                    // The ##IMP## table keeps the converted sheet values, so they are still
                    // present after the existence callback returns merged items.
                    impitem["##IMP##"] = columnValues;
                    if (checkInvailCallbackHandler != null)
                    {
                        //检查记录将否被导入
                        if (checkInvailCallbackHandler(impitem))
                        {
                            waitCheckImpData.Add(impitem);
                        }
                        else
                        {
                            ErrMessage("Page{0}_Row{1} 必填项目校验不通过.", pageCount, rowIndex);
                        }
                    }
                    // Counted here whether or not the row was queued, so the progress covers
                    // rejected rows too.
                    readRecordCount++;
                    //分批验证是否存在
                    if ((waitCheckImpData.Count == 50)
                        || (waitCheckImpData.Count > 0 && rowIndex == sheet.LastRowNum))
                    {
                        IList<IgnoreCaseHashtable> importItems;
                        // Without an existence handler the queued items are committed as they are.
                        if (checkExitesHandler != null)
                        {
                            importItems = checkExitesHandler(waitCheckImpData); //回调处理Excel的导入过程
                        }
                        else
                        {
                            IList<IgnoreCaseHashtable> x = waitCheckImpData;
                            importItems = x;
                        }
                        foreach (IgnoreCaseHashtable item in importItems)
                        {
                            if (!isRunning) break;
                            // An item with a non-empty _id is an existing record: its stored
                            // fields are copied first and the row is added and accepted, so the
                            // imported values written below leave it in the Modified state, while
                            // new rows are added later in the Added state.
                            bool hasID = (item.ContainsKey("_id") && !string.IsNullOrEmpty(item.GetString("_id")));
                            DataRow currentRow = commitData.NewRow();
                            if (hasID)
                            {
                                try
                                {
                                    //导入服务器记录
                                    foreach (KeyValuePair<string, object> kv in item)
                                    {
                                        // Only schema columns and _id are copied, so the ##PAGE##,
                                        // ##ROW## and ##IMP## entries are left out.
                                        if (storeSchema.Columns.Contains(kv.Key) || string.Equals(kv.Key, "_id", StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (item[kv.Key] == null || item[kv.Key] == DBNull.Value)
                                            {
                                                currentRow[kv.Key] = DBNull.Value;
                                            }
                                            else
                                            {
                                                currentRow[kv.Key] = item[kv.Key];
                                            }
                                        }
                                    }
                                    currentRow.EndEdit();
                                    commitData.Rows.Add(currentRow);
                                }
                                catch (Exception errex)
                                {
                                    ErrMessage("Page{0}_Row{1}发生错误:{2}。", item["##PAGE##"], item["##ROW##"], errex.Message);
                                }
                                currentRow.AcceptChanges();
                            }
                            // Existing records keep their stored __ROWID__; each new row gets a
                            // fresh Guid.
                            currentRow["__ROWID__"] = hasID ? item["__ROWID__"] : Guid.NewGuid();
                            foreach (KeyValuePair<string, string> kv in importColumns)
                            {
                                if (storeSchema.Columns.Contains(kv.Key))
                                {
                                    IgnoreCaseHashtable importItem = item["##IMP##"].ConvertTo<IgnoreCaseHashtable>();
                                    try
                                    {
                                        // Null, DBNull and empty text all store DBNull, so a blank
                                        // sheet cell clears that field on an existing record.
                                        if (importItem[kv.Key] == null || importItem[kv.Key] == DBNull.Value || string.IsNullOrEmpty(importItem[kv.Key].ToString()))
                                        {
                                            currentRow[kv.Key] = DBNull.Value;
                                        }
                                        else
                                        {
                                            currentRow[kv.Key] = importItem[kv.Key];
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // When the value does not fit the column, the error names
                                        // the sheet column and its value; a blank value is stored
                                        // as DBNull instead.
                                        if (string.IsNullOrEmpty(item.GetString(kv.Value)))
                                        {
                                            currentRow[kv.Key] = DBNull.Value;
                                        }
                                        else
                                        {
                                            ErrMessage("分页{0}_第{1}行[{2}]列：值'{3}'转换成{4}类型是发生错误。",
                                                item["##PAGE##"], item["##ROW##"], kv.Value, item[kv.Value],
                                                GetTypeName(commitData.Columns[kv.Key].DataType));
                                        }
                                    }
                                }
                            }
                            // New rows are added only after all their values are set; a failed
                            // add, such as a constraint violation, is recorded as an error.
                            if (!hasID)
                            {
                                try
                                {
                                    commitData.Rows.Add(currentRow);
                                }
                                catch (Exception errex)
                                {
                                    ErrMessage("Page{0}_Row{1}发生错误:{2}。", item["##PAGE##"], item["##ROW##"], errex.Message);
                                }
                            }
                            currentRow.EndEdit();
                        }
                        // The batch is cleared before the next rows are queued, so no item is
                        // committed twice.
                        waitCheckImpData.Clear();
                        if (CheckIsDisp()) return;
                        if (!isRunning) break;
                        Invoke(new ThreadStart(() =>
                        {
                            labTips.Text = string.Format("正在校验导入数据 {1}/{0} ", totalImportRecordCount, readRecordCount);
                            // Example: 50 rows read of 200 total gives a progress value of 25.
                            this.progressBar.EditValue = readRecordCount * 1.0 / (totalImportRecordCount * 1.0) * 100.0;
                        }));
                    }
                }
                pageCount++;
            }
            try
            {
                //数据校验完成, 如果有错误信息则导出有错误的信息
                if (errorMessage.Rows.Count > 0)
                {
                    // jobDone is set first so that the Abort below closes the window without the
                    // cancel prompt.
                    jobDone = true;
                    if (CheckIsDisp()) return;
                    if (!isRunning) return;
                    Invoke(new ThreadStart(() =>
                    {
                        //使用系统对话框显示错误信息
                        LtMessageBox.MessageGrid(errorMessage, "", false);
                        this.DialogResult = DialogResult.Abort;
                    }));
                }
                else
                {
                    if (CheckIsDisp()) return;
                    if (!isRunning) return;
                    // Set on the worker before the UI disables Cancel, so any close attempt from
                    // here on is refused by FormClosing.
                    isComming = true;
                    Invoke(new ThreadStart(() =>
                    {
                        labTips.Text = "正在提交数据，请耐心等待";
                        btnCancel.Enabled = false;
                    }));
                    //数据没有任何问题则提交给服务器
                    if (CheckIsDisp()) return;
                    if (!isRunning) return;
                    // The save callback runs on the UI thread; an exception thrown by it is
                    // rethrown by Invoke on this thread and is handled by the catch below.
                    Invoke(new ThreadStart(() =>
                    {
                        //数据回调函数，由调用ExcelImportForm来处理导入
                        dataCallbackHandler(commitData);
                        labTips.Text = "导入成功";
                        jobDone = true;
                        this.progressBar.EditValue = 110;
                        LtMessageBox.MessageInfo("成功处理{0}条导入数据", totalImportRecordCount);
                        this.DialogResult = DialogResult.OK;
                    }));
                }
            }
            catch (Exception ex)
            {
                if (CheckIsDisp()) return;
                if (!isRunning) return;
                Invoke(new ThreadStart(() =>
                {
                    LtMessageBox.MessageError("提交数据时发生了：{0}", ex.Message);
                    this.DialogResult = DialogResult.Abort;
                }));
            }
            finally
            {
                // Submission is over on every path, so closing is possible again.
                isComming = false;
            }
        }

        /// <summary>
        /// Adds a row to importData holding every cell as text, read by position. Formula cells use
        /// their cached result, and date-formatted numbers are read as dates. A missing
        /// cell stays DBNull.
        /// </summary>
        private static DataRow ConvertToImportRow(DataTable importData, IRow impRowObj)
        {
            ICell curCell = null;
            DataRow impRow = importData.NewRow();
            // Cells are read by position for as many columns as the header produced, so every data
            // row must follow the header's column order.
            for (int j = 0; j < importData.Columns.Count; j++)
            {
                curCell = impRowObj.GetCell(j);
                if (curCell != null)
                {
                    try
                    {
                        if (curCell.CellType == CellType.Formula)
                        {
                            // Formula cells are read by their cached result: text as text, else as
                            // a number. If that read throws, the catch below falls back to the
                            // cell's text form.
                            impRow[j] = curCell.CachedFormulaResultType == CellType.String ? (object)curCell.StringCellValue : curCell.NumericCellValue;
                        }
                        else if (curCell.CellType == CellType.Numeric)
                        {
                            if (DateUtil.IsCellDateFormatted(curCell))
                            {
                                // Dates become text in the current culture's format, which the
                                // later conversion to DateTime parses back.
                                impRow[j] = curCell.DateCellValue.ToString();
                            }
                            else
                            {
                                impRow[j] = curCell.NumericCellValue.ToString();
                            }
                        }
                        else
                        {
                            impRow[j] = curCell.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        impRow[j] = curCell.ToString();
                    }
                }
            }
            // The row has to belong to the table before MainFunc reads its values by column name.
            importData.Rows.Add(impRow);
            impRow.EndEdit();
            return impRow;
        }

        /// <summary>
        /// Gives the display label used in conversion error messages; the five numeric types share
        /// one label, and any other type is logged and gets a generic label.
        /// </summary>
        private string GetTypeName(Type dataType)
        {
            if (dataType == typeof(int) || dataType == typeof(long) || dataType == typeof(float) || dataType == typeof(double) || dataType == typeof(decimal))
                return "数值";
            if (dataType == typeof(DateTime))
                return "日期时间";
            if (dataType == typeof(bool))
                return "布尔";
            Logger.Error(dataType.FullName);
            return "未知";
        }

        /// <summary>
        /// Must be called before the form loads. The file is opened read-only with ReadWrite
        /// sharing, so it can be read while another program holds it open, and the reader is chosen
        /// by extension alone.
        /// </summary>
        public void InitWorkbook()
        {
            using (FileStream s = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    if (string.Equals(fileInfo.Extension, ".xls", StringComparison.InvariantCultureIgnoreCase))
                    {
                        workbook = new HSSFWorkbook(s);
                    }
                    else if (string.Equals(fileInfo.Extension, ".xlsx", StringComparison.InvariantCultureIgnoreCase))
                    {
                        workbook = new XSSFWorkbook(s);
                    }
                    else
                    {
                        throw new SelvirioException();
                    }
                }
                catch (Exception)
                {
                    // Every failure here, including an unsupported extension, becomes the same
                    // exception with a format message, and the original exception is not kept.
                    throw new SelvirioException("未能识别的Excel格式");
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread; the UI thread reads the table only after reading and
        /// validation have finished.
        /// </summary>
        private void ErrMessage(string messageFormat, params object[] args)
        {
            DataRow row = errorMessage.NewRow();
            row["FMessage"] = string.Format(messageFormat, args);
            errorMessage.Rows.Add(row);
            row.EndEdit();
        }

        /// <summary>
        /// A single text column whose caption is the header shown by the message grid.
        /// </summary>
        private DataTable GetMessageTable()
        {
            DataTable message = new DataTable("ErrorMessage");
            message.Columns.Add("FMessage", typeof(string)).Caption = "错误信息";
            return message;
        }

        /// <summary>
        /// 从工作簿中获取Schema
        /// </summary>
        private static DataTable GetSheetSchema(IWorkbook wb, int sheetIndex, int startRowIndex, bool hasFieldName)
        {
            ISheet sheet = wb.GetSheetAt(sheetIndex);
            if (sheet == null)
            {
                throw new KeyNotFoundException(string.Format("Can't find sheet at index :{0}", sheetIndex));
            }

            // A "Name#n" sheet name gives the table the name without its suffix.
            Regex identReg = new Regex(@"^\w+#\d+$", RegexOptions.IgnoreCase);
            string tableName = sheet.SheetName;
            if (identReg.IsMatch(tableName))
            {
                tableName = tableName.Split('#')[0];
            }
            DataTable schema = new DataTable(tableName);
            int readStart = startRowIndex;
            int curIndex = startRowIndex;
            if (hasFieldName)
            {
                curIndex++;
            }
            // When the header row is missing, an empty table is returned, so no schema column
            // matches and MainFunc reports that no import structure matched.
            IRow schemaRow = sheet.GetRow(readStart);
            if (schemaRow == null)
            {
                LtMessageBox.MessageError("无法识别表格结构");
                return schema;
            }
            // Indices run from 0 to the number of physical cells in the header row minus one, and
            // a missing cell gets a placeholder name.
            for (int i = 0; i < schemaRow.PhysicalNumberOfCells; i++)
            {
                ICell cell = schemaRow.GetCell(i);
                string columnName = cell == null ? string.Format("UnknowColumn{0}", i) : cell.ToString();
                // Repeated names get their index appended. Example: "Name" at cells 0 and 3 gives
                // columns "Name" and "Name3", and because the lookup ignores case, "name" at 3
                // also gives "name3".
                DataColumn column = schema.Columns.Add(schema.Columns[columnName] != null ? string.Format("{0}{1}", columnName, i) : columnName, typeof(string));
                if (hasFieldName)
                {
                    // The caption comes from the same position in the next row; a missing row or
                    // cell falls back to the column name.
                    IRow curRow = sheet.GetRow(curIndex);
                    if (curRow == null)
                    {
                        column.Caption = column.ColumnName;
                    }
                    else
                    {
                        ICell curCell = curRow.GetCell(i);
                        column.Caption = curCell == null ? column.ColumnName : curRow.GetCell(i).ToString();
                    }
                }
            }
            return schema;
        }

        #endregion
        #region Form Generate Code
        /// <summary>
        /// The form disposes itself in FormClosed, which comes here and then to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds the progress bar, the tips label and the Cancel button; Load sets the bar's range
        /// again before work starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.labTips = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(24, 43);
            this.progressBar.Name = "progressBar";
            this.progressBar.Properties.Maximum = 110;
            this.progressBar.Size = new System.Drawing.Size(576, 24);
            this.progressBar.TabIndex = 0;
            // 
            // labTips
            // 
            this.labTips.Location = new System.Drawing.Point(24, 23);
            this.labTips.Name = "labTips";
            this.labTips.Size = new System.Drawing.Size(100, 14);
            this.labTips.TabIndex = 1;
            this.labTips.Text = "正在分析Excel文件";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(520, 93);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            // 
            // ExcelImportForm
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(624, 129);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labTips);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Excel 数据导入";
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        private DevExpress.XtraEditors.LabelControl labTips;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        #endregion
    }
}

/*
 * Reads worksheets into all-string DataTables and writes a DataTable to an .xls sheet, using NPOI.
 * GetWorkbook picks the .xls or .xlsx reader by file extension. The readers take column names, and
 * with field names also captions, from the sheet at sheetIndex through GetSheetSchema. They then
 * fill rows from that sheet, or, when its name has the form name#n, from every sheet sharing that
 * base name. The layout matches ExportSheets: an optional field-name row, a caption row, then
 * data.
 */
using System;
using System.Data;
using System.IO;
using Selvirio.Common;
using log4net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Selvirio.Business
{
    public static class ExcelHelper
    {
        /// <summary>
        /// These are dialog filter strings. Export writes only the 2003 .xls format, while import
        /// accepts both formats.
        /// </summary>
        public const string SupportExportFormat = "Microsoft Excel 2003 files|*.xls|All files|*.*";
        public const string SupportImportFormat = "Microsoft Excel files|*.xls;*.xlsx";
        private static readonly ILog logger = LogManager.GetLogger(typeof(ExcelHelper));

        /// <summary>
        /// Builds an empty all-string table from one header row; column count comes from the header
        /// row's last cell number, and a missing header row gives a table with no columns.
        /// </summary>
        private static DataTable GetSheetSchema(IWorkbook wb, int sheetIndex, int startRowIndex, bool hasFieldName)
        {
            ISheet sheet = wb.GetSheetAt(sheetIndex);
            if (sheet == null)
            {
                throw new KeyNotFoundException(string.Format("Can't find sheet at index :{0}", sheetIndex));
            }

            // A sheet named like "Orders#2" is one part of a split table, so the table takes the
            // base name "Orders".
            Regex splitSheetNameTemp = new Regex(@"^\w+#\d+$", RegexOptions.IgnoreCase);
            string sheetName = sheet.SheetName;
            if (splitSheetNameTemp.IsMatch(sheetName))
            {
                sheetName = sheetName.Split('#')[0];
            }
            DataTable schema = new DataTable(sheetName);

            int fieldRowIndex = startRowIndex;
            int dataRowStart = startRowIndex;
            // With field names, the header row holds names and the next row holds captions.
            if (hasFieldName)
            {
                dataRowStart++;
            }

            IRow fieldRow = sheet.GetRow(fieldRowIndex);

            if (fieldRow == null)
            {
                return schema;
            }
            // Loops to LastCellNum, so a blank cell in the middle of the header becomes an
            // unknown column and trailing columns are kept.
            for (int i = 0; i < fieldRow.LastCellNum; i++)
            {
                ICell cell = fieldRow.GetCell(i);
                string colName = cell == null ? string.Format("UnknowColumn{0}", i) : cell.ToString();
                // A repeated header name gets its index appended: a second "Qty" at index 4
                // becomes "Qty4". Every column is typed string.
                DataColumn column = schema.Columns.Add(schema.Columns[colName] != null ? string.Format("{0}{1}", colName, i) : colName, typeof(string));

                if (hasFieldName)
                {
                    // The caption row is the one after the field-name row. A missing row or cell
                    // falls back to the column name.
                    IRow captionCellRow = sheet.GetRow(dataRowStart);
                    if (captionCellRow == null)
                    {
                        column.Caption = column.ColumnName;
                    }
                    else
                    {
                        ICell cellCaption = captionCellRow.GetCell(i);
                        column.Caption = cellCaption == null ? column.ColumnName : cellCaption.ToString();
                    }
                }
            }
            return schema;
        }

        /// <summary>
        /// readSplitSheet is not consulted; a "name#n" sheet always pulls in all its sibling parts.
        /// </summary>
        /// <summary>
        /// The first sheet from its first row, at most maxRows rows.
        /// </summary>
        public static DataTable GetSheetData(string filePath, bool includeFieldNameRow, int maxRows)
        {
            // Reads the first sheet from row 0 with readSplitSheet false, passing maxRows to the
            // overload that stops by row index.
            return GetSheetData(filePath, 0, 0, includeFieldNameRow, false, maxRows);
        }

        public static DataTable GetSheetData(string filePath, int sheetIndex, int startRowIndex, bool hasFieldName, bool readSplitSheet)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Can't find file.", filePath);
            }
            using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook wb = GetWorkbook(filePath, fs);

                string sheetName = wb.GetSheetName(sheetIndex);
                Regex splitSheetNameTemp = new Regex(@"^\w+#\d+$", RegexOptions.IgnoreCase);
                List<ISheet> dataSheets = new List<ISheet>();

                // Part sheets are collected in workbook order and include the sheet at sheetIndex
                // itself. For example, "Orders#2" selects "Orders#1", "Orders#2" and so on, but
                // not "Orders" or "OrdersX#1".
                if (splitSheetNameTemp.IsMatch(sheetName))//如果有多个分表
                {
                    Regex splitSheetNameRule = new Regex(string.Format("^{0}#\\d+$", sheetName.Split('#')[0]));//如果有多个分表
                    for (int i = 0; i < wb.NumberOfSheets; i++)
                    {
                        ISheet sheet = wb.GetSheetAt(i);
                        if (splitSheetNameRule.IsMatch(sheet.SheetName))
                        {
                            dataSheets.Add(sheet);
                        }
                    }
                }
                else
                {
                    dataSheets.Add(wb.GetSheetAt(sheetIndex));
                }

                // Only the sheet at sheetIndex defines the columns. The other parts are read by
                // position against those columns, and their leading rows are skipped the same way.
                DataTable schema = GetSheetSchema(wb, sheetIndex, startRowIndex, hasFieldName);
                // A missing header row yields no columns, and the empty table is returned without
                // reading any data.
                if (schema == null || schema.Columns.Count == 0)
                {
                    return schema;
                }
                foreach (ISheet sheet in dataSheets)
                {
                    // With startRowIndex 0 and field names, row 0 holds names, row 1 holds
                    // captions, and data starts at row 2. Without field names, data starts at row
                    // 1.
                    int dataRowIndex = startRowIndex + 1; // +1 is empty row
                    if (hasFieldName)
                    {
                        dataRowIndex++;
                    }
                    // The end bound is LastRowNum, so rows after gaps of empty rows are read;
                    // null rows are skipped, not added as blanks.
                    for (int i = dataRowIndex; i <= sheet.LastRowNum; i++)
                    {
                        IRow dataRow = sheet.GetRow(i);
                        if (dataRow != null)
                        {
                            // AddNew puts the row in edit state through the view, and EndEdit
                            // commits it to the table. A present row whose cells are all missing
                            // still becomes an all-null row. Cells past the column count are
                            // ignored.
                            var newRow = schema.DefaultView.AddNew();
                            for (int j = 0; j < schema.Columns.Count; j++)
                            {
                                var dataCell = dataRow.GetCell(j);

                                if (dataCell != null)
                                {
                                    if (dataCell.CellType == CellType.Numeric)
                                    {
                                        // A date-formatted number becomes the DateTime's text in
                                        // the current culture. Any other number becomes its double
                                        // text, which keeps the string column type.
                                        if (DateUtil.IsCellDateFormatted(dataCell))
                                        {
                                            newRow[j] = dataCell.DateCellValue.ToString();//更精确时间可以转换为string类型的数据
                                        }
                                        else
                                        {
                                            newRow[j] = dataCell.NumericCellValue.ToString(); //ptype中的number char校验不符合，故改成string
                                        }
                                    }
                                    else
                                    {
                                        // Text, boolean, formula and other cells use the cell's
                                        // own ToString.
                                        newRow[j] = dataCell.ToString();
                                    }
                                }
                            }
                            newRow.EndEdit();
                        }
                    }
                }
                return schema;
            }
        }

        /// <summary>
        /// Works like the overload above, but stops once the row index passes maxRecord and reads
        /// formula cells by their numeric or cached text result. The bound is compared with the
        /// sheet row index, not a row count. With startRowIndex 0, field names and maxRecord 10,
        /// rows 2 to 10 of each part sheet are read.
        /// </summary>
        public static DataTable GetSheetData(string filePath, int sheetIndex, int startRowIndex, bool hasFieldName, bool readSplitSheet, int maxRecord)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Can't find file.", filePath);
            }
            using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook wb = GetWorkbook(filePath, fs);

                string sheetName = wb.GetSheetName(sheetIndex);
                Regex splitSheetNameTemp = new Regex(@"^\w+#\d+$", RegexOptions.IgnoreCase);
                List<ISheet> dataSheets = new List<ISheet>();

                if (splitSheetNameTemp.IsMatch(sheetName))//如果有多个分表
                {
                    Regex splitSheetNameRule = new Regex(string.Format("^{0}#\\d+$", sheetName.Split('#')[0]));//如果有多个分表
                    for (int i = 0; i < wb.NumberOfSheets; i++)
                    {
                        ISheet sheet = wb.GetSheetAt(i);
                        if (splitSheetNameRule.IsMatch(sheet.SheetName))
                        {
                            dataSheets.Add(sheet);
                        }
                    }
                }
                else
                {
                    dataSheets.Add(wb.GetSheetAt(sheetIndex));
                }

                DataTable schema = GetSheetSchema(wb, sheetIndex, startRowIndex, hasFieldName);
                if (schema == null || schema.Columns.Count == 0)
                {
                    return schema;
                }
                foreach (ISheet sheet in dataSheets)
                {
                    int dataRowIndex = startRowIndex + 1; // +1 is empty row
                    if (hasFieldName)
                    {
                        dataRowIndex++;
                    }
                    for (int i = dataRowIndex; i <= sheet.LastRowNum; i++)
                    {
                        // Checked per part sheet, so every part is read again from dataRowIndex up
                        // to the same bound.
                        if (i > maxRecord)
                        {
                            break;
                        }

                        IRow dataRow = sheet.GetRow(i);
                        if (dataRow != null)
                        {
                            var newRow = schema.DefaultView.AddNew();
                            for (int j = 0; j < schema.Columns.Count; j++)
                            {
                                var dataCell = dataRow.GetCell(j);
                                if (dataCell != null)
                                {
                                    if (dataCell.CellType == CellType.Formula)
                                    {
                                        try
                                        {
                                            // A formula that does not give a number throws here,
                                            // and its cached text result, or else the cell text,
                                            // is used instead.
                                            newRow[j] = dataCell.NumericCellValue;
                                        }
                                        catch
                                        {
                                            newRow[j] = dataCell.CachedFormulaResultType == CellType.String ? dataCell.StringCellValue : dataCell.ToString();
                                        }
                                    }
                                    else if (dataCell.CellType == CellType.Numeric)
                                    {
                                        // A numeric cell whose displayed text differs from the
                                        // plain number's text, such as a date-formatted one, is
                                        // read as a date. Otherwise the displayed text is kept, so
                                        // 12.5 stays "12.5".
                                        if (!object.Equals(dataCell.ToString(), dataCell.NumericCellValue.ToString()))
                                        {
                                            newRow[j] = dataCell.DateCellValue.ToString();//更精确时间可以转换为string类型的数据
                                        }
                                        else
                                        {
                                            newRow[j] = dataCell.ToString();
                                        }
                                    }
                                    else
                                    {
                                        newRow[j] = dataCell.ToString();
                                    }
                                }
                            }
                            newRow.EndEdit();
                        }
                    }
                }
                return schema;
            }
        }

        /// <summary>
        /// Writes a new .xls workbook with one sheet, replacing any file at filePath. The caption
        /// row is always written, after the optional field-name row. Data rows follow in the
        /// table's DefaultView order, so any sort or filter on that view applies.
        /// </summary>
        public static void ExportSheets(string filePath, string sheetName, DataTable exportTable, bool isExportFieldName, bool isExportData)
        {
            using (FileStream fs = File.Open(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                var workbook = new HSSFWorkbook();
                var sheet = workbook.CreateSheet(sheetName);
                int rowIndex = 0;
                IRow fieldNameRow = null;
                if (isExportFieldName)
                {
                    fieldNameRow = sheet.CreateRow(rowIndex++); //field name row
                }
                var captionRow = sheet.CreateRow(rowIndex++); //caption row
                int colIndex = 0;
                foreach (DataColumn column in exportTable.Columns)
                {
                    if (isExportFieldName && fieldNameRow != null)
                    {
                        fieldNameRow.CreateCell(colIndex).SetCellValue(column.ColumnName);
                    }
                    captionRow.CreateCell(colIndex++).SetCellValue(column.Caption);
                }
                if (isExportData)
                {
                    // One style and one format object serve every date cell in the workbook. The
                    // format is set to the same pattern each time.
                    var cellStyle = (HSSFCellStyle)workbook.CreateCellStyle();
                    var format = (HSSFDataFormat)workbook.CreateDataFormat();
                    foreach (DataRowView rowView in exportTable.DefaultView)
                    {
                        var row = sheet.CreateRow(rowIndex++);
                        colIndex = 0;
                        foreach (DataColumn column in exportTable.Columns)
                        {
                            var cell = row.CreateCell(colIndex++);

                            if (rowView[column.ColumnName] != DBNull.Value)
                            {
                                // int, float and double values go through their text and
                                // double.Parse to become numeric cells. Other numeric types, such
                                // as decimal or long, fall to the text branch.
                                if (column.DataType == typeof(int) || column.DataType == typeof(float) || column.DataType == typeof(double))
                                {
                                    cell.SetCellValue(double.Parse(rowView[column.ColumnName].ToString()));
                                }
                                else if (column.DataType == typeof(DateTime))
                                {
                                    // Width 3600 is in 1/256-character units, about 14 characters,
                                    // which is enough for the date.
                                    sheet.SetColumnWidth(colIndex - 1, 3600);
                                    cell.SetCellValue((DateTime)rowView[column.ColumnName]);
                                    cellStyle.DataFormat = format.GetFormat("yyyy-MM-dd");//两种日期格式自定义格式化
                                    cell.CellStyle = cellStyle;
                                }
                                else if (column.DataType == typeof(bool))
                                {
                                    // GetValue<bool> gives false when the value can't be
                                    // converted.
                                    cell.SetCellValue(rowView.GetValue<bool>(column.ColumnName));
                                }
                                else
                                {
                                    cell.SetCellValue(new HSSFRichTextString(rowView[column.ColumnName].ToString()));
                                }
                            }
                            else
                            {
                                // DBNull's text is empty, so null values of every column type
                                // become empty text cells.
                                cell.SetCellValue(new HSSFRichTextString(rowView[column.ColumnName].ToString()));//null date type will be convert to string empty
                            }
                        }
                    }
                }
                workbook.Write(fs);
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// Chooses the reader from the extension, ignoring case. Any failure, including the
        /// unknown-extension error thrown inside this try, is logged and replaced by one generic
        /// format error. Callers therefore never see the original exception type.
        /// </summary>
        private static IWorkbook GetWorkbook(string fileName, FileStream fileStream)
        {
            IWorkbook wb;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                if (string.Equals(fileInfo.Extension, ".xls", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    wb = new HSSFWorkbook(fileStream);
                }
                else if (string.Equals(fileInfo.Extension, ".xlsx", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    wb = new XSSFWorkbook(fileStream);
                }
                else
                {
                    throw new SelvirioException("未能识别格式");
                }
                return wb;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
                throw new SelvirioException("Excel文件格式错误");
            }
        }


    }
}

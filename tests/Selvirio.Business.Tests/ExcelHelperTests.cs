/*
 * Each test works in its own temp folder. The first test round-trips a DataTable through
 * ExportSheets and GetSheetData. The second shows that a .csv file is refused with
 * SelvirioException. The third builds an .xls directly with NPOI, leaving a gap in the header and
 * blank rows in the body, and reads it back.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using NUnit.Framework;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// ExcelHelper writes a table to an .xls sheet (field names, captions, rows) and reads it back.
    /// </summary>
    [TestFixture]
    public class ExcelHelperTests
    {
        private string folder;

        [SetUp]
        public void SetUp()
        {
            folder = Path.Combine(Path.GetTempPath(), "sb-excel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(folder, true);
        }

        [Test]
        public void SheetReadsBackWhatWasExported()
        {
            var table = new DataTable("Material");
            // Captions differ from column names, so the read-back shows whether captions travel
            // apart from field names.
            table.Columns.Add("FNumber", typeof(string)).Caption = "编码";
            table.Columns.Add("FQty", typeof(int)).Caption = "数量";
            table.Columns.Add("FNote", typeof(string)).Caption = "备注";
            table.Rows.Add("M01", 3, "first");
            table.Rows.Add("M02", 12, DBNull.Value);
            var file = Path.Combine(folder, "material.xls");

            // The sheet name "Material" is what comes back as the read table's TableName.
            ExcelHelper.ExportSheets(file, "Material", table, true, true);
            // The first sheet is read. The same argument list is used against the .csv file in the
            // refusal test.
            DataTable read = ExcelHelper.GetSheetData(file, 0, 0, true, false);

            Assert.AreEqual("Material", read.TableName);
            Assert.AreEqual(new[] { "FNumber", "FQty", "FNote" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName, read.Columns[2].ColumnName });
            Assert.AreEqual("数量", read.Columns["FQty"].Caption);
            Assert.AreEqual(2, read.Rows.Count);
            // Every value comes back as a string: the int 3 becomes "3", and the DBNull in the
            // second row becomes "".
            Assert.AreEqual(new object[] { "M01", "3", "first" }, read.Rows[0].ItemArray);
            Assert.AreEqual(new object[] { "M02", "12", "" }, read.Rows[1].ItemArray);
        }

        [Test]
        public void UnknownFileKindIsRefused()
        {
            var file = Path.Combine(folder, "material.csv");
            File.WriteAllText(file, "FNumber\nM01\n");
            Assert.Throws<Selvirio.Common.SelvirioException>(() => ExcelHelper.GetSheetData(file, 0, 0, true, false));
        }

        [Test]
        public void ColumnsAfterABlankHeaderCellAndRowsAfterBlankRowsAreRead()
        {
            var file = Path.Combine(folder, "gaps.xls");
            var workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = workbook.CreateSheet("Material");
            // The header has cells 0 and 2 only, so column 1 has no name. Rows 2 and 3 are never
            // created, so M02 sits after two blank rows.
            var header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("FNumber");
            header.CreateCell(2).SetCellValue("FNote");
            var first = sheet.CreateRow(1);
            first.CreateCell(0).SetCellValue("M01");
            first.CreateCell(2).SetCellValue("first");
            sheet.CreateRow(4).CreateCell(0).SetCellValue("M02");
            using (var stream = File.Create(file))
                workbook.Write(stream);

            // Unlike the round-trip read, the third argument here is false.
            DataTable read = ExcelHelper.GetSheetData(file, 0, 0, false, false);

            // The unnamed header cell at index 1 is named "UnknowColumn" plus its index.
            Assert.AreEqual(new[] { "FNumber", "UnknowColumn1", "FNote" }, read.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            // The blank rows 2 and 3 give no data rows, so the row at index 4 is read straight
            // after the first.
            Assert.AreEqual(new[] { "M01", "M02" }, read.Rows.Cast<DataRow>().Select(r => r["FNumber"]).ToArray());
            Assert.AreEqual("first", read.Rows[0]["FNote"]);
        }
    }
}

using System;
using System.Data;
using System.IO;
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
            table.Columns.Add("FNumber", typeof(string)).Caption = "编码";
            table.Columns.Add("FQty", typeof(int)).Caption = "数量";
            table.Columns.Add("FNote", typeof(string)).Caption = "备注";
            table.Rows.Add("M01", 3, "first");
            table.Rows.Add("M02", 12, DBNull.Value);
            var file = Path.Combine(folder, "material.xls");

            ExcelHelper.ExportSheets(file, "Material", table, true, true);
            DataTable read = ExcelHelper.GetSheetData(file, 0, 0, true, false);

            Assert.AreEqual("Material", read.TableName);
            Assert.AreEqual(new[] { "FNumber", "FQty", "FNote" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName, read.Columns[2].ColumnName });
            Assert.AreEqual("数量", read.Columns["FQty"].Caption);
            Assert.AreEqual(2, read.Rows.Count);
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
    }
}

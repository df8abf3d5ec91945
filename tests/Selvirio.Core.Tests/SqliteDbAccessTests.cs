/*
 * Tests DbAccess against a SQLite file in the temp folder with schema creation turned on, so
 * saving a DataTable creates the table or adds missing columns. One test saves through an
 * UpdateCollection holding a table and a statement, then re-saves an edited copy that has an extra
 * column. Another turns a filter with $in and $nin into a parameterized WHERE clause. A third
 * checks GO batch splitting and SqlParser.AddWhere on a grouped query. TearDown deletes the file
 * if it was created.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.Core.Tests
{
    [TestFixture]
    public class SqliteDbAccessTests
    {
        private string dbFile;
        private string connectionString;
        private DbAccess dbAccess;

        [SetUp]
        public void SetUp()
        {
            dbFile = Path.Combine(Path.GetTempPath(), "selvirio-core-" + Guid.NewGuid().ToString("N") + ".db3");
            connectionString = "Data Source=" + dbFile + ";";
            dbAccess = new DbAccess(new SqliteDbFactory()) { IsCreateOrUpdateSchema = true };
        }

        [TearDown]
        public void TearDown()
        {
            if (File.Exists(dbFile))
                File.Delete(dbFile);
        }

        /// <summary>
        /// Builds T_Item with a non-null int key and a 50-character name, and adds FQty only when
        /// asked. This lets the same table be saved first with a narrower schema and then with a
        /// wider one.
        /// </summary>
        private static DataTable ItemTable(bool withQty)
        {
            var table = new DataTable("T_Item");
            table.Columns.Add("FID", typeof(int)).AllowDBNull = false;
            table.Columns.Add("FName", typeof(string)).MaxLength = 50;
            if (withQty)
                table.Columns.Add("FQty", typeof(int));
            table.PrimaryKey = new[] { table.Columns["FID"] };
            return table;
        }

        [Test]
        public void SaveCreatesTheTableThenUpdatesRowsAndAddsColumns()
        {
            var table = ItemTable(false);
            table.Rows.Add(1, "a");
            table.Rows.Add(2, "b");
            var updates = new UpdateCollection();
            updates.Tables.Add(new TableInfo(table, "T_Item"));
            // The statement's effect is asserted after the save, so it runs once the table's rows
            // exist: it finds row 2 and renames it to b2.
            updates.ExecuteInfos.Add(new ExecuteInfo("update T_Item set FName=@name where FID=@id",
                new IgnoreCaseHashtable { { "name", "b2" }, { "id", 2 } }));
            dbAccess.SaveAndUpdate(connectionString, updates);

            var records = dbAccess.ExecuteDbRecords(connectionString, "select * from T_Item order by FID", new IgnoreCaseHashtable());
            Assert.AreEqual(2, records.Count);
            Assert.AreEqual("b2", records[1].GetString("fname"));

            // A loaded table edited and saved again; the schema now has one more column.
            var loaded = dbAccess.ExecuteTable(connectionString, "select * from T_Item", new IgnoreCaseHashtable());
            // Merging into the wider table keeps its FQty column. AcceptChanges marks the loaded
            // rows Unchanged, so only the edits below are saved.
            var changed = ItemTable(true);
            changed.Merge(loaded);
            changed.AcceptChanges();
            changed.Rows.Find(1)["FName"] = "a2";
            changed.Rows.Find(1)["FQty"] = 7;
            changed.Rows.Find(2).Delete();
            changed.Rows.Add(3, "c", 1);
            // This save must add FQty to the stored table, update row 1, delete row 2 and insert
            // row 3.
            dbAccess.SaveAndUpdate(connectionString, changed, "T_Item");

            var rows = dbAccess.ExecuteTable(connectionString, "select FID, FName, FQty from T_Item order by FID", new IgnoreCaseHashtable());
            Assert.AreEqual(2, rows.Rows.Count);
            Assert.AreEqual("a2", rows.Rows[0]["FName"]);
            Assert.AreEqual(7, Convert.ToInt32(rows.Rows[0]["FQty"]));
            Assert.AreEqual(3, Convert.ToInt32(rows.Rows[1]["FID"]));
            // A count of two confirms that row 2 was deleted rather than left in place.
            Assert.AreEqual(2L, Convert.ToInt64(dbAccess.ExecuteScalar(connectionString, "select count(*) from T_Item", new IgnoreCaseHashtable())));
        }

        [Test]
        public void BsonFilterWithInAndNinBecomesAParameterizedWhere()
        {
            var table = ItemTable(true);
            table.Rows.Add(1, "a", 1);
            table.Rows.Add(2, "b", 2);
            table.Rows.Add(3, "c", 3);
            table.Rows.Add(4, "d", 4);
            dbAccess.SaveAndUpdate(connectionString, table, "T_Item");

            var filter = new IgnoreCaseHashtable
            {
                { "FQty", new IgnoreCaseHashtable { { "$in", new[] { 1, 2, 3 } } } },
                { "FName", new IgnoreCaseHashtable { { "$nin", new[] { "b" } } } }
            };
            var where = filter.BsonFilterToWhere(new IgnoreCaseDictionary<string> { { "FName", "t.FName" } });

            // Each array element gets its own parameter: the first keeps the column name, and the
            // next ones get 0 and 1 appended. The mapping replaces FName with t.FName in the SQL
            // text but not in the parameter names.
            Assert.AreEqual("(FQty in (@FQty,@FQty0,@FQty1)) and (t.FName not in (@FName))", where.WhereStr);
            Assert.AreEqual(new object[] { 1, 2, 3, "b" }, new[] { where.Params["FQty"], where.Params["FQty0"], where.Params["FQty1"], where.Params["FName"] });
            var found = dbAccess.ExecuteDbRecords(connectionString, "select t.FID from T_Item t where " + where.WhereStr + " order by t.FID", where.Params);
            // Qty in 1, 2 or 3, combined with a name other than b, leaves rows 1 and 3.
            Assert.AreEqual(new[] { 1, 3 }, new[] { Convert.ToInt32(found[0]["FID"]), Convert.ToInt32(found[1]["FID"]) });
            Assert.AreEqual(2, found.Count);

            // An empty $in matches nothing; an empty $nin excludes nothing.
            var none = new IgnoreCaseHashtable { { "FQty", new IgnoreCaseHashtable { { "$in", new int[0] } } } }.BsonFilterToWhere(null);
            Assert.AreEqual(0, dbAccess.ExecuteDbRecords(connectionString, "select FID from T_Item where " + none.WhereStr, none.Params).Count);
            var all = new IgnoreCaseHashtable { { "FQty", new IgnoreCaseHashtable { { "$nin", new int[0] } } }, { "FID", new IgnoreCaseHashtable { { "$gt", 0 } } } }.BsonFilterToWhere(null);
            // With the empty $nin excluding nothing, FID greater than 0 matches all four rows.
            Assert.AreEqual(4, dbAccess.ExecuteDbRecords(connectionString, "select FID from T_Item where " + all.WhereStr, all.Params).Count);
        }

        [Test]
        public void ScriptsSplitOnlyAtGoAndKeepTheirFilterBeforeGroupBy()
        {
            var table = ItemTable(true);
            table.Rows.Add(1, "a", 1);
            table.Rows.Add(2, "a", 2);
            table.Rows.Add(3, "b", 3);
            dbAccess.SaveAndUpdate(connectionString, table, "T_Item");

            // A name that starts with GO is no batch separator; a GO line is.
            Assert.AreEqual(6L, Convert.ToInt64(dbAccess.ExecuteScalar(connectionString, "select sum(FQty) as GOODS from T_Item", new IgnoreCaseHashtable())));
            // The GO line splits the script into two batches, and the scalar comes from the last
            // batch: a count of 3.
            Assert.AreEqual(3L, Convert.ToInt64(dbAccess.ExecuteScalar(connectionString, "select 1\r\nGO\r\nselect count(*) from T_Item", new IgnoreCaseHashtable())));

            // The script's WHERE stays ahead of its GROUP BY, and an added condition joins it.
            var parser = new SqlParser("SELECT FName, sum(FQty) AS FTotal FROM T_Item WHERE FQty > 1 GROUP BY FName");
            parser.AddWhere("FID < 3");
            // FQty > 1 together with FID < 3 leaves only row 2, so the result is name a with a
            // total of 2.
            var rows = dbAccess.ExecuteTable(connectionString, parser.CurrentSql, new IgnoreCaseHashtable());
            Assert.AreEqual(1, rows.Rows.Count);
            Assert.AreEqual("a", rows.Rows[0]["FName"]);
            Assert.AreEqual(2, Convert.ToInt32(rows.Rows[0]["FTotal"]));
        }
    }
}

/*
 * Opens a SingleDbAccess over a SQLite file in a fresh temp folder and runs one round trip:
 * create, a parameterised insert, single-record and table reads, then one SaveAndUpdate carrying
 * both changed DataTable rows and a raw UPDATE. The final reads check that both kinds of change
 * were applied.
 */
using System;
using System.Data;
using System.IO;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using ExecuteInfo = Selvirio.Data.ExecuteInfo;
using UpdateCollection = Selvirio.Data.UpdateCollection;

namespace Furious.Core.Tests
{
    [TestFixture]
    public class DbAccessTests
    {
        private string directory;

        [SetUp]
        public void CreateDirectory()
        {
            directory = Path.Combine(Path.GetTempPath(), "furious-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
        }

        [TearDown]
        public void RemoveDirectory()
        {
            // A delete that fails with IOException leaves the folder behind instead of failing the
            // test.
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }

        [Test]
        public void ExecutesReadsAndSavesThroughUpdateCollection()
        {
            // As 028 ApplicationRun joins it: one SingleDbAccess over the SQLite factory.
            ISingleDbAccess access = new SingleDbAccess(
                string.Format("Data Source={0}", Path.Combine(directory, "OfflineData.db")),
                new DbAccess(new SqliteDbFactory()));

            access.ExecuteNonQuery("CREATE TABLE Item (FID INTEGER PRIMARY KEY, FName TEXT, FQty INTEGER)", new IgnoreCaseHashtable());
            var values = new IgnoreCaseHashtable { { "@id", 1 }, { "@name", "bolt" }, { "@qty", 5 } };
            access.ExecuteNonQuery("INSERT INTO Item (FID, FName, FQty) VALUES (@id, @name, @qty)", values);

            var record = access.ExecuteDbRecord("SELECT FName, FQty FROM Item WHERE FID = @id", new IgnoreCaseHashtable { { "@id", 1 } });
            // The column names are given in other cases than in the SELECT, so the record lookups
            // are expected to ignore case.
            Assert.That(record.GetString("fname"), Is.EqualTo("bolt"));
            Assert.That(record.GetValue<int>("FQTY"), Is.EqualTo(5));

            DataTable table = access.ExecuteTable("SELECT * FROM Item", new IgnoreCaseHashtable());
            // Row FID 1 is now modified and row FID 2 added, so GetChanges holds exactly these two
            // rows: an update to quantity 7 and an insert of (2, "nut", 9).
            table.Rows[0]["FQty"] = 7;
            table.Rows.Add(2, "nut", 9);
            var updates = new UpdateCollection();
            updates.Tables.Add(new TableInfo(table.GetChanges(), "Item"));
            // This UPDATE targets FID 2, which exists only once the table's insert is saved. The
            // expected "hex nut" therefore requires the table changes to be applied before the
            // ExecuteInfos; run first, the update would match no row and FName would stay "nut".
            updates.ExecuteInfos.Add(new ExecuteInfo("UPDATE Item SET FName = @name WHERE FID = @id",
                new IgnoreCaseHashtable { { "@id", 2 }, { "@name", "hex nut" } }));
            access.SaveAndUpdate(updates);

            var records = access.ExecuteDbRecords("SELECT FID, FName, FQty FROM Item ORDER BY FID", new IgnoreCaseHashtable());
            Assert.That(records.Count, Is.EqualTo(2));
            // Quantity 7 comes from the modified row; row 1's quantity 9 comes from the inserted
            // row, and its name from the later UPDATE.
            Assert.That(records[0].GetValue<int>("FQty"), Is.EqualTo(7));
            Assert.That(records[1].GetString("FName"), Is.EqualTo("hex nut"));
            Assert.That(records[1].GetValue<int>("FQty"), Is.EqualTo(9));
        }
    }
}

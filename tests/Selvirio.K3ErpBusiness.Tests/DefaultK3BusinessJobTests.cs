/*
 * Drives DefaultK3Business against a SQLite file that the fixture creates. The file is reached
 * through DbAccess with SqlServerDbFactory, so the SQL Server text the business class sends is
 * rewritten for SQLite. One-time setup creates the package, package entry, barcode, count backup
 * and instance tables. It then registers the database, the ERP adapter and the "MsSqlDbAccess"
 * access in a Unity container, installed as Global.Instance.ContainerAdapter before any test runs.
 * Tests seed barcodes through erpDb, call CreateOrUpdatePackage or UpdatePyhscial, and query the
 * rows directly. All tests share one database, so each uses its own barcode strings and fresh
 * GUIDs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Furious;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Business.Terminals;

namespace Selvirio.K3ErpBusiness.Tests
{
    /// <summary>
    /// DefaultK3Business over an ERP database the fixture creates in SQLite, reached the way the
    /// server reaches it: the account from IErpAdapter (032's plug-in over the ERP stand-in), the access from IDbAccess "MsSqlDbAccess".
    /// </summary>
    [TestFixture]
    public class DefaultK3BusinessJobTests
    {
        private const string Account = "K3-01";
        private string dbFile;
        private ISingleDbAccess erpDb;

        [OneTimeSetUp]
        public void CreateErpDatabase()
        {
            // The account's database is the one App.config's KDLogin.Account.1 names under |DataDirectory|.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "k3erp-" + Guid.NewGuid().ToString("N"))).FullName;
            // The folder has a GUID name, so each fixture run starts with an empty database file.
            // DataDirectory must be set before any connection string that names |DataDirectory| is
            // opened.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            dbFile = Path.Combine(folder, "k3erp.db3");
            // The factory's commands rewrite their text each time it is set. This same dbAccess is
            // registered below as "MsSqlDbAccess", so the business class and the test queries
            // share one rewriting access.
            IDbAccess dbAccess = new DbAccess(new ErpSqlServer.SqlServerDbFactory());
            erpDb = new SingleDbAccess("Data Source=" + dbFile, dbAccess);
            erpDb.ExecuteNonQuery("create table T_MELNOMEX_PACKAGE (FRowId GUID primary key, FBarcode varchar(80))");
            // Entries join the two sides of a package. FParentId points at the package's FRowId,
            // and FBarcodeId points at a T_MELNOMEX_BARCODE row.
            erpDb.ExecuteNonQuery("create table T_MELNOMEX_PACKAGEENTRY (FRowId GUID primary key, FParentId GUID, FBarcodeId GUID, FQty float, FAuxQty float)");
            erpDb.ExecuteNonQuery("create table T_MELNOMEX_BARCODE (FRowId GUID primary key, FBarcode varchar(80), FQty float, FAuxQty float, FItemID int)");
            // Count sheet backup rows, keyed by FInterID (the sheet) and FItemID. Only the count
            // test fills and clears this table.
            erpDb.ExecuteNonQuery("create table ICInvBackup (FInterID int, FItemID int, FStockID int, FStockPlaceID int)");

            var container = new Unity.UnityContainer();
            // 032's plug-in lists the ERP stand-in's accounts that the MELNOMEX database's T_ErpInstance holds.
            erpDb.ExecuteNonQuery("create table T_ErpInstance (FNumber varchar(80)); insert into T_ErpInstance (FNumber) values ('K3-01')");
            // The same erpDb is registered as "MELNOMEX" and also holds T_ErpInstance. The account
            // list and the account's own tables therefore live in one file.
            container.RegisterInstance<ISingleDbAccess>("MELNOMEX", erpDb);
            container.RegisterInstance<IErpAdapter>(new Selvirio.ErpService.ErpAdapterPlugin());
            container.RegisterInstance<IDbAccess>("MsSqlDbAccess", dbAccess);
            Global.Instance.ContainerAdapter = new UnityContainerAdapter(container);
        }

        [OneTimeTearDown]
        public void DeleteErpDatabase()
        {
            // dbFile's directory is the GUID folder made in setup. The recursive delete removes
            // the database file together with the folder.
            Directory.Delete(Path.GetDirectoryName(dbFile), true);
        }

        /// <summary>
        /// Every read builds a new auth info that carries only the account number. That number is
        /// the one row inserted into T_ErpInstance.
        /// </summary>
        private static SelvirioAuthInfo Auth
        {
            get { return new SelvirioAuthInfo { ErpAccountNumber = Account }; }
        }

        private Guid AddBarcode(string barcode)
        {
            var id = Guid.NewGuid();
            // Each seeded barcode gets FQty and FAuxQty of 1 and a null FItemID. Only the count
            // test sets FItemID afterwards.
            erpDb.ExecuteNonQuery("insert into T_MELNOMEX_BARCODE (FRowId, FBarcode, FQty, FAuxQty) values (@FRowId, @FBarcode, 1, 1)",
                new IgnoreCaseHashtable { { "@FRowId", id }, { "@FBarcode", barcode } });
            return id;
        }

        /// <summary>
        /// An entry as the packing form sends it: the barcode row itself, FRowId being the barcode's id.
        /// </summary>
        private static IgnoreCaseHashtable Entry(Guid barcodeId, double qty)
        {
            return new IgnoreCaseHashtable { { "FRowId", barcodeId }, { "FIsPackage", false }, { "FQty", qty }, { "FAuxQty", qty } };
        }

        private static IgnoreCaseHashtable Package(Guid packageId, string barcode)
        {
            return new IgnoreCaseHashtable { { "FRowId", packageId }, { "FBarcode", barcode } };
        }

        /// <summary>
        /// Returns the barcode ids linked to a package in no set order, which is why the tests
        /// compare the result with AreEquivalent.
        /// </summary>
        private List<Guid> PackedBarcodeIds(Guid packageId)
        {
            return erpDb.ExecuteDbRecords("select FBarcodeId from T_MELNOMEX_PACKAGEENTRY where FParentId = @FParentId",
                    new IgnoreCaseHashtable { { "@FParentId", packageId } })
                .Select(r => (Guid)r["FBarcodeId"]).ToList();
        }

        [Test]
        public void CreatesPackageWithItsEntries()
        {
            Guid a = AddBarcode("C-A"), b = AddBarcode("C-B");
            var packageId = Guid.NewGuid();

            new DefaultK3Business().CreateOrUpdatePackage(Auth, Package(packageId, "BOX-C"),
                new List<IgnoreCaseHashtable> { Entry(a, 2), Entry(b, 3) });

            Assert.AreEqual("BOX-C", erpDb.ExecuteScalar("select FBarcode from T_MELNOMEX_PACKAGE where FRowId = @FRowId",
                new IgnoreCaseHashtable { { "@FRowId", packageId } }));
            // Both barcodes end up linked to the new package id, one entry each.
            CollectionAssert.AreEquivalent(new[] { a, b }, PackedBarcodeIds(packageId));
        }

        [Test]
        public void UpdateKeepsListedEntriesDropsMissingAndAddsNew()
        {
            Guid a = AddBarcode("U-A"), b = AddBarcode("U-B"), c = AddBarcode("U-C");
            var packageId = Guid.NewGuid();
            var k3 = new DefaultK3Business();
            k3.CreateOrUpdatePackage(Auth, Package(packageId, "BOX-U"), new List<IgnoreCaseHashtable> { Entry(a, 1), Entry(b, 1) });
            // b's entry row id is taken before the second save. If the same id is still there
            // afterwards, b's row was kept in place rather than deleted and inserted again.
            object keptEntryId = erpDb.ExecuteScalar("select FRowId from T_MELNOMEX_PACKAGEENTRY where FBarcodeId = @Id",
                new IgnoreCaseHashtable { { "@Id", b } });

            k3.CreateOrUpdatePackage(Auth, Package(packageId, "BOX-U"), new List<IgnoreCaseHashtable> { Entry(b, 1), Entry(c, 1) });

            // The second save lists b and c. So a's entry must be gone, c's added, and b's left.
            CollectionAssert.AreEquivalent(new[] { b, c }, PackedBarcodeIds(packageId));
            Assert.AreEqual(keptEntryId, erpDb.ExecuteScalar("select FRowId from T_MELNOMEX_PACKAGEENTRY where FBarcodeId = @Id",
                new IgnoreCaseHashtable { { "@Id", b } }));
        }

        [Test]
        public void BarcodeAlreadyInAnotherPackageRejectsTheWholeSave()
        {
            Guid a = AddBarcode("R-A"), b = AddBarcode("R-B");
            var k3 = new DefaultK3Business();
            k3.CreateOrUpdatePackage(Auth, Package(Guid.NewGuid(), "BOX-R1"), new List<IgnoreCaseHashtable> { Entry(a, 1) });
            var secondId = Guid.NewGuid();

            // a is listed after b. The save fails on a after b could already have been written, so
            // the checks below prove that nothing of the second save persisted.
            var ex = Assert.Throws<Exception>(() => k3.CreateOrUpdatePackage(Auth, Package(secondId, "BOX-R2"),
                new List<IgnoreCaseHashtable> { Entry(b, 1), Entry(a, 1) }));

            // The error message must name both the barcode that is already packed and the package
            // that holds it.
            StringAssert.Contains("R-A", ex.Message);
            StringAssert.Contains("BOX-R1", ex.Message);
            Assert.IsEmpty(PackedBarcodeIds(secondId));
            // Convert.ToInt64 keeps this comparison independent of the numeric type the provider
            // returns for count(1).
            Assert.AreEqual(0L, Convert.ToInt64(erpDb.ExecuteScalar("select count(1) from T_MELNOMEX_PACKAGE where FRowId = @FRowId",
                new IgnoreCaseHashtable { { "@FRowId", secondId } })));
        }

        [Test]
        public void CountUpdateClearsTheBackupRowsOfTheCountedItemsOnly()
        {
            // Barcode P-A is given item 5. Sheet 9 then gets backup rows for item 5 and item 6.
            erpDb.ExecuteNonQuery("update T_MELNOMEX_BARCODE set FItemID = 5 where FRowId = @FRowId", new IgnoreCaseHashtable { { "@FRowId", AddBarcode("P-A") } });
            erpDb.ExecuteNonQuery("insert into ICInvBackup (FInterID, FItemID) values (9, 5); insert into ICInvBackup (FInterID, FItemID) values (9, 6)");

            // ClearStatus 1: the counted item's rows of the count sheet are cleared.
            new DefaultK3Business().UpdatePyhscial(Auth, new IgnoreCaseHashtable { { "ClearStatus", 1 }, { "FID", 9 } },
                new List<IgnoreCaseHashtable> { new IgnoreCaseHashtable { { "Barcodes", new List<string> { "P-A" } }, { "FStockID", 1 }, { "FSPID", 0 } } });

            // Only item 6's row is left on sheet 9. Item 5, the item of the counted barcode P-A,
            // is cleared, and the other item is not touched.
            Assert.AreEqual(new[] { 6L }, erpDb.ExecuteDbRecords("select FItemID from ICInvBackup where FInterID = 9").Select(r => Convert.ToInt64(r["FItemID"])));
        }
    }
}

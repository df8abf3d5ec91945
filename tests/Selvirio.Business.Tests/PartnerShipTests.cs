/*
 * Tests PartnerShip against a SQLite account-list file. One-time setup writes
 * configs/GlobalSettings.properties with AccountListConnstr pointing at that file and starts a
 * ServerHost that registers a SQLite DbAccess. It then creates the account-list schema through a
 * separate SingleDbAccess on the same file. Tests insert domains and relationship rows directly,
 * call PartnerShip, and read FIsFreezing back through Frozen. Fixture state is shared across
 * tests, so each test uses its own domain numbers to keep its rows apart.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Selvirio.Application;
using Selvirio.Common;
using Selvirio.Data;
using Unity;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// PartnerShip (the LabelCloud server's IPartnerShip) over the account-list database that
    /// configs/GlobalSettings.properties names (AccountListConnstr).
    /// </summary>
    [TestFixture]
    public class PartnerShipTests
    {
        /// <summary>
        /// The folder is static and unique per run, so both one-time methods reach the same path.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "sb-partner-" + Guid.NewGuid().ToString("N"));
        private static readonly string SettingsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configs");
        private ServerHost host;
        private ISingleDbAccess accountList;

        /// <summary>The server's host: the container with the database access the settings' connection strings use.</summary>
        private class ServerHost : AppHostBase
        {
            /// <summary>
            /// Registering a SQLite-backed IDbAccess gives the settings' connection strings a
            /// factory to run on.
            /// </summary>
            protected override void InitializeComponent()
            {
                Global.Instance.Container.RegisterInstance<IDbAccess>(new DbAccess(new SqliteDbFactory()));
            }

            protected override void InitializeComponentProxy()
            {
            }
        }

        [OneTimeSetUp]
        public void StartServer()
        {
            Directory.CreateDirectory(Folder);
            Directory.CreateDirectory(SettingsFolder);
            var connstr = string.Format("Data Source={0};BinaryGUID=False;", Path.Combine(Folder, "accountlist.db3"));
            // The settings file is in place before the host starts and before any PartnerShip
            // call.
            File.WriteAllText(Path.Combine(SettingsFolder, "GlobalSettings.properties"), "AccountListConnstr=" + connstr + "\n");
            host = new ServerHost();
            host.Start();
            accountList = new SingleDbAccess(connstr, new DbAccess(new SqliteDbFactory()));
            // The schema is created only after the host is up, through a separate access object on
            // the same database file.
            accountList.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "AccountList.sqlite.sql")));
        }

        [OneTimeTearDown]
        public void StopServer()
        {
            host.Stop();
            // The settings file is removed so it does not outlive the fixture in the output
            // folder. The collect and wait give open connections a chance to let go of the
            // database file, and a failing delete is ignored.
            File.Delete(Path.Combine(SettingsFolder, "GlobalSettings.properties"));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        private Guid AddDomain(string number)
        {
            // FName repeats the number, since only FNumber is used for lookups.
            var id = Guid.NewGuid();
            accountList.ExecuteNonQuery("Insert Into T_Domains (FRowID, FNumber, FName) Values (@id, @number, @number)",
                new IgnoreCaseHashtable { { "@id", id.ToString() }, { "@number", number } });
            return id;
        }

        private void Relate(Guid owner, Guid partner, int partnerType)
        {
            // Each relationship row goes one way, from owner to partner, and starts unfrozen.
            accountList.ExecuteNonQuery("Insert Into T_DomainRelationship (FRowID, FOwnerID, FPartnerID, FIsFreezing, FPartnerType, FCreateTime) Values (@id, @owner, @partner, 0, @type, @time)",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() }, { "@owner", owner.ToString() }, { "@partner", partner.ToString() }, { "@type", partnerType }, { "@time", DateTime.Now } });
        }

        /// <summary>
        /// Returns FIsFreezing for every relationship row whose owner domain has the given number,
        /// one entry per row. A domain owning one relationship gives a one-element array.
        /// </summary>
        private bool[] Frozen(string owner)
        {
            DataTable rows = accountList.ExecuteTable("Select dr.FIsFreezing From T_DomainRelationship dr Inner Join T_Domains d On d.FRowID = dr.FOwnerID Where d.FNumber = @number",
                new IgnoreCaseHashtable { { "@number", owner } });
            var result = new bool[rows.Rows.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Convert.ToBoolean(rows.Rows[i][0]);
            }
            return result;
        }

        [Test]
        public void FreezingAPartnershipFreezesBothSidesUntilUnfrozen()
        {
            var client = AddDomain("C100");
            var supplier = AddDomain("S100");
            // Two rows are made, one per side: C100 owns S100 as a Supplier, and S100 owns C100 as
            // a Client.
            Relate(client, supplier, (int)PartnerType.Supplier);
            Relate(supplier, client, (int)PartnerType.Client);
            IPartnerShip partnerShip = new PartnerShip();

            Assert.IsTrue(partnerShip.CheckPartnerShip("C100", "S100"));
            // The S100 row marks C100 as a Client, not a Supplier, so the check in this direction
            // fails.
            Assert.IsFalse(partnerShip.CheckPartnerShip("S100", "C100"), "the supplier is not the client's client");

            partnerShip.FreezingShip("C100", "S100");
            // Freezing from the client side also sets the supplier's row.
            Assert.AreEqual(new[] { true }, Frozen("C100"));
            Assert.AreEqual(new[] { true }, Frozen("S100"));

            partnerShip.UnFreezingShip("C100", "S100");
            Assert.AreEqual(new[] { false }, Frozen("C100"));
            Assert.AreEqual(new[] { false }, Frozen("S100"));
        }

        [Test]
        public void DomainsWithoutAPartnershipAreLeftAlone()
        {
            var client = AddDomain("C200");
            var other = AddDomain("S200");
            // Only S200 owns a row, and it points at C200 as a Client; C200 owns no row toward
            // S200.
            Relate(other, client, (int)PartnerType.Client);
            IPartnerShip partnerShip = new PartnerShip();

            partnerShip.FreezingShip("C200", "S200");

            // The lone S200 row stays unfrozen.
            Assert.AreEqual(new[] { false }, Frozen("S200"));
        }
    }
}

/*
 * Tests that SystemParameterManager writes parameters to a config file in a temporary ConfigDb
 * folder and that a second instance reads them back from that file. SetUp seeds a T_Functional row
 * for the Barcode key and registers the database in FuriousHost's container before any manager is
 * built, because the saved file takes that section's description from the database. TearDown
 * disposes the ConfigDb.
 */
using System;
using System.IO;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Business.SystemParameter;
using Unity;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// SystemParameterManager keeps the server's system parameters in a SystemParameters.config file.
    /// </summary>
    [TestFixture]
    public class SystemParameterManagerTests
    {
        private ConfigDb dbs;
        private string configFile;

        [SetUp]
        public void SetUp()
        {
            dbs = new ConfigDb();
            var db = dbs.CreateConfig();
            // The row links function key Barcode to the FChsName value that the saved file must
            // carry as that section's Description. A fresh Guid gives each run its own FRowID.
            ConfigDb.Insert(db, "T_Functional", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FKey", "Barcode" }, { "FChsName", "条码管理" } });
            FuriousHost.Container.RegisterInstance<ISingleDbAccess>(db);
            configFile = Path.Combine(dbs.Folder, "SystemParameters.config");
        }

        [TearDown]
        public void TearDown()
        {
            dbs.Dispose();
        }

        [Test]
        public void SavedValuesAreReadBackFromTheFile()
        {
            ISystemParameterManager writer = new SystemParameterManager(configFile);
            writer.SaveSystemConfig("Barcode", "MaxCount", 25);
            // A null section is accepted, and it is read back with null as well.
            writer.SaveSystemConfig(null, "UseOffline", true);

            Assert.IsTrue(File.Exists(configFile));
            // A new instance has nothing in memory, so these reads must come from the file on
            // disk.
            ISystemParameterManager reader = new SystemParameterManager(configFile);
            Assert.AreEqual(25, reader.GetSystemConfig("Barcode", "MaxCount"));
            Assert.AreEqual(true, reader.GetSystemConfig(null, "UseOffline"));
            // A key that was never saved yields null rather than throwing.
            Assert.IsNull(reader.GetSystemConfig("Barcode", "Missing"));
            StringAssert.Contains("Description=\"条码管理\"", File.ReadAllText(configFile), "the function's local name describes its section");
        }

        [Test]
        public void ValueOfAnotherTypeIsConvertedToTheStoredType()
        {
            ISystemParameterManager manager = new SystemParameterManager(configFile);
            manager.SaveSystemConfig("Barcode", "MaxCount", 25);
            // This save passes a string. The entry keeps its stored int type, so "40" is converted
            // and read back as the int 40.
            manager.SaveSystemConfig("Barcode", "MaxCount", "40");

            Assert.AreEqual(40, manager.GetSystemConfig("Barcode", "MaxCount"));
            // A string that cannot become an int makes the save fail.
            Assert.Catch(() => manager.SaveSystemConfig("Barcode", "MaxCount", "many"));
        }
    }
}

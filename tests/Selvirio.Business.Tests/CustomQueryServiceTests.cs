/*
 * Checks the query setting CustomQueryService builds for one function and account. SetUp seeds two
 * ERPs, account A01 of the first, a source table with columns owned by both ERPs, a logical table
 * with two logical columns, and a setting with two query columns. The database is then registered
 * as the default ISingleDbAccess in the shared FuriousHost container. The service is created
 * without arguments and asked for the setting of functionalId under "A01".
 */
using System;
using System.Linq;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Unity;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// CustomQueryService (033's ICustomQueryService) builds a query setting from the metadata of the
    /// configuration database: a logical table over an ERP source table, seen through the account's owner chain.
    /// </summary>
    [TestFixture]
    public class CustomQueryServiceTests
    {
        private ConfigDb dbs;
        private readonly Guid functionalId = Guid.NewGuid();
        private readonly Guid numberColumn = Guid.NewGuid(), nameColumn = Guid.NewGuid();

        [SetUp]
        public void SetUp()
        {
            dbs = new ConfigDb();
            var db = dbs.CreateConfig();
            // Account A01 belongs to erp. otherErp exists only so it can own metadata that must
            // stay out of the result.
            Guid erp = Guid.NewGuid(), otherErp = Guid.NewGuid(), instance = Guid.NewGuid();
            Guid sourceTable = Guid.NewGuid(), sourceNumber = Guid.NewGuid(), sourceName = Guid.NewGuid(), logicalTable = Guid.NewGuid();
            Guid setting = Guid.NewGuid();
            ConfigDb.Insert(db, "T_Erp", new IgnoreCaseHashtable { { "FRowID", erp }, { "FName", "K3" } });
            ConfigDb.Insert(db, "T_Erp", new IgnoreCaseHashtable { { "FRowID", otherErp }, { "FName", "U8" } });
            ConfigDb.Insert(db, "T_ErpInstance", new IgnoreCaseHashtable { { "FRowID", instance }, { "FErpID", erp }, { "FNumber", "A01" } });

            ConfigDb.Insert(db, "T_Metadata_SourceTable", new IgnoreCaseHashtable { { "FRowID", sourceTable }, { "FOwnerID", erp }, { "FTableName", "t_ICItem" }, { "FChsName", "物料" }, { "FOrder", 1 } });
            ConfigDb.Insert(db, "T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", sourceNumber }, { "FOwnerID", erp }, { "FTableID", sourceTable }, { "FColumnName", "FNumber" }, { "FOrder", 1 } });
            ConfigDb.Insert(db, "T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", sourceName }, { "FOwnerID", erp }, { "FTableID", sourceTable }, { "FColumnName", "FName" }, { "FOrder", 2 } });
            // a column of another ERP's metadata is not part of this account's source
            ConfigDb.Insert(db, "T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FOwnerID", otherErp }, { "FTableID", sourceTable }, { "FColumnName", "cInvCode" }, { "FOrder", 3 } });

            ConfigDb.Insert(db, "T_Metadata_LogicalTable", new IgnoreCaseHashtable { { "FRowID", logicalTable }, { "FOwnerID", erp }, { "FPrimaryTableID", sourceTable }, { "FAlias", "Material" }, { "FChsName", "物料" } });
            // Each logical column links to one source column through FLinkColumnID, and the alias
            // it carries is what the assertions compare.
            ConfigDb.Insert(db, "T_Metadata_LogicalColumn", new IgnoreCaseHashtable { { "FRowID", numberColumn }, { "FOwnerID", erp }, { "FLogicalTableID", logicalTable }, { "FLinkColumnID", sourceNumber }, { "FAlias", "Number" }, { "FChsName", "编码" }, { "FOrder", 1 } });
            ConfigDb.Insert(db, "T_Metadata_LogicalColumn", new IgnoreCaseHashtable { { "FRowID", nameColumn }, { "FOwnerID", erp }, { "FLogicalTableID", logicalTable }, { "FLinkColumnID", sourceName }, { "FAlias", "Name" }, { "FChsName", "名称" }, { "FOrder", 2 } });

            // The setting links functionalId to the logical table as its query source.
            ConfigDb.Insert(db, "T_CustomQuerySetting", new IgnoreCaseHashtable { { "FRowID", setting }, { "FFunctionalID", functionalId }, { "FQuerySourceID", logicalTable } });
            // Number has FOrder 2 and is both displayed and searchable; Name has FOrder 1 and is
            // displayed only. So the grid order is Name then Number, and the only search column is
            // Number.
            ConfigDb.Insert(db, "T_CustomQueryColumns", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FSettingID", setting }, { "FLinkColumnID", numberColumn }, { "FIsDisplayColumn", true }, { "FIsQueryColumn", true }, { "FOrder", 2 }, { "FChsName", "编码" } });
            ConfigDb.Insert(db, "T_CustomQueryColumns", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FSettingID", setting }, { "FLinkColumnID", nameColumn }, { "FIsDisplayColumn", true }, { "FIsQueryColumn", false }, { "FOrder", 1 }, { "FChsName", "名称" } });

            FuriousHost.Container.RegisterInstance<ISingleDbAccess>(db);
        }

        [TearDown]
        public void TearDown()
        {
            dbs.Dispose();
        }

        [Test]
        public void SettingListsGridAndSearchColumnsInOrder()
        {
            ICustomQueryService service = new CustomQueryService();

            var setting = service.GetCustomQuerySetting(functionalId, "A01");

            Assert.AreEqual(new[] { "Name", "Number" }, setting.QueryInGridColumns.Select(c => c.Alias).ToArray());
            Assert.AreEqual(new[] { "Number" }, setting.QuerySearchColumns.Select(c => c.Alias).ToArray());
            // The first PrimarySource is the logical table and the second is the source table
            // beneath it.
            var source = setting.QuerySource.PrimarySource.PrimarySource;
            Assert.AreEqual(2, source.Columns.Count, "only the account's own ERP metadata is read");
        }
    }
}

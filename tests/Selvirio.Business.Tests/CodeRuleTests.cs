/*
 * Exercises code-rule generation through BarcodeService. SetUp builds one rule of four entries and
 * a mapping that stores into FBarcode, plus an "A01" account database holding a T_Barcode table.
 * Both databases go into a Unity container: the unnamed registration is the configuration database
 * and the one named "A01" is the account. Create marks a record with "__FBarcode" set to the
 * mapping id, then asks the service for a code. The tests check the joined barcode, the saved row,
 * per-material sequences, how mappings are grouped, and refusal when the variable value is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Business.CodeRule;
using Unity;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// Code rules through BarcodeService as 033 registers it: the rule and mapping come from the
    /// configuration database, the sequence counter and the labelled record live in the ERP account database.
    /// </summary>
    [TestFixture]
    public class CodeRuleTests
    {
        private ConfigDb dbs;
        private ISingleDbAccess accountDb;
        private BarcodeService service;
        /// <summary>
        /// The same id serves as the mapping row's key, as the value under "__FBarcode" in each
        /// record, and inside the stored FBarcodeRuleID.
        /// </summary>
        private readonly Guid mappingId = Guid.NewGuid();
        private readonly Guid codeInstanceId = Guid.NewGuid();

        [SetUp]
        public void SetUp()
        {
            dbs = new ConfigDb();
            var configDb = dbs.CreateConfig();
            // The extra T_Barcode table supplies the store column FBarcode, the variable column
            // FMaterial, and the audit columns the tests read back.
            accountDb = dbs.Create("A01", File.ReadAllText(ConfigDb.SchemaFile("ErpAccount.sqlite.sql")),
                "Create Table T_Barcode (FRowID GUID Not Null Primary Key, FBarcode nvarchar(100), FMaterial nvarchar(50), FCreateUserName nvarchar(50), FCreateDate DATETIME, FBarcodeRuleID nvarchar(500))");

            var ruleId = Guid.NewGuid();
            ConfigDb.Insert(configDb, "T_Code_Rule", new IgnoreCaseHashtable { { "FRowID", ruleId }, { "FNumber", "R1" }, { "FChsName", "条码" } });
            // LB + yyMMdd + material (3, left, '_') + sequence per material (4, right, '0')
            var prefix = AddEntry(configDb, ruleId, 1, RuleType.Constant, (int)ConstantExtend.ConstantPrefix, "LB", "", 0, AlignType.Left, "");
            var date = AddEntry(configDb, ruleId, 2, RuleType.Constant, (int)ConstantExtend.ConstantFullDate, "", "{0:yyMMdd}", 6, AlignType.Left, "");
            // The variable entry is left-aligned, 3 wide, and filled with '_', so "M2" becomes
            // "M2_" and "M01" stays as it is.
            var material = AddEntry(configDb, ruleId, 3, RuleType.Variable, 0, "", "", 3, AlignType.Left, "_");
            // The sequence entry is right-aligned, 4 wide, and filled with '0', so a counter value
            // of 1 becomes "0001".
            var sequence = AddEntry(configDb, ruleId, 4, RuleType.Sequence, (int)SequenceExtend.SequenceSequence, "", "", 4, AlignType.Right, "0");

            ConfigDb.Insert(configDb, "T_Code_Rule_Mapping", new IgnoreCaseHashtable
            {
                { "FRowID", mappingId }, { "FRuleID", ruleId }, { "FCodeInstanceID", codeInstanceId }, { "FOrder", 1 },
                { "FStoreColumn", "FBarcode" }, { "FIsAppendCheckCode", false }, { "FIsDefaultUse", true }, { "FCheckCodeLength", 0 }
            });
            AddMappingEntry(configDb, prefix, null, null);
            AddMappingEntry(configDb, date, null, null);
            // The material entry takes its value from the record's FMaterial column.
            AddMappingEntry(configDb, material, "FMaterial", null);
            // Giving FMaterial as the unique column makes the sequence count separately for each
            // material value.
            AddMappingEntry(configDb, sequence, null, "FMaterial");

            var container = new UnityContainer();
            container.RegisterInstance<ISingleDbAccess>(configDb);
            // The name "A01" matches the account number passed to CreateCodeByRule.
            container.RegisterInstance<ISingleDbAccess>("A01", accountDb);
            service = new BarcodeService(container);
        }

        [TearDown]
        public void TearDown()
        {
            dbs.Dispose();
        }

        private static Guid AddEntry(ISingleDbAccess db, Guid ruleId, int order, RuleType type, int extend, string constValue, string format, int length, AlignType align, string fillChar)
        {
            var id = Guid.NewGuid();
            ConfigDb.Insert(db, "T_Code_RuleEntry", new IgnoreCaseHashtable
            {
                { "FRowID", id }, { "FRuleID", ruleId }, { "FItemType", (int)type }, { "FExtendedType", extend }, { "FChsName", type.ToString() },
                { "FAlginType", (int)align }, { "FFormatString", format }, { "FLength", length }, { "FConstValue", constValue }, { "FFillChar", fillChar }, { "FOrder", order }
            });
            return id;
        }

        private void AddMappingEntry(ISingleDbAccess db, Guid entryId, string mappingColumn, string uniqueColumns)
        {
            // Every mapping entry uses the base-10 sequence type and belongs to the single
            // mappingId mapping.
            ConfigDb.Insert(db, "T_Code_Rule_MappingEntry", new IgnoreCaseHashtable
            {
                { "FRowID", Guid.NewGuid() }, { "FMappingID", mappingId }, { "FRuleEntryID", entryId },
                { "FSequenceBinaryType", (int)SequenceBinaryTypeExtend.BinaryType10 }, { "FUniqueColumns", uniqueColumns }, { "FMappingColumn", mappingColumn }
            });
        }

        private IgnoreCaseHashtable Create(string material)
        {
            // The "__" prefix plus the store column name FBarcode selects which mapping fills that
            // column.
            var record = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FMaterial", material }, { "__FBarcode", mappingId } };
            return service.CreateCodeByRule("A01", "tester", "T_Barcode", record, new[] { "FRowID" });
        }

        [Test]
        public void BarcodeFromRuleJoinsConstantsDateVariableAndSequence()
        {
            var result = Create("M01");

            // For "M01" on a given day the parts join as "LB", then yyMMdd, then "M01", then
            // "0001".
            var expected = "LB" + DateTime.Now.ToString("yyMMdd") + "M01" + "0001";
            Assert.AreEqual(expected, result["FBarcode"]);
            var stored = accountDb.ExecuteDbRecord("Select * From T_Barcode Where FBarcode = @FBarcode", new IgnoreCaseHashtable { { "@FBarcode", expected } });
            Assert.IsNotNull(stored, "the labelled record is saved in the account database");
            Assert.AreEqual("tester", stored["FCreateUserName"]);
            // The rule id is stored as "store column = mapping id".
            Assert.AreEqual("FBarcode = " + mappingId, stored["FBarcodeRuleID"]);
        }

        [Test]
        public void SequenceAdvancesPerUniqueColumnValue()
        {
            var day = DateTime.Now.ToString("yyMMdd");
            Assert.AreEqual("LB" + day + "M01" + "0001", Create("M01")["FBarcode"]);
            Assert.AreEqual("LB" + day + "M01" + "0002", Create("M01")["FBarcode"]);
            // A new material starts again at "0001", and the 2-character value "M2" is padded to 3
            // as "M2_".
            Assert.AreEqual("LB" + day + "M2_" + "0001", Create("M2")["FBarcode"], "another material starts its own sequence; short values are filled");
        }

        [Test]
        public void MappingsAreGroupedByStoreColumn()
        {
            IgnoreCaseDictionary<IList<Mapping>> mappings = service.GetMappings(codeInstanceId);

            Assert.AreEqual(1, mappings.Count);
            // The lookup uses lower case because the dictionary ignores case.
            var mapping = mappings["fbarcode"][0];
            Assert.AreEqual(mappingId, mapping.Id);
            Assert.AreEqual(4, mapping.Entrys.Count);
            // Entries follow their rule order, so index 3 is the sequence entry.
            Assert.IsInstanceOf<SequenceMappingItem>(mapping.Entrys[3]);
        }

        [Test]
        public void MissingVariableValueIsRefused()
        {
            var record = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "__FBarcode", mappingId } };
            // The record has no FMaterial value for the variable entry. NUnit's Assert.Throws
            // requires exactly System.Exception here, not a subclass.
            Assert.Throws<Exception>(() => service.CreateCodeByRule("A01", "tester", "T_Barcode", record, new[] { "FRowID" }));
        }
    }
}

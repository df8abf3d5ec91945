/*
 * Checks that CompactFormatter can turn business objects into bytes and back once
 * SerializationTypeBuilder has registered its types. Each test calls CreateSerializationTypes
 * before it reads CompactFormatter.Instance, because the formatter's compact types come from that
 * call. The first test also checks that a repeated call does not register OperationResponse twice.
 * It then round-trips an OperationResponse with its records. The second test round-trips an
 * ScmBillSetting with its query info.
 */
using System.Linq;
using Furious;
using Furious.Common;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Business.Terminals;

namespace Selvirio.AsGoodAsItGets.Tests
{
    [TestFixture]
    public class SerializationTypeBuilderJobTests
    {
        [Test]
        public void RegisteredBusinessObjectRoundTripsThroughCompactFormatter()
        {
            // Programs call it once at start; a second call must leave the formatter as it is.
            SerializationTypeBuilder.Instance.CreateSerializationTypes();
            SerializationTypeBuilder.Instance.CreateSerializationTypes();
            var formatter = CompactFormatter.Instance;
            // The count must be exactly one, so the second call above must not have added
            // OperationResponse to the compact types again.
            Assert.AreEqual(1, formatter.CompactTypes.Count(t => t == typeof(OperationResponse)));

            var response = new OperationResponse { Barcode = "6901234567892", Category = 4, ErrorMessage = "ok" };
            response.PrimaryRecords.Add(new IgnoreCaseHashtable { { "FQty", 12.5 }, { "FBarcode", "6901234567892" } });
            response.HelperRecord["FPackageBarcode"] = "BOX-1";

            var copy = (OperationResponse)formatter.ToObject(formatter.ToBytes(response));

            Assert.AreEqual("6901234567892", copy.Barcode);
            Assert.AreEqual(4, copy.Category);
            Assert.AreEqual("ok", copy.ErrorMessage);
            // "fqty" is not written with the same case as "FQty" at the time of the add. This
            // passes only if the copied record still matches its keys regardless of case.
            Assert.AreEqual(12.5, copy.PrimaryRecords.Single()["fqty"]);
            Assert.AreEqual("BOX-1", copy.HelperRecord["FPACKAGEBARCODE"]);
        }

        [Test]
        public void BillSettingKeepsItsInheritanceConditions()
        {
            SerializationTypeBuilder.Instance.CreateSerializationTypes();
            var formatter = CompactFormatter.Instance;
            var setting = new ScmBillSetting();
            setting.QueryInfo.ColumnId = System.Guid.NewGuid();
            setting.QueryInfo.Mappings["FItemID"] = new ColumnInfo { ColumnName = "FItemID" };

            var copy = (ScmBillSetting)formatter.ToObject(formatter.ToBytes(setting));

            Assert.AreEqual(setting.QueryInfo.ColumnId, copy.QueryInfo.ColumnId);
            // The same case check holds for the copied Mappings: "fitemid" must find the entry
            // that was stored under "FItemID".
            Assert.AreEqual("FItemID", copy.QueryInfo.Mappings["fitemid"].ColumnName);
        }
    }
}

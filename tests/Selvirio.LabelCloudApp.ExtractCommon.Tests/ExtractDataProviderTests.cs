/*
 * Exercises ExtractDataProviderBase through a subclass that supplies a fixed script document,
 * field mappings and schemas. The ERP sits behind an IQueryService that records each call, and the
 * store center is registered in the container as ServerObj. The tests show the base class choosing
 * a script by command key, appending filters as parameters, converting ERP rows into the schema,
 * and pushing them to the store either synchronously or asynchronously. When the ERP call fails or
 * no service is given, it pulls the stored copy instead. SetUp starts the host first, because the
 * container the store goes into comes from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using LabelCloud.Business.DataServices;
using NUnit.Framework;
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Common;
using Unity;

namespace Selvirio.LabelCloudApp.ExtractCommon.Tests
{
    [TestFixture]
    public class ExtractDataProviderTests
    {
        const string DataSourceXml = @"<SqlScripts>
  <sqlScript key='icitem'>SELECT t1.FNumber, t1.FQty FROM t_icitem t1</sqlScript>
  <sqlScript key='stock'>SELECT FNumber, FName FROM t_stock WHERE FDeleted=0</sqlScript>
</SqlScripts>";

        FakeStoreCenter store;
        FakeQueryService erp;
        Provider provider;

        [SetUp]
        public void SetUp()
        {
            // The host must be started before Global.Instance.Container is read on the next line.
            new TestHost().Start();
            var container = Global.Instance.Container;
            store = new FakeStoreCenter();
            // The store is registered under the name ServerObj; the tests reach this instance only
            // through that registration.
            container.RegisterInstance<IQuerySourceStoreCenter>("ServerObj", store);
            erp = new FakeQueryService();
            // A01 appears twice, and A02's quantity cannot become a decimal; these rows exercise
            // the conversion and duplicate rules.
            erp.Rows.Add(new object[] { "A01", "5" });
            erp.Rows.Add(new object[] { "A02", "not a number" });
            erp.Rows.Add(new object[] { "A01", "7" });
            provider = new Provider(erp);
        }

        [Test]
        public void GetQueryTable_RunsTheDataSourceSqlOnTheQueryService_AndPushesTheRows()
        {
            var result = provider.GetQueryTable("D01", "K3WS0001", new IgnoreCaseHashtable { { "FNumber", "A01" } }, 100);

            // The expected SQL is the icitem script with a where clause appended. FNumber is
            // mapped to t1.FNumber through GetQuerySourceRealFieldNames, and its value is passed
            // as a parameter, not inlined.
            Assert.AreEqual("SELECT t1.FNumber, t1.FQty FROM t_icitem t1 where t1.FNumber=@FNumber", erp.Sql);
            Assert.AreEqual("A01", erp.Params["FNumber"]);
            Assert.AreEqual(100, erp.Limit);
            Assert.AreEqual("K3WS0001", store.PushedKey);
            Assert.AreSame(store.Pushed, result);
            // Rows take the schema's types; a value that can't convert is left empty and a
            // duplicate key is dropped.
            Assert.AreEqual(2, store.Pushed.Rows.Count);
            // Trace: A01 with "5" becomes 5m. A02 keeps its FNumber, but its FQty becomes DBNull.
            // The second A01 collides with the FNumber primary key and is dropped, which leaves 2
            // rows.
            Assert.AreEqual(5m, store.Pushed.Rows[0]["FQty"]);
            Assert.AreEqual(DBNull.Value, store.Pushed.Rows[1]["FQty"]);
            // The rows are pushed in the Unchanged state, not as Added.
            Assert.AreEqual(DataRowState.Unchanged, store.Pushed.Rows[0].RowState);
        }

        [Test]
        public void GetQueryLookup_AppendsItsFilterToAWhereClause_AndStoresUnderTheLookupKey()
        {
            // With IsAsynPost set, the data goes through PushQuerySourceAsyn instead of
            // PushQuerySource.
            provider.IsAsynPost = true;

            var result = provider.GetQueryLookup("D01", "K3WS0001", "stock", "A0", null, 20);

            // The stock script already contains a WHERE, so the filter is joined with "and". A
            // null field map leaves FName unchanged.
            Assert.AreEqual("SELECT FNumber, FName FROM t_stock WHERE FDeleted=0 and FName=@FName", erp.Sql);
            // Lookup data is stored under the key funcKey_lookupName.
            Assert.AreEqual("K3WS0001_stock", store.AsynPushedKey);
            Assert.AreSame(store.AsynPushed, result);
            Assert.IsNull(store.Pushed);
        }

        [Test]
        public void ErpFailureOrMissingService_FallsBackToTheStoredQuerySource()
        {
            // A throwing query service makes GetQueryTable return the store's pulled copy for the
            // function key, and nothing is pushed.
            erp.Fail = true;
            var result = provider.GetQueryTable("D01", "K3WS0001", new IgnoreCaseHashtable(), 10);
            Assert.AreSame(store.PullResult, result);
            Assert.AreEqual("K3WS0001", store.PulledKey);
            Assert.IsNull(store.Pushed);

            store.PulledKey = null;
            // A provider with no query service at all takes the same fallback.
            Assert.AreSame(store.PullResult, new Provider(null).GetQueryTable("D01", "K3WS0001", new IgnoreCaseHashtable(), 10));
            Assert.AreEqual("K3WS0001", store.PulledKey);

            // GetFuncCmdKey returns null for K3WS9999, and the expected result is a
            // SelvirioException rather than a fallback.
            Assert.Throws<SelvirioException>(() => provider.GetQueryTable("D01", "K3WS9999", new IgnoreCaseHashtable(), 10));
        }

        [Test]
        public void SupplierProvider_ReadsTheSharedSourceOfTheSignedInDomain()
        {
            var passport = new Passport();
            // The domain number on the signed-in passport chooses the shared source. The D01
            // passed to GetQueryTable is not used for this.
            passport.Properties["DomainNumber"] = "D02";
            Global.Instance["Passport"] = passport;
            var settings = new IgnoreCaseHashtable();
            var supplier = new SupplierQueryDataProvider(settings);

            var result = supplier.GetQueryTable("D01", "K3WS0001", new IgnoreCaseHashtable(), 10);

            Assert.AreSame(store.PullResult, result);
            // A shared source is pulled under the key funcKey_Share, with the passport's domain
            // carried in the filter.
            Assert.AreEqual("K3WS0001_Share", store.PulledKey);
            Assert.AreEqual("D02", store.PulledFilter.GetString("__ShareDomainNumber__"));
        }

        /// <summary>The host base the client and container programs start from.</summary>
        class TestHost : AppHostBase
        {
            /// <summary>
            /// Both overrides are empty, so Start sets up only what AppHostBase does on its own.
            /// </summary>
            protected override void InitializeComponent()
            {
            }

            protected override void InitializeComponentProxy()
            {
            }
        }

        /// <summary>A plug-in's provider: dataSource.xml from the app's files, the ERP behind an IQueryService.</summary>
        class Provider : ExtractDataProviderBase
        {
            /// <summary>
            /// The service may be null; GetQueryTable then takes the stored-source fallback.
            /// </summary>
            readonly IQueryService service;

            public Provider(IQueryService service)
            {
                this.service = service;
            }

            protected override IQueryService GetQueryService(string domainNumber) => service;

            protected override XmlDocument GetDataSourceDoc(string domainNumber)
            {
                var doc = new XmlDocument();
                doc.LoadXml(DataSourceXml);
                return doc;
            }

            /// <summary>
            /// Only K3WS0001 maps to a script; every other key returns null.
            /// </summary>
            protected override string GetFuncCmdKey(string domainNumber, string funcKey) => funcKey == "K3WS0001" ? "icitem" : null;

            protected override IgnoreCaseDictionary<string> GetQuerySourceRealFieldNames(string domainNumber, string funcKey)
            {
                return new IgnoreCaseDictionary<string> { { "FNumber", "t1.FNumber" } };
            }

            protected override DataTable GetQuerySourceSchema(string domainNumber, string funcKey)
            {
                var table = new DataTable("icitem");
                table.Columns.Add("FNumber", typeof(string));
                table.Columns.Add("FQty", typeof(decimal));
                // Making FNumber the primary key is what causes the duplicate A01 row to be
                // dropped.
                table.PrimaryKey = new[] { table.Columns[0] };
                return table;
            }

            /// <summary>
            /// The lookup name is used directly as the script key, so "stock" selects the stock
            /// script.
            /// </summary>
            protected override string GetFuncLookupCmdKey(string domainNumber, string funcKey, string lookupInstanceName) => lookupInstanceName;

            protected override IgnoreCaseDictionary<string> GetLookupSourceRealFieldNames(string domainNumber, string funcKey, string lookupInstanceName) => null;

            /// <summary>
            /// The current record is ignored, and the filter is built from the keyword alone as
            /// FName.
            /// </summary>
            protected override IgnoreCaseHashtable BuildLookupSourceFilter(string domainNumber, string funcKey, string lookupInstance, IgnoreCaseHashtable currRecourd, string keyword)
            {
                return new IgnoreCaseHashtable { { "FName", keyword } };
            }

            protected override DataTable GetLookupSourceSchema(string domainNumber, string funcKey, string lookupInstanceName)
            {
                var table = new DataTable(lookupInstanceName);
                table.Columns.Add("FNumber", typeof(string));
                table.Columns.Add("FName", typeof(string));
                return table;
            }
        }

        /// <summary>The ERP side: records the command it is given and answers with its rows.</summary>
        class FakeQueryService : IQueryService
        {
            public readonly List<object[]> Rows = new List<object[]>();
            public bool Fail;
            public string Sql;
            public IgnoreCaseHashtable Params;
            public int Limit;

            public DataTable GetErpData(string sqlCommand, IgnoreCaseHashtable sqlParams, int limitRecord)
            {
                // The method throws before recording anything, so Sql, Params and Limit keep the
                // values from any earlier call.
                if (Fail) throw new InvalidOperationException("ERP offline");
                Sql = sqlCommand;
                Params = sqlParams;
                Limit = limitRecord;
                var table = new DataTable();
                table.Columns.Add("FNumber", typeof(string));
                table.Columns.Add("FQty", typeof(string));
                table.Columns.Add("FName", typeof(string));
                // FQty is returned as a string, so the provider must convert it to the schema's
                // decimal. FName is derived from the number.
                foreach (var row in Rows) table.Rows.Add(row[0], row[1], "name of " + row[0]);
                return table;
            }
        }

        class FakeStoreCenter : IQuerySourceStoreCenter
        {
            public DataTable Pushed, AsynPushed;
            public string PushedKey, AsynPushedKey, PulledKey;
            public IgnoreCaseHashtable PulledFilter;
            /// <summary>
            /// The same table is returned for every pull, so the tests compare results by
            /// reference.
            /// </summary>
            public readonly DataTable PullResult = new DataTable("stored");

            public DataTable PushQuerySource(string domainNumber, string funcKey, DataTable storeData)
            {
                PushedKey = funcKey;
                return Pushed = storeData;
            }

            public void PushQuerySourceAsyn(string domainNumber, string funcKey, DataTable storeData)
            {
                AsynPushedKey = funcKey;
                AsynPushed = storeData;
            }

            public DataTable PullQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter, int limitRecordCount)
            {
                PulledKey = funcKey;
                PulledFilter = filter;
                return PullResult;
            }

            /// <summary>
            /// This schema-taking overload forwards to the one that records the key and filter.
            /// </summary>
            public DataTable PullQuerySource(string domainNumber, string funcKey, DataTable dataSchema, IgnoreCaseHashtable filter, int limitRecordCount)
            {
                return PullQuerySource(domainNumber, funcKey, filter, limitRecordCount);
            }

            /// <summary>
            /// Members the tests should not reach throw NotSupportedException, so any such call
            /// makes the test fail.
            /// </summary>
            public void AddDataTrigger(string domainNumber, string funcKey, string cacheName, string triggerServiceName) => throw new NotSupportedException();
            public void RemoveDataTrigger(string domainNumber, string funcKey, string cacheName, string triggerServiceName) => throw new NotSupportedException();
            public long GetQuerySourceRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable filter) => throw new NotSupportedException();
            public DataTable PullQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter) => throw new NotSupportedException();
            public DataTable PullQuerySource(string domainNumber, string funcKey, DataTable dataSchema, IgnoreCaseHashtable filter) => throw new NotSupportedException();
            public void RemoveQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter) => throw new NotSupportedException();
        }
    }
}

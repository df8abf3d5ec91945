/*
 * Tests the two label controller bases by feeding them fixed XML configs through small subclasses
 * and reading the setting tree that GetFunctionSetting returns. Each subclass returns its stored
 * document as the function config. The making subclass also takes the query table name from the
 * interfaceTag attribute. Data providers are not needed to build the setting, so their overrides
 * throw. The assertions pin what the bases derive from the XML: typed DataTables with primary keys
 * and captions, per-column info, added system columns, select options, grid and editor settings,
 * and the exceptions raised for broken configs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.LabelServices;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Common;

namespace LabelCloud.Business.Tests
{
    [TestFixture]
    public class LabelControllerTests
    {
        /// <summary>
        /// A serialNumberLabel config that touches each source kind and each layout section. The
        /// rejection test breaks it by exact string replacement, so the replaced fragments must
        /// keep this spelling. Mixed-case values such as 'TRUE', 'True' and 'fbillno' check that
        /// the base ignores case.
        /// </summary>
        const string MakingConfig = @"<serialNumberLabel>
  <dataSource>
    <querySource interfaceTag='t_icitem_query'>
      <column name='FBillNo' zh-CN='单号' dataType='System.String' isPrimaryKey='true' />
      <column name='FQty' zh-CN='数量' dataType='System.Decimal' isNotNull='TRUE' />
    </querySource>
    <storeSource>
      <column name='FBarcode' zh-CN='条码' dataType='System.String' />
      <column name='FBillNo' zh-CN='单号' dataType='System.String' refColumn='FBillNo' />
      <column name='FState' zh-CN='状态' dataType='System.Int32' defaultValue='1' />
      <column name='FMaterial' zh-CN='物料' dataType='System.String' sourceColumn='FNumber' />
    </storeSource>
    <lookupSource name='material' interfaceTag='t_icitem'>
      <column name='FNumber' dataType='System.String' isPrimaryKey='true' />
      <column name='FName' dataType='System.String' />
      <column dataType='System.String' />
    </lookupSource>
    <selectSource name='states' dataType='System.Int32'>
      <option value='1' text='有效' />
      <option value='2' text='作废' />
    </selectSource>
  </dataSource>
  <uiLayout>
    <queryGrid>
      <column refColumn='fbillno' isQueryFilter='true' displayFormat='' />
    </queryGrid>
    <storeGrid>
      <column refColumn='FBarcode' isQueryFilter='True' />
      <column refColumn='FState' displaySource='states' />
    </storeGrid>
    <editorPage>
      <editor refColumn='FMaterial' isNotNull='true'>
        <lookup name='materialLookup' refSource='material'>
          <item refLookupColumn='FNumber' isShow='true' />
          <item refLookupColumn='FName' isShow='false' />
        </lookup>
      </editor>
    </editorPage>
  </uiLayout>
</serialNumberLabel>";

        /// <summary>
        /// A generalLabel config with only a querySource and a queryGrid; FNumber is a primary key
        /// whose grid entry explicitly turns isQueryFilter off.
        /// </summary>
        const string GeneralConfig = @"<generalLabel>
  <dataSource>
    <querySource>
      <column name='FNumber' zh-CN='编码' dataType='System.String' isPrimaryKey='true' printWidth='30' />
      <column name='FDate' zh-CN='日期' dataType='System.DateTime' />
    </querySource>
  </dataSource>
  <uiLayout>
    <queryGrid>
      <column refColumn='FNumber' isQueryFilter='false' />
      <column refColumn='FDate' displayFormat='yyyy-MM-dd' />
    </queryGrid>
  </uiLayout>
</generalLabel>";

        [SetUp]
        public void SetUp()
        {
            // Each test gets a fresh container for domain D01, the domain it then requests
            // settings for.
            TestEnv.NewContainer("D01");
        }

        static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Test]
        public void MakingController_BuildsItsSettingTreeFromTheSerialNumberLabelRoots()
        {
            // The function key only passes through to the overrides, which ignore it.
            var setting = new MakingController(Load(MakingConfig)).GetFunctionSetting("D01", "K3WS0001");

            var queryTable = setting.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            Assert.AreEqual("t_icitem_query", queryTable.TableName);
            Assert.AreEqual(new[] { "FBillNo" }, Names(queryTable.PrimaryKey));
            Assert.AreEqual(typeof(decimal), queryTable.Columns["FQty"].DataType);
            Assert.AreEqual("数量", queryTable.Columns["FQty"].Caption);
            // __ROWID__ and __ShareDomainNumber__ are not in the XML; the base must add them, with
            // __ROWID__ typed as Guid.
            Assert.AreEqual(typeof(Guid), queryTable.Columns["__ROWID__"].DataType);
            Assert.IsTrue(queryTable.Columns.Contains("__ShareDomainNumber__"));
            var qtyInfo = setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo.FQty");
            // isNotNull='TRUE' must parse to true, and an absent isPrimaryKey must default to
            // false.
            Assert.AreEqual(true, qtyInfo["isNotNull"]);
            Assert.AreEqual(false, qtyInfo["isPrimaryKey"]);

            var storeTable = setting.GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
            // The store table's name and key come from the base: LabelDocs and __ROWID__, not the
            // config or FBillNo.
            Assert.AreEqual("LabelDocs", storeTable.TableName);
            Assert.AreEqual(new[] { "__ROWID__" }, Names(storeTable.PrimaryKey));
            // defaultValue='1' must become the Int32 1 of the column's type; a string column with
            // no length gets MaxLength 500.
            Assert.AreEqual(1, storeTable.Columns["FState"].DefaultValue);
            Assert.AreEqual(500, storeTable.Columns["FBarcode"].MaxLength);
            Assert.IsTrue(storeTable.Columns.Contains("FFuncKey"));
            Assert.IsTrue(storeTable.Columns.Contains("__lastPrintCount__"));
            Assert.AreEqual("FBillNo", setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.storeSource.columnInfo.FBillNo").GetString("refColumn"));
            Assert.AreEqual("FNumber", setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.storeSource.columnInfo.FMaterial").GetString("sourceColumn"));

            // Lookup tables sit in a table keyed by lookup source name, here "material".
            var lookupTable = (DataTable)setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.lookupSource.lookupTable")["material"];
            Assert.AreEqual("t_icitem", lookupTable.TableName);
            // The third lookup column has no name, so only two columns are expected.
            Assert.AreEqual(2, lookupTable.Columns.Count);
            Assert.AreEqual(new[] { "FNumber" }, Names(lookupTable.PrimaryKey));

            var selects = setting.GetValueByPath<IgnoreCaseDictionary<IgnoreCaseHashtable>>("dataSource.selectSource");
            // Select sources are keyed ignoring case, so "STATES" finds 'states'; both options
            // parse as Int32.
            Assert.AreEqual(2, ((IList<IgnoreCaseHashtable>)selects["STATES"]["options"]).Count);

            var queryGrid = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.queryGrid");
            // The grid column refers to 'fbillno' but is stored and found under FBillNo.
            Assert.AreEqual(true, queryGrid.GetValueByPath<object>("FBillNo.isQueryFilter"));
            // An empty displayFormat attribute must be left out rather than stored as an empty
            // string.
            Assert.IsFalse(queryGrid.GetValue<IgnoreCaseHashtable>("FBillNo").ContainsKey("displayFormat"));
            Assert.IsTrue(queryGrid.ContainsKey("__ShareTime__"));

            var storeGrid = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.storeGrid");
            Assert.AreEqual("states", storeGrid.GetValueByPath<string>("FState.displaySource"));
            Assert.AreEqual(true, storeGrid.GetValueByPath<object>("FBarcode.isQueryFilter"));
            Assert.IsTrue(storeGrid.ContainsKey("__CreateTime__"));

            var editor = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.editorPage.FMaterial");
            // With no editor type in the XML, the editor defaults to a TextEdit type name, and
            // isReadonly defaults to false.
            Assert.AreEqual("DevExpress.XtraEditors.TextEdit,DevExpress.XtraEditors", editor.GetString("editor"));
            Assert.AreEqual(true, editor["isNotNull"]);
            Assert.AreEqual(false, editor["isReadonly"]);
            // AreSame requires the editor's lookup to hold the very DataTable registered as the
            // lookup source, not a copy.
            Assert.AreSame(lookupTable, editor.GetValueByPath<DataTable>("lookup.lookupSource"));
            Assert.AreEqual(2, editor.GetValueByPath<IList<IgnoreCaseHashtable>>("lookup.item").Count);
        }

        [Test]
        public void MakingController_RejectsBrokenConfigs()
        {
            // A null config document must raise SelvirioException rather than a null reference
            // error.
            Assert.Throws<SelvirioException>(() => new MakingController(null).GetFunctionSetting("D01", "K3WS0001"));
            // Duplicate column names ignore case.
            Assert.Throws<SelvirioException>(() => Setting(MakingConfig.Replace("<column name='FQty'", "<column name='fbillno'")));
            // Each case breaks one rule: a display source that names no select source, an option
            // value that does not parse as the select's Int32 type, and a grid column referring to
            // no column.
            Assert.Throws<SelvirioException>(() => Setting(MakingConfig.Replace("displaySource='states'", "displaySource='colors'")));
            Assert.Throws<SelvirioException>(() => Setting(MakingConfig.Replace("<option value='2'", "<option value='two'")));
            Assert.Throws<SelvirioException>(() => Setting(MakingConfig.Replace("<column refColumn='FState' displaySource='states' />", "<column refColumn='FNothing' />")));
        }

        /// <summary>
        /// Builds a new controller for each XML string so every broken config is checked on its
        /// own.
        /// </summary>
        static IgnoreCaseHashtable Setting(string xml)
        {
            return new MakingController(Load(xml)).GetFunctionSetting("D01", "K3WS0001");
        }

        [Test]
        public void GeneralController_BuildsItsSettingTreeFromTheGeneralLabelRoots()
        {
            var controller = new GeneralController(Load(GeneralConfig));
            var setting = controller.GetFunctionSetting("D01", "K3WS0101");

            var queryTable = setting.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            Assert.AreEqual(new[] { "FNumber" }, Names(queryTable.PrimaryKey));
            Assert.AreEqual(typeof(DateTime), queryTable.Columns["FDate"].DataType);
            Assert.AreEqual("编码", queryTable.Columns["FNumber"].Caption);
            Assert.IsTrue(queryTable.Columns.Contains("__asynKey__"));
            // printWidth has no typed meaning checked here but is still kept in column info as the
            // raw string "30".
            Assert.AreEqual("30", setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo.FNumber").GetString("printWidth"));

            var grid = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.queryGrid");
            Assert.AreEqual(false, grid.GetValueByPath<object>("FNumber.isQueryFilter"));
            // isPrimaryKey is copied from the data source column into its grid entry.
            Assert.AreEqual(true, grid.GetValueByPath<object>("FNumber.isPrimaryKey"));
            Assert.AreEqual("yyyy-MM-dd", grid.GetValueByPath<string>("FDate.displayFormat"));
            // The added __ShareTime__ column gets its own display format, even though the XML
            // never mentions it.
            Assert.AreEqual("yyyy/MM/dd HH:mm", grid.GetValueByPath<string>("__ShareTime__.displayFormat"));
            // The setting handed to ExtendFunctionalSetting must be the same object that is
            // returned, so an extension can edit it in place.
            Assert.AreSame(setting, controller.ExtendedSetting);

            // A grid column naming a missing column is rejected by the general controller too.
            Assert.Throws<SelvirioException>(() => new GeneralController(Load(GeneralConfig.Replace("refColumn='FDate'", "refColumn='FTime'"))).GetFunctionSetting("D01", "K3WS0101"));
        }

        static string[] Names(DataColumn[] columns)
        {
            return Array.ConvertAll(columns, c => c.ColumnName);
        }

        /// <summary>A controller as the plug-ins write them: the config comes from the app's store.</summary>
        class MakingController : MakingLabelControllerBase
        {
            readonly XmlDocument doc;

            public MakingController(XmlDocument doc)
            {
                this.doc = doc;
            }

            /// <summary>
            /// The query table's name comes from its interfaceTag attribute, giving t_icitem_query
            /// for MakingConfig.
            /// </summary>
            protected override string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode)
            {
                return cnfDoc.GetAttribute(queryNode, "interfaceTag").Value;
            }

            /// <summary>
            /// Ignores domain and key: every function gets the one stored document.
            /// </summary>
            protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey) => doc;

            /// <summary>
            /// Both provider overrides throw, so the tests fail if building a setting ever asks for
            /// data.
            /// </summary>
            protected override IStoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey) => throw new NotSupportedException();

            protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey) => throw new NotSupportedException();
        }

        class GeneralController : GeneralLabelControllerBase
        {
            readonly XmlDocument doc;
            public IgnoreCaseHashtable ExtendedSetting;

            public GeneralController(XmlDocument doc)
            {
                this.doc = doc;
            }

            protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcNumber) => doc;

            protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey) => throw new NotSupportedException();

            /// <summary>
            /// Checks the base passes on the document it was given, then keeps the setting so the
            /// test can compare identity.
            /// </summary>
            protected override void ExtendFunctionalSetting(string domainNumber, string funcNumber, XmlDocument cnfDoc, IgnoreCaseHashtable setting)
            {
                Assert.AreSame(doc, cnfDoc);
                ExtendedSetting = setting;
            }
        }
    }
}

// Written from its callers (U8AppMakinglabelController, U8AppAntifakeLabelController,
// U8AppShareLabelController): the owner-side query provider of the U8 app. The SQL scripts come from
// the instance's configs/dataSource.xml and run on the container's "YonyouU8App_QueryService"
// (QueryService); the script keys and field names are the interfaceTag attributes of the
// functional config, as in KdQueryDataProvider.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Selvirio.LabelCloudApp.ExtractCommon;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
    /// <summary>
    /// Supplies ExtractDataProviderBase with the U8 app's pieces: the remote query service, the
    /// dataSource.xml script document, and the script keys, field-name maps and table schemas read
    /// from FunctionalSettings.
    /// </summary>
    public class QueryDataProvider : ExtractDataProviderBase
    {
        /// <summary>
        /// The same key is used to find the instance's service container and to build the proxy on
        /// it.
        /// </summary>
        private const string QueryServiceKey = "YonyouU8App_QueryService";

        public IgnoreCaseHashtable FunctionalInfo { get; set; }

        public IgnoreCaseHashtable FunctionalSettings { get; set; }

        protected IAppServicePortal AppServicePortal
        {
            get { return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj"); }
        }

        /// <summary>
        /// The active U8 app instance, looked up as QueryService does.
        /// </summary>
        protected string AppInstanceKey
        {
            get
            {
                var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // Each read runs this query again, and GetQueryService and GetDataSourceDoc each
                // read it once per call.
                return (string)dbAccess.ExecuteScalar(
                    "select FInstanceKey from t_appinstances where FAppKey='YonyouU8App' and FIsActive=1");
            }
        }

        protected override IQueryService GetQueryService(string domainNumber)
        {
            // The query service is reached through the service container of this domain and app
            // instance, under QueryServiceKey.
            var container = AppServicePortal.GetServiceContainer(domainNumber, AppInstanceKey, QueryServiceKey);
            return Global.Instance.Container.Resolve<ProxyFactory>().Forward<IQueryService>(container, QueryServiceKey, null);
        }

        protected override XmlDocument GetDataSourceDoc(string domainNumber)
        {
            var fileData = AppServicePortal.LoadFileData(domainNumber, AppInstanceKey, @"configs/dataSource.xml");
            // A missing or empty file stops the load with FileNotFoundException before any XML is
            // parsed.
            if (fileData == null || fileData.Length == 0)
            {
                throw new FileNotFoundException("功能点配置文件丢失");
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities named in the file are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(new MemoryStream(fileData));
            return doc;
        }

        /// <summary>
        /// The query table is named after the querySource interfaceTag (U8AppMakinglabelController.GetQueryTableName).
        /// </summary>
        protected override string GetFuncCmdKey(string domainNumber, string funcKey)
        {
            // The result depends only on FunctionalSettings, and it is null when there is no
            // queryTable.
            return FunctionalSettings.GetValueByPath<DataTable>("dataSource.querySource.queryTable")?.TableName;
        }

        protected override IgnoreCaseDictionary<string> GetQuerySourceRealFieldNames(string domainNumber, string funcKey)
        {
            var names = new IgnoreCaseDictionary<string>();
            // Each columnInfo entry adds one mapping from its name to its interfaceTag; for
            // example, {name: itemNo, interfaceTag: code} maps itemNo to code. Entries lacking
            // either value are skipped.
            foreach (var column in FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo"))
            {
                AddRealFieldName(names, column.Value as IgnoreCaseHashtable);
            }
            return names;
        }

        protected override DataTable GetQuerySourceSchema(string domainNumber, string funcKey)
        {
            // Clone copies the columns without the rows, so callers can fill the table without
            // changing the one held in the settings.
            return FunctionalSettings.GetValueByPath<DataTable>("dataSource.querySource.queryTable")?.Clone();
        }

        /// <summary>
        /// Lookup scripts are keyed "querySource interfaceTag#lookupSource interfaceTag".
        /// </summary>
        protected override string GetFuncLookupCmdKey(string domainNumber, string funcKey, string lookupInstanceName)
        {
            var lookupSource = GetLookupSource(lookupInstanceName);
            if (lookupSource == null)
            {
                return null;
            }
            // For a query table Inventory and a lookupSource interfaceTag Vendor, the key is
            // Inventory#Vendor. A lookup with no refSource or no columnInfo entry gives null
            // instead.
            return GetFuncCmdKey(domainNumber, funcKey) + "#" + lookupSource.GetString("interfaceTag");
        }

        protected override IgnoreCaseDictionary<string> GetLookupSourceRealFieldNames(string domainNumber, string funcKey, string lookupInstanceName)
        {
            var names = new IgnoreCaseDictionary<string>();
            // Without the lookup or its columns list, the map stays empty.
            var columns = GetLookupSource(lookupInstanceName)?.GetValue<IList<IgnoreCaseHashtable>>("columns");
            if (columns != null)
            {
                foreach (var column in columns)
                {
                    AddRealFieldName(names, column);
                }
            }
            return names;
        }

        /// <summary>
        /// With a keyword, every shown lookup column is matched against it (case-insensitive regex).
        /// </summary>
        protected override IgnoreCaseHashtable BuildLookupSourceFilter(string domainNumber, string funcKey, string lookupInstance,
            IgnoreCaseHashtable currRecourd, string keyword)
        {
            var filter = new IgnoreCaseHashtable();
            var lookup = GetEditorLookup(lookupInstance);
            // An unknown lookup or an empty keyword returns the filter with no keys.
            if (lookup == null || string.IsNullOrEmpty(keyword))
            {
                return filter;
            }
            var filterKeys = new List<IgnoreCaseHashtable>();
            // The $or list is added before the loop, so when no item is shown the filter holds an
            // empty $or.
            filter.Add("$or", filterKeys);
            foreach (var item in lookup.GetValue<IList<IgnoreCaseHashtable>>("item"))
            {
                // isShow is compared after upper-casing, so true, True and TRUE all count. An item
                // with no isShow is skipped.
                if (item.GetString("isShow")?.ToUpper() != "TRUE") continue;
                // Example: keyword ab with shown columns code and name gives {$or: [{code:
                // {$regex: ab, $options: i}}, {name: {$regex: ab, $options: i}}]}.
                filterKeys.Add(new IgnoreCaseHashtable
                {
                    { item.GetString("refLookupColumn"), new IgnoreCaseHashtable { { "$regex", keyword }, { "$options", "i" } } }
                });
            }
            return filter;
        }

        protected override DataTable GetLookupSourceSchema(string domainNumber, string funcKey, string lookupInstanceName)
        {
            var refSource = GetEditorLookup(lookupInstanceName)?.GetString("refSource");
            if (string.IsNullOrEmpty(refSource))
            {
                return null;
            }
            // refSource names the table inside lookupSource.lookupTable. The clone carries its
            // columns without rows, and null comes back when there is no refSource or no such
            // table.
            return FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("dataSource.lookupSource.lookupTable")
                .GetValue<DataTable>(refSource)?.Clone();
        }

        /// <summary>
        /// The "lookup" entry of the editor page whose name is lookupInstanceName.
        /// </summary>
        private IgnoreCaseHashtable GetEditorLookup(string lookupInstanceName)
        {
            // Pages are searched in the hashtable's enumeration order. The first lookup whose name
            // equals lookupInstanceName, compared case-sensitively, wins.
            foreach (var page in FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("uiLayout.editorPage"))
            {
                var pageValue = page.Value as IgnoreCaseHashtable;
                // Pages that are not hashtables or that have no lookup entry are skipped.
                if (pageValue == null || !pageValue.ContainsKey("lookup")) continue;
                var lookup = pageValue.GetValue<IgnoreCaseHashtable>("lookup");
                if (lookupInstanceName.Equals(lookup.GetString("name")))
                {
                    return lookup;
                }
            }
            return null;
        }

        /// <summary>
        /// The lookupSource setting that the editor lookup refers to (refSource).
        /// </summary>
        private IgnoreCaseHashtable GetLookupSource(string lookupInstanceName)
        {
            var refSource = GetEditorLookup(lookupInstanceName)?.GetString("refSource");
            if (string.IsNullOrEmpty(refSource))
            {
                return null;
            }
            // The editor lookup's refSource is appended as the last path step; for example,
            // refSource Vendor reads dataSource.lookupSource.columnInfo.Vendor.
            return FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("dataSource.lookupSource.columnInfo." + refSource);
        }

        private static void AddRealFieldName(IgnoreCaseDictionary<string> names, IgnoreCaseHashtable column)
        {
            // A null column yields null for both values, so it is skipped like one lacking name or
            // interfaceTag. A repeated name keeps the last interfaceTag.
            string name = column?.GetString("name");
            string realName = column?.GetString("interfaceTag");
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(realName))
            {
                names[name] = realName;
            }
        }
    }
}

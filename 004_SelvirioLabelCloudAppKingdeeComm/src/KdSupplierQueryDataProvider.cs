/*
 * Query provider for supplier functionals that reads shared data already held in the query source
 * store and runs no ERP query. GetQueryTable and GetQueryLookup both end in QueryDataBySourceKey.
 * That method tags the parameters with the passport's domain number and pulls the store entry
 * named funcKey plus "_Share". In GetQueryLookup the source key only shows whether a matching
 * lookup exists, while the pull itself is keyed by funcKey and filtered by the built $or clause.
 */
using System.Collections.Generic;
using System.Data;
using LabelCloud.Business.DataServices;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Selvirio.UI.Utils;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdSupplierQueryDataProvider : IQueryDataProvider
    {
        protected ILog logger = LogManager.GetLogger(typeof(KdSupplierQueryDataProvider));

        public IgnoreCaseHashtable FunctionalSettings { get; set; }

        public IgnoreCaseHashtable AppInstanceInfo { get; set; }

        public IgnoreCaseHashtable FunctionalInfo { get; set; }

        protected IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            get
            {
                return Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
            }
        }
        #region IQueryDataProvider 成员
        /// <summary>
        /// funcKey is passed through as the base of the store entry name.
        /// </summary>
        public DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            return QueryDataBySourceKey(domainNumber, funcKey, queryParams, limitRecordCount);
        }

        public DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            string sourceKey = string.Empty;
            var providerProps = new IgnoreCaseHashtable();
            // Only the first editor page whose lookup name matches, compared case-sensitively, is
            // used.
            foreach (var page in FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("uiLayout.editorPage"))
            {
                var pageValue = page.Value as IgnoreCaseHashtable;
                if (pageValue?.ContainsKey("lookup") != true)
                {
                    continue;
                }
                var lookup = pageValue.GetValue<IgnoreCaseHashtable>("lookup");
                if (!lookupInstanceName.Equals(lookup.GetString("name")))
                {
                    continue;
                }

                var refSource = lookup.GetString("refSource");
                // The columnInfo entry for refSource must exist; its interfaceTag is read from it.
                var refInterfaceTag = FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("dataSource.lookupSource.columnInfo." + refSource).GetString("interfaceTag");
                sourceKey = funcKey + "#" + refInterfaceTag;
                // With an empty keyword the filter table stays empty, so the pull is limited only
                // by limitRecordCount and the share domain tag.
                if (string.IsNullOrEmpty(keyword))
                {
                    break;
                }
                #region 构造lookup查询条件
                var providerPropsList = new List<IgnoreCaseHashtable>(); //条件项
                providerProps.Add("$or", providerPropsList);

                foreach (var item in pageValue.GetValueByPath<IList<IgnoreCaseHashtable>>("lookup.item"))
                {
                    // Only items whose isShow is "true" in any letter case add a case-insensitive
                    // regex condition to the $or list.
                    if (item.GetString("isShow").ToUpper() != "TRUE")
                        continue;
                    var realFieldName = item.GetValue<string>("refLookupColumn");
                    providerPropsList.Add(new IgnoreCaseHashtable
                    {
                        {realFieldName, new IgnoreCaseHashtable{
                                    { "$regex",keyword},
                                    { "$options", "i"}
                                }
                        }
                    });
                }
                #endregion
                break;
            }
            if (string.IsNullOrEmpty(sourceKey))
            {
                return null;
            }
            // The filter is sent to the store pull and not turned into SQL.
            return QueryDataBySourceKey(domainNumber, funcKey, providerProps, limitRecordCount);
        }
        private DataTable QueryDataBySourceKey(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            var passPort = Global.Instance.GetPassport();
            var domainNum = passPort.Properties.GetString("DomainNumber");
            // This writes into the caller's table, so the passed queryParams now also holds
            // __ShareDomainNumber__.
            queryParams["__ShareDomainNumber__"] = domainNum;
            // Example: funcKey F01 pulls the store entry "F01_Share" in domain domainNumber.
            return QuerySourceStoreCenter.PullQuerySource(domainNumber, funcKey + "_Share", queryParams, limitRecordCount);
        }
        #endregion
    }
}

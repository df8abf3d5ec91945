/*
 * Answers table and lookup queries only from data shared in the query source store, without
 * running SQL itself. Both public queries end in QueryDataBySourceKey, which stamps the caller's
 * passport domain into the filter and pulls from the store key funcKey_Share. Lookups first find
 * their configuration in FunctionalSettings and, when a keyword is given, build a case-insensitive
 * $or regex filter over the lookup's shown columns.
 */
using System.Collections.Generic;
using System.Data;
using Selvirio.Authentication;
using Selvirio.Common;
using LabelCloud.Business.DataServices;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.ExtractCommon
{

    /// <summary>
    /// 供应商共享数据查询提供器
    /// </summary>
    public class SupplierQueryDataProvider : IQueryDataProvider
    {
        protected ILog Logger
        {
            get
            {
                return LogManager.GetLogger(GetType());
            }
        }


        /// <summary>
        /// 查询数据源中心
        /// </summary>
        protected IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            get { return Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj"); }
        }
        /// <summary>
        /// 功能配置参数集合
        /// </summary>
        public IgnoreCaseHashtable FunctionalSettings { get;  }


        /// <summary>
        /// The settings are kept as given, and GetQueryLookup reads the editor page layout and the
        /// lookup source configuration from them.
        /// </summary>
        public SupplierQueryDataProvider(IgnoreCaseHashtable functionalSettings)
        {
            FunctionalSettings = functionalSettings;
        }

        /// <summary>
        /// 查询Erp数据源
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="funcKey"></param>
        /// <param name="queryParams"></param>
        /// <param name="limitRecordCount"></param>
        /// <returns></returns>
        public DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams,
            int limitRecordCount)
        {
            return QueryDataBySourceKey(domainNumber, funcKey, queryParams, limitRecordCount);
        }

        /// <summary>
        /// 查询Erp查找源
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="funcKey"></param>
        /// <param name="lookupInstanceName"></param>
        /// <param name="keyword"></param>
        /// <param name="currRecord"></param>
        /// <param name="limitRecordCount"></param>
        /// <returns></returns>
        public DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName,
            string keyword,
            Selvirio.Common.IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            var supSourceKey = string.Empty; // 供应商接口 得到的数据源Key
            var queryParams = new Selvirio.Common.IgnoreCaseHashtable();
            // Each entry under uiLayout.editorPage is an editor field. Only a field carrying a
            // lookup whose name exactly equals lookupInstanceName (case-sensitive) is used, and
            // the first match ends the loop.
            var lookupInstanceArr = FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("uiLayout.editorPage");
            foreach (var row in lookupInstanceArr)
            {
                var lookupInstanceObj = row.Value as IgnoreCaseHashtable;
                if (lookupInstanceObj == null || !lookupInstanceObj.ContainsKey("lookup")) continue;
                var lookUpObj = lookupInstanceObj.GetValue<IgnoreCaseHashtable>("lookup");
                if (!lookupInstanceName.Equals(lookUpObj.GetString("name"))) continue;
                // 在数据源配置里查找对应的接口标识
                var relSourceName = lookUpObj.GetString("refSource");
                // The lookup's refSource names an entry under dataSource.lookupSource.columnInfo,
                // and that entry's interfaceTag forms supSourceKey; for example, funcKey "F01" and
                // tag "Sup" give "F01#Sup".
                var lookupSourceObj = FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("dataSource.lookupSource.columnInfo." + relSourceName);
                var interfaceTag = lookupSourceObj.GetString("interfaceTag");
                supSourceKey = funcKey + "#" + interfaceTag;

                // 关键字为空 就返回 按原有规则进行检索
                if (string.IsNullOrEmpty(keyword)) break;

                // 关键字不为空  按照$or 进行过滤
                var filterKeys = new List<IgnoreCaseHashtable>();
                // The list is added to the filter before it is filled, so the filter sees every
                // shown column appended below.
                queryParams.Add("$or", filterKeys);
                foreach (var item in lookupInstanceObj.GetValueByPath<IList<IgnoreCaseHashtable>>("lookup.item"))
                {
                    // isShow is compared in upper case, so "true" and "True" both count. Each
                    // shown column adds a case-insensitive regex match of refLookupColumn against
                    // the keyword; for example, keyword "abc" with shown columns Code and Name
                    // gives $or [{Code: {$regex: abc, $options: i}}, {Name: {$regex: abc,
                    // $options: i}}].
                    if (item.GetString("isShow").ToUpper() != "TRUE") continue;
                    var key = item.GetValue<string>("refLookupColumn");
                    filterKeys.Add(new IgnoreCaseHashtable {
                        {key,new IgnoreCaseHashtable()
                        {
                            {"$regex",keyword}, {"$options","i"}
                        }
                        }
                    });
                }
                break;
            }
            // supSourceKey only records whether a matching lookup was found. With no match the
            // method returns null, and the pull below is keyed by funcKey, not by supSourceKey.
            if (string.IsNullOrEmpty(supSourceKey)) return null;

            var data = QueryDataBySourceKey(domainNumber, funcKey, queryParams, limitRecordCount);
            return data;
        }


        /// <summary>
        /// Both public queries route here, so table reads and lookups share one store entry per
        /// function.
        /// </summary>
        private DataTable QueryDataBySourceKey(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams,
            int limitRecordCount)
        {

            // 获取域名
            var domain = ((Passport) Global.Instance["Passport"]).Properties.GetString("DomainNumber");
            // The passport's DomainNumber overwrites any __ShareDomainNumber__ entry in the
            // caller's own hashtable, and the pull then reads "<funcKey>_Share" under
            // domainNumber; for example, funcKey "F01" reads "F01_Share".
            queryParams["__ShareDomainNumber__"] = domain;
            return QuerySourceStoreCenter.PullQuerySource(domainNumber, funcKey + "_Share", queryParams, limitRecordCount);
        }

    }

}

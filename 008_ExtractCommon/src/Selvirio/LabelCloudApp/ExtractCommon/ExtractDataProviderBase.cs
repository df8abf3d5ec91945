/*
 * Answers table and lookup queries for a domain by running configured SQL through a live query
 * service and keeping the shared query source store in step with the result. Derived classes
 * supply the configuration: the query service, the XML of SQL scripts, the command keys, the
 * field-name maps, the result schemas and the lookup filter. Each public query resolves a command
 * key and a schema table, turns the filter into a WHERE clause, runs the SQL, copies the rows into
 * the schema with type conversion and pushes them to the store. When no service exists, the
 * service returns null or running the query fails, the call pulls previously stored data from the
 * store center instead.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using Selvirio.Common;
using Selvirio.Data;
using static Selvirio.Data.Utils;
using LabelCloud.Business.DataServices;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.ExtractCommon
{
    /// <summary>
    /// 抽取数据提供器基类
    /// </summary>
    public abstract class ExtractDataProviderBase : IQueryDataProvider
    {
        /// <summary>
        /// 是否异步推送数据源
        /// </summary>
        public bool IsAsynPost { get; set; }

        /// <summary>
        /// Log日志
        /// </summary>
        protected ILog Logger
        {
            get
            {
                // A logger is fetched on every access and named after the runtime type, so
                // messages carry the derived provider's name rather than this base class.
                return LogManager.GetLogger(GetType());
            }
        }
        /// <summary>
        /// 查询数据源中心
        /// </summary>
        protected IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            // Resolved from the global Unity container by the registration name "ServerObj" each
            // time the property is read; nothing is cached here.
            get { return Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj"); }
        }

        /// <summary>
        /// GetQueryServie 可以在实例化的时候传递 XML文档等
        /// </summary>
        protected abstract IQueryService GetQueryService(string domainNumber);

        /// <summary>
        /// 获取数据源配置
        /// </summary>
        protected abstract XmlDocument GetDataSourceDoc(string domainNumber);
         
        /// <summary>
        /// 根据功能唯一代码，查找功能库中对应的查询指令Key
        /// </summary>
        protected abstract string GetFuncCmdKey(string domainNumber, string funcKey);

        /// <summary>
        /// 获取数据源实际名称(优先获取拼写的字段名，替代指令返回的字段名称)
        /// </summary>
        protected abstract IgnoreCaseDictionary<string> GetQuerySourceRealFieldNames(string domainNumber, string funcKey);

        /// <summary>
        /// 根据功能唯一代码，查询返回结构
        /// </summary>
        protected abstract DataTable GetQuerySourceSchema(string domainNumber, string funcKey);

        /// <summary>
        /// 根据功能代码和查找实例名称，查找功能库中对应的查询指令Key
        /// </summary>
        protected abstract string GetFuncLookupCmdKey(string domainNumber, string funcKey, string lookupInstanceName);

        /// <summary>
        /// 获取查找数据源实际名称(优先获取拼写的字段名，替代指令返回的字段名称)
        /// </summary>
        protected abstract IgnoreCaseDictionary<string> GetLookupSourceRealFieldNames(string domainNumber, string funcKey, string lookupInstanceName);

        /// <summary>
        /// 构建获取查找数据源的查询条件
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="funcKey"></param>
        /// <param name="lookupInstance"></param>
        /// <param name="currRecourd"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        protected abstract IgnoreCaseHashtable BuildLookupSourceFilter(string domainNumber, string funcKey, string lookupInstance,
            IgnoreCaseHashtable currRecourd, string keyword);

        /// <summary>
        /// 根据功能唯一代码和查找实例名称，查询返回结构
        /// </summary>
        protected abstract DataTable GetLookupSourceSchema(string domainNumber, string funcKey, string lookupInstanceName);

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
            // The configuration checks run before the try block, so a missing command key or
            // schema throws to the caller instead of falling back to stored data.
            var cmdKey = GetFuncCmdKey(domainNumber, funcKey);
            if (string.IsNullOrEmpty(cmdKey))
            {
                throw new SelvirioException("功能点配置错误：找不到对应数据源配置信息\r\n" + domainNumber + "." + funcKey);
            }
            // The schema table's columns and types decide what is kept from the query result, and
            // the same table is handed to the store center on every fallback pull.
            var resultTable = GetQuerySourceSchema(domainNumber, funcKey);
            if (resultTable == null)
            {
                throw new SelvirioException("功能点配置错误：查询返回结构为空！\r\n" + domainNumber + "." + funcKey);
            }
            var service = GetQueryService(domainNumber);
            // Without a live query service, the data comes only from what the store center already
            // holds for domainNumber and funcKey.
            if (service == null) return QuerySourceStoreCenter.PullQuerySource(domainNumber, funcKey, resultTable, queryParams, limitRecordCount);
            try
            {
                // A missing script throws inside the try, so unlike the checks above it is logged
                // by the catch and answered from the store.
                var cmd = GetSqlCommand(domainNumber, cmdKey);
                if (string.IsNullOrEmpty(cmd))
                {
                    throw new SelvirioException("功能点配置错误：找不到数据源查询指令\r\n" + domainNumber + "." + funcKey);
                }
                var sql = cmd;
                IgnoreCaseHashtable paramDic = null;
                // The Bson-style filter becomes a WHERE fragment plus parameters, with field names
                // mapped to the real source column names; an empty fragment leaves the command
                // unchanged and sends no parameters.
                if (queryParams.Count > 0)
                {
                    WhereParams whereParams = queryParams.BsonFilterToWhere(GetQuerySourceRealFieldNames(domainNumber, funcKey));
                    if (!string.IsNullOrEmpty(whereParams.WhereStr))
                    {
                        // Any occurrence of "where" in the command, in any letter case, makes the
                        // filter join with " and "; otherwise " where " is added. For example,
                        // "select * from item" with fragment F becomes "select * from item where
                        // F".
                        sql = cmd.ToLower().Contains("where") ? cmd + " and " + whereParams.WhereStr :
                            cmd + " where " + whereParams.WhereStr;
                        paramDic = whereParams.Params;
                    }
                }
                // GetErpData always receives a parameter table, which is empty when no filter was
                // applied.
                if (paramDic == null) paramDic = new IgnoreCaseHashtable();
                var sourceTable = service.GetErpData(sql, paramDic, limitRecordCount);
                // A null result is treated as a failed source and answered from the store rather
                // than returned.
                if (sourceTable == null)
                {
                    Logger.Warn("查询返回结果为NULL！");
                    return QuerySourceStoreCenter.PullQuerySource(domainNumber, funcKey, resultTable, queryParams, limitRecordCount);
                }
                // Rows are copied into the schema table with each value converted to the schema's
                // column type, and AcceptChanges then marks them unchanged before they are pushed.
                MergeTable(sourceTable, resultTable);
                resultTable.AcceptChanges();
                // In async mode the push is started and the freshly built table is returned at
                // once; otherwise the caller gets whatever PushQuerySource returns.
                if (IsAsynPost)
                {
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, funcKey, resultTable);
                    return resultTable;
                }

                return QuerySourceStoreCenter.PushQuerySource(domainNumber, funcKey, resultTable);
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is logged and answered from
                // stored data using the original filter.
                Logger.Error(ex);
                return QuerySourceStoreCenter.PullQuerySource(domainNumber, funcKey, resultTable, queryParams, limitRecordCount);
            }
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
        public DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword,
            IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            // Follows the same steps as GetQueryTable for one lookup instance, with the store key
            // and the filter derived from the lookup.
            var cmdKey = GetFuncLookupCmdKey(domainNumber, funcKey, lookupInstanceName);
            if (string.IsNullOrEmpty(cmdKey))
            {
                throw new SelvirioException("功能点配置错误：找不到对应查找数据源配置信息\r\n" +
                    domainNumber + "." + funcKey + "." + lookupInstanceName);
            }
            var resultTable = GetLookupSourceSchema(domainNumber, funcKey, lookupInstanceName);
            if (resultTable == null)
            {
                throw new SelvirioException("功能点配置错误：查找结构返回为空！\r\n" +
                    domainNumber + "." + funcKey + "." + lookupInstanceName);
            }
            // Lookup results are stored apart from the main table under
            // funcKey_lookupInstanceName; for example, "F01" and "Customer" give "F01_Customer".
            var sourceKey = funcKey + "_" + lookupInstanceName;
            // The filter is built from the current record and keyword before the service check, so
            // a store pull without a service also applies it.
            var queryParams = BuildLookupSourceFilter(domainNumber, funcKey, lookupInstanceName, currRecord, keyword);
            var service = GetQueryService(domainNumber);
            if (service == null) return QuerySourceStoreCenter.PullQuerySource(domainNumber, sourceKey, resultTable, queryParams, limitRecordCount);
            try
            {
                var cmd = GetSqlCommand(domainNumber, cmdKey);
                if (string.IsNullOrEmpty(cmd))
                {
                    throw new SelvirioException("功能点配置错误：找不到数据源查询指令\r\n" + domainNumber + "." + funcKey);
                }
                var sql = cmd;
                IgnoreCaseHashtable paramDic = null;
                if (queryParams.Count > 0)
                {
                    WhereParams whereParams = queryParams.BsonFilterToWhere(GetLookupSourceRealFieldNames(domainNumber,funcKey,lookupInstanceName));
                    if (!string.IsNullOrEmpty(whereParams.WhereStr))
                    {
                        sql = cmd.ToLower().Contains("where") ? cmd + " and " + whereParams.WhereStr :
                            cmd + " where " + whereParams.WhereStr;
                        paramDic = whereParams.Params;
                    }
                }
                if (paramDic == null) paramDic = new IgnoreCaseHashtable();
                var sourceTable = service.GetErpData(sql, paramDic, limitRecordCount);
                if (sourceTable == null)
                {
                    Logger.Warn("查询返回结果为NULL！");
                    return QuerySourceStoreCenter.PullQuerySource(domainNumber, sourceKey, resultTable, queryParams, limitRecordCount);
                }
                MergeTable(sourceTable, resultTable);
                resultTable.AcceptChanges();
                if (IsAsynPost)
                {
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, sourceKey, resultTable);
                    return resultTable;
                }
                return QuerySourceStoreCenter.PushQuerySource(domainNumber, sourceKey, resultTable);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return QuerySourceStoreCenter.PullQuerySource(domainNumber, sourceKey, resultTable, queryParams, limitRecordCount);
            }
        }

        #region Helper

        /// <summary>
        /// 获得数据源配置
        /// </summary>
        private XmlDocument _dataSourceDoc;
        private string _dataSourceDomain;
        /// <summary>
        /// Finds the SQL text for cmdKey in the domain's script document by matching a
        /// SqlScripts/sqlScript element on its key attribute, and returns its inner text, or an
        /// empty string when the document or element is missing; callers treat empty as a
        /// configuration error.
        /// </summary>
        protected virtual string GetSqlCommand(string domainNumber, string cmdKey)
        {
            // The document is loaded for the domain asked for and reused while later calls ask
            // for the same domainNumber on this instance.
            XmlDocument doc;
            // The lock keeps the cached document and its domain name updated together when several
            // threads query through the same instance.
            lock (this)
            {
                // Switching to another domain replaces the cache, so calls that alternate between
                // domains reload the document each time.
                if (_dataSourceDoc == null || _dataSourceDomain != domainNumber)
                {
                    _dataSourceDoc = GetDataSourceDoc(domainNumber);
                    _dataSourceDomain = domainNumber;
                }
                doc = _dataSourceDoc;
            }
            var oNodeItem = doc?.SelectSingleNode("SqlScripts/sqlScript[@key='" + cmdKey + "']");
            return oNodeItem?.InnerText ?? string.Empty;
        }

        /// <summary>
        /// 合并数据表，期间所有数据都会转换为目标表的数据类型
        /// </summary>
        protected void MergeTable(DataTable sourceTable, DataTable targetTable)
        {
            // Each source row becomes one new target row, and only target columns that also exist
            // in the source are filled.
            foreach (DataRow rowItem in sourceTable.Rows)
            {
                DataRow rowRecord = targetTable.NewRow();
                foreach (DataColumn colItem in targetTable.Columns)
                {
                    // Columns missing from the source and DBNull values leave the new row's column
                    // at its default.
                    if (!sourceTable.Columns.Contains(colItem.ColumnName)) continue;
                    if (rowItem[colItem.ColumnName] == DBNull.Value) continue;
                    try
                    {
                        // Convert.ChangeType maps the value to the target column type, so the
                        // string "12" in an Int32 column becomes 12; a value that cannot convert,
                        // such as "abc", becomes DBNull instead of failing the merge.
                        var obj = Convert.ChangeType(rowItem[colItem.ColumnName], colItem.DataType);
                        rowRecord[colItem] = obj ?? DBNull.Value;
                    }
                    catch
                    {
                        rowRecord[colItem] = DBNull.Value;
                    }
                }
                // A row that the target rejects on Add, for example through a constraint, is
                // dropped, and the merge goes on with the next row.
                try
                {
                    targetTable.Rows.Add(rowRecord);
                }
                catch { /*ignore*/}
            }
        }

        #endregion

    }

}

/*
 * Loads query and lookup data for a functional from an ERP query service, converts the rows to the
 * functional's configured query table, and stores the result in the query source store.
 * GetQueryTable and GetQueryLookup read the functional's config XML, whose path comes from
 * FunctionRunArgs.configFile, to find the querySource interfaceTag, then build a source key and a
 * BSON-style filter. QueryDataBySourceKey looks up the SQL script for that key in
 * configs/dataSource.xml and appends a WHERE clause built from the filter. It runs the SQL through
 * a forwarded IQuerySource, copies the rows into a clone of the queryTable schema, and pushes the
 * result synchronously or asynchronously according to the constructor flag. FunctionalSettings,
 * AppInstanceInfo and FunctionalInfo must be set before any query is made.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdQueryDataProvider: IQueryDataProvider
    {
        /// <summary>
        /// When true, the push to the store is asynchronous and the locally built table is
        /// returned. When false, the caller gets the table returned by the synchronous push.
        /// </summary>
        private readonly bool isAsynPost;
        /// <summary>
        /// dataSource.xml is loaded on first use and then kept for the life of this instance, so
        /// later changes to the file are not seen.
        /// </summary>
        private XmlDocument dataSourceXml;

        protected ILog Logger
        {
            // The logger is named by the runtime type, so subclasses log under their own name.
            get { return LogManager.GetLogger(GetType()); }
        }

        public KdQueryDataProvider(bool isAsynPost)
        {
            this.isAsynPost = isAsynPost;
        }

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

        protected IAppServicePortal AppInstanceMgr
        {
            get { return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj"); }
        }

        protected XmlDocument GetDataSourceXml(string domainNum)
        {
            if (dataSourceXml != null) 
                return dataSourceXml;

            // Gives "configs/dataSource.xml" with forward slashes on every platform.
            var file = Path.Combine("configs", "dataSource.xml").Replace(@"\", @"/"); 

            byte[] bytes = AppInstanceMgr.LoadFileData(domainNum, AppInstanceInfo.GetString("FInstanceKey"), file);
            // QueryDataBySourceKey calls this before its try block, so this exception goes
            // straight to the caller without the stored-copy fallback.
            if (bytes == null || bytes.Length == 0)
            {
                throw new FileNotFoundException("功能点配置文件丢失");
            }
            lock (this)
            {
                dataSourceXml = new XmlDocument();
                dataSourceXml.Load(new MemoryStream(bytes));
                return dataSourceXml;
            }
        }

        public System.Data.DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            var funXmlDoc = GetFunctionalXmlDoc(domainNumber);
            // This path is relative to the root element, whatever that element is named.
            XmlNode typeNode = funXmlDoc.DocumentElement?.SelectSingleNode("dataSource/querySource");
            if (typeNode == null)
            {
                throw new SelvirioException("配置文件格式错误，请重新安装");
            }

            string sourceKey = typeNode.Attributes?["interfaceTag"]?.Value;
            if (string.IsNullOrEmpty(sourceKey))
            {
                throw new SelvirioException("配置错误，querySource缺少interfaceTag声明数据源");
            }

            IgnoreCaseDictionary<string> dict = new IgnoreCaseDictionary<string>();
            // Unlike the lookup above, this path starts at the document, so column mappings are
            // read only when the root element is serialNumberLabel.
            XmlNodeList realColumns = funXmlDoc.SelectNodes("serialNumberLabel/dataSource/querySource/column");
            if (realColumns != null)
                foreach (XmlElement column in realColumns)
                {
                    string colName = column.Attributes["name"]?.Value;
                    string realColumn = column.Attributes["interfaceTag"]?.Value;
                    // Columns missing either attribute are skipped, and a later column with the
                    // same name replaces an earlier one. The map turns filter field names into
                    // interface field names for BsonFilterToWhere.
                    if (!string.IsNullOrEmpty(colName) && !string.IsNullOrEmpty(realColumn))
                        dict[colName] = realColumn; //得到支持字段的映射关系
                }

            return QueryDataBySourceKey(domainNumber, sourceKey, queryParams, dict, limitRecordCount);
        }

        private System.Xml.XmlDocument GetFunctionalXmlDoc(string domainNumber)
        {
            // The functional config is read again on every call and is not cached the way
            // dataSource.xml is.
            var file = FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile");
            var fileData = AppInstanceMgr.LoadFileData(domainNumber, AppInstanceInfo.GetString("FInstanceKey"), file);
            XmlDocument funXmlDoc = new XmlDocument();
            funXmlDoc.Load(new MemoryStream(fileData));
            return funXmlDoc;
        }

        public DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            var sourceKey = string.Empty;
            var providerProps = new IgnoreCaseHashtable();
            // Only the first editor page whose lookup name matches is used, because both exits
            // from the match end in break.
            foreach (var page in this.FunctionalSettings.GetValueByPath<IgnoreCaseHashtable>("uiLayout.editorPage"))
            {
                var pageValue = page.Value as IgnoreCaseHashtable;
                if (pageValue?.ContainsKey("lookup") != true)
                {
                    continue;
                }

                var lookup = pageValue.GetValue<IgnoreCaseHashtable>("lookup");
                // This is a case-sensitive ordinal string comparison.
                if (!lookupInstanceName.Equals(lookup.GetString("name")))
                {
                    continue;
                }

                var funXmlDoc = GetFunctionalXmlDoc(domainNumber);
                XmlNode typeNode = funXmlDoc.DocumentElement?.SelectSingleNode("dataSource/querySource");
                // A missing querySource or interfaceTag makes the lookup return null.
                var qryInterface = typeNode?.Attributes?["interfaceTag"]?.Value;
                if (string.IsNullOrEmpty(qryInterface))
                {
                    return null;
                }
                var refSource = lookup.GetString("refSource");
                var refInterfaceTag = this.FunctionalSettings.GetValueByPath<string>("dataSource.lookupSource.columnInfo." + refSource + ".interfaceTag");
                // Example: interface Q1 and reference tag Mat give the script key "Q1#Mat".
                sourceKey = qryInterface + "#" + refInterfaceTag;
                // With an empty keyword the filter stays empty, so the script runs unfiltered up
                // to limitRecordCount.
                if (string.IsNullOrEmpty(keyword))
                {
                    break;
                }
                #region 构造lookup查询条件
                var providerPropsList = new List<IgnoreCaseHashtable>(); //条件项
                // Builds one $or clause. Example: keyword "ab" with shown columns FName and
                // FNumber gives {$or:[{FName:{$regex:"ab",$options:"i"}},{FNumber:{...}}]}.
                providerProps.Add("$or", providerPropsList);

                foreach (var item in pageValue.GetValueByPath<IList<IgnoreCaseHashtable>>("lookup.item"))
                {
                    // Comparison is done in upper case, so "true" and "True" both count as shown.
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
            // A null mapping leaves the filter field names unchanged when the WHERE clause is
            // built.
            return QueryDataBySourceKey(domainNumber, sourceKey, providerProps, null, limitRecordCount);
        }


        private DataTable QueryDataBySourceKey(string domainNumber, string sourceKey, IgnoreCaseHashtable queryParams, IgnoreCaseDictionary<string> realFieldName, int limitRecordCount)
        {
            // The script is chosen by its key attribute under SqlScripts; if no script matches,
            // the method returns null without querying.
            var statement = GetDataSourceXml(domainNumber).SelectSingleNode("SqlScripts/sqlScript[@key='" + sourceKey + "']")?.InnerText;
            if (string.IsNullOrEmpty(statement))
            {
                return null;
            }
            try
            {
                string sql = statement;
                IgnoreCaseHashtable parms = null;
                // An empty filter leaves the script unchanged and passes an empty parameter table.
                if (queryParams.Count > 0)
                {
                    Utils.WhereParams ret = queryParams.BsonFilterToWhere(realFieldName);
                    if (!string.IsNullOrEmpty(ret.WhereStr))
                    {
                        // The choice between "and" and "where" depends on whether the lowercased
                        // script contains "where" anywhere in its text.
                        sql = statement.ToLower().Contains("where")
                            ? statement + " and " + ret.WhereStr
                            : statement + " where " + ret.WhereStr;
                        parms = ret.Params;
                    }
                }

                if (parms == null)
                    parms = new IgnoreCaseHashtable();

                // querySvr, read from the functional's type string, names both the service and,
                // through GetServiceContainer, the container it is forwarded to.
                var functionalInfoFullType = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));
                var querySvr = functionalInfoFullType.GetString("querySvr");
                var containerName = AppInstanceMgr.GetServiceContainer(domainNumber, AppInstanceInfo.GetString("FInstanceKey"), querySvr);
                DataTable result = 
                    Global.Instance.Container.Resolve<ProxyFactory>().Forward<IQuerySource>(containerName, querySvr, null)
                        .QueryErpData(sql, parms, limitRecordCount);

                // Only the configured queryTable columns are kept: extra result columns are
                // dropped, and configured columns missing from the result stay null.
                var newTab = FunctionalSettings.GetValueByPath<DataTable>("dataSource.querySource.queryTable").Clone();
                foreach (DataRow oldRow in result.Rows)
                {
                    try
                    {
                        var newRow = newTab.NewRow();
                        foreach (DataColumn newCol in newTab.Columns)
                        {
                            if (result.Columns.Contains(newCol.ColumnName) && oldRow[newCol.ColumnName] != DBNull.Value)
                            {
                                // Example: a decimal 3.0 going into an Int32 column becomes 3. A
                                // value that cannot be converted throws, and the catch below drops
                                // only that row.
                                var typeVal = Convert.ChangeType(oldRow[newCol.ColumnName], newCol.DataType);
                                newRow[newCol] = typeVal ?? DBNull.Value;
                            }
                        }
                        newTab.Rows.Add(newRow);
                    }
                    catch
                    {
                        // ignored
                    }
                }
                // Marks every copied row unchanged before the table is handed to the store.
                newTab.AcceptChanges();
                if (isAsynPost)
                {
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, FunctionalInfo.GetString("FNumber"), newTab); //异步远程保存
                    return newTab;
                }
                return QuerySourceStoreCenter.PushQuerySource(domainNumber, FunctionalInfo.GetString("FNumber"), newTab); //同步远程保存
            }
            catch (Exception ex)
            {
                // Only SelvirioException and EndOfStreamException fall back to the previously
                // stored copy. Any other error is logged and rethrown.
                if (ex is SelvirioException || ex is EndOfStreamException)
                {
                    Logger.Warn(ex);
                    // The fallback pulls the stored copy under the functional number, using the
                    // original filter and limit.
                    return QuerySourceStoreCenter.PullQuerySource(domainNumber, FunctionalInfo.GetString("FNumber"), queryParams, limitRecordCount);
                }
                else
                {
                    Logger.Error(ex);
                    throw;
                }
            }
        }
    }
}

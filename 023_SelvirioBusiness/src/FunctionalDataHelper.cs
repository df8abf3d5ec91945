/*
 * Builds on a FunctionalData context to serve report printing. It finds template records and their
 * stored bytes, lists the templates and code rules that belong to the function item, and builds
 * the report DataSet through TemplateSourceBuilder. Each template lookup first decides the
 * template owner: the published template's "FSchemaID" for server templates, otherwise the
 * function record's "FRowId". Template records, the template list and the rule list stay cached in
 * this instance until ClearCache, separately from the records FunctionalData caches.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Selvirio.Business.Metadata;
using System.Data;
using Selvirio.Business.PrintService;
using Furious.Data;
using Selvirio.Business.Properties;

namespace Selvirio.Business
{
    /// <summary>
    /// 描述功能项的打印操作辅助类
    /// </summary>
    public class FunctionalDataHelper
    {
        /// <summary>
        /// 操作上下文辅助数据
        /// </summary> 
        protected FunctionalData HelperData { get; private set; }

        /// <summary>
        /// 初始化功能项辅助类
        /// </summary>
        /// <param name="helperData"></param>
        public FunctionalDataHelper(FunctionalData helperData)
        {
            this.HelperData = helperData;
        }


        /// <summary>
        /// 模板集
        /// </summary>
        private IList<IgnoreCaseHashtable> templateRecords;

        /// <summary>
        /// 模板对照关系
        /// </summary>
        private Guid MappingId
        {
            // Unboxes the published template's "FRowID" to Guid. PublicTemplateRecord returns null
            // for any other template type, so CreateReportData reads this only in its server
            // branch.
            get
            {
                return (Guid)HelperData.PublicTemplateRecord["FRowID"];
            }
        }


        private IgnoreCaseHashtable CreateTemplateQueryPara()
        {
            IgnoreCaseHashtable queryData = new IgnoreCaseHashtable();

            if (HelperData.ReportTemplateType == ReportTemplateType.ServerTemplate)
            {
                queryData["@FOwnerId"]= HelperData.PublicTemplateRecord["FSchemaID"];
            }
            else
            {
                queryData["@FOwnerId"] = HelperData.PrintFunctionRecord["FRowId"];
            }

            return queryData;
        }


        /// <summary>
        /// Caches template records keyed by the owner id text followed directly by the report
        /// number.
        /// </summary>
        private readonly IgnoreCaseDictionary<IgnoreCaseHashtable> reportTemplateRecords = new IgnoreCaseDictionary<IgnoreCaseHashtable>();

        /// <summary>
        /// 获取目标模板信息记录
        /// </summary>
        /// <param name="reportNumber">模板报表Key</param>
        /// <returns></returns>
        private IgnoreCaseHashtable GetReportTemplateRecord(string reportNumber)
        {
            string key;

            IgnoreCaseHashtable queryData = CreateTemplateQueryPara();

            // The key repeats the owner choice made in CreateTemplateQueryPara, so the same report
            // number under different owners gets separate entries. Example: an owner id that
            // formats as "X" with report number "R01" gives the key "XR01".
            if (HelperData.ReportTemplateType == ReportTemplateType.ServerTemplate)
            {
                key = string.Format("{0}{1}", HelperData.PublicTemplateRecord["FSchemaID"], reportNumber);
            }
            else
            {
                key = string.Format("{0}{1}", HelperData.PrintFunctionRecord["FRowId"], reportNumber);
            }

            queryData["@FNumber"] = reportNumber;

            // A cached null also counts as present. A report number with no template is therefore
            // not queried again until ClearCache.
            if (reportTemplateRecords.ContainsKey(key))
            {
                return reportTemplateRecords[key];
            }

            var record = HelperData.MelnomexDbAccess.ExecuteDbRecord(SqlResources.SearchReportTemplateByNumber, IsolationLevel.ReadUncommitted,queryData);

            reportTemplateRecords[key] = record;

            return record;
        }

        /// <summary>
        /// 获取报表打印模版的报表内容
        /// </summary>
        /// <param name="reportNumber">模板报表Key</param>
        /// <returns>报表内容</returns>
        public byte[] GetReportBytes(string reportNumber)
        {
            var record = GetReportTemplateRecord(reportNumber);

            if (record == null)
                return null;

            // The "as" cast yields null when "FBytes" holds something other than a byte array,
            // such as DBNull. Callers get null both for a missing template and for a template with
            // no content.
            return record["FBytes"] as byte[];
        }

        /// <summary>
        /// 当前上下文模板集
        /// </summary>
        public IList<IgnoreCaseHashtable> CurrentTemplates
        {
            get
            {
                if (templateRecords == null)
                {
                    IgnoreCaseHashtable queryData = CreateTemplateQueryPara();

                    // A null query result is replaced by an empty list, so the query runs only
                    // once even when no templates exist.
                    templateRecords = HelperData.MelnomexDbAccess.ExecuteDbRecords(SqlResources.SearchReportTemplates, IsolationLevel.ReadUncommitted, queryData) ?? new List<IgnoreCaseHashtable>();
                }

                return templateRecords;
            }
        }

        /// <summary>
        /// 当前上下文功能项所拥有的编码规则集
        /// </summary>
        private IList<FunctionalCodeRuleData> ruleDatas;

        public IList<FunctionalCodeRuleData> CurrentRuleDatas
        {
            get
            {
                if (ruleDatas == null)
                {
                    IgnoreCaseHashtable queryData = new IgnoreCaseHashtable();

                    // Rules are matched on both the owner id and the row id of the function
                    // record. Unlike the template queries, this call passes no isolation level.
                    queryData["@FOwnerId"] = HelperData.PrintFunctionRecord["FOwnerId"];
                    queryData["@FRowId"] = HelperData.PrintFunctionRecord["FRowId"];

                    var list = HelperData.MelnomexDbAccess.ExecuteDbRecords(SqlResources.SearchFunctionalCodeRules, queryData);

                    ruleDatas = new List<FunctionalCodeRuleData>();

                    foreach (var record in list)
                    {
                        var item = new FunctionalCodeRuleData();

                        item.FunctionalId = (Guid)record["FunctionalId"];
                        item.RuleId = (Guid)record["RuleId"];
                        // DBNull becomes an empty string, and any other value is turned into text
                        // with + "". These string properties are therefore never null.
                        item.RuleName = (record["RuleName"] == DBNull.Value ? "" : record["RuleName"] + "");
                        item.RuleNumber = (record["RuleNumber"] == DBNull.Value ? "" : record["RuleNumber"] + "");
                        item.RuleColumnName = (record["RuleColumnName"] == DBNull.Value ? "" : record["RuleColumnName"] + "");
                        // IsDefault is false when the column is DBNull; otherwise
                        // Convert.ToBoolean decides.
                        item.IsDefault = (record["IsDefault"] != DBNull.Value && Convert.ToBoolean(record["IsDefault"]));

                        ruleDatas.Add(item);
                    }
                }

                return ruleDatas;
            }
        }

        /// <summary>
        /// 创建报表数据集
        /// </summary>
        /// <param name="reportNumber">模板报表Key</param>
        /// <param name="mainSource">报表打印主资料源</param>
        /// <param name="selectRows">初始选择的资料行集</param>
        /// <returns>报表数据集</returns>
        public DataSet CreateReportData(ISmartDbAccess smartDbAccess, String reportNumber, SmartSource mainSource, IList<DataRowView> selectRows)
        {
            // Each selected row is paired with the value 1, then handed to the overload that takes
            // explicit row and number pairs.
            var newRows = new List<KeyValuePair<DataRowView, int>>();

            foreach (var row in selectRows)
            {
                newRows.Add(new KeyValuePair<DataRowView, int>(row, 1));
            }

            return CreateReportData(smartDbAccess, reportNumber, mainSource, newRows);
        }

        /// <summary>
        /// 创建报表数据集
        /// </summary>
        /// <param name="reportNumber">模板报表Key</param>
        /// <param name="mainSource">报表打印主资料源</param>
        /// <param name="selectRows">初始选择的资料行集</param>
        /// <returns>报表数据集</returns>
        public DataSet CreateReportData(ISmartDbAccess smartDbAccess, String reportNumber, SmartSource mainSource, List<KeyValuePair<DataRowView, int>> selectRows)
        {
            // A new builder is created on every call, over the smartDbAccess the caller passes in
            // rather than over HelperData's connection.
            TemplateSourceBuilder builder = new TemplateSourceBuilder(smartDbAccess);


            // Server templates also pass the published template's MappingId to the builder. Other
            // types build from the main source and the rows alone.
            if (HelperData.ReportTemplateType == ReportTemplateType.ServerTemplate)
            {
                return builder.CreateDataSource(MappingId, mainSource, selectRows);
            }
            else
            {
                return builder.CreateDataSource(mainSource, selectRows);
            }
        }

        /// <summary>
        /// 清除缓存数据
        /// </summary>
        public void ClearCache()
        {
            this.reportTemplateRecords.Clear();

            // The cached lists are emptied in place before being dropped, so any list a caller
            // obtained from CurrentTemplates or CurrentRuleDatas is emptied too. The next read
            // runs its query again.
            if (templateRecords != null)
                templateRecords.Clear();

            if (ruleDatas != null)
                ruleDatas.Clear();

            this.ruleDatas = null;
            this.templateRecords = null;
        }
    }

    /// <summary>
    /// 描述功能项的编码信息
    /// </summary>
    public class FunctionalCodeRuleData
    {
        /// <summary>
        /// 功能项ID
        /// </summary>
        public Guid FunctionalId { get; set; }

        /// <summary>
        /// 编码规则Id
        /// </summary>
        public Guid RuleId { get; set; }

        /// <summary>
        /// 编码规则名称
        /// </summary>
        public string RuleName { get; set; }

        /// <summary>
        /// 编码规则编号
        /// </summary> 
        public string RuleNumber { get; set; }

        /// <summary>
        /// 编码规则所生成编码的保存字段名称
        /// </summary>
        public string RuleColumnName { get; set; }

        /// <summary>
        /// 功能项默认编码规则
        /// </summary>
        public bool IsDefault { get; set; }
    }
}

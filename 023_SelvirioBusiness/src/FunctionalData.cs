/*
 * Loads, on demand, the database records that describe how a function item is printed: the
 * function record found by key, its print source record, and, for server templates, the active
 * published template. Each record is fetched once per cache lifetime and is chained to the
 * previous one through the function record's "FRowId". Reading PrintSourceRecord or
 * ReportTemplateType therefore triggers the function lookup first. ClearCache drops all three
 * records so the next read queries again.
 */
using System.Data;
using Selvirio.Business.Metadata;
using Furious.Common;
using Selvirio.Business.PrintService;
using Selvirio.Business.Properties;
using Furious.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 功能项扩展属性类
    /// </summary>
    public class FunctionalData
    {
        /// <summary>
        /// 上下文数据库连接器
        /// </summary>
        public ISingleDbAccess MelnomexDbAccess { get; private set; }

        /// <summary>
        /// 上下文功能Key
        /// </summary>
        public string FunctionalKey { get; private set; }

        /// <summary>
        /// 初始化功能项辅助类
        /// </summary>
        /// <param name="melnomexDbAccess"></param>
        /// <param name="functinoalKey"></param>
        public FunctionalData(ISingleDbAccess melnomexDbAccess, string functinoalKey)
        {
            MelnomexDbAccess = melnomexDbAccess;
            FunctionalKey = functinoalKey;
        }


        /// <summary>
        /// 报表打印来源类型
        /// </summary>
        public ReportTemplateType ReportTemplateType
        {
            // The source record's "FReportType" value is unboxed straight to ReportTemplateType.
            // The first read therefore runs both the function query and the source query.
            get { return (ReportTemplateType)PrintSourceRecord["FReportType"]; }
        }

        /// <summary>
        /// 报表打印上下文的功能记录
        /// </summary>
        private IgnoreCaseHashtable printFunctionRecord;

        /// <summary>
        /// 报表打印上下文的功能记录
        /// </summary>
        public IgnoreCaseHashtable PrintFunctionRecord
        {
            get
            {
                // A null result from ExecuteDbRecord is not remembered, so a missing record is
                // queried again on every read.
                if (printFunctionRecord == null)
                {
                    IgnoreCaseHashtable queryData = new IgnoreCaseHashtable();

                    queryData["@FKey"] = FunctionalKey;

                    // Queries run with ReadUncommitted isolation, so they can see rows written by
                    // transactions that have not committed.
                    printFunctionRecord = MelnomexDbAccess.ExecuteDbRecord(SqlResources.GetFunctionalByKey, IsolationLevel.ReadUncommitted,queryData);
                }

                return printFunctionRecord;
            }

            private set
            {
                printFunctionRecord = value;
            }
        }

        /// <summary>
        /// 报表打印上下文的资料来源记录
        /// </summary>
        private IgnoreCaseHashtable printSourceRecord;

        /// <summary>
        /// 报表打印上下文的资料来源记录
        /// </summary>
        public IgnoreCaseHashtable PrintSourceRecord
        {
            get
            {
                if (printSourceRecord == null)
                {
                    IgnoreCaseHashtable queryData = new IgnoreCaseHashtable();

                    // The source lookup uses the function record's "FRowId", which forces
                    // PrintFunctionRecord to load first.
                    queryData["@FFunctionalID"] = PrintFunctionRecord["FRowId"];

                    printSourceRecord =
                        MelnomexDbAccess.ExecuteDbRecord(SqlResources.SearchFunctionalBarcodeSource, IsolationLevel.ReadUncommitted,queryData);
                }

                return printSourceRecord;
            }

            private set
            {
                printSourceRecord = value;
            }
        }

        /// <summary>
        /// 报表打印上下文发布的模板记录
        /// </summary>
        private IgnoreCaseHashtable publicTempalteRecord;

        /// <summary>
        /// 报表打印上下文发布的模板记录
        /// </summary>
        public IgnoreCaseHashtable PublicTemplateRecord
        {
            get
            {
                //只有服务器模板需要该记录
                if (ReportTemplateType != ReportTemplateType.ServerTemplate)
                    return null;

                // Only server templates reach this point.
                if (publicTempalteRecord == null)
                {
                    IgnoreCaseHashtable queryData = new IgnoreCaseHashtable();
                    // The published template is looked up by the same function "FRowId" as the
                    // source record.
                    queryData["@FFunctionalID"] = PrintFunctionRecord["FRowId"];
                    publicTempalteRecord =
                        MelnomexDbAccess.ExecuteDbRecord(SqlResources.SearchActiveReportTemplateByFunctional, IsolationLevel.ReadUncommitted,queryData);
                }

                return publicTempalteRecord;
            }
            private set
            {
                publicTempalteRecord = value;
            }
        }

        /// <summary>
        /// 清楚缓存信息
        /// </summary>
        public void ClearCache()
        {
            // The private setters only assign fields, so the order of these three resets does not
            // matter. FunctionalDataHelper keeps separate caches, which its own ClearCache
            // empties.
            this.PrintFunctionRecord = null;
            this.PrintSourceRecord = null;
            this.PublicTemplateRecord = null;
        }
    }
}

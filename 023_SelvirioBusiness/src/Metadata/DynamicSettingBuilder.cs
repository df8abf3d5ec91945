/*
 * Builds a DynamicSetting for a functional id. It reads the row in T_DynamicSource, that row's
 * layout row and query rows, and the query columns of all those queries. It then picks the query
 * without a parent and builds that query's smart-source setting. The database reads share one
 * ReadUncommitted transaction, while SmartSourceBuilder.CreateSetting is called without it.
 * Returns null when there is no source row, and throws when no parent query is found.
 */
using System;
using System.Data;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;

namespace Selvirio.Business.Metadata
{


    /// <summary>
    /// Create DynamicSetting
    /// </summary>
    public class DynamicSettingBuilder
    {

        protected IContainerAdapter ContainerAdapter
        {
            get { return Global.Instance.ContainerAdapter; }
        }

        protected IProxyFactory ProxyFactory
        {
            get { return ContainerAdapter.Resolve<IProxyFactory>(); }
        }

        /// <summary>
        /// Lazily filled proxy caches, used only by the two Melnomex properties below.
        /// </summary>
        private ISmartDbAccess smartDbAccess;
        private ISingleDbAccess singleDbAccess;


        protected ISingleDbAccess MelnomexDbAccess
        {
            get
            {
                // Resolves the proxy once and then reuses it.
                if (singleDbAccess != null) return singleDbAccess;
                singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
                return singleDbAccess;
            }
        }

        public ISmartDbAccess MelnomexSmartAccess
        {
            get
            {
                if (smartDbAccess != null) return smartDbAccess;
                smartDbAccess = ProxyFactory.ResolveProxy<ISmartDbAccess>();
                return smartDbAccess;
            }
        }

        protected ISingleDbAccess ServerMelnomexDbAccess
        {
            get { return ContainerAdapter.Resolve<ISingleDbAccess>(); }
        }

        protected ISmartDbAccess ServerMelnomexSmartAccess
        {
            get
            {
                return ContainerAdapter.Resolve<ISmartDbAccess>();
            }
        }

        protected IHelper CommHelper
        {
            get
            {
                return ContainerAdapter.Resolve<IHelper>();
            }
        }

        public DynamicSetting CreateSetting(Guid functionalId, string accountNumber)
        {
            // The connection and the transaction are disposed when the using blocks end. Every
            // query in this method runs on tran.
            using (var conn = ServerMelnomexDbAccess.CreateConnection())
            using (var tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                var sourceRecord = ServerMelnomexDbAccess.ExecuteDbRecord(tran, string.Format("SELECT * FROM T_DynamicSource WHERE FFunctionalID = '{0}'", functionalId));

                if (sourceRecord != null)
                {
                    // The layout row is assigned to the setting as read, so LayoutRecord is null
                    // when no layout row exists.
                    var layoutRecord = ServerMelnomexDbAccess.ExecuteDbRecord(tran, string.Format("SELECT * FROM T_Dynamic_LayoutControl WHERE FDynamicID = '{0}'", sourceRecord["FRowID"]));
                    var queryRecords = ServerMelnomexDbAccess.ExecuteDbRecords(tran, string.Format("SELECT * FROM T_Dynamic_Query WHERE FDynamicID = '{0}'", sourceRecord["FRowID"]));
                    // Builds a quoted, comma-separated id list for the IN clause. For example, two
                    // queries with ids A and B give "'A'", then "'A','B'".
                    var queryIds = string.Empty;
                    foreach (var queryRecord in queryRecords)
                        queryIds = queryIds == string.Empty ? string.Format("'{0}'", queryRecord["FRowID"]) : string.Format("{0},'{1}'", queryIds, queryRecord["FRowID"]);
                    var colRecords = ServerMelnomexDbAccess.ExecuteDbRecords(tran, string.Format("SELECT * FROM T_Dynamic_QueryColumn WHERE FQueryID IN ({0})", queryIds));
                    IgnoreCaseHashtable parentQuery = null;
                    // A parent query is one whose FParentQuery is null or DBNull. The loop does
                    // not stop at the first match, so if several qualify the last one in result
                    // order is used.
                    foreach (var queryRecord in queryRecords)
                    {
                        if (queryRecord["FParentQuery"] == null || queryRecord["FParentQuery"].Equals(DBNull.Value)) parentQuery = queryRecord;
                    }

                    // With no parent query there is no smart source to build, so the whole load
                    // fails here.
                    if (parentQuery == null) throw new Exception("In DynamicSettingBuilder, Parent Query Invalid!");

                    var smartSourceBuilder = new SmartSourceBuilder();
                    // The unboxing cast needs FSmartSourceID to be a Guid. This call gets only the
                    // id and the account number, not tran.
                    var smartSourceSetting = smartSourceBuilder.CreateSetting((Guid)parentQuery["FSmartSourceID"], accountNumber);

                    // Convert.ToInt32 accepts any convertible numeric type for FReportType, such
                    // as a short or a decimal 2, before it is cast to the enum.
                    var setting = new DynamicSetting
                    {
                        SourceRecord = sourceRecord,
                        LayoutRecord = layoutRecord,
                        ReportTemplateType = (ReportTemplateType)Convert.ToInt32(sourceRecord["FReportType"])
                    };
                    // Appends the query rows and the query-column rows to the setting's lists; the
                    // smart-source setting is attached after that.
                    setting.QueryRecords.AddRange(queryRecords);
                    setting.ColumnRecords.AddRange(colRecords);
                    setting.SmartSourceSetting = smartSourceSetting;
                    return setting;
                }

                return null;
            }
        }

    }//end class
}//end namespace

/*
 * Loads a DynamicReportSetting for a functional id by reading the report row from T_Report, then
 * its rows in T_Report_Column and T_Report_Params, all inside one transaction. The service-access
 * properties either resolve from the global container on every read, or, for MelnomexDbAccess and
 * MelnomexSmartAccess, resolve a proxy once and keep it in a field. CreateSetting uses only
 * ServerMelnomexDbAccess and returns null when no report row matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// Create DynamicReportSetting
    /// </summary>
    public class DynamicReportSettingBuilder
    {
        /// <summary>
        /// Both fields stay null until the matching Melnomex property is first read, and then hold
        /// the resolved proxy.
        /// </summary>
        private ISmartDbAccess smartDbAccess;
        private ISingleDbAccess singleDbAccess;

        protected IContainerAdapter ContainerAdapter
        {
            get { return Global.Instance.ContainerAdapter; }
        }

        protected IProxyFactory ProxyFactory
        {
            get { return ContainerAdapter.Resolve<IProxyFactory>(); }
        }

        protected ISingleDbAccess MelnomexDbAccess
        {
            get
            {
                // Lazy caching: the proxy factory is asked once, and later reads return the same
                // proxy.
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

        /// <summary>
        /// Resolved anew on each read, unlike the cached proxies above. Whether this yields the
        /// same instance each time depends on how the container registers ISingleDbAccess.
        /// </summary>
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

        /// <summary>
        /// According to functionalId Create Setting
        /// </summary>
        /// <param name="functionalId">Functional Id</param>
        /// <param name="accountNumber">Account Number</param>
        /// <returns>Dynamic Report Setting</returns>
        public DynamicReportSetting CreateSetting(Guid functionalId, string accountNumber)
        {
            // The connection and the transaction are disposed when the using blocks end. All three
            // queries run on the same transaction at ReadUncommitted isolation.
            using (var conn = ServerMelnomexDbAccess.CreateConnection())
            using (var tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // A single record, or null when no report matches functionalId. The null case
                // makes the whole method return null.
                var reportRecord = ServerMelnomexDbAccess.ExecuteDbRecord(tran, string.Format("SELECT * FROM T_Report WHERE FFunctionalID = '{0}'", functionalId));
                if (reportRecord != null)
                {
                    // Column and parameter rows are linked through the report's FRowID as read
                    // from the record just loaded.
                    var columnRecords = ServerMelnomexDbAccess.ExecuteDbRecords(tran, string.Format("SELECT * FROM T_Report_Column WHERE FReportID = '{0}'", reportRecord["FRowID"]));
                    var paramRecords = ServerMelnomexDbAccess.ExecuteDbRecords(tran, string.Format("SELECT * FROM T_Report_Params WHERE FReportID = '{0}'", reportRecord["FRowID"]));
                    // The ReportRecord setter copies the entries. The lists on a new setting start
                    // empty, so AddRange leaves them holding exactly the rows just read.
                    var setting = new DynamicReportSetting { ReportRecord = reportRecord };
                    setting.ColumnRecords.AddRange(columnRecords);
                    setting.ParamRecords.AddRange(paramRecords);
                    return setting;
                }
                return null;
            }
        }

    }//end class
}//end namespace

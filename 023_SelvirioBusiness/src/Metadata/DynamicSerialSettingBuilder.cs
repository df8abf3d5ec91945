/*
 * Loads a DynamicSerialSetting for a functional id. It reads the row in T_Dynamic_Serial, then
 * that row's columns in T_Dynamic_SerialColumn, then builds the linked source through
 * SourceBuilder, all on one transaction. The access properties repeat the pattern of the other
 * builders: container lookups on every read, plus two proxies that are resolved once and cached.
 * Returns null when no serial row matches.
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
    /// DynamicSerialSetting Builder, according functionalId fetch dynamic serial setting
    /// </summary>
    public class DynamicSerialSettingBuilder
    {
        /// <summary>
        /// Null until the first read of MelnomexSmartAccess or MelnomexDbAccess, after which each
        /// holds its resolved proxy.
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
                // Resolves the proxy once and then returns the cached instance.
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
        /// A fresh container lookup on every read; CreateSetting reads it once per query.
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
        /// <param name="functionalId">Record Id</param>
        /// <param name="accountNumber">Account Number</param>
        /// <returns>Dynamic Serial Setting</returns>
        public DynamicSerialSetting CreateSetting(Guid functionalId, string accountNumber)
        {
            // All reads, including those done by SourceBuilder, share this ReadUncommitted
            // transaction. The connection and the transaction are disposed when the using blocks
            // end.
            using (var conn = ServerMelnomexDbAccess.CreateConnection())
            using (var tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // Null here means no serial is defined for functionalId, and the method returns
                // null.
                var serialRecord = ServerMelnomexDbAccess.ExecuteDbRecord(tran, string.Format("SELECT * FROM T_Dynamic_Serial WHERE FFunctionalID = '{0}'", functionalId));
                if (serialRecord != null)
                {
                    // Column rows are linked through FSerialID to the serial's FRowID.
                    var columnRecords = ServerMelnomexDbAccess.ExecuteDbRecords(tran, string.Format("SELECT * FROM T_Dynamic_SerialColumn WHERE FSerialID = '{0}'", serialRecord["FRowID"]));
                    var sourceBuilder = new SourceBuilder();
                    // Passing tran lets SourceBuilder read within the same transaction. The
                    // unboxing cast needs FLinkSourceID to hold a Guid; DBNull makes it throw
                    // InvalidCastException.
                    var source = sourceBuilder.CreateSource((Guid)serialRecord["FLinkSourceID"], accountNumber, tran);
                    // The SerialRecord setter copies the entries, while Source is stored as the
                    // reference.
                    var setting = new DynamicSerialSetting { SerialRecord = serialRecord, Source = source };
                    setting.ColumnRecords.AddRange(columnRecords);
                    // Unboxes FReportType straight to the enum, which works only when the stored
                    // value's boxed type is the enum's underlying type. DynamicSettingBuilder goes
                    // through Convert.ToInt32 instead.
                    setting.ReportTemplateType = (ReportTemplateType)serialRecord["FReportType"];
                    return setting;
                }
                return null;
            }
        }


    }//end class
}//end namespace

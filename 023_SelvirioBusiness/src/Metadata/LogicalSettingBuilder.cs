/*
 * Loads a LogicalSetting for one logical table from the server-side database and exposes
 * data-access helpers resolved from the global container. CreateSetting reads the logical table
 * row first. Only if that row exists does it read five further record sets, all inside one
 * read-uncommitted transaction, and pack them into the setting's collections. The client-side
 * accessors are resolved through the proxy factory once per builder and then cached. The
 * server-side accessors, the helper and the proxy factory itself are resolved from the container
 * on every access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Furious;
using Furious.Proxys;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// Apart from the two cached client accessors it keeps no state, and each call to CreateSetting
    /// opens its own connection.
    /// </summary>
    public class LogicalSettingBuilder
    {
        #region # Property Of Container
        /// <summary>
        /// 当前环境容器
        /// </summary>
        protected IContainerAdapter ContainerAdapter
        {
            // Read from Global.Instance on each access rather than cached here.
            get { return Global.Instance.ContainerAdapter; }
        }

        /// <summary>
        /// 代理创建工厂
        /// </summary>
        protected IProxyFactory ProxyFactory
        {
            get
            {
                return ContainerAdapter.Resolve<IProxyFactory>();
            }
        }
        #endregion

        #region # 变量 及 访问器

        private Furious.Data.ISingleDbAccess singleDbAccess;

        /// <summary>
        /// 获取 Client 端单表数据库访问器
        /// </summary>
        protected ISingleDbAccess MelnomexDbAccess
        {
            get
            {
                // Resolved on first use and kept for the rest of this builder's lifetime.
                if (singleDbAccess != null) return singleDbAccess;
                singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
                return singleDbAccess;
            }
        }

        private ISmartDbAccess smartDbAccess;
        /// <summary>
        /// 获取 Client 端 Sql 智能访问器
        /// </summary>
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
        /// 获取 Server 端单表数据库访问器
        /// </summary>
        protected ISingleDbAccess ServerMelnomexDbAccess
        {
            // Unlike the client accessors, this is resolved anew on every read, so CreateSetting
            // resolves it once for each query it runs.
            get { return ContainerAdapter.Resolve<ISingleDbAccess>(); }
        }
        /// <summary>
        /// 获取 Server 端 Sql 智能访问器
        /// </summary>
        protected ISmartDbAccess ServerMelnomexSmartAccess
        {
            get { return ContainerAdapter.Resolve<ISmartDbAccess>(); }
        }

        protected IHelper ServerHelper
        {
            get { return ContainerAdapter.Resolve<IHelper>(); }
        }
        #endregion

        /// <summary>
        /// 创建一个逻辑表的设置信息
        /// </summary>
        /// <param name="logicalId">逻辑表的ID</param>
        /// <returns></returns>
        public LogicalSetting CreateSetting(Guid logicalId)
        {
            // The connection and the transaction are disposed when control leaves the block,
            // including on the null return. The transaction is never committed, and only SELECT
            // statements run in it.
            using (DbConnection smartConn = ServerMelnomexDbAccess.CreateConnection())
            using (DbTransaction smartTrans = smartConn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // The Guid is formatted in its default hyphenated form inside quotes. If no row
                // matches, the method returns null and skips the other five queries.
                IgnoreCaseHashtable logicalTable = ServerMelnomexDbAccess.ExecuteDbRecord(smartTrans, string.Format("SELECT * FROM T_Metadata_LogicalTable WHERE FRowID='{0}'", logicalId));
                if (logicalTable != null)
                {
                    IList<IgnoreCaseHashtable> columnSettings =
                        ServerMelnomexDbAccess.ExecuteDbRecords(smartTrans, string.Format(Properties.MetadataSql.dsLogicalColumn_T_Metadata_LogicalColumn, logicalId));
                    IList<IgnoreCaseHashtable> tableRelationSettings =
                        ServerMelnomexDbAccess.ExecuteDbRecords(smartTrans, string.Format(Properties.MetadataSql.dsLogicalTableRelation_T_Metadata_LogicalTableRelation, logicalId));
                    // Column relations are found indirectly: they are those whose table relation
                    // belongs to this logical table.
                    IList<IgnoreCaseHashtable> columnRelationSettings =
                        ServerMelnomexDbAccess.ExecuteDbRecords(smartTrans, string.Format("SELECT * FROM T_Metadata_LogicalColumnRelation WHERE FTableRelationID IN (SELECT FRowID FROM T_Metadata_LogicalTableRelation WHERE FLogicalTableID='{0}')", logicalId));
                    // Metadata tables are the foreign tables of this logical table's relations;
                    // the next query's metadata columns are the columns its logical columns link
                    // to.
                    IList<IgnoreCaseHashtable> mTablesSettings =
                        ServerMelnomexDbAccess.ExecuteDbRecords(smartTrans, string.Format("SELECT * FROM V_MetadataTable WHERE FRowID IN (SELECT FForeignTableID FROM T_Metadata_LogicalTableRelation WHERE FLogicalTableID='{0}')", logicalId));
                    IList<IgnoreCaseHashtable> mColumnsSettings =
                        ServerMelnomexDbAccess.ExecuteDbRecords(smartTrans, string.Format("SELECT * FROM V_MetadataColumn WHERE FRowID IN (SELECT FLinkColumnID FROM T_Metadata_LogicalColumn WHERE FLogicalTableID='{0}')", logicalId));
                    // The object initializer goes through the LogicalRecord setter, which copies
                    // the row into the setting's own table. The lists are then filled through the
                    // getters with AddRange, bypassing the list setters.
                    LogicalSetting retVal = new LogicalSetting(){LogicalRecord = logicalTable};
                    retVal.LogicalColumnRecords.AddRange(columnSettings);
                    retVal.TableRelationRecords.AddRange(tableRelationSettings);
                    retVal.ColumnRelationRecords.AddRange(columnRelationSettings);
                    retVal.MetadataTableRecords.AddRange(mTablesSettings);
                    retVal.MetadataColumnRecords.AddRange(mColumnsSettings);
                    return retVal;
                }
                return null;
            } 
        }

        public string CopyLogicalSource(ISource source)
        {
            using (DbConnection copyConn = ServerMelnomexDbAccess.CreateConnection())
            using (copyConn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                return string.Empty;
            }
        }
    }
}

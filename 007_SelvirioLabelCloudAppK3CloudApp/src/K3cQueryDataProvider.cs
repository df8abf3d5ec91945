/*
 * Fetches ERP rows from the K3cQuerySource service, copies them into the column layout of the
 * configured query table and pushes the result to the query source store. Pushing is synchronous
 * or asynchronous depending on the constructor flag. If a SelvirioException occurs, the rows
 * already held in the store are returned instead.
 */
using System;
using System.Data;
using System.Linq;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.DomainContainer;
using log4net;
using Selvirio.Common;
using Selvirio.Communication;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class K3cQueryDataProvider : IQueryDataProvider
    {
        /// <summary>
        /// 功能配置
        /// </summary>
        public IgnoreCaseHashtable FunctionalSettings { get; internal set; }

        public IgnoreCaseHashtable AppInstanceInfo { get; internal set; }

        public IgnoreCaseHashtable FunctionalInfo { get; internal set; }

        /// <summary>
        /// Resolved from the container on each access under the name "ServerObj".
        /// </summary>
        protected IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            get
            {
                return Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
            }
        }

        protected IAppServicePortal ContainerCenter
        {
            get
            {
                return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            }
        }

        /// <summary>
        /// When true, the push returns at once and the caller gets the locally built table instead
        /// of the store's result.
        /// </summary>
        private readonly bool isAsynPost;

        protected ILog logger = LogManager.GetLogger(typeof(K3cQueryDataProvider));

        public K3cQueryDataProvider(bool isAsynPost)
        {
            this.isAsynPost = isAsynPost;
        }

        public DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams,
            int limitRecordCount)
        {
            try
            {
                var containerName = ContainerCenter.GetServiceContainer(domainNumber, AppInstanceInfo.GetString("FInstanceKey"), "K3cQuerySource");
                var dataSource = Global.Instance.Container.Resolve<ProxyFactory>().Forward<IQuerySource>(containerName, "K3cQuerySource", null)
                    .GetErpData(funcKey, queryParams, limitRecordCount);
                
                // Clone copies only the schema of the configured table, so output columns follow
                // the configuration and not the ERP result.
                var outputTable = FunctionalSettings.GetValueByPath<DataTable>("dataSource.querySource.queryTable").Clone();
                foreach (var inputRow in dataSource.Rows.OfType<DataRow>())
                {
                    try
                    {
                        var outputRow = outputTable.NewRow();
                        foreach (DataColumn outputCol in outputTable.Columns)
                        {
                            // Columns that are missing from the ERP data or null there are left at
                            // their defaults in the new row.
                            if (dataSource.Columns.Contains(outputCol.ColumnName) && inputRow[outputCol.ColumnName] != DBNull.Value)
                            {
                                // If a conversion fails, the catch below drops that whole row and
                                // moves on to the next one.
                                outputRow[outputCol] = Convert.ChangeType(inputRow[outputCol.ColumnName], outputCol.DataType);
                            }
                        }
                        outputTable.Rows.Add(outputRow);
                        outputRow.EndEdit();
                    }
                    catch
                    {
                        //not important exception, should ignore
                    }
                }

                // Marks all rows as unchanged before the table is handed to the store.
                outputTable.AcceptChanges();
                if (isAsynPost)
                {
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, FunctionalInfo.GetString("FNumber"), outputTable);
                    return outputTable;
                }

                // Synchronous mode returns whatever the store returns for the pushed table.
                return QuerySourceStoreCenter.PushQuerySource(domainNumber, FunctionalInfo.GetString("FNumber"), outputTable);
            }
            catch (SelvirioException ex)
            {
                logger.Warn(ex);
                // Only a SelvirioException leads here, and it returns the previously stored rows
                // for the same parameters. Other exceptions reach the caller.
                return QuerySourceStoreCenter.PullQuerySource(domainNumber, FunctionalInfo.GetString("FNumber"), queryParams, limitRecordCount);
            }
        }

        public DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord,
            int limitRecordCount)
        {
            // Lookups are not provided by this provider.
            throw new NotSupportedException();
        }
    }
}

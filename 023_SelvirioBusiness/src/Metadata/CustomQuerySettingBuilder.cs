/*
 * Builds a CustomQuerySetting for one functional id, all on one read-uncommitted transaction. It
 * reads the setting row, builds the query source through SourceBuilder, wraps it in a new Source
 * and adds one Column per configured row. Those columns then feed the grid list and the search
 * list according to their display and query flags.
 */
using System;
using System.Data;
using Furious;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business.Metadata
{
    public class CustomQuerySettingBuilder
    {
        protected IContainerAdapter ContainerAdapter
        {
            get
            {
                return Global.Instance.ContainerAdapter;
            }
        }

        protected ISingleDbAccess DbSelvirio
        {
            get
            {
                return ContainerAdapter.Resolve<ISingleDbAccess>();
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
        /// accountNumber is only passed to SourceBuilder. The connection and transaction are
        /// disposed when the method returns or throws.
        /// </summary>
        public CustomQuerySetting CreateSetting(Guid functionalId, string accountNumber)
        {
            using (var conn = DbSelvirio.CreateConnection())
            using (var tran = conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
            {
                // This row's FRowID is the FSettingID that BuildQuerySource filters columns by.
                var settingRecord = DbSelvirio.ExecuteDbRecord(tran, @"SELECT FRowID,FFunctionalID,FQuerySourceID FROM T_CustomQuerySetting WHERE FFunctionalID='{0}'", functionalId);

                var sourceBuilder = new SourceBuilder();
                var metaSource = sourceBuilder.CreateSource((Guid)settingRecord["FQuerySourceID"], accountNumber, tran);
                var querySource = new Source(metaSource.Id, metaSource.Name, metaSource.Alias, metaSource.Title, metaSource);

                // Columns are added before the setting object and the lists are built, because the
                // lists only scan existing columns.
                BuildQuerySource(querySource, settingRecord.GetValue<Guid>("FRowID"), tran);
                var setting = new CustomQuerySetting
                {
                    QuerySource = querySource
                };

                // Both lists sort by the single FOrder field, so grid and search share one
                // ordering rule; for example, FOrder values 2 and 1 come out as 1, 2 in each list.
                AppendColumnToList(setting.QueryInGridColumns, setting.QuerySource, "FIsDisplayColumn", "FOrder");
                AppendColumnToList(setting.QuerySearchColumns, setting.QuerySource, "FIsQueryColumn", "FOrder");

                return setting;
            }
        }

        /// <summary>
        /// Each T_CustomQueryColumns row becomes a Column named and aliased after its link column.
        /// The link column is looked up by FLinkColumnID in the wrapper's PrimarySource, and the
        /// title comes from CommHelper.GetLocalName on the row.
        /// </summary>
        private void BuildQuerySource(ISource querySource, Guid customQuerySettingId, System.Data.Common.DbTransaction readonlyTran)
        {
            var columnRecords = DbSelvirio.ExecuteTable(readonlyTran, @"SELECT FRowID
                              ,FSettingID
                              ,FLinkColumnID
                              ,FIsDisplayColumn
                              ,FIsQueryColumn
                              ,FOrder
                              ,FCaption
                              ,FLinkColumnID
                              ,FChsName
                              ,FChtName
                              ,FEnName
                          FROM T_CustomQueryColumns WHERE FSettingID='{0}'", customQuerySettingId);

            foreach (DataRow recordRow in columnRecords.Rows)
            {
                var linkColumn = querySource.PrimarySource.FindColumn((Guid)recordRow["FLinkColumnID"]);
                var record = new Column((Guid)recordRow["FRowID"],
                                        linkColumn.Alias,
                                        linkColumn.Alias,
                                        CommHelper.GetLocalName(recordRow),
                                        querySource,
                                        linkColumn);

                record.Properties.CopyFrom(CommHelper.GetHashtableByRow(recordRow));
                querySource.Columns.Add(record);
            }
        }

        /// <summary>
        /// Keeps the columns whose markField property is true and sorts the whole list by
        /// orderField with a -1/0/1 comparer. List.Sort is not stable, so columns with equal orders
        /// can swap.
        /// </summary>
        private static void AppendColumnToList(System.Collections.Generic.List<IColumn> targetList, ISource columnSource, string markField, string orderField)
        {
            foreach (IColumn column in columnSource.Columns)
            {
                if ((bool)column.Properties[markField])
                {
                    targetList.Add(column);
                }
            }

            targetList.Sort(delegate(IColumn x, IColumn y)
            {
                if ((int)x.Properties[orderField] == (int)y.Properties[orderField])
                {
                    return 0;
                }

                return (int)x.Properties[orderField] > (int)y.Properties[orderField] ? 1 : -1;
            });
        }

    }
}

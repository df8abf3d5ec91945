/*
 * Builds a BarcodeSetting for one functional id by reading a chain of barcode-source tables inside
 * a single read-uncommitted transaction on one connection. The setting row supplies the ids of a
 * query source and a store source. SourceBuilder builds each of them, and a new Source wraps each
 * one. BuildQuerySource and BuildStoreSource then add one Column per configured row and copy that
 * row into the column's Properties, and those copied flags and orders decide which columns
 * AppendColumnToList and AddColumnToGroup place in each list. Copy mappings run last because they
 * look columns up by id in the two filled sources.
 */
using System;
using System.Data;
using Furious;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business.Metadata
{
    public class BarcodeSettingBuilder
    {
        /// <summary>
        /// Read from the global singleton on every access; DbSelvirio and CommHelper both resolve
        /// through it.
        /// </summary>
        protected IContainerAdapter ContainerAdapter
        {
            get { return Global.Instance.ContainerAdapter; }
        }

        /// <summary>
        /// Resolved from the container on each access rather than cached in a field; the methods
        /// below share work only through the transaction passed between them.
        /// </summary>
        protected ISingleDbAccess DbSelvirio
        {
            get { return ContainerAdapter.Resolve<ISingleDbAccess>(); }
        }

        protected IHelper CommHelper
        {
            get
            {
                return ContainerAdapter.Resolve<IHelper>();
            }
        }

        /// <summary>
        /// Returns a populated setting for functionalId; accountNumber is only forwarded to
        /// SourceBuilder.CreateSource. Every query uses the same transaction, and the using blocks
        /// dispose the transaction and connection when the method returns or throws.
        /// </summary>
        public BarcodeSetting CreateSetting(Guid functionalId, string accountNumber)
        {
            using (var conn = DbSelvirio.CreateConnection())
            using (var tran = conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
            {
                // The '{0}' placeholder is filled with functionalId. The row's FRowID is the key
                // for every later child table: query columns, store columns, property groups and
                // copy mappings.
                var settingRecord = DbSelvirio.ExecuteDbRecord(tran, "SELECT FRowID,FFunctionalID,FQuerySourceID,FStoreSourceID,FReportType,FCanAppendBarcodes FROM T_BarcodeSource WHERE FFunctionalID='{0}'", functionalId);
                var sourceBuilder = new SourceBuilder();

                // Both source ids come from the setting row and are built within the open
                // transaction, so SourceBuilder reads through the same connection.
                var querySource = sourceBuilder.CreateSource((Guid)settingRecord["FQuerySourceID"], accountNumber, tran);
                var storeSource = sourceBuilder.CreateSource((Guid)settingRecord["FStoreSourceID"], accountNumber, tran);

                // Each wrapper copies id, name, alias and title from its built source and takes
                // that source as its last argument; the Build methods later resolve link columns
                // through the wrapper's PrimarySource. ReportTemplateType and CanAppendBarcodes
                // are direct casts, so a DBNull in FReportType or FCanAppendBarcodes throws
                // InvalidCastException.
                var setting = new BarcodeSetting
                {
                    QuerySource = new Source(querySource.Id, querySource.Name, querySource.Alias, querySource.Title, querySource),
                    StoreSource = new Source(storeSource.Id, storeSource.Name, storeSource.Alias, storeSource.Title, storeSource),
                    ReportTemplateType = (ReportTemplateType)settingRecord["FReportType"],
                    CanAppendBarcodes = (bool)settingRecord["FCanAppendBarcodes"]
                };

                // Columns must exist on both wrapped sources before the lists below are filled,
                // because AppendColumnToList only scans columns already added.
                BuildQuerySource(setting.QuerySource, settingRecord.GetValue<Guid>("FRowID"), tran);
                BuildStoreSource(setting.StoreSource, settingRecord.GetValue<Guid>("FRowID"), tran);

                // Each call keeps the columns whose flag property is true and sorts them by the
                // paired order property. For example, store columns with FIsReportColumn true and
                // FReportOrder 3, 1, 2 end up in StoreReportColumns in the order 1, 2, 3. The
                // query-column table selects only the query and display flags, so only those two
                // lists are built from QuerySource.
                AppendColumnToList(setting.QueryInGridColumns, setting.QuerySource, "FIsDisplayColumn", "FDisplayOrder");
                AppendColumnToList(setting.QuerySearchColumns, setting.QuerySource, "FIsQueryColumn", "FQueryOrder");
                AppendColumnToList(setting.StoreInGridColumns, setting.StoreSource, "FIsDisplayColumn", "FDisplayOrder");
                AppendColumnToList(setting.StoreSearchColumns, setting.StoreSource, "FIsQueryColumn", "FQueryOrder");
                AppendColumnToList(setting.StoreInAppendColumns, setting.StoreSource, "FIsStoreColumn", "FStoreOrder");
                AppendColumnToList(setting.StoreReportColumns, setting.StoreSource, "FIsReportColumn", "FReportOrder");

                // Groups are read ordered by FOrder, so StoreInPropertyColumns receives them
                // already sorted. Each group's row id is matched against FPropertyGroupID on the
                // store columns.
                var columnGroupTable = DbSelvirio.ExecuteTable(tran, @"SELECT FRowID
                                                  ,FBarcodeSourceID
                                                  ,FChsName
                                                  ,FChtName
                                                  ,FEnName
                                                  ,FOrder
                                              FROM T_BarcodeSource_ProperyGroup WHERE FBarcodeSourceID='{0}'
                                                ORDER BY FOrder", settingRecord["FRowID"]);

                foreach (DataRowView recordRow in columnGroupTable.DefaultView)
                {
                    // Name and Title both come from CommHelper.GetLocalName applied to the row,
                    // which carries FChsName, FChtName and FEnName. Alias is set to an empty
                    // string, and BarcodeSetting gives the group a back reference through its
                    // internal setter.
                    var columnGroup = new ColumnGroup()
                    {
                        Id = (Guid)recordRow["FRowID"],
                        BarcodeSetting = setting,
                        Name = CommHelper.GetLocalName(recordRow),
                        Order = (int)recordRow["FOrder"],
                        Title = CommHelper.GetLocalName(recordRow),
                        Alias = string.Empty,
                    };

                    columnGroup.Properties.CopyFrom(CommHelper.GetHashtableByRow(recordRow));
                    // Collects the store columns flagged FIsPropertyColumn whose FPropertyGroupID
                    // equals this group's id, sorted by FPropertyOrder. A store column holds a
                    // single group id, so it joins at most one group.
                    AddColumnToGroup(columnGroup.Columns, setting.StoreSource, columnGroup.Id);
                    setting.StoreInPropertyColumns.Add(columnGroup);
                }

                // Each mapping row pairs a query column id with a store column id. Both are looked
                // up among the Column objects created above, whose Id is the FRowID of their
                // column row.
                var copyMappingTable = DbSelvirio.ExecuteTable(tran, @"SELECT FRowID,FBarcodeSourceID,FQueryColumnID,FStoreColumnID FROM T_BarcodeSource_CopyMapping WHERE FBarcodeSourceID='{0}'", settingRecord["FRowID"]);
                foreach (DataRowView recordRow in copyMappingTable.DefaultView)
                {
                    setting.ColumnMappings.Add(new ColumnMapping
                    {
                        QueryColumn = setting.QuerySource.FindColumn((Guid)recordRow["FQueryColumnID"]),
                        StoreColumn = setting.StoreSource.FindColumn((Guid)recordRow["FStoreColumnID"])
                    });
                }

                return setting;
            }
        }

        /// <summary>
        /// Filters storeSource.Columns by FIsPropertyColumn and a matching FPropertyGroupID, then
        /// sorts the target list by FPropertyOrder. The bool cast runs on every column, so each
        /// store column needs FIsPropertyColumn as a bool; the group id is cast only when the flag
        /// is true, because &amp;&amp; short-circuits.
        /// </summary>
        private static void AddColumnToGroup(System.Collections.Generic.List<IColumn> targetColumns, ISource storeSource, Guid propertyGroupId)
        {
            foreach (IColumn column in storeSource.Columns)
            {
                if ((bool)column.Properties["FIsPropertyColumn"] && (Guid)column.Properties["FPropertyGroupID"] == propertyGroupId)
                {
                    targetColumns.Add(column);
                }
            }

            // The comparer returns only -1, 0 or 1. List.Sort is not stable, so columns with equal
            // FPropertyOrder may come out in any relative order.
            targetColumns.Sort(delegate(IColumn x, IColumn y)
            {
                if ((int)x.Properties["FPropertyOrder"] == (int)y.Properties["FPropertyOrder"])
                {
                    return 0;
                }

                return (int)x.Properties["FPropertyOrder"] > (int)y.Properties["FPropertyOrder"] ? 1 : -1;
            });
        }

        /// <summary>
        /// Adds to targetList every column of columnSource whose markField property is true, then
        /// sorts the whole target list by orderField. Any entries already in the list are therefore
        /// re-sorted along with the new ones and must also carry orderField as an int.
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

        /// <summary>
        /// Creates one Column per T_BarcodeSource_QueryColumn row of the setting. Its name and
        /// alias are taken from the linked column's alias, and its title from the row's local name.
        /// The link column is looked up by FLinkColumnID in the wrapper's PrimarySource; when it is
        /// not found, an Exception naming the row's FEnName and the primary source title aborts the
        /// whole CreateSetting call.
        /// </summary>
        private void BuildQuerySource(ISource querySource, Guid barcodeSettingId, System.Data.Common.DbTransaction readonlyTran)
        {
            var columnRecords = DbSelvirio.ExecuteTable(readonlyTran, @"SELECT FRowID
                              ,FBarcodeSourceID
                              ,FLinkColumnID
                              ,FChsName
                              ,FChtName
                              ,FEnName
                              ,FAlias
                              ,FIsQueryColumn
                              ,FQueryOrder
                              ,FIsDisplayColumn
                              ,FDisplayOrder
                          FROM T_BarcodeSource_QueryColumn WHERE FBarcodeSourceID='{0}'", barcodeSettingId);

            foreach (DataRow recordRow in columnRecords.Rows)
            {
                var linkColumn = querySource.PrimarySource.FindColumn((Guid)recordRow["FLinkColumnID"]);
                if (linkColumn == null)
                {
                    throw new Exception(string.Format("can't find {0} in {1}", recordRow["FEnName"], querySource.PrimarySource.Title));
                }

                var record = new Column((Guid)recordRow["FRowID"],
                                        linkColumn.Alias,
                                        linkColumn.Alias,
                                        CommHelper.GetLocalName(recordRow),
                                        querySource,
                                        linkColumn);

                // The row values are copied into Properties next to the typed fields, and the
                // later flag and order lookups read from those Properties.
                record.Properties.CopyFrom(CommHelper.GetHashtableByRow(recordRow));
                querySource.Columns.Add(record);
            }
        }

        /// <summary>
        /// Builds columns the same way as BuildQuerySource, but from T_BarcodeSource_StoreColumn
        /// rows. These rows also carry readonly, report, property-group and store flags and orders,
        /// which the store lists and AddColumnToGroup read from Properties after the copy below.
        /// </summary>
        private void BuildStoreSource(ISource storeSource, Guid barcodeSettingId, System.Data.Common.DbTransaction readonlyTran)
        {
            var columnRecords = DbSelvirio.ExecuteTable(readonlyTran, @"SELECT FRowID
                              ,FBarcodeSourceID
                              ,FPropertyGroupID
                              ,FLinkColumnID
                              ,FChsName
                              ,FChtName
                              ,FEnName
                              ,FAlias
                              ,FIsReadonly
                              ,FIsQueryColumn
                              ,FQueryOrder
                              ,FIsDisplayColumn
                              ,FDisplayOrder
                              ,FIsReportColumn
                              ,FReportOrder
                              ,FIsPropertyColumn
                              ,FPropertyOrder
                              ,FIsStoreColumn
                              ,FStoreOrder
                          FROM T_BarcodeSource_StoreColumn WHERE FBarcodeSourceID='{0}'", barcodeSettingId);

            foreach (DataRow recordRow in columnRecords.Rows)
            {
                var linkColumn = storeSource.PrimarySource.FindColumn((Guid)recordRow["FLinkColumnID"]);
                var record = new Column((Guid)recordRow["FRowID"],
                                        linkColumn.Alias,
                                        linkColumn.Alias,
                                        CommHelper.GetLocalName(recordRow),
                                        storeSource,
                                        linkColumn);

                record.Properties.CopyFrom(CommHelper.GetHashtableByRow(recordRow));
                storeSource.Columns.Add(record);
            }
        }
    }
}

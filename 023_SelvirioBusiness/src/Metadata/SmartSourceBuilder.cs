/*
 * Builds a tree of SmartSource objects from smart-source metadata rows and remembers, for each
 * built source and column, the row it came from. CreateSetting reads the root source row, all its
 * descendant rows, their column and relation rows inside one read-uncommitted transaction, and
 * packs them with the resolved ISource objects into a SmartSourceSetting. CreateSmartSource then
 * walks that setting recursively: it stores it in RecordSetting, builds each SmartSource, prunes
 * and tags its columns, recurses into child rows and links join columns to the parent. The
 * indexers and Find methods search the two record dictionaries that these builds fill, which keep
 * growing across builds until replaced through their setters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;

namespace Selvirio.Business.Metadata
{
    public class SmartSourceBuilder
    {
        /// <summary>
        /// Setting read by CreateSmartColumns and CreateSmartRelation; CreateSmartSource assigns it
        /// before calling them, so calling those helpers directly needs RecordSetting set first.
        /// </summary>
        private SmartSourceSetting recordSetting;
        private ISmartDbAccess smartDbAccess;
        private ISingleDbAccess singleDbAccess;
        protected IContainerAdapter ContainerAdapter
        {
            get
            {
                return Global.Instance.ContainerAdapter;
            }
        }
        protected IProxyFactory ProxyFactory
        {
            get
            {
                return ContainerAdapter.Resolve<IProxyFactory>();
            }
        }
        /// <summary>
        /// Resolved through the proxy factory on first read and cached in singleDbAccess, so later
        /// reads reuse the same instance.
        /// </summary>
        protected ISingleDbAccess MelnomexDbAccess
        {
            get
            {
                if (singleDbAccess != null)
                {
                    return singleDbAccess;
                }
                singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
                return singleDbAccess;
            }
        }
        public ISmartDbAccess MelnomexSmartAccess
        {
            get
            {
                if (smartDbAccess != null)
                {
                    return smartDbAccess;
                }
                smartDbAccess = ProxyFactory.ResolveProxy<ISmartDbAccess>();
                return smartDbAccess;
            }
        }
        /// <summary>
        /// Unlike the proxy-backed properties above, this resolves from the container on every read
        /// without caching; the CreateSetting path uses these server-side accessors.
        /// </summary>
        protected ISingleDbAccess ServerMelnomexDbAccess
        {
            get
            {
                return ContainerAdapter.Resolve<ISingleDbAccess>();
            }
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
        /// Each built source or column maps to its metadata row; a rebuilt key has its row replaced
        /// rather than added twice.
        /// </summary>
        private readonly Dictionary<SmartSource, IgnoreCaseHashtable>
            smartSourceRecords = new Dictionary<SmartSource, IgnoreCaseHashtable>();
        private readonly Dictionary<SmartColumn, IgnoreCaseHashtable>
            smartColumnRecords = new Dictionary<SmartColumn, IgnoreCaseHashtable>();

        public IgnoreCaseHashtable this[SmartSource smartSource]
        {
            get
            {
                // The dictionary indexer throws KeyNotFoundException for a source that was never
                // built here.
                IgnoreCaseHashtable record = smartSourceRecords[smartSource];
                return record;
            }
        }

        /// <summary>
        /// Linear search over source rows first, then column rows, returning the first whose FRowID
        /// equals objectId, or null; the unboxing cast needs every stored row to hold a Guid in
        /// FRowID.
        /// </summary>
        public IgnoreCaseHashtable this[Guid objectId]
        {
            get
            {
                foreach (var record in smartSourceRecords.Values)
                {
                    if ((Guid)record["FRowID"] == objectId)
                    {
                        return record;
                    }
                }
                foreach (var record in smartColumnRecords.Values)
                {
                    if ((Guid)record["FRowID"] == objectId)
                    {
                        return record;
                    }
                }
                return null;
            }
        }

        public IgnoreCaseHashtable this[SmartColumn smartColumn]
        {
            get
            {
                return smartColumnRecords[smartColumn];
            }
        }

        /// <summary>
        /// Reverse lookup from a row id to the SmartSource built from it, in dictionary order; null
        /// when nothing matches.
        /// </summary>
        public SmartSource FindSource(Guid sourceId)
        {
            foreach (SmartSource source in smartSourceRecords.Keys)
            {
                if ((Guid)smartSourceRecords[source]["FRowID"] == sourceId)
                {
                    return source;
                }
            }
            return null;
        }

        public SmartColumn FindColumn(Guid columnId)
        {
            foreach (SmartColumn column in smartColumnRecords.Keys)
            {
                if ((Guid)smartColumnRecords[column]["FRowID"] == columnId)
                {
                    return column;
                }
            }
            return null;
        }

        public Dictionary<SmartSource, IgnoreCaseHashtable> SourceRecords
        {
            get
            {
                return smartSourceRecords;
            }
            // The setter copies entries into the existing dictionary instead of swapping it, so a
            // dictionary previously returned by the getter stays current; null leaves the contents
            // unchanged.
            set
            {
                if (value == null)
                {
                    return;
                }
                smartSourceRecords.Clear();
                foreach (SmartSource smartSource in value.Keys)
                {
                    smartSourceRecords.Add(smartSource, value[smartSource]);
                }
            }
        }

        public Dictionary<SmartColumn, IgnoreCaseHashtable> ColumnRecords
        {
            get
            {
                return smartColumnRecords;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                smartColumnRecords.Clear();
                foreach (SmartColumn smartColumn in value.Keys)
                {
                    smartColumnRecords.Add(smartColumn, value[smartColumn]);
                }
            }
        }

        public SmartSourceSetting RecordSetting
        {
            get
            {
                return recordSetting;
            }
            set
            {
                recordSetting = value;
            }
        }
        /// <summary>
        /// 不支持跨套账查询
        /// </summary>
        public SmartSourceSetting CreateSetting(Guid sourceId, Guid ownerId)
        {
            using (var connection = ServerMelnomexDbAccess.CreateConnection())
            {
                // All reads share one read-uncommitted transaction, which is disposed without a
                // commit once the setting is built.
                using (var trans = connection.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    var accountingTable = ServerMelnomexDbAccess.ExecuteTable(trans, string.Format("Select * From V_Erp"));
                    // An empty ownerId means no owner restriction, since "1=1" is always true;
                    // otherwise the helper builds an FOwnerID filter from the V_Erp rows.
                    var ownerFilter = ownerId == Guid.Empty ? "1=1" : CommHelper.GetSupportOwnerFilter(accountingTable, ownerId, "FOwnerID");
                    var setting = CreateSetting(trans, sourceId, ownerId, string.Empty, ownerFilter);
                    return setting;
                }
            }
        }
        /// <summary>
        /// 不支持跨套账查询
        /// </summary>
        public SmartSourceSetting CreateSetting(Guid sourceId, string accountNumber)
        {
            using (var connection = ServerMelnomexDbAccess.CreateConnection())
            {
                using (var trans = connection.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    // The account number is escaped by QuoteLiteral before being placed inside the
                    // quoted literal.
                    var accountingSetting = ServerMelnomexDbAccess.ExecuteDbRecord(trans, "Select * From T_ErpInstance Where FNumber='{0}'", QuoteLiteral(accountNumber));
                    // When no instance row matches the number, ownerId stays empty and the filter
                    // below falls back to "1=1".
                    var ownerId = accountingSetting == null ? Guid.Empty : (Guid)accountingSetting["FRowID"];
                    var accountingTable = ServerMelnomexDbAccess.ExecuteTable(trans, string.Format("Select * From V_Erp"));
                    var ownerFilter = accountingSetting == null
                                          ? "1=1"
                                          : CommHelper.GetSupportOwnerFilter(accountingTable, ownerId, "FOwnerID");
                    // Passing Guid.Empty with a non-empty accountNumber makes the inner
                    // CreateSetting resolve each ISource by account number instead of by owner.
                    var setting = CreateSetting(trans, sourceId, Guid.Empty, accountNumber, ownerFilter);
                    return setting;
                }
            }
        }
        /// <summary>
        /// 不支持跨套账查询
        /// </summary>
        protected SmartSourceSetting CreateSetting(DbTransaction trans, Guid sourceId, Guid ownerId, string accountNumber, string ownerFilter)
        {
            // The root row must pass ownerFilter too; if it is missing or filtered out the method
            // returns null and nothing else is read.
            var sourceRecord =
                ServerMelnomexDbAccess.ExecuteDbRecord(trans,
                                                  string.Format(
                                                      "SELECT * FROM T_SmartSource WHERE FRowID = '{0}' And ({1})",
                                                      sourceId, ownerFilter));
            if (sourceRecord != null)
            {
                IList<IgnoreCaseHashtable> sourceRecords =
                        GetChildSourceRecords((Guid)sourceRecord["FRowID"], trans);
                // The root goes to index 0 so it precedes the descendants that
                // GetChildSourceRecords returns.
                sourceRecords.Insert(0, sourceRecord);
                var ids = string.Empty;
                foreach (IgnoreCaseHashtable childRecord in sourceRecords)
                {
                    // Builds a quoted comma-separated id list for the IN clauses; for a root A
                    // with children B and C the result is 'A','B','C'.
                    ids = ids == string.Empty ? string.Format("'{0}'", childRecord["FRowID"]) : string.Format("{0},'{1}'", ids, childRecord["FRowID"]);
                }
                IList<IgnoreCaseHashtable> columnRecords =
                    ServerMelnomexDbAccess.ExecuteDbRecords(trans,
                                                       string.Format(
                                                           "SELECT * FROM T_SmartSource_Column t1 LEFT JOIN V_MetadataColumn t2 ON t1.FLinkColumnID = t2.FRowID WHERE t1.FSourceID IN ({0}) And ({1})",
                                                           ids, ownerFilter.Replace("FOwnerID", "t1.FOwnerID")));
                // Only relations whose child source lies in this tree are loaded.
                IList<IgnoreCaseHashtable> relationRecords =
                    ServerMelnomexDbAccess.ExecuteDbRecords(trans,
                                                       string.Format(
                                                           "SELECT * FROM T_SmartSource_Relation WHERE FChildSourceID IN ({0})",
                                                           ids));
                var sources = new Dictionary<Guid, ISource>();
                foreach (IgnoreCaseHashtable childRecord in sourceRecords)
                {
                    SourceBuilder builder = new SourceBuilder();
                    // The account-number overload is used only when no owner is given and an
                    // account number is; every other case, including empty owner with no account,
                    // goes by ownerId.
                    var source = (ownerId == Guid.Empty && !string.IsNullOrEmpty(accountNumber)) ? builder.CreateSource((Guid)childRecord["FLinkSourceID"], accountNumber, trans) : builder.CreateSource((Guid)childRecord["FLinkSourceID"], ownerId, trans);
                    // Rows whose ISource cannot be resolved are left out of Sources, so GetSource
                    // later returns null for them.
                    if (source != null)
                    {
                        // Keyed by the smart-source row id, not FLinkSourceID, which is the key
                        // CreateSmartSource passes to GetSource.
                        sources.Add((Guid)childRecord["FRowID"], source);
                    }
                }
                var setting = new SmartSourceSetting
                                  {
                                      ParentSourceId = sourceId
                                  };
                setting.SourceRecords.AddRange(sourceRecords);
                setting.ColumnRecords.AddRange(columnRecords);
                setting.RelationRecords.AddRange(relationRecords);
                foreach (var source in sources)
                {
                    setting.Sources.Add(source.Key, source.Value);
                }
                return setting;
            }
            return null;
        }

        /// <summary>
        /// Collects every descendant row of parentSourceId: all direct children first, then each
        /// child's descendants in turn; for root children B and C where B has child D the result is
        /// B, C, D.
        /// </summary>
        public List<IgnoreCaseHashtable> GetChildSourceRecords(Guid parentSourceId, DbTransaction readonlyTran)
        {
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            var childRecords = ServerMelnomexDbAccess.ExecuteDbRecords(readonlyTran,
                                              string.Format(
                                                  "SELECT * FROM T_SmartSource WHERE FParentSourceID = '{0}'",
                                                  parentSourceId));
            records.AddRange(childRecords);
            if (childRecords != null && childRecords.Count > 0)
            {
                foreach (var childRecord in childRecords)
                {
                    var rs = GetChildSourceRecords((Guid)childRecord["FRowID"], readonlyTran);
                    records.AddRange(rs);
                }
            }
            return records;
        }

        /// <summary>
        /// Builds a root source: no parent, so no relation is created for it.
        /// </summary>
        public SmartSource CreateSmartSource(Guid sourceId, SmartSourceSetting cacheSetting, Guid ownerId)
        {
            SmartSource smartSource = CreateSmartSource(sourceId, cacheSetting, ownerId, null);
            return smartSource;
        }

        /// <summary>
        /// When cacheSetting is null a fresh setting is loaded for sourceId; recursive calls pass
        /// RecordSetting on, so the whole tree is built from one setting.
        /// </summary>
        public SmartSource CreateSmartSource(Guid sourceId, SmartSourceSetting cacheSetting, Guid ownerId, SmartSource parentSource)
        {
            RecordSetting = cacheSetting ?? MelnomexSmartAccess.CreateSmartSourceSetting(sourceId, ownerId);
            var sourceRecord = RecordSetting.GetSourceRecord(sourceId);
            // Sources is keyed by smart-source row id, matching how CreateSetting filled it.
            ISource source = RecordSetting.GetSource((Guid)sourceRecord["FRowID"]);
            var sourceBuilder = new SourceBuilder { DbAccess = this.MelnomexDbAccess, Helper = new Helper() };
            var smartSource = sourceBuilder.CreateSmartSource(source, null);
            // The key is the smart-source id as text.
            smartSource.Key = sourceId.ToString();
            smartSource.ParentSource = parentSource;
            // Rebuilding an already known source replaces its row instead of adding a second
            // entry.
            if (SourceRecords.ContainsKey(smartSource))
            {
                SourceRecords[smartSource] = sourceRecord;
            }
            else
            {
                SourceRecords.Add(smartSource, sourceRecord);
            }
            // Columns must be pruned and tagged with FRowID before children are built, because
            // each child's CreateSmartRelation looks up this source's columns by FRowID.
            CreateSmartColumns(sourceId, smartSource);
            IList<IgnoreCaseHashtable> childSourceRecords = RecordSetting.GetChilds(sourceId);
            foreach (var childRecord in childSourceRecords)
            {
                var childSourceId = (Guid)childRecord["FRowID"];
                var childSmartSource = CreateSmartSource(childSourceId, RecordSetting, ownerId, smartSource);
                smartSource.Childs.Add(childSmartSource);
            }
            // Only non-root sources get a relation to their parent.
            if (parentSource != null)
            {
                CreateSmartRelation(sourceId, smartSource, parentSource);
            }
            return smartSource;
        }

        /// <summary>
        /// 不支持跨套账查询
        /// </summary>
        public SmartSource CreateSmartSource(Guid sourceId, SmartSourceSetting cacheSetting, string accountNumber)
        {
            SmartSource smartSource = CreateSmartSource(sourceId, cacheSetting, accountNumber, null);
            return smartSource;
        }

        /// <summary>
        /// 不支持跨套账查询
        /// </summary>
        public SmartSource CreateSmartSource(Guid sourceId, SmartSourceSetting cacheSetting, string accountNumber, SmartSource parentSource)
        {
            // Same flow as the owner-based overload, except the setting is loaded by account
            // number and that number is passed down to every child.
            RecordSetting = cacheSetting ?? MelnomexSmartAccess.CreateSmartSourceSetting(sourceId, accountNumber);
            var sourceRecord = RecordSetting.GetSourceRecord(sourceId);
            ISource source = RecordSetting.GetSource((Guid)sourceRecord["FRowID"]);
            var sourceBuilder = new SourceBuilder { DbAccess = this.MelnomexDbAccess, Helper = new Helper() };
            var smartSource = sourceBuilder.CreateSmartSource(source, null);
            smartSource.Key = sourceId.ToString();
            smartSource.ParentSource = parentSource;
            if (SourceRecords.ContainsKey(smartSource))
            {
                SourceRecords[smartSource] = sourceRecord;
            }
            else
            {
                SourceRecords.Add(smartSource, sourceRecord);
            }
            CreateSmartColumns(sourceId, smartSource);
            IList<IgnoreCaseHashtable> childSourceRecords = RecordSetting.GetChilds(sourceId);
            foreach (var childRecord in childSourceRecords)
            {
                var childSourceId = (Guid)childRecord["FRowID"];
                var childSmartSource = CreateSmartSource(childSourceId, RecordSetting, accountNumber, smartSource);
                smartSource.Childs.Add(childSmartSource);
            }
            if (parentSource != null)
            {
                CreateSmartRelation(sourceId, smartSource, parentSource);
            }
            return smartSource;
        }

        /// <summary>
        /// Keeps only the columns that have a column row for this source, matched by FieldAlias
        /// against FColumnName ignoring case and surrounding spaces, so " Amount" matches "amount".
        /// </summary>
        protected void CreateSmartColumns(Guid sourceId, SmartSource smartSource)
        {
            List<IgnoreCaseHashtable> columnRecords = RecordSetting.GetColumns(sourceId);
            // Unmatched columns are collected and removed after the loop because removing from
            // Columns while enumerating it would fail.
            List<SmartColumn> deleteColumns = new List<SmartColumn>();
            foreach (SmartColumn column in smartSource.Columns)
            {
                bool find = false;
                foreach (IgnoreCaseHashtable columnRecord in columnRecords)
                {
                    if (column.FieldAlias.ToLower().Trim() == columnRecord["FColumnName"].ToString().ToLower().Trim())
                    {
                        // FRowID is set to the linked metadata column id, which is the id relation
                        // rows refer to.
                        column.Properties["FRowID"] = (Guid)columnRecord["FLinkColumnID"];
                        if (ColumnRecords.ContainsKey(column))
                        {
                            ColumnRecords[column] = columnRecord;
                        }
                        else
                        {
                            ColumnRecords.Add(column, columnRecord);
                        }
                        // Primary-key columns are flagged from the row's FIsPrimary value.
                        if ((bool)columnRecord["FIsPrimary"])
                        {
                            smartSource.PrimaryColumns.Add(column);
                        }
                        find = true;
                        // The first matching row wins; later rows with the same name are ignored.
                        break;
                    }
                }
                if (!find)
                {
                    deleteColumns.Add(column);
                }
            }
            foreach (SmartColumn deleteColumn in deleteColumns)
            {
                smartSource.Columns.Remove(deleteColumn);
            }
        }

        /// <summary>
        /// Links a child source to its parent through relation rows whose child is this source;
        /// relations naming a pruned or unknown column on either side are skipped.
        /// </summary>
        protected void CreateSmartRelation(Guid childSourceId, SmartSource childSource, SmartSource parentSource)
        {
            IList<IgnoreCaseHashtable> childRelationRecords =
                RecordSetting.GetChildRelations(childSourceId);
            foreach (var childRelationRecord in childRelationRecords)
            {
                var parentColumn = GetSmartColumnByFRowID((Guid)childRelationRecord["FParentLinkColumnID"], parentSource);
                var childColumn = GetSmartColumnByFRowID((Guid)childRelationRecord["FChildLinkColumnID"], childSource);
                if (parentColumn != null && childColumn != null)
                {
                    // Child and parent columns are appended together, so index i in CurrentColumns
                    // and ParentColumns forms one join pair.
                    childSource.Relation.CurrentColumns.Add(childColumn);
                    childSource.Relation.ParentColumns.Add(parentColumn);
                }
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL string literal, e.g. a'b becomes a''b; null
        /// stays null.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The unboxing cast needs every column of smartSource to have FRowID set, which holds
        /// after CreateSmartColumns has run for that source.
        /// </summary>
        private SmartColumn GetSmartColumnByFRowID(Guid columnId, SmartSource smartSource)
        {
            foreach (SmartColumn column in smartSource.Columns)
            {
                if ((Guid)column.Properties["FRowID"] == columnId)
                {
                    return column;
                }
            }
            return null;
        }
    }
}

/*
 * Builds an in-memory model of a metadata-defined data source from database records, and turns it
 * into SQL and UI field descriptions. The private CreateSource reads the table and column records,
 * caches them per source id and builds a Source. For a source with FTableType 2 it also builds the
 * underlying primary source and, through CreateRelations and CreateRelation, the joined sources
 * and their columns, recursing through nested relations. CreateScript walks that tree into a
 * SELECT with FROM, JOIN and WHERE parts. CreateSmartSource uses the script and each column's link
 * chain to produce SmartColumn or LookupColumn entries for the UI.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Furious.Common;
using Furious.Data;
using Selvirio.Business.Properties;

#endregion

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// Holds record caches and an alias counter, so one instance builds aliases that stay distinct
    /// across every source it creates.
    /// </summary>
    public class SourceBuilder
    {
        /// <summary>
        /// Column records per source id, then per column FRowID. A source with no columns still
        /// gets an empty inner dictionary, so later lookups by source id do not throw.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, IgnoreCaseHashtable>> columnRecords = new Dictionary<Guid, Dictionary<Guid, IgnoreCaseHashtable>>();
        /// <summary>
        /// Table records per source id, with FTableType copied in. Entries are never removed, so a
        /// second build of the same id skips the table and column queries.
        /// </summary>
        private readonly Dictionary<Guid, IgnoreCaseHashtable> tableRecords = new Dictionary<Guid, IgnoreCaseHashtable>();
        private ISingleDbAccess dbAccess;
        private IHelper helper;

        /// <summary>
        /// An assigned helper wins; otherwise each get resolves a fresh one from the container, and
        /// setting null brings that fallback back.
        /// </summary>
        public IHelper Helper
        {
            get
            {
                if (helper != null)
                    return helper;
                return Furious.Common.Global.Instance.ContainerAdapter.Resolve<IHelper>();
            }
            set
            {
                helper = value;
            }
        }

        /// <summary>
        /// Same fallback as Helper: the injected access object if set, otherwise a container
        /// resolution on every get.
        /// </summary>
        public ISingleDbAccess DbAccess
        {
            get
            {
                if (dbAccess != null)
                    return dbAccess;
                return Furious.Common.Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>();
            }
            set
            {
                dbAccess = value;
            }
        }

        /// <summary>
        /// Increased before use, so the first physical table gets alias "t1", the next "t2", and so
        /// on for the life of the instance.
        /// </summary>
        private int sourceCounter;

        /// <summary>
        /// Returns null when QueryTable1 finds no row for the id. Cached records are reused, but a
        /// new Source tree is built on every call. A physical table built twice therefore gets two
        /// aliases, for example t1 and t3, which keeps repeated joins to one table apart in the
        /// SQL.
        /// </summary>
        private ISource CreateSource(DbTransaction trans, Guid sourceId, string ownerFilter)
        {
            if (!tableRecords.ContainsKey(sourceId))
            {
                IgnoreCaseHashtable tableRecord = DbAccess.ExecuteDbRecord(trans, MetadataSql.SourceBuilder_QueryTable1, sourceId);
                if (tableRecord == null)
                    return null;
                // Type 2 and other types take their detail record and column list from different
                // queries. The owner filter is formatted into the column queries to restrict the
                // columns to the current owner.
                var newTableRecord = Convert.ToInt32(tableRecord["FTableType"]) == 2
                                         ? DbAccess.ExecuteDbRecord(trans, MetadataSql.SourceBuilder_QueryTable2, sourceId)
                                         : DbAccess.ExecuteDbRecord(trans, MetadataSql.SourceBuilder_QueryTable3, sourceId);
                var columnRecordList = Convert.ToInt32(tableRecord["FTableType"]) == 2
                                           ? DbAccess.ExecuteDbRecords(trans, string.Format(MetadataSql.SourceBuilder_QueryColumn1, sourceId, ownerFilter))
                                           : DbAccess.ExecuteDbRecords(trans, string.Format(MetadataSql.SourceBuilder_QueryColumn2, sourceId, ownerFilter));

                // Created before the loop so that a source whose column query returns no rows
                // still has an entry for the lookup further down.
                if (!columnRecords.ContainsKey(sourceId))
                {
                    columnRecords.Add(sourceId, new Dictionary<Guid, IgnoreCaseHashtable>());
                }
                // If a column FRowID appears more than once, only its first record is kept.
                foreach (IgnoreCaseHashtable columnRecord in columnRecordList)
                {
                    var columnId = (Guid)columnRecord["FRowID"];
                    if (!columnRecords.ContainsKey(sourceId))
                    {
                        columnRecords.Add(sourceId, new Dictionary<Guid, IgnoreCaseHashtable>());
                    }
                    Dictionary<Guid, IgnoreCaseHashtable> curTableRecord = columnRecords[sourceId];
                    if (!curTableRecord.ContainsKey(columnId))
                    {
                        curTableRecord.Add(columnId, columnRecord);
                    }
                }
                // The type code is taken from the first query, because the detail record from
                // QueryTable2 or QueryTable3 is what gets cached.
                newTableRecord["FTableType"] = tableRecord["FTableType"];
                tableRecords.Add(sourceId, newTableRecord);
            }
            if (!tableRecords.ContainsKey(sourceId))
                return null;
            IgnoreCaseHashtable sourceRecord = tableRecords[sourceId];
            Dictionary<Guid, IgnoreCaseHashtable> columnRecord1 = columnRecords[sourceId];
            // Compares the boxed cached value with the int 2, so the branch is taken only when
            // FTableType is stored as an Int32 of 2.
            if (Equals(sourceRecord["FTableType"], 2))
            {
                // The primary source is built first, so that CreatePrimaryColumns can find its
                // columns through FindColumn.
                var primaryTableId = (Guid)sourceRecord["FPrimaryTableID"];
                ISource primarySource = CreateSource(trans, primaryTableId, ownerFilter);
                var source = new Source(sourceId, sourceRecord["FAlias"].ToString(), sourceRecord["FAlias"].ToString(), Helper.GetLocalName(sourceRecord), primarySource);
                source.Properties.CopyFrom(sourceRecord);
                // Order matters here: the view's own columns must exist before CreateRelations,
                // because CreateRelation skips root columns that FindColumn already finds on this
                // source.
                CreatePrimaryColumns(primarySource, source);
                // The view is passed as both the root and the left side; nested relations later
                // keep the view as root while the left side moves along the joins.
                CreateRelations(trans, source, source, ownerFilter);
                return source;
            }
            else
            {
                // Physical tables are always named with a generated alias, so the same table can
                // be joined more than once under different names.
                string alias = string.Format("t{0}", sourceCounter += 1);
                ISource source = new Source(sourceId, sourceRecord["FTableName"].ToString(), alias, Helper.GetLocalName(sourceRecord));
                source.Properties.CopyFrom(sourceRecord);
                // Column order follows the inner dictionary's enumeration, not FOrder; FOrder is
                // only stored on each column.
                foreach (var item in columnRecord1)
                {
                    // For a physical table both name arguments are FColumnName and there is no
                    // link column. Null FFilter or FJoinFilter values become empty strings.
                    var column = new Column(item.Key, item.Value["FColumnName"].ToString(), item.Value["FColumnName"].ToString(), Helper.GetLocalName(item.Value), source, null)
                    {
                        Order = Convert.ToInt32(item.Value["FOrder"]),
                        Where = item.Value["FFilter"] == null ? string.Empty : item.Value["FFilter"].ToString(),
                        LinkFilter = item.Value["FJoinFilter"] == null ? string.Empty : item.Value["FJoinFilter"].ToString()
                    };
                    column.Properties.CopyFrom(item.Value);
                    source.Columns.Add(column);
                }
                return source;
            }
        }

        /// <summary>
        /// Adds to the view only the columns that come straight from its primary source, meaning
        /// those with no FRelationTableID. Each one links to the primary column named by
        /// FLinkColumnID.
        /// </summary>
        private void CreatePrimaryColumns(ISource primarySource, ISource source)
        {
            Dictionary<Guid, IgnoreCaseHashtable> columnRecords = this.columnRecords[source.Id];
            foreach (var item in columnRecords)
            {
                if (item.Value["FRelationTableID"] == DBNull.Value)
                {
                    // A record whose FLinkColumnID is not among the primary source's columns
                    // produces no column at all.
                    IColumn linkColumn = primarySource.FindColumn((Guid)item.Value["FLinkColumnID"]);
                    if (linkColumn != null)
                    {
                        var column = new Column(item.Key, item.Value["FAlias"].ToString(), item.Value["FAlias"].ToString(),
                                                Helper.GetLocalName(item.Value), source, linkColumn)
                        {
                            Order = Convert.ToInt32(item.Value["FOrder"]),
                            Where = item.Value["FFilter"] == null ? string.Empty : item.Value["FFilter"].ToString(),
                            LinkFilter = item.Value["FJoinFilter"] == null ? string.Empty : item.Value["FJoinFilter"].ToString()
                        };
                        column.Properties.CopyFrom(item.Value);
                        source.Columns.Add(column);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one join from leftSource to rightSource, adds the columns the view takes through
        /// it, then recurses into the relations that hang off rightSource. The source parameter
        /// stays the root view through the whole recursion.
        /// </summary>
        private void CreateRelation(DbTransaction trans, ISource source, ISource leftSource, ISource rightSource, string ownerFilter,
                                    IgnoreCaseHashtable relation)
        {
            var relationTableId = (Guid)relation["FRowID"];
            // Appending string.Empty turns a null FJoinKey into "", so the join keyword slot in
            // AppendJoin is never null.
            var relationRecord = new JoinRelation(leftSource, rightSource, relation["FJoinKey"] + string.Empty);
            foreach (KeyValuePair<string, object> item in relation)
            {
                relationRecord.Properties.Add(item.Key, item.Value);
            }
            // Each detail row pairs one primary column with one foreign column. A key of two
            // columns gives two rows and two pairs.
            IList<IgnoreCaseHashtable> relationDetails = DbAccess.ExecuteDbRecords(trans, MetadataSql.SourceBuilder_QueryRelation2, relationTableId);
            foreach (IgnoreCaseHashtable relationDetail in relationDetails)
            {
                var primaryId = (Guid)relationDetail["FPrimaryColumnID"];
                var foreignId = (Guid)relationDetail["FForeignColumnID"];
                // For a physical left table, the primary column id is re-mapped repeatedly through
                // QueryColumn3 until the query returns null. The last non-null id is the one
                // looked up.
                if (leftSource.PrimarySource == null)
                {
                    object tryid = primaryId;
                    while (tryid != null)
                    {
                        tryid = DbAccess.ExecuteScalar(trans, MetadataSql.SourceBuilder_QueryColumn3, tryid);
                        if (tryid != null)
                        {
                            primaryId = (Guid)tryid;
                        }
                    }
                }
                
                // A key column not found on the left source falls back to the root view's columns.
                IColumn primaryColumn = leftSource.FindColumn(primaryId)??source.FindColumn(primaryId);
                IColumn foreignColumn = rightSource.FindColumn(foreignId);
                // Pairs are added only when both ends resolve, so the left and right lists always
                // have the same length. AppendJoin depends on that when it pairs them by index.
                if (primaryColumn != null && foreignColumn != null)
                {
                    relationRecord.LeftRelationColumns.Add(primaryColumn);
                    relationRecord.RightRelationColumns.Add(foreignColumn);
                }
            }
            // The relation is attached to the left side, which is where BuildeRelations and
            // AppendJoin later look for joins.
            leftSource.Relations.Add(relationRecord);

            // Left-side column records tied to this relation become columns of the left source,
            // linked to the right-side column named by FLinkColumnID. The link stays null if that
            // column is not found.
            Dictionary<Guid, IgnoreCaseHashtable> columns = columnRecords[leftSource.Id];
            foreach (var item in columns)
            {
                if (Equals(item.Value["FRelationTableID"], relationTableId))
                {
                    var column = new Column(item.Key, item.Value["FAlias"].ToString(), item.Value["FAlias"].ToString(), Helper.GetLocalName(item.Value), leftSource, rightSource.FindColumn((Guid)item.Value["FLinkColumnID"]))
                    {
                        Order = Convert.ToInt32(item.Value["FOrder"]),
                        Where = item.Value["FFilter"] == null ? string.Empty : item.Value["FFilter"].ToString(),
                        LinkFilter = item.Value["FJoinFilter"] == null ? string.Empty : item.Value["FJoinFilter"].ToString()
                    };
                    column.Properties.CopyFrom(item.Value);
                    leftSource.Columns.Add(column);
                }
            }

            // Root view columns tied to the relation are added as well. The FindColumn check skips
            // any that already exist, for example when the left side is the root itself and was
            // just filled by the loop above.
            columns = columnRecords[source.Id];
            foreach (var item in columns)
            {
                if (Equals(item.Value["FRelationTableID"], relationTableId) && source.FindColumn(item.Key) == null)
                {
                    var column = new Column(item.Key, item.Value["FAlias"].ToString(), item.Value["FAlias"].ToString(), Helper.GetLocalName(item.Value), source, rightSource.FindColumn((Guid)item.Value["FLinkColumnID"]))
                        {
                            Order = Convert.ToInt32(item.Value["FOrder"]),
                            Where = item.Value["FFilter"] == null ? string.Empty : item.Value["FFilter"].ToString(),
                            LinkFilter = item.Value["FJoinFilter"] == null ? string.Empty : item.Value["FJoinFilter"].ToString()
                        };
                    column.Properties.CopyFrom(item.Value);
                    source.Columns.Add(column);
                }
            }

            // QueryRelation3 selects relations below this one, using its FLogicalTableID and
            // FRowID. Each result joins rightSource, now the left side, to a newly built foreign
            // source.
            IList<IgnoreCaseHashtable> relationTableRecords = DbAccess.ExecuteDbRecords(trans, string.Format(MetadataSql.SourceBuilder_QueryRelation3, relation["FLogicalTableID"], relation["FRowID"], ownerFilter));
            foreach (var relationTableRecord in relationTableRecords)
            {
                var foreignTableId = (Guid)relationTableRecord["FForeignTableID"];
                ISource foreignSource = CreateSource(trans, foreignTableId, ownerFilter);
                CreateRelation(trans, source, rightSource, foreignSource, ownerFilter, relationTableRecord);
            }
        }

        /// <summary>
        /// Starts the join tree for leftSource: one CreateRelation per relation record found for
        /// its id under the owner filter.
        /// </summary>
        private void CreateRelations(DbTransaction trans, ISource source, ISource leftSource, string ownerFilter)
        {
            IList<IgnoreCaseHashtable> relationRecords = DbAccess.ExecuteDbRecords(trans, string.Format(MetadataSql.SourceBuilder_QueryRelation1, leftSource.Id, ownerFilter));
            foreach (var relation in relationRecords)
            {
                var rightId = (Guid)relation["FForeignTableID"];
                ISource rightSource = CreateSource(trans, rightId, ownerFilter);
                CreateRelation(trans, source, leftSource, rightSource, ownerFilter, relation);
            }
        }

        /// <summary>
        /// Follows LinkColumn to the end of the chain, so the SQL names the real table column under
        /// its real table alias. Example: alias "Cust" linked to t1.FCustomerID gives
        /// "t1.FCustomerID As Cust" when useAlias is true, or "t1.FCustomerID" when it is false.
        /// When the alias equals the name, ignoring case, no As is added. The handheld bill screen
        /// calls it without useAlias for a where condition.
        /// </summary>
        public static string GetColumnSelectScript(IColumn column, bool useAlias = false)
        {
            IColumn srcColumn = column.LinkColumn;
            while (srcColumn != null && srcColumn.LinkColumn != null)
            {
                srcColumn = srcColumn.LinkColumn;
            }
            string name = srcColumn == null ? column.Name : srcColumn.Name;
            string realSourceAlias = srcColumn == null ? column.Source.Alias : srcColumn.Source.Alias;
            string alias = column.Alias;
            if (!string.Equals(alias, name, StringComparison.CurrentCultureIgnoreCase))
            {
                if (useAlias)
                {
                    return string.Format("{0}.{1} As {2}", realSourceAlias, name, alias);
                }
            }
            return string.Format("{0}.{1}", realSourceAlias, name);
        }

        /// <summary>
        /// Follows PrimarySource to the physical table at the bottom and returns its name and
        /// alias. A view over t1 yields the table name and "t1".
        /// </summary>
        private static KeyValuePair<string, string> GetRealSourceInFrom(ISource source)
        {
            ISource realSource = source;
            for (; realSource.PrimarySource != null; realSource = realSource.PrimarySource)
            {
            }
            return new KeyValuePair<string, string>(realSource.Name,realSource.Alias);
        }

        /// <summary>
        /// Writes one JOIN line for the relation, then the joins of its right side. The source
        /// argument supplies the columns whose LinkFilter values add extra conditions.
        /// </summary>
        private static void AppendJoin(ISource source ,StringBuilder stringBuilder, IJoinRelation relation)
        {
            string filter = string.Empty;
            // Key pairs become "right = left" terms joined with AND. Two pairs give, for example,
            // "t2.FCustID = t1.FID AND t2.FOrgID = t1.FOrgID".
            for (int i = 0; i < relation.LeftRelationColumns.Count; i++)
            {
                string c1 = GetColumnSelectScript(relation.RightRelationColumns[i], false);
                string c2 = GetColumnSelectScript(relation.LeftRelationColumns[i], false);
                filter = filter == string.Empty ? string.Format("{0} = {1}", c1, c2) : string.Format("{0} AND {1} = {2}", filter, c1, c2);
            }
            string appendFilter = string.Empty;
            // Every root column linked from a right-side column that has a LinkFilter adds that
            // filter, with its tokens resolved, as a further parenthesized AND term.
            foreach (IColumn secondColumn in relation.Right.Columns)
            {
                foreach (IColumn firstColumn in source.Columns)
                {
                    if (firstColumn.IsLinkFrom(secondColumn))
                    {
                        if (!string.IsNullOrEmpty(firstColumn.LinkFilter))
                        {
                            IColumn curColumn = firstColumn;
                            // $This$ and $Field$ both stand for the filtered column itself; any
                            // other token is matched against the aliases of the root columns, and
                            // a token that matches none is left as written.
                            string expression = Regex.Replace(curColumn.LinkFilter, match =>
                            {
                                // Removes the surrounding dollar signs, so "$Qty$" becomes "Qty".
                                string declareField = match.Value.Substring(1, match.Value.Length - 2);
                                if (string.Equals(declareField, "This", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    return GetColumnSelectScript(curColumn, false);
                                }
                                if (string.Equals(declareField, "Field", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    return GetColumnSelectScript(curColumn, false);
                                }
                                IColumn column = FindColumn(source.Columns, declareField);
                                if (column != null)
                                {
                                    return GetColumnSelectScript(column, false);
                                }
                                return match.Value;
                            });
                            appendFilter = string.IsNullOrEmpty(appendFilter) ? string.Format("({0})",expression) : string.Format("{0} AND ({1})", appendFilter, expression);
                            filter = filter == string.Empty ? string.Format("({0})", expression) : string.Format("{0} AND ({1})", filter, expression);
                        }
                    }
                }
            }

            // Joins always name the physical table under its generated alias, even when the right
            // side is a view.
            KeyValuePair<string, string> realSourceName = GetRealSourceInFrom(relation.Right);
            string join = string.Format("    {3} {0} {1} ON ({2})", realSourceName.Key, realSourceName.Value ,filter,relation.JoinKey);
            stringBuilder.Append(join);
            stringBuilder.Append("\r\n");
            // A right side that is a view first emits the joins of its primary chain, so the
            // aliases those joins use are in scope.
            if (relation.Right.PrimarySource!=null)
            {
                BuildeRelations(stringBuilder, relation.Right.PrimarySource);
            }
            // Nested relations are emitted after their parent join, keeping each JOIN after the
            // one that introduces its left alias.
            foreach (IJoinRelation relation1 in relation.Right.Relations)
            {
                AppendJoin(source, stringBuilder, relation1);
            }

        }

        /// <summary>
        /// Recurses down the PrimarySource chain before handling the source's own relations. The
        /// joins of the deepest table come first and the view's joins last.
        /// </summary>
        private static void BuildeRelations(StringBuilder stringBuilder, ISource source)
        {
            if (source == null)
                return;
            if (source.PrimarySource != null)
            {
                BuildeRelations(stringBuilder, source.PrimarySource);
            }
            foreach (IJoinRelation relation in source.Relations)
            {
                AppendJoin(source, stringBuilder, relation);
            }
        }

        /// <summary>
        /// First column whose alias matches, ignoring case, or null. The loop casts each element to
        /// Column, so every element must be a Column.
        /// </summary>
        private static IColumn FindColumn(IEnumerable<IColumn> columns, string fieldName)
        {
            foreach (Column column in columns)
            {
                if (String.Equals(column.Alias, fieldName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// ANDs together the Where of every column that has one, each in parentheses. Tokens are
        /// resolved as in AppendJoin. Example: Where "$This$ &gt; 0" on a column linked to t1.FQty
        /// gives "(t1.FQty &gt; 0)". The result is empty when no column has a Where.
        /// </summary>
        private static string BuildWhereExpression(ISource source)
        {
            if (source == null)
                return null;
            string filter = string.Empty;

            foreach (IColumn column in source.Columns)
            {
                if (!string.IsNullOrEmpty(column.Where))
                {
                    IColumn curColumn = column;
                    string expression = Regex.Replace(curColumn.Where, match =>
                    {
                        string declareField = match.Value.Substring(1, match.Value.Length - 2);
                        if (string.Equals(declareField, "This", StringComparison.CurrentCultureIgnoreCase))
                        {
                            return GetColumnSelectScript(curColumn, false);
                        }
                        if (string.Equals(declareField, "Field", StringComparison.CurrentCultureIgnoreCase))
                        {
                            return GetColumnSelectScript(curColumn, false);
                        }
                        IColumn column1 = FindColumn(source.Columns, declareField);
                        if (column1 != null)
                        {
                            return GetColumnSelectScript(column1, false);
                        }
                        return match.Value;
                    }
                        );
                    filter = string.IsNullOrEmpty(filter) ? string.Format("({0})", expression) : string.Format("{0} AND ({1})", filter, expression);
                }
            }
            return filter;
        }

        /// <summary>
        /// A token is a dollar sign, word characters, at least one more character from the set of
        /// dots, word characters and plus, then a dollar sign. So "$This$" and "$Order.Qty$" match,
        /// but a single character such as "$a$" does not.
        /// </summary>
        private static readonly Regex Regex = new Regex(@"\$\w+[\.\w+]+\$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Opens its own read-uncommitted transaction, which is disposed without a commit. An empty
        /// owner id means no owner restriction ("1=1").
        /// </summary>
        public ISource CreateSource(Guid sourceId, Guid ownerId)
        {
            using (DbConnection conn = DbAccess.CreateConnection())
            {
                using (DbTransaction trans = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    DataTable erpTable = DbAccess.ExecuteTable(trans, "Select * From V_Erp");
                    // The owner filter is derived from the V_Erp rows and is applied to the
                    // FOwnerID column.
                    string ownerFilter = ownerId == Guid.Empty ? "1=1" : Helper.GetSupportOwnerFilter(erpTable, ownerId, "FOwnerID");
                    return CreateSource(trans, sourceId, ownerFilter);
                }
            }
        }

        /// <summary>
        /// Same as the owner-id overload, but the owner is looked up from an account number.
        /// </summary>
        public ISource CreateSource(Guid sourceId, string accountNumber)
        {
            using (DbConnection conn = DbAccess.CreateConnection())
            {
                using (DbTransaction trans = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    return CreateSource(sourceId, accountNumber, trans);
                }
            }
        }

        internal protected ISource CreateSource(Guid sourceId, string accountNumber, DbTransaction trans)
        {
            // Single quotes in the account number are doubled, the usual escaping for a value
            // placed inside the quoted '{0}' literal.
            var result = DbAccess.ExecuteDbRecord(trans, "Select * From T_ErpInstance Where FNumber='{0}'",
                                                   accountNumber == null ? null : accountNumber.Replace("'", "''"));
            // An unknown account number leaves the owner empty, and the filter below falls back to
            // "1=1".
            var ownerId = result == null ? Guid.Empty : (Guid)result["FRowID"];
            DataTable erpTable = DbAccess.ExecuteTable(trans, "Select * From V_Erp");
            string ownerFilter = result == null ? "1=1" : Helper.GetSupportOwnerFilter(erpTable, ownerId, "FOwnerID");
            return CreateSource(trans, sourceId, ownerFilter);
        }

        /// <summary>
        /// Uses the caller's transaction, so the caller controls its scope and isolation.
        /// </summary>
        public ISource CreateSource(Guid sourceId, Guid ownerId, DbTransaction trans)
        {

            DataTable erpTable = DbAccess.ExecuteTable(trans, "Select * From V_Erp");
            string ownerFilter = ownerId == Guid.Empty ? "1=1" : Helper.GetSupportOwnerFilter(erpTable, ownerId, "FOwnerID");
            return CreateSource(trans, sourceId, ownerFilter);
        }

        /// <summary>
        /// Produces a script such as "SELECT\r\n    t1.FID,\r\n    t1.FName As Name\r\nFROM T_Cust
        /// t1\r\n" followed by JOIN lines and an optional WHERE. Each line ends with CRLF.
        /// </summary>
        public string CreateScript(ISource source)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT\r\n");
            // Every column is written with its alias when it differs from its name; only the last
            // one has no trailing comma.
            for (int i = 0; i < source.Columns.Count; i++)
            {
                sb.Append(i != source.Columns.Count - 1 ? string.Format("    {0},", GetColumnSelectScript(source.Columns[i], true)) : string.Format("    {0}", GetColumnSelectScript(source.Columns[i], true)));
                sb.Append("\r\n");
            }
            KeyValuePair<string, string> sourceName = GetRealSourceInFrom(source);
            sb.Append(string.Format("FROM {0} {1}", sourceName.Key, sourceName.Value));
            sb.Append("\r\n");
            // Joins go between FROM and WHERE, in the order described at BuildeRelations.
            BuildeRelations(sb, source);

            // Only the root source's column filters go into WHERE; filters on joined sides appear
            // in ON clauses instead.
            string f = BuildWhereExpression(source);
            if (!string.IsNullOrEmpty(f))
            {
                sb.Append("WHERE\r\n    ");
                sb.Append(f);
            }

            return sb.ToString();
        }

        /// <summary>
        /// True when the column's link chain ends on a column of the physical table at the bottom
        /// of the source's own PrimarySource chain.
        /// </summary>
        private static bool ColumnIsInPrimarySource(IColumn column)
        {
            IColumn curColumn = column;
            ISource baseSource = column.Source;
            while (curColumn.LinkColumn != null)
            {
                curColumn = curColumn.LinkColumn;
            }
            while(baseSource.PrimarySource!=null)
            {
                baseSource = baseSource.PrimarySource;
            }
            return Equals(baseSource,curColumn.Source);
        }

        /// <summary>
        /// Builds the lookup description for a column that comes from a joined source. It lists the
        /// lookup source's searchable and displayed fields and which root fields are filled from
        /// which lookup fields. It may return a plain SmartColumn instead when the column is a key
        /// into a further join.
        /// </summary>
        private SmartColumn CreateLookupColumn(IColumn column, IColumn relationColumn, ISource viewSource)
        {
            IColumn newColumn = relationColumn.LinkColumn;
            if (newColumn != null)
            {
                ISource newViewSource = newColumn.Source;
                // While the link leads through another join rather than simply down to the linked
                // source's primary, the search moves one step along the chain and continues from
                // there.
                if (newColumn.LinkColumn != null && newViewSource.PrimarySource != newColumn.LinkColumn.Source)
                {
                    return CreateLookupColumn(column, relationColumn.LinkColumn, relationColumn.LinkColumn.Source);
                }
            }
            // The field names and caption come from the original column, whatever depth the
            // recursion reached.
            var lookup = new LookupColumn()
            {
                FieldAlias = column.Alias,
                FieldName = column.Name,
                FullName = GetColumnSelectScript(column, false),
                FieldCaption = Helper.GetLocalName(column.Properties)
            };
            // Gathers the view columns that come from the lookup's source. Their Where is pushed
            // onto the linked column, so that CreateScript below includes that filter in the
            // lookup query.
            var sourceColumns = new List<IColumn>();
            foreach (IColumn column1 in viewSource.Columns)
            {
                if (Equals(column1.LinkColumn.Source, relationColumn.LinkColumn.Source))
                {
                    sourceColumns.Add(column1);
                    if (!string.IsNullOrEmpty(column1.Where))
                    {
                        column1.LinkColumn.Where = column1.Where;
                    }
                }
            }
            // View columns whose linked column is a right-side join key of the view's relations.
            // These are left out of search and display below.
            var relationLinkColumns = new List<IColumn>();
            foreach (IJoinRelation relation in viewSource.Relations)
            {
                foreach (IColumn column1 in sourceColumns)
                {
                    if (relation.RightRelationColumns.IndexOf(column1.LinkColumn) >= 0
                        && relationLinkColumns.IndexOf(column1) < 0)
                        relationLinkColumns.Add(column1);
                }
            }


            const string where = "";
            // The lookup query is the script of the linked source with its WHERE removed and kept
            // apart, so the SqlScript can hold the base SQL and the filter separately.
            SqlParser parser = new SqlParser(CreateScript(relationColumn.LinkColumn.Source));
            string whereExpression = parser.Where;
            parser.Where = string.Empty;
            lookup.LookupProperties.Script = new SqlScript(parser.CurrentSql, whereExpression,  where);
            lookup.LookupProperties.MustFound = true;

            // Only non-key columns that trace back to their source's own physical table are
            // considered for search fields and displays.
            foreach (IColumn column1 in sourceColumns)
            {
                if (!relationLinkColumns.Contains(column1))
                {
                    if (ColumnIsInPrimarySource(column1.LinkColumn))
                    {
                        // A column that is itself the left key of a further relation leads into
                        // another join.
                        bool inIncludedChildSource = false;
                        foreach (IJoinRelation relation in column1.LinkColumn.Source.Relations)
                        {
                            if (relation.LeftRelationColumns.Contains(column1.LinkColumn))
                            {
                                inIncludedChildSource = true;
                                break;
                            }
                        }
                        // For such a key, only the column the original links from matters; it is
                        // returned as a plain SmartColumn, not as a lookup.
                        if (inIncludedChildSource)
                        {
                            if (!column.IsLinkFrom(column1.LinkColumn))
                            {
                                continue;
                            }
                            return new SmartColumn()
                                       {
                                           FieldAlias = column.Alias,
                                           FieldName = column.Name,
                                           FullName = GetColumnSelectScript(column, false),
                                           FieldCaption = Helper.GetLocalName(column.Properties)
                                       };
                        }
                        // The flags must be non-null and boxed boolean true; any other value
                        // leaves the field out.
                        if (column1.Properties["FCanSearchOnLookup"] != DBNull.Value
                            && Equals(column1.Properties["FCanSearchOnLookup"], true))
                        {
                            lookup.LookupProperties.SearchFields.Add(column1.LinkColumn.Alias);
                        }
                        if (column1.Properties["FCanDisplayOnLookup"] != DBNull.Value
                            && Equals(column1.Properties["FCanDisplayOnLookup"], true))
                        {
                            lookup.LookupProperties.Displays.Add(new ColumnDisplayProperties(column1.LinkColumn.Alias,
                                                                                             Helper.
                                                                                                 GetLocalName(
                                                                                                    column1.LinkColumn.
                                                                                                        Properties)));
                        }
                    }
                }
            }
            // For each field of the original column's source, maps it to the lookup field it
            // should be filled from.
            foreach (IColumn column1 in column.Source.Columns)
            {
                bool mapped = false;
                // A field that is or links from a left join key maps to the matching right key at
                // the same index; the first match wins.
                foreach (IJoinRelation relation in relationColumn.Source.Relations)
                {
                    if (relation.Right == relationColumn.LinkColumn.Source)
                    {
                        for (int i = 0; i < relation.LeftRelationColumns.Count; i++)
                        {
                            IColumn primaryColumn = relation.LeftRelationColumns[i];
                            IColumn forignColumn = relation.RightRelationColumns[i];
                            if (column1.IsLinkFrom(primaryColumn)||column1.Equals(primaryColumn))
                            {
                                lookup.LookupProperties.Mappings.Add(new LookupMappingProperties(column1.Alias,forignColumn.Alias));
                                mapped = true;
                                break;
                            }
                        }
                        if (mapped)
                        {
                            break;
                        }
                    }
                }
                // Otherwise every lookup-source column the field links from is mapped, so one
                // field can get several mappings.
                if (!mapped)
                {
                    foreach (IColumn column2 in relationColumn.LinkColumn.Source.Columns)
                    {
                        if (column1.IsLinkFrom(column2))
                        {
                            lookup.LookupProperties.Mappings.Add(new LookupMappingProperties(column1.Alias,column2.Alias));
                        }
                    }
                }
            }
            return lookup;
        }

        /// <summary>
        /// Walks up the PrimarySource chain alongside the column's links. While each link stays
        /// inside the next primary, the column is a direct table field; the first link that leaves
        /// that chain marks a joined field, which becomes a lookup.
        /// </summary>
        private SmartColumn CreateSmartColumn(IColumn column)
        {
            IColumn curColumn = column;
            ISource curSource = column.Source;
            for (curSource = column.Source; curSource.PrimarySource != null; curSource = curSource.PrimarySource)
            {
                // The step that leaves the primary chain is handed to CreateLookupColumn together
                // with the source reached so far.
                if (!Equals(curColumn.LinkColumn.Source, curSource.PrimarySource))
                {
                    return CreateLookupColumn(column, curColumn, curSource);
                }
                curColumn = curColumn.LinkColumn;
            }


            // Reached only when every link followed the primary chain down to the physical table.
            var smartColumn = new SmartColumn()
                         {
                             FieldAlias = column.Alias,
                             FieldName = column.Name,
                             FullName = GetColumnSelectScript(column, false),
                             FieldCaption = Helper.GetLocalName(column.Properties)
                         };
            return smartColumn;
        }

        /// <summary>
        /// A source with no parent.
        /// </summary>
        public SmartSource CreateSmartSource(ISource source)
        {
            return CreateSmartSource(source, null);
        }

        /// <summary>
        /// parentSource is passed to the SmartSource as given, and null means no parent.
        /// </summary>
        public SmartSource CreateSmartSource(ISource source, SmartSource parentSource)
        {
            var smartSource = new SmartSource(parentSource);
            // The SQL is split so that SourceScript keeps the base query and its WHERE apart.
            SqlParser parser = new SqlParser(CreateScript(source));
            string whereExpression = parser.Where;
            parser.Where = string.Empty;

            smartSource.SourceScript = new SqlScript(parser.CurrentSql,whereExpression,string.Empty);
            // TableName is the physical table at the bottom of the chain, while the caption comes
            // from the source it was asked for.
            ISource baseSource = source;
            while(baseSource.PrimarySource!=null)
            {
                baseSource = baseSource.PrimarySource;
            }
            smartSource.TableCaption = source.Title;
            smartSource.TableName = baseSource.Name;
            SmartColumn smartColumn;
            // Each column becomes a plain field or a lookup, in the source's column order.
            foreach (IColumn column in source.Columns)
            {
                smartColumn = CreateSmartColumn(column);
                if (smartColumn != null)
                {
                    smartSource.Columns.Add(smartColumn);
                }
            }
            return smartSource;
        }
    }
}

// Stand-in for the LabelCloud server's document store (MongoAccessBase, MongoDB): each document is a JSON row of
// t_documents in the server's SQLite database, keyed by database (the domain number), collection and id
// (__ROWID__, else _id). Queries match fields by equality, {$regex, $options}, {$in} or {$ne}; sort arguments order by field
// (1 up, -1 down).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using LabelCloud.Business;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class DocumentStore : MongoAccessBase
    {
        private readonly ServerData data;

        public DocumentStore(ServerData data)
        {
            this.data = data;
        }

        private static string Text(object value)
        {
            return Convert.ToString(value is DBNull ? null : value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A field equals the argument, or matches its {$regex, $options} (the plug-ins' keyword lookups), is one of its {$in}
        /// (the label stores' keys) or is not its {$ne} (a label row's duplicate check leaves the row itself out).
        /// </summary>
        private static bool Matches(IgnoreCaseHashtable document, IgnoreCaseHashtable queryArgs)
        {
            // A document that lacks a queried field fails every condition in this stub, {$ne}
            // included, so {$ne} keeps only documents that have the field with another value;
            // MongoDB's $ne also selects documents that do not contain the field.
            return queryArgs == null || queryArgs.All(arg => document.TryGetValue(arg.Key, out var value) && Matches(value, arg.Value));
        }

        internal static bool Matches(object value, object condition)
        {
            if (!(condition is IgnoreCaseHashtable operators))
                return Text(value) == Text(condition);
            if (operators.ContainsKey("$in"))
                return ((System.Collections.IEnumerable)operators["$in"]).Cast<object>().Any(item => Text(item) == Text(value));
            if (operators.ContainsKey("$ne"))
                return Text(value) != Text(operators["$ne"]);
            return Regex.IsMatch(Text(value), operators.GetString("$regex"), Text(operators.GetString("$options")).Contains("i") ? RegexOptions.IgnoreCase : RegexOptions.None);
        }

        private IList<IgnoreCaseHashtable> Find(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs,
            IgnoreCaseHashtable sortArgs = null, int skip = 0, int take = int.MaxValue)
        {
            IEnumerable<IgnoreCaseHashtable> documents = data.Db.ExecuteDbRecords(
                    "select FBody from t_documents where FDatabase = @db and FCollection = @collection",
                    new IgnoreCaseHashtable { { "@db", databaseName }, { "@collection", collectionName } })
                .Select(row => ServerData.FromJson(row.GetString("FBody")))
                .Where(document => Matches(document, queryArgs));
            foreach (var sort in (sortArgs ?? new IgnoreCaseHashtable()).Reverse())
            {
                Func<IgnoreCaseHashtable, object> key = document => document.TryGetValue(sort.Key, out var value) ? value : null;
                documents = Convert.ToInt32(sort.Value) < 0 ? documents.OrderByDescending(key, Comparer<object>.Default) : documents.OrderBy(key, Comparer<object>.Default);
            }
            // A limit of 0 is none, as the document database takes it (the screens pass the user's row limit, 0 when unset).
            return documents.Skip(skip).Take(take > 0 ? take : int.MaxValue).ToList();
        }

        private static object ValueAs(object value, Type type)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (type == typeof(Guid))
                return value is Guid ? value : new Guid(Text(value));
            return type == typeof(object) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static DataTable ToTable(string collectionName, DataTable schema, IList<IgnoreCaseHashtable> documents)
        {
            var table = schema?.Clone() ?? new DataTable(collectionName);
            if (schema == null)
                foreach (var name in documents.SelectMany(document => document.Keys).Distinct(StringComparer.OrdinalIgnoreCase))
                    table.Columns.Add(name, typeof(object));
            foreach (var document in documents)
            {
                var row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                    if (document.TryGetValue(column.ColumnName, out var value))
                        row[column] = ValueAs(value, column.DataType);
                table.Rows.Add(row);
            }
            table.AcceptChanges();
            return table;
        }

        private static string IdOf(IgnoreCaseHashtable document)
        {
            return Text(document.TryGetValue(Constant.FieldLogicKey, out var rowId) ? rowId : document.TryGetValue(Constant.FieldMongoPk, out var id) ? id : null);
        }

        public override void SaveDocument(string databaseName, string collectionName, IgnoreCaseHashtable saveData)
        {
            var id = IdOf(saveData);
            if (string.IsNullOrEmpty(id))
                saveData[Constant.FieldMongoPk] = id = Guid.NewGuid().ToString();
            data.Db.ExecuteNonQuery("insert or replace into t_documents (FDatabase, FCollection, FId, FBody) values (@db, @collection, @id, @body)",
                new IgnoreCaseHashtable { { "@db", databaseName }, { "@collection", collectionName }, { "@id", id }, { "@body", ServerData.ToJson(saveData) } });
        }

        public override void SaveDocuments(string databaseName, string collectionName, IList<IgnoreCaseHashtable> documents)
        {
            foreach (var document in documents)
                SaveDocument(databaseName, collectionName, document);
        }

        public override void SaveTable(string databaseName, string collectionName, DataTable commitTable)
        {
            foreach (DataRow row in commitTable.Rows)
            {
                var version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
                var document = new IgnoreCaseHashtable();
                foreach (DataColumn column in commitTable.Columns)
                    document[column.ColumnName] = row[column, version] is DBNull ? null : row[column, version];
                if (row.RowState == DataRowState.Deleted)
                    data.Db.ExecuteNonQuery("delete from t_documents where FDatabase = @db and FCollection = @collection and FId = @id",
                        new IgnoreCaseHashtable { { "@db", databaseName }, { "@collection", collectionName }, { "@id", IdOf(document) } });
                else if (row.RowState != DataRowState.Unchanged)
                    SaveDocument(databaseName, collectionName, document);
            }
        }

        public override void DeleteDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs)
        {
            foreach (var document in Find(databaseName, collectionName, queryArgs))
                data.Db.ExecuteNonQuery("delete from t_documents where FDatabase = @db and FCollection = @collection and FId = @id",
                    new IgnoreCaseHashtable { { "@db", databaseName }, { "@collection", collectionName }, { "@id", IdOf(document) } });
        }

        public override void DropCollection(string databaseName, string collectionName)
        {
            DeleteDocuments(databaseName, collectionName, null);
        }

        public override double GetUsedSpace(string databaseName)
        {
            return Convert.ToDouble(data.Db.ExecuteScalar("select ifnull(sum(length(FBody)), 0) from t_documents where FDatabase = @db",
                new IgnoreCaseHashtable { { "@db", databaseName } }));
        }

        public override DataTable GetTableBySchema(string databaseName, string collectionName, DataTable schema, IgnoreCaseHashtable queryArgs, int limit)
        {
            return ToTable(collectionName, schema, Find(databaseName, collectionName, queryArgs, null, 0, limit));
        }

        public override DataTable GetTableBySchema(string databaseName, string collectionName, DataTable schema, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return ToTable(collectionName, schema, Find(databaseName, collectionName, queryArgs, null, pageIndex * pageSize, pageSize));
        }

        public override DataTable GetTable(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, int limit)
        {
            return GetTableBySchema(databaseName, collectionName, null, queryArgs, limit);
        }

        public override DataTable GetTable(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return GetTableBySchema(databaseName, collectionName, null, queryArgs, pageIndex, pageSize);
        }

        public override IgnoreCaseHashtable GetDocument(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return GetDocument(databaseName, collectionName, queryArgs, null);
        }

        public override IgnoreCaseHashtable GetDocument(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs)
        {
            return Find(databaseName, collectionName, queryArgs, sortArgs, 0, 1).FirstOrDefault();
        }

        public override long GetDocumentCount(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return Find(databaseName, collectionName, queryArgs).Count;
        }

        public override IList<IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return Find(databaseName, collectionName, queryArgs);
        }

        public override IList<IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, int limit)
        {
            return Find(databaseName, collectionName, queryArgs, null, 0, limit);
        }

        public override IList<IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return Find(databaseName, collectionName, queryArgs, null, pageIndex * pageSize, pageSize);
        }

        public override IList<IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs)
        {
            return Find(databaseName, collectionName, queryArgs, sortArgs);
        }

        public override IList<IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int limit)
        {
            return Find(databaseName, collectionName, queryArgs, sortArgs, 0, limit);
        }

        public override IList<IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int pageIndex, int pageSize)
        {
            return Find(databaseName, collectionName, queryArgs, sortArgs, pageIndex * pageSize, pageSize);
        }
    }
}

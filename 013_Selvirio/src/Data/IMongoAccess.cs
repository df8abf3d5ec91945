/*
 * Document-store contract addressed by collection or table name, with filters passed as
 * IgnoreCaseHashtable query arguments. Reads return one record, a list, a long count or a
 * DataTable, and most list reads come in unbounded, limit and pageIndex-plus-pageSize forms,
 * optionally sorted. Writes save documents or a DataTable; deletion goes by filter or drops a
 * collection.
 */
using System.Collections.Generic;
using System.Data;
using Selvirio.Common;

namespace Selvirio.Data
{
    public interface IMongoAccess
    {
        void DeleteDocuments(string collectionName, IgnoreCaseHashtable queryArgs);
        void DropCollection(string collectionName);

        DataTable GetTableBySchema(string tableName, DataTable schema, IgnoreCaseHashtable queryArgs, int limit);
        /// <summary>
        /// The paging form takes two ints where the limit form takes one, so GetTableBySchema with
        /// one trailing int picks limit and with two picks paging.
        /// </summary>
        DataTable GetTableBySchema(string tableName, DataTable schema, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize);

        DataTable GetTable(string tableName, IgnoreCaseHashtable queryArgs, int limit);
        DataTable GetTable(string tableName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize);

        void SaveTable(string tableName, DataTable commitTable);
        void SaveDocument(string collectionName, IgnoreCaseHashtable document);
        void SaveDocuments(string collectionName, IList<IgnoreCaseHashtable> documents);

        IgnoreCaseHashtable GetDocument(string collectionName, IgnoreCaseHashtable queryArgs);
        IgnoreCaseHashtable GetDocument(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs);
        long GetDocumentCount(string collectionName, IgnoreCaseHashtable queryArgs);

        IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs);
        IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, int limit);
        IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize);

        /// <summary>
        /// GetDocuments(name, q, null) binds here, since null cannot convert to the int limit of
        /// the three-argument limit form.
        /// </summary>
        IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs);
        IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int limit);
        IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int pageIndex, int pageSize);
    }
}

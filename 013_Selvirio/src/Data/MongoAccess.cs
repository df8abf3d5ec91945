/*
 * Routes MongoDB document and table operations to a single MongoAccessBase implementation,
 * choosing the database for each call from the current request. MongoAccess resolves that
 * implementation once from the Unity container held by Global.Instance. On every call it reads
 * DomainNumber from the context of the request attached to the current thread and passes it as the
 * databaseName argument. MongoAccessBase declares the operations a concrete backend must supply:
 * deleting documents, dropping collections, reading into DataTables with or without a schema,
 * saving tables or documents, and querying documents with filters, sorting, limits and paging.
 */
using System.Collections.Generic;
using System.Data;
using Selvirio.Common;
using Selvirio.Communication;
using Microsoft.Practices.Unity;

namespace Selvirio.Data
{
    /// <summary>
    /// 代表一个MongoDb数据库连接操作存取器
    /// </summary>
    public sealed class MongoAccess : IMongoAccess
    {
        /// <summary>
        /// Static and read-only, so it is resolved once when the type is first used and shared by
        /// every MongoAccess instance and thread. If the container cannot resolve it, the failure
        /// surfaces as a TypeInitializationException and the type stays unusable.
        /// </summary>
        private static readonly MongoAccessBase MongoObj 
            = Global.Instance.Container.Resolve<MongoAccessBase>();

        /// <summary>
        /// 数据库关键字
        /// </summary>
        private string DbKey => CurrentContextInfo.GetValue<string>("DomainNumber");

        /// <summary>
        /// 当前请求的上下文信息
        /// </summary>
        private IgnoreCaseHashtable CurrentContextInfo
        {
            // Read afresh on each call, so a MongoAccess instance follows whichever request is
            // current on the calling thread; a call made on a thread without a request fails here.
            get
            {
                var request = ServicePortal.GetCurrentThreadRequest();
                // Both checks throw SelvirioException instead of returning null, so DbKey never
                // works from a missing context.
                if (request == null) throw new SelvirioException("Request is Null, Method:MongoAccess.CurrentContextInfo");
                if (request.contextInfo == null) throw new SelvirioException("ContextInfo is Null, Method:MongoAccess.CurrentContextInfo");
                return request.contextInfo;
            }
        }

        #region IMongoAccess Members

        /// <summary>
        /// Every member in this region follows the same pattern: DbKey is evaluated as an argument
        /// before the call, then the call is forwarded with it as the database name, so a request
        /// without context throws before the backend is touched.
        /// </summary>
        public void DeleteDocuments(string collectionName, IgnoreCaseHashtable queryArgs)
        {
            MongoObj.DeleteDocuments(DbKey, collectionName, queryArgs);
        }

        /// <summary>
        /// Forwards collectionName with the request's database key; nothing is checked here before
        /// the drop.
        /// </summary>
        public void DropCollection(string collectionName)
        {
            MongoObj.DropCollection(DbKey, collectionName);
        }

        /// <summary>
        /// Schema-guided read capped at limit rows; schema, query and limit pass through unchanged.
        /// </summary>
        public DataTable GetTableBySchema(string tableName, DataTable schema, Common.IgnoreCaseHashtable queryArgs, int limit)
        {
            return MongoObj.GetTableBySchema(DbKey, tableName, schema, queryArgs, limit);
        }

        /// <summary>
        /// Paged counterpart of the schema read; pageIndex and pageSize are not validated here.
        /// </summary>
        public DataTable GetTableBySchema(string tableName, DataTable schema, Common.IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return MongoObj.GetTableBySchema(DbKey, tableName, schema, queryArgs, pageIndex, pageSize);
        }

        /// <summary>
        /// Reads without a schema, so the backend decides the column layout of the returned
        /// DataTable.
        /// </summary>
        public DataTable GetTable(string tableName, IgnoreCaseHashtable queryArgs, int limit)
        {
            return MongoObj.GetTable(DbKey, tableName, queryArgs, limit);
        }

        /// <summary>
        /// Paged table read; pageIndex and pageSize reach the backend as given.
        /// </summary>
        public DataTable GetTable(string tableName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return MongoObj.GetTable(DbKey, tableName, queryArgs, pageIndex, pageSize);
        }

        /// <summary>
        /// Hands the whole DataTable to the backend for the request's database; the backend decides
        /// which rows get written.
        /// </summary>
        public void SaveTable(string tableName, DataTable commitTable)
        {
            MongoObj.SaveTable(DbKey, tableName, commitTable);
        }

        /// <summary>
        /// The save-or-update rule documented on MongoAccessBase.SaveDocument applies; the wrapper
        /// adds only the database key.
        /// </summary>
        public void SaveDocument(string collectionName, Common.IgnoreCaseHashtable document)
        {
            MongoObj.SaveDocument(DbKey, collectionName, document);
        }

        /// <summary>
        /// Forwards the whole list in one call; the save-or-update rule for each document belongs
        /// to the base.
        /// </summary>
        public void SaveDocuments(string collectionName, IList<IgnoreCaseHashtable> documents)
        {
            MongoObj.SaveDocuments(DbKey, collectionName, documents);
        }

        /// <summary>
        /// Returns whatever the backend returns, including null when no document matches, per the
        /// base contract.
        /// </summary>
        public IgnoreCaseHashtable GetDocument(string collectionName, Common.IgnoreCaseHashtable queryArgs)
        {
            return MongoObj.GetDocument(DbKey, collectionName, queryArgs);
        }

        /// <summary>
        /// Adds sortArgs, which the backend applies when choosing the single document to return.
        /// </summary>
        public IgnoreCaseHashtable GetDocument(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs)
        {
            return MongoObj.GetDocument(DbKey, collectionName, queryArgs, sortArgs);
        }

        /// <summary>
        /// Count of matching documents as a long, taken from the backend unchanged.
        /// </summary>
        public long GetDocumentCount(string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return MongoObj.GetDocumentCount(DbKey, collectionName, queryArgs);
        }

        /// <summary>
        /// The six GetDocuments overloads differ only in which of sortArgs, limit and paging values
        /// they pass on; each maps to the base overload with the same extra parameters.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, Common.IgnoreCaseHashtable queryArgs)
        {
            return MongoObj.GetDocuments(DbKey, collectionName, queryArgs);
        }

        /// <summary>
        /// limit is forwarded as is.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, int limit)
        {
            return MongoObj.GetDocuments(DbKey, collectionName, queryArgs, limit);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return MongoObj.GetDocuments(DbKey, collectionName, queryArgs, pageIndex, pageSize);
        }

        /// <summary>
        /// The sorting variants pass sortArgs as a second IgnoreCaseHashtable after the query.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs)
        {
            return MongoObj.GetDocuments(DbKey, collectionName, queryArgs, sortArgs);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int limit)
        {
            return MongoObj.GetDocuments(DbKey, collectionName, queryArgs, sortArgs, limit);
        }

        /// <summary>
        /// Most specific overload: query, sort and page values are all forwarded.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int pageIndex, int pageSize)
        {
            return MongoObj.GetDocuments(DbKey, collectionName, queryArgs, sortArgs, pageIndex, pageSize);
        }

        #endregion
    }

    /// <summary>
    /// MongoDB访问基类
    /// </summary>
    public abstract class MongoAccessBase
    {
        /// <summary>
        /// Implementations take the database name as their first argument; MongoAccess supplies it
        /// from the request's DomainNumber.
        /// </summary>
        public abstract void DeleteDocuments(string databaseName, string collectionName, IgnoreCaseHashtable queryArgs);

        public abstract void DropCollection(string databaseName, string collectionName);

        #region Get Table
        /// <summary>
        /// Both GetTableBySchema overloads receive a caller-supplied DataTable schema alongside the
        /// query, and MongoAccess forwards to them unchanged.
        /// </summary>
        public abstract DataTable GetTableBySchema(string databaseName, string collectionName, DataTable schema, IgnoreCaseHashtable queryArgs, int limit);

        public abstract DataTable GetTableBySchema(string databaseName, string collectionName, DataTable schema, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize);

        /// <summary>
        /// The GetTable overloads take no schema, only the query plus either a limit or a page.
        /// </summary>
        public abstract DataTable GetTable(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, int limit);

        public abstract DataTable GetTable(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize);
        #endregion

        /// <summary>
        /// Receives the DataTable to commit; MongoAccess passes it through without inspecting its
        /// rows.
        /// </summary>
        public abstract void SaveTable(string databaseName, string collectionName, DataTable commitTable);

        /// <summary>
        /// 保存一个数据文档，如果数据文档已存在，将会被修改，否则进行新建
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="saveData">保存的数据</param>
        public abstract void SaveDocument(string databaseName, string collectionName, Common.IgnoreCaseHashtable saveData);

        /// <summary>
        /// 保存一组数据文档，如果数据文档已存在，将会被修改，否则进行新建
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="collectionName"></param>
        /// <param name="documents"></param>
        public abstract void SaveDocuments(string databaseName, string collectionName, IList<Common.IgnoreCaseHashtable> documents);

        #region Get Document
        /// <summary>
        /// 获取数据库中文档存储已经使用的磁盘空间，单位是MB
        /// </summary>
        /// <returns></returns>
        public abstract double GetUsedSpace(string databaseName);

        /// <summary>
        /// 获取数据库中的一个文档数据
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <returns>如果指定的筛选器条件没有匹配项，则为 null； 否则为 IgnoreCaseHashtable</returns>
        public abstract Common.IgnoreCaseHashtable GetDocument(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs);

        /// <summary>
        /// 获取数据库中的一个文档数据
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <param name="sortArgs">排序条件</param>
        /// <returns>如果指定的筛选器条件没有匹配项，则为 null； 否则为 IgnoreCaseHashtable</returns>
        public abstract Common.IgnoreCaseHashtable GetDocument(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, Common.IgnoreCaseHashtable sortArgs);

        /// <summary>
        /// 获取数据库中满足指定的查询条件的文档总数
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <returns>满足指定的查询条件的文档总数</returns>
        public abstract long GetDocumentCount(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs);

        /// <summary>
        /// 获取数据库中符合指定查询条件的文档数据集合
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <returns>返回所有符合查询条件的数据集合</returns>
        public abstract IList<Common.IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs);

        /// <summary>
        /// 获取数据库中符合指定查询条件的的前limit条文档数据集合
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <returns>返回所有符合查询条件的前limit条数据集合</returns>
        public abstract IList<Common.IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, int limit);

        /// <summary>
        /// 获取数据库中符合指定查询条件的文档数据集合，并且按照指定的页索引和每页大小返回结果集合
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <returns>返回所有符合查询条件的数据集中此页的数据集合</returns>
        public abstract IList<Common.IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize);

        /// <summary>
        /// 获取数据库中符合指定查询条件的文档数据集合，并且进行指定的条件排序
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <param name="sortArgs">排序条件</param>
        /// <returns>返回所有符合查询条件的数据集合</returns>
        public abstract IList<Common.IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, Common.IgnoreCaseHashtable sortArgs);

        /// <summary>
        /// 获取数据库中符合指定查询条件的的前limit条文档数据集合，并且按照指定的条件排序
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <returns>返回所有符合查询条件的前limit条数据集合</returns>
        public abstract IList<Common.IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, Common.IgnoreCaseHashtable sortArgs, int limit);

        /// <summary>
        /// 获取数据库中符合指定查询条件的文档数据集合，并且按照指定的条件排序同时按照指定的页索引和每页大小返回结果集合
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="collectionName">文档结构名称</param>
        /// <param name="queryArgs">查询的条件</param>
        /// <param name="sortArgs">排序条件</param>
        /// <returns>返回所有符合查询条件的数据集中此页的数据集合</returns>
        public abstract IList<Common.IgnoreCaseHashtable> GetDocuments(string databaseName, string collectionName, Common.IgnoreCaseHashtable queryArgs, Common.IgnoreCaseHashtable sortArgs, int pageIndex, int pageSize);
        #endregion
    }
}

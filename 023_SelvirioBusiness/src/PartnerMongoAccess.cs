/*
 * Implements IMongoAccess for a single target domain that is fixed at construction, after checking
 * that the calling session may reach that domain. Every data method forwards to one shared
 * MongoAccessBase and passes the stored domain number as the first argument. Callers therefore
 * work with collection names alone and cannot switch domains per call. The permission check runs
 * only in the constructor; later calls on the same instance do not repeat it.
 */
using System.Collections.Generic;
using System.Data;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public sealed class PartnerMongoAccess : IMongoAccess
    {
        /// <summary>
        /// Resolved from the container on each use rather than cached.
        /// </summary>
        private IPartnerShip PartnerShip =>
            Global.Instance.Container.Resolve<IPartnerShip>("ServerObj");

        /// <summary>
        /// Domain number that every forwarded call is scoped to; it is set once, after the
        /// constructor check passes.
        /// </summary>
        private readonly string targetDomain;

        /// <summary>
        /// Recomputed on every access from the SessionId in the current thread's service request,
        /// so it only works while a request is being handled on this thread.
        /// </summary>
        private  Passport CallerPassport
        {
            get
            {
                var sessionId = (System.Guid) ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                return Global.Instance.Container.Resolve<ISessionManager>("ServerObj").GetPassport(sessionId);
            }
        }

        public PartnerMongoAccess(string domainNumber)
        {
            //判断企业域的合法性:只能是当前企业域 或当前领域企业域供应商企业域客户
            var rootDomainNumber =
                    CallerPassport.Properties.GetString("DomainNumber");
            // Access is allowed in three cases: the target is the caller's own domain, the
            // caller's domain is the fixed number 90000001, or CheckPartnerShip accepts the pair
            // (target, caller). Otherwise SelvirioException is thrown and no instance is created.
            // Example: caller "100" and target "100" pass without a partnership lookup because the
            // checks short-circuit.
            if (rootDomainNumber.Equals(domainNumber) == false &&
                "90000001".Equals(rootDomainNumber)==false && 
                !PartnerShip.CheckPartnerShip(domainNumber,  rootDomainNumber))
            {
                throw new SelvirioException(domainNumber + "企业域非当前企业域供应商，禁止访问.");
            }
            this.targetDomain = domainNumber;
        }

        public void DeleteDocuments(string collectionName, IgnoreCaseHashtable queryArgs)
        {
            MongoObj.DeleteDocuments(targetDomain, collectionName, queryArgs);
        }

        public void DropCollection(string collectionName)
        {
            MongoObj.DropCollection(targetDomain, collectionName);
        }

        /// <summary>
        /// The limit and pageIndex/pageSize overloads pass their arguments straight through; paging
        /// behaviour is that of MongoAccessBase.
        /// </summary>
        public DataTable GetTableBySchema(string tableName, DataTable schema, IgnoreCaseHashtable queryArgs, int limit)
        {
            return MongoObj.GetTableBySchema(targetDomain, tableName, schema, queryArgs, limit);
        }

        public DataTable GetTableBySchema(string tableName, DataTable schema, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return MongoObj.GetTableBySchema(targetDomain, tableName, schema, queryArgs, pageIndex, pageSize);
        }

        public DataTable GetTable(string tableName, IgnoreCaseHashtable queryArgs, int limit)
        {
            return MongoObj.GetTable(targetDomain, tableName, queryArgs, limit);
        }

        public DataTable GetTable(string tableName, IgnoreCaseHashtable queryArgs, int pageIndex, int pageSize)
        {
            return MongoObj.GetTable(targetDomain, tableName, queryArgs, pageIndex, pageSize);
        }

        public void SaveTable(string tableName, DataTable commitTable)
        {
            MongoObj.SaveTable(targetDomain, tableName, commitTable);
        }

        /// <summary>
        /// A table-style save of a single row dictionary maps to the same SaveDocument call as
        /// SaveDocument.
        /// </summary>
        public void SaveDicRow(string tableName, IgnoreCaseHashtable saveData)
        {
            MongoObj.SaveDocument(targetDomain, tableName, saveData);
        }

        public void SaveDocument(string collectionName, IgnoreCaseHashtable document)
        {
            MongoObj.SaveDocument(targetDomain, collectionName, document);
        }

        public void SaveDocuments(string collectionName, IList<IgnoreCaseHashtable> documents)
        {
            MongoObj.SaveDocuments(targetDomain, collectionName, documents);
        }

        public IgnoreCaseHashtable GetDocument(string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return MongoObj.GetDocument(targetDomain, collectionName, queryArgs);
        }

        public IgnoreCaseHashtable GetDocument(string collectionName, IgnoreCaseHashtable queryArgs,IgnoreCaseHashtable sortArgs)
        {
            return MongoObj.GetDocument(targetDomain, collectionName, queryArgs,sortArgs);
        }

        public long GetDocumentCount(string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return MongoObj.GetDocumentCount(targetDomain, collectionName, queryArgs);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs)
        {
            return MongoObj.GetDocuments(targetDomain, collectionName, queryArgs);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, int limit)
        {
            return MongoObj.GetDocuments(targetDomain, collectionName, queryArgs, limit);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs,
            int pageIndex, int pageSize)
        {
            return MongoObj.GetDocuments(targetDomain, collectionName, queryArgs, pageIndex, pageSize);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs)
        {
            return MongoObj.GetDocuments(targetDomain, collectionName, queryArgs, sortArgs);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs, IgnoreCaseHashtable sortArgs, int limit)
        {
            return MongoObj.GetDocuments(targetDomain,collectionName, queryArgs, sortArgs, limit);
        }

        public IList<IgnoreCaseHashtable> GetDocuments(string collectionName, IgnoreCaseHashtable queryArgs,
            IgnoreCaseHashtable sortArgs,int pageIndex, int pageSize)
        {
            return MongoObj.GetDocuments(targetDomain,collectionName, queryArgs, sortArgs, pageIndex,pageSize);
        }

        /// <summary>
        /// Static, so it is resolved once when the type is first initialised and shared by all
        /// instances whatever their target domain; unlike the "ServerObj" registrations, it is
        /// resolved without a name.
        /// </summary>
        private static readonly MongoAccessBase MongoObj = Global.Instance.Container.Resolve<MongoAccessBase>();
    }
}

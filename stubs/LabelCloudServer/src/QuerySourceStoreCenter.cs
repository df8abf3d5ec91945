// Stand-in for the LabelCloud server's query-source cache (IQuerySourceStoreCenter): the rows a plug-in pushes
// for a function (from its ERP) are documents of the domain's collection named by the function key in the
// document store (keyed by __ROWID__ where the table has it); pulls read them back by field equality.
using System;
using System.Data;
using System.Threading;
using LabelCloud.Business.DataServices;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class QuerySourceStoreCenter : IQuerySourceStoreCenter
    {
        private readonly MongoAccessBase store;

        public QuerySourceStoreCenter(MongoAccessBase store)
        {
            this.store = store;
        }

        public DataTable PushQuerySource(string domainNumber, string funcKey, DataTable storeData)
        {
            foreach (DataRow row in storeData.Rows)
                if (row.RowState == DataRowState.Unchanged)
                    row.SetAdded();
            store.SaveTable(domainNumber, funcKey, storeData);
            storeData.AcceptChanges();
            return storeData;
        }

        public void PushQuerySourceAsyn(string domainNumber, string funcKey, DataTable storeData)
        {
            ThreadPool.QueueUserWorkItem(state => PushQuerySource(domainNumber, funcKey, storeData));
        }

        public long GetQuerySourceRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable filter)
        {
            return store.GetDocumentCount(domainNumber, funcKey, filter);
        }

        public DataTable PullQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter)
        {
            return PullQuerySource(domainNumber, funcKey, null, filter, int.MaxValue);
        }

        public DataTable PullQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter, int limitRecordCount)
        {
            return PullQuerySource(domainNumber, funcKey, null, filter, limitRecordCount);
        }

        public DataTable PullQuerySource(string domainNumber, string funcKey, DataTable dataSchema, IgnoreCaseHashtable filter)
        {
            return PullQuerySource(domainNumber, funcKey, dataSchema, filter, int.MaxValue);
        }

        public DataTable PullQuerySource(string domainNumber, string funcKey, DataTable dataSchema, IgnoreCaseHashtable filter, int limitRecordCount)
        {
            return store.GetTableBySchema(domainNumber, funcKey, dataSchema, filter, limitRecordCount);
        }

        public void AddDataTrigger(string domainNumber, string funcKey, string cacheName, string triggerServiceName) { throw new NotSupportedException(); }
        public void RemoveDataTrigger(string domainNumber, string funcKey, string cacheName, string triggerServiceName) { throw new NotSupportedException(); }
        public void RemoveQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter) { throw new NotSupportedException(); }
    }
}

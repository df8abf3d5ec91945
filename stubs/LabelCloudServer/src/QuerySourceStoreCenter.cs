// Stand-in for the LabelCloud server's query-source cache (IQuerySourceStoreCenter): the rows a plug-in pushes
// for a function (from its ERP) are documents of the domain's collection named by the function key in the
// document store (keyed by __ROWID__ where the table has it; a row without one, as entered by hand, gets a new one, as
// the label stores give theirs); pulls read them back by field equality, __ROWID__ as the Guid its readers cast.
using System;
using System.Data;
using System.Threading;
using LabelCloud.Business;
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
            var rowId = storeData.Columns[Constant.FieldLogicKey];
            foreach (DataRow row in storeData.Rows)
            {
                if (row.RowState == DataRowState.Unchanged)
                    row.SetAdded();
                if (rowId != null && row.RowState != DataRowState.Deleted && row[rowId] == DBNull.Value)
                    row[rowId] = Guid.NewGuid();
            }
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
            var table = store.GetTableBySchema(domainNumber, funcKey, dataSchema, filter, limitRecordCount);
            // Without a schema the documents' values come back untyped: the row key as text.
            var rowId = dataSchema == null ? table.Columns[Constant.FieldLogicKey] : null;
            if (rowId != null && rowId.DataType != typeof(Guid))
            {
                var typed = table.Columns.Add(Constant.FieldLogicKey + "_", typeof(Guid));
                foreach (DataRow row in table.Rows)
                    row[typed] = row[rowId] == DBNull.Value ? (object)DBNull.Value : new Guid(row[rowId].ToString());
                table.Columns.Remove(rowId);
                typed.ColumnName = Constant.FieldLogicKey;
                table.AcceptChanges();
            }
            return table;
        }

        public void AddDataTrigger(string domainNumber, string funcKey, string cacheName, string triggerServiceName) { throw new NotSupportedException(); }
        public void RemoveDataTrigger(string domainNumber, string funcKey, string cacheName, string triggerServiceName) { throw new NotSupportedException(); }
        public void RemoveQuerySource(string domainNumber, string funcKey, IgnoreCaseHashtable filter) { throw new NotSupportedException(); }
    }
}

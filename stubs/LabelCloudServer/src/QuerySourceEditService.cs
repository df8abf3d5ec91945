// Stand-in for the LabelCloud server's query-source edit settings (IQuerySourceEditService): a function's added
// fields are documents of the domain's QuerySourceEditService_Doc collection (003 Constant.EditSourceDoc:
// FuncKey, FieldName, FieldType, FOrder); whether a function's source may be edited is a document of
// "QuerySourceEditState" ({FuncKey, FEnable}).
using System;
using System.Collections.Generic;
using LabelCloud.Business;
using LabelCloud.Business.LabelServices;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class QuerySourceEditService : IQuerySourceEditService
    {
        private readonly MongoAccessBase store;

        public QuerySourceEditService(MongoAccessBase store)
        {
            this.store = store;
        }

        public IList<IgnoreCaseHashtable> GetExpendFields(string domainNumber, string functionalKey)
        {
            return store.GetDocuments(domainNumber, Constant.EditSourceDoc.StoreName,
                new IgnoreCaseHashtable { { Constant.EditSourceDoc.Functional, functionalKey } }, new IgnoreCaseHashtable { { Constant.EditSourceDoc.Order, 1 } });
        }

        public void UpdateExpendFields(string domainNumber, string functionalKey, IList<IgnoreCaseHashtable> fields)
        {
            store.DeleteDocuments(domainNumber, Constant.EditSourceDoc.StoreName, new IgnoreCaseHashtable { { Constant.EditSourceDoc.Functional, functionalKey } });
            foreach (var field in fields)
            {
                field[Constant.EditSourceDoc.Functional] = functionalKey;
                field[Constant.FieldMongoPk] = functionalKey + "/" + field.GetString(Constant.EditSourceDoc.FieldName);
                store.SaveDocument(domainNumber, Constant.EditSourceDoc.StoreName, field);
            }
        }

        private void SetEditState(string domainNumber, string functionalKey, bool enable)
        {
            store.SaveDocument(domainNumber, "QuerySourceEditState", new IgnoreCaseHashtable
            {
                { Constant.FieldMongoPk, functionalKey }, { Constant.EditSourceDoc.Functional, functionalKey }, { "FEnable", enable }
            });
        }

        public void EnableQuerySourceEdit(string domainNumber, string functionalKey)
        {
            SetEditState(domainNumber, functionalKey, true);
        }

        public void DisableQuerySourceEdit(string domainNumber, string functionalKey)
        {
            SetEditState(domainNumber, functionalKey, false);
        }
    }
}

// Stand-in for the LabelCloud server's cooperation service (ICooperationService), the calls the plug-ins make:
// rows a domain shares with a supplier go to its query-source cache "<function>_Share" marked with the
// supplier's number in __ShareDomainNumber__ (which 008's SupplierQueryDataProvider pulls by), recycling removes
// them; a function's auto-share switch is a document of "QuerySourceAutoShare".
using System;
using System.Collections.Generic;
using System.Data;
using LabelCloud.Business;
using LabelCloud.Business.LabelServices;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class CooperationService : ICooperationService
    {
        private const string ShareDomain = "__ShareDomainNumber__";
        private readonly MongoAccessBase store;

        public CooperationService(MongoAccessBase store)
        {
            this.store = store;
        }

        public void ShareQuerySource(string domainNumber, string functionalKey, string supplierNumber, DataTable querySource)
        {
            if (!querySource.Columns.Contains(ShareDomain))
                querySource.Columns.Add(ShareDomain, typeof(string));
            foreach (DataRow row in querySource.Rows)
            {
                row[ShareDomain] = supplierNumber;
                if (row.RowState == DataRowState.Unchanged)
                    row.SetAdded();
            }
            store.SaveTable(domainNumber, functionalKey + "_Share", querySource);
        }

        public void RecycleQuerySource(string domainNumber, string functionalKey, DataTable querySource)
        {
            foreach (DataRow row in querySource.Rows)
                store.DeleteDocuments(domainNumber, functionalKey + "_Share",
                    new IgnoreCaseHashtable { { Constant.FieldLogicKey, row[Constant.FieldLogicKey, row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current] } });
        }

        public void SetQuerySourceAutoShare(string domainNumber, string functionalKey, bool isAutoShare)
        {
            store.SaveDocument(domainNumber, "QuerySourceAutoShare", new IgnoreCaseHashtable
            {
                { Constant.FieldMongoPk, functionalKey }, { "FuncKey", functionalKey }, { "FIsAutoShare", isAutoShare }
            });
        }

        public void PublishSerialFunctional(string domainNumber, string appInstanceKey, Guid channelGroupId, string functionalKey, IgnoreCaseHashtable functionalCaptions,
            IgnoreCaseHashtable funcInfoArgs, IList<IgnoreCaseHashtable> permissionSchema, DataTable defaultRolePermission, IList<IgnoreCaseHashtable> modules,
            IgnoreCaseHashtable supplierFuncInfoArgs, IList<IgnoreCaseHashtable> supplierPermissionSchema) { throw new NotSupportedException(); }
        public void UpdateSupplierSerialTemplate(string domainNumber, string functionalKey, IgnoreCaseHashtable functionalCaptions,
            IgnoreCaseHashtable supplierFuncInfoArgs, IList<IgnoreCaseHashtable> supplierPermissionSchema) { throw new NotSupportedException(); }
        public void RecallSerialFunctional(string domainNumber, string functionalKey) { throw new NotSupportedException(); }
        public IList<string> GetAllowAccessFunctionalDomainList(string domainNumber, string functionalKey) { throw new NotSupportedException(); }
        public void AllowAccessFunctional(string domainNumber, string functionalKey, string supplierNumber) { throw new NotSupportedException(); }
        public void SynchFunctionalPrintTemplate(string domainNumber, string functionalKey) { throw new NotSupportedException(); }
        public void SynchFunctionalPrintTemplate(string domainNumber, string functionalKey, string supplierNumber) { throw new NotSupportedException(); }
        public void DeniedAccessFunctional(string domainNumber, string functionalKey, string supplierNumber) { throw new NotSupportedException(); }
        public void DeniedAccessByDomain(string domainNumber, string supplierNumber) { throw new NotSupportedException(); }
        public void SetQuerySourceReaded(string domainNumber, string functionalKey, Guid[] recordLogicKeys) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> FindFunctionalAutoShareMappings(string domainNumber, string functionalKey) { throw new NotSupportedException(); }
    }
}

// Stand-in for the LabelCloud server's query provider "localReader" (023 LabelControllerBase's default, named by
// CreateSerialLabelWizardForm for a serial-label function): a function's query source is the rows kept for it in the
// query-source store (pushed there by its base-label input and import), read in the types of the function's query table.
using System;
using System.Data;
using LabelCloud.Business.DataServices;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace LabelCloud.Server
{
    public class LocalQueryDataProvider : QueryDataProvider
    {
        public override DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            var schema = OwnerController.GetFunctionSetting(domainNumber, funcKey).GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            return Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj")
                .PullQuerySource(domainNumber, funcKey, schema, queryParams, limitRecordCount);
        }

        public override DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword,
            IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            throw new NotSupportedException();
        }
    }
}

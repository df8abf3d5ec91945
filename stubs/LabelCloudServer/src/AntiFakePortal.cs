// Stand-in for the LabelCloud server's anti-fake portal (IAntiFakePortal): a function's anti-fake query settings
// are the documents of its public query view (Constants.Doc_AntiFakeQueryView, written by 030's
// AntiFakeViewSettingControl) in the domain's document store; clearing them deletes the function's ones.
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class AntiFakePortal : IAntiFakePortal
    {
        private readonly MongoAccessBase store;

        public AntiFakePortal(MongoAccessBase store)
        {
            this.store = store;
        }

        public void ClearAntiFakeQuerySetting(string domainNumber, string funcKey)
        {
            store.DeleteDocuments(domainNumber, Constants.Doc_AntiFakeQueryView,
                new IgnoreCaseHashtable { { Constants.Field_AntiFakeQueryView_FuncKey, funcKey } });
        }
    }
}

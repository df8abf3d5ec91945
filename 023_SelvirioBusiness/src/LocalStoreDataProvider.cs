/*
 * Routes store access to the caller's own data. Config access uses the instance for the passport's
 * DomainNumber, and document access resolves the registered IMongoAccess; both disregard the
 * requested domain and function key.
 */
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class LocalStoreDataProvider : StoreDataProvider
    {
        protected override ISingleDbAccess GetTargetConfigDbAccess(string domainNumber, string funcKey) {
            return Global.Instance.GetInstanceAccess(CallerPassport.Properties.GetString("DomainNumber"));
        }

        protected override IMongoAccess GetTargetDbAccess(string domainNumber, string funcKey) {
            return Global.Instance.Container.Resolve<IMongoAccess>("ServerObj");
        }
    }
}

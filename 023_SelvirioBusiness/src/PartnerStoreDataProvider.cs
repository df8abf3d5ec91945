/*
 * Store provider that can reach another domain's data. The caller's own domain uses the shared
 * registered config access, and a partner domain gets its own instance access after a partnership
 * check. Document access goes through a new PartnerMongoAccess, which runs its own permission
 * check.
 */
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class PartnerStoreDataProvider : StoreDataProvider
    {
        protected IPartnerShip PartnerShip
        {
            get
            {
                return Global.Instance.Container.Resolve<IPartnerShip>(
                    "ServerObj");
            }
        }
        protected override ISingleDbAccess GetTargetConfigDbAccess(string domainNumber, string funcKey)
        {
            var rootDomainNumber =
                    CallerPassport.Properties.GetString("DomainNumber");
            if (domainNumber.Equals(rootDomainNumber))
            {
                return Global.Instance.Container.Resolve<ISingleDbAccess>(
                    "ServerObj");
            }
            // A domain that is neither the caller's nor a partner throws SelvirioException before
            // any database access is built.
            if (!PartnerShip.CheckPartnerShip(domainNumber, rootDomainNumber))
            {
                throw new SelvirioException(domainNumber + "企业域非当前企业域客户，禁止访问.");
            }
            return Global.Instance.GetInstanceAccess(domainNumber);
        }

        protected override IMongoAccess GetTargetDbAccess(string domainNumber, string funcKey)
        {
            return new PartnerMongoAccess(domainNumber);
        }
    }
}

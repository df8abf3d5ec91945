/*
 * Forwards custom query setting lookups, keyed by functional id and account number, to the
 * ICustomQueryBisService from ServicesHelper.Get and returns its CustomQuerySetting unchanged.
 */
using Selvirio.Business.Metadata;
using Selvirio.Business.Proxys.Aspect;
using Selvirio.Common.Service.IServices;
using Selvirio.Common.Service.Services;
using PostSharp.Laos;

namespace Selvirio.Business.Proxys
{
    [Log]
    public class CustomQueryService : ICustomQueryService
    {
        #region ICustomQueryService 成员

        public CustomQuerySetting GetCustomQuerySetting(System.Guid functionalId, string accountNumber)
        {
            return ServicesHelper.Get<ICustomQueryBisService>().GetCustomQuerySetting(functionalId, accountNumber);
        }

        #endregion
    }
}

/*
 * Supplies making-label printing with a K3Cloud query provider that pushes results to the store
 * asynchronously. Its settings come from GetFunctionSetting for the given domain and function key.
 */
using LabelCloud.Business.DataServices;
using LabelCloud.Business.DomainContainer;
using log4net;
using Selvirio.Common;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class K3cMakingLabelController : KdMakingLabelController
    {
        private IQueryDataProvider queryProvider;

        /// <summary>
        /// Every call builds a new provider and overwrites the field under a lock on this object. A
        /// provider from an earlier call is never reused.
        /// </summary>
        protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
        {
            {
                lock (this)
                {
                    queryProvider = new K3cQueryDataProvider(true)
                    {
                        AppInstanceInfo = AppInstanceInfo,
                        FunctionalInfo = FunctionalInfo,
                        FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                    };
                    return queryProvider;
                }
            }
        }
    }
}

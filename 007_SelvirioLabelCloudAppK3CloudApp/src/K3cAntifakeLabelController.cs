// Written from its caller (K3cAntifakeLabelControl) and its neighbour K3cMakingLabelController: the K3 Cloud anti-fake
// label controller, the Kingdee anti-fake controller reading the ERP through K3cQueryDataProvider.
using LabelCloud.Business.DataServices;
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class K3cAntifakeLabelController : KdAntifakeLabelController
    {
        private IQueryDataProvider queryProvider;

        protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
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

/*
 * Supplies the anti-fake label module with its K3KisUApp settings. The active instance key and the
 * serial-label node id are each read from the server database on first use and then cached in a
 * field. The control type names and the module key are fixed strings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using LabelCloud.Business.LabelServices;
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    /// <summary>
    /// 标签防伪模块
    /// </summary>
    public class AntifakeAppExpend : KdAntifakeAppExpendBase
    {
        /// <summary>
        /// Cached instance key; null until the getter first runs its query.
        /// </summary>
        private string appInstanceKey;
        protected override string AppInstanceKey
        {
            get {
                // Once a key has been loaded, it is returned without a query. A null or empty
                // result leaves the field empty, so the next read queries again.
                if (!string.IsNullOrEmpty(appInstanceKey)) {
                    return appInstanceKey;
                }
                ISingleDbAccess svrProvider = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                appInstanceKey = (string)svrProvider.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3KisUApp' and FIsActive=1");
                return appInstanceKey;
            }
        }


        protected override string MakingControlTypeStr
        {
            // Assembly-qualified type name: the full type name, a comma, then the assembly name.
            get { return "Selvirio.LabelCloudApp.K3KisUApp.K3uMakingLabelControl, Selvirio.LabelCloudApp.K3KisUApp"; }
        }

        protected override string AntifakeControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3KisUApp.K3uAntifakeLabelControl, Selvirio.LabelCloudApp.K3KisUApp"; }
        }

        private Guid serialLabelNodeId = Guid.Empty;
        protected override System.Guid SerialLabelNodeId
        {
            get 
            {
                // Guid.Empty means the id is not loaded yet. The subquery finds the row id of the
                // active K3KisUApp instance, and the outer query picks the k3uSerialLabelGroup
                // node under it.
                if (serialLabelNodeId == Guid.Empty) {
                    ISingleDbAccess svrProvider = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    serialLabelNodeId = (Guid)svrProvider.ExecuteScalar(@"select FRowID from t_functionalnode where FNumber='k3uSerialLabelGroup' and FInstanceId=
(select FRowID from t_appinstances where FAppKey='K3KisUApp' and FIsActive=1)");
                }

                return serialLabelNodeId;
            }
        }

        public override string GetAntiFakeModuleKey()
        {
            return "k3uCooperationAndAntifakeModule";
        }
    }
}

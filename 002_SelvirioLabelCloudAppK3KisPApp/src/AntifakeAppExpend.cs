/*
 * Supplies the K3KisPApp-specific values that KdAntifakeAppExpendBase reads: the active app
 * instance key and the serial label group node id, each looked up from the server database once
 * and cached in a field, plus fixed control type names and a module key.
 */
using System;
using System.Windows.Forms;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public class AntifakeAppExpend:KdAntifakeAppExpendBase
    {
        /// <summary>
        /// Guid.Empty means not yet loaded; the getter below fills it on first read.
        /// </summary>
        private Guid serialLabelNodeId = Guid.Empty;
        private string appInstanceKey;


        protected override string AppInstanceKey
        {
            get
            {
                // Only a non-empty key is cached, so a null result is queried again on the next
                // read.
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;
                var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // The direct cast needs the scalar to be a string or null.
                appInstanceKey = (string)dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3KisPApp' and FIsActive=1");
                return appInstanceKey;
            }
        }

        protected override string MakingControlTypeStr
        {
            get
            {
                // Assembly-qualified name in "type, assembly" form.
                return
                    "Selvirio.LabelCloudApp.K3KisPApp.K3pMakingLabelControl, Selvirio.LabelCloudApp.K3KisPApp";
            }
        }

        protected override string AntifakeControlTypeStr
        {
            get
            {
                return "Selvirio.LabelCloudApp.K3KisPApp.K3pAntifakeLabelControl, Selvirio.LabelCloudApp.K3KisPApp";
            }
        }

        protected override Guid SerialLabelNodeId
        {
            get
            {
                if(serialLabelNodeId==Guid.Empty)
                {
                    var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    // The subquery finds the active K3KisPApp instance, so the node row must
                    // belong to it; the (Guid) unbox needs the scalar to be a boxed Guid.
                    serialLabelNodeId =
                        (Guid)
                        dbAccess.ExecuteScalar(
                            "select FRowID from t_functionalnode where FNumber='k3pSerialLabelGroup' and FInstanceId=\r\n(select FRowID from t_appinstances where FAppKey='K3KisPApp' and FIsActive=1)");
                }
                return serialLabelNodeId;
            }

        }


        public override string GetAntiFakeModuleKey()
        {
            return "k3pCooperationAndAntifakeModule";
        }
    }
}

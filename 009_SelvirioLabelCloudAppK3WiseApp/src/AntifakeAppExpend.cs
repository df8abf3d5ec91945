/*
 * Supplies the K3WiseApp values that KdAntifakeAppExpendBase asks for. The instance key and the
 * serial-label node id are each read from the "ServerObj" ISingleDbAccess on first use and then
 * cached in a field. The control type names and the module key are fixed strings.
 */
namespace Selvirio.LabelCloudApp.K3WiseApp
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Selvirio.Authentication;
    using Selvirio.Common;
    using Selvirio.Data;
    using Selvirio.LabelCloudApp.KingdeeCommon;
    using LabelCloud.Business.LabelServices;
    using Microsoft.Practices.Unity;
    using Selvirio.UI;

    public class AntifakeAppExpend : KdAntifakeAppExpendBase
    {
		/// <summary>
		/// Cache for AppInstanceKey. It stays null until a lookup returns a non-empty key.
		/// </summary>
		string appInstanceKey = null;
        protected override string AppInstanceKey
        {
            get
            {
                // A null or empty result is not cached, so the query runs again on the next read.
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;

                ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                appInstanceKey =(string)dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3WiseApp' and FIsActive=1");
                return appInstanceKey;
            }
        }

        protected override string MakingControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3WiseApp.K3wMakingLabelControl, Selvirio.LabelCloudApp.K3WiseApp"; }
        }

        protected override string AntifakeControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3WiseApp.K3wAntifakeLabelControl, Selvirio.LabelCloudApp.K3WiseApp"; }
        }

        protected override Guid SerialLabelNodeId
        {
            get
            {
                // Guid.Empty means "not loaded yet". The nested query finds the
                // k3wSerialLabelGroup node that belongs to the active K3WiseApp instance.
                if (serialLabelNodeId == Guid.Empty)
                {
                    ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    serialLabelNodeId = (Guid)dbAccess.ExecuteScalar("select FRowID from t_functionalnode where FNumber='k3wSerialLabelGroup' and FInstanceId=\r\n" +
                        "(select FRowID from t_appinstances where FAppKey='K3WiseApp' and FIsActive=1)");
                }
                return serialLabelNodeId;
            }
        }

        public override string GetAntiFakeModuleKey()
        {
            return "k3wCooperationAndAntifakeModule";
        }
        private Guid serialLabelNodeId = Guid.Empty;
    }

}

/*
 * Provides the K3KisPApp values for KdCooperationAppExpendBase and builds function settings on
 * demand. The instance key and the serial label node id are read from the server database once and
 * cached, and the control type names are fixed strings. GetFunctionalSetting loads a functional
 * record and the active app instance, picks a share or a making label controller for them, and
 * asks that controller for the setting of the logged-in domain.
 */
using System;
using System.ComponentModel.Design;
using System.Text;
using System.Windows.Forms;
using LabelCloud.Business.LabelServices;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public class CooperationAppExpend:KdCooperationAppExpendBase
    {
        private Guid serialLabelNodeId = Guid.Empty;
        private string appInstanceKey;


        protected override string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;
                var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // Unlike a direct string cast, ToString turns a scalar of any type into text.
                appInstanceKey = dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3KisPApp' and FIsActive=1").ToString();

                return appInstanceKey;
            }
        }

        protected override Guid SerialLabelNodeId
        {
            get
            {
                if (serialLabelNodeId == Guid.Empty)
                {
                    var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    // Guid.Empty marks the field as unset, so the query runs only until a value is
                    // stored; the scalar must be a boxed Guid for the unbox to succeed.
                    serialLabelNodeId =
                        (Guid)
                        dbAccess.ExecuteScalar(
                            "select FRowID from t_functionalnode where FNumber='k3pSerialLabelGroup' and FInstanceId=\r\n(select FRowID from t_appinstances where FAppKey='K3KisPApp' and FIsActive=1)");
                }
                return serialLabelNodeId;
            }
        }

        protected override string MakingControlTypeStr
        {
            get {
                return
                    "Selvirio.LabelCloudApp.K3KisPApp.K3pMakingLabelControl, Selvirio.LabelCloudApp.K3KisPApp";
            }
        }

        protected override string ShareLabelControlTypeStr
        {
            get
            {
                return "Selvirio.LabelCloudApp.K3KisPApp.K3pShareLabelControl, Selvirio.LabelCloudApp.K3KisPApp";
            }
        }

        public override UserControl CreateAutoPostExconfigControl()
        {
            return new K3pAutoPostExconfigControl();
        }

        public override IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            // The parameter is matched with LIKE, so % or _ in funcNum act as wildcards.
            var funcInfo = dbAccess.ExecuteDbRecord("select * from t_functional where FNumber like @num",
                new IgnoreCaseHashtable { { "@num", funcNum } });
            // Stores the type resolved from FFullTypeName under FunctionRunArgs, so the controller
            // gets it inside FunctionalInfo.
            funcInfo["FunctionRunArgs"] = Global.ConvertClassType(funcInfo.GetString("FFullTypeName"));
            var appInstanceInfo = dbAccess.ExecuteDbRecord("select * from t_appinstances where FAppKey='K3KisPApp' and FIsActive=1");
            // A name such as "K3PS0001_Share" gets the share controller and any other name gets
            // the making controller; the cast gives both branches the common base type.
            var ctrlInst = funcNum.EndsWith("_Share") ? (MakingLabelControllerBase)(new KdShareLabelController { AppInstanceInfo = appInstanceInfo, FunctionalInfo = funcInfo })
                : (new KdMakingLabelController { AppInstanceInfo = appInstanceInfo, FunctionalInfo = funcInfo });
            // The domain number comes from the Passport stored in Global.Instance, so a Passport
            // must already be stored there.
            return ctrlInst.GetFunctionSetting(((Passport)Global.Instance["Passport"]).Properties.GetString("DomainNumber"), funcNum);
        }
    }
}

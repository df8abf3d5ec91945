/*
 * Supplies the K3CloudApp-specific values that KdAntifakeAppExpendBase needs: assembly-qualified
 * type names for the making and antifake label controls, the active app instance key, the serial
 * label node id and the anti-fake module key. The key and node id are read from the server
 * database on first use and then cached in fields. GetFunctionalSetting loads a functional record
 * and the active instance record, picks a share or making controller, and asks it for the setting
 * of the current passport's domain.
 */
using System;
using System.Linq;
using System.Text;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Selvirio.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.LabelServices;
using Microsoft.Scripting.Hosting;
using LabelCloud.Business.DataServices;
using log4net;
using System.Data;
using Selvirio.Authentication;
using Selvirio.Data;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class AntifakeAppExpend : KdAntifakeAppExpendBase
    {
        Guid serialLabelNodeId = Guid.Empty;

        string appInstanceKey;

        /// <summary>
        /// The type name is in "Type, Assembly" form, so it names the control class and the
        /// assembly that holds it.
        /// </summary>
        protected override string MakingControlTypeStr
        {
            get
            {
                return "Selvirio.LabelCloudApp.K3CloudApp.K3cMakingLabelControl, Selvirio.LabelCloudApp.K3CloudApp";
            }
        }

        protected override string AntifakeControlTypeStr
        {
            get
            {
                return "Selvirio.LabelCloudApp.K3CloudApp.K3cAntifakeLabelControl, Selvirio.LabelCloudApp.K3CloudApp";
            }
        }

        protected override string AppInstanceKey
        {
            get
            {
                // Only a non-empty key is cached, so an empty result is queried again on the next
                // access.
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;

                var dbSelvirio = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");

                appInstanceKey = dbSelvirio.ExecuteScalar(@"select FInstanceKey from t_appinstances where FAppKey='K3CloudApp' and FIsActive=1").ToString();
                return appInstanceKey;
            }
        }

        protected override Guid SerialLabelNodeId
        {
            get
            {
                // Guid.Empty means not yet loaded. The node is looked up among the functional
                // nodes of the active K3CloudApp instance, and the cast needs the scalar to be a
                // Guid.
                if (serialLabelNodeId == Guid.Empty)
                {
                    var dbSelvirio = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    serialLabelNodeId = (Guid)dbSelvirio.ExecuteScalar(@"select FRowID from t_functionalnode where FNumber='k3cSerialLabelGroup' and FInstanceId=
(select FRowID from t_appinstances where FAppKey='K3CloudApp' and FIsActive=1)");
                }
                return serialLabelNodeId;
            }
        }

        public override IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            var db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            // funcNum is matched with LIKE, so it acts as a pattern rather than an exact key.
            // FunctionRunArgs is derived from FFullTypeName.
            var functionalInfo = db.ExecuteDbRecord(@"select * from t_functional where FNumber like @num",
                new IgnoreCaseHashtable() { { "@num", funcNum } });
            functionalInfo["FunctionRunArgs"] = Global.ConvertClassType(functionalInfo.GetString("FFullTypeName"));

            var appInstanceInfo = db.ExecuteDbRecord(
               @"select * from t_appinstances where FAppKey='K3CloudApp' and FIsActive=1");

            // A function number ending in "_Share", such as "x_Share", gets a
            // K3cShareLabelController; any other gets a K3cMakingLabelController. Both receive the
            // same two records.
            KdMakingLabelController constroller = funcNum.EndsWith("_Share") ?
                (KdMakingLabelController)new K3cShareLabelController()
                {
                    AppInstanceInfo = appInstanceInfo,
                    FunctionalInfo = functionalInfo
                }
                : new K3cMakingLabelController()
                {
                    AppInstanceInfo = appInstanceInfo,
                    FunctionalInfo = functionalInfo
                };

            // The setting is resolved per domain, and the domain is read from the passport stored
            // in Global.Instance.
            var domainNumber = ((Passport)Global.Instance["Passport"]).Properties.GetString("DomainNumber");
            return constroller.GetFunctionSetting(domainNumber, funcNum);
        }

        public override string GetAntiFakeModuleKey()
        {
            return "k3cCooperationAndAntifakeModule";
        }
    }
}

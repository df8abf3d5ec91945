/*
 * Supplies the label cooperation module with its K3KisUApp settings. The instance key and the
 * serial-label node id are read from the server database on first use and then cached. The control
 * type names are fixed strings. GetFunctionalSetting loads a functional record by number and the
 * active app instance record. It hands both to a making or share label controller, chosen by the
 * number's suffix, and asks that controller for the setting under the current passport's domain
 * number.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LabelCloud.Business.LabelServices;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using Selvirio.Authentication;
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    /// <summary>
    /// 标签协同模块
    /// </summary>
    public class CooperationAppExpend : KdCooperationAppExpendBase
    {
        private string appInstanceKey;
        protected override string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey)) {
                    return appInstanceKey;
                }
                ISingleDbAccess svrProvider = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // ToString rather than a cast, so the scalar becomes text whatever its column
                // type.
                appInstanceKey = svrProvider.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3KisUApp' and FIsActive=1").ToString();
                return appInstanceKey;
            }
        }

        private Guid serialLabelNodeId = Guid.Empty;
        protected override System.Guid SerialLabelNodeId
        {
            get 
            {
                // Guid.Empty means the id is not loaded; after the first successful read, no
                // further query runs.
                if (serialLabelNodeId == Guid.Empty) {
                    ISingleDbAccess svrProvider = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    serialLabelNodeId = (Guid)svrProvider.ExecuteScalar(@"select FRowID from t_functionalnode where FNumber='k3uSerialLabelGroup' and FInstanceId=
(select FRowID from t_appinstances where FAppKey='K3KisUApp' and FIsActive=1)");
                }

                return serialLabelNodeId;
            }
        }

        protected override string MakingControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3KisUApp.K3uMakingLabelControl, Selvirio.LabelCloudApp.K3KisUApp"; }
        }

        protected override string ShareLabelControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3KisUApp.K3uShareLabelControl, Selvirio.LabelCloudApp.K3KisUApp"; }
        }

        public override UserControl CreateAutoPostExconfigControl()
        {
            return new K3uAutoPostExconfigControl();
        }

        public override Selvirio.Common.IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            ISingleDbAccess svrProvider = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            // funcNum is bound as the @num parameter, not spliced into the SQL text. Because it is
            // a LIKE pattern, any % or _ in it acts as a wildcard.
            IgnoreCaseHashtable functionalInfo = svrProvider.ExecuteDbRecord(
                @"select * from t_functional where FNumber like @num",
                new IgnoreCaseHashtable(){
                    {"@num",funcNum}
                });
            // Stores the converted FFullTypeName under FunctionRunArgs, so the controller finds it
            // among the other functional fields.
            functionalInfo["FunctionRunArgs"] = Global.ConvertClassType(functionalInfo.GetString("FFullTypeName"));

            IgnoreCaseHashtable appInstanceInfo = svrProvider.ExecuteDbRecord(
                @"select * from t_appinstances where FAppKey='K3KisUApp' and FIsActive=1");


            KdMakingLabelController controler;
            // A number ending in _Share, such as X_Share, gets a KdShareLabelController, which is
            // assignable to KdMakingLabelController. Every other number gets the plain making
            // controller. Both branches receive the same two records.
            if (!funcNum.EndsWith("_Share")) {
                controler = new KdMakingLabelController();
                controler.AppInstanceInfo = appInstanceInfo;
                controler.FunctionalInfo = functionalInfo;
            }
            else {
                controler = new KdShareLabelController();
                controler.AppInstanceInfo = appInstanceInfo;
                controler.FunctionalInfo = functionalInfo;
            }

            // The domain number comes from the Passport stored in Global.Instance; the cast
            // expects one to be present.
            var ctxProperties = (Passport)Global.Instance["Passport"];

            string currDomainNum = ctxProperties.Properties.GetString("DomainNumber");

            return controler.GetFunctionSetting(currDomainNum, funcNum);
        }
    }
}

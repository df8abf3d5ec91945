/*
 * Fills in the K3WiseApp details for KdCooperationAppExpendBase: cached lookups of the active
 * instance key and the serial-label node id, type names for the making and share label controls,
 * the auto-post configuration control, and the setting lookup for one function.
 * GetFunctionalSetting reads the function's row and the active app instance row from the
 * "ServerObj" database. It passes both to a making or share controller chosen from the function
 * number, and that controller returns the setting for the current passport's domain.
 */
namespace Selvirio.LabelCloudApp.K3WiseApp
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Selvirio.Authentication;
    using Selvirio.Common;
    using Selvirio.Data;
    using Selvirio.LabelCloudApp.KingdeeCommon;
    using LabelCloud.Business.LabelServices;
    using Microsoft.Practices.Unity;
    using Selvirio.UI;

    public class CooperationAppExpend : KdCooperationAppExpendBase
    {

		string appInstanceKey = null;
        protected override string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;

                ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // The scalar is turned into text with ToString here, not cast to string.
                appInstanceKey = dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3WiseApp' and FIsActive=1").ToString();
                return appInstanceKey;
            }
        }

        protected override Guid SerialLabelNodeId
        {
            get
            {
                if (serialLabelNodeId == Guid.Empty)
                {
                    ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    serialLabelNodeId = (Guid)dbAccess.ExecuteScalar("select FRowID from t_functionalnode where FNumber='k3wSerialLabelGroup' and FInstanceId=\r\n" +
                        "(select FRowID from t_appinstances where FAppKey='K3WiseApp' and FIsActive=1)");
                }
                return serialLabelNodeId;
            }
        }

        protected override string MakingControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3WiseApp.K3wMakingLabelControl, Selvirio.LabelCloudApp.K3WiseApp"; }
        }

        protected override string ShareLabelControlTypeStr
        {
            get
            {
                return "Selvirio.LabelCloudApp.K3WiseApp.K3wShareLabelControl, Selvirio.LabelCloudApp.K3WiseApp";
            }
        }

        public override UserControl CreateAutoPostExconfigControl()
        {
            return new K3wAutoPostExconfigControl();
        }

        public override IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            // The number is matched with LIKE, so any % or _ inside funcNum acts as a wildcard,
            // including the underscore in "_Share".
            var funInfo = dbAccess.ExecuteDbRecord("select * from t_functional where FNumber like @num", new IgnoreCaseHashtable()
            {
                {"@num",funcNum}
            });
            // FunctionRunArgs is added to the record from the class type named in FFullTypeName,
            // before the record reaches the controller.
            funInfo["FunctionRunArgs"] = Global.ConvertClassType(funInfo.GetString("FFullTypeName"));
            var appInstRow = dbAccess.ExecuteDbRecord("select * from t_appinstances where FAppKey='K3WiseApp' and FIsActive=1");
            MakingLabelControllerBase mController;
            // A number ending in "_Share", such as "K3WS0001_Share", gets a
            // KdShareLabelController. Any other number, such as "K3WS0001", gets a
            // KdMakingLabelController. Both controllers receive the same two records.
            if (!funcNum.EndsWith("_Share"))
            {
                mController = new KdMakingLabelController()
            {
                AppInstanceInfo = appInstRow,
                FunctionalInfo = funInfo
            };
            }
            else
            {
                mController = new KdShareLabelController()
            {
                AppInstanceInfo = appInstRow,
                FunctionalInfo = funInfo
            };
            }
            // The domain number comes from the Passport held in Global.Instance, so a passport
            // must already be stored there.
            var domainNum = ((Passport)Global.Instance["Passport"]).Properties.GetString("DomainNumber");
            return mController.GetFunctionSetting(domainNum, funcNum);
        }
        private Guid serialLabelNodeId = Guid.Empty;
    }
}

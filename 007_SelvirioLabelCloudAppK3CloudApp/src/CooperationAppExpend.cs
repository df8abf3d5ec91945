/*
 * Supplies the active K3CloudApp settings to its base class. The instance key and serial-label
 * node id are read once from the database through the "ServerObj" data access and then cached in
 * fields. Controls are named by type strings. Function settings are built by choosing a making or
 * share controller from the function number.
 */
using Selvirio.Common;
using Selvirio.LabelCloudApp.KingdeeCommon;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using LabelCloud.Business.LabelServices;
using Selvirio.Authentication;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class CooperationAppExpend : KdCooperationAppExpendBase
    {
        private string appInstanceKey;
        protected override string AppInstanceKey
        {
            get 
            {
                // An empty string counts as not yet loaded, so the query runs again on the next
                // access until it yields a non-empty key.
                if (!string.IsNullOrEmpty(this.appInstanceKey)) return this.appInstanceKey;
                ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                //===这里从数据库动态加载当前应用
                this.appInstanceKey = dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3CloudApp' and FIsActive=1").ToString();
                return this.appInstanceKey;
            }
        }
        private Guid serialLabelNodeId = Guid.Empty;
        protected override Guid SerialLabelNodeId
        {
            get 
            {
                // Guid.Empty marks the value as not loaded. The cast requires the scalar returned
                // by the nested query to be a Guid.
                if (this.serialLabelNodeId != Guid.Empty) return this.serialLabelNodeId;
                ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                //===这里从数据库动态加载当前应用
                this.serialLabelNodeId = (Guid)dbAccess.ExecuteScalar("select FRowID from t_functionalnode where FNumber='k3cSerialLabelGroup' and FInstanceId=\r\n(select FRowID from t_appinstances where FAppKey='K3CloudApp' and FIsActive=1)");
                return serialLabelNodeId;
            }
        }

        protected override string MakingControlTypeStr
        {
            // Assembly-qualified names in the form "Type, Assembly", so the control type can be
            // found by name at run time.
            get { return "Selvirio.LabelCloudApp.K3CloudApp.K3cMakingLabelControl, Selvirio.LabelCloudApp.K3CloudApp"; }
        }

        protected override string ShareLabelControlTypeStr
        {
            get { return "Selvirio.LabelCloudApp.K3CloudApp.K3cShareLabelControl, Selvirio.LabelCloudApp.K3CloudApp"; }
        }

        //是否支持自动发送非正式码参数配置
        public override bool GetIsSuportAutoPostExconfig()
        {
            return true;
        }
        //更改CreateAutoPostExconfigControl()方法中的返回控件模型以实现金蝶自动发送非正式码参数配置界面
        public override UserControl CreateAutoPostExconfigControl()
        {
            return new AutoPostExconfigControl();
        }
        //重写GetFunctionalSetting()方法以使非“U8系列”的生成方法起作用
        public override IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            Selvirio.Data.ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj");
            // funcNum is bound as a LIKE pattern, so any % or _ it contains acts as a wildcard
            // rather than a literal.
            IgnoreCaseHashtable funcSetting = dbAccess.ExecuteDbRecord("select * from t_functional where FNumber like @num", 
                new IgnoreCaseHashtable() { { "@num", funcNum} });
            // Adds FunctionRunArgs, converted from the record's FFullTypeName, to the loaded
            // function record before it is handed to a controller.
            funcSetting["FunctionRunArgs"] = Global.ConvertClassType(funcSetting.GetString("FFullTypeName"));
            IgnoreCaseHashtable appInstanceInfo = dbAccess.ExecuteDbRecord("select * from t_appinstances where FAppKey='K3CloudApp' and FIsActive=1");
            KdMakingLabelController ctrl = null;
            // A number such as "X_Share" gets the share controller, and every other number gets
            // the making controller. Both receive the same instance and function records.
            if (!funcNum.EndsWith("_Share"))
            {
                ctrl = new K3cMakingLabelController();
                ctrl.AppInstanceInfo = appInstanceInfo;
                ctrl.FunctionalInfo = funcSetting;
            }
            else
            {
                ctrl = new K3cShareLabelController();
                ctrl.AppInstanceInfo = appInstanceInfo;
                ctrl.FunctionalInfo = funcSetting; 
            }
            // Reads the domain number from the Passport held in Global.Instance. The controller's
            // GetFunctionSetting then uses it with funcNum to produce the result.
            string domainNumber = ((Passport)Global.Instance["Passport"]).Properties.GetString("DomainNumber");
            return ((MakingLabelControllerBase)ctrl).GetFunctionSetting(domainNumber, funcNum);
        }
    }
}

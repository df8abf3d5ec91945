/*
 * Identifies itself by the fixed key "K3WiseApp" and builds its configuration form, an account
 * settings form whose FunctionalInfo sets FNumber to "k3wAccountSetting".
 */
using Selvirio.Common;
using System.Windows.Forms;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.UI;

namespace Selvirio.LabelCloudApp.K3WiseApp
{
    public class AppClientHookExpend : KdAppClientHookExpendBase
    {

        public override string AppKey
        {
            get { return "K3WiseApp"; }
        }

        public override Form CreateConfigFrom(IgnoreCaseHashtable appPlugInfo)
        {
            // Each call creates a new form and a new FunctionalInfo table.
            return new AccountSettingForm() { FunctionalInfo=new IgnoreCaseHashtable(){{"FNumber","k3wAccountSetting"}}};
        }
    }
}

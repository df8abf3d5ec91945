/*
 * Identifies the app by the K3KisUApp key. Its configuration form is an AccountSettingForm bound
 * to the k3uAccountSetting functional number.
 */
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.Common;
using System.Windows.Forms;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    public class AppClientHookExpend : KdAppClientHookExpendBase
    {
        public override string AppKey
        {
            get { return "K3KisUApp"; }
        }


        public override Form CreateConfigFrom(IgnoreCaseHashtable appPlugInfo)
        {
            // Builds a new form on each call; appPlugInfo is not read.
            return new AccountSettingForm()
            {
                FunctionalInfo = new IgnoreCaseHashtable() { { "FNumber", "k3uAccountSetting" } }
            };
        }
    }
}

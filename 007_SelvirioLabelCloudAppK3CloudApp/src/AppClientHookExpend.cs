/*
 * Registers the client hook under the key K3CloudApp and, for configuration, returns an
 * AccountSettingForm preset with the functional number k3cAccountSetting.
 */
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.Common;
using System.Windows.Forms;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class AppClientHookExpend : KdAppClientHookExpendBase
    {
        public override string AppKey
        {
            get { return "K3CloudApp"; }
        }

        public override Form CreateConfigFrom(IgnoreCaseHashtable appPlugInfo)
        {
            return new AccountSettingForm { FunctionalInfo = new IgnoreCaseHashtable { { "FNumber", "k3cAccountSetting" } } };
        }
    }
}

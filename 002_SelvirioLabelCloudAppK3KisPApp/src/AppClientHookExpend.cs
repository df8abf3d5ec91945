/*
 * Identifies this client hook by the app key used in the database lookups, and opens an account
 * settings form bound to the k3pAccountSetting functional number.
 */
using System.Windows.Forms;
using Selvirio.Common;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Selvirio.UI;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public class AppClientHookExpend:KdAppClientHookExpendBase
    {
        public override string AppKey
        {
            get { return "K3KisPApp"; }
        }

        public override Form CreateConfigFrom(IgnoreCaseHashtable appPlugInfo)
        {
            return new AccountSettingForm { FunctionalInfo= new IgnoreCaseHashtable { { "FNumber", "k3pAccountSetting" } } };
        }
    }
}

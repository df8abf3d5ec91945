// Written from its caller (AppClientHookExpend.CreateConfigFrom): the K3 KIS Ultimate account dialog, the Kingdee dialog
// over this app's query-source service (the name FunctionalConfigForm gives). Unlike 009's form it lists no
// accounts of the Kingdee login component, so it offers the server/catalog mode only.
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    public class AccountSettingForm : KdAccountSettingBaseForm
    {
        protected override string GetQuerySourceServiceName()
        {
            return "K3uQuerySource";
        }
    }
}

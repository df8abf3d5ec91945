// Written from its callers (the type strings of this app's expends and FunctionalConfigForm, loaded by the host):
// the K3 KIS Plus antifake label screen; the Kingdee screen it derives from does the work.
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public class K3pAntifakeLabelControl : KdAntifakeLabelControl
    {
    }
}

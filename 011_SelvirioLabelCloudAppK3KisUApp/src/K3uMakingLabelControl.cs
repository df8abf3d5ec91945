// Written from its callers (the type strings of this app's expends and FunctionalConfigForm, loaded by the host):
// the K3 KIS Ultimate making label screen; the Kingdee screen it derives from does the work.
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    public class K3uMakingLabelControl : KdMakingLabelControl
    {
    }
}

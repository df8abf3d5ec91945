// Written from its caller (CooperationAppExpend.CreateAutoPostExconfigControl): the K3 KIS Ultimate auto-post
// extra-settings control; the caller asks nothing of it beyond the Kingdee default control.
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    public class K3uAutoPostExconfigControl : KdAutoPostExconfigControl
    {
    }
}

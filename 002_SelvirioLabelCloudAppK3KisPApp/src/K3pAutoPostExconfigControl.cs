// Written from its caller (CooperationAppExpend.CreateAutoPostExconfigControl): the K3 KIS Plus auto-post
// extra-settings control; the caller asks nothing of it beyond the Kingdee default control.
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public class K3pAutoPostExconfigControl : KdAutoPostExconfigControl
    {
    }
}

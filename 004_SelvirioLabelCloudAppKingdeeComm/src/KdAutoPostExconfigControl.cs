// Written from its caller (KdCooperationAppExpendBase.CreateAutoPostExconfigControl): the Kingdee
// auto-post extra-settings control. The Kingdee apps that need more settings return their own control
// (007 AutoPostExconfigControl); this one adds nothing to ShareLabelAutoPostExconfigControl.
using Selvirio.UI;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdAutoPostExconfigControl : ShareLabelAutoPostExconfigControl
    {
    }
}

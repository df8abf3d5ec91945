// Written from its caller (007 K3cAntifakeLabelControl derives from it) and its neighbours KdMakingLabelControl and
// KdAntifakeLabelController: the Kingdee anti-fake label screen, the label-making screen over the anti-fake controller.
using LabelCloud.Business.LabelServices;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdAntifakeLabelControl : KdMakingLabelControl
    {
        private IMakingLabelController controller;

        protected override IMakingLabelController PrintLabelController
        {
            get
            {
                return controller ?? (controller = new KdAntifakeLabelController
                {
                    FunctionalInfo = this.FunctionalInfo, AppInstanceInfo = this.AppInstanceInfo
                });
            }
        }
    }
}

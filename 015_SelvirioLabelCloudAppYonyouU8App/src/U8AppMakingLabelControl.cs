// Written from its callers (U8AppShareLabelControl derives from it; U8AppAntifakeAppExpend names it as the app's
// label-making control) and its Kingdee neighbour KdMakingLabelControl: the U8 label-making screen, the label-making
// screen of Selvirio.UI over the U8 making-label controller.
using LabelCloud.Business.LabelServices;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
    public class U8AppMakingLabelControl : Selvirio.UI.MakingLabelControlBase
    {
        private IMakingLabelController controller;

        protected override IMakingLabelController PrintLabelController
        {
            get
            {
                return controller ?? (controller = new U8AppMakinglabelController
                {
                    FunctionalInfo = this.FunctionalInfo, AppInstanceInfo = this.AppInstanceInfo
                });
            }
        }
    }
}

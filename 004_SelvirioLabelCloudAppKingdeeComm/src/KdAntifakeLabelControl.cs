// Written from its caller (007 K3cAntifakeLabelControl derives from it) and its neighbours KdMakingLabelControl and
// KdAntifakeLabelController: the Kingdee anti-fake label screen, the label-making screen over the anti-fake controller.
using System.ComponentModel;
using System.Windows.Forms;
using LabelCloud.Business.LabelServices;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdAntifakeLabelControl : KdMakingLabelControl
    {
        private IMakingLabelController controller;
        private IContainer components = null;

        public KdAntifakeLabelControl()
        {
            this.InitializeComponent();
        }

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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

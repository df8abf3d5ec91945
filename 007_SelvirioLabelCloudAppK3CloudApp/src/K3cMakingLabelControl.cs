/*
 * Making-label screen whose only change to the base control is a K3Cloud print controller. The
 * controller is created lazily on first access and reused after that.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using LabelCloud.Business.LabelServices;
using Selvirio.Common;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class K3cMakingLabelControl : KdMakingLabelControl
    {
        private IMakingLabelController controller;

        private IContainer components = null;

        public K3cMakingLabelControl()
        {
            InitializeComponent();
        }

        #region 服务部分

        /// <summary>
        /// Created once from the current FunctionalInfo and AppInstanceInfo. Later changes to those
        /// properties do not reach the cached controller.
        /// </summary>
        protected override IMakingLabelController PrintLabelController => controller ?? (controller = new K3cMakingLabelController
        {
            FunctionalInfo = FunctionalInfo,
            AppInstanceInfo = AppInstanceInfo
        });

        #endregion

        #region 权限部分

        /// <summary>
        /// Adds nothing; the license check is left to the base control.
        /// </summary>
        protected override bool CheckLicenses(DataTable moduleInfos)
        {
            return base.CheckLicenses(moduleInfos);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

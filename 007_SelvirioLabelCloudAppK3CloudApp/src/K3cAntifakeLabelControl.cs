/*
 * Antifake label screen that keeps its base behaviour and supplies only a K3Cloud print controller
 * and a fixed code rule key. The controller is built on first use from the control's
 * FunctionalInfo and AppInstanceInfo.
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
    public class K3cAntifakeLabelControl : KdAntifakeLabelControl
    {
        private IMakingLabelController controller;

        private IContainer components = null;

        public K3cAntifakeLabelControl()
        {
            InitializeComponent();
        }

        #region 服务部分

        /// <summary>
        /// Built once and cached, so it keeps the FunctionalInfo and AppInstanceInfo values read at
        /// its first access.
        /// </summary>
        protected override IMakingLabelController PrintLabelController =>
            controller ?? (controller = new K3cAntifakeLabelController
            {
                FunctionalInfo = FunctionalInfo,
                AppInstanceInfo = AppInstanceInfo
            });

        #endregion

        #region 权限部分

        protected override bool CheckLicenses(DataTable moduleInfos)
        {
            return base.CheckLicenses(moduleInfos);
        }

        /// <summary>
        /// A fixed key, so code rules are looked up under "K3CloudApp" rather than a value from the
        /// base class.
        /// </summary>
        protected override string GetCodeRuleAppKey()
        {
            return "K3CloudApp";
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

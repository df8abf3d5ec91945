/*
 * Shared-label screen that plugs in a K3Cloud share controller, which decides per domain which
 * query provider to use. The controller is cached after its first creation, and license checks go
 * unchanged to the base control.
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
    public class K3cShareLabelControl : KdShareLabelControl
    {
        /// <summary>
        /// Set on the first read of PrintLabelController and kept for the control's lifetime.
        /// </summary>
        private IMakingLabelController controller;

        private IContainer components = null;

        public K3cShareLabelControl()
        {
            InitializeComponent();
        }

        #region 服务部分

        /// <summary>
        /// 创建打印单据的控制器
        /// </summary>
        protected override IMakingLabelController PrintLabelController => controller ?? (controller = new K3cShareLabelController
        {
            FunctionalInfo = FunctionalInfo,
            AppInstanceInfo = AppInstanceInfo
        });

        #endregion

        #region 权限部分

        /// <summary>
        /// 验证用户权限
        /// </summary>
        /// <param name="moduleInfos">模块信息列表</param>
        protected override bool CheckLicenses(DataTable moduleInfos)
        {
            // Delegates without change.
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

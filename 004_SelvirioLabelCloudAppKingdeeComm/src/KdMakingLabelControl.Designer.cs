using System.ComponentModel;
using System.Windows.Forms;
using LabelCloud.Business.LabelServices;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public class KdMakingLabelControl : Selvirio.UI.MakingLabelControlBase
    {
        private IMakingLabelController controller;
        private IContainer components = null;

        public KdMakingLabelControl()
        {
            this.InitializeComponent();
        }

        protected override IMakingLabelController PrintLabelController
        {
            get
            {
                return controller ?? (controller = new KdMakingLabelController
                {
                    FunctionalInfo = this.FunctionalInfo, AppInstanceInfo = this.AppInstanceInfo
                });
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}

using Selvirio.UI;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    partial class AutoPostExconfigControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected DevExpress.XtraEditors.GroupControl gcContainer;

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
            this.gcContainer = new DevExpress.XtraEditors.GroupControl();
            this.ccbBillRange = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcContainer)).BeginInit();
            this.gcContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ccbBillRange.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcContainer
            // 
            this.gcContainer.Controls.Add(this.ccbBillRange);
            this.gcContainer.Controls.Add(this.labelControl1);
            this.gcContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcContainer.Location = new System.Drawing.Point(0, 0);
            this.gcContainer.Name = "gcContainer";
            this.gcContainer.Size = new System.Drawing.Size(455, 216);
            this.gcContainer.TabIndex = 2;
            this.gcContainer.Text = "分发配置";
            // 
            // ccbBillRange
            // 
            this.ccbBillRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccbBillRange.Location = new System.Drawing.Point(103, 37);
            this.ccbBillRange.Name = "ccbBillRange";
            this.ccbBillRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ccbBillRange.Size = new System.Drawing.Size(334, 22);
            this.ccbBillRange.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(16, 40);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(72, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "单据同步周期";
            // 
            // AutoPostExconfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcContainer);
            this.Name = "AutoPostExconfigControl";
            this.Size = new System.Drawing.Size(455, 216);
            ((System.ComponentModel.ISupportInitialize)(this.gcContainer)).EndInit();
            this.gcContainer.ResumeLayout(false);
            this.gcContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ccbBillRange.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.ImageComboBoxEdit ccbBillRange;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}

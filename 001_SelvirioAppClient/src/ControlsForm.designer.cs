namespace Selvirio.AppClient
{
    partial class ControlsForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxEx1 = new Selvirio.UI.TextBoxEx();
            this.comboBoxEx1 = new Selvirio.UI.ComboBoxEx();
            this.SuspendLayout();
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.Location = new System.Drawing.Point(3, 3);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.Size = new System.Drawing.Size(176, 23);
            this.textBoxEx1.TabIndex = 0;
            this.textBoxEx1.Text = "TextBoxEx";
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.IsIgnoreCase = false;
            this.comboBoxEx1.Location = new System.Drawing.Point(3, 32);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(176, 23);
            this.comboBoxEx1.TabIndex = 1;
            // 
            // ControlsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.comboBoxEx1);
            this.Controls.Add(this.textBoxEx1);
            this.Name = "ControlsForm";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        private Selvirio.UI.TextBoxEx textBoxEx1;
        private Selvirio.UI.ComboBoxEx comboBoxEx1;

    }
}

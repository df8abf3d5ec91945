namespace Selvirio.UI
{
    partial class SourceFrame
    {
        private System.ComponentModel.IContainer components = null;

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
            this.txtChsCaption = new DevExpress.XtraEditors.TextEdit();
            this.lblCHSCaption = new DevExpress.XtraEditors.LabelControl();
            this.txtEnCaption = new DevExpress.XtraEditors.TextEdit();
            this.txtChtCaption = new DevExpress.XtraEditors.TextEdit();
            this.lblCHTCaption = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtMetadataSource = new Selvirio.UI.MetadataTablePopupEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtCaption.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtChsCaption
            // 
            this.txtChsCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsCaption.Location = new System.Drawing.Point(82, 42);
            this.txtChsCaption.Name = "txtChsCaption";
            this.txtChsCaption.Size = new System.Drawing.Size(388, 21);
            this.txtChsCaption.TabIndex = 3;
            // 
            // lblCHSCaption
            // 
            this.lblCHSCaption.Location = new System.Drawing.Point(18, 45);
            this.lblCHSCaption.Name = "lblCHSCaption";
            this.lblCHSCaption.Size = new System.Drawing.Size(58, 14);
            this.lblCHSCaption.TabIndex = 2;
            this.lblCHSCaption.Text = "标题(简体)";
            // 
            // txtEnCaption
            // 
            this.txtEnCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnCaption.Location = new System.Drawing.Point(82, 96);
            this.txtEnCaption.Name = "txtEnCaption";
            this.txtEnCaption.Size = new System.Drawing.Size(388, 21);
            this.txtEnCaption.TabIndex = 7;
            // 
            // txtChtCaption
            // 
            this.txtChtCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtCaption.Location = new System.Drawing.Point(82, 69);
            this.txtChtCaption.Name = "txtChtCaption";
            this.txtChtCaption.Size = new System.Drawing.Size(388, 21);
            this.txtChtCaption.TabIndex = 5;
            // 
            // lblCHTCaption
            // 
            this.lblCHTCaption.Location = new System.Drawing.Point(18, 72);
            this.lblCHTCaption.Name = "lblCHTCaption";
            this.lblCHTCaption.Size = new System.Drawing.Size(58, 14);
            this.lblCHTCaption.TabIndex = 4;
            this.lblCHTCaption.Text = "标题(繁体)";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(18, 99);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(58, 14);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "标题(英文)";
            // 
            // txtMetadataSource
            // 
            this.txtMetadataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMetadataSource.Location = new System.Drawing.Point(82, 15);
            this.txtMetadataSource.Name = "txtMetadataSource";
            this.txtMetadataSource.OwnerId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtMetadataSource.Size = new System.Drawing.Size(388, 21);
            this.txtMetadataSource.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(28, 18);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "元数据表";
            // 
            // SourceFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMetadataSource);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtChsCaption);
            this.Controls.Add(this.lblCHSCaption);
            this.Controls.Add(this.txtEnCaption);
            this.Controls.Add(this.txtChtCaption);
            this.Controls.Add(this.lblCHTCaption);
            this.Controls.Add(this.labelControl1);
            this.Name = "SourceFrame";
            this.Size = new System.Drawing.Size(489, 519);
            ((System.ComponentModel.ISupportInitialize)(this.txtChsCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtCaption.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected DevExpress.XtraEditors.TextEdit txtChsCaption;
        protected DevExpress.XtraEditors.LabelControl lblCHSCaption;
        protected DevExpress.XtraEditors.TextEdit txtEnCaption;
        protected DevExpress.XtraEditors.TextEdit txtChtCaption;
        protected DevExpress.XtraEditors.LabelControl lblCHTCaption;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        private MetadataTablePopupEdit txtMetadataSource;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}

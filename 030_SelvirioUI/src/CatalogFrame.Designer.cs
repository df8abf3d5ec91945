namespace Selvirio.UI
{
    partial class CatalogFrame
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupCatalog = new DevExpress.XtraEditors.GroupControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupCatalog)).BeginInit();
            this.groupCatalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupCatalog
            // 
            this.groupCatalog.Controls.Add(this.txtEnName);
            this.groupCatalog.Controls.Add(this.txtChtName);
            this.groupCatalog.Controls.Add(this.txtChsName);
            this.groupCatalog.Controls.Add(this.lblEnName);
            this.groupCatalog.Controls.Add(this.lblChtName);
            this.groupCatalog.Controls.Add(this.lblChsName);
            this.groupCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupCatalog.Location = new System.Drawing.Point(0, 0);
            this.groupCatalog.Name = "groupCatalog";
            this.groupCatalog.Size = new System.Drawing.Size(490, 422);
            this.groupCatalog.TabIndex = 0;
            this.groupCatalog.Text = "元数据表分类";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.EditValue = "";
            this.txtEnName.Location = new System.Drawing.Point(74, 93);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(397, 21);
            this.txtEnName.TabIndex = 12;
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.EditValue = "";
            this.txtChtName.Location = new System.Drawing.Point(74, 66);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(397, 21);
            this.txtChtName.TabIndex = 11;
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.EditValue = "";
            this.txtChsName.Location = new System.Drawing.Point(74, 39);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(397, 21);
            this.txtChsName.TabIndex = 10;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(14, 96);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 99;
            this.lblEnName.Text = "英文名称";
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(14, 69);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 99;
            this.lblChtName.Text = "繁体名称";
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(14, 42);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 99;
            this.lblChsName.Text = "中文名称";
            // 
            // CatalogFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupCatalog);
            this.Name = "CatalogFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupCatalog)).EndInit();
            this.groupCatalog.ResumeLayout(false);
            this.groupCatalog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupCatalog;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.LabelControl lblChtName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.TextEdit txtChtName;


    }
}

namespace Selvirio.UI
{
    partial class ReportPropertyFrame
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
            this.groupReport = new DevExpress.XtraEditors.GroupControl();
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tPagInfo = new DevExpress.XtraTab.XtraTabPage();
            this.txtNumber = new DevExpress.XtraEditors.TextEdit();
            this.lblAlias = new DevExpress.XtraEditors.LabelControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            this.tPagScript = new DevExpress.XtraTab.XtraTabPage();
            this.txtScript = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupReport)).BeginInit();
            this.groupReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tPagInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            this.tPagScript.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtScript.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupReport
            // 
            this.groupReport.Controls.Add(this.TabControl);
            this.groupReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupReport.Location = new System.Drawing.Point(0, 0);
            this.groupReport.Name = "groupReport";
            this.groupReport.Size = new System.Drawing.Size(490, 422);
            this.groupReport.TabIndex = 0;
            this.groupReport.Text = "报表属性设计";
            // 
            // TabControl
            // 
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(2, 23);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabPage = this.tPagInfo;
            this.TabControl.Size = new System.Drawing.Size(486, 397);
            this.TabControl.TabIndex = 0;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tPagInfo,
            this.tPagScript});
            // 
            // tPagInfo
            // 
            this.tPagInfo.Controls.Add(this.txtNumber);
            this.tPagInfo.Controls.Add(this.lblAlias);
            this.tPagInfo.Controls.Add(this.txtEnName);
            this.tPagInfo.Controls.Add(this.lblEnName);
            this.tPagInfo.Controls.Add(this.txtChsName);
            this.tPagInfo.Controls.Add(this.lblChsName);
            this.tPagInfo.Controls.Add(this.txtChtName);
            this.tPagInfo.Controls.Add(this.lblChtName);
            this.tPagInfo.Name = "tPagInfo";
            this.tPagInfo.Size = new System.Drawing.Size(479, 367);
            this.tPagInfo.Text = "报表属性";
            // 
            // txtNumber
            // 
            this.txtNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNumber.Location = new System.Drawing.Point(74, 12);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(389, 21);
            this.txtNumber.TabIndex = 35;
            // 
            // lblAlias
            // 
            this.lblAlias.Location = new System.Drawing.Point(18, 15);
            this.lblAlias.Name = "lblAlias";
            this.lblAlias.Size = new System.Drawing.Size(48, 14);
            this.lblAlias.TabIndex = 34;
            this.lblAlias.Text = "报表编码";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(74, 93);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(389, 21);
            this.txtEnName.TabIndex = 33;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(18, 96);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 32;
            this.lblEnName.Text = "英文标题";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(74, 39);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(389, 21);
            this.txtChsName.TabIndex = 29;
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(18, 42);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 28;
            this.lblChsName.Text = "中文标题";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(74, 66);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(389, 21);
            this.txtChtName.TabIndex = 31;
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(18, 69);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 30;
            this.lblChtName.Text = "繁体标题";
            // 
            // tPagScript
            // 
            this.tPagScript.Controls.Add(this.txtScript);
            this.tPagScript.Name = "tPagScript";
            this.tPagScript.Size = new System.Drawing.Size(479, 367);
            this.tPagScript.Text = "报表脚本";
            // 
            // txtScript
            // 
            this.txtScript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScript.Location = new System.Drawing.Point(3, 3);
            this.txtScript.Name = "txtScript";
            this.txtScript.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtScript.Properties.Appearance.Options.UseFont = true;
            this.txtScript.Size = new System.Drawing.Size(473, 361);
            this.txtScript.TabIndex = 1;
            // 
            // ReportPropertyFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupReport);
            this.Name = "ReportPropertyFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupReport)).EndInit();
            this.groupReport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tPagInfo.ResumeLayout(false);
            this.tPagInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            this.tPagScript.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtScript.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupReport;
        private DevExpress.XtraTab.XtraTabControl TabControl;
        private DevExpress.XtraTab.XtraTabPage tPagInfo;
        private DevExpress.XtraTab.XtraTabPage tPagScript;
        private DevExpress.XtraEditors.MemoEdit txtScript;
        private DevExpress.XtraEditors.LabelControl lblAlias;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl lblChtName;
        private DevExpress.XtraEditors.TextEdit txtNumber;
    }
}

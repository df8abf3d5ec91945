namespace Selvirio.UI
{
    partial class SystemConfigForm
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
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.spinDeleteDay = new DevExpress.XtraEditors.SpinEdit();
            this.chkSerialLabelAutoLoad = new DevExpress.XtraEditors.CheckEdit();
            this.chkDomainStrongPwd = new DevExpress.XtraEditors.CheckEdit();
            this.chkResetUserNeedReset = new DevExpress.XtraEditors.CheckEdit();
            this.chkNewUserResetPwd = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.spPaperHeight = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.spPaperWidth = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.spDefaultRecordCount = new DevExpress.XtraEditors.SpinEdit();
            this.ccbDefaultPrinter = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.chkRememberUser = new DevExpress.XtraEditors.CheckEdit();
            this.chkRememberPwd = new DevExpress.XtraEditors.CheckEdit();
            this.chkGridColor = new DevExpress.XtraEditors.CheckEdit();
            this.chkGridOrder = new DevExpress.XtraEditors.CheckEdit();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOnlineHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnLogs = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinDeleteDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSerialLabelAutoLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDomainStrongPwd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResetUserNeedReset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNewUserResetPwd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spPaperHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spPaperWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spDefaultRecordCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccbDefaultPrinter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberPwd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGridColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGridOrder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.spinDeleteDay);
            this.groupControl1.Controls.Add(this.chkSerialLabelAutoLoad);
            this.groupControl1.Controls.Add(this.chkDomainStrongPwd);
            this.groupControl1.Controls.Add(this.chkResetUserNeedReset);
            this.groupControl1.Controls.Add(this.chkNewUserResetPwd);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.spPaperHeight);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.spPaperWidth);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Location = new System.Drawing.Point(13, 13);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(599, 125);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "企业域参数控制";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(289, 89);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(132, 14);
            this.labelControl5.TabIndex = 7;
            this.labelControl5.Text = "天内作废标签不允许删除";
            // 
            // spinDeleteDay
            // 
            this.spinDeleteDay.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinDeleteDay.Location = new System.Drawing.Point(243, 86);
            this.spinDeleteDay.Name = "spinDeleteDay";
            this.spinDeleteDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinDeleteDay.Size = new System.Drawing.Size(40, 22);
            this.spinDeleteDay.TabIndex = 6;
            // 
            // chkSerialLabelAutoLoad
            // 
            this.chkSerialLabelAutoLoad.Location = new System.Drawing.Point(241, 61);
            this.chkSerialLabelAutoLoad.Name = "chkSerialLabelAutoLoad";
            this.chkSerialLabelAutoLoad.Properties.Caption = "流水号标签自动根据数据源刷新";
            this.chkSerialLabelAutoLoad.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkSerialLabelAutoLoad.Size = new System.Drawing.Size(199, 19);
            this.chkSerialLabelAutoLoad.TabIndex = 5;
            // 
            // chkDomainStrongPwd
            // 
            this.chkDomainStrongPwd.Location = new System.Drawing.Point(241, 36);
            this.chkDomainStrongPwd.Name = "chkDomainStrongPwd";
            this.chkDomainStrongPwd.Properties.Caption = "企业用户采取强密码策略";
            this.chkDomainStrongPwd.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkDomainStrongPwd.Size = new System.Drawing.Size(199, 19);
            this.chkDomainStrongPwd.TabIndex = 2;
            // 
            // chkResetUserNeedReset
            // 
            this.chkResetUserNeedReset.Location = new System.Drawing.Point(428, 61);
            this.chkResetUserNeedReset.Name = "chkResetUserNeedReset";
            this.chkResetUserNeedReset.Properties.Caption = "重置密码用户登录必须重设密码";
            this.chkResetUserNeedReset.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkResetUserNeedReset.Size = new System.Drawing.Size(199, 19);
            this.chkResetUserNeedReset.TabIndex = 4;
            this.chkResetUserNeedReset.Visible = false;
            // 
            // chkNewUserResetPwd
            // 
            this.chkNewUserResetPwd.Location = new System.Drawing.Point(428, 36);
            this.chkNewUserResetPwd.Name = "chkNewUserResetPwd";
            this.chkNewUserResetPwd.Properties.Caption = "新用户首次登录必须重设密码";
            this.chkNewUserResetPwd.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkNewUserResetPwd.Size = new System.Drawing.Size(199, 19);
            this.chkNewUserResetPwd.TabIndex = 3;
            this.chkNewUserResetPwd.Visible = false;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(67, 86);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(12, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "宽";
            // 
            // spPaperHeight
            // 
            this.spPaperHeight.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spPaperHeight.Location = new System.Drawing.Point(85, 83);
            this.spPaperHeight.Name = "spPaperHeight";
            this.spPaperHeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spPaperHeight.Size = new System.Drawing.Size(72, 22);
            this.spPaperHeight.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(67, 58);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(12, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "长";
            // 
            // spPaperWidth
            // 
            this.spPaperWidth.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spPaperWidth.Location = new System.Drawing.Point(85, 55);
            this.spPaperWidth.Name = "spPaperWidth";
            this.spPaperWidth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spPaperWidth.Size = new System.Drawing.Size(72, 22);
            this.spPaperWidth.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(15, 35);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(142, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "标签纸模版默认大小(厘米)";
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Controls.Add(this.spDefaultRecordCount);
            this.groupControl2.Controls.Add(this.ccbDefaultPrinter);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.chkRememberUser);
            this.groupControl2.Controls.Add(this.chkRememberPwd);
            this.groupControl2.Controls.Add(this.chkGridColor);
            this.groupControl2.Controls.Add(this.chkGridOrder);
            this.groupControl2.Location = new System.Drawing.Point(13, 146);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(599, 150);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "当前环境参数控制";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(430, 94);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(84, 14);
            this.labelControl6.TabIndex = 15;
            this.labelControl6.Text = "默认加载数据量";
            // 
            // spDefaultRecordCount
            // 
            this.spDefaultRecordCount.EditValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.spDefaultRecordCount.Location = new System.Drawing.Point(430, 114);
            this.spDefaultRecordCount.Name = "spDefaultRecordCount";
            this.spDefaultRecordCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spDefaultRecordCount.Properties.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.spDefaultRecordCount.Size = new System.Drawing.Size(148, 22);
            this.spDefaultRecordCount.TabIndex = 14;
            // 
            // ccbDefaultPrinter
            // 
            this.ccbDefaultPrinter.Location = new System.Drawing.Point(15, 114);
            this.ccbDefaultPrinter.Name = "ccbDefaultPrinter";
            this.ccbDefaultPrinter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ccbDefaultPrinter.Size = new System.Drawing.Size(347, 22);
            this.ccbDefaultPrinter.TabIndex = 6;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(15, 94);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(84, 14);
            this.labelControl4.TabIndex = 13;
            this.labelControl4.Text = "默认标签打印机";
            // 
            // chkRememberUser
            // 
            this.chkRememberUser.Location = new System.Drawing.Point(241, 35);
            this.chkRememberUser.Name = "chkRememberUser";
            this.chkRememberUser.Properties.Caption = "记住最后登录用户";
            this.chkRememberUser.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkRememberUser.Size = new System.Drawing.Size(181, 19);
            this.chkRememberUser.TabIndex = 2;
            // 
            // chkRememberPwd
            // 
            this.chkRememberPwd.Location = new System.Drawing.Point(241, 60);
            this.chkRememberPwd.Name = "chkRememberPwd";
            this.chkRememberPwd.Properties.Caption = "记住用户密码";
            this.chkRememberPwd.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkRememberPwd.Size = new System.Drawing.Size(181, 19);
            this.chkRememberPwd.TabIndex = 3;
            // 
            // chkGridColor
            // 
            this.chkGridColor.Location = new System.Drawing.Point(13, 60);
            this.chkGridColor.Name = "chkGridColor";
            this.chkGridColor.Properties.Caption = "网格控件奇偶行变色";
            this.chkGridColor.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkGridColor.Size = new System.Drawing.Size(199, 19);
            this.chkGridColor.TabIndex = 1;
            // 
            // chkGridOrder
            // 
            this.chkGridOrder.Location = new System.Drawing.Point(13, 35);
            this.chkGridOrder.Name = "chkGridOrder";
            this.chkGridOrder.Properties.Caption = "网格控件首行显示行号";
            this.chkGridOrder.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.chkGridOrder.Size = new System.Drawing.Size(199, 19);
            this.chkGridOrder.TabIndex = 0;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.Location = new System.Drawing.Point(443, 302);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(80, 24);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(532, 302);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnOnlineHelp
            // 
            this.btnOnlineHelp.Location = new System.Drawing.Point(13, 302);
            this.btnOnlineHelp.Name = "btnOnlineHelp";
            this.btnOnlineHelp.Size = new System.Drawing.Size(80, 24);
            this.btnOnlineHelp.TabIndex = 4;
            this.btnOnlineHelp.Text = "在线帮助";
            // 
            // btnLogs
            // 
            this.btnLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLogs.Location = new System.Drawing.Point(99, 302);
            this.btnLogs.Name = "btnLogs";
            this.btnLogs.Size = new System.Drawing.Size(80, 24);
            this.btnLogs.TabIndex = 5;
            this.btnLogs.Text = "调试日志";
            this.btnLogs.Visible = false;
            this.btnLogs.Click += new System.EventHandler(this.btnLogs_Click);
            // 
            // SystemConfigForm
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AcceptButton = this.btnConfirm;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 338);
            this.Controls.Add(this.btnLogs);
            this.Controls.Add(this.btnOnlineHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统参数";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinDeleteDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSerialLabelAutoLoad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDomainStrongPwd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResetUserNeedReset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNewUserResetPwd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spPaperHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spPaperWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spDefaultRecordCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccbDefaultPrinter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberPwd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGridColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGridOrder.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SpinEdit spPaperHeight;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit spPaperWidth;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkDomainStrongPwd;
        private DevExpress.XtraEditors.CheckEdit chkResetUserNeedReset;
        private DevExpress.XtraEditors.CheckEdit chkNewUserResetPwd;
        private DevExpress.XtraEditors.CheckEdit chkGridColor;
        private DevExpress.XtraEditors.CheckEdit chkGridOrder;
        private DevExpress.XtraEditors.CheckEdit chkRememberUser;
        private DevExpress.XtraEditors.CheckEdit chkRememberPwd;
        private DevExpress.XtraEditors.ImageComboBoxEdit ccbDefaultPrinter;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.CheckEdit chkSerialLabelAutoLoad;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SpinEdit spinDeleteDay;
        private DevExpress.XtraEditors.SimpleButton btnOnlineHelp;
        private DevExpress.XtraEditors.SimpleButton btnLogs;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.SpinEdit spDefaultRecordCount;



    }
}

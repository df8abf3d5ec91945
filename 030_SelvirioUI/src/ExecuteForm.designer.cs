namespace Selvirio.UI
{
	partial class ExecuteForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.wpErpInstance = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.icbOwner = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.icbErpInstance = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.wpCheck = new DevExpress.XtraWizard.WizardPage();
            this.lblCheckOK = new DevExpress.XtraEditors.LabelControl();
            this.groupErrors = new DevExpress.XtraEditors.GroupControl();
            this.ilbcErrorList = new DevExpress.XtraEditors.ImageListBoxControl();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.wpResult = new DevExpress.XtraWizard.CompletionWizardPage();
            this.lblResult = new DevExpress.XtraEditors.LabelControl();
            this.panRead = new DevExpress.XtraEditors.PanelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wpErpInstance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbErpInstance.Properties)).BeginInit();
            this.wpCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupErrors)).BeginInit();
            this.groupErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcErrorList)).BeginInit();
            this.wpResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).BeginInit();
            this.panRead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.wpErpInstance);
            this.wizardControl.Controls.Add(this.wpCheck);
            this.wizardControl.Controls.Add(this.wpResult);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpErpInstance,
            this.wpCheck,
            this.wpResult});
            this.wizardControl.Size = new System.Drawing.Size(529, 372);
            this.wizardControl.Text = "数据表创建执行向导";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.WizardControlFinishClick);
            this.wizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.WizardControlNextClick);
            // 
            // wpErpInstance
            // 
            this.wpErpInstance.Controls.Add(this.labelControl4);
            this.wpErpInstance.Controls.Add(this.icbOwner);
            this.wpErpInstance.Controls.Add(this.icbErpInstance);
            this.wpErpInstance.Controls.Add(this.labelControl1);
            this.wpErpInstance.Name = "wpErpInstance";
            this.wpErpInstance.Size = new System.Drawing.Size(469, 209);
            this.wpErpInstance.Text = "请选择要创建数据表的账套";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(25, 21);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 149;
            this.labelControl4.Text = "所属级别";
            // 
            // icbOwner
            // 
            this.icbOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.icbOwner.Location = new System.Drawing.Point(79, 18);
            this.icbOwner.Name = "icbOwner";
            this.icbOwner.Properties.ReadOnly = true;
            this.icbOwner.Size = new System.Drawing.Size(368, 21);
            this.icbOwner.TabIndex = 148;
            // 
            // icbErpInstance
            // 
            this.icbErpInstance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.icbErpInstance.Location = new System.Drawing.Point(79, 45);
            this.icbErpInstance.Name = "icbErpInstance";
            this.icbErpInstance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbErpInstance.Size = new System.Drawing.Size(368, 21);
            this.icbErpInstance.TabIndex = 147;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(25, 48);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 146;
            this.labelControl1.Text = "实例账套";
            // 
            // wpCheck
            // 
            this.wpCheck.Controls.Add(this.lblCheckOK);
            this.wpCheck.Controls.Add(this.groupErrors);
            this.wpCheck.Name = "wpCheck";
            this.wpCheck.Size = new System.Drawing.Size(469, 209);
            this.wpCheck.Text = "对数据表配置进行审查";
            // 
            // lblCheckOK
            // 
            this.lblCheckOK.Location = new System.Drawing.Point(31, 33);
            this.lblCheckOK.Name = "lblCheckOK";
            this.lblCheckOK.Size = new System.Drawing.Size(268, 14);
            this.lblCheckOK.TabIndex = 21;
            this.lblCheckOK.Text = "数据表配置检查已经完成，没有发现任何错误配置!";
            // 
            // groupErrors
            // 
            this.groupErrors.Controls.Add(this.ilbcErrorList);
            this.groupErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupErrors.Location = new System.Drawing.Point(0, 0);
            this.groupErrors.Name = "groupErrors";
            this.groupErrors.Size = new System.Drawing.Size(469, 209);
            this.groupErrors.TabIndex = 20;
            this.groupErrors.Text = "数据表的错误配置";
            // 
            // ilbcErrorList
            // 
            this.ilbcErrorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcErrorList.Location = new System.Drawing.Point(2, 23);
            this.ilbcErrorList.Name = "ilbcErrorList";
            this.ilbcErrorList.Size = new System.Drawing.Size(465, 184);
            this.ilbcErrorList.TabIndex = 1;
            this.ilbcErrorList.ToolTipController = this.toolTipController;
            // 
            // wpResult
            // 
            this.wpResult.Controls.Add(this.lblResult);
            this.wpResult.Controls.Add(this.panRead);
            this.wpResult.Name = "wpResult";
            this.wpResult.Size = new System.Drawing.Size(469, 209);
            this.wpResult.Text = "数据表创建成功！";
            // 
            // lblResult
            // 
            this.lblResult.Enabled = false;
            this.lblResult.Location = new System.Drawing.Point(163, 92);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(144, 14);
            this.lblResult.TabIndex = 22;
            this.lblResult.Text = "数据表的初始化已经完成！";
            this.lblResult.Visible = false;
            // 
            // panRead
            // 
            this.panRead.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panRead.Appearance.Options.UseBackColor = true;
            this.panRead.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panRead.Controls.Add(this.pictureEdit1);
            this.panRead.Location = new System.Drawing.Point(139, 54);
            this.panRead.Name = "panRead";
            this.panRead.Size = new System.Drawing.Size(200, 113);
            this.panRead.TabIndex = 6;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Selvirio.UI.Properties.Resources.Loading;
            this.pictureEdit1.Location = new System.Drawing.Point(48, 3);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Size = new System.Drawing.Size(105, 107);
            this.pictureEdit1.TabIndex = 0;
            // 
            // ExecuteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 372);
            this.Controls.Add(this.wizardControl);
            this.Name = "ExecuteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据表创建执行向导";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExecuteFormFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wpErpInstance.ResumeLayout(false);
            this.wpErpInstance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbErpInstance.Properties)).EndInit();
            this.wpCheck.ResumeLayout(false);
            this.wpCheck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupErrors)).EndInit();
            this.groupErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcErrorList)).EndInit();
            this.wpResult.ResumeLayout(false);
            this.wpResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).EndInit();
            this.panRead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage wpErpInstance;
        private DevExpress.XtraWizard.WizardPage wpCheck;
        private DevExpress.XtraWizard.CompletionWizardPage wpResult;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbOwner;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbErpInstance;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupErrors;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcErrorList;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraEditors.LabelControl lblCheckOK;
        private DevExpress.XtraEditors.PanelControl panRead;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.LabelControl lblResult;
	}
}

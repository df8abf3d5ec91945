namespace Selvirio.UI
{
    partial class ReportParamsFrame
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
            this.groupParams = new DevExpress.XtraEditors.GroupControl();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            this.icbFieldType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblDataType = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupParams)).BeginInit();
            this.groupParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbFieldType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupParams
            // 
            this.groupParams.Controls.Add(this.icbFieldType);
            this.groupParams.Controls.Add(this.lblDataType);
            this.groupParams.Controls.Add(this.txtName);
            this.groupParams.Controls.Add(this.lblName);
            this.groupParams.Controls.Add(this.txtEnName);
            this.groupParams.Controls.Add(this.lblEnName);
            this.groupParams.Controls.Add(this.txtChsName);
            this.groupParams.Controls.Add(this.lblChsName);
            this.groupParams.Controls.Add(this.txtChtName);
            this.groupParams.Controls.Add(this.lblChtName);
            this.groupParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupParams.Location = new System.Drawing.Point(0, 0);
            this.groupParams.Name = "groupParams";
            this.groupParams.Size = new System.Drawing.Size(490, 422);
            this.groupParams.TabIndex = 0;
            this.groupParams.Text = "报表参数属性";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(73, 39);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(403, 21);
            this.txtName.TabIndex = 35;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(17, 42);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(48, 14);
            this.lblName.TabIndex = 34;
            this.lblName.Text = "参数名称";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(73, 120);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(403, 21);
            this.txtEnName.TabIndex = 33;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(17, 123);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 32;
            this.lblEnName.Text = "英文标题";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(73, 66);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(403, 21);
            this.txtChsName.TabIndex = 29;
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(17, 69);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 28;
            this.lblChsName.Text = "中文标题";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(73, 93);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(403, 21);
            this.txtChtName.TabIndex = 31;
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(17, 96);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 30;
            this.lblChtName.Text = "繁体标题";
            // 
            // icbFieldType
            // 
            this.icbFieldType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.icbFieldType.Location = new System.Drawing.Point(73, 147);
            this.icbFieldType.Name = "icbFieldType";
            this.icbFieldType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbFieldType.Size = new System.Drawing.Size(403, 21);
            this.icbFieldType.TabIndex = 149;
            // 
            // lblDataType
            // 
            this.lblDataType.Location = new System.Drawing.Point(17, 150);
            this.lblDataType.Name = "lblDataType";
            this.lblDataType.Size = new System.Drawing.Size(48, 14);
            this.lblDataType.TabIndex = 148;
            this.lblDataType.Text = "参数类型";
            // 
            // ReportParamsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupParams);
            this.Name = "ReportParamsFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupParams)).EndInit();
            this.groupParams.ResumeLayout(false);
            this.groupParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbFieldType.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupParams;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl lblChtName;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbFieldType;
        private DevExpress.XtraEditors.LabelControl lblDataType;
    }
}

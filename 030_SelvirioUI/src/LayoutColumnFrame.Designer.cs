namespace Selvirio.UI
{
    partial class LayoutColumnFrame
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.groupColumn = new DevExpress.XtraEditors.GroupControl();
            this.chkReadOnly = new DevExpress.XtraEditors.CheckEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblAlias = new DevExpress.XtraEditors.LabelControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            this.lblControl = new DevExpress.XtraEditors.LabelControl();
            this.icbeControl = new DevExpress.XtraEditors.ImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupColumn)).BeginInit();
            this.groupColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbeControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupColumn
            // 
            this.groupColumn.Controls.Add(this.icbeControl);
            this.groupColumn.Controls.Add(this.lblControl);
            this.groupColumn.Controls.Add(this.chkReadOnly);
            this.groupColumn.Controls.Add(this.txtName);
            this.groupColumn.Controls.Add(this.lblAlias);
            this.groupColumn.Controls.Add(this.txtEnName);
            this.groupColumn.Controls.Add(this.lblEnName);
            this.groupColumn.Controls.Add(this.txtChsName);
            this.groupColumn.Controls.Add(this.lblChsName);
            this.groupColumn.Controls.Add(this.txtChtName);
            this.groupColumn.Controls.Add(this.lblChtName);
            this.groupColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupColumn.Location = new System.Drawing.Point(0, 0);
            this.groupColumn.Name = "groupColumn";
            this.groupColumn.Size = new System.Drawing.Size(490, 422);
            this.groupColumn.TabIndex = 1;
            this.groupColumn.Text = "GridView布局属性";
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkReadOnly.Location = new System.Drawing.Point(398, 148);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Properties.Caption = "控件只读";
            this.chkReadOnly.Size = new System.Drawing.Size(78, 19);
            this.chkReadOnly.TabIndex = 28;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(73, 120);
            this.txtName.Name = "txtName";
            this.txtName.Properties.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(403, 21);
            this.txtName.TabIndex = 27;
            // 
            // lblAlias
            // 
            this.lblAlias.Location = new System.Drawing.Point(17, 123);
            this.lblAlias.Name = "lblAlias";
            this.lblAlias.Size = new System.Drawing.Size(48, 14);
            this.lblAlias.TabIndex = 26;
            this.lblAlias.Text = "绑定字段";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(73, 93);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Properties.ReadOnly = true;
            this.txtEnName.Size = new System.Drawing.Size(403, 21);
            this.txtEnName.TabIndex = 24;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(17, 96);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 23;
            this.lblEnName.Text = "英文标题";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(73, 39);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Properties.ReadOnly = true;
            this.txtChsName.Size = new System.Drawing.Size(403, 21);
            this.txtChsName.TabIndex = 20;
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(17, 42);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 19;
            this.lblChsName.Text = "中文标题";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(73, 66);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Properties.ReadOnly = true;
            this.txtChtName.Size = new System.Drawing.Size(403, 21);
            this.txtChtName.TabIndex = 22;
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(17, 69);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 21;
            this.lblChtName.Text = "繁体标题";
            // 
            // lblControl
            // 
            this.lblControl.Location = new System.Drawing.Point(17, 150);
            this.lblControl.Name = "lblControl";
            this.lblControl.Size = new System.Drawing.Size(48, 14);
            this.lblControl.TabIndex = 30;
            this.lblControl.Text = "显示控件";
            // 
            // icbeControl
            // 
            this.icbeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.icbeControl.Location = new System.Drawing.Point(73, 147);
            this.icbeControl.Name = "icbeControl";
            this.icbeControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbeControl.Size = new System.Drawing.Size(319, 21);
            this.icbeControl.TabIndex = 31;
            // 
            // LayoutColumnFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupColumn);
            this.Name = "LayoutColumnFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupColumn)).EndInit();
            this.groupColumn.ResumeLayout(false);
            this.groupColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbeControl.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.GroupControl groupColumn;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lblAlias;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl lblChtName;
        private DevExpress.XtraEditors.CheckEdit chkReadOnly;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbeControl;
        private DevExpress.XtraEditors.LabelControl lblControl;
    }
}

namespace Selvirio.UI
{
    partial class BarcodeSourceStoreColumnInfoFrame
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
            this.groupStoreColumn = new DevExpress.XtraEditors.GroupControl();
            this.chkReadOnly = new DevExpress.XtraEditors.CheckEdit();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupStoreColumn)).BeginInit();
            this.groupStoreColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupStoreColumn
            // 
            this.groupStoreColumn.Controls.Add(this.chkReadOnly);
            this.groupStoreColumn.Controls.Add(this.txtEnName);
            this.groupStoreColumn.Controls.Add(this.lblEnName);
            this.groupStoreColumn.Controls.Add(this.txtChsName);
            this.groupStoreColumn.Controls.Add(this.lblChsName);
            this.groupStoreColumn.Controls.Add(this.txtChtName);
            this.groupStoreColumn.Controls.Add(this.lblChtName);
            this.groupStoreColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupStoreColumn.Location = new System.Drawing.Point(0, 0);
            this.groupStoreColumn.Name = "groupStoreColumn";
            this.groupStoreColumn.Size = new System.Drawing.Size(490, 422);
            this.groupStoreColumn.TabIndex = 0;
            this.groupStoreColumn.Text = "条码储存数据源字段设置";
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.Location = new System.Drawing.Point(75, 117);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Properties.Caption = "只读字段";
            this.chkReadOnly.Size = new System.Drawing.Size(152, 19);
            this.chkReadOnly.TabIndex = 18;
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(77, 90);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(397, 21);
            this.txtEnName.TabIndex = 5;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(23, 93);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 4;
            this.lblEnName.Text = "英文标题";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(77, 36);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(397, 21);
            this.txtChsName.TabIndex = 1;
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(23, 39);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 0;
            this.lblChsName.Text = "中文标题";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(77, 63);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(397, 21);
            this.txtChtName.TabIndex = 3;
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(23, 66);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 2;
            this.lblChtName.Text = "繁体标题";
            // 
            // BarcodeSourceStoreColumnInfoFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupStoreColumn);
            this.Name = "BarcodeSourceStoreColumnInfoFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupStoreColumn)).EndInit();
            this.groupStoreColumn.ResumeLayout(false);
            this.groupStoreColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupStoreColumn;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl lblChtName;
        private DevExpress.XtraEditors.CheckEdit chkReadOnly;
    }
}

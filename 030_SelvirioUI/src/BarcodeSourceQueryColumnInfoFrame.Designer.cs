using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class BarcodeSourceQueryColumnInfoFrame : FrameBase
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.GroupControl groupQueryColumn;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl lblChtName;

        public BarcodeSourceQueryColumnInfoFrame()
        {
            InitializeComponent();
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
        }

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
            this.groupQueryColumn = new DevExpress.XtraEditors.GroupControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupQueryColumn)).BeginInit();
            this.groupQueryColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupQueryColumn
            // 
            this.groupQueryColumn.Controls.Add(this.txtEnName);
            this.groupQueryColumn.Controls.Add(this.lblEnName);
            this.groupQueryColumn.Controls.Add(this.txtChsName);
            this.groupQueryColumn.Controls.Add(this.lblChsName);
            this.groupQueryColumn.Controls.Add(this.txtChtName);
            this.groupQueryColumn.Controls.Add(this.lblChtName);
            this.groupQueryColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupQueryColumn.Location = new System.Drawing.Point(0, 0);
            this.groupQueryColumn.Name = "groupQueryColumn";
            this.groupQueryColumn.Size = new System.Drawing.Size(490, 422);
            this.groupQueryColumn.TabIndex = 0;
            this.groupQueryColumn.Text = "条码查询数据源字段设置";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(77, 90);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(397, 21);
            this.txtEnName.TabIndex = 127;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(23, 93);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 129;
            this.lblEnName.Text = "英文标题";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(77, 36);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(397, 21);
            this.txtChsName.TabIndex = 125;
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(23, 39);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 130;
            this.lblChsName.Text = "中文标题";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(77, 63);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(397, 21);
            this.txtChtName.TabIndex = 126;
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(23, 66);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 128;
            this.lblChtName.Text = "繁体标题";
            // 
            // BarcodeSourceQueryColumnInfoFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupQueryColumn);
            this.Name = "BarcodeSourceQueryColumnInfoFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupQueryColumn)).EndInit();
            this.groupQueryColumn.ResumeLayout(false);
            this.groupQueryColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

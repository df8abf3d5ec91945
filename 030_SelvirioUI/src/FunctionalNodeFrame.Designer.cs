namespace Selvirio.UI
{
    using DevExpress.XtraEditors;
    partial class FunctionalNodeFrame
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
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            cbbOwnerID = new DevExpress.XtraEditors.ImageComboBoxEdit();
            chkShowInNavBar = new DevExpress.XtraEditors.CheckEdit();
            txtName = new DevExpress.XtraEditors.TextEdit();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            txtChtName = new DevExpress.XtraEditors.TextEdit();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            txtChsName = new DevExpress.XtraEditors.TextEdit();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            cbbImages = new DevExpress.XtraEditors.ImageComboBoxEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbbOwnerID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowInNavBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtChtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbbImages.Properties)).BeginInit();
            base.SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(cbbOwnerID);
            groupControl1.Controls.Add(chkShowInNavBar);
            groupControl1.Controls.Add(txtName);
            groupControl1.Controls.Add(labelControl6);
            groupControl1.Controls.Add(txtChtName);
            groupControl1.Controls.Add(labelControl5);
            groupControl1.Controls.Add(txtChsName);
            groupControl1.Controls.Add(labelControl4);
            groupControl1.Controls.Add(cbbImages);
            groupControl1.Controls.Add(labelControl3);
            groupControl1.Controls.Add(labelControl1);
            groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupControl1.Location = new System.Drawing.Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(536, 431);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "功能节点信息";
            // 
            // cbbOwnerID
            // 
            cbbOwnerID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbbOwnerID.Location = new System.Drawing.Point(110, 43);
            cbbOwnerID.Name = "cbbOwnerID";
            cbbOwnerID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbbOwnerID.Size = new System.Drawing.Size(399, 21);
            cbbOwnerID.TabIndex = 0;
            // 
            // chkShowInNavBar
            // 
            chkShowInNavBar.Location = new System.Drawing.Point(108, 178);
            chkShowInNavBar.Name = "chkShowInNavBar";
            chkShowInNavBar.Properties.Caption = "在导航栏中显示此功能节点的内容";
            chkShowInNavBar.Size = new System.Drawing.Size(243, 19);
            chkShowInNavBar.TabIndex = 5;
            // 
            // txtName
            // 
            txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtName.Location = new System.Drawing.Point(110, 151);
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(399, 21);
            txtName.TabIndex = 4;
            // 
            // labelControl6
            // 
            labelControl6.Location = new System.Drawing.Point(22, 154);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(82, 14);
            labelControl6.TabIndex = 10;
            labelControl6.Text = "节点名称(英文)";
            // 
            // txtChtName
            // 
            txtChtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtChtName.Location = new System.Drawing.Point(110, 124);
            txtChtName.Name = "txtChtName";
            txtChtName.Size = new System.Drawing.Size(399, 21);
            txtChtName.TabIndex = 3;
            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(22, 127);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(82, 14);
            labelControl5.TabIndex = 8;
            labelControl5.Text = "节点名称(繁体)";
            // 
            // txtChsName
            // 
            txtChsName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtChsName.Location = new System.Drawing.Point(110, 97);
            txtChsName.Name = "txtChsName";
            txtChsName.Size = new System.Drawing.Size(399, 21);
            txtChsName.TabIndex = 2;
            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(22, 100);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(82, 14);
            labelControl4.TabIndex = 6;
            labelControl4.Text = "节点名称(简体)";
            // 
            // cbbImages
            // 
            cbbImages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbbImages.Location = new System.Drawing.Point(110, 70);
            cbbImages.Name = "cbbImages";
            cbbImages.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbbImages.Size = new System.Drawing.Size(399, 21);
            cbbImages.TabIndex = 1;
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(32, 73);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(72, 14);
            labelControl3.TabIndex = 4;
            labelControl3.Text = "功能节点图标";
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(56, 46);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(48, 14);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "所属级别";
            // 
            // FunctionalNodeFrame
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupControl1);
            Name = "FunctionalNodeFrame";
            Size = new System.Drawing.Size(536, 431);
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(cbbOwnerID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowInNavBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtChtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbbImages.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbbImages;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit chkShowInNavBar;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbbOwnerID;
    }
}

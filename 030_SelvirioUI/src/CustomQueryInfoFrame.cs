/*
 * Displays a function's stored information read-only. After the base initialization, it copies
 * five entries from the functionalInfo property table into editors for the simplified, traditional
 * and English names, the key and the full type name. Nothing is written back, and every editor is
 * created disabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// 查询功能点信息分页控制项
    /// </summary>
    public class CustomQueryInfoFrame : FrameBase
    {
        /// <summary>
        /// The constructor only builds the labelled editors; their values are filled later in
        /// OnInitialization.
        /// </summary>
        public CustomQueryInfoFrame()
        {
            this.InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// 功能点信息集合
        /// </summary>
        private IgnoreCaseHashtable FunctionalInfo
        {
            // The cast throws if the functionalInfo property holds something other than an
            // IgnoreCaseHashtable.
            get { return (IgnoreCaseHashtable)this.Properties["functionalInfo"]; }
        }

        #endregion

        protected override void OnInitialization()
        {
            // Each of the five keys must map to a non-null value, because ToString is called
            // directly on the looked-up entry.
            base.OnInitialization();
            txtChsName.Text = FunctionalInfo["FChsName"].ToString();
            txtChtName.Text = FunctionalInfo["FChtName"].ToString();
            txtEnName.Text = FunctionalInfo["FEnName"].ToString();
            txtFuncKey.Text = FunctionalInfo["FKey"].ToString();
            txtFullTypeName.Text = FunctionalInfo["FFullTypeName"].ToString();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            txtFullTypeName = new DevExpress.XtraEditors.ButtonEdit();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            txtFuncKey = new DevExpress.XtraEditors.TextEdit();
            txtEnName = new DevExpress.XtraEditors.TextEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            txtChsName = new DevExpress.XtraEditors.TextEdit();
            txtChtName = new DevExpress.XtraEditors.TextEdit();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtFullTypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtFuncKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtChtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupControl1.Controls.Add(txtFullTypeName);
            groupControl1.Controls.Add(labelControl4);
            groupControl1.Controls.Add(labelControl8);
            groupControl1.Controls.Add(txtFuncKey);
            groupControl1.Controls.Add(txtEnName);
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(labelControl6);
            groupControl1.Controls.Add(txtChsName);
            groupControl1.Controls.Add(txtChtName);
            groupControl1.Controls.Add(labelControl5);
            groupControl1.Location = new System.Drawing.Point(3, 3);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(484, 416);
            groupControl1.TabIndex = 39;
            groupControl1.Text = "功能点信息";
            // 
            // txtFullTypeName
            // 
            txtFullTypeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            txtFullTypeName.Enabled = false;
            txtFullTypeName.Location = new System.Drawing.Point(106, 144);
            txtFullTypeName.Name = "txtFullTypeName";
            txtFullTypeName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            txtFullTypeName.Size = new System.Drawing.Size(350, 21);
            txtFullTypeName.TabIndex = 37;
            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(40, 39);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(60, 14);
            labelControl4.TabIndex = 27;
            labelControl4.Text = "功能点标识";
            // 
            // labelControl8
            // 
            labelControl8.Location = new System.Drawing.Point(16, 147);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(84, 14);
            labelControl8.TabIndex = 36;
            labelControl8.Text = "功能点实例化类";
            // 
            // txtFuncKey
            // 
            txtFuncKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            txtFuncKey.Enabled = false;
            txtFuncKey.Location = new System.Drawing.Point(106, 36);
            txtFuncKey.Name = "txtFuncKey";
            txtFuncKey.Size = new System.Drawing.Size(350, 21);
            txtFuncKey.TabIndex = 26;
            // 
            // txtEnName
            // 
            txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            txtEnName.Enabled = false;
            txtEnName.Location = new System.Drawing.Point(106, 117);
            txtEnName.Name = "txtEnName";
            txtEnName.Size = new System.Drawing.Size(350, 21);
            txtEnName.TabIndex = 30;
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(6, 66);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(94, 14);
            labelControl2.TabIndex = 31;
            labelControl2.Text = "功能点名称(简体)";
            // 
            // labelControl6
            // 
            labelControl6.Location = new System.Drawing.Point(6, 120);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(94, 14);
            labelControl6.TabIndex = 33;
            labelControl6.Text = "功能点名称(英文)";
            // 
            // txtChsName
            // 
            txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            txtChsName.Enabled = false;
            txtChsName.Location = new System.Drawing.Point(106, 63);
            txtChsName.Name = "txtChsName";
            txtChsName.Size = new System.Drawing.Size(350, 21);
            txtChsName.TabIndex = 28;
            // 
            // txtChtName
            // 
            txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            txtChtName.Enabled = false;
            txtChtName.Location = new System.Drawing.Point(106, 90);
            txtChtName.Name = "txtChtName";
            txtChtName.Size = new System.Drawing.Size(350, 21);
            txtChtName.TabIndex = 29;
            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(6, 93);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(94, 14);
            labelControl5.TabIndex = 32;
            labelControl5.Text = "功能点名称(繁体)";
            // 
            // CustomQueryInfoFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(groupControl1);
            this.Name = "CustomQueryInfoFrame";
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtFullTypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtFuncKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtChtName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        #region Variables

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ButtonEdit txtFullTypeName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txtFuncKey;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        #endregion
    }
}

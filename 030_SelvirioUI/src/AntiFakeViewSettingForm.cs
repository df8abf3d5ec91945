/*
 * A dialog that hosts an AntiFakeViewSettingControl for one functional entry and saves its query
 * view on OK. The hosted control is built in OnLoad rather than in the constructor because it
 * needs FInstanceKey from FunctionalInfo, which callers set in an object initializer after
 * construction. OK saves, reports success and sets DialogResult to OK, which closes the dialog.
 * Cancel closes it through the DialogResult set on the button in the designer.
 */
using System;
using Selvirio.Common;
using System.Text;
using System.Windows.Forms;
using Selvirio.Business;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class AntiFakeViewSettingForm : SelvirioForm
    {
        private System.ComponentModel.IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private GroupControl groupControl1;

        public string Number { get; private set; }
        public string FunKey { get; private set; }

        protected AntiFakeViewSettingForm()
        {
            InitializeComponent();
        }
        public AntiFakeViewSettingForm(string number, string funkey)
            : this()
        {
            this.Number = number;
            this.FunKey = funkey;
        }

        private AntiFakeViewSettingControl antiFakeViewSettingCtl;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            antiFakeViewSettingCtl = new AntiFakeViewSettingControl(Number, FunKey, this.FunctionalInfo.GetString("FInstanceKey"));
            antiFakeViewSettingCtl.Dock = DockStyle.Fill;
            groupControl1.Controls.Add(antiFakeViewSettingCtl);
            // btnOk is also the AcceptButton, so pressing Enter runs this handler too.
            this.btnOk.Click += BtnOk_Click;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Saving comes first, so if it throws, the success message and DialogResult are
            // skipped and the dialog stays open.
            antiFakeViewSettingCtl.SaveQueryView();
            LtMessageBox.MessageInfo("保存成功");
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new SimpleButton();
            this.btnOk = new SimpleButton();
            this.groupControl1 = new GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(692, 529);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(606, 529);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 24);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "确定(&O)";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupControl1.Location = new System.Drawing.Point(3, 7);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(778, 516);
            this.groupControl1.TabIndex = 13;
            this.groupControl1.Text = "设置";
            // 
            // AntiFakeViewSettingForm
            // 
            this.AcceptButton = this.btnOk;
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupControl1);
            this.Name = "AntiFakeViewSettingForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "防伪标签设置预览";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

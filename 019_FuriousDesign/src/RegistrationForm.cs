/*
 * Lays out the registration dialog in code with fixed positions and sizes. Enter presses OK and
 * Escape cancels, through AcceptButton and CancelButton. Only OK writes anything: it stores the
 * typed code and closes the dialog with an OK result.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Furious.Design
{
    /// <summary>
    /// Shows this machine's code and takes the active code issued for it; OK stores the code
    /// where CheckCopyright reads it.
    /// </summary>
    public class RegistrationForm : XtraForm
    {
        /// <summary>
        /// Kept as a field because BtnOkClick reads it, while the machine-code box is only a local.
        /// </summary>
        private readonly TextBox txtActiveCode;

        public RegistrationForm()
        {
            Text = "注册";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(420, 130);

            LabelControl lbMachine = new LabelControl { Text = "机器码：", Location = new System.Drawing.Point(12, 15) };
            TextBox txtMachineCode = new TextBox { ReadOnly = true, Location = new System.Drawing.Point(90, 12), Width = 318 };
            // The machine code is computed once, when the form is built.
            txtMachineCode.Text = Cryptography.RsaVerifyHelper.GetLocalMachineCode();
            LabelControl lbActive = new LabelControl { Text = "激活码：", Location = new System.Drawing.Point(12, 48) };
            txtActiveCode = new TextBox { Location = new System.Drawing.Point(90, 45), Width = 318 };
            SimpleButton btnOk = new SimpleButton { Text = "确定", Location = new System.Drawing.Point(252, 90) };
            // Cancel needs no handler, because its DialogResult closes the modal dialog.
            SimpleButton btnCancel = new SimpleButton { Text = "取消", Location = new System.Drawing.Point(333, 90), DialogResult = DialogResult.Cancel };
            btnOk.Click += BtnOkClick;

            Controls.AddRange(new Control[] { lbMachine, txtMachineCode, lbActive, txtActiveCode, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            // The trimmed text is written as it stands, even when empty, and is not checked here.
            // The OK result then closes the dialog.
            CheckCopyright.WriteActiveCode(txtActiveCode.Text.Trim());
            DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Modal feedback dialog. The constructor wires both buttons after InitializeComponent, and
 * OnInitLocalLangStrings replaces the designer texts with localized ones. Confirm posts the text
 * to the domain service and closes with OK, while Cancel closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    public partial class FreebackForm : SelvirioForm
    {
        public FreebackForm()
        {
            InitializeComponent();

            // Starting with an empty string gives the confirm handler a non-null EditValue to call
            // ToString on.
            txtFreeback.EditValue = string.Empty;
            btnConfirm.Click += btnConfirm_Click;
            btnCancel.Click += btnCancel_Click;
        }

        /// <summary>
        /// 重绘本地UI语言
        /// </summary>
        protected override void OnInitLocalLangStrings()
        {
            this.Text = Global.GetLangAtClient("Freeback_Title");
            this.btnConfirm.Text = Global.GetLangAtClient("Global_Common_OK");
            this.btnCancel.Text = Global.GetLangAtClient("Global_Common_Cancel");
            this.label1.Text = Global.GetLangAtClient("Freeback_Tips");
        }
        void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        void btnConfirm_Click(object sender, EventArgs e)
        {
            string freedbackInfo = txtFreeback.EditValue.ToString();
            // Empty text shows a hint and keeps focus in the editor; text made only of whitespace
            // passes this check.
            if (string.IsNullOrEmpty(freedbackInfo))
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Freeback_Info1"));
                txtFreeback.Focus();
                return;
            }
            IDomainService freebackService = GlobalObject.Container.Resolve<IDomainService>("ServerObj");
            try
            {
                freebackService.PostFreeback(freedbackInfo);
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Freeback_Info2"));
                // Setting DialogResult closes the modal form. If posting fails, the exception is
                // logged and the dialog stays open with the text kept.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}

/*
 * A dialog that asks for an invitation code, requires it to be non-blank and, on confirm, passes
 * it with the current passport's "DomainNumber" property to the domain service's
 * ConfirmInvitation. The outcome reaches the caller only through DialogResult: OK after the
 * service call returns, Abort after an unexpected error, and Cancel from the cancel button or
 * Escape. A SelvirioException shows its message and leaves the dialog open for another try.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Selvirio.Common;
using Selvirio.Business;
using Selvirio.Authentication;
using DevExpress.XtraEditors.DXErrorProvider;
using Selvirio.UI.Utils;

namespace Selvirio.UI
{
    /// <summary>
    /// 确认邀请码
    /// </summary>
    public partial class InputInvitatCodeForm : SelvirioForm
    {
        /// <summary> 
        /// 初始化确认邀请码窗体。
        /// </summary>
        public InputInvitatCodeForm()
        {
            InitializeComponent();

            //为控件绑定数据校验规则，必填
            ConditionValidationRule valNotEmpty = new ConditionValidationRule
            {
                ConditionOperator = ConditionOperator.IsNotBlank,
                ErrorText = Common.Global.GetLangAtClient("Global_RegDomainForm_Error_NotEmpty"),
            };
            // Attaching the rule here is what lets Validate in btnConfirm_Click stop a blank code
            // before any server call is made.
            this.dxValidationProvider1.SetValidationRule(this.txtInvitatCode, valNotEmpty);

            this.btnConfirm.Click += new EventHandler(btnConfirm_Click);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
        }
        /// <summary>
        /// 当前用户票据
        /// </summary>
        protected Passport CurrPassport
        {
            get
            {
                // Read from the shared GlobalObject on each access, so the confirm handler uses
                // whatever passport is stored there at click time.
                return (Passport)GlobalObject["Passport"];
            }
        }
        /// <summary>
        /// 确认按钮单击事件
        /// </summary>
        void btnConfirm_Click(object sender, EventArgs e)
        {
            if (!this.dxValidationProvider1.Validate())
            {
                return;
            }
            try
            {
                this.GlobalObject.GetService<IDomainService>("ServerObj").ConfirmInvitation(
                    this.txtInvitatCode.EditValue.ConvertTo<String>(),
                    CurrPassport.Properties.GetValue<String>("DomainNumber"));
                // On a modal form, setting DialogResult closes it, so the dialog only closes with
                // OK once ConfirmInvitation has returned without throwing.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (SelvirioException ex)
            {
                // Business errors keep the dialog open with the typed code intact so the user can
                // correct it and retry.
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any other exception is logged and closes the dialog with Abort, which lets the
                // caller tell a failure apart from a user cancel.
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
        }

        /// <summary>
        /// 取消按钮单击事件
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}

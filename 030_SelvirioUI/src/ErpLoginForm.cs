// Written for the build from its callers (PrintSettingForm, ErpBillLoadAdapter's editor action): signs in to
// an ERP account of the adapter (IErpAdapter.GetAvailableAccounts, LoginSystem) and keeps the account's
// SelvirioAuthInfo in Global["SelvirioAuthInfo"], which the callers then use; Cancel leaves it unset.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Furious.Proxys;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class ErpLoginForm : XtraForm
    {
        private readonly ImageComboBoxEdit cbbAccount = new ImageComboBoxEdit();
        private readonly TextEdit txtUser = new TextEdit();
        private readonly TextEdit txtPassword = new TextEdit();

        public ErpLoginForm()
        {
            Text = "ERP";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 140);
            txtPassword.Properties.PasswordChar = '*';
            var fields = new Panel { Dock = DockStyle.Fill };
            // Captions and editors are paired by position: Account, User, Password.
            PropertyFrameLayout.Build(fields, new[] { "Account", "User", "Password" }, new BaseEdit[] { cbbAccount, txtUser, txtPassword });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            // Cancel closes the form through its DialogResult without calling Login.
            var btnCancel = new SimpleButton { Text = Properties.Resources.DocumentBase_Close, DialogResult = DialogResult.Cancel };
            // OK has no DialogResult, so the form closes only when Login sets DialogResult to OK.
            var btnOk = new SimpleButton { Text = "OK" };
            btnOk.Click += (sender, e) => Login();
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(fields);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        protected IErpAdapter ErpAdapter
        {
            // The adapter is resolved again on every access rather than held.
            get { return Global.Instance.ContainerAdapter.Resolve<IProxyFactory>().ResolveProxy<IErpAdapter>(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Each item's value is the account object itself, which is what Login reads back from
            // EditValue.
            foreach (ErpAccountInfo account in ErpAdapter.GetAvailableAccounts())
                cbbAccount.Properties.Items.Add(new ImageComboBoxItem(account.AccountName, account, -1));
            if (cbbAccount.Properties.Items.Count > 0)
                cbbAccount.SelectedIndex = 0;
        }

        private void Login()
        {
            var account = cbbAccount.EditValue as ErpAccountInfo;
            // With no account selected, nothing happens and the form stays open.
            if (account == null) return;
            var authInfo = new SelvirioAuthInfo
            {
                ErpAccountNumber = account.AccountId,
                ErpAccountName = account.AccountName,
                UserId = txtUser.Text,
                Password = txtPassword.Text
            };
            try
            {
                // The adapter's return code is kept in the auth info's Properties.
                authInfo.Properties["LoginReturnCode"] = ErpAdapter.LoginSystem(authInfo);
            }
            catch (Exception ex)
            {
                // On failure, the error is shown, the form stays open and the global entry is not
                // written.
                LtMessageBox.MessageError(ex.Message);
                return;
            }
            // The auth info is published only after LoginSystem returns without throwing.
            Global.Instance["SelvirioAuthInfo"] = authInfo;
            DialogResult = DialogResult.OK;
        }
    }
}

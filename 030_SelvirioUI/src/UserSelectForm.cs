// Written from its caller, UserManagerForm.OnAppendAction: a dialog that picks users of an ERP account and hands them back in
// Results (FName, FInstanceID, FAcctNumber, FAcctName), empty when cancelled. The accounts are T_ErpInstance's (a client user
// sees only its own, as UserManagerForm lists only its own); an account's users are its database's t_User names (the names
// the client logs in with; the server opens that database through IMiddleAdapter), less those T_User already holds for it.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// Nothing is loaded until OnLoad. Choosing an account fills the check list, and OK turns the
    /// checked names into records for the chosen account.
    /// </summary>
    public class UserSelectForm : SelvirioForm
    {
        /// <summary>
        /// Results returns this list itself. BtnOkClick clears and refills it, so it is empty after
        /// a cancel only if OK was never pressed.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> results = new List<IgnoreCaseHashtable>();
        private readonly ImageComboBoxEdit cbbAccount = new ImageComboBoxEdit();
        private readonly CheckedListBoxControl lstUsers = new CheckedListBoxControl();
        private readonly SimpleButton btnOK = new SimpleButton { Text = "确定" };
        /// <summary>
        /// Cancel closes the dialog through its own DialogResult. OK has none, so the dialog closes
        /// only when BtnOkClick sets the result.
        /// </summary>
        private readonly SimpleButton btnCancel = new SimpleButton { Text = "取消", DialogResult = DialogResult.Cancel };

        public UserSelectForm()
        {
            this.Text = "选择用户";
            this.ClientSize = new System.Drawing.Size(360, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            this.cbbAccount.SetBounds(12, 12, 336, 22);
            this.lstUsers.SetBounds(12, 42, 336, 310);
            this.lstUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnOK.SetBounds(188, 362, 75, 26);
            this.btnCancel.SetBounds(273, 362, 75, 26);
            this.btnOK.Anchor = this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Controls.AddRange(new Control[] { this.cbbAccount, this.lstUsers, this.btnOK, this.btnCancel });
            // Enter presses btnOK, which runs BtnOkClick. Escape presses btnCancel.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
        }

        /// <summary>
        /// The chosen users, one record each.
        /// </summary>
        public List<IgnoreCaseHashtable> Results
        {
            get { return this.results; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.IsDesignMode)
            {
                return;
            }
            // If the passport's auth info is not a SelvirioAuthInfo, every ERP account is listed
            // in number order. Otherwise only the account with the user's own ErpAccountNumber is
            // listed. The cast throws if the global entry is not a Passport.
            var authInfo = ((Passport)GlobalObject["Passport"]).AuthInfo as SelvirioAuthInfo;
            IList<IgnoreCaseHashtable> accounts = authInfo == null
                ? this.DbSelvirio.ExecuteDbRecords("Select FRowID, FNumber, FName From T_ErpInstance Order By FNumber")
                : this.DbSelvirio.ExecuteDbRecords("Select FRowID, FNumber, FName From T_ErpInstance Where FNumber = @FNumber",
                    new IgnoreCaseHashtable { { "@FNumber", authInfo.ErpAccountNumber } });
            foreach (IgnoreCaseHashtable account in accounts)
            {
                // Each item's value is the account record itself, so EditValue, and therefore
                // Account, is that record.
                this.cbbAccount.Properties.Items.Add(new ImageComboBoxItem(string.Format("{0} {1}", account["FNumber"], account["FName"]), account));
            }
            // The handler is attached before EditValue is set below, so selecting the first
            // account already triggers the first user load.
            this.cbbAccount.EditValueChanged += (s, args) => this.Execute(this.LoadUsers);
            this.btnOK.Click += this.BtnOkClick;
            // With no accounts, nothing is selected, the list stays empty, and OK returns an empty
            // Results.
            if (accounts.Count > 0)
            {
                this.cbbAccount.EditValue = accounts[0];
            }
        }

        private IgnoreCaseHashtable Account
        {
            get { return this.cbbAccount.EditValue as IgnoreCaseHashtable; }
        }

        private void LoadUsers()
        {
            // The list is cleared before the null check, so switching accounts or clearing the
            // selection never leaves another account's names behind.
            this.lstUsers.Items.Clear();
            if (this.Account == null)
            {
                return;
            }
            // The comparison ignores case, so a T_User entry "Admin" also hides "admin" from the
            // account's database.
            var existing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (IgnoreCaseHashtable user in this.DbSelvirio.ExecuteDbRecords("Select FName From T_User Where FInstanceID = @FInstanceID",
                new IgnoreCaseHashtable { { "@FInstanceID", this.Account["FRowID"] } }))
            {
                existing.Add(string.Format("{0}", user["FName"]));
            }
            // The server opens the account's database under its number first, as the other account screens ask it to.
            string number = this.Account["FNumber"].ToString();
            this.ProxyFactory.ResolveProxy<IMiddleAdapter>().InitializeAccountDbAccess(number);
            // The proxy is asked for the account's database under the same number that was just
            // initialised.
            var accountDb = this.ProxyFactory.ResolveProxy<ISingleDbAccess>(number);
            foreach (IgnoreCaseHashtable user in accountDb.ExecuteDbRecords("Select FName From t_User Order By FName"))
            {
                string name = string.Format("{0}", user["FName"]);
                // For example, if the account database holds a, b and c and T_User already holds B
                // for this account, the list shows a and c.
                if (!existing.Contains(name))
                {
                    this.lstUsers.Items.Add(name);
                }
            }
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            this.results.Clear();
            // Only checked items become records, and each record takes its account fields from the
            // account selected at the moment OK is pressed.
            for (int i = 0; i < this.lstUsers.Items.Count; i++)
            {
                if (this.lstUsers.Items[i].CheckState != CheckState.Checked)
                {
                    continue;
                }
                this.results.Add(new IgnoreCaseHashtable
                {
                    { "FName", this.lstUsers.Items[i].Value },
                    { "FInstanceID", this.Account["FRowID"] },
                    { "FAcctNumber", this.Account["FNumber"] },
                    { "FAcctName", this.Account["FName"] }
                });
            }
            // OK is returned even when nothing is checked, in which case Results is empty.
            this.DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Runs the login dialog. On load it restores the saved user id, account id and column widths from
 * ConfigElement, then a worker thread fetches the ERP accounts, keeps those the license allows and
 * fills the list on the UI thread; OK stays disabled until that finishes. OK checks the input,
 * lets OnInterceptAuthInfo rewrite the user id, and logs in on a second worker thread. On success
 * it stores the Session and Passport in GlobalObject, registers per-account database access,
 * starts the online timer, saves user and account, and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Furious;
using Selvirio;
using Selvirio.Business;
using Furious.Authentication;
using Selvirio.Device;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    public partial class LoginForm : SelvirioForm
    {
        /// <summary>
        /// Set by the loading thread in OnLoad and used by OnInterceptAuthInfo, whose catch absorbs
        /// any failure of its query.
        /// </summary>
        private IErpAdapter erpAdapter;
        public LoginForm()
        {
            InitializeComponent();
            // Publishes this form under the "MainForm" key of GlobalObject, the same key
            // MainForm's constructor writes.
            GlobalObject["MainForm"] = this;
        }

        /// <summary>
        /// Always true; scans reaching this form end up in OnBarcodeTigger below.
        /// </summary>
        public override bool UseRaiseBarcodeTrigger
        {
            get
            {
                return true;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The attribute names match those OnLoad reads, so the widths the user left come back
            // next time.
            this.ConfigElement.SetAttribute("NumberColumnWidth", lvAccounts.Columns[0].Width.ToString());
            this.ConfigElement.SetAttribute("NameColumnWidth", lvAccounts.Columns[1].Width.ToString());
            this.SaveConfig();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            imageList.Images.Add(Resources.Common_Account);
            string userId = ConfigElement.GetAttribute("userid");
            string accountId = ConfigElement.GetAttribute("accountid");
            // An empty attribute falls back to 60 pixels; otherwise Convert.ToInt32 parses the
            // stored text, so a non-numeric value throws here.
            int numberColumnWidth = ConfigElement.GetAttribute("NumberColumnWidth") == string.Empty ? 60 : Convert.ToInt32(ConfigElement.GetAttribute("NumberColumnWidth"));
            int nameColumnWidth = ConfigElement.GetAttribute("NameColumnWidth") == string.Empty ? 60 : Convert.ToInt32(ConfigElement.GetAttribute("NameColumnWidth"));
            this.lvAccounts.Columns[0].Width = numberColumnWidth;
            this.lvAccounts.Columns[1].Width = nameColumnWidth;
            this.lvAccounts.SelectedIndexChanged += LvAccountsSelectedIndexChanged;
            this.txtUserName.Text = userId;
            // The ERP and session calls run off the UI thread; every control access from this
            // thread is marshalled through Invoke or BeginInvoke.
            new System.Threading.Thread(() =>
            {
              try
              {
                // Invoke waits until OK is disabled, so no click can start a login while accounts
                // are still loading.
                this.Invoke((System.Threading.ThreadStart)(() =>
                {
                    btnOK.Enabled = false;
                }));

                erpAdapter = ContainerAdapter.Resolve<IErpAdapter>();
                IList<ErpAccountInfo> accounts = erpAdapter.GetAvailableAccounts();
                ISessionManager sessionManager = ContainerAdapter.Resolve<ISessionManager>();
                var licenseInfo = sessionManager.GetLicenseInfo();
                foreach (var accountInfo in accounts)
                {
                    // Each queued delegate captures its own copy, so each list item gets its own
                    // account.
                    var account = accountInfo;
                    // Ordinal substring test: with a license ErpType of "X,Y" and an account
                    // FErpType of "Y", IndexOf returns 2, so the account is listed; with "Z" it
                    // returns -1 and the account is skipped.
                    if (licenseInfo.ErpType.IndexOf(account.AccountProperts["FErpType"].ToString(), StringComparison.Ordinal) >= 0)
                        this.BeginInvoke((System.Threading.ThreadStart)(() =>
                        {
                            var item = new ListViewItem()
                            {
                                Text = account.AccountId,
                                ImageIndex = 0,
                                Tag = account
                            };
                            // The saved account id, compared without case, preselects that account
                            // in txtAccount.
                            if (string.Equals(account.AccountId, accountId, StringComparison.CurrentCultureIgnoreCase))
                            {
                                txtAccount.Text = account.AccountName;
                                txtAccount.Tag = account;
                            }

                            item.SubItems.Add(account.AccountName);
                            lvAccounts.Items.Add(item);
                        }));
                }
                // Queued after all the per-account calls and so run after them; it falls back to
                // the first listed account when none matched, focuses the password when a user
                // name was restored, and only then re-enables OK.
                this.BeginInvoke((System.Threading.ThreadStart)(() =>
                {
                    if (txtAccount.Tag == null && lvAccounts.Items.Count > 0)
                    {
                        var firstAccount = (ErpAccountInfo)this.lvAccounts.Items[0].Tag;
                        this.txtAccount.Text = firstAccount.AccountName;
                        this.txtAccount.Tag = firstAccount;
                    }
                    if (string.IsNullOrEmpty(txtUserName.Text))
                    {
                        txtUserName.Focus();
                    }
                    else
                    {
                        txtPassword.Focus();
                    }

                    btnOK.Enabled = true;
                }));
              }
              catch (Exception ex)
              {
                  // The inner try absorbs a failing BeginInvoke, such as when the form's handle is
                  // already gone.
                  try
                  {
                      this.BeginInvoke((System.Threading.ThreadStart)(() =>
                      {
                          btnOK.Enabled = true;
                          LtMessageBox.MessageInfo(Resources.LoginForm_LoginError, ex.Message);
                      }));
                  }
                  catch
                  {
                  }
              }
            }).Start();
            // Attached right after the thread starts; with CanRaiseEnteryWithEmpty set, Enter also
            // fires on empty text, and the handlers do their own checks.
            txtUserName.KeyEnter += TxtUserNameKeyEnter;
            txtUserName.CanRaiseEnteryWithEmpty = true;
            txtPassword.KeyEnter += TxtPasswordKeyEnter;
            txtPassword.CanRaiseEnteryWithEmpty = true;
        }

        void TxtPasswordKeyEnter(object sender, EventArgs e)
        {
            // Enter in the password box submits only while OK is enabled, so not during account
            // loading or a running login.
            if (!btnOK.Enabled)
                return;
            this.BtnOkClick(btnOK, EventArgs.Empty);
        }

        void TxtUserNameKeyEnter(object sender, EventArgs e)
        {
            // Enter on an empty user name does nothing; otherwise focus moves to the password with
            // its text selected.
            if (string.IsNullOrEmpty(txtUserName.Text))
                return;
            txtPassword.Focus();
            txtPassword.SelectAll();

        }

        void LvAccountsSelectedIndexChanged(object sender, EventArgs e)
        {
            // ListView raises this event when the selection is cleared too; ignoring that case
            // keeps the last chosen account in txtAccount.
            if (lvAccounts.SelectedIndices.Count <= 0)
                return;
            var accountId = (ErpAccountInfo)this.lvAccounts.Items[this.lvAccounts.SelectedIndices[0]].Tag;
            this.txtAccount.Text = accountId.AccountName;
            this.txtAccount.Tag = accountId;

        }

        /// <summary>
        /// Runs on the UI thread before login: it sends the typed user id as the barcode of a key
        /// 1002 request with an SQL text script, and replaces UserId with the FName of the response
        /// row. On any exception UserId stays as typed. The value left here is also what gets saved
        /// as "userid".
        /// </summary>
        protected virtual void OnInterceptAuthInfo(SelvirioAuthInfo authInfo)
        {
            var request = new BarcodeRequest();
            request.Barcode = authInfo.UserId;
            request.Key = 1002;
            request.Arguments["QueryScriptCategory"] = 1;
            request.Arguments["QueryScriptType"] = (int)QueryScriptType.SQLText;
            request.Arguments["QueryScriptValue"] = string.Format(@"select u.FName 
                                                            from t_User u
                                                            inner join t_Emp e on u.FEmpID=e.FItemID__##__e.FNumber");
            try
            {
                var response = erpAdapter.Query(authInfo, request);
                authInfo.UserId = BarcodeViewController.GetResponseRowData(response)["FName"].ToString();
            }
            catch (Exception)
            {
            }

        }


        private void BtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // Both checks throw a FuriousException that the outer catch shows as a message; an
                // empty password is allowed.
                if (txtAccount.Tag == null)
                    throw new FuriousException(Resources.LoginForm_AccountIsEmpty);
                if (string.IsNullOrEmpty(txtUserName.Text))
                    throw new FuriousException(Resources.LoginForm_UserNameIsEmpty);

                ErpAccountInfo accountInfo = (ErpAccountInfo)txtAccount.Tag;
                SelvirioAuthInfo authInfo = new SelvirioAuthInfo()
                {
                    ErpAccountName = accountInfo.AccountName,
                    ErpAccountNumber = accountInfo.AccountId,
                    UserId = txtUserName.Text,
                    Password = txtPassword.Text,
                    LoginType = (int)Selvirio.Business.LoginType.Normal
                };
                this.OnInterceptAuthInfo(authInfo);
                // Disabled before the thread starts, so a second click or Enter cannot start a
                // second login.
                btnOK.Enabled = false;
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        this.BeginInvoke((System.Threading.ThreadStart)(() =>
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        }));
                        this.BeginInvoke((System.Threading.ThreadStart)(() =>
                        {
                            btnOK.Enabled = false;
                        }));
                        ISessionManager sessionManager = ContainerAdapter.Resolve<ISessionManager>();
                        // Login throws on failure, which skips every step below and re-enables OK
                        // in the catch.
                        Passport passport = sessionManager.Login(authInfo);
                        GlobalObject["Session"] = passport.Session;
                        GlobalObject["Passport"] = passport;
                        // The SingleDbAccess is registered in the Unity container under the
                        // account number as its name.
                        Furious.Common.Global.Instance.UnityContainer.RegisterInstance<Furious.Data.ISingleDbAccess>(authInfo.ErpAccountNumber, new Furious.Proxys.SingleDbAccess(authInfo.ErpAccountNumber));
                        ContainerAdapter.Resolve<SessionOnlineTimer>().Start(sessionManager);
                        this.ConfigElement.SetAttribute("userid", authInfo.UserId);
                        this.ConfigElement.SetAttribute("accountid", authInfo.ErpAccountNumber);
                        this.SaveConfig();
                        // This is the worker thread, so closing is marshalled; DialogResult OK
                        // tells the code that showed the dialog that login succeeded.
                        this.BeginInvoke((System.Threading.ThreadStart)(() =>
                            {
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                                this.Close();
                            }));
                    }
                    catch (Exception ex)
                    {
                        this.BeginInvoke((System.Threading.ThreadStart)(() =>
                        {
                            btnOK.Enabled = true;
                        }));
                        this.BeginInvoke((System.Threading.ThreadStart)(() =>
                        {
                            LtMessageBox.MessageInfo(Resources.LoginForm_LoginError, ex.Message);
                        }));
                    }
                    finally
                    {
                        // The cursor reset is queued on both paths; the inner try absorbs the
                        // BeginInvoke failure when the form has already closed.
                        try
                        {
                            this.BeginInvoke((System.Threading.ThreadStart)(() =>
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            }));
                        }
                        catch
                        {
                        }
                    }
                }).Start();
            }
            catch (Exception exx)
            {
                // Only validation errors and failures before the thread starts reach here; login
                // errors are shown by the thread itself.
                LtMessageBox.MessageInfo(Resources.LoginForm_LoginError, exx.Message);
            }
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// A scan replaces the user name and beeps success; it neither moves focus nor submits.
        /// </summary>
        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            base.OnBarcodeTigger(device, barcode);
            this.txtUserName.Text = barcode;
            device.Sound(BarcodeBeepLevel.ExecuteSuccess);
        }
    }

}

/*
 * Runs the iWorker login dialog. The check button opens an iWorkerPortal with the typed
 * credentials and fills the combo box with the account's companies. The login button runs that
 * check first if the list is empty, then opens a new portal, fetches the user's details for the
 * selected company and fills the four public properties. It sets DialogResult to true only on
 * success, so callers should read the properties after ShowDialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.LabelCloudApp.iWorkerApp;
using Selvirio.UI;
using LabelCloud.WPFUI;

namespace LabelCloud.AppClient
{
    /// <summary>
    /// iWorkerLoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class iWorkerLoginWindow : SelvirioWindow
    {
        public string iWorkerId { get; private set; }
        public string iWorkerAccount { get; private set; }
        public string iWorkerPassword { get; private set; }
        public int iWorkerCompanyId { get; private set; }
        public iWorkerLoginWindow()
        {
            InitializeComponent();

            btnCheck.Click += BtnCheck_Click;
            btnLogin.Click += BtnLogin_Click;
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Reset first, so a failed attempt leaves empty strings and -1 rather than values from
            // an earlier success.
            iWorkerCompanyId = -1;
            iWorkerId = iWorkerAccount = iWorkerPassword = string.Empty;
            if (ccbCom.Items.Count == 0)
            {
                // Runs the check when nothing is loaded yet. If it still finds no company (empty
                // user name, an error, or no companies), login stops after the check's own
                // message.
                BtnCheck_Click(sender, e);
                if (ccbCom.Items.Count == 0) return;//不予登陆
            }
            // Expects one of the hashtables added by BtnCheck_Click; a null value is reported as a
            // company load failure.
            var company = ccbCom.SelectedValue as IgnoreCaseHashtable;
            if (company == null)
            {
                LtMessageBox.MessageError("公司/团队信息加载失败，请检查身份验证信息");
                return;
            }
            var username = txtUser.Text.Trim();
            var pwd = txtPassword.Password;
            try
            {
                // Uses the current text fields, so credentials edited after the check are the ones
                // used here. Exceptions from creating the portal or from GetUserDetail end in the
                // catch below with the properties still reset.
                using (var iworkerPortal = new iWorkerPortal(username, pwd))
                {
                    // Reads back the entry BtnCheck_Click stored under "Id", using the lowercase
                    // key "id".
                    var companyId = company.GetValue<int>("id");
                    //登陆成功了
                    var user = iworkerPortal.GetUserDetail(companyId);
                    iWorkerId = $"{user["id"]}@{companyId}.iworker.portal";
                    iWorkerAccount = username;
                    iWorkerPassword = pwd;
                    iWorkerCompanyId = companyId;
                    // Setting DialogResult to true is what the ShowDialog caller sees as a
                    // successful login.
                    DialogResult = true;
                    Close();
                }

            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        private void BtnCheck_Click(object sender, RoutedEventArgs e)
        {
            var username = txtUser.Text.Trim();
            var passwd = txtPassword.Password;
            if (string.IsNullOrEmpty(username))
            {
                LtMessageBox.MessageInfo("iWorker用户名不能为空");
                txtUser.Focus();
                return;
            }

            try
            {
                // Cleared before querying, so companies loaded with earlier credentials never
                // remain beside new ones.
                ccbCom.Items.Clear();
                using (var iworkerPortal = new iWorkerPortal(username, passwd))
                {
                    var companys = iworkerPortal.GetCompanyList();
                    foreach (var company in companys)
                    {
                        // VIP companies get a suffix: a company named "Team A" with is_vip true is
                        // listed as "Team A [vip]".
                        var name = company.GetValue<bool>("is_vip")? $"{company["name"]} [vip]" : company.GetString("name");
                        ccbCom.Items.Add(new IgnoreCaseHashtable()
                        {
                            {"Id", company["id"]},
                            {"Number", company["number"]},
                            {"Name",  name},
                        });
                    }
                    if (ccbCom.Items.Count>0)
                    {
                        // The first company is preselected, so the login button has a value even
                        // if the user picks nothing.
                        ccbCom.SelectedIndex = 0;
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Any failure is reported here and leaves the company list empty.
                LtMessageBox.MessageError(ex.Message);
            }
        }
    }

}

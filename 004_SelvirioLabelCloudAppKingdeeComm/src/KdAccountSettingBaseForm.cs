// Written from its callers: the Kingdee apps' account dialog (009 AccountSettingForm supplies the query-source service
// name and, where the Kingdee login component is registered, its account list) and the readers of the "AccountSetting"
// config (the apps' QuerySource.GetAccConnectionString: Mode 0 = the login component's account FAcctID, Mode 1 =
// serverIp/catalog/userId/userPwd; KdAppClientHookExpendBase counts the config ready with more than two entries).
// As 015's AccountSettingForm it saves the setting, then installs and starts the query-source service on this server.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DomainContainer;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// Subclasses must override GetQuerySourceServiceName and may override the two account hooks.
    /// Load fills the controls from the saved config, and Save checks the chosen mode's inputs,
    /// writes the config, makes sure a domain container exists, then installs and starts the
    /// service.
    /// </summary>
    public class KdAccountSettingBaseForm : SelvirioForm
    {
        /// <summary>
        /// Matches cbAccount's items index for index. It is null when the subclass does not support
        /// the login component's accounts, and in that case mode 0 cannot be chosen.
        /// </summary>
        private IList<IgnoreCaseHashtable> comAccounts;
        private RadioGroup rgMode;
        private ComboBoxEdit cbAccount;
        private TextEdit txtServerIp;
        private TextEdit txtCatalog;
        private TextEdit txtUserId;
        private TextEdit txtUserPwd;
        private SimpleButton btnSave;
        private SimpleButton btnCancel;

        /// <summary>
        /// Resolved from the container on every access, not cached.
        /// </summary>
        protected IAppServicePortal AppServicePortal
        {
            get { return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj"); }
        }

        public KdAccountSettingBaseForm()
        {
            InitializeComponent();
            this.Load += KdAccountSettingBaseForm_Load;
            this.rgMode.SelectedIndexChanged += (sender, e) => UpdateModeControls();
            this.btnSave.Click += BtnSave_Click;
            this.btnCancel.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };
        }

        /// <summary>
        /// The container service that reads this app's ERP (e.g. "K3wQuerySource").
        /// </summary>
        protected virtual string GetQuerySourceServiceName()
        {
            // The base has no service name, so any dialog that reaches Save must come from a
            // subclass that overrides this.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Whether the Kingdee login component lists the accounts on this machine.
        /// </summary>
        protected virtual bool GetIsSuportComMode()
        {
            return false;
        }

        /// <summary>
        /// The accounts of the Kingdee login component (FAcctID, FAcctNumber, FAcctName, FConnectString).
        /// </summary>
        protected virtual IList<IgnoreCaseHashtable> GetComModeAccountList()
        {
            return null;
        }

        private void KdAccountSettingBaseForm_Load(object sender, EventArgs e)
        {
            if (IsDesignMode)
            {
                return;
            }
            // The account list is asked for only when the subclass says the component mode is
            // supported.
            comAccounts = GetIsSuportComMode() ? GetComModeAccountList() : null;
            cbAccount.Properties.Items.Clear();
            if (comAccounts != null)
            {
                foreach (var account in comAccounts)
                {
                    cbAccount.Properties.Items.Add(string.Format("{0} {1}", account["FAcctNumber"], account["FAcctName"]));
                }
            }

            var setting = LoadSetting();
            // Without an account list the dialog forces mode 1 (server and catalog), whatever Mode
            // the config holds.
            int mode = comAccounts == null ? 1 : setting.GetValue<int>("Mode");
            rgMode.SelectedIndex = mode;
            if (comAccounts != null && setting.ContainsKey("FAcctID"))
            {
                for (int i = 0; i < comAccounts.Count; i++)
                {
                    // Both IDs are compared as strings, so a numeric 5 and the text "5" count as
                    // equal. The loop does not break, so if two accounts match, the later one is
                    // selected.
                    if (Equals(Convert.ToString(comAccounts[i]["FAcctID"]), setting.GetString("FAcctID")))
                    {
                        cbAccount.SelectedIndex = i;
                    }
                }
            }
            // A key missing from the config shows as an empty box rather than null.
            txtServerIp.EditValue = setting.GetString("serverIp") ?? string.Empty;
            txtCatalog.EditValue = setting.GetString("catalog") ?? string.Empty;
            txtUserId.EditValue = setting.GetString("userId") ?? string.Empty;
            txtUserPwd.EditValue = setting.GetString("userPwd") ?? string.Empty;
            UpdateModeControls();
        }

        /// <summary>
        /// A missing config becomes an empty table, so callers can read and set keys without
        /// checking for null.
        /// </summary>
        private IgnoreCaseHashtable LoadSetting()
        {
            return AppServicePortal.LoadConfig(GlobalObject.GetDomainNumber(), AppInstanceInfo.GetString("FInstanceKey"), "AccountSetting")
                ?? new IgnoreCaseHashtable();
        }

        private void UpdateModeControls()
        {
            // Index 0 is the component-account mode and index 1 the server mode, the same values
            // as the RadioGroupItems built in InitializeComponent.
            bool comMode = rgMode.SelectedIndex == 0;
            cbAccount.Enabled = comMode && comAccounts != null;
            txtServerIp.Enabled = txtCatalog.Enabled = txtUserId.Enabled = txtUserPwd.Enabled = !comMode;
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Other entries of the config (e.g. the Melnomex7 sync switch) are kept.
            var setting = LoadSetting();
            if (rgMode.SelectedIndex == 0)
            {
                // Mode 0 needs an account to be selected. The server fields saved by an earlier
                // mode 1 save stay in the config untouched.
                if (comAccounts == null || cbAccount.SelectedIndex < 0)
                {
                    LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseData_FNameNotEmpty"));
                    return;
                }
                var account = comAccounts[cbAccount.SelectedIndex];
                setting["Mode"] = 0;
                setting["FAcctID"] = account["FAcctID"];
                setting["FAcctNumber"] = account["FAcctNumber"];
                setting["FAcctName"] = account["FAcctName"];
            }
            else
            {
                string serverIp = txtServerIp.Text;
                string catalog = txtCatalog.Text;
                string userId = txtUserId.Text;
                string userPwd = txtUserPwd.Text;
                // The password alone may be empty; the other three are required.
                if (string.IsNullOrEmpty(serverIp) || string.IsNullOrEmpty(catalog) || string.IsNullOrEmpty(userId))
                {
                    LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseData_FNameNotEmpty"));
                    return;
                }
                // Opens a test connection and closes it at once. Any failure, such as a wrong
                // server, catalog or login, shows the exception message and returns before
                // anything is saved.
                try
                {
                    using (var connection = new SqlConnection(new SqlConnectionStringBuilder
                    {
                        DataSource = serverIp,
                        InitialCatalog = catalog,
                        UserID = userId,
                        Password = userPwd
                    }.ToString()))
                    {
                        connection.Open();
                    }
                }
                catch (Exception ex)
                {
                    LtMessageBox.MessageError(ex.Message);
                    return;
                }
                setting["Mode"] = 1;
                setting["serverIp"] = serverIp;
                setting["catalog"] = catalog;
                setting["userId"] = userId;
                setting["userPwd"] = userPwd;
                // Any stored connStr entry is dropped whenever mode 1 is saved.
                setting.Remove("connStr");
            }

            // The order is fixed: save the config, ensure the container, install the service, read
            // the container URL, then start the service through a proxy.
            string domainNumber = GlobalObject.GetDomainNumber();
            string instanceKey = AppInstanceInfo.GetString("FInstanceKey");
            AppServicePortal.SaveConfig(domainNumber, instanceKey, "AccountSetting", setting);

            try
            {
                // Probes for this server's domain container. A SelvirioException is taken to mean
                // there is none, and the window services are installed before the service install
                // below.
                AppServicePortal.GetContainer(domainNumber, Global.GetServerMark());
            }
            catch (SelvirioException) // no container on this server yet: install one
            {
                Utils.InstallWindowServices();
            }

            var serverMark = Global.GetServerMark();
            AppServicePortal.InstallService(domainNumber, serverMark, instanceKey, GetQuerySourceServiceName());
            // The URL is read after the possible install. The proxy carries the passport's
            // properties, and StartService is keyed by the instance key.
            var url = AppServicePortal.GetContainer(domainNumber, serverMark);
            var proxy = Global.Instance.Container.Resolve<ProxyFactory>().Forward<LabelCloud.Business.DomainContainer.IContainerControl>(url, "ContainerObj", GlobalObject.GetPassport().Properties);
            proxy.StartService(instanceKey);

            // Reached only when every step succeeded. An exception from the install or start steps
            // leaves the config already saved and the dialog still open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds the controls by hand at fixed pixel positions. Each AddCaption top is the same as
        /// the top of the editor it labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.rgMode = new RadioGroup();
            this.cbAccount = new ComboBoxEdit();
            this.txtServerIp = new TextEdit();
            this.txtCatalog = new TextEdit();
            this.txtUserId = new TextEdit();
            this.txtUserPwd = new TextEdit();
            this.btnSave = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();

            this.rgMode.Properties.Items.Add(new RadioGroupItem(0, "金蝶帐套"));
            this.rgMode.Properties.Items.Add(new RadioGroupItem(1, "数据库连接"));
            this.rgMode.SetBounds(12, 12, 360, 28);
            this.cbAccount.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbAccount.SetBounds(110, 48, 262, 20);
            this.txtServerIp.SetBounds(110, 80, 262, 20);
            this.txtCatalog.SetBounds(110, 108, 262, 20);
            this.txtUserId.SetBounds(110, 136, 262, 20);
            this.txtUserPwd.SetBounds(110, 164, 262, 20);
            this.txtUserPwd.Properties.PasswordChar = '*';
            this.btnSave.SetBounds(216, 200, 75, 23);
            this.btnSave.Text = "保存";
            this.btnCancel.SetBounds(297, 200, 75, 23);
            this.btnCancel.Text = "取消";

            AddCaption("帐套", 48);
            AddCaption("服务器", 80);
            AddCaption("数据库", 108);
            AddCaption("用户名", 136);
            AddCaption("密码", 164);
            this.Controls.Add(this.rgMode);
            this.Controls.Add(this.cbAccount);
            this.Controls.Add(this.txtServerIp);
            this.Controls.Add(this.txtCatalog);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.txtUserPwd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new System.Drawing.Size(384, 236);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void AddCaption(string text, int top)
        {
            var label = new LabelControl { Text = text };
            // The caption sits 3 pixels below the given top, so the 14-pixel label lines up with
            // the 20-pixel editor beside it.
            label.SetBounds(12, top + 3, 90, 14);
            this.Controls.Add(label);
        }
    }
}

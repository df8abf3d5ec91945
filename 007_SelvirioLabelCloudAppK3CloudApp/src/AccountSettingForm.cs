// Written from its callers: AppClientHookExpend opens it as the K3 Cloud app's configuration dialog, and QuerySource
// reads what it saves — the instance's "AccountSetting" config with WebUrl, Account, User, Pwd and OrgNum (the ERP login
// tag "Account|User|OrgNum"). As 015's AccountSettingForm it then installs and starts the app's query-source service
// ("K3cQuerySource", the name K3cQueryDataProvider looks up) in this server's domain container.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    /// <summary>
    /// Five text boxes map by index to SettingKeys. Load fills them from the saved config, and Save
    /// checks them, writes the config, then installs and starts the query-source service.
    /// </summary>
    public class AccountSettingForm : SelvirioForm
    {
        /// <summary>
        /// SettingKeys, SettingCaptions and editors are parallel arrays, so index i is one
        /// setting's key, caption and editor. Index 3 (Pwd) is masked, and indexes 0 to 2 are
        /// required.
        /// </summary>
        private static readonly string[] SettingKeys = { "WebUrl", "Account", "User", "Pwd", "OrgNum" };
        private static readonly string[] SettingCaptions = { "服务地址", "数据中心", "用户名", "密码", "组织编码" };
        private readonly TextEdit[] editors = new TextEdit[SettingKeys.Length];
        private SimpleButton btnSave;
        private SimpleButton btnCancel;

        /// <summary>
        /// Resolved from the container on every access.
        /// </summary>
        protected IAppServicePortal AppServicePortal
        {
            get { return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj"); }
        }

        public AccountSettingForm()
        {
            InitializeComponent();
            this.Load += AccountSettingForm_Load;
            this.btnSave.Click += BtnSave_Click;
            this.btnCancel.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };
        }

        private IgnoreCaseHashtable LoadSetting()
        {
            return AppServicePortal.LoadConfig(GlobalObject.GetDomainNumber(), AppInstanceInfo.GetString("FInstanceKey"), "AccountSetting")
                ?? new IgnoreCaseHashtable();
        }

        private void AccountSettingForm_Load(object sender, EventArgs e)
        {
            if (IsDesignMode)
            {
                return;
            }
            var setting = LoadSetting();
            for (int i = 0; i < SettingKeys.Length; i++)
            {
                // A key missing from the config shows as an empty box.
                editors[i].EditValue = setting.GetString(SettingKeys[i]) ?? string.Empty;
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // The service address, data centre and user are required; the password and organisation may be empty.
            for (int i = 0; i < 3; i++)
            {
                // Text is checked as it stands, so whitespace counts as filled in.
                if (string.IsNullOrEmpty(editors[i].Text))
                {
                    LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseData_FNameNotEmpty"));
                    return;
                }
            }

            // Other entries of the config are kept.
            var setting = LoadSetting();
            for (int i = 0; i < SettingKeys.Length; i++)
            {
                // All five keys are written, empty ones included.
                setting[SettingKeys[i]] = editors[i].Text;
            }

            string domainNumber = GlobalObject.GetDomainNumber();
            string instanceKey = AppInstanceInfo.GetString("FInstanceKey");
            AppServicePortal.SaveConfig(domainNumber, instanceKey, "AccountSetting", setting);

            try
            {
                // A SelvirioException here is taken to mean this server has no domain container
                // yet.
                AppServicePortal.GetContainer(domainNumber, Global.GetServerMark());
            }
            catch (SelvirioException) // no container on this server yet: install one
            {
                LabelCloud.Business.DomainContainer.Utils.InstallWindowServices();
            }

            var serverMark = Global.GetServerMark();
            // The service is installed under a fixed name, and the container URL is read after any
            // install above.
            AppServicePortal.InstallService(domainNumber, serverMark, instanceKey, "K3cQuerySource");
            var url = AppServicePortal.GetContainer(domainNumber, serverMark);
            var proxy = Global.Instance.Container.Resolve<ProxyFactory>().Forward<LabelCloud.Business.DomainContainer.IContainerControl>(url, "ContainerObj", GlobalObject.GetPassport().Properties);
            proxy.StartService(instanceKey);

            // Reached only when the start succeeded. An exception after SaveConfig leaves the
            // setting saved and the dialog open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rows sit 28 pixels apart, starting at 12. With five keys the buttons sit at 12 + 140 + 8
        /// = 160 and the client height is 12 + 140 + 44 = 196.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSave = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            for (int i = 0; i < SettingKeys.Length; i++)
            {
                var label = new LabelControl { Text = SettingCaptions[i] };
                label.SetBounds(12, 15 + i * 28, 90, 14);
                editors[i] = new TextEdit();
                editors[i].SetBounds(110, 12 + i * 28, 262, 20);
                this.Controls.Add(label);
                this.Controls.Add(editors[i]);
            }
            editors[3].Properties.PasswordChar = '*';
            this.btnSave.SetBounds(216, 12 + SettingKeys.Length * 28 + 8, 75, 23);
            this.btnSave.Text = "保存";
            this.btnCancel.SetBounds(297, 12 + SettingKeys.Length * 28 + 8, 75, 23);
            this.btnCancel.Text = "取消";
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new System.Drawing.Size(384, 12 + SettingKeys.Length * 28 + 44);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "帐套连接设置";
            this.ResumeLayout(false);
        }
    }
}

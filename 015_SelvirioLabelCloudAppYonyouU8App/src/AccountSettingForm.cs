/*
 * Edits the U8 account database connection for one app instance and, on save, deploys the
 * background query service. Load fills four text boxes from the "AccountSetting" config of the
 * current domain and instance key. Save first requires three of the boxes to be non-blank, then
 * opens a trial connection and counts Inventory rows before anything is stored. Only when that
 * check passes are the four values written back under the same config name, the hosting container
 * is ensured, the "YonyouU8App_QueryService" service is installed and started through a remote
 * proxy, and the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using Selvirio.UI;
using DevExpress.XtraEditors.DXErrorProvider;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Selvirio.Data;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using LabelCloud.Business.DomainContainer;
using LabelCloud.Business.AppPlugs;
using Selvirio.Communication;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
    public class AccountSettingForm : SelvirioForm
    {
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.TextEdit txtDataSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtUserID;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtInitialCatalog;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;

        /// <summary>
        /// Resolved from the global container on each access; nothing is cached in the form.
        /// </summary>
        protected IAppServicePortal AppServicePortal
        {
            get
            {
                return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            }
        }

        public AccountSettingForm()
        {
            this.InitializeComponent();

            this.Load += AccountSettingForm_Load;

            this.btnSave.Click += BtnSave_Click;
            this.btnCancel.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };
        }
        #region 事件响应操作
        private void AccountSettingForm_Load(object sender, EventArgs e)
        {
            this.LoadSetting();
            // One rule instance is shared by the three required boxes; the password box gets no
            // rule, so an empty password is accepted and saved.
            ConditionValidationRule dxcvr = new ConditionValidationRule();
            dxcvr.ConditionOperator = ConditionOperator.IsNotBlank;
            dxcvr.ErrorText = Global.GetLangAtClient("Global_BaseData_FNameNotEmpty");

            this.dxValidationProvider1.SetValidationRule(txtDataSource, dxcvr);
            this.dxValidationProvider1.SetValidationRule(txtUserID, dxcvr);
            this.dxValidationProvider1.SetValidationRule(txtInitialCatalog, dxcvr);
        }
        private void LoadSetting()
        {
            // Uses the same domain, instance key and "AccountSetting" name that BtnSave_Click
            // writes and that QueryService.GetConnectionString later reads; a missing entry shows
            // as an empty box instead of null.
            var setting = AppServicePortal.LoadConfig(GlobalObject.GetDomainNumber(), this.AppInstanceInfo.GetString("FInstanceKey"), "AccountSetting");
            this.txtDataSource.EditValue = setting["DataSource"]??string.Empty;
            this.txtInitialCatalog.EditValue = setting["InitialCatalog"] ?? string.Empty;
            this.txtUserID.EditValue = setting["UserID"] ?? string.Empty;
            this.txtPassword.EditValue = setting["Password"] ?? string.Empty;
        }
        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Validate runs the IsNotBlank rules set in Load; on failure the provider marks the
            // blank boxes and nothing is tested or saved.
            if (!this.dxValidationProvider1.Validate())
            {
                return;
            }
            string dataSource = (string)this.txtDataSource.EditValue;
            string initialCatalog = (string)this.txtInitialCatalog.EditValue;
            string userID = (string)this.txtUserID.EditValue;
            string password = (string)this.txtPassword.EditValue;

            try
            {
                IDbAccess dbAccess = new DbAccess(new SqlDbFactory());
                SingleDbAccess singleDb = new SingleDbAccess(new SqlConnectionStringBuilder()
                {
                    DataSource = dataSource,
                    InitialCatalog = initialCatalog,
                    UserID = userID,
                    Password = password
                }.ToString(), dbAccess);
                
                // Connects with the entered values and counts rows in Inventory; a DBNull result
                // is taken to mean the connection does not point at a U8 account set, and saving
                // stops with an error.
                if(singleDb.ExecuteScalar("SELECT COUNT(cInvCode) FROM Inventory") == DBNull.Value)
                {
                    LtMessageBox.MessageError("当前连接所指向并非用友U8帐套");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception while connecting or running the check, such as one from a wrong
                // password, is shown to the user and the settings stay unsaved.
                LtMessageBox.MessageError(ex.Message);
                return;
            }

            // Reached only after the trial query returned a value, so stored settings have
            // connected at least once.
            AppServicePortal.SaveConfig(
                GlobalObject.GetDomainNumber(),
                this.AppInstanceInfo.GetString("FInstanceKey"),
                "AccountSetting",
                new IgnoreCaseHashtable()
                {
                    { "DataSource",dataSource },
                    { "InitialCatalog",initialCatalog },
                    { "UserID",userID },
                    { "Password",password }
                });


            // 安装自动化服务到服务器
            try
            {
                // GetContainer throws SelvirioException when this server has no container yet. In
                // that case the Windows service that hosts it is installed.
                string serverMark = Global.GetServerMark();
                AppServicePortal.GetContainer(GlobalObject.GetDomainNumber(), serverMark);
            }
            catch (SelvirioException) // 容器不存在时，安装一个
            {
                LabelCloud.Business.DomainContainer.Utils.InstallWindowServices();
            }

            var serverMark2 = Global.GetServerMark();
            // 安装服务
            AppServicePortal.InstallService(GlobalObject.GetDomainNumber(), serverMark2,
                AppInstanceInfo.GetString("FInstanceKey"),
                "YonyouU8App_QueryService"
                );
            // The container address is fetched after the install step so it can reflect a
            // container created in the catch above; the proxy then asks that container to start
            // this instance's services.
            var url = AppServicePortal.GetContainer(GlobalObject.GetDomainNumber(), serverMark2);
            var proxy = Global.Instance.Container.Resolve<ProxyFactory>().Forward<LabelCloud.Business.DomainContainer.IContainerControl>(url, "ContainerObj", GlobalObject.GetPassport().Properties);
            proxy.StartService(AppInstanceInfo.GetString("FInstanceKey"));


            // OK is set only when every step above returned; an exception from SaveConfig,
            // InstallService or the proxy propagates out of the handler before the result is set.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region 自动生成代码
        System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.txtInitialCatalog = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtUserID = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtDataSource = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInitialCatalog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(532, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(446, 172);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 24);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.txtInitialCatalog);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.txtPassword);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.txtUserID);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.txtDataSource);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(618, 163);
            this.groupControl1.TabIndex = 6;
            this.groupControl1.Text = "帐套数据连接信息";
            // 
            // txtInitialCatalog
            // 
            this.txtInitialCatalog.Location = new System.Drawing.Point(130, 125);
            this.txtInitialCatalog.Name = "txtInitialCatalog";
            this.txtInitialCatalog.Size = new System.Drawing.Size(469, 22);
            this.txtInitialCatalog.TabIndex = 7;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(15, 128);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(84, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "帐套数据库名称";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(130, 97);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(469, 22);
            this.txtPassword.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(15, 100);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(84, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "数据库连接密码";
            // 
            // txtUserID
            // 
            this.txtUserID.Location = new System.Drawing.Point(130, 69);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(469, 22);
            this.txtUserID.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(15, 72);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(84, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "数据库连接账号";
            // 
            // txtDataSource
            // 
            this.txtDataSource.Location = new System.Drawing.Point(130, 41);
            this.txtDataSource.Name = "txtDataSource";
            this.txtDataSource.Size = new System.Drawing.Size(469, 22);
            this.txtDataSource.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(15, 44);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(96, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "数据库服务器地址";
            // 
            // AccountSettingForm
            // 
            this.AcceptButton = this.btnSave;
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 208);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "配置帐套信息";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInitialCatalog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Shows and edits two sets of settings: domain-wide ones read from and saved through the domain
 * service, keyed by the passport's DomainNumber, and per-user local ones read and written through
 * ConstantsClient. The constructor hides the domain group for non-admins. The Load handler fills
 * every editor from both sources and only then wires the buttons. Confirm saves the domain set
 * first, then the local set, then closes with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Selvirio.Common;
using Selvirio.Authentication;
using Microsoft.Practices.Unity;
using System.Drawing.Printing;
using Selvirio.Business;
using Selvirio.UI.Logs;

namespace Selvirio.UI
{
    /// <summary>
    /// 系统参数设置
    /// </summary>
    public partial class SystemConfigForm : SelvirioForm
    {
        #region Properties
        /// <summary>
        /// 通信证
        /// </summary>
        protected Passport Passport
        {
            // Looked up in GlobalObject on every access rather than cached.
            get { return (Passport)this.GlobalObject["Passport"]; }
        }

        /// <summary>
        /// 企业域服务对象
        /// </summary>
        protected IDomainService DomainSrv
        {
            // Resolved from the Unity container under the name "ServerObj" on every access.
            // Whether reads and saves get the same object depends on how that name is registered.
            get { return (IDomainService)Global.Instance.Container.Resolve<IDomainService>("ServerObj"); }
        }
        #endregion

        #region Constructor & Functions
        /// <summary>
        /// 系统参数对话框
        /// </summary>
        public SystemConfigForm()
        {
            InitializeComponent();
            //-- 如果不是管理员则不显示企业域参数控制组
            if (!this.Passport.Properties.GetValue<bool>("IsAdmin"))
            {
                // groupControl2 and the confirm, cancel and log buttons are anchored to the
                // bottom. Shrinking the height by groupControl2's top (146 at design time) slides
                // them up by that amount, so groupControl2 takes the place of the hidden group.
                this.Height = this.Height - this.groupControl2.Location.Y;
                this.groupControl1.Visible = false;
            }

            // Reading is deferred to Load, so the constructor only decides layout.
            this.Load += new EventHandler(SystemConfigForm_Load);
        }

        private void SystemConfigForm_Load(object sender, EventArgs e)
        {
            this.ReadDomainConfig();
            this.ReadLocalConfig();

            // Handlers are attached after both reads, so a save cannot run before the editors hold
            // loaded values.
            this.btnConfirm.Click += new EventHandler(btnConfirm_Click);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            this.btnOnlineHelp.Click += new EventHandler(btnOnlineHelp_Click);
        }

        private void btnOnlineHelp_Click(object sender, EventArgs e)
        {
            // Equality with Keys.Control means only Ctrl alone qualifies. Ctrl+Shift falls through
            // to the help page.
            if (ModifierKeys == Keys.Control)
            {
                LogsForm instnace = new LogsForm();
                instnace.Show();
                return;
            }

            LtMessageBox.OnlineHelp("LCSC_LcBaseFuncs#LCSC_SystemSetting");
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            this.SaveDomainConfig();
            this.SaveLocalConfig();
            // If either save throws, this line is never reached and the dialog stays open.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 读取客户端本地配置
        /// </summary>
        private void ReadLocalConfig()
        {
            // A new PrintDocument's settings refer to the system default printer. Its name
            // preselects the combo until a saved DefaultPrinter overrides it below.
            PrintDocument pDoc = new PrintDocument();
            this.ccbDefaultPrinter.Properties.Items.Clear();
            foreach (var sPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                this.ccbDefaultPrinter.Properties.Items.Add(new ImageComboBoxItem(sPrinter));
                if (pDoc.PrinterSettings.IsDefaultPrinter)
                {
                    this.ccbDefaultPrinter.EditValue = pDoc.PrinterSettings.PrinterName;
                }
            }

            IgnoreCaseHashtable config = ConstantsClient.GetLocalUserSetting();
            this.chkGridOrder.EditValue = config.GetValue<bool>("GridOrder");
            this.chkGridColor.EditValue = config.GetValue<bool>("GridColor");
            this.chkRememberUser.EditValue = config.GetValue<bool>("RememberUser");
            this.chkRememberPwd.EditValue = config.GetValue<bool>("RememberPwd");
            // The key must be spelled exactly as in SaveLocalConfig. Changing one side alone
            // breaks the round trip.
            this.spDefaultRecordCount.EditValue = config.GetValue<Int32>("DefaultRecourdCount");
            String printer = config.GetValue<String>("DefaultPrinter");
            // A missing or empty saved printer keeps the default-printer selection.
            if (!String.IsNullOrEmpty(printer))
                this.ccbDefaultPrinter.EditValue = printer;
        }

        /// <summary>
        /// 保存客户端本地配置
        /// </summary>
        private void SaveLocalConfig()
        {
            // Values go in as the editors' raw EditValue objects. Reading them back relies on
            // GetValue<T> to convert them.
            IgnoreCaseHashtable config = new IgnoreCaseHashtable() {
                {"GridOrder",this.chkGridOrder.EditValue },
                {"GridColor",this.chkGridColor.EditValue },
                {"RememberUser",this.chkRememberUser.EditValue },
                {"RememberPwd",this.chkRememberPwd.EditValue },
                {"DefaultPrinter",this.ccbDefaultPrinter.EditValue },
                {"DefaultRecourdCount",this.spDefaultRecordCount.EditValue }
            };

            ConstantsClient.SaveLocalUserSetting(config);
        }

        /// <summary>
        /// 读取企业域配置
        /// </summary>
        private void ReadDomainConfig()
        {
            // The same DomainNumber is used by SaveDomainConfig, so reads and writes target one
            // domain.
            IgnoreCaseHashtable config = this.DomainSrv.GetDomainConfig(this.Passport.Properties.GetString("DomainNumber"));
            this.spPaperWidth.EditValue = config.GetValue<Double>("PaperWidth");
            this.spPaperHeight.EditValue = config.GetValue<Double>("PaperHeight");
            this.chkDomainStrongPwd.EditValue = config.GetValue<Boolean>("IsStrongPassword");
            this.chkNewUserResetPwd.EditValue = config.GetValue<Boolean>("IsNewUserResetPwd");
            this.chkResetUserNeedReset.EditValue = config.GetValue<Boolean>("IsResetUserResetPwd");
            this.chkSerialLabelAutoLoad.EditValue = config.GetValue<Boolean>("IsSerialLabelAutoload");
            this.spinDeleteDay.EditValue = config.GetValue<Int32>("LabelDeleteDay");
        }

        /// <summary>
        /// 保存企业域配置
        /// </summary>
        private void SaveDomainConfig()
        {
            IgnoreCaseHashtable config = new IgnoreCaseHashtable() {
                {"PaperWidth",this.spPaperWidth.EditValue},
                {"PaperHeight",this.spPaperHeight.EditValue},
                {"IsStrongPassword",this.chkDomainStrongPwd.EditValue},
                {"IsNewUserResetPwd",this.chkNewUserResetPwd.EditValue},
                {"IsResetUserResetPwd",this.chkResetUserNeedReset.EditValue},
                {"IsSerialLabelAutoload",this.chkSerialLabelAutoLoad.EditValue},
                {"LabelDeleteDay",this.spinDeleteDay.EditValue}
            };

            // This also runs for non-admins, writing back the values read on Load, since the
            // hidden editors cannot be changed.
            this.DomainSrv.SaveDomainConfig(this.Passport.Properties.GetString("DomainNumber"), config);
        }
        #endregion

        private void btnLogs_Click(object sender, EventArgs e)
        {
            // Opens the same modeless log window as the Ctrl-click path in btnOnlineHelp_Click.
            // Each click creates another window.
            LogsForm instnace = new LogsForm();
            instnace.Show();
        }
    }
}

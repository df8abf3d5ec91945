/*
 * Runs the client's sign-in window: it waits for the application to finish starting, loads the
 * supported languages from the server, and then signs the user in through the session manager. On
 * success it stores the passport and credentials in the shared Global.Instance dictionary and
 * closes. The login ID, language and stored password are kept in a per-user XML config file, under
 * an element named after the window type. Remember-me flags are kept in the local user settings. A
 * background poll on OnLoaded, connection-status events and the OnClosing flag together decide
 * when the buttons become usable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Cryptography;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using log4net;
using LabelCloud.Business.Messages;
using LabelCloud.WPFUI;
using System.Windows.Controls;
using Selvirio.UI;

namespace LabelCloud.AppClient
{
    /// <summary>
    /// 系统登录窗口
    /// </summary>
    public partial class LoginWindow {
        /// <summary>
        /// Becomes true once the user edits the password box. While it stays false and RememberPwd
        /// is set, btnLogin_Click treats the box content as the stored encrypted password and
        /// decodes it before logging in.
        /// </summary>
        private bool _passwordHasChange;

        /// <summary>
        /// Source of connection up/down events. The window subscribes in the constructor and also
        /// reads IsConnected in IsInited.
        /// </summary>
        private readonly IConnectionStatusNotify connStatusNotify = Global.Instance.Container.Resolve<IConnectionStatusNotify>();

        /// <summary>
        /// Resolved from the container on every access rather than cached, so each login or logout
        /// call uses whatever "ServerObj" registration is current.
        /// </summary>
        protected static ISessionManager SessionManager {
            get {
                return Global.Instance.Container.Resolve<ISessionManager>("ServerObj");
            }
        }

        protected readonly ILog Logger = LogManager.GetLogger(typeof(LoginWindow));

        /// <summary>
        /// The order of steps matters here. Remembered values are written into the boxes and check
        /// boxes before the TextChanged, PasswordChanged, Checked and Unchecked handlers are
        /// attached. Filling the form at start-up therefore neither clears the password, nor marks
        /// it as changed, nor rewrites the settings.
        /// </summary>
        public LoginWindow()
        {
            InitializeComponent();
            btnLogin.Click += btnLogin_Click;
            btnCancel.Click += btnCancel_Click;
            txtLoginMail.KeyUp += txtLoginMail_KeyUp;
            txtPassword.KeyUp += txtPassword_KeyUp;

            btnRegister.MouseLeftButtonDown += btnRegister_MouseLeftButtonDown;
            btnForgetPassword.MouseLeftButtonDown += btnForgetPassword_MouseLeftButtonDown;
            btnHelp.MouseLeftButtonDown += btnHelp_MouseLeftButtonDown;

            // If the connection is already up, no status event may arrive, so the handler is
            // called once by hand. It still does nothing until the system-ready flag is set.
            this.connStatusNotify.OnStatusChanged += ConnStatusNotifyOnStatusChanged;
            if (this.connStatusNotify.IsConnected) {
                this.ConnStatusNotifyOnStatusChanged(true);
            }

            this.btnLogin4iWorker.MouseLeftButtonDown += BtnLogin4iWorker_MouseLeftButtonDown;

            var loginId = ConfigElement.GetAttribute("LoginID");
            var config = ConstantsClient.GetLocalUserSetting();
            // The login ID is prefilled only when both a saved ID exists and the RememberUser
            // setting is true. Focus then moves to the password box.
            if (!string.IsNullOrEmpty(loginId) && config.GetValue<bool>("RememberUser")) {
                this.chkRememberMe.IsChecked = true;
                this.txtLoginMail.Text = loginId;
                txtPassword.Focus();
            }

            // The value restored here is the server-supplied RsaPassword saved by btnLogin_Click,
            // not plain text.
            var password = ConfigElement.GetAttribute("Password");
            if (!string.IsNullOrEmpty(password) && config.GetValue<bool>("RememberPwd")) {
                this.chkRememberPwd.IsChecked = true;
                txtPassword.Password = password;
                btnLogin.Focus();
            }
            // Any edit to the login ID empties the password box, which in turn fires
            // PasswordChanged and sets _passwordHasChange. A stored password is never sent for a
            // different account.
            this.txtLoginMail.TextChanged += new TextChangedEventHandler(this.txtLoginMail_TextChanged);
            this.txtPassword.GotFocus += delegate(object sender, RoutedEventArgs e) {
                                             this.txtPassword.SelectAll();
                                         };
            this.txtPassword.PasswordChanged += delegate(object sender, RoutedEventArgs e) {
                                                    _passwordHasChange = true;
                                                };
            // Unchecking remember-me also turns off remember-password. Setting
            // chkRememberPwd.IsChecked to false fires its own Unchecked handler, which saves the
            // settings a second time.
            this.chkRememberMe.Unchecked += delegate(object sender, RoutedEventArgs e) {
                                                config["RememberUser"] = chkRememberMe.IsChecked;
                                                config["RememberPwd"] = false;
                                                this.chkRememberPwd.IsChecked = false;
                                                ConstantsClient.SaveLocalUserSetting(config);
                                            };
            this.chkRememberMe.Checked += delegate(object sender, RoutedEventArgs e) {
                                              config["RememberUser"] = chkRememberMe.IsChecked;
                                              ConstantsClient.SaveLocalUserSetting(config);
                                          };
            this.chkRememberPwd.Unchecked += delegate(object sender, RoutedEventArgs e) {
                                                 config["RememberPwd"] = chkRememberPwd.IsChecked;
                                                 ConstantsClient.SaveLocalUserSetting(config);
                                             };
            // Remembering the password implies remembering the user, so remember-me is forced on.
            // Its Checked handler then saves as well.
            this.chkRememberPwd.Checked += delegate(object sender, RoutedEventArgs e) {
                                               config["RememberPwd"] = chkRememberPwd.IsChecked;
                                               config["RememberUser"] = true;
                                               this.chkRememberMe.IsChecked = true;
                                               ConstantsClient.SaveLocalUserSetting(config);
                                           };
            Loaded += (sender, e) => { this.Topmost = false; };
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Ignored until Global.Instance holds a true "__SYS_READLY__" flag, so it cannot override
        /// the start-up state that OnLoaded sets. needShowError is computed before the BeginInvoke.
        /// The queued delegate runs on the window's dispatcher thread, which owns the controls. A
        /// lost connection disables login and register. A restored one re-enables every button.
        /// </summary>
        private void ConnStatusNotifyOnStatusChanged(bool connectionStatus) {
            if (!Global.Instance.ContainsKey("__SYS_READLY__") || !(bool)Global.Instance["__SYS_READLY__"])
                return;
            var needShowError = !connectionStatus;
            this.Dispatcher.BeginInvoke(new ThreadStart(delegate {
                if (needShowError) {
                    this.lbStatus.Text = "连接不到LabelCloud服务器，暂时无法登录系统……";
                    this.btnLogin.IsEnabled = false;
                    this.btnRegister.IsEnabled = false;
                } else {
                    this.lbStatus.Text = string.Empty;
                    this.btnLogin.IsEnabled = true;
                    this.btnCancel.IsEnabled = true;
                    this.btnRegister.IsEnabled = true;
                    this.btnHelp.IsEnabled = true;
                    this.btnForgetPassword.IsEnabled = true;
                }
            }));
        }

        /// <summary>
        /// Alternative login through the iWorker dialog. It runs only if the dialog returns true,
        /// and uses the language currently selected in ccbLang.
        /// </summary>
        private void BtnLogin4iWorker_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var w = new iWorkerLoginWindow();
            if (w.ShowDialog() != true)
                return;

            var isoLang = (IgnoreCaseHashtable) this.ccbLang.SelectedValue;
            var userAccount = w.iWorkerId;
            // The password sent is the iWorker account length, a bar, then the account and the
            // iWorker password joined. For example, account "abc" with password "pw" gives
            // "3|abcpw", so the account part can be cut back out by its length.
            var password = w.iWorkerAccount.Length + "|" + w.iWorkerAccount + w.iWorkerPassword;
            this.Cursor = Cursors.Wait;
            try {
                var passport = SessionManager.Login((string)Global.Instance["TokenId"], userAccount, password, isoLang.GetString("Number"));
                Global.Instance["Passport"] = passport;
                Global.Instance["LoginUserName"] = passport.Properties.GetString("LoginMail");
                Global.Instance["LoginPassword"] = password;
                Global.Instance["iWorkerAccount"] = w.iWorkerAccount;
                Global.Instance["iWorkerPassword"] = w.iWorkerPassword;
                Global.Instance["iWorkerCompanyId"] = w.iWorkerCompanyId;
                Close();
            } catch (Exception ex) {
                LtMessageBox.MessageError(ex.Message);
            } finally {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Sets the flag that lets the background wait loop in OnLoaded stop polling once the
        /// window starts closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            base.OnClosing(e);
            this._isClosing = true;
        }

        private bool _isClosing;

        /// <summary>
        /// True only when the system-ready flag exists and is true and the connection notifier
        /// reports a connection. The OnLoaded poll waits on this.
        /// </summary>
        private bool IsInited {
            get {
                return Global.Instance.ContainsKey("__SYS_READLY__") && (bool)Global.Instance["__SYS_READLY__"] && this.connStatusNotify.IsConnected;
            }
        }

        /// <summary>
        /// Puts the window into a waiting state, with only Cancel enabled. It then polls IsInited
        /// every 100 ms on a thread-pool thread. The loop also exits when the window closes, and
        /// the UI work is dispatched either way.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e) {
            this.lbStatus.Text = "LabelCloud正在初始化环境，请稍候……";
            this.ccbLang.Items.Clear();
            this.btnLogin.IsEnabled = false;
            this.btnCancel.IsEnabled = true;
            this.btnRegister.IsEnabled = false;
            this.btnHelp.IsEnabled = false;
            this.btnForgetPassword.IsEnabled = false;
            ThreadPool.QueueUserWorkItem(delegate {
                while (!this.IsInited && !this._isClosing) {
                    Thread.Sleep(100);
                }
                this.Dispatcher.BeginInvoke(new ThreadStart(delegate {
                    this.lbStatus.Text = string.Empty;
                    this.btnLogin.IsEnabled = false;
                    this.btnRegister.IsEnabled = false;
                    this.btnCancel.IsEnabled = true;
                    this.btnHelp.IsEnabled = true;
                    this.btnForgetPassword.IsEnabled = true;
                    // A start-up exception stored in Global.Instance stops the setup here. Login
                    // and register stay disabled, and the error text is shown.
                    if (Global.Instance.ContainsKey("__SYS_EXPECTION__")) {
                        var ex = (Exception)Global.Instance["__SYS_EXPECTION__"];
                        this.lbStatus.Text = "LabelCloud初始化时发生错误：" + ex.Message;
                        return;
                    }

                    var langService = Global.Instance.Container.Resolve<ILangService>("ServerObj");
                    // The handler is attached before ItemsSource and SelectedItem are set.
                    // Choosing the default language below therefore already runs the culture
                    // switch and relabels the form.
                    this.ccbLang.SelectionChanged += ccbLang_SelectionChanged;

                    try {
                        var dicas = langService.GetSuportLanguages();
                        var defaultIsoLang = ConfigElement.GetAttribute("Language");
                        var sourceLang = new List<IgnoreCaseHashtable>();
                        IgnoreCaseHashtable defalutLangHash = null;
                        // Each server language pair becomes a hashtable with Number (the key, e.g.
                        // "zh-CN") and Name. The entry whose key equals the saved Language
                        // attribute becomes the default and is written to Global "Lang". If none
                        // matches, the first entry is used.
                        foreach (var dic in dicas) {
                            var hash = new IgnoreCaseHashtable {{"Number", dic.Key}, {"Name", dic.Value}};
                            if(Equals(defaultIsoLang, dic.Key)) {
                                Global.Instance["Lang"] = dic.Key;
                                defalutLangHash = hash;
                            }
                            sourceLang.Add(hash);
                        }
                        this.ccbLang.ItemsSource = sourceLang;
                        if (defalutLangHash == null && sourceLang.Count > 0) {
                            defalutLangHash = sourceLang[0];
                        }
                        if (defalutLangHash != null) {
                            this.ccbLang.SelectedItem = defalutLangHash;
                        }
                        // Login and register are enabled only when the language list loads. On
                        // failure, only Cancel, Help and Forgot Password remain usable.
                        this.btnLogin.IsEnabled = true;
                        this.btnRegister.IsEnabled = true;
                    }catch(Exception e2) {                        
                        this.Logger.Error(e2);
                        // An Ice.Exception, directly or as the inner exception, is reported as the
                        // server being unreachable. Any other error is shown with its message.
                        if (e2 is Ice.Exception || e2.InnerException is Ice.Exception) {
                            this.lbStatus.Text = "连接不到LabelCloud服务器，暂时无法登录系统……";
                        }else {
                            this.lbStatus.Text = "LabelCloud初始化时发生错误：" + e2.Message;
                        }
                        this.btnCancel.IsEnabled = true;
                    }

                    if (this.ccbLang.SelectedIndex == -1) {
                        this.ccbLang.SelectedIndex = 0;
                    }
                }), null);
                // BeginInvoke only queues the UI work, so the client update can start before the
                // language list has been filled.
                ClientUpdate.Start();
            });
        }

        private void btnHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var globalEnv = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");
            Process.Start(globalEnv.GetOnlineHelpAddress());
        }

        private void btnForgetPassword_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var globalEnv = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");
            Process.Start(globalEnv.GetForgetPasswordAddress());
        }

        /// <summary>
        /// With extra command-line arguments and both fields filled, a "--reset" argument offers to
        /// restore the current enterprise domain to factory mode. This logs in with the "Client"
        /// token and "zh-CN", and calls CreateDomain with type "restore". It then logs out and
        /// removes the passport, and returns on success. If the question is declined or the reset
        /// throws, the loop continues and the registration web page still opens.
        /// </summary>
        private void btnRegister_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var parameters = Environment.GetCommandLineArgs();
            if (parameters.Length > 1 && !string.IsNullOrEmpty(this.txtLoginMail.Text) && !string.IsNullOrEmpty(this.txtPassword.Password))
            {
                for (var i = 1; i < parameters.Length; ++i)
                {
                    if (parameters[i].Equals("--reset") && LtMessageBox.MessageQuestion("是否重置当前企业域至出厂模式？"))
                    {
                        try
                        {
                            this.Cursor = Cursors.Wait;
                            var passport = SessionManager.Login("Client", this.txtLoginMail.Text, this.txtPassword.Password, "zh-CN");
                            Global.Instance["Passport"] = passport;
                            var domainService = Global.Instance.Container.Resolve<IDomainService>("ServerObj");
                            var extProperty = new IgnoreCaseHashtable
                            {
                                {"type", "restore"},
                                {"LoginMail", this.txtLoginMail.Text},
                                {"Password", this.txtPassword.Password}
                            };
                            var createResult = domainService.CreateDomain(extProperty);
                            SessionManager.Logout(passport.PassportId);
                            Global.Instance.Properties.Remove("Passport");
                            LtMessageBox.MessageInfo("已成功将`" + createResult + "`恢复至出厂模式。");
                            return;
                        }
                        catch (Exception exception)
                        {
                            Logger.Error(exception);
                            LtMessageBox.MessageError(exception.Message);
                        }
                        finally
                        {
                            this.Cursor = Cursors.Arrow;
                        }
                    }
                }
            }

            var globalEnv = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");
            var url = globalEnv.GetWebRegDomainAddress();
            Process.Start(url);
        }

        private void txtLoginMail_TextChanged(object sender, TextChangedEventArgs e) {
            this.txtPassword.Password = string.Empty;
        }

        /// <summary>
        /// Enter in the password box starts a login only when a password is present. The key is
        /// marked handled either way.
        /// </summary>
        private void txtPassword_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key != Key.Return)
                return;

            if (!string.IsNullOrEmpty(this.txtPassword.Password))
                btnLogin_Click(sender, e);
            e.Handled = true;
        }

        /// <summary>
        /// Enter in the login box moves focus to the password box when a login ID is present. The
        /// key is marked handled either way.
        /// </summary>
        private void txtLoginMail_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key != Key.Return)
                return;
            if (!string.IsNullOrEmpty(this.txtLoginMail.Text))
                this.txtPassword.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Checks that both fields are filled, builds the login name and calls
        /// SessionManager.Login. On success it stores the passport, user name and password
        /// globally, and saves LoginID, Language and RsaPassword to the config file before closing.
        /// The SelvirioException branches handle an account that is already online and error 2001,
        /// and may call this method again.
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e) {
            var commonObj = Global.Instance.Container.Resolve<IDomainService>("ServerObj");
            var account = string.Empty;
            var password = string.Empty;
            try {
                if (string.IsNullOrEmpty(this.txtLoginMail.Text)) {
                    throw new SelvirioException(Global.GetLangAtClient("Global_LoginForm_Error_UserNameIsEmpty"));
                }
                if (string.IsNullOrEmpty(this.txtPassword.Password))
                    throw new SelvirioException(Global.GetLangAtClient("Global_LoginForm_Error_PasswordIsEmpty"));
                password = txtPassword.Password;
                var config = ConstantsClient.GetLocalUserSetting();
                // An unchanged password with RememberPwd set is the encrypted value restored in
                // the constructor. It is decoded with the private key fetched for the typed login
                // ID. When no key comes back, the box content is sent as is.
                if (!this._passwordHasChange && config.GetValue<bool>("RememberPwd")) {
                    var key = commonObj.GetRsaPrivateKey(this.txtLoginMail.Text);
                    if (key != null)
                        password = RsaVerifyHelper.Decode(key, password);
                }
                var isoLang = (IgnoreCaseHashtable) this.ccbLang.SelectedValue;
                var loginName = this.txtLoginMail.Text.Trim();
                account = loginName;
                if (this.txtLoginMail.Tag != null) {
                    loginName = string.Format("{0}#{1}", loginName, this.txtLoginMail.Tag);
                    this.txtLoginMail.Tag = null;
                }
                var passport = SessionManager.Login((string)Global.Instance["TokenId"], loginName, password, isoLang.GetString("Number"));
                Global.Instance["Passport"] = passport;
                Global.Instance["LoginUserName"] = passport.Properties.GetString("LoginMail");
                Global.Instance["LoginPassword"] = password;
                ConfigElement.SetAttribute("LoginID", passport.Properties.GetString("LoginMail"));
                ConfigElement.SetAttribute("Language", isoLang.GetString("Number"));
                ConfigElement.SetAttribute("Password", passport.Properties.GetValue<string>("RsaPassword"));
                SaveConfig();
                this.Close();
            } catch (CryptographicException) {
                this.txtPassword.Password = string.Empty;
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_LoginForm_PasswordOutTime"));
            }catch (SelvirioException le) {
                if (le.ErrorKey == Selvirio.Business.Constants.ErrCode_AccountIsOnline)
                {
                    if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_LoginForm_AccountIsOnline")))
                        return;
                    // For the account-online error, the message holds two parts split by '#'. The
                    // first part becomes the Tag for the retry. The second identifies the session
                    // that is sent action 101 through the broadcast station, before the login is
                    // retried recursively.
                    var parts = le.Message.Split('#');
                    this.txtLoginMail.Tag = parts[0];
                    var broadcastStation = Global.Instance.Container.Resolve<IBroadcastStation>("ServerObj");
                    var userSession = parts[1];
                    broadcastStation.CaseByClient(userSession, new IgnoreCaseHashtable { { "actionId", 101 } });
                    btnLogin_Click(sender, e);
                }
                else if (le.ErrorKey == 2001)
                {
                    if (!LtMessageBox.MessageQuestion("当前登录账号为LabelCloud 1.0账号，未在LabelCloud 2.0环境注册，是否从LabelCloud 1.0导入信息进行注册？"))
                        return;

                    try
                    {
                        var sever = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");
                        var importAddress = sever.GetImportDomainAddress();
                        var helper = new HttpHelper();
                        var hash = new IgnoreCaseHashtable()
                        {
                            { "LoginMail", account },
                            { "LoginPassword", password }
                        };
                        var response = helper.PostWebData(importAddress, hash);
                        var model = JsonConvert.DeserializeObject<WebApiResult<string>>(response);
                        if (!model.Result)
                        {
                            throw new SelvirioException(model.Message);
                        }
                        LtMessageBox.MessageInfo("成功从LabelCloud 1.0 导入到 2.0,企业域编码：" + model.Object);

                        // Marks the password as typed, so the next login attempt skips the RSA
                        // decode, and drops any pending session Tag. The user still has to press
                        // login again.
                        this._passwordHasChange = true;
                        this.txtLoginMail.Tag = null;
                    }
                    catch (Exception ex)
                    {
                        LtMessageBox.MessageError("升级错误：" + ex.Message);
                        return;
                    }
                }
                else
                {
                    LtMessageBox.MessageError(le.Message);
                    var ver = Global.GetLangAtClient("Global_Service_DomainLoginPasswordError");
                    // Only the domain-login password-error message clears and refocuses the
                    // password box. Other errors leave the fields as they are.
                    if (Equals(le.Message, ver)) {
                        this.txtPassword.Password = string.Empty;
                        this.txtPassword.Focus();
                    }
                    Logger.Debug(le);
                }
            }catch(Exception exp){
                Logger.Error(exp);
                LtMessageBox.MessageError(exp.Message);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stores the selected language number in both "Lang" and "defaultLang", and switches the
        /// UI thread's culture for zh-CN, zh-TW and en-US. Other numbers keep the current culture.
        /// Every caption is then reloaded through Global.GetLangAtClient in the new language.
        /// </summary>
        private void ccbLang_SelectionChanged(object sender,SelectionChangedEventArgs e){
            var hash = (IgnoreCaseHashtable)this.ccbLang.SelectedValue;
            Global.Instance["defaultLang"] = Global.Instance["Lang"] = hash["Number"];
            switch (hash["Number"].ToString()) {
                case "zh-CN":
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-Hans");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-Hans");

                    break;
                case "zh-TW":
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-Hant");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-Hant");
                    break;
                case "en-US":
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    break;
            }
            this.Title = Global.GetLangAtClient("Global_LoginForm_Caption");
            this.lbLangList.Text = Global.GetLangAtClient("Global_LoginForm_lbLocalLang");
            this.lbUserName.Text = Global.GetLangAtClient("Global_LoginForm_lbUserName");
            this.lbPassword.Text = Global.GetLangAtClient("Global_LoginForm_lbPassword");
            this.chkRememberMe.Content = Global.GetLangAtClient("Global_LoginForm_RememberMe");
            this.chkRememberPwd.Content = Global.GetLangAtClient("Global_LoginForm_RememberPwd");
            this.btnLogin.Content = Global.GetLangAtClient("Global_LoginForm_btnLogin").Replace("陆", "录");
            this.btnCancel.Content = Global.GetLangAtClient("Global_LoginForm_btnCancel");
            this.btnRegister.Content = Global.GetLangAtClient("Global_LoginForm_lbCreateDomain");
            this.btnForgetPassword.Content = Global.GetLangAtClient("Global_LoginForm_lbForgeoPwd");
            this.btnHelp.Content = Global.GetLangAtClient("Global_LoginForm_lbHelp");
        }

        /// <summary>
        /// Writes ConfigDocument back to the per-user config file. It throws instead of creating
        /// the file when the file is missing.
        /// </summary>
        protected void SaveConfig() {
            var defPath = Path.Combine(Global.CurrentUserAppDataDir, "Selvirio.config");
            if (!File.Exists(defPath))
                throw new SelvirioException("config file 'Selvirio.config' is not exists!");

            this.ConfigDocument.Save(defPath);
        }

        private XmlDocument configDocument;

        private XmlElement configElement;

        /// <summary>
        /// Loaded lazily on first use and then cached. If the config file does not exist, an
        /// indented XML file with an empty "langResources" root is written first, so Load always
        /// has a document to read.
        /// </summary>
        protected XmlDocument ConfigDocument {
            get {
                if (this.configDocument == null) {
                    var defPath = Path.Combine(Global.CurrentUserAppDataDir, "Selvirio.config");
                    if (!File.Exists(defPath)) {
                        var writer = new XmlTextWriter(defPath, System.Text.Encoding.Default);
                        writer.Formatting = System.Xml.Formatting.Indented;       //设置编写出来的XML文件疏密方式为Formating。                           
                        writer.WriteStartDocument();
                        writer.WriteStartElement("langResources");
                        writer.WriteEndDocument();
                        writer.Flush();
                        writer.Close();
                    }
                    this.configDocument = new XmlDocument();
                    this.configDocument.Load(defPath);
                }
                return this.configDocument;
            }
        }

        /// <summary>
        /// Finds, anywhere in the document, the element whose name is this window's full type name.
        /// If none exists, it creates one under the root and saves the file straight away. The
        /// result is cached, so the constructor's reads and btnLogin_Click's SetAttribute calls
        /// share one element.
        /// </summary>
        protected XmlElement ConfigElement {
            get {
                if (configElement == null) {
                    configElement = ConfigDocument.SelectSingleNode(string.Format("//{0}", GetType().FullName)) as XmlElement;
                    if (configElement == null) {
                        configElement = ConfigDocument.CreateElement(GetType().FullName);
                        if (ConfigDocument.DocumentElement != null)
                            ConfigDocument.DocumentElement.AppendChild(configElement);
                        var defPath = Path.Combine(Global.CurrentUserAppDataDir, "Selvirio.config");
                        ConfigDocument.Save(defPath);
                    }
                }
                return configElement;
            }
        }
    }

}

/*
 * Starts the desktop client by syncing a skin resource file, starting the client host and showing
 * a modal login. After login it warns about module licenses that are expiring, loads app plugs,
 * menus and channels behind a startup window, and then runs the main window until it closes. State
 * is shared through Global.Instance. The "Passport" entry left by the login gates everything after
 * it, including the logout in the finally block. Message decoders are added to the container's
 * Radio at three points: a kickout decoder before login, one per app plug that declares a notify
 * decoder, and the "messageBox" controller once the main window exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

using LabelCloud.Business.Messages;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;
using LabelCloud.WPFUI;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LabelCloud.AppClient
{
    public class Program
    {
        private static ILog _log;

        protected static Passport CurrPassport
        {
            get { return (Passport)Global.Instance["Passport"]; }
        }

        [STAThread]
        public static int Main()
        {
            // Subscribed first so that a failure during skin sync or host start still reaches a
            // message box; the handler checks _log for null because the logger is only assigned on
            // the next line.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            _log = LogManager.GetLogger(typeof(Program));

            // Runs before the host starts, so a missing source file throws here and goes to the
            // unhandled-exception handler.
            InitSkinResources(); //初始化皮肤资源

            using (AppClientHost host = new AppClientHost())
            {
                host.Start();
                // The login window waits for this flag (and the hub link) before it asks the server for its languages.
                Global.Instance["__SYS_READLY__"] = true;

                // With OnExplicitShutdown, closing the login dialog does not end the application;
                // it ends only through the explicit Shutdown calls on the no-passport path and
                // when the main window closes.
                Application app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };

                //注册消息收发器
                Global.Instance.Container.Resolve<Radio>().AddDecoder("Kickout", new KickoutDecoder());


                app.DispatcherUnhandledException += WpfApp_DispatcherUnhandledException;

                try
                {
                    Window loginWnd = new LoginWindow();
                    loginWnd.Topmost = true;
                    loginWnd.ShowDialog();

                    // A missing Passport after the dialog closes means no login took place. Main
                    // returns -1, and the finally block skips the logout but still stops the host.
                    if (!Global.Instance.ContainsKey("Passport"))
                    {
                        Application.Current.Shutdown();
                        return -1;
                    }

                    IModulePortal portal = Global.Instance.Container.Resolve<IModulePortal>("ServerObj");
                    IGlobalEnvironment globEnv = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");

                    DataTable modInfoList = portal.GetModuleInfos(Global.Instance.GetDomainNumber(), new IgnoreCaseHashtable());
                    StringBuilder tipMsg = new StringBuilder();
                    DateTime currTime = globEnv.GetCurrentTime();

                    foreach (DataRow r in modInfoList.Rows)
                    {
                        if (r.Field<Guid>("FModuleId") == Guid.Empty)
                        {
                            //当前用户可用应用
                            continue;
                        }

                        if (r.Field<string>("FModuleKey") == "adminModule")
                        {
                            //系统管理模块跳过
                            continue;
                        }

                        DateTime expDate = r.Field<DateTime>("FExpDate"); //应用到期时间
                        DateTime authExpDate = r.Field<DateTime>("FAuthExpDate"); //应用授权到期时间

                        // Worked example: if the authorization ends 10.5 days after the server
                        // time, TotalDays is 10.5, which is under 30 and over 1, so the
                        // remaining-days line shows Math.Round(10.5, 0) = 10 (rounding to even).
                        // At 0.5 days it shows the trial welcome instead. An expired authorization
                        // on an app that has not yet expired adds nothing.
                        if (authExpDate > currTime)
                        {
                            TimeSpan ts = authExpDate - currTime;
                            if (ts.TotalDays < 30)
                            {
                                // FCaption holds a JSON object keyed by culture, and only its
                                // "zh-CN" entry is used for the tip text.
                                JObject caption = JsonConvert.DeserializeObject<JObject>(r.Field<string>("FCaption"));
                                if (ts.TotalDays > 1)
                                {
                                    tipMsg.AppendLine(string.Format("本期【{0}】正式授权剩余: {1} 天，如已成功续费不需理会本消息", caption["zh-CN"].Value<string>(), Math.Round(ts.TotalDays, 0)));
                                }
                                else
                                {
                                    tipMsg.AppendLine("欢迎试用【" + caption["zh-CN"].Value<string>() + "】应用");
                                }
                            }
                        }
                        else if (currTime > expDate)
                        {
                            JObject caption = JsonConvert.DeserializeObject<JObject>(r.Field<string>("FCaption"));
                            tipMsg.AppendLine("欢迎试用【" + caption["zh-CN"].Value<string>() + "】应用");
                        }
                    }

                    // All module tips are gathered into one box, which is shown only if at least
                    // one line was added.
                    if (tipMsg.Length > 0)
                    {
                        LtMessageBox.MessageInfo(tipMsg.ToString());
                    }

                    MainWindow mainWnd = null;

                    // InitSystemDataInThread supplies the result that the callback reads. mainWnd
                    // is assigned only inside the callback, and only when channels loaded, so a
                    // null mainWnd below makes Main return -1.
                    StartupWindow.Show(InitSystemDataInThread, result =>
                    {
                        IList<IgnoreCaseHashtable> sysMenus = result.GetValue<IList<IgnoreCaseHashtable>>("sysMenus");
                        IList<IgnoreCaseHashtable> channels = result.GetValue<IList<IgnoreCaseHashtable>>("channels");

                        // Null channels abort startup with an error, but null sysMenus are
                        // tolerated and simply leave the system menu list empty.
                        if (channels == null)
                        {
                            LtMessageBox.MessageError("加载功能频道失败，请重启客户端。");
                            return;
                        }

                        MainWindowState windowState = MainWindowState.Instance;
                        IgnoreCaseHashtable ht = Global.Instance.GetPassport().Properties;
                        windowState.UserInfo = new UserCard(new IgnoreCaseHashtable
                        {
                            {"Account", ht.GetString("LoginMail")},
                            {"UserName", ht.GetString("UserName")},
                            {"DomainNumber", ht.GetString("DomainNumber")},
                            {"DomainName", ht.GetString("DomainName")}
                        });
                        foreach (IgnoreCaseHashtable hashtable in channels)
                        {
                            windowState.AppendChannel(hashtable);
                        }

                        if (sysMenus != null)
                        {
                            foreach (IgnoreCaseHashtable hashtable in sysMenus)
                            {
                                windowState.SystemMenus.Add(new FunctionalPageState(hashtable));
                            }
                        }

                        mainWnd = new MainWindow();
                        // Because of OnExplicitShutdown, this handler is what ends the dispatcher
                        // loop started by Run.
                        mainWnd.Closed += (sender, e) => Application.Current.Shutdown();

                        //注册主界面消息收发器
                        MessageController mc = new MessageController();
                        mc.LoadDefaultMessage();
                        // Registered under "messageBox" after the main window is built, with its
                        // default messages loaded before registration.
                        Global.Instance.Container.Resolve<Radio>().AddDecoder("messageBox", mc);
                    });

                    if (mainWnd == null)
                    {
                        return -1;
                    }

                    Application.Current.Run(mainWnd);

                    return 0;
                }
                finally
                {
                    // Logout runs on every exit after a successful login, including exceptions.
                    // Its own failures are logged only at debug level so they cannot replace the
                    // return value or the exception already in flight.
                    if (Global.Instance.ContainsKey("Passport"))
                    {
                        try
                        {
                            Global.Instance.Container.Resolve<ISessionManager>("ServerObj").Logout(CurrPassport.Session.SessionId);
                        }
                        catch (Exception ex)
                        {
                            _log.Debug(ex);
                        }
                    }

                    host.Stop();
                }
            }
        }

        /// <summary>
        /// Runs InitAppPlugs first, which resets CurrStep to 1 and sets TotalStep to the active app
        /// count plus 3; the menu and channel steps then continue that count. With 2 apps,
        /// TotalStep is 5: common files show 1, the apps show 2 and 3, menus show 4 and channels
        /// show 5.
        /// </summary>
        private static IgnoreCaseHashtable InitSystemDataInThread()
        {
            InitAppPlugs(); //初始化客户端应用模块

            StartupWindowState startState = StartupWindowState.Instance;
            int stepCount = startState.TotalStep;
            IChannelManager portal = Global.Instance.Container.Resolve<IChannelManager>("ServerObj");

            startState.SetMessage(string.Format("({0}/{1}) 正在加载用户系统个菜单 ……", startState.CurrStep++, stepCount));
            IList<IgnoreCaseHashtable> sysMenus = portal.GetUserSystemMenus(CurrPassport.Properties.GetString("DomainNumber"), CurrPassport.Properties.GetString("LoginMail"), CurrPassport.Properties.GetString("Language"));

            startState.SetMessage(string.Format("({0}/{1}) 正在加载频道菜单数据 ……", startState.CurrStep++, stepCount));
            IList<IgnoreCaseHashtable> channels = portal.GetUserChannels(CurrPassport.Properties.GetString("DomainNumber"), CurrPassport.Properties.GetString("LoginMail"), CurrPassport.Properties.GetString("Language"));

            startState.SetMessage("准备启动主界面 ……");

            // Called after InitAppPlugs has downloaded the plug files.
            AppExpendLoader.Instance.Reload();

            return new IgnoreCaseHashtable
            {
                { "sysMenus", sysMenus },
                { "channels", channels }
            };
        }

        /// <summary>
        /// 初始化皮肤资源，将皮肤资源文件同步到用户数据目录
        /// </summary>
        private static void InitSkinResources()
        {
            // The copy in the user's app-data folder is what gets used. It is created on first run
            // and overwritten whenever its signature bytes differ from the copy shipped in the
            // program directory.
            string attrEditResourceFile = Path.Combine(Global.CurrentUserAppDataDir, "AppResource.xaml");
            string srcAttrEditResourceFile = Path.Combine(Global.CurrentDirectory, "AppResource.xaml");

            if (!File.Exists(attrEditResourceFile))
            {
                File.Copy(srcAttrEditResourceFile, attrEditResourceFile);
            }
            else
            {
                byte[] local = AutoUpdate.GetFileSignCode(attrEditResourceFile);
                byte[] remote = AutoUpdate.GetFileSignCode(srcAttrEditResourceFile);

                if (!local.SequenceEqual(remote))
                {
                    File.Copy(srcAttrEditResourceFile, attrEditResourceFile, true);
                }
            }
        }

        /// <summary>
        /// 处理WPF前端未捕捉异常
        /// </summary>
        private static void WpfApp_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps WPF from ending the application. The message box
            // is queued through BeginInvoke rather than shown inside the handler.
            e.Handled = true;
            if (_log != null)
            {
                _log.Error(e.Exception);
            }
            if (e.Dispatcher != null)
            {
                e.Dispatcher.BeginInvoke(new ThreadStart( () =>
                {
                    ErrorMessageBox(e.Exception.Message);
                }));
            }
            else
            {
                ErrorMessageBox(e.Exception.Message);
            }
        }

        /// <summary>
        /// 处理客户端未捕捉异常
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (_log != null)
            {
                _log.Error(e.ExceptionObject);
            }

            // The runtime still ends the process after this event, so the box is the user's only
            // notice of the failure.
            ErrorMessageBox("抱歉！LabelCloud遇到未处理错误（" + ((Exception)e.ExceptionObject).Message + "），客户端即将关闭。");
        }

        /// <summary>
        /// For each active app of the domain, this downloads its files and then reads its
        /// appInfo.xml for a notifyDecoder extension. That type is registered in the container
        /// under the app's instance key, resolved, and added to the Radio under the same key. One
        /// try wraps the whole loop, so an exception on any app logs and skips every app after it.
        /// </summary>
        private static void InitAppPlugs()
        {
            if (!Global.Instance.ContainsKey("Passport"))
            {
                return;
            }

            string domainNumber = Global.Instance.GetDomainNumber();

            try
            {
                StartupWindowState frm = StartupWindowState.Instance;
                frm.CurrStep = 1;
                frm.SetMessage("正在加载企业云应用清单 ……");

                IAppStore portal = Global.Instance.Container.Resolve<IAppStore>("ServerObj");
                DataTable appInfos = portal.GetAppList(domainNumber, new IgnoreCaseHashtable { { "FIsActive", true } });
                frm.TotalStep = appInfos.Rows.Count + 3;

                frm.SetMessage(string.Format("({0}/{1}) 正在校验云应用公共组件……", frm.CurrStep++, frm.TotalStep));
                ClientUpdate.DownloadAppPlugCommonFiles();

                foreach (DataRow row in appInfos.Rows)
                {
                    //初始化应用模块
                    string instKey = row.GetValue<string>("FInstanceKey");

                    frm.SetMessage(string.Format("({0}/{1}) 正在校验云应用`{2}`组件 ……", frm.CurrStep++, frm.TotalStep, Global.GetLanguageForJson(row.GetValue<string>("FCaption"), "zh-CN")));
                    ClientUpdate.DownloadAppPlugFiles(domainNumber, instKey);

                    string appInfoFilename = Path.Combine(Global.CurrentPlugsDir, instKey, "appInfo.xml");
                    if (File.Exists(appInfoFilename))
                    {
                        XmlDocument doc = new XmlDocument();
                        // Reading the bytes into memory first means the XmlDocument does not keep
                        // the file open.
                        doc.Load(new MemoryStream(File.ReadAllBytes(appInfoFilename)));
                        // The null-conditional chain yields null when the addExtend element or its
                        // typeFullname attribute is missing, and the blank check below then skips
                        // registration.
                        string notifyDecoderFullName = (doc.SelectSingleNode("appInfo/extends/addExtend[@key='notifyDecoder']") as XmlElement)?.Attributes["typeFullname"]?.Value;

                        if (!string.IsNullOrWhiteSpace(notifyDecoderFullName))
                        {
                            Type t = Global.GetAssemblyType(notifyDecoderFullName);
                            // A type name that Global.GetAssemblyType cannot resolve is skipped
                            // without logging.
                            if (t != null)
                            {
                                Global.Instance.Container.RegisterType(typeof(IDecoder), t, instKey);
                                IDecoder decoder = Global.Instance.Container.Resolve<IDecoder>(instKey);
                                Global.Instance.Container.Resolve<Radio>().AddDecoder(instKey, decoder);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private static void ErrorMessageBox(string message)
        {
            MessageBox.Show(message, "LabelCloud Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}

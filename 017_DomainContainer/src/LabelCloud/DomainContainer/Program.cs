/*
 * Entry point. It configures log4net, parses options, requires a domain number, stores it in
 * Global and ensures the machine has a registry serverId. Runtime 0 runs an interactive container
 * until "exit" is typed, optionally writing credentials from a user id and password first. Runtime
 * 1 runs as the Windows service, 2 validates and stores a credential and then installs and starts
 * the service, and 3 stops and uninstalls it. Credentials travel through the registry:
 * WriteContainerAuthInfo stores them under the domain's key, and AppPlugContainer reads them back
 * at login.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using log4net;
using log4net.Config;
using LabelCloud.Business.AppPlugs;
using LabelCloud.DomainContainer.WindowServices;
using Microsoft.Practices.Unity;
using Microsoft.Win32;

namespace LabelCloud.DomainContainer {
    class Program {
        /// <summary>
        /// Assigned in Main only after log4net is configured. The static helpers below log through
        /// it.
        /// </summary>
        private static ILog logger;

        static void Main(string[] args) {

            InitLog4net("Logger.config");
            logger = LogManager.GetLogger(typeof(Program));
            var option = new CommandLineOptions(args);
            // Without a domain number nothing else runs. The error is logged and the process exits
            // normally.
            if (string.IsNullOrEmpty(option.DomainNumber)) {
                logger.Error("参数：domain 不能为空");
                return;
            }
            Global.Instance["DomainNumber"] = option.DomainNumber;
            // Ensures the serverId registry value exists before any mode runs.
            InitServerMark();
            switch (option.Runtime) {
                case 0:
                   // The container is created first so the host's proxies and token id exist for
                   // AddDomainContainerInfo. RunAppPlugs then reads the credential it just wrote.
                   // Leaving the using block disposes the container, which unregisters it and
                   // stops the host.
                   using (var container = new AppPlugContainer()) {
                        if (!string.IsNullOrEmpty(option.UserId) && !string.IsNullOrEmpty(option.UserPwd)) {
                            // AddDomainContainerInfo logs errors instead of throwing. If it fails,
                            // RunAppPlugs uses whatever credential is already in the registry.
                            AddDomainContainerInfo(option.DomainNumber, option.UserId, option.UserPwd);
                        }
                        container.RunAppPlugs();
                        Console.Title = "DomainContainer (" + option.DomainNumber + ")";
                        string keyCode;
                        do {
                            Console.Write("#>");
                            keyCode = Console.ReadLine();
                        } while (!"exit".Equals(keyCode, StringComparison.CurrentCultureIgnoreCase));
                    }
                    break;
                case 1:
                    // The same domain-derived name that AddWindowServices registered with the
                    // "--runtime=1" argument, so the service control manager matches this process
                    // to that service.
                    var serviceName = Global.Instance.GetServiceName(option.DomainNumber);
                    ServiceBase.Run(new ServiceBase[] { new ServiceHost() { ServiceName = serviceName } });
                    break;
                case 2:
                    // Installing the service needs a credential, because the service itself has no
                    // user name or password to log in with.
                    if (string.IsNullOrEmpty(option.LoginContent)) {
                        logger.Error("注册windows服务时身份凭证不能为空");
                        throw new SelvirioException("注册windows服务时身份凭证不能为空");
                    }
                    // The container is created only to start the host, so the credential can be
                    // validated against the server. RunAppPlugs is not called, so no Passport is
                    // stored, and Dispose just stops the host.
                    using (new AppPlugContainer()) {
                        AddWindowServices(option.DomainNumber, option.LoginContent);
                    } 
                    break;
                case 3:
                    RemoveWindowServices(option.DomainNumber);
                    break;
            }
        }

        /// <summary>
        /// Logs in with the user's id and password and asks the server for an auth token bound to
        /// the domain. It then logs that session out and stores the token as the domain's container
        /// credential. Any failure is logged and not rethrown. The finally removes the temporary
        /// Passport whether or not the login succeeded.
        /// </summary>
        static void AddDomainContainerInfo(string domainNum, string userId, string userPwd) {
            try {
                var tokenId = Global.Instance.Properties.GetString("TokenId");
                var sessionManager = Global.Instance.Container.Resolve<ISessionManager>("ServerObj");
                var passport = sessionManager.Login(tokenId, userId, userPwd, "zh-CN");
                Global.Instance["Passport"] = passport;
                var loginContent = sessionManager.CreateAuthToken(tokenId,
                    new IgnoreCaseHashtable {{"DomainNumber", domainNum}, {"LoginMail", "services@" + domainNum + ".dc"}}, passport.Session.SessionId);
                // Logout comes only after the token is created, because creating it needs the live
                // session id.
                sessionManager.Logout(passport.Session.SessionId);
                WriteContainerAuthInfo(domainNum, loginContent);
            } catch (Exception e) {
                logger.Error(e);
            } finally {
                if (Global.Instance.Properties.ContainsKey("Passport"))
                    Global.Instance.Properties.Remove("Passport");
            }
        }

        /// <summary>
        /// Opens HKLM Software\Selvirio\LabelCloud for writing, creating it if absent. A new GUID
        /// is written as serverId only when the value is missing or empty, so the id stays the same
        /// across runs. Failing to create the key throws.
        /// </summary>
        static void InitServerMark() {
            var registerKey = "Software\\Selvirio\\LabelCloud";
            RegistryKey register = Registry.LocalMachine.OpenSubKey(registerKey, true);
            if (register == null) {
                register = Registry.LocalMachine.CreateSubKey(registerKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (register == null) {
                    logger.Error("无法操作系统注册表");
                    throw new SelvirioException("无法操作系统注册表");
                }
            }
            var value = register.GetValue("serverId") as String;
            if (string.IsNullOrEmpty(value))
                register.SetValue("serverId", Guid.NewGuid().ToString());
            register.Close();
        }

        /// <summary>
        /// The config file is resolved against Global.CurrentDirectory. When that differs from the
        /// base directory, it is appended to the domain's PRIVATE_BINPATH data unless already
        /// listed. For example, "bin;lib" with directory X becomes "bin;lib;X", and running again
        /// leaves it unchanged.
        /// </summary>
        static void InitLog4net(String logconfigFile) {
            var configFile = new FileInfo(Path.Combine(Global.CurrentDirectory, logconfigFile));
            if (!string.Equals(Global.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory)) {
                //添加程序集加载目录
                var binPath = AppDomain.CurrentDomain.GetData("PRIVATE_BINPATH");
                if (binPath == null) {
                    AppDomain.CurrentDomain.SetData("PRIVATE_BINPATH", Global.CurrentDirectory);
                } else {
                    var paths =
                        new System.Collections.Generic.List<string>(
                            binPath.ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                    if (!paths.Contains(Global.CurrentDirectory))
                        AppDomain.CurrentDomain.SetData("PRIVATE_BINPATH", string.Format("{0};{1}", binPath, Global.CurrentDirectory));
                }
            }
            Console.WriteLine("log4net configfile: " + configFile.FullName);
            XmlConfigurator.Configure(configFile);
            LogManager.GetCurrentLoggers();
        }

        /// <summary>
        /// The credential is validated and stored first, so a bad or mismatched credential throws
        /// before any service is installed. A new service is registered to run this program with
        /// "--runtime=1", and the code then pauses one second.
        /// </summary>
        static void AddWindowServices(string domainNum, string loginContent) {
            WriteContainerAuthInfo(domainNum, loginContent);
            string serviceName = Global.Instance.GetServiceName(domainNum);
            if (!IsServiceIsExisted(serviceName)) {
                var assembly = Assembly.LoadFile(Global.DomainContainer2Path);
                new ServiceUtils().RegisterService(serviceName, assembly, "--domain=" + domainNum + " --runtime=1");
                System.Threading.Thread.Sleep(1000);
            }

            var service = new ServiceController(serviceName);
            // A stopped service is started and polled every second while StartPending. Any other
            // state after that throws. Pending, running and paused services are left as they are.
            switch (service.Status) {
                case ServiceControllerStatus.Stopped:
                    service.Start();
                    service.Refresh();
                    while (service.Status == ServiceControllerStatus.StartPending) {
                        System.Threading.Thread.Sleep(1000);
                        service.Refresh();
                    }
                    if (service.Status != ServiceControllerStatus.Running) {
                        logger.Error("windows服务启动失败：" + serviceName);
                        throw new SelvirioException("windows服务启动失败：" + serviceName);
                    }
                    break;
                case ServiceControllerStatus.StartPending:
                case ServiceControllerStatus.StopPending:
                case ServiceControllerStatus.Running:
                case ServiceControllerStatus.ContinuePending:
                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The server must accept the token, and a null result is treated as expired. Its
        /// DomainNumber must equal domainNum by ordinal, case-sensitive comparison. The token is
        /// stored as UTF-8 bytes in the value "content", which AppPlugContainer.GetLoginContent
        /// decodes.
        /// </summary>
        static void WriteContainerAuthInfo(string domainNum, string loginContent) {
            var tokenId = Global.Instance.Properties.GetString("TokenId");
            var authInfo = Global.Instance.Container.Resolve<ISessionManager>("ServerObj").Validate(tokenId, loginContent);
            if (authInfo == null) {
                throw new SelvirioException("loginContent 已超时");
            }
            if (!domainNum.Equals(authInfo.GetString("DomainNumber"))) {
                throw new SelvirioException("所提供身份凭证与即将注册企业信息不一致" + domainNum);
            }

            string registerKey = "Software\\Selvirio\\LabelCloud\\" + domainNum;
            RegistryKey register = Registry.LocalMachine.OpenSubKey(registerKey, true);
            if (register == null) {
                register = Registry.LocalMachine.CreateSubKey(registerKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (register == null) {
                    logger.Error("无法操作系统注册表");
                    throw new SelvirioException("无法操作系统注册表");
                }
            }
            register.SetValue("content", Encoding.UTF8.GetBytes(loginContent));
            register.Close();
        }

        /// <summary>
        /// Does nothing if the service is not installed. A running service is stopped and awaited,
        /// then falls through to be uninstalled. In every other listed state it is uninstalled
        /// directly.
        /// </summary>
        static void RemoveWindowServices(string domainNum) {
            string serviceName = Global.Instance.GetServiceName(domainNum);
            if (!IsServiceIsExisted(serviceName))
                return;
            var service = new ServiceController(serviceName);
            switch (service.Status) {
                case ServiceControllerStatus.Running:
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                    goto case ServiceControllerStatus.Stopped;
                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StartPending:
                case ServiceControllerStatus.StopPending:
                case ServiceControllerStatus.ContinuePending:
                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    var assembly = Assembly.LoadFile(Global.DomainContainer2Path);
                    new ServiceUtils().UnRegisterService(serviceName, assembly);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        static bool IsServiceIsExisted(string serviceName) {
            // Exact, case-sensitive match against the names of the installed services.
            return ServiceController.GetServices().Any(service => service.ServiceName.Equals(serviceName));
        }
    }
}

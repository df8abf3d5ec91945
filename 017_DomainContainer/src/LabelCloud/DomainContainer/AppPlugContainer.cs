/*
 * Connects this process to the server as the container for one domain. The constructor starts the
 * host. RunAppPlugs then logs in with a credential read from the machine registry and stores the
 * passport and login content in Global. After that it registers the container under the machine
 * mark and client id, and starts services. Dispose undoes this in reverse order: it stops
 * services, unregisters the container and stops the host. RunAppPlugs needs a constructed
 * container, and Dispose only talks to the server if a Passport was stored.
 */
using System;
using System.Text;
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using log4net;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DomainContainer;
using Microsoft.Practices.Unity;
using Microsoft.Win32;

namespace LabelCloud.DomainContainer {
    class AppPlugContainer : IDisposable {
        private readonly ILog logger;
        private readonly string domainNum;
        /// <summary>
        /// Token id passed to Login. It is the same string DomainContainerHost stores as "TokenId".
        /// </summary>
        private const string token = "DomainContainer";
        private readonly IAppHost _iceApp;

        public AppPlugContainer() {
            logger = LogManager.GetLogger(GetType());
            domainNum = Global.Instance.Properties.GetString("DomainNumber");
            _iceApp = new DomainContainerHost();
            _iceApp.Start();
        }

        /// <summary>
        /// When no Passport was stored, for example because login failed, only the host is stopped.
        /// Otherwise services stop before the container is unregistered, the reverse of the order
        /// in RunAppPlugs.
        /// </summary>
        public void Dispose() {
            if (_iceApp == null)
                return;

            if (Global.Instance.ContainsKey("Passport")) {
                Global.Instance.Container.Resolve<IContainerControl>("ContainerObj").StopServices();
                var clientId = CurrPassport.Properties.GetString("ClientId");
                var filter = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
                var mark = Global.GetServerMark();
                // Without a machine mark there was nothing to register under, so unregistering is
                // skipped.
                if (!string.IsNullOrEmpty(mark)) {
                    filter.UnregisterContainer(domainNum, mark, clientId);
                }
            }

            _iceApp.Stop();
        }

        /// <summary>
        /// A failed login throws before anything is stored in Global. The Passport is stored before
        /// registration, so a later throw still leaves Dispose able to stop services and
        /// unregister.
        /// </summary>
        public void RunAppPlugs() {
            var loginContent = GetLoginContent();
            var passport = Global.Instance.Container.Resolve<ISessionManager>("ServerObj").Login(token, loginContent);
            if (passport == null) {
                throw new SelvirioException(domainNum + "登录失败，请重新登记");
            }
            Global.Instance["Passport"] = passport;
            Global.Instance["loginContext"] = loginContent;
            var filter = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            var mark = Global.GetServerMark();
            if (string.IsNullOrEmpty(mark)) {
                throw new SelvirioException("当前机器未被注册");
            }
            var clientId = passport.Properties.GetString("ClientId");
            filter.RegisterContainer(domainNum, mark, clientId);

            Global.Instance.Container.Resolve<IContainerControl>("ContainerObj").StartServices();
        }

        public Passport CurrPassport {
            get { return (Passport)Global.Instance["Passport"]; }
        }

        /// <summary>
        /// Reads the binary value "content" under HKLM Software\Selvirio\LabelCloud\&lt;domain&gt;,
        /// which Program writes as UTF-8 bytes. A missing key and a missing or empty value raise
        /// different messages.
        /// </summary>
        string GetLoginContent() {

            string registerKey = "Software\\Selvirio\\LabelCloud\\" + domainNum;
            RegistryKey register = Registry.LocalMachine.OpenSubKey(registerKey, false);
            if (register == null) {
                throw new SelvirioException(domainNum + "未在本机登记");
            }

            var value = register.GetValue("content") as byte[];

            if (value == null || value.Length == 0) {
                throw new SelvirioException(domainNum + "未在本机注册");
            }
            return Encoding.UTF8.GetString(value);
        }
    }
}

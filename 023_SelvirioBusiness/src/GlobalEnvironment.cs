/*
 * Supplies clients with server-side environment data: the server clock, web addresses read from
 * GlobalSetting, details of the desktop installer, and web addresses that carry an authentication
 * token for the calling user. The token-bearing addresses take a format string from settings and
 * copy six identity properties from the caller's passport. They then ask the session manager for a
 * "WebSite" token tied to that passport and format the token into the string. Installer details
 * are built once and then kept in a static field for the life of the process.
 */
using System;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    /// <summary>
    /// Class GlobalEnvironment.
    /// </summary>
    public class GlobalEnvironment : IGlobalEnvironment
    {
        /// <summary>
        /// The app client version information
        /// </summary>
        private static IgnoreCaseHashtable appClientVersionInfo = null;

        /// <summary>
        /// Gets the caller passport.
        /// </summary>
        /// <value>The caller passport.</value>
        private Selvirio.Authentication.Passport CallerPassport
        {
            get
            {
                // Reads the session of the request being served on the current thread, so this
                // works only inside a service call; every read repeats the lookup.
                Guid sessionId = (Guid)Communication.ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                // The session manager registered as "ServerObj" maps that session id to its
                // passport.
                return Common.Global.Instance.Container.Resolve<Authentication.ISessionManager>("ServerObj").GetPassport(sessionId);
            }
        }

        /// <summary>
        /// Gets the file service.
        /// </summary>
        /// <value>The file service.</value>
        private IFileServices FileService
        {
            get
            {
                return Common.Global.Instance.Container.Resolve<IFileServices>("ServerObj");
            }
        }

        /// <summary>
        /// 在服务端调用，返回服务端时间
        /// </summary>
        /// <returns>DateTime.</returns>
        public DateTime GetCurrentTime()
        {
            // Local time of the server machine, not UTC.
            return DateTime.Now;
        }

        /// <summary>
        /// 返回导入公司网址
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetImportDomainAddress()
        {
            // Returns the raw setting value, unformatted and without a token.
            return GlobalSetting.GetParamValue("LabelCloudWebAPI_ImportDomain");
        }

        //app版本升级
        /// <summary>
        /// Gets the app client version information.
        /// </summary>
        /// <returns>IgnoreCaseHashtable.</returns>
        public IgnoreCaseHashtable GetAppClientVersion()
        {
            // After the first call, the same table is returned, including its updateTime, until
            // the process restarts.
            if (appClientVersionInfo != null) return appClientVersionInfo;
            // Looks up the installer in the "LabelCloud_System" store under "publish/"; this file
            // name and the version string below must be kept in step.
            var fileInfo = FileService.GetFileInfo("LabelCloud_System", "publish/", "LabelCloudSetup-2.8.45-stable.exe");

            // When the file service has no entry for the installer, fixed size and hash values and
            // the current time are used instead.
            if (fileInfo == null || fileInfo.Count == 0)
            {
                fileInfo = new IgnoreCaseHashtable { { "fileSize", 103809024 }, { "hashCode", Guid.Empty }, { "modifyTime", DateTime.Now } };
            }
            // url joins the files-URL setting and the installer name with no separator, so the
            // setting must end with one; updateTime is the modify date formatted as yyyy-MM-dd.
            appClientVersionInfo = new IgnoreCaseHashtable
            {
                {"url", string.Format("{0}{1}", GlobalSetting.GetParamValue("LabelCloudWeb_FilesUrl"),"LabelCloudSetup-2.8.45-stable.exe")},
                {"version","2.8.45-stable"},
                {"fileSize",fileInfo["fileSize"]},
                {"hashCode",fileInfo["hashCode"]},
                {"updateTime",((DateTime)fileInfo.GetValue<DateTime>("modifyTime")).ToString("yyyy-MM-dd")}
            };
            ;
            return appClientVersionInfo;
        }

        /// <summary>
        /// 返回公司创建网址
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetWebRegDomainAddress()
        {
            return GlobalSetting.GetParamValue("LabelCloudWeb_RegDomain");
        }

        /// <summary>
        /// 返回找回密码网页地址
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetForgetPasswordAddress()
        {
            return GlobalSetting.GetParamValue("LabelCloudWeb_FgPwd");
        }

        /// <summary>
        /// 返回客服页地址
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetOnlineHelpAddress()
        {
            return GlobalSetting.GetParamValue("LabelCloudWeb_OnlineHelp");
        }
        /// <summary>
        /// 获取供应商认证支付地址
        /// </summary>
        /// <returns></returns>
        public string GetDepositAddress()
        {
            return GlobalSetting.GetParamValue("LabelCloudWeb_DepositUrl");
        }

        /// <summary>
        /// Gets the web part address.
        /// </summary>
        /// <param name="webSite">The web site.</param>
        /// <returns>System.String.</returns>
        public string GetWebPartAddress(string webSite)
        {
            // This is the public entry for any caller-supplied format string; GetWebPartUrl
            // inserts the token.
            return GetWebPartUrl(webSite);
        }

        /// <summary>
        /// Gets the web part URL.
        /// </summary>
        /// <param name="webSite">The web site.</param>
        /// <returns>System.String.</returns>
        private string GetWebPartUrl(string webSite)
        {
            var sessionManager = Common.Global.Instance.Container.Resolve<Authentication.ISessionManager>("ServerObj");
            // Only these six passport properties travel with the token.
            var passport = new IgnoreCaseHashtable()
            {
                {"DomainNumber", CallerPassport.Properties["DomainNumber"]},
                {"DomainName", CallerPassport.Properties["DomainName"]},
                {"LoginMail", CallerPassport.Properties["LoginMail"]},
                {"UserName", CallerPassport.Properties["UserName"]},
                {"IsMasterAdmin", CallerPassport.Properties["IsMasterAdmin"]},
                {"IsAdmin", CallerPassport.Properties["IsAdmin"]}
            };
            // The token is linked to the caller's passport id under the "WebSite" purpose.
            var token = sessionManager.CreateAuthToken("WebSite", passport, CallerPassport.PassportId);

            // webSite is a composite format string whose {0} placeholder receives the token;
            // literal braces in it must be doubled, or string.Format throws.
            return string.Format(webSite, token);
        }

        /// <summary>
        /// Gets the application store address.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetAppStoreAddress()
        {
            var webSite = GlobalSetting.GetParamValue("LabelCloudWeb_AppStoreUrl");
            // The app-store setting must contain a {0} placeholder for the token.
            return GetWebPartUrl(webSite);
        }

        /// <summary>
        /// Gets the application plug manager address.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetAppPlugManagerAddress()
        {
            // Builds the same token as GetWebPartUrl, written out inline.
            var sessionManager = Common.Global.Instance.Container.Resolve<Authentication.ISessionManager>("ServerObj");
            var webSite = GlobalSetting.GetParamValue("LabelCloudWeb_AppPlugMgrUrl");
            var passport = new IgnoreCaseHashtable()
            {
                {"DomainNumber", CallerPassport.Properties["DomainNumber"]},
                {"DomainName", CallerPassport.Properties["DomainName"]},
                {"LoginMail", CallerPassport.Properties["LoginMail"]},
                {"UserName", CallerPassport.Properties["UserName"]},
                {"IsMasterAdmin", CallerPassport.Properties["IsMasterAdmin"]},
                {"IsAdmin", CallerPassport.Properties["IsAdmin"]}
            };
            var token = sessionManager.CreateAuthToken("WebSite", passport, CallerPassport.PassportId);
            return string.Format(webSite, token);
        }

        /// <summary>
        /// Gets the module bill address.
        /// </summary>
        /// <param name="moduleKey">The module key.</param>
        /// <returns>System.String.</returns>
        public string GetModuleBillAddress(string moduleKey)
        {
            var sessionManager = Common.Global.Instance.Container.Resolve<Authentication.ISessionManager>("ServerObj");
            var webSite = GlobalSetting.GetParamValue("LabelCloudWeb_ModuleBillUrl");
            var passport = new IgnoreCaseHashtable()
            {
                {"DomainNumber", CallerPassport.Properties["DomainNumber"]},
                {"DomainName", CallerPassport.Properties["DomainName"]},
                {"LoginMail", CallerPassport.Properties["LoginMail"]},
                {"UserName", CallerPassport.Properties["UserName"]},
                {"IsMasterAdmin", CallerPassport.Properties["IsMasterAdmin"]},
                {"IsAdmin", CallerPassport.Properties["IsAdmin"]}
            };
            var token = sessionManager.CreateAuthToken("WebSite", passport, CallerPassport.PassportId);
            // The module-bill setting takes the token at {0} and moduleKey at {1}; a setting
            // without {1} simply leaves moduleKey out.
            return string.Format(webSite, token, moduleKey);
        }

    }

}

/*
 * Abstract base for token controllers that leaves the validation and passport overloads to
 * subclasses and gives them shared helpers. Initialize copies a settings hashtable into TokenInfo
 * and then calls OnInitialize, so members backed by TokenInfo, such as RsaPrivateKey, hold values
 * only after Initialize. The other helpers read the current thread's request context, check that a
 * domain lists a language, and scan the cache for a session that is already online. Each check
 * throws SelvirioException when it fails.
 */
namespace LabelCloud.Business.Authentication
{
    using log4net;

    using Selvirio.Authentication;
    using Selvirio.Business;
    using Selvirio.Business.DataModel;
    using Selvirio.Common;
    using Selvirio.Communication;
    using Selvirio.Data;

    using Microsoft.Practices.Unity;

    using System;
    using System.Data;
    using System.Text;

    public abstract class TokenControllerBase : ITokenController
    {
        /// <summary>
        /// Starts empty on each instance; only Initialize fills it.
        /// </summary>
        protected IgnoreCaseHashtable TokenInfo { get; } = new IgnoreCaseHashtable();

        public abstract IgnoreCaseHashtable Validate(string userId, string password, string languageCode);

        public abstract IgnoreCaseHashtable Validate(string tokenAuthInfo);

        public abstract IgnoreCaseHashtable CreatePassport(string userId, string password, string languageCode);

        public abstract IgnoreCaseHashtable CreatePassport(string tokenAuthInfo);

        public abstract string CreateTokenAuthInfo(IgnoreCaseHashtable args);
    
        protected ICacheAccess CacheAccess
        {
            get
            {
                // Resolved from the global container on every access, not cached.
                return Global.Instance.Container.Resolve<ICacheAccess>();
            }

        }

        protected byte[] RsaPrivateKey
        {
            get
            {
                // Read from TokenInfo under FRsaPrivateKey, so it depends on Initialize having
                // supplied that entry.
                return this.TokenInfo.GetValue<byte[]>("FRsaPrivateKey");
            }
        }

        /// <summary>
        /// 日志记录器
        /// </summary>
        protected ILog Logger
        {
            get
            {
                // Fetched from log4net on every access and named after the runtime type, so
                // subclasses log under their own type.
                return LogManager.GetLogger(this.GetType());
            }
        }

        /// <summary>
        /// 获取当前线程上下文
        /// </summary>
        protected IgnoreCaseHashtable CurrentContextInfo
        {
            get
            {
                // Throws instead of returning null, so code running outside a request thread fails
                // with a message saying which part was missing.
                var req = ServicePortal.GetCurrentThreadRequest();
                if (req == null)
                {
                    throw new SelvirioException("Request is Null");
                }

                if (req.ContextInfo == null)
                {
                    throw new SelvirioException("ContextInfo is Null");
                }

                return req.ContextInfo;
            }
        }

        /// <summary>
        /// 检测企业域是否支持对应的语言
        /// </summary>
        /// <param name="domainNumber">企业域的企业编号</param>
        /// <param name="lanuageCode">语言代码</param>
        protected void CheckDomainLanguageSuport(string domainNumber, string lanuageCode)
        {
            // Reads the domain's SuportLanuageDoc rows whose FKey equals the language code, with
            // int.MaxValue as the row limit; a null table or zero rows throws, and any match
            // returns normally.
            var domainDataAccess = Global.Instance.Container.Resolve<MongoAccessBase>();
            var dataTable = domainDataAccess.GetTableBySchema(domainNumber, 
                                                              "SuportLanuageDoc",
                                                              LanguageDoc.GetSuportListDocSchema(),
                                                              new IgnoreCaseHashtable
                                                                  {
                                                                      { "FKey", lanuageCode }
                                                                  },
                                                              int.MaxValue);

            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                throw new SelvirioException("当前企业域不支持所选语言，请重新选择！");
            }
        }

        /// <summary>
        /// 检测会话是否己经在线
        /// </summary>
        /// <param name="tokinId">TokinId</param>
        /// <param name="domainNumber">企业域的企业编号</param>
        /// <param name="userId">账号</param>
        protected void CheckSessionIsOnline(string tokinId, string domainNumber, string userId)
        {
            // Each domain list is cached under "domain:" plus the domain number, and each item's
            // session hashtable under "client:" plus the item; for domain D1 and item c7 the
            // lookups are domain:D1 and client:c7.
            var domainQueueKey = "domain:" + domainNumber;
            foreach (var key in this.CacheAccess.GetList(domainQueueKey))
            {
                var sessionQueueKey = "client:" + key;
                var iht = this.CacheAccess.GetHashtable(sessionQueueKey);
                var dmn = iht.GetString(Constant.Passport.DomainNumber);
                // An empty session, or one whose DomainNumber differs under an ordinal,
                // case-sensitive comparison, is treated as stale and removed from the domain list
                // while the scan goes on; a non-empty session requires domainNumber to be
                // non-null.
                if ((iht.Count == 0) || !domainNumber.Equals(dmn))
                {
                    this.CacheAccess.RemoveListItem(domainQueueKey, key);
                }
                else
                {
                    // A session matches only when TokenId is equal exactly and LoginMail equals
                    // userId ignoring case under the current culture, such as Admin and admin; the
                    // first match throws the account-online code and ends the scan.
                    if (tokinId.Equals(iht.GetString(Constant.Passport.TokenID)) &&
                        userId.Equals(iht.GetString(Constant.Passport.LoginMail), StringComparison.CurrentCultureIgnoreCase))
                    {
                        throw new SelvirioException(Constants.ErrCode_AccountIsOnline, key + "#" + key);
                    }
                }
            }
        }

        public void Initialize(IgnoreCaseHashtable tokenInfo)
        {
            // CopyFrom runs before OnInitialize, so the hook can already read TokenInfo.
            this.TokenInfo.CopyFrom(tokenInfo);
            this.OnInitialize();
        }

        /// <summary>
        /// Empty hook; an override needs no base call.
        /// </summary>
        protected virtual void OnInitialize()
        {

        }
    }
}

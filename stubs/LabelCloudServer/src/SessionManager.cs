// Stand-in for the LabelCloud server's sign-in (Selvirio ISessionManager): users are rows of t_users (a wrong
// password is refused), sessions live in this process, and the long-lived tokens a signed-in user makes for
// an app (the domain container's) are rows of t_tokens holding the authorisation they stand for. A user's RSA key
// (t_rsakeys, IDomainService.GetRsaPrivateKey) encodes the password the client remembers; an account whose client
// is online is refused as 003's TokenControllerBase refuses it, until the client signs in as "<mail>#<client>".
// A sign-in gives the user's domain its shared desktop components' folder (Domains/<d>/Plugins/Common/Desktop/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Cryptography;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using Constant = LabelCloud.Business.Constant;

namespace LabelCloud.Server
{
    public class SessionManager : ISessionManager
    {
        private readonly ServerData data;
        private readonly Dictionary<Guid, Passport> sessions = new Dictionary<Guid, Passport>();

        public SessionManager(ServerData data)
        {
            this.data = data;
        }

        public Passport Login(string tokenId, string userId, string password, string langCode)
        {
            var kickedOut = userId.Contains("#");
            userId = userId.Split('#')[0];
            var user = data.Db.ExecuteDbRecord("select FUserId, FDomainNumber, FUserName, FPassword, FIsAdmin, " +
                "(select FName from t_domains where FNumber = t_users.FDomainNumber) as FDomainName from t_users where FUserId = @user",
                new IgnoreCaseHashtable { { "@user", userId } });
            if (user == null || !string.Equals(user.GetString("FPassword"), password, StringComparison.Ordinal))
                throw new SelvirioException(Global.GetLangAtServer("Global_Service_DomainLoginPasswordError"));
            if (!kickedOut)
                CheckSessionIsOnline(tokenId, userId);
            Directory.CreateDirectory(Path.Combine(Global.CurrentDirectory, "Domains", user.GetString("FDomainNumber"), "Plugins", "Common", "Desktop"));
            return Open(tokenId, new IgnoreCaseHashtable
            {
                { Constant.Passport.DomainNumber, user.GetString("FDomainNumber") },
                { Constant.Passport.DomainName, user.GetString("FDomainName") },
                { Constant.Passport.LoginMail, user.GetString("FUserId") },
                { Constant.Passport.UserName, user.GetString("FUserName") },
                { Constant.Passport.IsAdmin, Convert.ToInt32(user["FIsAdmin"]) != 0 },
                { Constant.Passport.Language, langCode },
                { Constant.Passport.PasswordRsaValue, RsaVerifyHelper.Encode(RsaKey(user.GetString("FUserId")), password) }
            });
        }

        /// <summary>The user's RSA key, made at its first sign-in.</summary>
        private byte[] RsaKey(string userId)
        {
            var key = Global.Instance.Container.Resolve<IDomainService>("ServerObj").GetRsaPrivateKey(userId);
            if (key == null)
                data.Db.ExecuteNonQuery("insert into t_rsakeys (FUserId, FKey) values (@user, @key)",
                    new IgnoreCaseHashtable { { "@user", userId }, { "@key", key = new RSACryptoServiceProvider().ExportCspBlob(true) } });
            return key;
        }

        /// <summary>
        /// A session of the account under the same token whose client the hub still holds ("client:&lt;id&gt;" in the cache)
        /// is online: the answer names that client twice, "&lt;client&gt;#&lt;client&gt;", for LoginWindow's notice 101 to it.
        /// </summary>
        private void CheckSessionIsOnline(string tokenId, string userId)
        {
            var cache = Global.Instance.Container.Resolve<ICacheAccess>();
            lock (sessions)
                foreach (var properties in sessions.Values.Select(p => p.Properties))
                {
                    var clientId = properties.GetString(Constant.Passport.ClientID);
                    if (clientId != null && tokenId == properties.GetString(Constant.Passport.TokenID)
                        && userId.Equals(properties.GetString(Constant.Passport.LoginMail), StringComparison.OrdinalIgnoreCase)
                        && cache.GetHashtable("client:" + clientId).Count > 0)
                        throw new SelvirioException(Constants.ErrCode_AccountIsOnline, clientId + "#" + clientId);
                }
        }

        public Passport Login(string tokenId, string loginContent)
        {
            var authInfo = Validate(tokenId, loginContent);
            return authInfo == null ? null : Open(tokenId, authInfo);
        }

        private Passport Open(string tokenId, IgnoreCaseHashtable properties)
        {
            var passport = new Passport();
            passport.Properties.CopyFrom(properties);
            passport.Properties[Constant.Passport.TokenID] = tokenId;
            passport.Properties[Constant.Passport.ClientIP] = ServicePortal.GetCurrentThreadRequest()?.ContextInfo.GetString("ClientIP");
            passport.Properties[Constant.Passport.ClientID] = ((HubCenter)Global.Instance.Container.Resolve<ByteServicePortal>()).CurrentClientId();
            lock (sessions)
                sessions[passport.Session.SessionId] = passport;
            return passport;
        }

        public void Logout(Guid sessionId)
        {
            lock (sessions)
                sessions.Remove(sessionId);
        }

        public bool IsLogined(Guid sessionId)
        {
            return GetPassport(sessionId) != null;
        }

        public Passport GetPassport(Guid sessionId)
        {
            lock (sessions)
                return sessions.TryGetValue(sessionId, out var passport) ? passport : null;
        }

        /// <summary>A signed-in user makes a token for its own domain only.</summary>
        public string CreateAuthToken(string appName, IgnoreCaseHashtable authInfo, Guid sessionId)
        {
            var domainNumber = GetPassport(sessionId)?.Properties.GetString(Constant.Passport.DomainNumber);
            if (domainNumber == null)
                throw new SelvirioException("会话已失效，请重新登录");
            if (!domainNumber.Equals(authInfo.GetString(Constant.Passport.DomainNumber)))
                throw new SelvirioException("不能为其他企业域 " + authInfo.GetString(Constant.Passport.DomainNumber) + " 创建凭证");
            var token = Guid.NewGuid().ToString("N");
            data.Db.ExecuteNonQuery("insert into t_tokens (FToken, FAppName, FAuthInfo) values (@token, @app, @info)",
                new IgnoreCaseHashtable { { "@token", token }, { "@app", appName }, { "@info", ServerData.ToJson(authInfo) } });
            return token;
        }

        public IgnoreCaseHashtable Validate(string tokenId, string loginContent)
        {
            var info = data.Db.ExecuteScalar("select FAuthInfo from t_tokens where FToken = @token and FAppName = @app",
                new IgnoreCaseHashtable { { "@token", loginContent }, { "@app", tokenId } }) as string;
            return info == null ? null : ServerData.FromJson(info);
        }
    }
}

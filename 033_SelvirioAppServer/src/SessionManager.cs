using System;
using System.Collections.Generic;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.AppServer
{
    /// <summary>
    /// The application server's sessions: a client's user must exist in the business database
    /// (T_User, for the ERP account it signs in to) and sign in to that ERP account (IMiddleAdapter.LoginSystem,
    /// which the ERP adapter server checks); the licence rules are SessionManagerBase's.
    /// </summary>
    public class SessionManager : SessionManagerBase
    {
        private readonly IContainerAdapter containerAdapter;

        public SessionManager(IContainerAdapter containerAdapter)
        {
            this.containerAdapter = containerAdapter;
        }

        /// <summary>
        /// The business database: the container's unnamed ISingleDbAccess, as SelvirioService reads it.
        /// </summary>
        protected ISingleDbAccess DbSelvirio
        {
            get
            {
                return this.containerAdapter.Resolve<ISingleDbAccess>();
            }
        }

        protected override Passport CreatePassport(AuthenticationInfo authenticationInfo)
        {
            IgnoreCaseHashtable user;
            if (authenticationInfo is SelvirioAuthInfo)
            {
                var authInfo = (SelvirioAuthInfo)authenticationInfo;
                user = this.DbSelvirio.ExecuteDbRecord(@"Select t1.FRowID From T_User t1
     Inner Join T_ErpInstance t2 On t2.FRowID = t1.FInstanceID
Where t1.FName = @UserName And t2.FNumber = @AcctNumber",
                    new IgnoreCaseHashtable { { "@UserName", authInfo.UserId }, { "@AcctNumber", authInfo.ErpAccountNumber } });
                if (user == null || user.Count <= 0)
                {
                    throw new FuriousException("Invalid user '{0}' of ERP account '{1}'", authInfo.UserId, authInfo.ErpAccountNumber);
                }
                var middleAdapter = this.containerAdapter.Resolve<IMiddleAdapter>();
                Passport passport = middleAdapter.LoginSystem(authInfo, new Session());
                // The account's database under its number, which the client's screens reach by that name (030 LoginForm).
                middleAdapter.InitializeAccountDbAccess(authInfo.ErpAccountNumber);
                return passport;
            }
            else if (authenticationInfo is DevAuthInfo)
            {
                var devAuthInfo = (DevAuthInfo)authenticationInfo;
                user = this.DbSelvirio.ExecuteDbRecord(@"Select FRowID From T_User Where FName = @UserName",
                    new IgnoreCaseHashtable { { "@UserName", devAuthInfo.UserName } });
                if (user == null || user.Count <= 0)
                {
                    throw new FuriousException("Invalid user '{0}'", devAuthInfo.UserName);
                }
            }
            else
            {
                throw new FuriousException("Invalid AuthenticationInfo Type:{0}", authenticationInfo == null ? null : authenticationInfo.GetType());
            }

            return new Passport(new Session(), authenticationInfo);
        }

        public override Dictionary<Guid, Passport> GetAllPassport()
        {
            lock (this.LockPassports)
            {
                return new Dictionary<Guid, Passport>(this.Passports);
            }
        }
    }
}

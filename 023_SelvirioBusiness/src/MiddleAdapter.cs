/*
 * Stands between callers and the ERP adapter resolved from a Unity container: it lists ERP
 * accounts, logs users in to an account, and builds database access objects per account. The ERP
 * adapter, the "MsSql" base access and the logger are each resolved on first use under a lock on
 * this object. InitializeAccountDbAccess must run for an account before anything resolves that
 * account's named access objects, because it is what registers them.
 */
using System;
using System.Collections.Generic;
using Furious;
using Furious.Common;
using Furious.Authentication;
using Furious.Data;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class MiddleAdapter:  IMiddleAdapter
    {
        private IDbAccess dbAccess;
        private readonly IUnityContainer container;

        private IErpAdapter adapter;

        private ILog logger;
        /// <summary>
        /// Resolved on first read and reused afterwards; the second null check inside the lock
        /// keeps two threads from both resolving it.
        /// </summary>
        protected IErpAdapter Adapter
        {
            get
            {
                if (adapter == null)
                {
                    lock (this)
                    {
                        if (adapter == null)
                        {
                            adapter = container.Resolve<IErpAdapter>();
                        }
                    }
                }

                return adapter;
            }
        }

        /// <summary>
        /// Account numbers whose access objects are already built and registered, so
        /// InitializeAccountDbAccess does its work once per account.
        /// </summary>
        private readonly IgnoreCaseDictionary<ISingleDbAccess> dbAccessCollection = new IgnoreCaseDictionary<ISingleDbAccess>();

        public MiddleAdapter(IUnityContainer container)
        {
            this.container = container;
        }

        protected IUnityContainer Container { get { return container; } }
        #region IMiddleAdapter 成员

        public IDbAccess DbAccess
        {
            get
            {
                if (dbAccess == null)
                {
                    lock (this)
                    {
                        if (dbAccess == null)
                        {
                            // Resolves the registration named "MsSql"; every per-account access
                            // object built below wraps this same instance.
                            dbAccess = container.Resolve<IDbAccess>("MsSql");
                        }
                    }
                }

                return dbAccess;
            }
        }

        public void InitializeAccountDbAccess(string accountNumber)
        {

            // Returns early, without locking or calling the ERP adapter, when the account is
            // already set up.
            if (dbAccessCollection.ContainsKey(accountNumber))
            {
                return ;
            }

            try
            {
                // The account list is fetched through the adapter on every call and indexed by
                // AccountId, to confirm that the number is one the ERP adapter offers.
                IList<ErpAccountInfo> erpAccounts = Adapter.GetAvailableAccounts();

                IgnoreCaseDictionary<ErpAccountInfo> erpAccountCollection = new IgnoreCaseDictionary<ErpAccountInfo>();

                foreach (ErpAccountInfo erpAccount in erpAccounts)
                {
                    erpAccountCollection.Add(erpAccount.AccountId, erpAccount);
                }

                if (!erpAccountCollection.ContainsKey(accountNumber))
                {
                    throw new FuriousException("Invalid Erp AcctNumber:{0}", accountNumber);
                }


                lock (this)
                {
                    // Checked again under the lock, because another thread may have registered the
                    // account between the first check and this point.
                    if (dbAccessCollection.ContainsKey(accountNumber))
                    {
                        return;
                    }

                    ErpAccountInfo accountInfo = erpAccountCollection[accountNumber];

                    // Pairs the account's own connection string with the shared base access. The
                    // smart access wraps it, and both are registered with the account number as
                    // their name so they can be resolved per account.
                    ISingleDbAccess access = new SingleDbAccess(accountInfo.ConnectionString, DbAccess);

                    ISmartDbAccess smartDbAccess = new SmartDbAccess(access);
                    container.RegisterInstance(accountNumber, smartDbAccess);
                    Container.RegisterInstance(accountNumber, access);

                    dbAccessCollection.Add(accountNumber, access);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        public IList<ErpAccountInfo> GetAvailableErpAccounts()
        {
            return Adapter.GetAvailableAccounts();
        }

        public IList<ErpAccountInfo> GetAllErpAccountsInSystem()
        {
            return Adapter.GetAllErpAccountsInSystem();
        }

        protected ILog Logger
        {
            get
            {
                if (logger == null)
                {
                    lock (this)
                    {
                        if (logger == null)
                        {
                            // Uses the runtime type, so a subclass logs under its own name.
                            logger = LogManager.GetLogger(this.GetType());
                        }
                    }
                }

                return logger;
            }
        }

        public Passport LoginSystem(SelvirioAuthInfo authInfo, Session session)
        {
            try
            {
                IList<ErpAccountInfo> erpAccounts = Adapter.GetAvailableAccounts();

                IgnoreCaseDictionary<ErpAccountInfo> erpAccountCollection = new IgnoreCaseDictionary<ErpAccountInfo>();

                foreach (ErpAccountInfo erpAccount in erpAccounts)
                {
                    erpAccountCollection.Add(erpAccount.AccountId, erpAccount);
                }

                if (!erpAccountCollection.ContainsKey(authInfo.ErpAccountNumber))
                {
                    throw new FuriousException("Invalid Erp AcctNumber:{0}", authInfo.ErpAccountNumber);
                }

                ErpAccountInfo accountInfo = erpAccountCollection[authInfo.ErpAccountNumber];

                // The account name supplied by the caller overwrites the one returned by the ERP
                // adapter before the auth info is rebuilt.
                accountInfo.AccountName = authInfo.ErpAccountName;

                // Replaces the incoming auth info with a new one built from the account.
                // Properties on the caller's object are not carried over; the user id and password
                // are.
                authInfo = CreateAuthInfo(accountInfo, authInfo.UserId, authInfo.Password);

                // The ERP adapter's login result is stored under "LoginReturnCode" in the new auth
                // info, which travels inside the returned passport.
                authInfo.Properties["LoginReturnCode"] = Adapter.LoginSystem(authInfo);

                Passport passport = new Passport(session, authInfo);

                return passport;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        public SelvirioAuthInfo CreateAuthInfo(ErpAccountInfo accountInfo, string userName, string password)
        {
            // The user name fills both UserId and UserName.
            return new SelvirioAuthInfo
            {
                ErpAccountName = accountInfo.AccountName,
                ErpAccountNumber = accountInfo.AccountId,
                ErpConnectParam = accountInfo.ErpConnectParam,
                UserId = userName,
                Password = password,
                UserName = userName
            };
        }

        #endregion
    }
}

/*
 * Middle-tier account and login contract. It prepares an account's database access, lists ERP
 * accounts, builds a SelvirioAuthInfo from an account and credentials, and logs in against a
 * Session.
 */
using System.Collections.Generic;
using Furious.Data;
using Furious.Common;
using Furious.Authentication;

namespace Selvirio.Business
{
    public interface IMiddleAdapter
    {
        void InitializeAccountDbAccess(string accountNumber);

        IList<ErpAccountInfo> GetAvailableErpAccounts();

        IList<ErpAccountInfo> GetAllErpAccountsInSystem();

        /// <summary>
        /// Unlike IErpAdapter.LoginSystem, this returns a Passport and also takes a Session.
        /// </summary>
        Passport LoginSystem(SelvirioAuthInfo authInfo, Session session);

        SelvirioAuthInfo CreateAuthInfo(ErpAccountInfo accountInfo, string userName, string password);
    }
}

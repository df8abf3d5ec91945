using Furious;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.ErpService
{
    /// <summary>
    /// The ERP adapter the server registers (Core.config): PreErpAdapterPlugin's account lists, and the sign-in,
    /// which the ERP's login component checks against the users the account holds.
    /// </summary>
    public class ErpAdapterPlugin : PreErpAdapterPlugin
    {
        /// <summary>
        /// Refuses a user the account does not hold or a wrong password; otherwise returns the login component's answer.
        /// </summary>
        public override object LoginSystem(SelvirioAuthInfo authInfo)
        {
            object objLogin = ComUtils.GetComInstance("KDLogin.clsLogin");
            object result = ComUtils.ComMethodInvoke(objLogin, "Login", authInfo.ErpAccountNumber, authInfo.UserId, authInfo.Password);
            if (!true.Equals(result))
            {
                throw new FuriousException("Invalid user name or password of ERP account '{0}'", authInfo.ErpAccountNumber);
            }
            return result;
        }
    }
}

/*
 * Extends the token session timer so that, after a successful re-login, the container registers
 * itself again with the server. It uses this machine's mark and the domain number and client id
 * carried by the new passport.
 */
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using Microsoft.Practices.Unity;

namespace LabelCloud.DomainContainer {
    public class ContainerSessionTimer : TokenSessionTimer {

        /// <summary>
        /// Base handling runs first. A missing machine mark throws afterwards, so registration is
        /// skipped but the base re-login has already taken effect.
        /// </summary>
        protected override void ReloginSuccess(Passport passport) {
            base.ReloginSuccess(passport);
            var mark = Global.GetServerMark();
            if (string.IsNullOrEmpty(mark)) {
                throw new SelvirioException("当前机器未被注册");
            }
            var filter = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            var domainNum = passport.Properties.GetString("DomainNumber");
            var clientId = passport.Properties.GetString("ClientId");
            filter.RegisterContainer(domainNum, mark, clientId);
        }
    }
}

/*
 * Gives data providers a back-reference to their owning LabelControllerBase, a logger named after
 * the runtime subclass, and the caller's Passport. The Passport is looked up again on every access
 * from the session id of the current request.
 */
using System;
using log4net;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public abstract class DataProviderBase
    {
        public LabelControllerBase OwnerController { get; internal set; }
        protected ILog Logger => LogManager.GetLogger(GetType());

        protected  Passport CallerPassport
        {
            get
            {
                var sessionId = (Guid) ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                return Global.Instance.Container.Resolve<ISessionManager>("ServerObj").GetPassport(sessionId);
            }
        }
    }
}

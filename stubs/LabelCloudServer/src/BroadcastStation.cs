// Stand-in for the LabelCloud server's notice sender (IBroadcastStation): a notice goes one way through the hub
// to the client's INotifyService (its Radio hands it to the client's decoders).
using System;
using System.Collections.Generic;
using LabelCloud.Business.Messages;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Microsoft.Practices.Unity;

namespace LabelCloud.Server
{
    public class BroadcastStation : IBroadcastStation
    {
        public void CaseByClient(string clientId, IgnoreCaseHashtable noitice)
        {
            new IceProxyFactory(Global.Instance.Container.Resolve<ByteServicePortal>()).ForwardOneway<INotifyService>(clientId).Notify(noitice);
        }

        public void CastByDomain(string domainNumber, IgnoreCaseHashtable notice) { throw new NotSupportedException(); }
        public void CastByDomains(IList<string> domainNumbers, IgnoreCaseHashtable notice) { throw new NotSupportedException(); }
        public void CaseByUser(string loginMail, IgnoreCaseHashtable noitice) { throw new NotSupportedException(); }
        public void CaseByUsers(string domainNumber, IList<string> loginMails, IgnoreCaseHashtable noitice) { throw new NotSupportedException(); }
    }
}

/*
 * Extension on Global that returns the IDomainLogService registered as "ServerObj" in the shared
 * container; the global argument itself is never read.
 */
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public static class DomainLogExtendGlobal
    {
        public static IDomainLogService GetLoger(this Global global)
        {
            return Global.Instance.Container.Resolve<IDomainLogService>("ServerObj");
        }
    }
}

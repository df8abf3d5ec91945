/*
 * Client-side IK3Business whose three methods pass the auth info and rows unchanged to a proxy
 * from the global container; only UpdatePyhscial has a result, the string the server returns.
 */
using System.Collections.Generic;
using Furious.Common;
using Furious.Proxys;
using Selvirio.Business;

namespace Selvirio.K3ErpBusiness.Proxy
{
    /// <summary>
    /// 客户端的 IK3Business: 每个调用都交给服务端(经 RemoteInvoke.Current 或 Global 容器中的 IServicePortal)
    /// </summary>
    public class K3Business : IK3Business
    {
        private static IK3Business Remote
        {
            // A new ProxyFactory and proxy are built each time this property is read, so no proxy
            // is kept between calls.
            get { return new ProxyFactory(null, Global.Instance.ContainerAdapter).ResolveProxy<IK3Business>(); }
        }

        public void CreateOrUpdatePackage(SelvirioAuthInfo authInfo, IgnoreCaseHashtable packageRow,
            IList<IgnoreCaseHashtable> entryRows)
        {
            // The caller's row objects are handed on as given, with no checks on this side.
            Remote.CreateOrUpdatePackage(authInfo, packageRow, entryRows);
        }

        public string UpdatePyhscial(SelvirioAuthInfo authInfo, IgnoreCaseHashtable pyhscialRow,
            IList<IgnoreCaseHashtable> entryRows)
        {
            return Remote.UpdatePyhscial(authInfo, pyhscialRow, entryRows);
        }

        public void UpdateContainerBarcode(SelvirioAuthInfo authInfo, IgnoreCaseHashtable barcodeRow)
        {
            Remote.UpdateContainerBarcode(authInfo, barcodeRow);
        }
    }
}

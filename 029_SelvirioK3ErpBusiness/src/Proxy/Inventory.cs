/*
 * Client-side IInventory whose two methods pass their arguments unchanged to a proxy from the
 * global container and return whatever the server gives back.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Furious.Proxys;

namespace Selvirio.K3ErpBusiness.Proxy
{
    /// <summary>
    /// 客户端的 IInventory: 每个调用都交给服务端(经 RemoteInvoke.Current 或 Global 容器中的 IServicePortal)
    /// </summary>
    public class Inventory : IInventory
    {
        private static IInventory Remote
        {
            // A new ProxyFactory and proxy are built each time this property is read, so no proxy
            // is kept between calls.
            get { return new ProxyFactory(null, Global.Instance.ContainerAdapter).ResolveProxy<IInventory>(); }
        }

        public IList<IgnoreCaseHashtable> GetInvalidInventoryPlan(string accountNumber)
        {
            return Remote.GetInvalidInventoryPlan(accountNumber);
        }

        public IList<InventoryInfo> DownloadInventorys(string accountNumber, Guid[] inventoryIds)
        {
            return Remote.DownloadInventorys(accountNumber, inventoryIds);
        }
    }
}

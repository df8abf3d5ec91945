// Written for the build from its callers: the inventory client's IProxyFactory (Inventory.config). Its forms reach
// DbSelvirio through it (SelvirioForm: ProxyFactory.ResolveProxy<ISingleDbAccess>()), and DownLoadForm uses that as the
// local database (OfflineData.db, which ApplicationRun registers as ISingleDbAccess): it opens a connection and a
// transaction on it and writes T_FaInventory*. So the services are the ones the client's container holds.
using System;
using Furious;
using Furious.Proxys;

namespace Selvirio.Inventory
{
	public class LocalProxyFactory : ProxyFactory
	{
		private readonly IContainerAdapter containerAdapter;

		public LocalProxyFactory(IContainerAdapter containerAdapter) : base(null, containerAdapter)
		{
			this.containerAdapter = containerAdapter;
		}

		public override object ResolveProxy(Type t, string serviceKey)
		{
			return string.IsNullOrEmpty(serviceKey) ? containerAdapter.Resolve(t) : containerAdapter.Resolve(t, serviceKey);
		}
	}
}

// Written for the build from its callers: the inventory client's IProxyFactory (Inventory.config). Its forms reach
// DbSelvirio through it (SelvirioForm: ProxyFactory.ResolveProxy<ISingleDbAccess>()), and DownLoadForm uses that as the
// local database (OfflineData.db, which ApplicationRun registers as ISingleDbAccess): it opens a connection and a
// transaction on it and writes T_FaInventory*. So the services are the ones the client's container holds.
using System;
using Furious;
using Furious.Proxys;

namespace Selvirio.Inventory
{
	public class LocalProxyFactory : IProxyFactory
	{
		private readonly IContainerAdapter containerAdapter;

		public LocalProxyFactory(IContainerAdapter containerAdapter)
		{
			this.containerAdapter = containerAdapter;
		}

		public object ResolveProxy(Type t, string serviceKey)
		{
			return string.IsNullOrEmpty(serviceKey) ? containerAdapter.Resolve(t) : containerAdapter.Resolve(t, serviceKey);
		}

		public object ResolveProxy(Type t)
		{
			return ResolveProxy(t, null);
		}

		public T ResolveProxy<T>(string serviceKey)
		{
			return (T)ResolveProxy(typeof(T), serviceKey);
		}

		public T ResolveProxy<T>()
		{
			return (T)ResolveProxy(typeof(T), null);
		}
	}
}

/*
 * Resolves proxy objects by Type or generic parameter, optionally selected by a service key.
 */
using System;

namespace Furious.Proxys
{
	public interface IProxyFactory
	{
		object ResolveProxy(Type t,string serviceKey);
        object ResolveProxy(Type t);
        T ResolveProxy<T>(string serviceKey);
        T ResolveProxy<T>();
	}
}

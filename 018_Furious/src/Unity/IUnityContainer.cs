/*
 * Declares the container contract that UnityContainer in this document implements: register ready
 * objects or type mappings, either unnamed or under a name, then resolve them one at a time or all
 * together. Each Register method returns the container, so calls can be chained.
 */
using System; 
using System.Collections.Generic;

namespace Furious.Unity
{
	public interface IUnityContainer : IDisposable
	{

		TypeAliasCollection TypeAliases {  get;  }

		IUnityContainer RegisterInstance(Type t, string name, object instance);
		IUnityContainer RegisterInstance(Type t, object instance);

		IUnityContainer RegisterInstance<TInterface>(string name, TInterface instance);
		IUnityContainer RegisterInstance<TInterface>(TInterface instance);

		IUnityContainer RegisterType(Type TInterface, Type TMapType, LifetimePolicy lifetime, string name);
		IUnityContainer RegisterType(Type TInterface, Type TMapType, LifetimePolicy lifetime);
		IUnityContainer RegisterType(Type TInterface, Type TMapType);
		IUnityContainer RegisterType(Type TMapType, LifetimePolicy lifetime, string name);
		IUnityContainer RegisterType(Type TMapType, LifetimePolicy lifetime);
		IUnityContainer RegisterType(Type TMapType);

		IUnityContainer RegisterType<TInterface, TMapType>(LifetimePolicy lifetime, string name);
		IUnityContainer RegisterType<TInterface, TMapType>(LifetimePolicy lifetime);
		IUnityContainer RegisterType<TInterface, TMapType>();
		IUnityContainer RegisterType<TMapType>(LifetimePolicy lifetime, string name);
		IUnityContainer RegisterType<TMapType>(LifetimePolicy lifetime);
		IUnityContainer RegisterType<TMapType>();

		IUnityContainer RegisterType(string name, UnityType unityType);
		IUnityContainer RegisterType(UnityType unityType);

		/// <summary>
		/// In the implementation, named and unnamed registrations live in separate stores, so the
		/// unnamed overload does not find something registered only under a name.
		/// </summary>
		object Resolve(Type t, string name);
		object Resolve(Type t);
		T Resolve<T>(string name);
		T Resolve<T>();

		/// <summary>
		/// The implementation returns only named type registrations.
		/// </summary>
		IEnumerable<object> ResolveAll(Type t);
		IEnumerable<T> ResolveAll<T>();
	}
}

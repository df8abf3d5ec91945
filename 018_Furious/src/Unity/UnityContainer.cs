/*
 * Keeps four registries (unnamed and named ready objects, unnamed and named type mappings) and
 * builds objects from them by reflection. Register calls fill these maps and throw on a duplicate
 * key; registering an instance may first swap it for a proxy. Resolve looks first among ready
 * objects, then builds from a type mapping. It fills the constructor from settings or by
 * recursively resolving each parameter, then sets configured properties. Objects built under the
 * singleton policy are stored back into the ready-object maps, so later resolves return them.
 * Dispose disposes stored objects and empties both object maps, while the type maps stay.
 */
using System; 
using System.Globalization; 
using System.Collections.Generic;

namespace Furious.Unity
{
	public class UnityContainer : IUnityContainer
	{
		readonly TypeAliasCollection typealiases = new TypeAliasCollection();

		public TypeAliasCollection TypeAliases {
			get { return typealiases; }
		}

		/// <summary>
		/// Unnamed registrations are keyed by the requested type; Resolve(Type) checks
		/// anonymousInstances before anonymousTypes, and singleton builds are added to
		/// anonymousInstances.
		/// </summary>
		readonly Dictionary<Type, UnityType> anonymousTypes = new Dictionary<Type, UnityType>();
		readonly Dictionary<Type, object> anonymousInstances = new Dictionary<Type, object>();

		
		#region RegisterInstance
		
		/// <summary>
		/// Also receives named singleton objects on their first Resolve(Type, string), so a name
		/// registered both as an instance and as a type resolves to the instance.
		/// </summary>
		readonly Dictionary<Type, Dictionary<string, object>> namingInstances = new Dictionary<Type, Dictionary<string, object>>();
		
		/// <summary>
		/// A client proxy class (IProxyMethod, e.g. Proxys.SingleDbAccess) has its bodies replaced by the
		/// ProxyMethod aspect with remote calls under its service key; no weaver runs here, so the container
		/// keeps a remote proxy of the interface under that key in its place.
		/// </summary>
		private static object Weave(Type t, object instance)
		{
			var proxyMethod = instance as Furious.Proxys.IProxyMethod;
			// Only an IProxyMethod registered under an interface type is replaced by a proxy built
			// from its ServiceKey; anything else, including null, is stored as given.
			return proxyMethod == null || !t.IsInterface ? instance : new Furious.Proxys.ProxyFactory(null, null).ResolveProxy(t, proxyMethod.ServiceKey);
		}

		public IUnityContainer RegisterInstance(Type t, string name, object instance)
		{
			instance = Weave(t, instance);
			// Names are unique per type, not across types. A repeated name under one type throws
			// and keeps the earlier object, and a null name makes the dictionary throw.
			if (!namingInstances.ContainsKey(t)) {
				namingInstances.Add(t, new Dictionary<string, object>());
			}
			var names = namingInstances[t];
			if (!names.ContainsKey(name)) {
				names.Add(name, instance);
			} else {
				throw new FuriousException("RegisterInstance Error! '{0}' exists", name);
			}
			return this;
		}
		
		public IUnityContainer RegisterInstance(Type t, object instance)
		{
			instance = Weave(t, instance);
			if (anonymousInstances.ContainsKey(t)) {
				throw new FuriousException("RegisterInstance Error! '{0}' exists", t);
			}
			anonymousInstances.Add(t, instance);
			return this;
		}

		public IUnityContainer RegisterInstance<TInterface>(string name, TInterface instance)
		{
			return RegisterInstance(typeof(TInterface), name, instance);
		}

		public IUnityContainer RegisterInstance<TInterface>( TInterface instance)
		{
			return RegisterInstance(typeof(TInterface),  instance);
		}
		#endregion
		
		#region RegisterType
		/// <summary>
		/// Named type mappings per requested type; ResolveAll enumerates these and nothing else.
		/// </summary>
		readonly Dictionary<Type, Dictionary<string, UnityType>> namingTypes = new Dictionary<Type, Dictionary<string, UnityType>>();

		/// <summary>
		/// Only records the mapping; the lifetime takes effect in Resolve, where a singleton result
		/// moves into namingInstances.
		/// </summary>
		public IUnityContainer RegisterType(Type TInterface, Type TMapType, LifetimePolicy lifetime, string name)
		{
			if (!namingTypes.ContainsKey(TInterface)) {
				namingTypes.Add(TInterface, new Dictionary<string, UnityType>());
			}
			if (!namingTypes[TInterface].ContainsKey(name)) {
				namingTypes[TInterface].Add(name, new UnityType(TInterface, TMapType, lifetime, null));
			} else {
				throw new FuriousException("RegisterType Error! '{0}' exists", name);
			}
			return this;
		}

		public IUnityContainer RegisterType(Type TInterface, Type TMapType, LifetimePolicy lifetime)
		{
			if (anonymousTypes.ContainsKey(TInterface)) {
				throw new FuriousException("RegisterType Error! '{0}' exists", TInterface);
			}
			anonymousTypes.Add(TInterface, new UnityType(TInterface, TMapType, lifetime, null));
			return this;
		}

		/// <summary>
		/// Without a lifetime, a mapping is singlecall, so each Resolve builds a new object.
		/// </summary>
		public IUnityContainer RegisterType(Type TInterface, Type TMapType)
		{
			return RegisterType(TInterface, TMapType, LifetimePolicy.singlecall);
		}

		/// <summary>
		/// Single-type overloads map the type to itself, e.g. RegisterType(typeof(Foo)) lets
		/// Resolve(typeof(Foo)) build Foo through this registration.
		/// </summary>
		public IUnityContainer RegisterType(Type TMapType, LifetimePolicy lifetime, string name)
		{
			return RegisterType(TMapType, TMapType, lifetime, name);
		}

		public IUnityContainer RegisterType(Type TMapType, LifetimePolicy lifetime)
		{
			return RegisterType(TMapType, TMapType, lifetime);
		}

		public IUnityContainer RegisterType(Type TMapType)
		{
			return RegisterType(TMapType, LifetimePolicy.singlecall);
		}



		public IUnityContainer RegisterType<TInterface, TMapType>(LifetimePolicy lifetime, string name)
		{
			return RegisterType(typeof(TInterface), typeof(TMapType), lifetime, name);
		}

		public IUnityContainer RegisterType<TInterface, TMapType>(LifetimePolicy lifetime)
		{
			return RegisterType(typeof(TInterface), typeof(TMapType), lifetime);
		}
		
		public IUnityContainer RegisterType<TInterface, TMapType>()
		{
			return RegisterType(typeof(TInterface), typeof(TMapType));
		}

		public IUnityContainer RegisterType<TMapType>(LifetimePolicy lifetime, string name)
		{
			return RegisterType(typeof(TMapType), typeof(TMapType), lifetime, name);
		}

		public IUnityContainer RegisterType<TMapType>(LifetimePolicy lifetime)
		{
			return RegisterType(typeof(TMapType), typeof(TMapType), lifetime);
		}
		
		public IUnityContainer RegisterType<TMapType>()
		{
			return RegisterType(typeof(TMapType), typeof(TMapType));
		}

		/// <summary>
		/// Registers a prebuilt UnityType under its own InterfaceType, so its constructor and
		/// property settings reach CreateObject.
		/// </summary>
		public IUnityContainer RegisterType(string name, UnityType unityType)
		{
			if (!namingTypes.ContainsKey(unityType.InterfaceType)) {
				namingTypes.Add(unityType.InterfaceType, new Dictionary<string, UnityType>());
			}
			if (!namingTypes[unityType.InterfaceType].ContainsKey(name)) {
				namingTypes[unityType.InterfaceType].Add(name, unityType);
			} else {
				throw new FuriousException("RegisterType Error! '{0}' exists", name);
			}
			return this;
		}
		
		public IUnityContainer RegisterType(UnityType unityType)
		{
			if (anonymousTypes.ContainsKey(unityType.InterfaceType)) {
				throw new FuriousException("RegisterType Error! '{0}' exists", unityType.InterfaceType);
			}
			anonymousTypes.Add(unityType.InterfaceType, unityType);
			return this;
		}
		#endregion

		#region Resolve
		
		
		object BuildObject(Type t, Constructor constructor)
		{
			// Interfaces and abstract types arrive here when nothing was registered for them, and
			// they fail at this point.
			if (t.IsInterface || t.IsAbstract ) {
				throw new FuriousException("'{0}' isInterface or IsAbstract, can't constructor", t);
			}
			if (constructor == null) {
				// With no configured constructor, the public constructor with the most parameters
				// wins; on a tie the one reflection lists first is kept, e.g. between (IA) and
				// (IB) the earlier one.
				var typeinfos = t.GetConstructors();
				System.Reflection.ConstructorInfo classconstructorInfo = null;
				var defenderValue = new List<object>();
				foreach (var item in typeinfos) {
					if (classconstructorInfo == null) {
						classconstructorInfo = item;
					} else if (item.GetParameters().Length > classconstructorInfo.GetParameters().Length) {
						classconstructorInfo = item;
					}
				}
				if (classconstructorInfo == null ) {
					throw new FuriousException("not fount Invalid constructor from '{0}'", t);
				}
				var parameterinfo = classconstructorInfo.GetParameters();
				// Each parameter is filled by an unnamed Resolve, which can recurse back into
				// BuildObject; a parameter assignable from IUnityContainer receives this
				// container.
				foreach (var item in parameterinfo) {
					if (typeof(IUnityContainer).IsAssignableFrom(item.ParameterType)) {
						defenderValue.Add(this);
					} else {
						defenderValue.Add(Resolve(item.ParameterType));
					}
				}
				return classconstructorInfo.Invoke(defenderValue.ToArray());
			} else {
				// A configured constructor is found by the exact parameter types in order; array
				// and defenderValue are filled in step, so argument i matches type i.
				var array = new List<Type>();
				var defenderValue = new List<object>();
				foreach (var item in constructor.ConstructorParams) {
					array.Add(item.ParameterType);
					if (item.Setting != null) {
						// Value settings are converted from their text, e.g. ValueDescriptor "42"
						// with ValueType int becomes 42 via Convert.ChangeType under the current
						// culture; a null ValueType passes the text unconverted.
						if (item.Setting is ValueInnerSetting) {
							var setting = (ValueInnerSetting)item.Setting;
							if (setting.ValueType != null) {
								if (setting.ValueType.IsEnum) {
									defenderValue.Add(ConvertToEnum(setting.ValueDescriptor, setting.ValueType));
								} else {
									defenderValue.Add(Convert.ChangeType(setting.ValueDescriptor, setting.ValueType, CultureInfo.CurrentCulture));
								}
							} else {
								defenderValue.Add(setting.ValueDescriptor);
							}
						} else if (item.Setting is DependencyInnerSetting) {
							var setting = (DependencyInnerSetting)item.Setting;
							// A dependency is resolved by both type and name, so its target must
							// be registered under that name.
							defenderValue.Add(Resolve(setting.Type, setting.Name));
						}
					} else {
						if (typeof(IUnityContainer).IsAssignableFrom(item.ParameterType)) {
							defenderValue.Add(this);
						} else {
							defenderValue.Add(Resolve(item.ParameterType));
						}
					}
				}
				var typeconstructorInfo = t.GetConstructor(array.ToArray());
				if (typeconstructorInfo == null ) {
					throw new FuriousException("Not found need curstoructor!");
				}
				return typeconstructorInfo.Invoke(defenderValue.ToArray());
			}
		}
		/// <summary>
		/// Matches the text against the enum's member names case-sensitively, skipping the special
		/// value__ field; e.g. "Red" returns member Red, while "red" throws.
		/// </summary>
		object ConvertToEnum(string value, Type enumType)
		{
			var fields = enumType.GetFields();
			foreach (var item in fields) {
				if (!item.IsSpecialName && item.Name.Equals(value, StringComparison.CurrentCulture)) {
					return item.GetValue(Activator.CreateInstance(enumType));
				}
			}
			throw new Exception(string.Format("Can't Convert {0} To {1}", value , enumType.FullName));
		}
		/// <summary>
		/// Properties are looked up on the runtime type of the built object. A missing or read-only
		/// property throws, leaving any earlier properties already set.
		/// </summary>
		object BuildProperty(object instance, IEnumerable<PropertyParam> propertys)
		{
			if (propertys == null) {
				return instance;
			}
			foreach (var property in propertys) {
				var propertyInfo = instance.GetType().GetProperty(property.PropertyName);
				if (propertyInfo == null) {
					throw new FuriousException("'{0}' not has property '{1}'", instance.GetType(), property.PropertyName);
				}
				if (!propertyInfo.CanWrite) {
					throw new FuriousException("'{0}' property '{1}' can't set!", instance.GetType(), property.PropertyName);
				}
				if (property.Setting is ValueInnerSetting) {
					var setting = (ValueInnerSetting)property.Setting;
					// As with constructor arguments, enum-typed property values are routed
					// through ConvertToEnum.
					if (setting.ValueType != null && setting.ValueType.IsEnum) {
						propertyInfo.SetValue(instance, ConvertToEnum(setting.ValueDescriptor, setting.ValueType), null);
					} else if (setting.ValueType != null) {
						propertyInfo.SetValue(instance, Convert.ChangeType(setting.ValueDescriptor, setting.ValueType, CultureInfo.CurrentCulture), null);
					} else {
						propertyInfo.SetValue(instance, setting.ValueDescriptor, null);
					}
				} else if (property.Setting is DependencyInnerSetting) {
					var setting = (DependencyInnerSetting)property.Setting;
					propertyInfo.SetValue(instance, Resolve(setting.Type, setting.Name), null);
				}
			}
			return instance;
		}
		
		/// <summary>
		/// The constructor runs in full before property injection, so configured properties
		/// overwrite anything the constructor set.
		/// </summary>
		object CreateObject(UnityType unityType)
		{
			object classobj = BuildObject(unityType.MapToType, unityType.Constructor);
			return BuildProperty(classobj, unityType.Propertys);
		}
		
		/// <summary>
		/// Ready objects take precedence over type mappings. E.g. after
		/// RegisterType&lt;IA,A&gt;(singleton, "x"), the first Resolve builds A and stores it in
		/// namingInstances, and the second returns it from the first check.
		/// </summary>
		public object Resolve(Type t, string name)
		{
			if (namingInstances.ContainsKey(t) && namingInstances[t].ContainsKey(name) ) {
				return namingInstances[t][name];
			}
			if (!namingTypes.ContainsKey(t) || !namingTypes[t].ContainsKey(name) ) {
				throw new FuriousException("type-'{0}', name-'{1}' not Register!",  t, name);
			}
			UnityType unityType = namingTypes[t][name];
			object classobj =  CreateObject(unityType);
			if (unityType.Lifetime == LifetimePolicy.singleton) {
				if (!namingInstances.ContainsKey(t)) {
					namingInstances.Add(t, new Dictionary<string, object>());
				}
				namingInstances[t].Add(name, classobj);
			}
			return classobj;
		}
		
		public object Resolve(Type t)
		{
			if (anonymousInstances.ContainsKey(t)) {
				return anonymousInstances[t];
			}
			// An unregistered concrete type is built directly on every call and never cached; an
			// unregistered interface throws in BuildObject.
			if (!anonymousTypes.ContainsKey(t)) {
				return BuildObject(t, null);
			}
			var unityType = anonymousTypes[t];
			var classobj = CreateObject(unityType);
			if (unityType.Lifetime == LifetimePolicy.singleton) {
				anonymousInstances.Add(unityType.InterfaceType, classobj);
			}
            return classobj;
		}
		
		public T Resolve<T>(string name)
		{
			return (T)Resolve(typeof(T), name);
		}
		
		public T Resolve<T>()
		{
			return (T)Resolve(typeof(T));
		}
		
		/// <summary>
		/// Named instances added only through RegisterInstance, and all unnamed registrations, are
		/// left out; with no named types the result is an empty array. Each name goes through
		/// Resolve, so singleton names yield their cached objects.
		/// </summary>
		public IEnumerable<object> ResolveAll(Type t)
		{
			if (!namingTypes.ContainsKey(t)) {
				return new object[0];
			}
			List<object> instances = new List<object>();
			foreach (var item in namingTypes[t]) {
				instances.Add(Resolve(t,item.Key));
			}
			return instances;
		}
		
		/// <summary>
		/// Works like ResolveAll(Type) but casts each result to T.
		/// </summary>
		public IEnumerable<T> ResolveAll<T>()
		{
			if (!namingTypes.ContainsKey(typeof(T))) {
				return new T[0];
			}
			List<T> instances = new List<T>();
			foreach (var item in namingTypes[typeof(T)]) {
				instances.Add(Resolve<T>(item.Key));
			}
			return instances;
		}
		
		#endregion
		
		#region Destroy
		
		/// <summary>
		/// Set once under the lock. The unlocked check avoids locking on repeat calls, and the
		/// locked recheck stops two threads from both disposing.
		/// </summary>
		bool isDisposing;
		public void Dispose()
		{
			if (isDisposing) {
				return;
			}
			lock (this) {
				if (isDisposing) {
					return;
				}
				isDisposing = true;
				// Registered instances and cached singletons are disposed alike. Because both maps
				// are then cleared, a later Resolve builds singletons again.
				foreach (var item in anonymousInstances) {
					if (item.Value is IDisposable) {
						((IDisposable)item.Value).Dispose();
					}
				}
				anonymousInstances.Clear();
				foreach (var item in namingInstances) {
					foreach (var instance in item.Value.Values) {
						if (instance is IDisposable) {
							((IDisposable)instance).Dispose();
						}
					}
				}
				namingInstances.Clear();
			}
		}
		
		#endregion
	}
}

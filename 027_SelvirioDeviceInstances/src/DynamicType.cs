/*
 * Wraps one object so its members can be used by name through reflection. Load builds instances
 * from an assembly file, and the constructor wraps an existing object. Each property, event or
 * method must first be looked up with a Create call, which stores its metadata in a dictionary
 * keyed by name. The Get, Set, Add, Remove and Execute calls then use that metadata against
 * BindInstance, and they throw when the name was never created. Methods keep a list per name, so
 * several overloads can be registered and ExecuteMethod picks one by flags or by argument types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Selvirio.Device.Instances
{
    /// <summary>
    /// Late-bound access to the properties, methods and events of a type.
    /// </summary>
    public class DynamicType
    {
        #region Fields

        /// <summary>
        /// Property metadata by name; Dictionary.Add makes a second CreateProperty for the same
        /// name throw.
        /// </summary>
        private readonly Dictionary<string, PropertyInfo>
            propertiesMaps = new Dictionary<string, PropertyInfo>();

        /// <summary>
        /// Every registered overload of a method name, in registration order, which is also the
        /// order ExecuteMethod searches.
        /// </summary>
        private readonly Dictionary<string, List<MethodInfoHelper>>
            methodMaps = new Dictionary<string, List<MethodInfoHelper>>();

        private readonly Dictionary<string, EventInfo>
            eventMaps = new Dictionary<string, EventInfo>();
        #endregion

        #region Constructors

        public DynamicType(object bindInstance)
        {
            BindType = bindInstance.GetType();
            BindInstance = bindInstance;
        }

        /// <summary>
        /// Used only by Load, which sets BindInstance and BindType itself.
        /// </summary>
        private DynamicType()
        {
        }

        #endregion

        #region Methods

        public static DynamicType Load(string assemblyPath, string shortTypeName)
        {
            return Load(assemblyPath, new []{shortTypeName})[0];
        }

        /// <summary>
        /// Each short name is compared with Type.Name, which has no namespace, and the first
        /// matching type in the assembly wins. The search stops at the first name with no match and
        /// throws naming it. For {"A", "B"} with no type B, nothing is instantiated and the message
        /// names B. Otherwise each type is created with its parameterless constructor, in the order
        /// the names were given.
        /// </summary>
        public static DynamicType[] Load(string assemblyPath, string[] shortTypeNames)
        {
            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            //Detect whether to set all types.
            var notFoundType = string.Empty;
            var types=new List<Type>();
            foreach (var shortTypeName in shortTypeNames)
            {
                // If the count is unchanged after the inner loop, this name matched no type.
                int count = types.Count;
                foreach (var type in assembly.GetTypes())
                {
                    if (type.Name.Equals(shortTypeName))
                    {
                        types.Add(type);
                        break;
                    }
                }
                if (count == types.Count)
                {
                    notFoundType = shortTypeName;
                    break;
                }
            }
            if (!string.IsNullOrEmpty(notFoundType))
                throw new Exception(string.Format("Can't found the {0}", notFoundType));
            var result = new DynamicType[types.Count];
            for (var i = 0; i < types.Count; i++)
            {
                result[i] = new DynamicType
                {
                    BindInstance = Activator.CreateInstance(types[i]),

                };
                result[i].BindType = result[i].BindInstance.GetType();
            }
            return result;
        }

        public void CreateProperty(string propertyName)
        {
            CreateProperty(propertyName, BindingFlags.Default);
        }
        /// <summary>
        /// BindingFlags.Default uses the plain name lookup, which finds public members; any other
        /// value is passed on as the lookup flags.
        /// </summary>
        public void CreateProperty(string propertyName,BindingFlags bindingFlags)
        {
            var propertyInfo = bindingFlags == BindingFlags.Default
                ? BindType.GetProperty(propertyName)
                : BindType.GetProperty(propertyName, bindingFlags);
            propertiesMaps.Add(propertyName, propertyInfo);
        }

        public void SetProperty(string propertyName,object value)
        {
            SetProperty(propertyName,value,null);
        }

        /// <summary>
        /// arrayParas are the index arguments for an indexed property; null is used for an ordinary
        /// one.
        /// </summary>
        public void SetProperty(string propertyName, object value, object[] arrayParas)
        {
            if (!propertiesMaps.ContainsKey(propertyName))
                throw new Exception(string.Format("No found property:{0},you must call CreateProperty to init", propertyName));
            propertiesMaps[propertyName].SetValue(BindInstance, value, arrayParas);
        }

        #region GetProperty

        public object GetProperty(string propertyName)
        {
            return GetProperty(propertyName,null);
        }

        public object GetProperty(string propertyName, object[] arrayParas)
        {
            if (!propertiesMaps.ContainsKey(propertyName))
                throw new Exception(string.Format("No found property:{0},you must call CreateProperty to init", propertyName));
            return propertiesMaps[propertyName].GetValue(BindInstance, arrayParas);
        }
        #endregion


        #region EventHander
        public void CreateEvent(string eventName)
        {
            CreateEvent(eventName, BindingFlags.Default);
        }
        public void CreateEvent(string eventName, BindingFlags bindingFlags)
        {
            var eventInfo = bindingFlags == BindingFlags.Default
                ? BindType.GetEvent(eventName)
                : BindType.GetEvent(eventName, bindingFlags);
            eventMaps.Add(eventName, eventInfo);
        }
        /// <summary>
        /// value must be a delegate of the event's handler type; it is attached to BindInstance.
        /// </summary>
        public void AddEvent(string eventName,Delegate value)
        {
            if (!eventMaps.ContainsKey(eventName))
                throw new Exception(string.Format("No found event:{0},you must call CreateEvent to init", eventName));
            eventMaps[eventName].AddEventHandler(BindInstance, value);
        }

        public void RemoveEvent(string eventName, Delegate value)
        {
            if (!eventMaps.ContainsKey(eventName))
                throw new Exception(string.Format("No found event:{0},you must call CreateEvent to init", eventName));
            eventMaps[eventName].RemoveEventHandler(BindInstance, value);
        }
        #endregion

        #region Methods

        public void CreateMethod(string methodName)
        {
            CreateMethod(methodName, BindingFlags.Default);
        }
        /// <summary>
        /// Entries added here keep Parameters null, which marks them as found by flags.
        /// ExecuteMethod(string, BindingFlags) only matches such entries, and only when the flags
        /// value is exactly the same.
        /// </summary>
        public void CreateMethod(string methodName, BindingFlags bindingFlags)
        {
            List<MethodInfoHelper> methodHelpers;
            if (methodMaps.ContainsKey(methodName))
            {
                methodHelpers = methodMaps[methodName];
            }
            else
            {
                methodHelpers = new List<MethodInfoHelper>();
                methodMaps.Add(methodName, methodHelpers);
            }

            var invokeMethod = bindingFlags == BindingFlags.Default
                ? BindType.GetMethod(methodName)
                : BindType.GetMethod(methodName, bindingFlags);
            MethodInfoHelper methodInfo = new MethodInfoHelper
            {
                BindingFlags = bindingFlags,
                MethodName = methodName,
                InvokeMethod = invokeMethod,
                Parameters = null
            };
            methodHelpers.Add(methodInfo);
        }
        /// <summary>
        /// Looks the method up by its exact parameter types and records them, so
        /// ExecuteMethod(string, object[]) can choose this overload from the argument types.
        /// </summary>
        public void CreateMethod(string methodName, Type[] parameters)
        {
            List<MethodInfoHelper> methodHelpers;
            if (methodMaps.ContainsKey(methodName))
            {
                methodHelpers = methodMaps[methodName];
            }
            else
            {
                methodHelpers = new List<MethodInfoHelper>();
                methodMaps.Add(methodName, methodHelpers);
            }

            var invokeMethod = BindType.GetMethod(methodName, parameters);
            MethodInfoHelper methodInfo = new MethodInfoHelper
            {
                Parameters = parameters,
                MethodName = methodName,
                InvokeMethod = invokeMethod,
                BindingFlags = BindingFlags.Default
            };
            methodHelpers.Add(methodInfo);
        }

        /// <summary>
        /// A Static flag on the entry makes the call with no target object; otherwise the bound
        /// instance is the target.
        /// </summary>
        private object ExecuteMethod(MethodInfoHelper methodHelper, object[] parameters)
        {
            if ((methodHelper.BindingFlags & BindingFlags.Static) == BindingFlags.Static)
                return methodHelper.InvokeMethod.Invoke(null, parameters);
            return methodHelper.InvokeMethod.Invoke(BindInstance, parameters);
        }

        public object ExecuteMethod(string methodName)
        {
            return ExecuteMethod(methodName, BindingFlags.Default);
        }
        /// <summary>
        /// Invokes, without arguments, the first entry with equal flags and no recorded parameter
        /// types. For example, after CreateMethod("Open"), ExecuteMethod("Open") matches the entry
        /// stored with BindingFlags.Default.
        /// </summary>
        public object ExecuteMethod(string methodName,BindingFlags bindingFlags)
        {
            if (!methodMaps.ContainsKey(methodName))
                throw new Exception(string.Format("No found method:{0},you must call CreateMethod to init", methodName));
            foreach (var methodHelper in methodMaps[methodName])
            {
                if (methodHelper.BindingFlags == bindingFlags && methodHelper.Parameters == null)
                    return ExecuteMethod(methodHelper, null);
            }
            throw new Exception(string.Format("No found method:{0},you must call CreateMethod to init", methodName));
        }

        /// <summary>
        /// Searches entries in registration order. Null or empty arguments pick the first entry
        /// without parameter types. Otherwise an entry needs the same count, and each non-null
        /// argument's runtime type must equal the declared type exactly, with no widening or base
        /// types. So {true} matches an entry for typeof(bool), but an int argument does not match a
        /// declared long. A null argument matches any type, and finding no match throws.
        /// </summary>
        public object ExecuteMethod(string methodName, object[] parameters)
        {
            if (!methodMaps.ContainsKey(methodName))
                throw new Exception(string.Format("No found method:{0},you must call CreateMethod to init", methodName));
            foreach (var methodHelper in methodMaps[methodName])
            {
                bool isEquals = true;
                if (parameters == null || parameters.Length == 0)
                {
                    if (methodHelper.Parameters == null || methodHelper.Parameters.Length == 0)
                        return ExecuteMethod(methodHelper, null);
                    continue;
                }
                if (methodHelper.Parameters == null || methodHelper.Parameters.Length != parameters.Length)
                    continue;

                for (int i = 0; i < methodHelper.Parameters.Length; i++)
                {
                    var paraIns = parameters[i];
                    if (paraIns != null && paraIns.GetType() != methodHelper.Parameters[i])
                    {
                        isEquals = false;
                        break;
                    }
                }
                if (isEquals)
                    return ExecuteMethod(methodHelper, parameters);

            }
            throw new Exception(string.Format("No found method:{0},you must call CreateMethod to init", methodName));
        }
        #endregion

        /// <summary>
        /// One registered overload: its resolved MethodInfo, the parameter types it was looked up
        /// with (null when looked up by flags), and the flags used.
        /// </summary>
        private class MethodInfoHelper
        {
            public string MethodName { get; set; }

            public MethodInfo InvokeMethod { get; set; }

            public Type[] Parameters { get; set; }

            public BindingFlags BindingFlags { get; set; }
        }

        #endregion
        #region Implemented DynamicType members

        private Type BindType { get; set; }

        /// <summary>
        /// Settable, so the stored metadata can be reused against another object of the same type.
        /// </summary>
        public object BindInstance { get; set; }

        #endregion
    }
}

/*
 * Creates objects by ProgID and calls their members late-bound. GetComInstance looks the ProgID up
 * in the COM registry and, when that gives no type, in the program's appSettings, so a .NET type
 * named in configuration can be created where no COM registration exists.
 */
using System;
using System.Configuration;
using System.Reflection;

namespace Furious.Common
{
    /// <summary>
    /// 提供常用Com操作方式
    /// </summary>
    public class ComUtils
    {
        /// <summary>
        /// 获取Com对象实例
        /// </summary>
        public static object GetComInstance(string progId)
        {
            Type comType;
            try
            {
                comType = Type.GetTypeFromProgID(progId);
            }
            catch (NotImplementedException)
            {
                // Mono has no COM registry.
                comType = null;
            }
            // Type.GetType is called with throwOnError true, so a configured but unloadable type
            // name throws there rather than reaching the FuriousException below.
            if (null == comType && ConfigurationManager.AppSettings[progId] != null)
            {
                // The program's appSettings map the ProgID to a type: <add key="ProgID" value="Type, Assembly" />.
                comType = Type.GetType(ConfigurationManager.AppSettings[progId], true);
            }
            if (null == comType)
            {
                throw new FuriousException("Invalid Com Type, ProgID is '{0}'!", progId);
            }
            object value = Activator.CreateInstance(comType);
            return value;
        }

        /// <summary>
        /// Com对象方法调用
        /// </summary>
        public static object ComMethodInvoke(object comInstance, string methodName, params object[] arguments)
        {
            Type comType = comInstance.GetType();
            // InvokeMethod together with GetProperty lets methodName name either a method or a
            // readable property; the arguments bind by their runtime types.
            object value =
                comType.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, comInstance,
                                     arguments);
            return value;
        }
    }
}

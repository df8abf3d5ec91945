/*
 * Creates COM objects from a ProgID and calls their members by late binding, so callers get an
 * instance from GetComInstance and then pass it to ComMethodInvoke with a member name.
 */
using System;
using System.Reflection;

namespace Selvirio.InstallTool
{
    public class ComUtils
    {
        /// <summary>
        /// 通过ProgId获取对应的Com对象实例
        /// </summary>
        /// <param name="progId">ProgID</param>
        /// <returns>Com实例对象</returns>
        public static object GetComInstance(string progId)
        {
            // GetTypeFromProgID returns null rather than throwing when the ProgID is not
            // registered, and the check turns that into an exception naming the ProgID.
            var t = Type.GetTypeFromProgID(progId);
            if (t == null)
            {
                throw new Exception(string.Format("Invalid Com Type, ProgID is '{0}'!", progId));
            }
            var instance = Activator.CreateInstance(t);
            return instance;
        }

        /// <summary>
        /// 通过Com instance调用Com方法
        /// </summary>
        /// <param name="comInstance">Com实例对象</param>
        /// <param name="methodName">方法名</param>
        /// <param name="arguments">传参</param>
        /// <returns>Com方法调用结果</returns>
        public static object ComMethodInvoke(object comInstance, string methodName, params object[] arguments)
        {
            Type comType = comInstance.GetType();
            // InvokeMethod together with GetProperty lets one name reach either a COM method or a
            // property getter.
            object result = comType.InvokeMember(methodName, BindingFlags.InvokeMethod |
                                                                BindingFlags.GetProperty,
                                                                null, comInstance, arguments);

            return result;
        }
    }
}

/*
 * Installs and removes a Windows service through the installers in a given assembly, using a WMI
 * query on Win32_Service by name to decide whether there is anything to do. RegisterService
 * installs only when no service of that name exists and then rewrites the service's command line
 * so it carries the given arguments. UnRegisterService uninstalls only when the service exists;
 * both build the query through EscapeWql.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Management;
using System.Reflection;

namespace Selvirio.Common
{
    /// <summary>
    /// Windows服务处理工具
    /// </summary>
    public class ServiceUtils
    {

        /// <summary>
        /// 安装指定Exe为Windows进程
        /// </summary>
        /// <param name="serviceName">服务名</param>
        /// <param name="assembly">执行文件所在的装载器（通常为typeof(...).Assembly）</param>
        /// <param name="arguments">启动参数</param>
        public void RegisterService(string serviceName, Assembly assembly, string arguments)
        {
            ManagementScope conScope = new ManagementScope("\\\\.\\ROOT\\CIMV2");
            ObjectQuery conQuery = new ObjectQuery($"select * from Win32_Service where Name = '{EscapeWql(serviceName)}'");
            ManagementObjectSearcher conSearcher = new ManagementObjectSearcher(conScope, conQuery);
            // A fresh query result is taken here and again after installing, so the second Get
            // sees the service just created.
            if (conSearcher.Get().Count <= 0)
            {
                Hashtable savedState = new Hashtable();
                AssemblyInstaller installer = new AssemblyInstaller(assembly.Location, null);
                installer.Install(savedState);

                foreach (ManagementObject m in conSearcher.Get())
                {
                    ManagementBaseObject inParams = m.GetMethodParameters("Change");
                    // The executable path is quoted so paths with spaces stay one token, and the
                    // arguments follow it on the service command line.
                    inParams["PathName"] = $"\"{assembly.Location}\" {arguments}";
                    m.InvokeMethod("Change", inParams, null);
                    break;
                }
            }
        }

        /// <summary>
        /// 从Windows卸载一个进程
        /// </summary>
        public void UnRegisterService(string serviceName, Assembly assembly)
        {
            ManagementScope conScope = new ManagementScope("\\\\.\\ROOT\\CIMV2");
            ObjectQuery conQuery = new ObjectQuery($"select * from Win32_Service where Name = '{EscapeWql(serviceName)}'");
            ManagementObjectSearcher conSearcher = new ManagementObjectSearcher(conScope, conQuery);
            // Nothing happens when no service of that name exists.
            if (conSearcher.Get().Count > 0)
            {
                Hashtable savedState = new Hashtable();
                AssemblyInstaller installer = new AssemblyInstaller(assembly.Location, null);
                installer.Uninstall(savedState);
            }
        }

        /// <summary>
        /// 转义WQL字符串
        /// </summary>
        private static string EscapeWql(string value)
        {
            // Backslashes are doubled first and then quotes are escaped, so the backslash added
            // before a quote is not doubled again, e.g. a'b becomes a\'b inside the quoted WQL
            // literal; null stays null.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}

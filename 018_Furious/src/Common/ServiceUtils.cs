/*
 * Installs and removes a Windows service built from an assembly's installer classes, using WMI to
 * check whether a service of that name exists. Registration runs only when no such service is
 * found, and it then rewrites the service's command line. Unregistration runs only when one is
 * found.
 */
using System;
using System.Collections;
using System.Management;
using System.Reflection;
using System.Configuration.Install;

namespace Furious.Common
{
    /// <summary>
    /// 服务实用类（包括注册和反注册服务）
    /// </summary>
    public class ServiceUtils
    {
        /// <summary>
        /// 注册服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <param name="assembly">注册服务的程序集</param>
        /// <param name="arguments">注册服务的程序的运行参数</param>
        public void RegisterService(string serviceName, Assembly assembly, string arguments) 
        {
            ManagementScope scope = new ManagementScope(@"\\.\ROOT\CIMV2");  
            // The name goes inside a single-quoted WQL literal, so it passes through EscapeWql
            // first.
            string queryString = string.Format("select * from Win32_Service where Name = '{0}'", EscapeWql(serviceName));  
            ObjectQuery query = new ObjectQuery(queryString);  
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            int count = searcher.Get().Count;
            if (count <= 0) {
                IDictionary ht = new Hashtable();
                // AssemblyInstaller runs the installer classes of the assembly at its file
                // location, and the Hashtable receives the saved install state.
                AssemblyInstaller assemblyInstaller = new AssemblyInstaller(assembly.Location, null);
                assemblyInstaller.Install(ht);

                // Get runs the query again, so the service just created can now be found; only the
                // first result is changed.
                ManagementObjectCollection collection = searcher.Get();
                foreach (ManagementObject obj in collection) {
                    ManagementBaseObject parameters = obj.GetMethodParameters("Change");
                    // The executable path is quoted so a path with spaces stays one token, and the
                    // arguments follow it.
                    parameters["PathName"] = string.Format("\"{0}\" {1}", assembly.Location, arguments);
                    obj.InvokeMethod("Change", parameters, null);
                    break;
                }
            }
        }

        /// <summary>
        /// 反注册服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <param name="assembly">反注册服务的程序集</param>
        public void UnRegisterService(string serviceName, Assembly assembly)
        {
            ManagementScope scope = new ManagementScope(@"\\.\ROOT\CIMV2");  
            string queryString = string.Format("select * from Win32_Service where Name = '{0}'", EscapeWql(serviceName));  
            ObjectQuery query = new ObjectQuery(queryString);  
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            int count = searcher.Get().Count;
            if (count > 0) {
                IDictionary ht = new Hashtable();
                AssemblyInstaller assemblyInstaller = new AssemblyInstaller(assembly.Location, null);
                assemblyInstaller.Uninstall(ht);
            }
        }

        private static string EscapeWql(string value)
        {
            // Backslashes are doubled before quotes are escaped; in the other order, the backslash
            // added for a quote would itself be doubled. A null name becomes an empty string.
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}

/*
 * Entry point that chooses how the adapter runs. With no arguments, it runs ApplicationRun in the
 * console until Enter is pressed. Otherwise the arguments are joined and tested in turn against
 * -service, -install, -uninstall and -startsvr, and the first match wins. Installing registers the
 * service to launch with -service, which hands a ServiceHost to the service control manager.
 */
using System;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Reflection;
using System.Text;
using Furious.Common;
using Selvirio.Business;
using Microsoft.Practices.Unity.Configuration;
using System.Text.RegularExpressions;

namespace Selvirio.ErpService
{
    class Program
    {
        private static readonly ServiceUtils ServiceUtils = new ServiceUtils();

        /// <summary>
        /// Case-insensitive regex search anywhere in the text, so both "-SERVICE" and "x-servicey"
        /// match.
        /// </summary>
        static bool IsMatch(string pattern, string command)
        {
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            return regex.IsMatch(command);
        }
        static void Main(string[] args)
        {
            if (args == null || args.Length <= 0)
            {
                AppRun();
                return;
            }
            // Arguments are joined without separators; because -service is tested first, a text
            // that also contains -install still runs the service.
            StringBuilder sb = new StringBuilder();
            foreach (var arg in args)
            {
                sb.Append(arg);
            }
            string param = sb.ToString();
            var assembly = MethodInfo.GetCurrentMethod().DeclaringType.Assembly;
            if (IsMatch("-service", param))
            {
                ServiceRun();
                return;
            }
            if (IsMatch("-install", param))
            {
                ServiceUtils.RegisterService(ConstStrings.ServiceName, assembly, "-service");
                return;
            }
            if (IsMatch("-uninstall", param))
            {
                ServiceUtils.UnRegisterService(ConstStrings.ServiceName, assembly);
                return;
            }
            // Starts the installed service only when it is fully stopped; any other state is left
            // alone.
            if (IsMatch("-startsvr", param))
            {
                ServiceController srvCtrl = new ServiceController(ConstStrings.ServiceName);
                if (srvCtrl.Status == ServiceControllerStatus.Stopped)
                    srvCtrl.Start();
                return;
            }
        }

        static void AppRun()
        {
            // Leaving the using block calls Dispose, which calls Stop and disposes the container.
            using (var applicationRun = new ApplicationRun())
            {
                try
                {
                    applicationRun.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                // Keeps the console process alive while the socket service runs, even after a
                // failed Start; pressing Enter shuts it down.
                Console.ReadLine();

            }
        }

        static void ServiceRun()
        {
            ServiceBase[] ServicesToRun;
            // Blocks until the service control manager stops every service in the array.
            ServicesToRun = new ServiceBase[] { new ServiceHost() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}

/*
 * Chooses between running the server in the console, running it under the service control manager,
 * installing, uninstalling or starting the service. No arguments means console mode.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using Furious.Common;

namespace Selvirio.AppServer
{
    class Program
    {
        private static readonly ServiceUtils ServiceUtils = new ServiceUtils();
        /// <summary>
        /// Case-insensitive search anywhere in the text, so -Install matches too.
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
            // Arguments are joined with no separator and the first matching switch below wins;
            // unmatched input does nothing. -uninstall does not match -install, since its hyphen
            // is followed by u.
            StringBuilder sb = new StringBuilder();
            foreach (var arg in args)
            {
                sb.Append(arg);
            }
            string cmd = sb.ToString();
            Assembly curAssm = System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly;
            if (IsMatch("-service", cmd))
            {
                ServiceRun();
            }
            else if (IsMatch("-install", cmd))
            {
                // The installed service is launched with -service, so a start by the service
                // manager lands in ServiceRun.
                ServiceUtils.RegisterService(ConstStrings.ServiceName, curAssm, "-service");
            }
            else if (IsMatch("-uninstall", cmd))
            {
                ServiceUtils.UnRegisterService(ConstStrings.ServiceName, curAssm);
            }
            else if (IsMatch("-startsvr", cmd))
            {
                ServiceController service = new ServiceController(ConstStrings.ServiceName);
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                }
            }
        }

        static void AppRun()
        {
            // A failed Start is printed, yet Enter is still awaited; leaving the using block calls
            // Dispose, which runs Stop.
            using (ApplicationRun simulationSingelDocApplication = new ApplicationRun())
            {
                try
                {
                    simulationSingelDocApplication.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                Console.ReadLine();
            }
        }
        static void ServiceRun()
        {
            ServiceBase.Run(new ServiceBase[] { new ServiceHost() });
        }
    }
}

// Stand-in for the LabelCloud server program: starts the hub at the address 017's serverportal.config names
// (adapter "ServiceCenter", 127.0.0.1:4502) over the data folder given as the first argument (default: Data
// beside the exe) and serves until "exit" is typed or the process ends.
using System;
using System.IO;
using System.Threading;
using log4net.Config;
using Selvirio.Common;

namespace LabelCloud.Server
{
    class Program
    {
        static void Main(string[] args)
        {
            XmlConfigurator.Configure(new FileInfo(Path.Combine(Global.CurrentDirectory, "Logger.config")));
            var dataFolder = args.Length > 0 ? args[0] : Path.Combine(Global.CurrentDirectory, "Data");
            using (var host = new ServerHost("ServiceCenter", "127.0.0.1", 4502, dataFolder))
            {
                host.Start();
                Console.WriteLine("LabelCloud server stand-in at ServiceCenter:tcp -h 127.0.0.1 -p 4502, data " + host.Data.Folder);
                string line;
                while ((line = Console.ReadLine()) != "exit")
                    if (line == null)
                        Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

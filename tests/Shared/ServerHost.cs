using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Tests
{
    /// <summary>
    /// A server program (033's or 032's ApplicationRun.Start, as its Program.Main runs it in console mode, on the configs
    /// beside it) in an AppDomain of its own inside the test process, so that its statics (Global) stay apart from the
    /// client's. Its |DataDirectory| is a temp folder holding the business database (SQLite, made by CreateDatabase).
    /// </summary>
    public class ServerHost : IDisposable
    {
        private readonly Server server;

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Sets the value of the first param named name (or the attribute of the element the path names).</summary>
        public static void SetValue(string path, string xpath, string attribute, object value)
        {
            var document = new XmlDocument();
            document.Load(path);
            var element = (XmlElement)document.SelectSingleNode(xpath);
            ((element.SelectSingleNode("value") as XmlElement) ?? element).SetAttribute(attribute, value.ToString());
            document.Save(path);
        }

        /// <summary>A temp folder with Selvirio.db3 made from 023's Schema/Selvirio.sqlite.sql and the given rows.</summary>
        public static string CreateDatabase(params string[] sql)
        {
            string folder = Path.Combine(Path.GetTempPath(), "servers-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Selvirio.sqlite.sql")));
            foreach (string statement in sql)
            {
                db.ExecuteNonQuery(statement);
            }
            return folder;
        }

        /// <summary>
        /// 033 beside the test, its socket and update servers on free ports; the socket port is written into the
        /// client's config (its serverPort).
        /// </summary>
        public static ServerHost AppServer(string clientConfig, string dataDirectory)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            int port = FreePort();
            SetValue(Path.Combine(bin, "Communication.config"), "//param[@name='port']", "value", port);
            SetValue(Path.Combine(bin, clientConfig), "//param[@name='serverPort']", "value", port);
            SetValue(Path.Combine(bin, "AutoUpdate.xml"), "/AutoUpdate/ServerSetting", "port", FreePort());
            return new ServerHost(bin, Path.Combine(bin, "Selvirio.AppServer.exe.config"), "Selvirio.AppServer.ApplicationRun, Selvirio.AppServer", dataDirectory);
        }

        /// <summary>
        /// 032 from a copy of its build output (its configs bear the names of 033's beside the test) on a free port, which
        /// is written into 033's ErpLink.config; the ERP stand-in lists the given accounts ("number|name|connection") and their users ("number|user|password").
        /// </summary>
        public static ServerHost ErpService(string dataDirectory, string[] accounts, params string[] users)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string source = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "032_SelvirioErpService", "bin", "Debug"));
            string copy = Path.Combine(dataDirectory, "ErpService");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(copy, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            File.Copy(typeof(Server).Assembly.Location, Path.Combine(copy, Path.GetFileName(typeof(Server).Assembly.Location)));
            int port = FreePort();
            SetValue(Path.Combine(copy, "Communication.config"), "//param[@name='port']", "value", port);
            SetValue(Path.Combine(bin, "ErpLink.config"), "//param[@name='serverPort']", "value", port);
            string config = Path.Combine(copy, "Selvirio.ErpService.exe.config");
            var document = new XmlDocument();
            document.Load(config);
            for (int i = 0; i < accounts.Length + users.Length; i++)
            {
                var add = document.CreateElement("add");
                add.SetAttribute("key", i < accounts.Length ? "KDLogin.Account." + (i + 1) : "KDLogin.User." + (i - accounts.Length + 1));
                add.SetAttribute("value", i < accounts.Length ? accounts[i] : users[i - accounts.Length]);
                document.SelectSingleNode("/configuration/appSettings").AppendChild(add);
            }
            document.Save(config);
            return new ServerHost(copy, config, "Selvirio.ErpService.ApplicationRun, Selvirio.ErpService", dataDirectory);
        }

        /// <summary>
        /// Starts applicationRun (a type name) with baseDirectory as the program's folder and configurationFile as its
        /// exe.config. Server comes from this assembly's copy in baseDirectory: under Mono a domain that loads a file of
        /// the test's folder shares that image, and the references the image resolves there, with the test's domain.
        /// </summary>
        public ServerHost(string baseDirectory, string configurationFile, string applicationRun, string dataDirectory)
        {
            var setup = new AppDomainSetup { ApplicationBase = baseDirectory, ConfigurationFile = configurationFile };
            var domain = AppDomain.CreateDomain(applicationRun, null, setup);
            server = (Server)domain.CreateInstanceFromAndUnwrap(Path.Combine(baseDirectory, Path.GetFileName(typeof(Server).Assembly.Location)), typeof(Server).FullName);
            server.Start(applicationRun, dataDirectory);
        }

        /// <summary>The sessions the server holds (033).</summary>
        public int PassportCount
        {
            get { return server.PassportCount; }
        }

        /// <summary>
        /// Stops the server; its AppDomain stays loaded until the process ends (Mono's unload of a domain whose socket
        /// threads are still winding down can bring the process down).
        /// </summary>
        public void Dispose()
        {
            server.Stop();
        }

        public class Server : MarshalByRefObject
        {
            private IDisposable run;

            public void Start(string applicationRun, string dataDirectory)
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
                Type type = Type.GetType(applicationRun, true);
                run = (IDisposable)Activator.CreateInstance(type);
                type.GetMethod("Start").Invoke(run, null);
            }

            public int PassportCount
            {
                get { return Global.Instance.ContainerAdapter.Resolve<Furious.Authentication.ISessionManager>().GetAllPassport().Count; }
            }

            public void Stop()
            {
                run.Dispose();
            }
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Tests
{
    /// <summary>
    /// The application server (033's ApplicationRun.Start, as its Program.Main runs it in console mode, on the shipped
    /// configs beside the test) in an AppDomain of its own inside the test process, so that its statics (Global)
    /// stay apart from the client's. Its business database is SQLite in a temp folder (|DataDirectory|), made from
    /// 023's Schema/Selvirio.sqlite.sql and the given rows; the socket and update ports are free ones, written into the
    /// server's configs and, as serverPort, into the client's config.
    /// </summary>
    public class AppServerHost : IDisposable
    {
        private readonly AppDomain domain;
        private readonly Server server;

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Sets the value of the first param named name in a config beside the test.</summary>
        private static void SetParam(string file, string name, int port)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            var document = new XmlDocument();
            document.Load(path);
            var param = (XmlElement)document.SelectSingleNode(string.Format("//param[@name='{0}']", name));
            ((param.SelectSingleNode("value") as XmlElement) ?? param).SetAttribute("value", port.ToString());
            document.Save(path);
        }

        public AppServerHost(string clientConfig, params string[] sql)
        {
            int port = FreePort();
            SetParam("Communication.config", "port", port);
            SetParam(clientConfig, "serverPort", port);
            string update = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdate.xml");
            var document = new XmlDocument();
            document.Load(update);
            ((XmlElement)document.SelectSingleNode("/AutoUpdate/ServerSetting")).SetAttribute("port", FreePort().ToString());
            document.Save(update);

            domain = AppDomain.CreateDomain("AppServer", null, AppDomain.CurrentDomain.SetupInformation);
            server = (Server)domain.CreateInstanceAndUnwrap(typeof(Server).Assembly.FullName, typeof(Server).FullName);
            server.Start(sql);
        }

        /// <summary>The sessions the server holds.</summary>
        public int PassportCount
        {
            get { return server.PassportCount; }
        }

        public void Dispose()
        {
            server.Stop();
            AppDomain.Unload(domain);
        }

        private class Server : MarshalByRefObject
        {
            private Selvirio.AppServer.ApplicationRun run;
            private string folder;

            public void Start(string[] sql)
            {
                folder = Path.Combine(Path.GetTempPath(), "appserver-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                AppDomain.CurrentDomain.SetData("DataDirectory", folder);
                var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
                db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "Selvirio.sqlite.sql")));
                foreach (string statement in sql)
                {
                    db.ExecuteNonQuery(statement);
                }
                run = new Selvirio.AppServer.ApplicationRun();
                run.Start();
            }

            public int PassportCount
            {
                get { return Global.Instance.ContainerAdapter.Resolve<Furious.Authentication.ISessionManager>().GetAllPassport().Count; }
            }

            public void Stop()
            {
                run.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Directory.Delete(folder, true);
            }
        }
    }
}

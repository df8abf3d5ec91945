using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Castle.DynamicProxy;
using LabelCloud.Business.AppPlugs;
using NUnit.Framework;
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Unity;

namespace DomainContainer.Tests
{
    /// <summary>The hub's services as the test answers them: each call is recorded; the answers are the login replies.</summary>
    class HubServices : IInterceptor
    {
        public readonly List<string> Calls = new List<string>();
        public readonly string ClientId = "container-client";

        public void Intercept(IInvocation invocation)
        {
            var args = invocation.Arguments;
            lock (Calls)
            {
                Calls.Add(invocation.Method.Name + "(" + string.Join(",", args.Select(a => a is Guid ? "guid" : Convert.ToString(a))) + ")");
                Monitor.PulseAll(Calls);
            }
            switch (invocation.Method.Name)
            {
                case "Login":
                    var passport = new Passport();
                    passport.Properties["ClientId"] = ClientId;
                    invocation.ReturnValue = passport;
                    break;
                case "CreateAuthToken":
                    invocation.ReturnValue = "token-of-" + ((IgnoreCaseHashtable)args[1]).GetString("DomainNumber");
                    break;
                case "Validate":
                    var domain = ((string)args[1]).Substring("token-of-".Length);
                    invocation.ReturnValue = new IgnoreCaseHashtable { { "DomainNumber", domain } };
                    break;
                case "GetDocuments":
                    invocation.ReturnValue = new List<IgnoreCaseHashtable>();
                    break;
            }
        }

        public bool WaitFor(string prefix, int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            lock (Calls)
            {
                while (!Calls.Any(c => c.StartsWith(prefix)))
                {
                    var left = until - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                        return false;
                    Monitor.Wait(Calls, left);
                }
                return true;
            }
        }
    }

    /// <summary>The LabelCloud hub (no host in the repo): 013's IceService with ByteServiceCenterObject and ServicePortal.</summary>
    class HubHost : AppHostBase
    {
        private readonly int port;
        private readonly HubServices services;
        private IceService service;

        public HubHost(int port, HubServices services)
        {
            this.port = port;
            this.services = services;
            OnInitializeHost = host =>
            {
                service = new IceService("ServiceCenter", "127.0.0.1", port);
                service.Listen();
            };
            OnDisposeHost = host => service.Close();
        }

        protected override void InitializeComponent()
        {
            var container = Global.Instance.Container;
            var generator = new ProxyGenerator();
            container.RegisterInstance(generator.CreateInterfaceProxyWithoutTarget<ICacheAccess>(services));
            container.RegisterInstance<ITerminalInfo>(new TerminalInfo());
            container.RegisterInstance<IMethodInvoke>(new MethodInvoke());
            container.RegisterInstance<IServicePortal>(new ServicePortal(container));
            container.RegisterInstance("ServerObj", generator.CreateInterfaceProxyWithoutTarget<ISessionManager>(services));
            container.RegisterInstance("ServerObj", generator.CreateInterfaceProxyWithoutTarget<IAppServicePortal>(services));
            container.RegisterInstance("ServerObj", generator.CreateInterfaceProxyWithoutTarget<IMongoAccess>(services));
            container.RegisterInstance<ByteServicePortal>(new ByteServiceCenterObject(30));
        }

        protected override void InitializeComponentProxy()
        {
        }
    }

    [TestFixture]
    public class DomainContainerTests
    {
        private const int Timeout = 30000;

        private static Process StartContainer(string binDir, string registry, string arguments, List<string> output)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(binDir, "DomainContainer.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = binDir
            };
            // This machine's registry (server mark, stored token) lives in a temp folder.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            var process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        private static int ConfiguredPort(string binDir)
        {
            var portalConfig = new XmlDocument();
            portalConfig.Load(Path.Combine(binDir, "serverportal.config"));
            return int.Parse(portalConfig.SelectSingleNode("//param[@name='serverPort']/value/@value").Value);
        }

        [Test]
        public void ConsoleModeWithoutAStoredTokenStopsBeforeSigningIn()
        {
            var binDir = Path.GetDirectoryName(typeof(DomainContainerTests).Assembly.Location);
            var registry = Path.Combine(Path.GetTempPath(), "dc-registry-" + Guid.NewGuid().ToString("N"));
            var services = new HubServices();
            var output = new List<string>();
            try
            {
                using (var hub = new HubHost(ConfiguredPort(binDir), services))
                {
                    hub.Start();
                    using (var process = StartContainer(binDir, registry, "--domain=90000003 --runtime=0", output))
                    {
                        try
                        {
                            Assert.IsTrue(process.WaitForExit(Timeout), "container stops by itself");
                        }
                        finally
                        {
                            if (!process.HasExited)
                                process.Kill();
                        }
                        Assert.AreNotEqual(0, process.ExitCode);
                    }
                }
            }
            finally
            {
                if (Directory.Exists(registry))
                    Directory.Delete(registry, true);
            }
            lock (output)
                Assert.IsTrue(output.Any(l => l != null && l.Contains("SelvirioException") && l.Contains("90000003")), string.Join("\n", output));
            Assert.IsFalse(services.Calls.Any(c => c.StartsWith("Login(") || c.StartsWith("RegisterContainer(")), string.Join(" ", services.Calls));
        }

        [Test]
        public void ConsoleModeSignsInRegistersTheContainerAndUnregistersOnExit()
        {
            var binDir = Path.GetDirectoryName(typeof(DomainContainerTests).Assembly.Location);
            var port = ConfiguredPort(binDir);
            var registry = Path.Combine(Path.GetTempPath(), "dc-registry-" + Guid.NewGuid().ToString("N"));
            var services = new HubServices();

            try
            {
                using (var hub = new HubHost(port, services))
                {
                    hub.Start();
                    var output = new List<string>();
                    using (var process = StartContainer(binDir, registry, "--domain=90000002 --runtime=0 --userId=admin --userPwd=secret", output))
                    {
                        try
                        {
                            Assert.IsTrue(services.WaitFor("GetDocuments(ContainerServicesCache", Timeout),
                                "container services asked for; hub saw: " + string.Join(" ", services.Calls) + "\n" + string.Join("\n", output));
                            process.StandardInput.WriteLine("exit");
                            Assert.IsTrue(process.WaitForExit(Timeout), "container exits on 'exit'");
                        }
                        finally
                        {
                            if (!process.HasExited)
                                process.Kill();
                        }
                    }
                }
            }
            finally
            {
                if (Directory.Exists(registry))
                    Directory.Delete(registry, true);
            }

            var serverId = services.Calls.First(c => c.StartsWith("RegisterContainer(")).Split(',')[1];
            Guid.Parse(serverId);
            // In order: the console credentials become a stored token, the container signs in with it,
            // registers under this machine's server mark, starts its services, and unregisters on exit.
            var expected = new[]
            {
                "Login(DomainContainer,admin,secret,zh-CN)",
                "CreateAuthToken(DomainContainer,",
                "Logout(guid)",
                "Validate(DomainContainer,token-of-90000002)",
                "Login(DomainContainer,token-of-90000002)",
                "RegisterContainer(90000002," + serverId + ",container-client)",
                "GetDocuments(ContainerServicesCache,",
                "UnregisterContainer(90000002," + serverId + ",container-client)",
            };
            var seen = services.Calls.Where(c => !c.StartsWith("Set") && !c.StartsWith("UpdateExpireTime") && !c.StartsWith("DeleteKey")).ToList();
            var at = 0;
            foreach (var call in expected)
            {
                var index = seen.FindIndex(at, c => c.StartsWith(call));
                Assert.GreaterOrEqual(index, 0, call + " after " + at + " in " + string.Join(" ", seen));
                at = index + 1;
            }
        }
    }
}

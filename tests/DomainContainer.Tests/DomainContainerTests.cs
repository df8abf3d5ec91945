using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Server;
using NUnit.Framework;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Unity;

namespace DomainContainer.Tests
{
    /// <summary>DomainContainer.exe started as its user starts it, against the LabelCloud server stand-in hosted here.</summary>
    [TestFixture]
    public class DomainContainerTests
    {
        /// <summary>
        /// In milliseconds; used both for WaitForExit and as the polling window for the service
        /// answer.
        /// </summary>
        private const int Timeout = 30000;
        /// <summary>
        /// Appears in the seeded rows, in the container's --domain argument, in the expected output
        /// and token JSON, and as the folder name deleted in teardown.
        /// </summary>
        private const string Domain = "90000002";
        private string binDir, folder, registry;
        private ServerHost server;

        [SetUp]
        public void StartServer()
        {
            binDir = Path.GetDirectoryName(typeof(DomainContainerTests).Assembly.Location);
            // Guid with format "N" gives 32 hex digits without dashes, so each test gets its own
            // server data and registry folder.
            folder = Path.Combine(Path.GetTempPath(), "lcserver-" + Guid.NewGuid().ToString("N"));
            // This machine's registry (server mark, stored token) lives in a temp folder.
            registry = Path.Combine(folder, "registry");
            var portalConfig = new XmlDocument();
            portalConfig.Load(Path.Combine(binDir, "serverportal.config"));
            // The server listens on the port from serverportal.config in binDir, the container's
            // working folder. If that param is absent, SelectSingleNode returns null and reading
            // .Value throws, so setup fails.
            var port = int.Parse(portalConfig.SelectSingleNode("//param[@name='serverPort']/value/@value").Value);
            server = new ServerHost("ServiceCenter", "127.0.0.1", port, Path.Combine(folder, "data"));
            server.Start();

            // One domain, its administrator and one app instance whose appInfo.xml offers a container service.
            server.Data.Db.ExecuteNonQuery("insert into t_users (FUserId, FDomainNumber, FPassword) values ('admin', @domain, 'secret');" +
                "insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey) values ('lang-1', @domain, 'LangApp')",
                new IgnoreCaseHashtable { { "@domain", Domain } });
            // The domainContainer appService entry written here has key LangService, the key the
            // second test later asks GetServiceContainer for.
            var appInfo = server.Data.InstanceFile(Domain, "lang-1", "appInfo.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(appInfo));
            File.WriteAllText(appInfo, "<appInfo><domainContainer><appService key='LangService' interfaceType='Selvirio.Common.ILangService, Selvirio.Core' " +
                "instanceType='Selvirio.Business.LocalLangService, Selvirio.Business' /></domainContainer></appInfo>");
        }

        [TearDown]
        public void StopServer()
        {
            // The server is disposed before its data folder is deleted beneath it.
            server.Dispose();
            Directory.Delete(folder, true);
            // The instance's files, which the server keeps beside the program.
            Directory.Delete(Path.Combine(Global.CurrentDirectory, "Domains", Domain), true);
        }

        private Process StartContainer(string arguments, List<string> output)
        {
            // The exe path is quoted so a binDir with spaces stays one argument to mono.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(binDir, "DomainContainer.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = binDir
            };
            // Mono keeps its emulated registry under this path, so a token or server mark stored
            // by one run stays in this test's temp folder and is deleted with it.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            var process = Process.Start(start);
            // Subscribing before BeginOutputReadLine and BeginErrorReadLine makes sure no line is
            // missed. The line that is null at end of stream is added too.
            process.OutputDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        private long Count(string table)
        {
            // Convert.ToInt64 accepts whatever numeric type the provider returns for count(*).
            return Convert.ToInt64(server.Data.Db.ExecuteScalar("select count(*) from " + table));
        }

        [Test]
        public void AWrongPasswordIsRefusedAndTheContainerStopsBeforeSigningIn()
        {
            var output = new List<string>();
            using (var process = StartContainer("--domain=" + Domain + " --runtime=0 --userId=admin --userPwd=wrong", output))
            {
                try
                {
                    // WaitForExit returns false on timeout. The finally block then kills the
                    // process so it does not outlive the test, even when this assert has thrown.
                    Assert.IsTrue(process.WaitForExit(Timeout), "container stops by itself");
                }
                finally
                {
                    if (!process.HasExited)
                        process.Kill();
                }
                // ExitCode can only be read after the process has exited, which the block above
                // ensures.
                Assert.AreNotEqual(0, process.ExitCode);
            }
            // Handlers may still be adding lines after exit, so the list is read under the same
            // lock.
            lock (output)
            {
                var log = string.Join("\n", output);
                StringAssert.Contains("Wrong user name or password.", log);
                StringAssert.Contains(Domain + "未在本机登记", log);
            }
            // A refused sign-in leaves both tables empty.
            Assert.AreEqual(0, Count("t_tokens"), "no token made");
            Assert.AreEqual(0, Count("t_containers"), "no container registered");
        }

        [Test]
        public void SignsInRegistersStartsTheAppServiceWhoseQueryIsAnsweredAndUnregistersOnExit()
        {
            var store = Selvirio.Common.Global.Instance.Container.Resolve<MongoAccessBase>();
            // This row gives the value the app service is expected to return for key Greeting in
            // zh-CN.
            store.SaveDocument(Domain, "LanguageItemDoc", new IgnoreCaseHashtable { { "__ROWID__", Guid.NewGuid() }, { "FKey", "Greeting" }, { "zh-CN", "你好" } });
            var portal = Selvirio.Common.Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            var output = new List<string>();
            using (var process = StartContainer("--domain=" + Domain + " --runtime=0 --userId=admin --userPwd=secret", output))
            {
                try
                {
                    string answer = null;
                    // Polls every 500 ms until an answer arrives or the timeout passes. Failures
                    // while the container is still starting are retried, but the loop stops as
                    // soon as the process has exited.
                    for (var until = DateTime.Now.AddMilliseconds(Timeout); answer == null && DateTime.Now < until; Thread.Sleep(500))
                    {
                        try
                        {
                            // The plug-ins' way to an app service: the server names the container that runs it.
                            var container = portal.GetServiceContainer(Domain, "lang-1", "LangService");
                            answer = new IceProxyFactory(Selvirio.Common.Global.Instance.Container.Resolve<ByteServicePortal>())
                                .Forward<ILangService>(container, "LangService").GetStringByLang(Domain, "zh-CN", "Greeting", true);
                        }
                        catch (Exception)
                        {
                            if (process.HasExited)
                                break;
                        }
                    }
                    // The collected output is the failure message, so the container's log shows
                    // when the answer is wrong or missing.
                    lock (output)
                        Assert.AreEqual("你好", answer, string.Join("\n", output));
                    Assert.AreEqual(1, Count("t_containers"), "container registered");

                    // Writing "exit" to the redirected stdin asks the container to stop on its
                    // own; it is killed only if it is still running afterwards.
                    process.StandardInput.WriteLine("exit");
                    Assert.IsTrue(process.WaitForExit(Timeout), "container exits on 'exit'");
                }
                finally
                {
                    if (!process.HasExited)
                        process.Kill();
                }
            }
            // The registration counted as 1 above must be gone once the container has exited.
            Assert.AreEqual(0, Count("t_containers"), "container unregistered");
            // The console credentials became a token of the domain, which the container signed in with.
            var token = server.Data.Db.ExecuteDbRecord("select FAppName, FAuthInfo from t_tokens");
            Assert.AreEqual("DomainContainer", token.GetString("FAppName"));
            StringAssert.Contains("\"DomainNumber\":\"" + Domain + "\"", token.GetString("FAuthInfo"));
        }
    }
}

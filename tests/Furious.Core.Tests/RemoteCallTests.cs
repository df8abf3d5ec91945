/*
 * Starts a SocketService on a free local port and a SocketProxy pointing at it in the same
 * process, both wired from one Unity container. Calls then go to ICalculator through
 * RemoteInvoke.Current. SetUp registers the adapter, portal, stream utility, the formatter keyed
 * "BasicFormatter" and the calculator before it resolves the adapter. TearDown stops the proxy
 * before the service, clears the adapter and disposes the container. Each call runs on a worker
 * task with a 30-second limit, so a hung connection fails the test instead of blocking the run.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Furious;
using Furious.Communication;
using Microsoft.Practices.Unity;
using NUnit.Framework;
using Selvirio.Tests;

namespace Furious.Core.Tests
{
    public interface ICalculator
    {
        int Add(int a, int b);

        int Fail(string message);
    }

    public class Calculator : ICalculator
    {
        public int Add(int a, int b)
        {
            return a + b;
        }

        public int Fail(string message)
        {
            throw new InvalidOperationException(message);
        }
    }

    [TestFixture]
    public class RemoteCallTests
    {
        private IUnityContainer container;
        private SocketService service;
        private SocketProxy proxy;

        [SetUp]
        public void Start()
        {
            // Registered as 033 ApplicationRun does; the service comes from its config there.
            container = new UnityContainer();
            // ContainerControlledLifetimeManager gives one instance of each type per container, so
            // every resolve in a test sees the same objects.
            container.RegisterType<IContainerAdapter, UnityContainerAdapter>(new ContainerControlledLifetimeManager());
            container.RegisterType<IServicePortal, ServicePortal>(new ContainerControlledLifetimeManager());
            container.RegisterType<IStreamUtility, StreamUtility>(new ContainerControlledLifetimeManager());
            container.RegisterType<IFormatter, BasicFormatter>("BasicFormatter", new ContainerControlledLifetimeManager());
            container.RegisterType<ICalculator, Calculator>(new ContainerControlledLifetimeManager());
            var adapter = container.Resolve<IContainerAdapter>();

            int port = ServerHost.FreePort();
            service = new SocketService(adapter, port);
            service.Start();

            // Client side as 001 ApplicationRun does.
            proxy = new SocketProxy(adapter.Resolve<IStreamUtility>(), "127.0.0.1", port);
            // Call reaches the proxy only through RemoteInvoke.Current, which this call is
            // expected to set anew for each test.
            RemoteInvoke.Initialize(proxy, adapter);
        }

        [TearDown]
        public void Stop()
        {
            proxy.Stop();
            service.Stop();
            container.Resolve<IContainerAdapter>().CleanAll();
            container.Dispose();
        }

        private static object Call(string method, params object[] arguments)
        {
            var call = Task.Run(() => RemoteInvoke.Current.Invoke(null, typeof(ICalculator).GetMethod(method), arguments));
            Assert.That(call.Wait(TimeSpan.FromSeconds(30)), Is.True, "no response within 30 s");
            // Task.Result wraps any exception thrown by the call in an AggregateException, which
            // is why the failure test unwraps InnerException.
            return call.Result;
        }

        [Test]
        public void CallReachesTheServerAndItsResultComesBack()
        {
            Assert.That(Call("Add", 2, 3), Is.EqualTo(5));

            var error = Assert.Throws<AggregateException>(() => Call("Fail", "refused")).InnerException;
            // The InvalidOperationException thrown by Calculator.Fail on the server arrives on the
            // client as a ServerException that still carries the original message.
            Assert.That(error, Is.InstanceOf<ServerException>());
            Assert.That(error.Message, Does.Contain("refused"));
        }

        [Test]
        public void AStoppedProxyStaysStopped()
        {
            Assert.That(Call("Add", 1, 1), Is.EqualTo(2));
            proxy.Stop();
            // The pause gives a proxy that reconnected by itself time to appear in the server's
            // client list before the count is checked.
            System.Threading.Thread.Sleep(1500);
            Assert.That(service.Clients.Count, Is.EqualTo(0), "the proxy connected again");
        }
    }
}

/*
 * Loads a Unity XML section into UnityConfiguration, applies the container named "Communication"
 * to a Furious.Unity.UnityContainer and checks what the container then builds. Type aliases let
 * the types section refer to interfaces by short name. SocketProxy is built through the configured
 * constructor, from an IStreamUtility resolved from the container plus a fixed address and port.
 * Entries with a Singleton lifetime must resolve to one instance each, while the named IFormatter,
 * which has no lifetime element, must give a new instance on every resolve.
 */
using System.Xml;
using Furious;
using Furious.Communication;
using Furious.Unity.Configuration;
using NUnit.Framework;

namespace Furious.Core.Tests
{
    [TestFixture]
    public class UnityConfigurationTests
    {
        private const string Config = @"<configuration><unity>
  <typeAliases>
    <typeAlias alias=""IContainerAdapter"" type=""Furious.IContainerAdapter, Furious.Core"" />
    <typeAlias alias=""IStreamUtility"" type=""Furious.IStreamUtility, Furious.Core"" />
    <typeAlias alias=""IFormatter"" type=""Furious.IFormatter, Furious.Core"" />
    <typeAlias alias=""SocketProxy"" type=""Furious.Communication.SocketProxy, Furious.Core"" />
  </typeAliases>
  <containers>
    <container name=""Communication"">
      <types>
        <type type=""IContainerAdapter"" mapTo=""Furious.Unity.UnityContainerAdapter, Furious.Core""><lifetime type=""Singleton"" /></type>
        <type type=""IStreamUtility"" mapTo=""Furious.StreamUtility, Furious.Core""><lifetime type=""Singleton"" /></type>
        <type type=""IFormatter"" mapTo=""Furious.BasicFormatter, Furious.Core"" name=""BasicFormatter"" />
        <type type=""SocketProxy"">
          <lifetime type=""Singleton"" />
          <typeConfig>
            <constructor>
              <param name=""streamUtility"" parameterType=""IStreamUtility"" />
              <param name=""serverAddress"" parameterType=""System.String""><value value=""127.0.0.1"" /></param>
              <param name=""serverPort"" parameterType=""System.Int32""><value type=""System.Int32"" value=""3773"" /></param>
            </constructor>
          </typeConfig>
        </type>
      </types>
    </container>
  </containers>
</unity></configuration>";

        [Test]
        public void ContainerFromXmlResolvesTypesWithTheirLifetimes()
        {
            // As 001 ApplicationRun.ConfigurationXmlFile reads Communication.config.
            var document = new XmlDocument();
            document.LoadXml(Config);
            var configuration = new UnityConfiguration();
            // Load receives the unity element itself, so the XPath picks it out of the
            // configuration root first.
            configuration.Load((XmlElement)document.SelectSingleNode("//unity"));
            var container = new Furious.Unity.UnityContainer();
            // Only the container whose name matches is applied; a different name would leave
            // SocketProxy unconfigured.
            configuration.Configuration(container, "Communication");
            try
            {
                var proxy = container.Resolve<SocketProxy>();
                Assert.That(container.Resolve<SocketProxy>(), Is.SameAs(proxy));
                Assert.That(container.Resolve<IStreamUtility>(), Is.SameAs(container.Resolve<IStreamUtility>()));
                // The proxy's formatter is found by key through the configured adapter.
                Assert.That(proxy.Formatter, Is.InstanceOf<BasicFormatter>());
                // Resolving by the name "BasicFormatter" is required because that is the only
                // registration of IFormatter.
                Assert.That(container.Resolve<IFormatter>("BasicFormatter"),
                            Is.Not.SameAs(container.Resolve<IFormatter>("BasicFormatter")));
            }
            finally
            {
                // CleanAll runs in finally so the adapter is cleared even when an assertion fails.
                container.Resolve<IContainerAdapter>().CleanAll();
            }
        }
    }
}

/*
 * Holds the containers read from a containers element, keyed by container name. It keeps a back
 * reference to the owning UnityConfiguration, so each ContainerConfiguration can reach the shared
 * type aliases while it loads its types.
 */
using System.Collections.Generic;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity.Configuration
{
    /// <summary>
    ///     容器配置集合.
    /// </summary>
    public class ContainerCollectionConfiguration : Dictionary<string, ContainerConfiguration>
    {
        /// <summary>
        ///     Unity配置节.
        /// </summary>
        private UnityConfiguration unityConfiguration;

        /// <summary>
        ///     Unity配置节.
        /// </summary>
        public UnityConfiguration UnityConfiguration
        {
            get { return unityConfiguration; }
            // The UnityConfiguration constructor sets this. It has to be set before Load runs,
            // because ContainerConfiguration.Load reads TypeAliases through it.
            internal set { unityConfiguration = value; }
        }

        #region 配置读取

        /// <summary>
        ///     载入XML配置.
        /// </summary>
        /// <param name="element">读取containers-Element</param>
        public void Load(XmlElement element)
        {
            // Non-element children such as comments and whitespace are skipped. Every element
            // child goes to ContainerConfiguration.Load, which throws unless the element is named
            // container.
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    ContainerConfiguration configuration = new ContainerConfiguration(this);
                    configuration.Load((XmlElement) node);
                    // Names must be unique. Two containers without a name attribute both take the
                    // name 'container', so the second one throws, and containers added before it
                    // stay in the collection.
                    if (ContainsKey(configuration.Name))
                        throw new ConfigurationException("Container {0} Exists!", configuration.Name);
                    Add(configuration.Name, configuration);
                }
            }
        }

        #endregion
    }
}

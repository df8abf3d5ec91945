/*
 * Reads one container element: its name, and the type registrations under its types child. Each
 * registration is parsed by TypeConfiguration against the type aliases of the owning
 * UnityConfiguration, which it reaches through the collection. Later,
 * UnityConfiguration.Configuration reads the resulting Types dictionary and registers each entry
 * in a Unity container.
 */
using System.Collections.Generic;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity.Configuration
{
    /// <summary>
    ///     容器配置实例
    /// </summary>
    public class ContainerConfiguration
    {
        /// <summary>
        ///     容器配置集合实例.
        /// </summary>
        private readonly ContainerCollectionConfiguration collection;

        /// <summary>
        ///     容器名称.
        /// </summary>
        private string name;

        /// <summary>
        ///     容器名称.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        ///     类型配置
        /// </summary>
        public Dictionary<string, TypeConfiguration> Types
        {
            get { return types; }
        }

        /// <summary>
        ///     类型配置
        /// </summary>
        private readonly Dictionary<string, TypeConfiguration> types = new Dictionary<string, TypeConfiguration>();

        /// <summary>
        ///     初始化.
        /// </summary>
        /// <param name="collection">容器配置集合实例</param>
        public ContainerConfiguration(ContainerCollectionConfiguration collection)
        {
            // Load dereferences collection.UnityConfiguration to get the aliases, so the
            // collection passed here must already have it set.
            this.collection = collection;
        }

        /// <summary>
        ///     容器配置集合实例.
        /// </summary>
        public ContainerCollectionConfiguration Collection
        {
            get { return collection; }
        }

        #region 配置读取

        /// <summary>
        ///     载入XML配置.
        /// </summary>
        /// <param name="element">container element</param>
        public void Load(XmlElement element)
        {
            if (!string.Equals("container", element.Name))
                throw new ConfigurationException("Invalid Element :{0}, Read container Error!", element.Name);
            name = element.GetAttribute("name");
            // Without a name attribute, the element name is used, and the check above fixes that
            // to 'container'.
            if (string.IsNullOrEmpty(name))
                name = element.Name;

            XmlNode typesNode = element.SelectSingleNode("./types");

            // A container with no types child loads with an empty Types dictionary.
            if (typesNode == null)
                return;

            foreach (XmlNode node1 in typesNode.ChildNodes)
            {
                if (node1.NodeType == XmlNodeType.Element)
                {
                    TypeConfiguration configuration = new TypeConfiguration();
                    configuration.Load((XmlElement) node1, collection.UnityConfiguration.TypeAliases);

                    // Unnamed entries are keyed by '___' plus the text of the interface type, for
                    // example '___System.IDisposable', so two unnamed mappings of the same
                    // interface clash. Named entries are keyed by their name alone.
                    string key = string.IsNullOrEmpty(configuration.Name)
                                     ? "___" + configuration.InterfaceType
                                     : configuration.Name;

                    // A repeated key ends the load with a ConfigurationException. Entries added
                    // before it stay in Types.
                    if (types.ContainsKey(key))
                        throw new ConfigurationException("Type '{0}' Exists!", configuration.Name);

                    types.Add(key, configuration);
                }
            }
        }

        #endregion
    }
}

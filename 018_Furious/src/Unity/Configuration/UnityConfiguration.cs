/*
 * Root of the unity configuration. Load reads the typeAliases section and then the containers
 * section. Configuration copies the aliases and the type mappings of one named container into an
 * IUnityContainer. Aliases are read first because loading the containers resolves type names
 * through them, and the constructor links the container collection back to this object so the
 * nested loaders can reach those aliases.
 */
using System.Xml;

namespace Furious.Unity.Configuration
{
    public class UnityConfiguration
    {
        private readonly TypeAliasCollection typeAlias = new TypeAliasCollection();

        private readonly ContainerCollectionConfiguration containers = new ContainerCollectionConfiguration();

        /// <summary>
        ///     初始化unity节.
        /// </summary>
        public UnityConfiguration()
        {
            // Without this back reference, ContainerConfiguration.Load could not reach
            // TypeAliases.
            containers.UnityConfiguration = this;
        }

        /// <summary>
        ///     类型别名配置.
        /// </summary>
        public TypeAliasCollection TypeAliases
        {
            get { return typeAlias; }
        }

        /// <summary>
        ///     容器配置集合.
        /// </summary>
        public ContainerCollectionConfiguration Containers
        {
            get { return containers; }
        }

        /// <summary>
        ///     加载xml配置
        /// </summary>
        /// <param name="element">unity</param>
        public void Load(XmlElement element)
        {
            XmlNode typeAliasesNode = element.SelectSingleNode("./typeAliases");
            if (typeAliasesNode != null)
            {
                typeAlias.Load((XmlElement) typeAliasesNode);
            }

            XmlNode containerNodes = element.SelectSingleNode("./containers");
            // Either section may be absent, and Load then leaves that part empty.
            if (containerNodes != null)
                containers.Load((XmlElement) containerNodes);
        }

        /// <summary>
        ///     配置容器.
        /// </summary>
        /// <param name="unityContainer"></param>
        /// <param name="containerKey"></param>
        public void Configuration(IUnityContainer unityContainer, string containerKey)
        {
            // Aliases the target container already has are kept; only keys it lacks are added.
            foreach (var pair in typeAlias)
            {
                if (!unityContainer.TypeAliases.ContainsKey(pair.Key))
                    unityContainer.TypeAliases.Add(pair.Key, pair.Value);
            }

            // An unknown containerKey still leaves the aliases copied, but registers no types.
            if (!containers.ContainsKey(containerKey))
                return;

            ContainerConfiguration configuration = containers[containerKey];

            foreach (var pair in configuration.Types)
            {
                // A fresh UnityType is built for each mapping, and the property list is copied
                // item by item. The registration therefore gets its own list, while the
                // PropertyParam objects in it are the same instances.
                UnityType unityType = new UnityType(
                    pair.Value.InterfaceType,
                    pair.Value.MapToType,
                    pair.Value.Lifetime,
                    pair.Value.Constructor
                    );
                foreach (PropertyParam propertyParam in pair.Value.Propertys)
                {
                    unityType.Propertys.Add(propertyParam);
                }

                // Unnamed mappings, whose dictionary key starts with '___', are registered as the
                // default for their type. Named ones are registered under their name.
                if (string.IsNullOrEmpty(pair.Value.Name))
                    unityContainer.RegisterType(unityType);
                else
                    unityContainer.RegisterType(pair.Value.Name, unityType);
            }
        }
    }
}

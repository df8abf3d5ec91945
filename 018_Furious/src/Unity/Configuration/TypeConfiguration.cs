/*
 * Describes one type mapping: the requested type, the type that implements it, an optional
 * registration name, a lifetime, an optional constructor setup and a list of property injections.
 * It is either built directly through its constructors or filled from a type element by Load. Load
 * resolves each type name through the alias collection first and through Type.GetType otherwise,
 * and hands the nested constructor and property elements to Constructor and PropertyParam.
 * UnityConfiguration later copies these values into a UnityType for registration.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity.Configuration
{
    /// <summary>
    ///     类型配置
    /// </summary>
    public class TypeConfiguration
    {
        /// <summary>
        ///     类型
        /// </summary>
        private Type interfaceType;

        /// <summary>
        ///     实现类.
        /// </summary>
        private Type mapToType;

        /// <summary>
        ///     类型名称
        /// </summary>
        private string name;

        /// <summary>
        ///     构造器配置
        /// </summary>
        private Constructor constructor;

        /// <summary>
        ///     生命周期
        /// </summary>
        private LifetimePolicy lifetime;

        /// <summary>
        ///     类型
        /// </summary>
        public Type InterfaceType
        {
            get { return interfaceType; }
        }

        /// <summary>
        ///     实现类.
        /// </summary>
        public Type MapToType
        {
            get { return mapToType; }
        }

        /// <summary>
        ///     类型名称
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        ///     构造器配置
        /// </summary>
        public Constructor Constructor
        {
            get { return constructor; }
        }

        /// <summary>
        /// 属性配置集合.
        /// </summary>
        public List<PropertyParam> Propertys
        {
            get { return propertys; }
        }

        /// <summary>
        ///     生命周期
        /// </summary>
        public LifetimePolicy Lifetime
        {
            get { return lifetime; }
        }

        /// <summary>
        /// 属性配置集合.
        /// </summary>
        private readonly List<PropertyParam> propertys = new List<PropertyParam>();

        /// <summary>
        ///     类型配置.
        /// </summary>
        /// <param name="interfaceType">类型</param>
        /// <param name="mapToType">实现类</param>
        /// <param name="name">类型名称</param>
        public TypeConfiguration(Type interfaceType, Type mapToType, string name)
        {
            this.interfaceType = interfaceType;
            this.mapToType = mapToType;
            this.name = name;
        }

        /// <summary>
        ///     类型配置.
        /// </summary>
        /// <param name="interfaceType">类型</param>
        /// <param name="mapToType">实现类</param>
        public TypeConfiguration(Type interfaceType, Type mapToType)
        {
            this.interfaceType = interfaceType;
            this.mapToType = mapToType;
            // This form names the mapping after the full name of the implementing type.
            // UnityConfiguration then registers it under that name rather than as the unnamed
            // default.
            name = mapToType.FullName;
        }

        /// <summary>
        ///     类型配置.
        /// </summary>
        /// <param name="mapToType">实现类</param>
        public TypeConfiguration(Type mapToType)
        {
            // With a single type, the mapping points that type at itself and is named by its full
            // name.
            interfaceType = mapToType;
            this.mapToType = mapToType;
            name = mapToType.FullName;
        }

        /// <summary>
        ///     类型配置.
        /// </summary>
        public TypeConfiguration()
        {
        }

        #region 配置读取

        /// <summary>
        ///     读取xml配置.
        /// </summary>
        /// <param name="element">type element</param>
        /// <param name="typeAliases">TypeAliases</param>
        public void Load(XmlElement element, TypeAliasCollection typeAliases)
        {
            if (!string.Equals("type", element.Name))
                throw new ConfigurationException("Invalid Element :{0}, Read type Error!", element.Name);
            // GetAttribute returns an empty string for a missing attribute, so the IsNullOrEmpty
            // checks below cover both absent and empty values.
            string mapTo = element.GetAttribute("mapTo");
            string type = element.GetAttribute("type");

            if (string.IsNullOrEmpty(type))
                throw new ConfigurationException("Invalid TypeConfiguration: {0}, Read type Error", name);
            // A missing mapTo maps the type to itself. For example, type='Logger' with no mapTo
            // gives InterfaceType and MapToType both resolved from 'Logger'.
            if (string.IsNullOrEmpty(mapTo))
                mapTo = type;

            // The name may stay empty. ContainerConfiguration then keys the entry by its interface
            // type, and UnityConfiguration registers it without a name.
            name = element.GetAttribute("name");
            // An alias key wins over a raw type name. Otherwise Type.GetType is called with
            // throwOnError true, so a name that cannot be loaded throws and stops the whole load.
            interfaceType = typeAliases.ContainsKey(type) ? typeAliases[type].Type : Type.GetType(type, true);
            mapToType = typeAliases.ContainsKey(mapTo) ? typeAliases[mapTo].Type : Type.GetType(mapTo, true);

            XmlNode lifetimeNode = element.SelectSingleNode("./lifetime");

            // No lifetime child gives singlecall. A lifetime whose type attribute is Singleton, in
            // any letter case, gives singleton. Any other value leaves lifetime as it was.
            if (lifetimeNode == null)
                lifetime = LifetimePolicy.singlecall;
            else
            {
                string key = ((XmlElement) lifetimeNode).GetAttribute("type");
                if (string.Equals(key, "Singleton", StringComparison.CurrentCultureIgnoreCase))
                    lifetime = LifetimePolicy.singleton;
            }

            //配置构造函数
            XmlNode constructorNode = element.SelectSingleNode("./typeConfig/constructor");

            // Only the first typeConfig/constructor element is read. Without one, Constructor
            // stays null.
            if (constructorNode != null && constructorNode.NodeType == XmlNodeType.Element)
            {
                constructor = new Constructor();
                constructor.Load((XmlElement) constructorNode, typeAliases);
            }

            //配置属性
            XmlNodeList propertyList = element.SelectNodes("./typeConfig/property");

            if (propertyList != null && propertyList.Count > 0)
            {
                // Each property element is parsed and appended in document order.
                // PropertyParam.Load throws if a property lacks name or propertyType, or has
                // neither a value nor a dependency child.
                foreach (XmlNode node in propertyList)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        PropertyParam propertyParam = new PropertyParam();
                        propertyParam.Load((XmlElement) node, typeAliases);
                        propertys.Add(propertyParam);
                    }
                }
            }
        }

        #endregion
    }
}

/*
 * Describes one property injection on a mapped type: the property's name and type, and a setting
 * that supplies its value, either a literal ValueInnerSetting or a DependencyInnerSetting. Load
 * fills these from a property element and, unlike ConstructorParam, requires that a setting be
 * found.
 */
using System;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     属性参数.
    /// </summary>
    public class PropertyParam
    {
        /// <summary>
        ///     注入类型
        /// </summary>
        private InnerSetting setting;

        /// <summary>
        ///     注入参数名称
        /// </summary>
        private string propertyName;

        /// <summary>
        ///     注入参数类型
        /// </summary>
        private Type propertyType;

        /// <summary>
        ///     注入参数类型
        /// </summary>
        public Type PropertyType
        {
            get { return propertyType; }
        }

        /// <summary>
        ///     注入参数名称
        /// </summary>
        public string PropertyName
        {
            get { return propertyName; }
        }

        /// <summary>
        ///     注入类型
        /// </summary>
        public InnerSetting Setting
        {
            get { return setting; }
        }

        /// <summary>
        ///     载入XML配置.
        /// </summary>
        /// <param name="element">param element</param>
        /// <param name="typeAliases">TypeAliases</param>
        public void Load(XmlElement element, TypeAliasCollection typeAliases)
        {
            if (!string.Equals("property", element.Name))
                throw new FuriousException("Invalid Element :{0}, Read Property param error!", element.Name);

            // name and propertyType are both required. GetAttribute gives an empty string for a
            // missing attribute, so absence and emptiness both throw.
            propertyName = element.GetAttribute("name");
            if (string.IsNullOrEmpty(propertyName))
                throw new FuriousException("not found attribute 'name',read property param error!");

            string key = element.GetAttribute("propertyType");
            if (string.IsNullOrEmpty(key))
                throw new FuriousException("not found attribute 'propertyType', read constructor param error!");
            // Alias keys win. Otherwise Type.GetType with throwOnError true throws for an unknown
            // type name.
            propertyType = typeAliases.ContainsKey(key) ? typeAliases[key].Type : Type.GetType(key, true);
              

            // Only the first value or dependency child counts, because the loop breaks there, and
            // other element names are skipped. For example, children <dependency/> then <value/>
            // give a DependencyInnerSetting.
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (string.Equals("value", node.Name))
                    {
                        ValueInnerSetting c = new ValueInnerSetting();
                        c.Load((XmlElement) node, typeAliases);
                        setting = c;
                        break;
                    }
                    if (string.Equals("dependency", node.Name))
                    {
                        DependencyInnerSetting e = new DependencyInnerSetting();
                        e.Load((XmlElement) node, typeAliases);
                        setting = e;
                        break;
                    }
                }
            }

            // A property with neither child throws, so every Load that succeeds leaves Setting
            // set.
            if(setting==null)
                throw new FuriousException("property node must set 'value' or 'dependency'!");
        }
    }
}

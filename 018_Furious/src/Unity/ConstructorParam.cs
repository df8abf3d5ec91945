/*
 * Describes one constructor argument: its name, its type, and how its value is supplied, either as
 * a literal value or as a dependency to resolve. Load reads these from a param element, resolves
 * the type through the aliases or Type.GetType, and picks the setting from the child elements.
 */
using System;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     构造器参数.
    /// </summary>
    public class ConstructorParam
    {
        /// <summary>
        ///     注入类型
        /// </summary>
        private InnerSetting setting;

        /// <summary>
        ///     注入参数名称
        /// </summary>
        private string parameterName;

        /// <summary>
        ///     注入参数类型
        /// </summary>
        private Type parameterType;

        /// <summary>
        ///     注入参数类型
        /// </summary>
        public Type ParameterType
        {
            get { return parameterType; }
        }

        /// <summary>
        ///     注入参数名称
        /// </summary>
        public string ParameterName
        {
            get { return parameterName; }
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
            if (!string.Equals("param", element.Name))
                throw new FuriousException("Invalid Element :{0}, Read constructor param error!", element.Name);

            // Both name and parameterType are required. GetAttribute returns an empty string for a
            // missing attribute, so absent and empty values both throw here.
            parameterName = element.GetAttribute("name");
            if (string.IsNullOrEmpty(parameterName))
                throw new FuriousException("not found attribute 'name',read constructor param error!");

            string key = element.GetAttribute("parameterType");
            if (string.IsNullOrEmpty(key))
                throw new FuriousException("not found attribute 'parameterType', read constructor param error!");
            // Type.GetType is called with throwOnError true, so it throws when the key matches
            // neither an alias nor a loadable type.
            parameterType = typeAliases.ContainsKey(key) ? typeAliases[key].Type : Type.GetType(key, true);

            // The first value or dependency child decides the setting, and the loop stops there;
            // other element names are passed over. With neither child, Setting stays null, unlike
            // PropertyParam, which throws in that case.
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
        }
    }
}

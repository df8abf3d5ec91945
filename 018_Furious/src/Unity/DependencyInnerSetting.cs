/*
 * Setting that supplies an injected value by dependency: a registration name and a type. These are
 * either given to the constructor or read from a dependency element by Load.
 */
using System;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     依赖注入
    /// </summary>
    public class DependencyInnerSetting : InnerSetting
    {
        /// <summary>
        ///     名称.
        /// </summary>
        private string name;

        /// <summary>
        ///     类型
        /// </summary>
        private Type type;

        /// <summary>
        ///     名称.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        ///     类型
        /// </summary>
        public Type Type
        {
            get { return type; }
        }

        /// <summary>
        ///     初始化.
        /// </summary>
        public DependencyInnerSetting()
        {
        }

        /// <summary>
        ///     初始化，并注定义名称, 将根据name主动注入
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="type">类型</param>
        public DependencyInnerSetting(string name, Type type)
        {
            this.name = name;
            this.type = type;
        }

        #region 配置载入.

        public void Load(XmlElement element, TypeAliasCollection typeAliases)
        {
            if (!string.Equals("dependency", element.Name))
                throw new FuriousException("Invalid Element :{0}, Read dependency Error!", element.Name);
            string type = element.GetAttribute("type");
            name = element.GetAttribute("name");
            // The name attribute is required, and an empty one throws before the type is looked
            // up.
            if (string.IsNullOrEmpty(name))
            {
                throw new FuriousException("dependency config error ,'name' is Empty!");
            }
            // The type goes through the aliases first, then through Type.GetType with throwOnError
            // true, which throws for a type it cannot load. For example, a type attribute matching
            // an alias key takes that alias's resolved Type.
            this.type = typeAliases.ContainsKey(type) ? typeAliases[type].Type : Type.GetType(type, true);
        }

        #endregion
    }
}

/*
 * Holds the constructor parameters of a type mapping, read from a constructor element. Its element
 * children are parsed one by one by ConstructorParam, in document order.
 */
using System.Collections.Generic;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     构造器配置
    /// </summary>
    public class Constructor
    {
        private readonly List<ConstructorParam> constructorParams = new List<ConstructorParam>();

        /// <summary>
        ///     构造器参数
        /// </summary>
        public List<ConstructorParam> ConstructorParams
        {
            get { return constructorParams; }
        }

        /// <summary>
        ///     读取Constructor节点.
        /// </summary>
        /// <param name="element">Constructor Element</param>
        /// <param name="typeAliases">TypeAliases</param>
        public void Load(XmlElement element, TypeAliasCollection typeAliases)
        {
            // A wrong element name raises FuriousException here, not ConfigurationException.
            if (!string.Equals("constructor", element.Name))
                throw new FuriousException("Invalid Element :{0}, Read constructor error!", element.Name);

            foreach (XmlNode node in element.ChildNodes)
            {
                // Each element child becomes one parameter, so ConstructorParam.Load rejects any
                // child not named param. An empty constructor element gives an empty list.
                if (node.NodeType == XmlNodeType.Element)
                {
                    ConstructorParam c = new ConstructorParam();
                    c.Load((XmlElement) node, typeAliases);
                    constructorParams.Add(c);
                }
            }
        }
    }
}

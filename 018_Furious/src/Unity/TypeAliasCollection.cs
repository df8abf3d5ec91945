/*
 * Dictionary of type aliases keyed by alias text, filled from a typeAliases element by parsing
 * each element child with TypeAlias.Load.
 */
using System.Collections.Generic;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     类型别名集合
    /// </summary>
    public class TypeAliasCollection : Dictionary<string, TypeAlias>
    {
        #region 配置载入.

        /// <summary>
        ///     读取typeAliases节点.
        /// </summary>
        /// <param name="element">Resolver Element</param>
        public void Load(XmlElement element)
        {
            if (!string.Equals(element.Name, "typeAliases"))
                throw new FuriousException("Invalid Element :{0}, Read typeAliases Error!", element.Name);

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    TypeAlias alias = new TypeAlias();
                    alias.Load((XmlElement) node);
                    // Keys use the default string comparer, so they are case-sensitive. A repeated
                    // alias throws, and aliases added before the repeat stay in the collection.
                    if (ContainsKey(alias.Alias))
                        throw new FuriousException("type alias '{0}' is exists!", alias.Alias);
                    Add(alias.Alias, alias);
                }
            }
        }

        #endregion
    }
}

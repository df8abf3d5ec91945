/*
 * Maps a short alias to a type name, and turns that name into a Type only on the first read of the
 * Type property. Instances come either from the checked constructor or from Load on a typeAlias
 * element. TypeAliasCollection keys them by Alias, and the other loaders look names up there
 * before calling Type.GetType themselves.
 */
using System;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     类型别名
    /// </summary>
    public class TypeAlias
    {
        /// <summary>
        ///     Alias
        /// </summary>
        private string alias;

        /// <summary>
        ///     类型
        /// </summary>
        private string typeDescriptor;

        /// <summary>
        ///     类型
        /// </summary>
        private Type type;

        /// <summary>
        ///     Alias
        /// </summary>
        public string Alias
        {
            get { return alias; }
        }

        /// <summary>
        ///     类型
        /// </summary>
        public string TypeDescriptor
        {
            get { return typeDescriptor; }
        }

        /// <summary>
        ///     类型
        /// </summary>
        public Type Type
        {
            get
            {
                //使用双检锁定
                if (type == null)
                {
                    // Double-checked locking: the second null test stops two threads that both saw
                    // null from each resolving the type. The lock is taken on this instance.
                    lock (this)
                    {
                        if (type == null)
                        {
                            // throwOnError is true, so a bad descriptor throws on the first read
                            // of Type, not when the alias is loaded. Because type stays null after
                            // a throw, a later read tries again.
                            type = Type.GetType(typeDescriptor, true);
                        }
                    }
                }
                return type;
            }
        }

        /// <summary>
        ///     初始化类型别名
        /// </summary>
        public TypeAlias(string alias, string typeDescriptor)
        {
            // Both values are required here. The parameterless constructor skips these checks and
            // relies on Load to fill the fields.
            if (string.IsNullOrEmpty(alias))
                throw new FuriousException("Alias is empty!");
            if (string.IsNullOrEmpty(typeDescriptor))
                throw new FuriousException("type is empty! - {0}", alias);
            this.alias = alias;
            this.typeDescriptor = typeDescriptor;
        }

        /// <summary>
        ///     初始化类型别名
        /// </summary>
        public TypeAlias()
        {
        }

        #region 配置载入.

        public void Load(XmlElement element)
        {
            if (!string.Equals(element.Name, "typeAlias"))
                throw new FuriousException("Invalid Element :{0}, Read TypeAliases Error!", element.Name);
            string alias = element.GetAttribute("alias");
            string type = element.GetAttribute("type");

            // Same rules as the checked constructor: an empty alias or an empty type throws.
            if (string.IsNullOrEmpty(alias))
                throw new FuriousException("alias attribute is empty!");
            if (string.IsNullOrEmpty(type))
                throw new FuriousException("type attribute is empty!");
            this.alias = alias;
            typeDescriptor = type;
        }

        #endregion
    }
}

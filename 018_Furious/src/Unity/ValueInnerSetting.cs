/*
 * Setting that supplies a literal value as text, together with the type it is meant to have. It
 * can be built directly or read from a value element, where a missing type defaults to string.
 */
using System;
using System.Xml;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     值注入.
    /// </summary>
    public class ValueInnerSetting : InnerSetting
    {
        /// <summary>
        ///     值类型.
        /// </summary>
        private Type valueType;

        /// <summary>
        ///     值内容
        /// </summary>
        private string valueDescriptor;

        /// <summary>
        ///     值类型
        /// </summary>
        public Type ValueType
        {
            get { return valueType; }
        }

        /// <summary>
        ///     初始化
        /// </summary>
        public ValueInnerSetting()
        {
        }

        /// <summary>
        ///     初始化
        /// </summary>
        /// <param name="valueDescriptor">值内容</param>
        public ValueInnerSetting(string valueDescriptor)
        {
            // This form leaves ValueType null.
            this.valueDescriptor = valueDescriptor;
        }

        /// <summary>
        /// 值内容
        /// </summary>
        public string ValueDescriptor
        {
            get { return valueDescriptor; }
        }

        /// <summary>
        ///     初始化
        /// </summary>
        /// <param name="valueType">值类型</param>
        /// <param name="valueDescriptor">值内容</param>
        public ValueInnerSetting(Type valueType, string valueDescriptor)
        {
            this.valueType = valueType;
            this.valueDescriptor = valueDescriptor;
        }

        #region 配置载入

        public void Load(XmlElement element, TypeAliasCollection typeAliases)
        {
            if (!string.Equals("value", element.Name))
                throw new FuriousException("Invalid Element :{0}, Read value Error!", element.Name);
            string type = element.GetAttribute("type");
            // GetAttribute returns an empty string for an absent attribute, so a missing type
            // means string. For example, <value value='42'/> gives ValueType string and
            // ValueDescriptor '42'. A type attribute that is present checks the aliases first,
            // then Type.GetType, which throws for an unknown type.
            if (string.IsNullOrEmpty(type))
                valueType = typeof(string);
            else
                valueType = typeAliases.ContainsKey(type) ? typeAliases[type].Type : Type.GetType(type, true);
            // The value text is kept as written and is not converted here. A missing value
            // attribute gives an empty string.
            valueDescriptor = element.GetAttribute("value");
        }

        #endregion
    }
}

/*
 * Base for parameter stores. Subclasses supply ReadConfig and WriteConfig for a Config element and
 * share two helpers. ConvertToValue turns text into a fixed set of primitive types and reports
 * unsupported types through canConvert. ConvertInnerXml collects an element's own text.
 */
using System;
using System.Xml;
using Selvirio.Business.Properties;

namespace Selvirio.Business.SystemParameter
{
    /// <summary>
    /// 系统参数仓储基础类.
    /// <remarks>
    /// 用于扩展系统的仓储类型.
    /// 所有的仓储类型必须向外提供一个<c>ReadConfig</c>和一个<c>WriteConfig</c>方法.
    /// 并且它们的参数类型与返回类型为<c>XmlNode</c>和<c>Object</c>类型.
    /// </remarks>
    /// </summary>
    public abstract class SystemParameterStoreBase : ISystemParameterStore
    {
        /// <summary>
        /// 读取系统参数的配置信息.
        /// </summary>
        /// <param name="parentNode">配置文件的xml节点.</param>
        /// <returns>读到的配置信息.</returns>
        public abstract object ReadConfig(XmlNode parentNode);

        /// <summary>
        /// 保存系统参数的配置信息.
        /// </summary>
        /// <param name="parentNode">配置文件中用于指定配置位置的xml节点.</param>
        /// <param name="configValue">需要保存为配置信息的值.</param>
        public abstract void WriteConfig(XmlNode parentNode, object configValue);
        #region 工具方法

        /// <summary>
        /// 将从配置文件中读取到的字符串按指定类型转换为相应类型的值.
        /// </summary>
        /// <param name="s">从配置文件中读取到的字符串.</param>
        /// <param name="destType">需要转换为的目标类型.</param>
        /// <param name="canConvert">如果能将字符串转换为目标类型,返回true.否则返回false.</param>
        /// <exception cref="InvalidCastException">目标类型是布尔类型时,如果读到的字符串不是真值或假值的表示形式 将产生该异常.</exception>
        protected virtual object ConvertToValue(string s, Type destType, out bool canConvert)
        {
            // canConvert stays true for every supported type, even when the conversion then
            // throws; it turns false only for types with no branch below.
            canConvert = true;
            Type destSourceType = destType;

            // String 类型直接转换
            if (destSourceType == typeof (String))
            {
                // Strings pass through unchanged, including null and empty text.
                return s;
            }

            // result stays null unless a branch runs. At most one type check can match, so the
            // separate ifs act like an else-if chain.
            object result = null;

            if (destSourceType == typeof (Int32))
            {
                // Convert methods throw FormatException or OverflowException for bad text (for
                // example, "3000000000" overflows Int32) and return 0 for null.
                result = Convert.ToInt32(s);
            }
            if (destSourceType == typeof (Int16))
            {
                result = Convert.ToInt16(s);
            }
            if (destSourceType == typeof (UInt32))
            {
                result = Convert.ToUInt32(s);
            }
            if (destSourceType == typeof (UInt16))
            {
                result = Convert.ToUInt16(s);
            }
            if (destSourceType == typeof (Byte))
            {
                result = Convert.ToByte(s);
            }
            if (destSourceType == typeof (SByte))
            {
                result = Convert.ToSByte(s);
            }
            if (destSourceType == typeof (Single))
            {
                // Parsing uses the current culture, so decimal separators follow the machine's
                // settings.
                result = Convert.ToSingle(s);
            }
            if (destSourceType == typeof (Double))
            {
                result = Convert.ToDouble(s);
            }
            if (destSourceType == typeof (Decimal))
            {
                result = Convert.ToDecimal(s);
            }
            if (destSourceType == typeof (Boolean))
            {
                // Accepted spellings ignore case: "y", "Yes", "TRUE", "t" and "1" are true, and
                // the matching set below is false. Anything else, empty text included, throws.
                if (s.Equals("Y", StringComparison.InvariantCultureIgnoreCase) ||
                    s.Equals("YES", StringComparison.InvariantCultureIgnoreCase) ||
                    s.Equals("True", StringComparison.InvariantCultureIgnoreCase) ||
                    s.Equals("T", StringComparison.InvariantCultureIgnoreCase) ||
                    s.Equals("1",StringComparison.InvariantCultureIgnoreCase))
                {
                    result = true;
                }
                else if (s.Equals("N", StringComparison.InvariantCultureIgnoreCase) ||
                         s.Equals("NO", StringComparison.InvariantCultureIgnoreCase) ||
                         s.Equals("False", StringComparison.InvariantCultureIgnoreCase) ||
                         s.Equals("F", StringComparison.InvariantCultureIgnoreCase) ||
                         s.Equals("0",StringComparison.InvariantCultureIgnoreCase))
                {
                    result = false;
                }
                else
                {
                    throw new InvalidCastException(String.Format(MsgResources.SystemParameterStore_BooleanError+":{0}", s));
                }
            }
            if (destSourceType == typeof (DateTime))
            {
                DateTime date;
                // TryParse uses the current culture; unparseable text throws InvalidCastException
                // instead of returning false.
                if (DateTime.TryParse(s, out date))
                {
                    result = date;
                }
                else
                {
                    throw new InvalidCastException(String.Format(MsgResources.SystemParameterStore_DateTimeError+ ":{0}", s));
                }
            }
            if (destSourceType == typeof (Int64))
            {
                result = Convert.ToInt64(s);
            }
            if (destSourceType == typeof (UInt64))
            {
                result = Convert.ToUInt64(s);
            }
            // A converted 0 or false is boxed and therefore non-null, so such values are not
            // reported as unconvertible.
            if (result != null)
            {
                return result;
            }
            // Reached for types with no branch, such as Guid, enums and char, and for a null
            // destType.
            canConvert = false;
            return null;
        }

        /// <summary>
        /// 获取Xml节点中除子节点以外的文本.
        /// </summary>
        /// <param name="node">指定的Xml节点.</param>
        /// <returns>指定的Xml节点中除子节点以外的文本.</returns>
        protected virtual string ConvertInnerXml(XmlNode node)
        {
            // Only direct Text and CDATA children count. For example,
            // <Config>ab<![CDATA[c]]><x>d</x></Config> gives "abc"; comments, whitespace nodes and
            // child elements are skipped.
            string str = "";
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.CDATA ||
                    childNode.NodeType == XmlNodeType.Text)
                {
                    str += childNode.InnerText;
                }
            }
            return str;
        }
        #endregion
    }
}

/*
 * Stores a single value of type T as the text of its node, reusing the base class string
 * conversion. ReadConfig turns the node's direct text into a T through the ConvertToValue
 * override, which picks the target type from T alone. WriteConfig writes the value's text; when
 * the value is not already a T, it first passes through the same parse that ReadConfig will apply.
 */
using System;
using System.Xml;
using Selvirio.Business.Properties;

namespace Selvirio.Business.SystemParameter
{
    /// <summary>
    /// 基本数据类型的系统参数仓储.
    /// </summary>
    /// <typeparam name="T">基本数据类型.</typeparam>
    public class PrimitiveSystemParameterStore<T> : SystemParameterStoreBase
    {
        #region 工具方法

        /// <summary>
        /// 将从配置文件中读取到的字符串按指定类型转换为相应类型的值.
        /// </summary>
        /// <param name="s">从配置文件中读取到的字符串.</param>
        /// <param name="destType">需要转换为的目标类型.</param>
        /// <param name="canConvert">如果能将字符串转换为目标类型,返回true.否则返回false.</param>
        /// <exception cref="InvalidCastException">将字符串转换为指定类型的值时,如果该类型不被支持将产生该异常.</exception>
        protected override object ConvertToValue(string s, Type destType, out bool canConvert)
        {
            // The destType argument is ignored and the target comes only from T, which is why the
            // private overload can pass null.
            Type thisType = typeof (T);
            canConvert = true;
            bool isNullableType = thisType.IsGenericType;
            // Nullable.
            Type destSourceType = isNullableType ? thisType.GetGenericArguments()[0] : typeof (T);

            // Any Nullable<> T is rejected here before the text is examined, so such a store
            // throws even for empty text. Other generic T convert to their first type argument.
            if (isNullableType && thisType.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                throw new Exception(MsgResources.PrimitiveSystemParameterStore_TypeError);
            }
            // Empty or missing text yields default(T) rather than an error: 0 for int, false for
            // bool, null for string.
            if (string.IsNullOrEmpty(s))
            {
                if (isNullableType)
                {
                    return null;
                }
                return default(T);
            }

            return base.ConvertToValue(s, destSourceType, out canConvert);
        }

        private object ConvertToValue(string s, out bool canConvert)
        {
            return ConvertToValue(s, null, out canConvert);
        }
        #endregion

        #region 接口实现
        /// <summary>
        /// 读取系统参数的配置信息.
        /// </summary>
        /// <param name="parentNode">配置文件的xml节点.</param>
        /// <returns>读到的配置信息.</returns>
        public override object ReadConfig(XmlNode parentNode)
        {
            string s = ConvertInnerXml(parentNode);

            bool canConvert;
            object result = ConvertToValue(s, out canConvert);
            if (canConvert)
            {
                return result;
            }
            // Reached only when the base converter does not recognise the type; bad text for a
            // recognised type throws from the converter itself.
            throw new Exception(MsgResources.PrimitiveSystemParameterStore_ConvertError);
        }
        /// <summary>
        /// 保存系统参数的配置信息.
        /// </summary>
        /// <param name="parentNode">配置文件中用于指定配置位置的xml节点.</param>
        /// <param name="configValue">需要保存为配置信息的值.</param>
        public override void WriteConfig(XmlNode parentNode, object configValue)
        {
            // A null value leaves the node's existing text as it was.
            if (configValue == null)
            {
                return;
            }

            // 当保存值本身就是T类型时直接写入即可.
            if (configValue.GetType() == typeof (T))
            {
                parentNode.InnerText = configValue.ToString();
                return;
            }
            bool canConvert;
            // Values of another type go through their string form. For T of bool, the string "yes"
            // becomes true and is written as "True"; for T of int, an empty string is written as
            // "0".
            object value = ConvertToValue(configValue.ToString(), out canConvert);
            if (!canConvert)
            {
                throw new Exception(
                    MsgResources.PrimitiveSystemParameterStore_ValuetError +
                    string.Format("\t{0},{1}", configValue, typeof (T).FullName));
            }
            parentNode.InnerText = value!=null ? value.ToString() : "";
        }
        #endregion
    }
}

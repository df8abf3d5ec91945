/*
 * Supplies fixed Chinese message texts for system parameter conversion and type errors. Texts with
 * placeholders take positional values in brace notation.
 */
namespace Selvirio.Business.Properties
{
    /// <summary>
    /// 系统参数的消息资源
    /// </summary>
    internal static class MsgResources
    {
        /// <summary>{0}: 值, {1}: 类型</summary>
        internal static string IgHashtableSystemParameterStore_ConvertError { get { return "无法将'{0}'转换为{1}"; } }

        /// <summary>
        /// These three have no placeholders, so they name neither the value nor the target type.
        /// </summary>
        internal static string PrimitiveSystemParameterStore_ConvertError { get { return "系统参数值转换失败"; } }

        internal static string PrimitiveSystemParameterStore_TypeError { get { return "系统参数类型不是基本类型"; } }

        internal static string PrimitiveSystemParameterStore_ValuetError { get { return "系统参数值无效"; } }

        /// <summary>{0}: 功能, {1}: 配置编号, {2}: 类型, {3}: 错误</summary>
        internal static string SystemParameterManager_GetConfigConvertError { get { return "功能'{0}'的配置'{1}'无法转换为{2}: {3}"; } }

        /// <summary>
        /// The boolean and date-time texts carry no placeholder and no subject, so the caller must
        /// supply which value failed.
        /// </summary>
        internal static string SystemParameterStore_BooleanError { get { return "不是有效的布尔值"; } }

        internal static string SystemParameterStore_DateTimeError { get { return "不是有效的日期时间"; } }
    }
}

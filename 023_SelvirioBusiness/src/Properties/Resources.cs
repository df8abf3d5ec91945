/*
 * Supplies fixed Chinese display texts as read-only properties for alignment, number base, code
 * rule kinds and their parts, and two barcode error messages.
 */
namespace Selvirio.Business.Properties
{
    /// <summary>
    /// 文本资源
    /// </summary>
    internal static class Resources
    {
        internal static string AlignTypeInfo_AlginLeft { get { return "左对齐"; } }
        internal static string AlignTypeInfo_AlginRight { get { return "右对齐"; } }

        /// <summary>
        /// Captions exist only for bases 10, 16 and 36; any other base has no text here.
        /// </summary>
        internal static string BinaryType10 { get { return "10进制"; } }
        internal static string BinaryType16 { get { return "16进制"; } }
        internal static string BinaryType36 { get { return "36进制"; } }

        /// <summary>
        /// The constant and sequence kinds have sub-captions in the next two groups; the variable
        /// kind has none here.
        /// </summary>
        internal static string RuleTypeInfo_Constant { get { return "常量"; } }
        internal static string RuleTypeInfo_Sequence { get { return "序列"; } }
        internal static string RuleTypeInfo_Variable { get { return "变量"; } }

        /// <summary>
        /// The constant parts cover a prefix and fixed year, month, day and full date values.
        /// </summary>
        internal static string ConstantExtendInfo_Constant_Day { get { return "常量天"; } }
        internal static string ConstantExtendInfo_Constant_FullDate { get { return "常量年月日"; } }
        internal static string ConstantExtendInfo_Constant_Month { get { return "常量月"; } }
        internal static string ConstantExtendInfo_Constant_Prefix { get { return "常量前缀"; } }
        internal static string ConstantExtendInfo_Constant_Year { get { return "常量年"; } }

        /// <summary>
        /// The sequence parts cover year, month and date ranges plus the running number itself.
        /// </summary>
        internal static string SequenceExtendInfo_Sequence_Day { get { return "序列日期"; } }
        internal static string SequenceExtendInfo_Sequence_Month { get { return "序列月"; } }
        internal static string SequenceExtendInfo_Sequence_Sequence { get { return "序列号"; } }
        internal static string SequenceExtendInfo_Sequence_Year { get { return "序列年"; } }

        /// <summary>
        /// Plain error text without a placeholder, so it names neither the rule nor the function.
        /// </summary>
        internal static string BarcodeService_NoFoundRuleMapping { get { return "找不到编码规则映射"; } }

        /// <summary>{0}: 映射列名</summary>
        internal static string Calculator_GetVariableValue_NoFieldValue { get { return "变量列'{0}'没有值"; } }
    }
}

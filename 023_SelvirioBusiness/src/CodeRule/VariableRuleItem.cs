/*
 * Rule item for a variable part of a code, adding only a format string to the base rule item.
 */
using System;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 规则变量子项
    /// </summary>
    [Serializable]
    public class VariableRuleItem : RuleItem {
        public VariableRuleItem(Rule rule, Guid id)
            : base(rule,id) {
        }

        /// <summary>
        /// 格式化
        /// </summary>
        public string FormatString { get; set; }
    }
}

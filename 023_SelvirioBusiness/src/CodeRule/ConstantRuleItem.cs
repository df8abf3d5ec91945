/*
 * A rule item for a constant part of a code, holding a prefix and a format string alongside the
 * inherited rule and id; its extension object is fixed at construction and exposed read-only
 * through Extend.
 */
using System;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 常量规则
    /// </summary>
    [Serializable]
    public class ConstantRuleItem : RuleItem {
        public ConstantRuleItem(Rule rule, ConstantExtend extend, Guid id)
            : base(rule,id) {
            this.extend = extend;
        }

        private readonly ConstantExtend extend;
        /// <summary>
        /// 前缀
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// 格式化
        /// </summary>
        public string FormatString { get; set; }

        /// <summary>
        /// 扩展属性
        /// </summary>
        public ConstantExtend Extend {
            get {
                return extend;
            }
        }
    }
}

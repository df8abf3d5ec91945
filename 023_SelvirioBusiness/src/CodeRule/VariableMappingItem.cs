/*
 * Mapping entry for a variable rule item: SourceColumn holds the mapped column name, and RuleItem
 * yields null unless the stored item is a VariableRuleItem.
 */
using System;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 变量映射项
    /// </summary>
    [Serializable]
    public class VariableMappingItem : MappingItem {
        public new VariableRuleItem RuleItem {
            get {
                return base.RuleItem as VariableRuleItem;
            }
        }

        /// <summary>
        /// 映射字段
        /// </summary>
        public string SourceColumn { get; set; }

        public VariableMappingItem(Guid id, Mapping mapping, RuleItem ruleItem)
            : base(id, mapping, ruleItem) {
        }
    }
}

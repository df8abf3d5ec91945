/*
 * A mapping entry bound to a constant rule item; its RuleItem hides the base property and yields
 * null when the stored item is not a ConstantRuleItem.
 */
using System;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 常量映射项
    /// </summary>
    [Serializable]
    public class ConstantMappingItem : MappingItem {
        public new ConstantRuleItem RuleItem {
            get {
                return base.RuleItem as ConstantRuleItem;
            }
        }
        public ConstantMappingItem(Guid id, Mapping mapping, RuleItem ruleItem)
            : base(id, mapping, ruleItem) {
        }
    }
}

/*
 * Pairs a serial-number rule item with the mapping entry that uses it. SequenceRuleItem fixes its
 * SequenceExtend at construction; SequenceMappingItem adds a UniqueColumns list and a BinaryType,
 * and narrows RuleItem to SequenceRuleItem, returning null if the base item is of another type.
 */
using System;
using System.Collections.Generic;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 流水号子映射
    /// </summary>
    [Serializable]
    public class SequenceRuleItem : RuleItem {

        public SequenceRuleItem(Rule rule, SequenceExtend extend,Guid id)
            : base(rule,id) {
            this.extend = extend;
        }

        private readonly SequenceExtend extend;

        /// <summary>
        /// 流水号状态实例扩展属性
        /// </summary>
        public SequenceExtend Extend {
            get {
                return extend;
            }
        }
    }

    /// <summary>
    /// 流水号规则映射项
    /// </summary>
    [Serializable]
    public class SequenceMappingItem : MappingItem {
        /// <summary>
        /// Created with the item and never replaced, so callers fill this list in place.
        /// </summary>
        private readonly List<String> uniqueColumns = new List<string>();
        public List<string> UniqueColumns {
            get {
                return uniqueColumns;
            }
        }

        public SequenceBinaryTypeExtend BinaryType { get; internal set; } 

        /// <summary>
        /// 获取规则子项
        /// </summary>
        new public SequenceRuleItem RuleItem {
            get {
                return base.RuleItem as SequenceRuleItem;
            }
        }

        public SequenceMappingItem(Guid id, Mapping mapping, RuleItem ruleItem)
            : base(id, mapping, ruleItem) {
        }

    }

}

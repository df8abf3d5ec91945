/*
 * Base for the entries of a Mapping: each ties an id to its owning Mapping and to the RuleItem it
 * applies. Subclasses re-declare RuleItem with a narrower type over the same stored value.
 */
using System;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 映射
    /// </summary>
    [Serializable]
    public abstract class MappingItem {

        /// <summary>
        /// Id
        /// </summary>
        public Guid Id { get; internal set; }

        /// <summary>
        /// 所属规则映射
        /// </summary>
        public Mapping Mapping { get; internal set; }

        /// <summary>
        /// 所属规则子项
        /// </summary>
        public RuleItem RuleItem { get; internal set; }

        protected MappingItem(Guid id, Mapping mapping, RuleItem ruleItem) {
            this.Id = id;
            this.Mapping = mapping;
            this.RuleItem = ruleItem;
        }
    }
}

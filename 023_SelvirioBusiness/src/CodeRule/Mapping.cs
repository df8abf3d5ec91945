/*
 * Models one rule mapping for a code instance: the rule it uses, its position among sibling
 * mappings, the column it writes to and whether a check code is appended. Entrys holds its mapping
 * items in a list created with the object, so it is never null and callers add to it directly;
 * most setters are internal, so only this assembly fills them in.
 */
using System;
using System.Collections.Generic;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 流水号规则映射
    /// </summary>
    [Serializable]
    public class  Mapping {
        public Mapping(Guid id, Guid instanceId, int order, Rule rule) {
                this.Id = id;
                this.InstanceId = instanceId;
                // Order is the key that GetMappings sorts on, ascending, within each store column.
                this.Order = order;
                this.Rule = rule;
        }

        public Mapping() {
            
        }

        /// <summary>
        /// ID
        /// </summary>
        public Guid Id { get; internal set; }

        /// <summary>
        /// 实例ID
        /// </summary>
        public Guid InstanceId { get; internal set; }

        /// <summary>
        /// 所属规则
        /// </summary>
        public Rule Rule { get; internal set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int Order { get; internal set; }

        /// <summary>
        /// 存储列
        /// </summary>
        public string StoreColumn { get; internal set; }

        /// <summary>
        /// 追加校验码
        /// </summary>
        public bool AppendCheckCode { get; internal set; }
        /// <summary>
        /// 验证码长度
        /// </summary>
        public int CheckCodeLength { get; internal set; }

        /// <summary>
        /// 是否默认使用
        /// </summary>
        public bool IsDefaultUse { get; set; } 

        private readonly List<MappingItem> entrys = new List<MappingItem>();

        public List<MappingItem> Entrys {
            get {
                return entrys;
            }
        }
    }
}

using System;

namespace Selvirio.Business.CodeRule {
    /// <summary>
    /// 规则子项
    /// </summary>
    [Serializable]
    public abstract class RuleItem {

        /// <summary>
        /// Rule and Id are fixed at construction. Order can be changed only inside this assembly.
        /// </summary>
        protected RuleItem(Rule rule, Guid id) {
            this.rule = rule;
            this.id = id;
        }

        private readonly Rule rule;
        private readonly Guid id;

        /// <summary>
        /// 所属规则
        /// </summary>
        public Rule Rule {
            get {
                return this.rule;
            }
        }
        /// <summary>
        /// Id
        /// </summary>
        public Guid Id {
            get {
                return this.id;
            }
        }
        /// <summary>
        /// 规则子项简体中文名
        /// </summary>
        public string ChsName { get; set; }

        /// <summary>
        /// 规则子项繁体中文名
        /// </summary>
        public string ChtName { get; set; }

        /// <summary>
        /// 规则子项英文名
        /// </summary>
        public string EnName { get; set; }

        /// <summary>
        /// 规则子项顺序
        /// </summary>
        public int Order { get; internal set; }


        /// <summary>
        /// 对齐方式
        /// </summary>
        public AlignType Align { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// 填充符号
        /// </summary>
        public char FillChar { get; set; }
    }
}

/*
 * Settings for one summary column: which buffer column feeds which summary column, how the values
 * combine, whether grouping must match existing items exactly, and whether limits are checked.
 */
using System;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    /// 汇总记录的动态列.
    /// </summary>
    /// <remarks>
    /// 汇总被分为按表头和按明细汇总. 用于指定表头或明细的数据如何进行汇总.
    /// </remarks>
    [Serializable]
    public class SummaryColumn : IDataExchange<SummaryColumn>
    {
        /// <summary>
        /// Starts as SummaryType.Group, so a new column groups unless SummaryType is set. The
        /// booleans start false and the column names start null.
        /// </summary>
        private SummaryType summaryType = SummaryType.Group;

        #region Public Properties

        /// <summary>
        /// 是否精确的汇总已存在项.
        /// </summary>
        public bool ExactMatchGroup { get; set; }

        /// <summary>
        /// 获取或设置用于汇总的缓存记录的列名.
        /// </summary>
        public string BufferColumnName { get; set; }

        /// <summary>
        /// 获取或设置用于汇总的记录的列名.
        /// </summary>
        public string SummaryColumnName { get; set; }

        /// <summary>
        /// 是否允许检查极限数量.
        /// </summary>
        public bool LimitSummaryValue { get; set; }

        /// <summary>
        /// 获取或设置对记录汇总类型.
        /// </summary>
        public SummaryType SummaryType
        {
            get { return summaryType; }
            set { summaryType = value; }
        }
        #endregion

        #region IDataExchange<SummaryColumn> 成员

        public void Export(DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            throw new System.NotSupportedException();
        }

        public SummaryColumn Import(DataExchangeDocument xmlDoc, System.Xml.XmlNode importNode)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}

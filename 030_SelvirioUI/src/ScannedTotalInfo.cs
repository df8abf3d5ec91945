/*
 * Pairs a terminal's scan totals with the business link they belong to; both are plain settable
 * properties with no checks, so either may be null.
 */
using Furious.Common;
using Selvirio.Business.Terminals;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// 扫描统计关联信息
    /// </summary>
    public class ScannedTotalInfo
    {
        private TerminalRecords _terminalRecords;
        private BillLink _billLink;

        /// <summary>
        /// 扫描统计
        /// </summary>
        public TerminalRecords TerminalRecords { get { return this._terminalRecords; } set { this._terminalRecords = value; } }
        /// <summary>
        /// 业务关联
        /// </summary>
        public BillLink BillLink { get { return this._billLink; } set { this._billLink = value; } }
    }
}

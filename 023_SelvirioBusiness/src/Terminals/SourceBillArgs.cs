/*
 * Event arguments that hand a loaded source bill, its main record and its detail records, to
 * handlers that extend source-bill loading.
 */
using System;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    ///     源单加载扩展方法参数类.
    /// </summary>
    public class SourceBillArgs : EventArgs
    {
        /// <summary>
        ///     构造方法.
        /// </summary>
        /// <param name="sourceBillRecord">源单主数据.</param>
        /// <param name="sourceBillEntryRecords">源单明细数据.</param>
        public SourceBillArgs(IgnoreCaseHashtable sourceBillRecord, IgnoreCaseRecords sourceBillEntryRecords)
        {
            // Both values are stored as given with no null checks; the internal setters let
            // handlers outside this assembly read them but not replace them.
            SourceBillRecord = sourceBillRecord;
            SourceBillEntryRecords = sourceBillEntryRecords;
        }

        /// <summary>
        ///     源单主数据.
        /// </summary>
        public IgnoreCaseHashtable SourceBillRecord { get; internal set; }

        /// <summary>
        ///     源单明细数据.
        /// </summary>
        public IgnoreCaseRecords SourceBillEntryRecords { get; internal set; }
    }
}

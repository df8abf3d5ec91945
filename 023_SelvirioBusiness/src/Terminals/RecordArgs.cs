using System;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    ///     缓存记录事件参数。
    /// </summary>
    public class RecordArgs : EventArgs
    {
        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="action">记录动作。</param>
        /// <param name="record">记录。</param>
        public RecordArgs(RecordAction action, IgnoreCaseHashtable record)
        {
            Action = action;
            Record = record;
        }

        /// <summary>
        ///     记录动作。
        /// </summary>
        public RecordAction Action { get; internal set; }

        /// <summary>
        ///     记录。
        /// </summary>
        public IgnoreCaseHashtable Record { get; internal set; }

        /// <summary>
        ///     The summary item the record is matched to; TerminalRecords holds it in the record
        ///     under "__NewSummaryItem__" while it raises OnValidation.
        /// </summary>
        public ISummaryItem NewSummaryItem
        {
            get { return Record == null ? null : Record["__NewSummaryItem__"] as ISummaryItem; }
        }
    }
}

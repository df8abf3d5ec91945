/*
 * Terminal buffer contract. It holds buffer rows, buffer and summary column definitions and the
 * current summaries, along with calls that delete, update, reject and create rows. Nine events are
 * declared: buffer row ones using RecordArgs, summary ones using SummaryArgs, and a summary item
 * lookup using FindSummaryItemArgs.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
    public interface ITerminalRecords
    {
        IgnoreCaseRecords BufferRecords { get; }

        List<BufferColumn> BufferColumns { get; }

        List<SummaryColumn> SummaryColumns { get; }

        ISummaryCollection Summarys { get; }

        
        /// <summary>
        /// These three calls take params arrays, so one call can pass any number of records,
        /// including none.
        /// </summary>
        void DeleteRecords(params IgnoreCaseHashtable[] records);

        void UpdateRecords(params IgnoreCaseHashtable[] records);

        void RejectRecords(params IgnoreCaseHashtable[] records);
       

        /// <summary>
        /// Takes its own summary column list and returns an ISummaryCollection, separate from the
        /// Summarys property.
        /// </summary>
        ISummaryCollection CalcTempSummary(List<SummaryColumn> summaryCols);

        IgnoreCaseHashtable NewRow();

        /// <summary>
        /// Buffer events come in Rejecting/Rejected and Changing/Changed pairs, with single NewRow
        /// and Validation events.
        /// </summary>
        event EventHandler<RecordArgs> OnBufferRecordRejecting;
        
        event EventHandler<RecordArgs> OnBufferRecordRejected;

        event EventHandler<RecordArgs> OnBufferRecordChanging;

        event EventHandler<RecordArgs> OnBufferRecordChanged;

        event EventHandler<RecordArgs> OnBufferRecordNewRow;

        event EventHandler<RecordArgs> OnValidation;

        event EventHandler<SummaryArgs> OnSummaryRecordChanging;

        event EventHandler<SummaryArgs> OnSummaryRecordChanged;

        event EventHandler<FindSummaryItemArgs> OnFindSummaryItem;
        
    }
}

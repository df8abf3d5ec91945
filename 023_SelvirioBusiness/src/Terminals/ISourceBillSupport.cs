/*
 * Adds source bills to terminal records. SourceBillRecords maps each source bill hashtable to its
 * summary item.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
    public interface ISourceBillSupport
    {
        ITerminalRecords TerminalRecords { get; }

        Dictionary<IgnoreCaseHashtable, ISummaryItem> SourceBillRecords { get; }   

        /// <summary>
        /// The bill header and its entry records are passed together in one call, and two events of
        /// type SourceBillArgs are declared beside it.
        /// </summary>
        void AppendSourceBill(IgnoreCaseHashtable sourceBillRecord, IgnoreCaseRecords sourceBillEntryRecords);

        event EventHandler<SourceBillArgs> BeforeAppendSourceBill;
        
        event EventHandler<SourceBillArgs> AfterAppendSourceBill;
    }
}

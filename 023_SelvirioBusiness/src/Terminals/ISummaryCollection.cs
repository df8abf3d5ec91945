/*
 * A list of summary items that also exposes its terminal records, the summary rows and a map from
 * each summary hashtable to its item.
 */
using System.Collections.Generic;
using Furious.Common;


namespace Selvirio.Business.Terminals
{
    public interface ISummaryCollection : IList<ISummaryItem>
    {
        ITerminalRecords TerminalRecords { get; }

        IgnoreCaseRecords SummaryRecords { get; }

        Dictionary<IgnoreCaseHashtable, ISummaryItem> SummaryMappings { get; }
    }
}

/*
 * One summary row with the detail records behind it.
 */
using Furious.Common;


namespace Selvirio.Business.Terminals
{
    public interface ISummaryItem
    {
        IgnoreCaseHashtable SummaryRecord { get; }

        IgnoreCaseRecords DetailRecords { get; }
    }
}

/*
 * Event callback that passes the sender and a selected metadata table record.
 */
using Furious.Common;

namespace Selvirio.UI
{
    public delegate void MetadataTableSelectChangedEventHandler(object sender, IgnoreCaseHashtable record);
}

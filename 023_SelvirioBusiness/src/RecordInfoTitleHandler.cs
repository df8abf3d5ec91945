/*
 * Callback that turns one record hashtable into a title string.
 */
using Furious.Common;

namespace Selvirio.Business
{
    public delegate string RecordInfoTitleHandler(IgnoreCaseHashtable record);
}

/*
 * No member has the value 0, so default(AccessType) equals neither Read nor Write.
 */
using Furious.Authentication;
using Furious.Common;

namespace Selvirio.Business.PrintService
{
    public enum AccessType
    {
        Read = 1,

        Write = 2
    }
}

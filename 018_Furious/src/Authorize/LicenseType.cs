/*
 * Members use separate bits except Function, which reuses Model's 64, so MaxRecords | LimitDate is
 * 5.
 */
using System;

namespace Furious.Authorize
{
    [Flags]
    public enum LicenseType
    {
        None = 0,

        MaxRecords = 1,

        MaxConnections = 2,

        LimitDate = 4,

        Device = 8,

        DesignPlatform = 16,

        TerminalDevice = 32,

        Model = 64,

        Function = Model
    }
}

/*
 * Plain data holding a validity period, a machine code and a MaxProtocol integer.
 */
using System;

namespace Selvirio.Common
{
    /// <summary>
    /// 授权信息
    /// </summary>
    public class License
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string MachineCode { get; set; }
        public int MaxProtocol { get; set; }
    }
}

/*
 * Bit flags for barcode matching; each nonzero value is a distinct power of two, so modes combine
 * with |.
 */
using System;

namespace Selvirio.K3ErpBusiness
{
    /// <summary>
    /// 条码匹配模式
    /// </summary>
    [Flags]
    public enum SubmitMatchMode
    {
        Default = 0,
        AlwaysMatchMax = 1,
        AlwaysMatchMin = 2,
        OnlyMatchSingle = 4,
        /// <summary>
        /// 源单按数量从大到小排序后匹配
        /// </summary>
        ByIncomingQuantityDescending = 8
    }
}

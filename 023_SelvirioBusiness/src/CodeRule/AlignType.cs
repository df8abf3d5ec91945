/*
 * Two serializable alignment members whose explicit hex values, not their positions, identify
 * them.
 */
namespace Selvirio.Business.CodeRule
{
    using System;

    [Serializable]
    public enum AlignType
    {
        Left = 0xd000001,
        Right = 0xd000002
    }
}

/*
 * Three serializable members whose explicit hex values, not their declaration order, identify each
 * one.
 */
namespace Selvirio.Business.CodeRule
{
    using System;

    [Serializable]
    public enum SequenceBinaryTypeExtend
    {
        BinaryType10 = 0xc010001,
        BinaryType16 = 0xc010002,
        BinaryType36 = 0xc010003
    }
}

/*
 * Three serializable rule kinds with explicit hex values. ConstValue and AutoNumber are aliases
 * that share the values of Constant and Sequence, so Enum.ToString on such a value may return
 * either name.
 */
using System;
namespace Selvirio.Business.CodeRule
{
    [Serializable]
    public enum RuleType
    {
        Constant = 0xa000001,
        Sequence = 0xa000003,
        Variable = 0xa000002,
        ConstValue = Constant,
        AutoNumber = Sequence
    }
}

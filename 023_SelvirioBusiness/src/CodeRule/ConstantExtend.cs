namespace Selvirio.Business.CodeRule
{
    using System;

    [Serializable]
    public enum ConstantExtend
    {
        /// <summary>
        /// Declared out of numeric order; the stored value, not position, identifies each member.
        /// </summary>
        /// <summary>Not chosen yet (a new item of the code rule designer); the calculator gives it no value.</summary>
        Unknown = 0,
        ConstantDay = 0xb000003,
        ConstantFullDate = 0xb000004,
        ConstantMonth = 0xb000002,
        ConstantPrefix = 0xb000006,
        ConstantYear = 0xb000001
    }
}

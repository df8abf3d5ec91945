namespace Selvirio.Business.CodeRule
{
    using System;

    [Serializable]
    public enum SequenceExtend
    {
        /// <summary>
        /// Listed out of numeric order; SequenceYear is 0xc000001 and SequenceDay 0xc000003.
        /// </summary>
        /// <summary>Not chosen yet (a new item of the code rule designer); the calculator gives it no value.</summary>
        Unknown = 0,
        SequenceDay = 0xc000003,
        SequenceMonth = 0xc000002,
        SequenceSequence = 0xc000004,
        SequenceYear = 0xc000001
    }
}

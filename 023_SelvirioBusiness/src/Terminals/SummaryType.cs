namespace Selvirio.Business.Terminals
{
    public enum SummaryType : int
    {
        /// <summary>
        /// Normal is zero, the value of an unset SummaryType.
        /// </summary>
        Normal = 0,
        Group = 1,
        Summary = 2,

        // The names the handheld screens (030 ScmBillForm, 001) use for the three above.
        None = Normal,
        Grouping = Group,
        Sum = Summary,

        // Kinds only the handheld screens name (030 ScmBillForm reads them off its buffer and
        // summary columns).
        Fixed = 3,
        Qty = 4,
        Maximize = 5,
        Equal = 6,
        ServiceCount = 7
    }
}

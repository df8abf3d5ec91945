namespace Selvirio.Business.Terminals
{
    public enum SummaryType : int
    {
        /// <summary>
        /// Normal is zero, the value of an unset SummaryType.
        /// </summary>
        Normal = 0,
        Group = 1,
        Summary = 2
    }
}

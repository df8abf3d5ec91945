namespace Selvirio.Business.Terminals
{
    /// <summary>
    /// No explicit values: Append is 0, Modify 1, Delete 2, so reordering changes them.
    /// </summary>
    public enum SummaryAction
    {
        Append,
        Modify,
        Delete,
        // The handheld screens' name for Delete.
        Remove = Delete
    }
}

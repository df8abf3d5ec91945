namespace Selvirio.Business.Terminals
{
    public enum RecordAction
    {
        AddNew=0,
        Append=1,
        Modify=2,
        Delete=3,
        Reject=4,
        /// <summary>
        /// None is 5, not zero, so an unset RecordAction is AddNew.
        /// </summary>
        None=5,
        // The handheld screens' names: a record that enters the buffer (TerminalRecords raises
        // Append for it) and one that leaves it.
        Add=Append,
        Insert=Append,
        Remove=Delete
    }
}

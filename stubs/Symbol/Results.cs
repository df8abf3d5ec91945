// Stand-in for the Symbol EMDK's Results and Symbol.Exceptions.OperationFailureException: the result codes of
// reader operations (only the ones this stand-in produces) and the exception carrying one.
using System;

namespace Symbol
{
    public enum Results
    {
        SUCCESS = 0,
        /// <summary>A pending read was cancelled (by Flush).</summary>
        READ_CANCELLED = -1610612707
    }
}

namespace Symbol.Exceptions
{
    public class OperationFailureException : Exception
    {
        public OperationFailureException(string message, Results result) : base(message)
        {
            Result = result;
        }

        public Results Result { get; private set; }
    }
}

/*
 * Exception thrown by SessionInspect when a session id is not online or has no passport; every
 * constructor forwards unchanged to FuriousException.
 */
using System;

using System.Runtime.Serialization;

namespace Furious.Authentication
{
    [Serializable]
    public class InvalidSessionException : FuriousException
    {
        public InvalidSessionException(Exception innerException) : base(innerException) { }
        public InvalidSessionException() { }
        public InvalidSessionException(string message) : base(message) { }
        public InvalidSessionException(string message, Exception innerException) : base(message, innerException) { }
        public InvalidSessionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Formats message with paramList through string.Format in FuriousException, so the message
        /// must contain matching {0}-style placeholders.
        /// </summary>
        public InvalidSessionException(string message, params object[] paramList) : base(message, paramList) { }
    }
}

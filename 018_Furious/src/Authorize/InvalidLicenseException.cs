/*
 * Exception for failed license checks, thrown by SessionManagerBase; every constructor forwards
 * unchanged to FuriousException.
 */
using System;

using System.Runtime.Serialization;

namespace Furious.Authorize
{
    [Serializable]
    public class InvalidLicenseException : FuriousException
    {
        public InvalidLicenseException(Exception innerException) : base(innerException) { }
        public InvalidLicenseException() { }
        public InvalidLicenseException(string message) : base(message) { }
        public InvalidLicenseException(string message, Exception innerException) : base(message, innerException) { }
        public InvalidLicenseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// The message is run through string.Format with paramList in FuriousException, so braces
        /// in it must be valid placeholders.
        /// </summary>
        public InvalidLicenseException(string message, params object[] paramList) : base(message, paramList) { }
    }
}

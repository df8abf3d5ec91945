/*
 * Declares a serializable FuriousException subtype whose constructors pass their arguments
 * unchanged to the matching base constructors.
 */
using System;

namespace Furious.Communication
{
    [Serializable]
    public class ServerException:FuriousException
    {
        public ServerException(Exception ex) : base(ex) { }

        public ServerException() { }

        public ServerException(string message) : base(message) { }

        public ServerException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Deserialization constructor lets the exception be rebuilt after crossing a formatter,
        /// for example inside a Response.
        /// </summary>
        public ServerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        public ServerException(string message, params object[] paramList):base(message,paramList){}
    }
}

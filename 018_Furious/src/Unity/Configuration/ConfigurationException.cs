/*
 * Exception type that the configuration readers in this namespace raise, for example on a
 * duplicate container name or a wrong element. Each constructor only forwards its arguments to
 * FuriousException.
 */
using System;
using AsGoodAsItGets.System.Runtime.Serialization;

namespace Furious.Unity.Configuration
{
    /// <summary>
    ///     Unity配置异常
    /// </summary>
    public class ConfigurationException : FuriousException
    {
        public ConfigurationException(Exception innerException) : base(innerException)
        {
        }

        public ConfigurationException()
        {
        }

        public ConfigurationException(string message) : base(message)
        {
        }

        public ConfigurationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The loaders use this form with a message that holds {0} placeholders and the values to
        /// fill them, such as the container or type name.
        /// </summary>
        public ConfigurationException(string message, params object[] paramList) : base(message, paramList)
        {
        }
    }
}

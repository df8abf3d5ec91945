/*
 * Writes a Passport to a stream as its Session followed by its property table, each through the
 * shared Serialization instance, and reads them back in that same order.
 */
using System.IO;
using Selvirio.Common;
using Selvirio.Formatter;

namespace Selvirio.Authentication
{
    /// <summary>
    /// Passport(1504)：会话与属性
    /// </summary>
    public class PassportSerializer : ISerializer
    {
        public void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value)
        {
            var passport = (Passport)value;
            Serialization.Instance.WriteToSteam(stream, passport.session);
            Serialization.Instance.WriteToSteam(stream, passport.properties);
        }

        public object ReadToObject(BinaryReader reader, short typeTag, Stream stream)
        {
            // Reads in the order they were written: the session first, then the properties.
            return new Passport((Session)Serialization.Instance.ReadToObject(stream))
            {
                properties = (IgnoreCaseHashtable)Serialization.Instance.ReadToObject(stream)
            };
        }
    }
}

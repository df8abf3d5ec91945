/*
 * Serializes sessions by type tag: 1501 for a single Session, 1502 for an array and 1503 for a
 * List. A single session is written as its id and then its properties, through the shared
 * Serialization instance. Collections go through its WriteCollection and ReadCollection helpers.
 * Any other tag throws NotSupportedException, whether writing or reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selvirio.Common;
using Selvirio.Formatter;

namespace Selvirio.Authentication
{
    /// <summary>
    /// Session(1501)、Session[](1502)、List&lt;Session&gt;(1503)
    /// </summary>
    public class SessionSerializer : ISerializer
    {
        public void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value)
        {
            switch (typeTag)
            {
                case 1501:
                    var session = (Session)value;
                    // This field order must match the read in case 1501: id first, then
                    // properties.
                    Serialization.Instance.WriteToSteam(stream, session.sessionId);
                    Serialization.Instance.WriteToSteam(stream, session.properties);
                    break;
                case 1502:
                    Serialization.Instance.WriteCollection(writer, stream, (Session[])value);
                    break;
                case 1503:
                    Serialization.Instance.WriteCollection(writer, stream, (List<Session>)value);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        public object ReadToObject(BinaryReader reader, short typeTag, Stream stream)
        {
            switch (typeTag)
            {
                case 1501:
                    return new Session
                    {
                        sessionId = (Guid)Serialization.Instance.ReadToObject(stream),
                        properties = (IgnoreCaseHashtable)Serialization.Instance.ReadToObject(stream)
                    };
                case 1502:
                    return Serialization.Instance.ReadCollection<Session>(reader, stream);
                case 1503:
                    // Wraps what ReadCollection returns in a new List, so the result has the type
                    // that was written under 1503.
                    return new List<Session>(Serialization.Instance.ReadCollection<Session>(reader, stream));
            }
            throw new NotSupportedException();
        }
    }
}

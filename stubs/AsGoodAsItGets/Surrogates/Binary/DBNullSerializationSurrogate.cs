// Stand-in for AsGoodAsItGets' DBNullSerializationSurrogate: writes nothing for DBNull and reads back the
// one DBNull.Value.
using System;

namespace AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary
{
    public class DBNullSerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return DBNull.Value;
        }
    }
}

// Stand-in for AsGoodAsItGets' TypeSerializationSurrogate: writes a Type as its assembly-qualified name and
// reads it back by loading that type.
using System;

namespace AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary
{
    public class TypeSerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            info.AddValue("AssemblyQualifiedName", ((Type)obj).AssemblyQualifiedName);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return Type.GetType(info.GetString("AssemblyQualifiedName"), true);
        }
    }
}

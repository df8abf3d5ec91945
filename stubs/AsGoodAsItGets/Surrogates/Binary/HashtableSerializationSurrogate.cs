// Stand-in for AsGoodAsItGets' HashtableSerializationSurrogate: writes a Hashtable as its keys and values
// and rebuilds the table the formatter allocated, through its type's parameterless constructor, from them.
using System;
using System.Collections;

namespace AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary
{
    public class HashtableSerializationSurrogate : ISerializationSurrogate, IDeferredSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            var table = (Hashtable)obj;
            var keys = new object[table.Count];
            var values = new object[table.Count];
            table.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
                values[i] = table[keys[i]];
            info.AddValue("Keys", keys);
            info.AddValue("Values", values);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            var keys = (object[])info.GetValue("Keys", typeof(object[]));
            var values = (object[])info.GetValue("Values", typeof(object[]));
            var table = (Hashtable)DictionarySurrogates.Construct(obj);
            for (int i = 0; i < keys.Length; i++)
                table.Add(keys[i], values[i]);
            return table;
        }
    }
}

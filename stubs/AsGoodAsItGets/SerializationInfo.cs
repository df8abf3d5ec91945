// Stand-in for AsGoodAsItGets' SerializationInfo: the named values of one object, kept in the framework's
// SerializationInfo that the BinaryFormatter writes and reads.
using Sys = global::System.Runtime.Serialization;

namespace AsGoodAsItGets.System.Runtime.Serialization
{
    public sealed class SerializationInfo
    {
        private readonly Sys.SerializationInfo inner;

        internal SerializationInfo(Sys.SerializationInfo inner)
        {
            this.inner = inner;
        }

        public void AddValue(string name, object value)
        {
            inner.AddValue(name, value);
        }

        public object GetValue(string name, global::System.Type type)
        {
            return inner.GetValue(name, type);
        }

        public string GetString(string name)
        {
            return inner.GetString(name);
        }

        /// <summary>The framework's info this one keeps its values in (so a constructor can pass it on).</summary>
        public static implicit operator Sys.SerializationInfo(SerializationInfo info)
        {
            return info == null ? null : info.inner;
        }
    }
}

// Stand-in for AsGoodAsItGets' ISerializable: a type that writes its own SerializationInfo and is read back
// through a (SerializationInfo, StreamingContext) constructor.
namespace AsGoodAsItGets.System.Runtime.Serialization
{
    public interface ISerializable
    {
        void GetObjectData(SerializationInfo info, StreamingContext context);
    }
}

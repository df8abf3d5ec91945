/*
 * Declares turning an object into bytes and bytes back into an object.
 */
namespace Furious
{
    public interface IFormatter
    {
        byte[] ToBytes(object obj);
        object ToObject(byte[] bytes);
    }
}

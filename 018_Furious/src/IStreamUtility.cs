/*
 * Declares looking up an IFormatter by key, writing an object under a key, and parsing bytes with
 * or without returning the key.
 */
namespace Furious
{
    public interface IStreamUtility
    {
        IFormatter SearchFormatter(string formatterKey);

        byte[] CreateStream(string formatterKey, object obj);

        object ParseStream(byte[] data, out string formatterKey);

        object ParseStream(byte[] data);
    }
}

/*
 * Hash contract for byte arrays and strings, plus conversion of a byte array to a hex string.
 */
namespace Selvirio.Cryptography
{
    public interface ICryptography
    {
        byte[] ComputeHash(byte[] buffer);
        string ComputeHash(string buffer);
        string ByteArrayToHexString(byte[] buffer);
    }
}

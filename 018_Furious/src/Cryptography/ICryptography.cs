/*
 * Declares hashing of byte arrays and strings, and hex text for byte arrays.
 */
namespace Furious.Cryptography
{
    public interface ICryptography
    {
        byte[] ComputeHash(byte[] buffer);

        string ComputeHash(string buffer);

        string ByteArrayToHexString(byte[] buffer);
    }
}

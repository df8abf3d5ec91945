/*
 * Declares token checks with two overloads each for Validate and CreatePassport, one taking user
 * id, password and language code, the other one auth string; CreateTokenAuthInfo returns a string
 * built from an argument hashtable.
 */
namespace LabelCloud.Business.Authentication
{
    using Selvirio.Common;

    public interface ITokenController
    {
        IgnoreCaseHashtable Validate(string userId, string password, string languageCode);

        IgnoreCaseHashtable Validate(string tokenAuthInfo);

        IgnoreCaseHashtable CreatePassport(string userId, string password, string languageCode);

        IgnoreCaseHashtable CreatePassport(string tokenAuthInfo);

        string CreateTokenAuthInfo(IgnoreCaseHashtable args);
    }
}

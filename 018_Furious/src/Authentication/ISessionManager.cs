/*
 * Declares Passport login and logout, Guid-keyed session queries, and reading or resetting the
 * license from raw bytes. Logout and GetAllSessions take a passport id, while IsOnline,
 * UpdateLinkTime and FindPassport take a session id. Only IsOnline, UpdateLinkTime, FindPassport,
 * GetAllSessions and GetAllPassport carry SessionContextFactoryAttribute.
 */
using System;
using System.Collections.Generic;
using Furious.Authorize;

namespace Furious.Authentication
{
    public interface ISessionManager
    {
        Passport Login(AuthenticationInfo authenticationInfo);

        void Logout(Guid passportId);

        [SessionContextFactoryAttribute()]
        bool IsOnline(Guid sessionId);

        [SessionContextFactoryAttribute()]
        void UpdateLinkTime(Guid sessionId);

        [SessionContextFactoryAttribute()]
        Passport FindPassport(Guid sessionId);

        License GetLicenseInfo();

        void ResetLicenseInfo(byte[] fs);

        [SessionContextFactoryAttribute()]
        IList<Session> GetAllSessions(Guid passportId);

        [SessionContextFactoryAttribute()]
        Dictionary<Guid, Passport> GetAllPassport();
    }
}

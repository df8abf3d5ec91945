/*
 * Serializable pairing of a Session with the AuthenticationInfo it was created from, plus its own
 * lazily assigned id. SessionManagerBase keys its table of logged-in users by PassportId and
 * searches it through Session.SessionId.
 */
using System.Runtime.InteropServices;
using System;
using System.Xml.Serialization;

namespace Furious.Authentication
{
    [Serializable]
    public class Passport
    {
        private Guid passportId = System.Guid.Empty;
        private readonly Session session;
        private readonly AuthenticationInfo authInfo;
        
        /// <summary>
        /// Generates a Guid on first read, using a check, a lock and a second check so that
        /// concurrent first readers see one value; after that the id stays fixed, which the
        /// manager's dictionary key relies on.
        /// </summary>
        public Guid PassportId
        {
            get
            {
                if (this.passportId == System.Guid.Empty)
                {
                    lock (this)
                    {
                        if (this.passportId == System.Guid.Empty)
                        {
                            this.passportId = Guid.NewGuid();
                        }
                    }
                }
                return this.passportId;
            }
        }

        public Session Session
        {
            get
            {
                return this.session;
            }
        }

        public AuthenticationInfo AuthInfo
        {
            get
            {
                return this.authInfo;
            }
        }

        public override string ToString()
        {
            // Delegates to AuthInfo, so it needs a non-null AuthInfo.
            return this.authInfo.ToString();
        }

        public Passport(Session session, AuthenticationInfo authInfo)
        {
            this.authInfo = authInfo;
            this.session = session;
        }

        /// <summary>
        /// Leaves Session and AuthInfo null.
        /// </summary>
        public Passport()
        {
        }
    }
}

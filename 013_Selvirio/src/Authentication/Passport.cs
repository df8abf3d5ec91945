/*
 * Pairs a login's Session with a property table. PassportId reads the session's id, so passports
 * built on one Session share the same id.
 */
using System;
using Selvirio.Common;

namespace Selvirio.Authentication
{
    /// <summary>
    /// 登录凭证：会话及用户属性
    /// </summary>
    public class Passport
    {
        internal Session session;

        internal IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        /// Starts a new Session, which draws a fresh Guid as its id.
        /// </summary>
        public Passport()
            : this(new Session())
        {
        }

        public Passport(Session session)
        {
            this.session = session;
        }

        public Session Session
        {
            get { return session; }
        }

        /// <summary>
        /// 凭证标识即会话标识
        /// </summary>
        public Guid PassportId
        {
            get { return session.SessionId; }
        }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }
    }
}

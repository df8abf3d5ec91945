/*
 * A login session made of a Guid id, drawn when the object is created, and a property table.
 */
using System;
using Selvirio.Common;

namespace Selvirio.Authentication
{
    /// <summary>
    /// 登录会话
    /// </summary>
    public class Session
    {
        /// <summary>
        /// SessionSerializer sets this when reading, replacing the new Guid.
        /// </summary>
        internal Guid sessionId = Guid.NewGuid();

        internal IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        public Guid SessionId
        {
            get { return sessionId; }
        }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }
    }
}

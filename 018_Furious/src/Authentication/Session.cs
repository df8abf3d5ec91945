/*
 * Serializable user session holding an id, a creation time and a last-access time.
 * SessionManagerBase refreshes the last-access time through UpdateLastTime whenever IsOnline or
 * UpdateLinkTime matches this session's id.
 */
using System;
using System.Security.Cryptography;



namespace Furious.Authentication
{
    [Serializable]
    public class Session
    {
        private readonly DateTime createTime;
        /// <summary>
        /// Excluded from serialization, so a deserialized Session holds default(DateTime) here
        /// until UpdateLastTime runs.
        /// </summary>
        [NonSerialized]
        private DateTime lastAccessTime;
        /// <summary>
        /// A fresh Guid is assigned at construction, so the Empty branch in the getter only runs
        /// when Session(Guid.Empty) was used; the first read then replaces Empty with a new Guid,
        /// and SessionId never returns Guid.Empty.
        /// </summary>
        private Guid sessionId = System.Guid.NewGuid();

        #region Properties

        public DateTime CreateTime
        {
            get
            {
                return this.createTime;
            }
        }

        public DateTime LastAccessTime
        {
            get
            {
                return this.lastAccessTime;
            }
        }

        public Guid SessionId
        {
            get
            {
                if (this.sessionId == System.Guid.Empty)
                {
                    lock (this)
                    {
                        if (this.sessionId == System.Guid.Empty)
                        {
                            this.sessionId = Guid.NewGuid();
                        }
                    }
                }
                return this.sessionId;
            }
        }

        #endregion

        internal void UpdateLastTime()
        {
            this.lastAccessTime = DateTime.Now;
        }

        /// <summary>
        /// Runs the parameterless constructor first to set both timestamps, then overwrites the
        /// generated id with the given one.
        /// </summary>
        public Session(Guid sessionId)
            : this()
        {
            this.sessionId = sessionId;
        }

        public Session()
        {
            this.createTime = DateTime.Now;
            this.lastAccessTime = DateTime.Now;
        }
    }
}

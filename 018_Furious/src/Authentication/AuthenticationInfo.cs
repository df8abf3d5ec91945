/*
 * Serializable bag of named authentication properties; Login reads its "deviceid" entry when
 * checking design-platform logins.
 */
using System;


using Furious.Common;

namespace Furious.Authentication
{
    [Serializable]
    public class AuthenticationInfo
    {
        /// <summary>
        /// Created once per instance and only exposed through the getter, so callers add entries to
        /// this table rather than replacing it.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        public IgnoreCaseHashtable Properties
        {
            get
            {
                return this.properties;
            }
        }
    }
}

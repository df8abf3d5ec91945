/*
 * Serializable authentication payloads: one adds a user name and password, the other inherits both
 * unchanged.
 */
using System;

namespace Selvirio.Business 
{
    [Serializable]
    public class DevAuthInfo : Furious.Authentication.AuthenticationInfo
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }

    [Serializable]
    public class AccountManagerAuthInfo : DevAuthInfo
    {
    }
}

/*
 * Sign-in information for a user of an ERP account: the account's number, name and connection
 * parameter, the user's id, name and password, and a login type.
 */
using System;

namespace Selvirio.Business
{
    /// <summary>
    /// ERP账套用户的认证信息
    /// </summary>
    [Serializable]
    public class SelvirioAuthInfo : Furious.Authentication.AuthenticationInfo
    {
        public string ErpAccountNumber { get; set; }

        public string ErpAccountName { get; set; }

        public string ErpConnectParam { get; set; }

        public string UserId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// 登录方式(LoginType)
        /// </summary>
        public int LoginType { get; set; }
    }

    /// <summary>
    /// 登录方式
    /// </summary>
    public enum LoginType
    {
        /// <summary>
        /// Zero is also the int property's default, so an unset LoginType reads as Normal.
        /// </summary>
        Normal = 0
    }
}

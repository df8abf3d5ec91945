/*
 * Declares membership management per domain: users identified by login mail, roles identified by
 * role name, role membership and Guid permission keys, and OAuth client credentials.
 */
namespace LabelCloud.Business.Authentication
{
    using Selvirio.Common;
    using System;
    using System.Collections.Generic;

    public interface IMemberShip
    {
        /// <summary>
        /// Users are addressed by domain number plus login mail; create and update take a whole
        /// info hashtable instead.
        /// </summary>
        IgnoreCaseHashtable GetUserDetail(string domainNumber, string loginMail);

        IList<IgnoreCaseHashtable> GetUserList(string domainNumber, IgnoreCaseHashtable filter);

        void CreateUser(string domainNumber, IgnoreCaseHashtable userInfo);

        void UpdateUser(string domainNumber, IgnoreCaseHashtable userInfo);

        void DeleteUser(string domainNumber, string loginMail);

        void EnableUser(string domainNumber, string loginMail);

        void DisableUser(string domainNumber, string loginMail);

        void ChangeUserLoginMail(string domainNumber, string loginMail, string newLoginMail);

        void ResetUserPassword(string domainNumber, string loginMail, string newPassword);

        /// <summary>
        /// ResetUserPassword takes no current password, while ChangeUserPassword takes both the
        /// current and the new password.
        /// </summary>
        void ChangeUserPassword(string domainNumber, string loginMail, string currPassword, string newPassword);

        IList<IgnoreCaseHashtable> GetOAuthAuthList(string domainNumber);

        /// <summary>
        /// ValidateOAuthClientKey and GetOAuthClientScope take no domain number, only client
        /// credentials or a client id.
        /// </summary>
        bool ValidateOAuthClientKey(string clientId, string clientSecret);

        IgnoreCaseHashtable GetOAuthClientScope(string clientId);

        IgnoreCaseHashtable CreateOAuthClientAuthInfo(string domainNumber);

        void DeleteOAuthClientAuthInfo(string domainNumber, string clientId, string clientSecret);

        IgnoreCaseHashtable GetRoleDetail(string domainNumber, string roleName);

        IList<IgnoreCaseHashtable> GetRoleList(string domainNumber, IgnoreCaseHashtable filter);

        void CreateRole(string domainNumber, IgnoreCaseHashtable roleInfo);

        void UpdateRole(string domainNumber, IgnoreCaseHashtable roleInfo);

        void DeleteRole(string domainNumber, string roleName);

        void EnableRole(string domainNumber, string roleName);

        void DisableRole(string domainNumber, string roleName);
        
        void RoleAddUser(string domainNumber, string roleName, string loginMail);

        void RoleRemoveUser(string domainNumber, string roleName, string loginMail);

        /// <summary>
        /// The update, add and remove variants share one signature, differing only in name.
        /// </summary>
        void RoleUpdatePermissions(string domainNumber, string roleName, IList<Guid> permissionKeys);

        void RoleAddPermissions(string domainNumber, string roleName, IList<Guid> permissionKeys);

        void RoleRemovePermissions(string domainNumber, string roleName, IList<Guid> permissionKeys);
    }
}

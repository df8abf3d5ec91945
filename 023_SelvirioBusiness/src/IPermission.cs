/*
 * Per-user permission queries, each marked SessionContextFactory. One returns the user's roles,
 * the other a bool map of one functional's permissions for that user.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Furious.Authentication;

namespace Selvirio.Business
{
    public interface IPermission
    {
        [SessionContextFactory]
        List<RoleInfo> GetSessionRolesByUser(Guid userId);

        [SessionContextFactory]
        IgnoreCaseDictionary<bool> GetFunctionalPermissionByUser(Guid functionalId, Guid userId);

    }
}

using System;

namespace Selvirio.Business
{
    /// <summary>
    /// A role of the user's session (a T_Role row) as IPermission.GetSessionRolesByUser hands it back.
    /// Written from IPermission, its only user, which reads no member of it.
    /// </summary>
    [Serializable]
    public class RoleInfo
    {
    }
}

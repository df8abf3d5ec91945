// Written for the build from its caller (RoleManagerForm, a role's "Set User" node): the users of the role
// (T_RoleMapping rows of dsRoleMapping: FUserID, FUserName, FInstanceName), picked from T_User.
using System.Data;

namespace Selvirio.UI
{
    public class RoleManagerUserFrame : RoleMappingFrameBase
    {
        protected override string MappingSourceKey
        {
            get { return "dsRoleMapping"; }
        }

        protected override string MappingColumn
        {
            get { return "FUserID"; }
        }

        protected override DataTable LoadCandidates()
        {
            return DbSelvirio.ExecuteTable("SELECT t1.FRowID, t1.FName, t2.FName AS FInstanceName FROM T_User t1 LEFT JOIN T_ErpInstance t2 ON t2.FRowID = t1.FInstanceID ORDER BY t2.FName, t1.FName");
        }

        protected override string GetCandidateCaption(DataRow candidate)
        {
            return string.Format("{0} [{1}]", candidate["FName"], candidate["FInstanceName"]);
        }

        protected override void FillMapping(DataRowView mapping, DataRow candidate)
        {
            mapping["FUserName"] = candidate["FName"];
            mapping["FInstanceName"] = candidate["FInstanceName"];
        }
    }
}

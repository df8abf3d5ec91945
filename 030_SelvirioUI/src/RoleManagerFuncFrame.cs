// Written for the build from its caller (RoleManagerForm, a role's "Set Functions" node): the permission schemas
// granted to the role (T_Permission_Setting rows of dsPermission: FSchemaID), picked from T_Permission_Schema.
using System.Data;

namespace Selvirio.UI
{
    public class RoleManagerFuncFrame : RoleMappingFrameBase
    {
        protected override string MappingSourceKey
        {
            get { return "dsPermission"; }
        }

        protected override string MappingColumn
        {
            get { return "FSchemaID"; }
        }

        protected override DataTable LoadCandidates()
        {
            return DbSelvirio.ExecuteTable("SELECT * FROM T_Permission_Schema ORDER BY FOrder");
        }

        protected override string GetCandidateCaption(DataRow candidate)
        {
            return CommonHelper.GetLocalName(candidate);
        }
    }
}

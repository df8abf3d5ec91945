// Written for the build from its caller (FunctionalTreeForm registers it for a function's permission nodes,
// T_Permission_Schema rows of dsPermissionSchema): the permission's key, names, description and whether roles may
// use it by default. FunctionalTreeForm saves the row.
namespace Selvirio.UI
{
    public class PermissionSchemaFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FPermissionKey", "权限关键字");
            AddNames("权限");
            AddText("FDescription", "权限描述");
            AddCheck("FDefaultAccess", "默认允许");
        }
    }
}

// Written for the build from its caller (SourceTableForm registers it for a source column node): a physical column
// of the metadata (T_Metadata_SourceColumn) — its name, owner level and names. SourceTableForm saves the row.
using Furious.Data;

namespace Selvirio.UI
{
    public class SourceColumnFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FColumnName", "物理字段名");
            AddChoice("FOwnerID", "所属级别", SourceTableFrame.Rows((SmartSource)Properties["ErpSource"], "FName"));
            AddNames("字段");
        }
    }
}

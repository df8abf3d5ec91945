// Written for the build from its caller (LogicalTableForm, which registers it for a logical table node and hands it
// ErpSource and CatalogSource): a logical table of the metadata (T_Metadata_LogicalTable) — its alias, owner level,
// catalog and names. LogicalTableForm saves the row and moves the node when the catalog changes.
using Furious.Data;

namespace Selvirio.UI
{
    public class LogicalTableFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FAlias", "逻辑表别名");
            AddChoice("FOwnerID", "所属级别", SourceTableFrame.Rows((SmartSource)Properties["ErpSource"], "FName"));
            AddChoice("FCatalogID", "所属分类", SourceTableFrame.Rows((SmartSource)Properties["CatalogSource"], "FChsName"));
            AddNames("逻辑表");
        }
    }
}

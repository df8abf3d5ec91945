// Written for the build from its caller (SourceTableForm, which registers it for a source table node and hands it
// ErpSource and CatalogSource): a physical table of the metadata (T_Metadata_SourceTable) — its name, owner level,
// catalog and names. SourceTableForm saves the row and moves the node when the catalog changes.
using System.Data;
using Furious.Data;

namespace Selvirio.UI
{
    public class SourceTableFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FTableName", "物理表名");
            AddChoice("FOwnerID", "所属级别", Rows((SmartSource)Properties["ErpSource"], "FName"));
            AddChoice("FCatalogID", "所属分类", Rows((SmartSource)Properties["CatalogSource"], "FChsName"));
            AddNames("数据表");
        }

        /// <summary>Caption and FRowID of every current row of the source.</summary>
        internal static object[] Rows(SmartSource source, string captionField)
        {
            var view = new DataView(source.CurrentTable, string.Empty, string.Empty, DataViewRowState.CurrentRows);
            var items = new object[view.Count * 2];
            for (int i = 0; i < view.Count; i++)
            {
                items[2 * i] = view[i][captionField];
                items[2 * i + 1] = view[i]["FRowID"];
            }
            return items;
        }
    }
}

// Written for the build from its callers (LogicalColumnsFrame.CreateColumnFrame, RelationColumnsFrame's override): the
// column of a logical table (T_Metadata_LogicalColumn) selected in LogicalColumnsFrame — its alias, names, filter and
// whether lookups show and search it (the captions of LogicalTableForm's dsLogicalColumn). LogicalTableForm saves the row.
namespace Selvirio.UI
{
    public class LogicalColumnFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FAlias", "数据列别名");
            AddNames("数据列");
            AddText("FFilter", "过滤条件");
            AddCheck("FCanDisplayOnLookup", "在查找中显示");
            AddCheck("FCanSearchOnLookup", "在查找中搜索");
        }
    }
}

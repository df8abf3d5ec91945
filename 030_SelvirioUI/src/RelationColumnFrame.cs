// Written for the build from its caller (RelationColumnsFrame.CreateColumnFrame): a column a relation table brings into
// the logical table. Besides what LogicalColumnFrame edits it takes the column's join filter (FJoinFilter, which 023's
// SourceBuilder puts into the relation's join).
namespace Selvirio.UI
{
    public class RelationColumnFrame : LogicalColumnFrame
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FJoinFilter", "关联过滤条件");
        }
    }
}

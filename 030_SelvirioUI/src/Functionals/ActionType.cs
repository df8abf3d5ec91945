// Written from its caller (015 U8AppShareLabelControl: AppendActionInfo((int)ActionType.ProgramAction, …)): the kind of
// an action, used as the index of the group it is added to.
namespace Selvirio.UI
{
    public enum ActionType
    {
        ProgramAction
    }
}

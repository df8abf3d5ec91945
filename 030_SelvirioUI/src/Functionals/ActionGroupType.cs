// Written from its caller (004 KdShareLabelControl: AppendActionInfo(ActionGroupType.Share, …)): the named action
// group of a label-making screen; its value is the group's index.
namespace Selvirio.UI
{
    public enum ActionGroupType
    {
        Share
    }
}

/*
 * Label folder states, stored as the integers given to each member.
 */
namespace Selvirio.Business.DataModel
{
    /// <summary>
    /// 标签夹状态(新建的标签夹为0)
    /// </summary>
    public enum LabelFolderState
    {
        DRAFT = 0,
        Audit = 1,
        Invalid = 2
    }
}

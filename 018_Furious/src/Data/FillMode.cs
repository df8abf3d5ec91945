/*
 * Modes numbered 0 to 6 in declared order; All is Full (1) and Default is Snapshot (0).
 */
namespace Furious.Data
{
    public enum FillMode
    {
        Snapshot,

        Full,

        ByParentSource,

        Current,

        Exec,

        Manual,

        Primary,

        All = Full,

        Default = Snapshot
    }
}

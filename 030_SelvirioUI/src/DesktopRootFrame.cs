// Written for the build from its caller (FunctionalTreeForm registers it for the desktop and compact roots of the
// menu, the parentless T_FunctionalNode rows): the root's names. FunctionalTreeForm saves no root (its Save covers
// groups, functions and permissions), so the names are shown read-only.
namespace Selvirio.UI
{
    public class DesktopRootFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FChsName", "名称(简体)").Properties.ReadOnly = true;
            AddText("FChtName", "名称(繁体)").Properties.ReadOnly = true;
            AddText("FEnName", "名称(英文)").Properties.ReadOnly = true;
        }
    }

    /// <summary>The compact (handheld) root: the same as the desktop root's frame.</summary>
    public class CompactRootFrame : DesktopRootFrame
    {
    }
}

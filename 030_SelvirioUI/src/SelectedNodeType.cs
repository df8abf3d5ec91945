namespace Selvirio.UI
{
    /// <summary>
    /// 关联类型
    /// </summary>
    public enum SelectedNodeType
    {
        /// <summary>
        /// 父
        /// </summary>
        ParentSource,
        /// <summary>
        /// 子
        /// </summary>
        ChildSource
    }
    /// <summary>
    /// Tree node kinds for functions, with desktop and compact variants of root, node and function,
    /// plus a permission kind.
    /// </summary>
    internal enum FunctaionalTreeNodeType
    {
        DesktopRoot,
        CompactRoot,
        DesktopNode,
        CompactNode,
        DesktopFunc,
        CompactFunc,
        Permission
    }
}

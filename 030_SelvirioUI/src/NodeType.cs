/*
 * Internal set of six node kinds used inside this UI assembly.
 */
namespace Selvirio.UI
{
    internal enum NodeType
    {
        Source,
        Childs,
        Columns,
        Relations,
        Primarys,
        SearchColumns
    }
}

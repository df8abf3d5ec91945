/*
 * Two fill modes with explicit integer values 0 and 1, which stay fixed if the members are
 * reordered.
 */
namespace Selvirio.Data
{
    public enum FillMode
    {
        Snapshot = 0,
        Full = 1,
    }
}

/*
 * Contract exposing whether an automatic update may run.
 */
namespace Selvirio.AutoUpdate
{
    public interface IAutoUpdate
    {
        bool CanAutoUpdate { get; }
    }
}

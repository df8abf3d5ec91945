/*
 * Declares two parameterless void calls, InitSource and ClearSource.
 */
namespace Selvirio.Business
{
    public interface ILocalSource
    {
        void InitSource();

        void ClearSource();
    }
}

/*
 * Declares turning a Request into a Response and getting the current thread's Request.
 */
namespace Furious.Communication
{
    public interface IServicePortal
    {
        Request GetCurrentThreadRequest();

        Response Invoke(Request request);
    }
}

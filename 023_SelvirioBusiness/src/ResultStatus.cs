/*
 * Four statuses in rising order from Success to Error; default(ResultStatus) is 0, which is
 * Success.
 */
namespace Selvirio.Business
{
    public enum ResultStatus : int
    {
        Success = 0,
        Info = 1,
        Warn = 2,
        Error = 3
    }
}

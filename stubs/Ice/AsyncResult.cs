// Stand-in for ZeroC Ice's asynchronous invocation results and callback delegates.
namespace Ice
{
    public delegate void AsyncCallback(AsyncResult r);

    public delegate void ExceptionCallback(Exception ex);

    public interface AsyncResult
    {
        object getCookie();
    }

    /// <summary>T is the operation's typed success callback (Callback_X_Op).</summary>
    public interface AsyncResult<T> : AsyncResult
    {
        AsyncResult<T> whenCompleted(T cb, ExceptionCallback excb);
    }
}

// Part of the ZeroC Ice stand-in: one outgoing invocation as the generated PrxHelpers drive it
// (prepare, write the parameters, invoke, then wait and read the reply), completed by the
// connection when the reply arrives, or at once for a oneway call.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Ice;

namespace IceInternal
{
    public delegate void ProxyTwowayCallback<T>(AsyncResult r, T cb, ExceptionCallback excb);

    public delegate void ProxyOnewayCallback<T>(T cb);

    public abstract class OutgoingAsync : AsyncResult
    {
        private readonly ObjectPrxHelperBase proxy;
        private readonly string operation;
        private readonly object cookie;
        private readonly object sync = new object();
        private Dictionary<string, string> context;
        private BasicStream os;
        private BasicStream is_;
        private byte replyStatus;
        private Ice.Exception exception;
        private bool completed;
        private AsyncCallback asyncCallback;
        private bool typedCallbackSet;

        internal OutgoingAsync(ObjectPrxHelperBase proxy, string operation, object cookie)
        {
            this.proxy = proxy;
            this.operation = operation;
            this.cookie = cookie;
        }

        private CommunicatorI instance
        {
            get { return proxy.reference__().communicator; }
        }

        /// <summary>r as the result of operation on prx; anything else is a caller's mistake.</summary>
        public static OutgoingAsync check(AsyncResult r, ObjectPrx prx, string operation)
        {
            var outAsync = r as OutgoingAsync;
            if (outAsync == null)
                throw new System.ArgumentException("the result was not returned by a begin_ method of a proxy");
            if (!ReferenceEquals(outAsync.proxy, prx))
                throw new System.ArgumentException("the result was returned by another proxy");
            if (outAsync.operation != operation)
                throw new System.ArgumentException("the result of `" + outAsync.operation + "' cannot end `" + operation + "'");
            return outAsync;
        }

        public void whenCompletedWithAsyncCallback(AsyncCallback cb)
        {
            lock (sync)
            {
                asyncCallback = cb;
                if (!completed)
                    return;
            }
            fire(() => cb(this));
        }

        /// <summary>An explicit context replaces the proxy's, even when it is null (then empty).</summary>
        public void prepare(string operation, OperationMode mode, Dictionary<string, string> ctx, bool explicitCtx, bool synchronous)
        {
            var reference = proxy.reference__();
            reference.communicator.checkDestroyed();
            context = explicitCtx ? (ctx ?? new Dictionary<string, string>()) : reference.context;
            os = null;
        }

        public BasicStream startWriteParams(FormatType format)
        {
            os = new BasicStream(instance);
            return os;
        }

        public void endWriteParams()
        {
        }

        internal void writeEmptyParams()
        {
            os = new BasicStream(instance);
        }

        /// <summary>Sends the request; a oneway call is complete once it is sent.</summary>
        public void invoke()
        {
            var reference = proxy.reference__();
            var connection = reference.getConnection();
            var twoway = reference.twoway;
            connection.sendRequest(this, reference, operation, context, os == null ? new byte[0] : os.finished(), twoway);
            if (!twoway)
                completeReply(Protocol.replyOK, null);
        }

        public void abort(Ice.Exception ex)
        {
            completeException(ex);
        }

        /// <summary>Blocks until the call completes; throws what it failed with; false when the
        /// reply is a user exception.</summary>
        public bool wait()
        {
            lock (sync)
            {
                while (!completed)
                    Monitor.Wait(sync);
            }
            if (exception != null)
                throw exception;
            return replyStatus != Protocol.replyUserException;
        }

        public void throwUserException()
        {
            var typeId = is_.readString();
            throw new RemoteUserException(typeId, is_.readString());
        }

        public BasicStream startReadParams()
        {
            return is_ ?? new BasicStream(instance, null);
        }

        public void endReadParams()
        {
            is_?.checkConsumed();
        }

        internal void readEmptyParams()
        {
            is_?.checkConsumed();
        }

        /// <summary>The call is over: its buffers are let go.</summary>
        public void cacheMessageBuffers()
        {
            os = null;
            is_ = null;
        }

        public object getCookie()
        {
            return cookie;
        }

        internal void completeReply(byte status, BasicStream reply)
        {
            complete(status, reply, null);
        }

        internal void completeException(Ice.Exception ex)
        {
            complete(0, null, ex);
        }

        private void complete(byte status, BasicStream reply, Ice.Exception ex)
        {
            AsyncCallback cb;
            bool typed;
            lock (sync)
            {
                if (completed)
                    return;
                replyStatus = status;
                is_ = reply;
                exception = ex;
                completed = true;
                cb = asyncCallback;
                typed = typedCallbackSet;
                Monitor.PulseAll(sync);
            }
            if (cb != null)
                fire(() => cb(this));
            if (typed)
                fire(fireTypedCallback);
        }

        protected void setTypedCallback()
        {
            lock (sync)
            {
                typedCallbackSet = true;
                if (!completed)
                    return;
            }
            fire(fireTypedCallback);
        }

        internal Ice.Exception completedException
        {
            get { return exception; }
        }

        protected abstract void fireTypedCallback();

        private static void fire(System.Action callback)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    callback();
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine("Ice: exception in an invocation callback: " + ex);
                }
            });
        }
    }

    /// <summary>A call with a typed completion callback: keeps the callbacks whenCompleted gives.</summary>
    public abstract class TypedOutgoingAsync<T> : OutgoingAsync, AsyncResult<T>
    {
        protected T cb;
        protected ExceptionCallback excb;

        internal TypedOutgoingAsync(ObjectPrxHelperBase proxy, string operation, object cookie)
            : base(proxy, operation, cookie)
        {
        }

        public AsyncResult<T> whenCompleted(T cb, ExceptionCallback excb)
        {
            this.cb = cb;
            this.excb = excb;
            setTypedCallback();
            return this;
        }
    }

    /// <summary>A call whose reply carries values; needs a twoway proxy.</summary>
    public class TwowayOutgoingAsync<T> : TypedOutgoingAsync<T>
    {
        private readonly ProxyTwowayCallback<T> completed__;

        internal TwowayOutgoingAsync(ObjectPrxHelperBase proxy, string operation, ProxyTwowayCallback<T> completed, object cookie)
            : base(proxy, operation, cookie)
        {
            completed__ = completed;
        }

        protected override void fireTypedCallback()
        {
            completed__?.Invoke(this, cb, excb);
        }
    }

    /// <summary>A call that returns nothing: over a twoway proxy it still waits for the (empty)
    /// reply, over a oneway proxy it is done once sent.</summary>
    public class OnewayOutgoingAsync<T> : TypedOutgoingAsync<T>
    {
        private readonly ProxyOnewayCallback<T> completed__;

        internal OnewayOutgoingAsync(ObjectPrxHelperBase proxy, string operation, ProxyOnewayCallback<T> completed, object cookie)
            : base(proxy, operation, cookie)
        {
            completed__ = completed;
        }

        protected override void fireTypedCallback()
        {
            if (completedException != null)
                excb?.Invoke(completedException);
            else
                completed__?.Invoke(cb);
        }
    }

    /// <summary>A user exception the peer's servant raised; its type is known only by name here.</summary>
    internal sealed class RemoteUserException : UserException
    {
        private readonly string typeId;

        public RemoteUserException(string typeId, string message) : base(message)
        {
            this.typeId = typeId;
        }

        public override string ice_name()
        {
            return typeId;
        }
    }
}

/*
 * Carries the outcome of a remote call, either a return value or an exception. Which constructor
 * runs is decided by the argument's compile-time type, so an exception typed as object is stored
 * as a return value.
 */
using System;

namespace Selvirio.Communication
{
    /// <summary>
    /// 服务器返回结果
    /// </summary>
    public class Response
    {
        /// <summary>
        /// 返回值
        /// </summary>
        internal object returnValue;

        /// <summary>
        /// 异常
        /// </summary>
        internal Exception exception;

        /// <summary>
        /// 返回值
        /// </summary>
        public object ReturnValue { get { return returnValue; } }

        /// <summary>
        /// 异常
        /// </summary>
        public Exception Exception { get { return exception; } }

        public Response()
        { }

        public Response(Exception exception)
            : this()
        {
            this.exception = exception;
        }

        public Response(object returnValue)
            : this()
        {
            this.returnValue = returnValue;
        }
    }
}

/*
 * Exception carrying an integer error key, which is set only by the constructor that takes one and
 * is otherwise 0. It also carries a stack trace string that, when not empty, replaces the base
 * StackTrace.
 */
using System;
using System.Runtime.Serialization;

namespace Selvirio.Common
{
    /// <summary>
    /// 业务异常，ErrorKey 为错误编码（0 表示未编码）
    /// </summary>
    [Serializable]
    public class SelvirioException : Exception
    {
        /// <summary>
        /// 错误编码
        /// </summary>
        internal int errorKey;

        /// <summary>
        /// 远端的调用堆栈（反序列化时设置）
        /// </summary>
        internal string stackTrace;

        public SelvirioException()
        {
        }

        public SelvirioException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is a format string filled by string.Format, which throws FormatException
        /// when a placeholder has no matching argument.
        /// </summary>
        public SelvirioException(string message, params object[] arguments)
            : base(string.Format(message, arguments))
        {
        }

        public SelvirioException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Takes the inner exception's message, so a null innerException throws
        /// NullReferenceException here.
        /// </summary>
        public SelvirioException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        public SelvirioException(int errorKey, string message)
            : base(message)
        {
            this.errorKey = errorKey;
        }

        protected SelvirioException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public int ErrorKey
        {
            get { return errorKey; }
        }

        public override string StackTrace
        {
            get { return string.IsNullOrEmpty(stackTrace) ? base.StackTrace : stackTrace; }
        }
    }
}

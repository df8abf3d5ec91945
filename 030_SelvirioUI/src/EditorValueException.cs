using System;
using System.Runtime.Serialization;
using DevExpress.XtraEditors;
using Furious;

namespace Selvirio.UI
{
    /// <summary>
    /// 编辑器属性赋值失败异常
    /// </summary>
    public class EditorValueException : FuriousException
    {
        #region Private Member Variables

        /// <summary>
        /// Set by every constructor and never changed afterwards, so the failing editor travels
        /// with the exception.
        /// </summary>
        private readonly BaseEdit editor;

        #endregion

        #region Public Properties

        /// <summary>
        /// 发送异常的编辑器
        /// </summary>
        public BaseEdit Editor
        {
            // Null when the exception was constructed with a null editor.
            get { return this.editor; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// 编辑器属性赋值失败异常
        /// </summary>
        /// <param name="editor">发送异常的编辑器</param>
        /// <param name="innerException">内部异常</param>
        public EditorValueException(BaseEdit editor, Exception innerException)
            : base(innerException)
        {
            this.editor = editor;
        }

        /// <summary>
        /// 编辑器属性赋值失败异常
        /// </summary>
        /// <param name="editor">发送异常的编辑器</param>
        public EditorValueException(BaseEdit editor)
        {
            // No message or inner exception is passed, so the base defaults apply and only the
            // editor identifies the failure.
            this.editor = editor;
        }

        /// <summary>
        /// 编辑器属性赋值失败异常
        /// </summary>
        /// <param name="editor">发送异常的编辑器</param>
        /// <param name="message">异常消息</param>
        public EditorValueException(BaseEdit editor, String message)
            : base(message)
        {
            this.editor = editor;
        }

        /// <summary>
        /// 编辑器属性赋值失败异常
        /// </summary>
        /// <param name="editor">发送异常的编辑器</param>
        /// <param name="message">异常消息</param>
        /// <param name="innerException">内部异常</param>
        public EditorValueException(BaseEdit editor, String message, Exception innerException)
            : base(message, innerException)
        {
            this.editor = editor;
        }

        /// <summary>
        /// 编辑器属性赋值失败异常
        /// </summary>
        /// <param name="editor">发送异常的编辑器</param>
        /// <param name="info">序列化信息</param>
        /// <param name="context">事务上下文</param>
        public EditorValueException(BaseEdit editor, SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The editor is not read from the serialization data; on deserialization the caller
            // supplies it, since an editor control is not carried in the stream.
            this.editor = editor;
        }

        /// <summary>
        /// 带参数的异常构造函数
        /// </summary>
        /// <param name="editor">发送异常的编辑器</param>
        /// <param name="message">异常消息</param>
        /// <param name="paramList">参数列表</param>
        public EditorValueException(BaseEdit editor, String message, params object[] paramList)
            : base(message, paramList)
        {
            this.editor = editor;
        }

        #endregion
    }
}

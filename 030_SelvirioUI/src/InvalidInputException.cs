/*
 * Carries the DevExpress editor whose input was rejected together with the message, so a handler
 * can find and focus the offending control.
 */
using Selvirio.Data;
using System;
using System.Windows.Forms;
using Selvirio.Common;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    /// <summary>
    /// 输入法无效输入异常
    /// </summary>
    public class InvalidInputException : SelvirioException
    {
        public InvalidInputException(DevExpress.XtraEditors.BaseEdit editor, string message)
            : base(message)
        {
            this.Editor = editor;
        }

        public InvalidInputException(DevExpress.XtraEditors.BaseEdit editor, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Editor = editor;
        }

        /// <summary>
        /// Message and arguments are passed unchanged to the matching SelvirioException
        /// constructor.
        /// </summary>
        public InvalidInputException(DevExpress.XtraEditors.BaseEdit editor, string message, params object[] aguments)
            : base(message, aguments)
        {
            this.Editor = editor;
        }

        public InvalidInputException(DevExpress.XtraEditors.BaseEdit editor, Exception innerException)
            : base(innerException)
        {
            this.Editor = editor;
        }

        /// <summary>
        /// 引发此次错误的编辑控件
        /// </summary>
        public DevExpress.XtraEditors.BaseEdit Editor
        {
            get;
            // Only the constructors assign the editor, so it stays fixed for the exception's
            // lifetime.
            private set;
        }

        /// <summary>
        /// Keeps only the editor and uses the base class's parameterless constructor for the
        /// message.
        /// </summary>
        public InvalidInputException(DevExpress.XtraEditors.BaseEdit editor)
        {
            this.Editor = editor;
        }
    }


}

/*
 * Static helpers for the application's message dialogs. Each one formats the message and takes the
 * title from the global "ApplicationTitle" entry or a built-in default. It then passes buttons,
 * icon and default button to LtMessageBoxForm.ShowEx. The question and retry variants turn the
 * dialog result into a bool. OnlineHelp opens a help page through the shell, and MessageGrid shows
 * a table of messages in its own dialog.
 */
using System.Windows.Forms;

namespace Selvirio.UI
{
    /// <summary>
    /// 展示共用的信息框
    /// </summary>
    public static class LtMessageBox
    {

        /// <summary>
        /// 应用程序提示框标题
        /// </summary>
        private static string ApplicatonTitle
        {
            get
            {
                // Read on every call, so a change to the global entry shows in the next dialog.
                return Furious.Common.Global.Instance.ContainsKey("ApplicationTitle")
                           ? Furious.Common.Global.Instance["ApplicationTitle"].ToString()
                           : "提示信息：";
            }
        }

        /// <summary>
        /// Opens the online help page of a key ("Page#Anchor"), read relative to the help address the
        /// server's IGlobalEnvironment gives.
        /// </summary>
        public static void OnlineHelp(string helpKey)
        {
            // The environment object is resolved by the registration name "ServerObj"; the help
            // address comes from it on each call.
            var globalEnv = Selvirio.Common.Global.Instance.Container.Resolve<Selvirio.Business.IGlobalEnvironment>("ServerObj");
            string address = globalEnv.GetOnlineHelpAddress();
            // A null or empty key opens the base address as is. Otherwise the key is resolved
            // relative to it, so a base ending in /help/index.htm with key Orders.htm#Edit becomes
            // .../help/Orders.htm#Edit.
            System.Diagnostics.Process.Start(string.IsNullOrEmpty(helpKey) ? address : new System.Uri(new System.Uri(address), helpKey).ToString());
        }

        /// <summary>
        /// Shows a table of messages (LtMessageGridForm); true when the user confirms.
        /// </summary>
        public static bool MessageGrid(System.Data.DataTable messages, string message, bool showConfirm)
        {
            using (LtMessageGridForm form = new LtMessageGridForm(messages, message, showConfirm))
            {
                // The form is disposed when the dialog closes; any result other than OK gives
                // false.
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        public static void MessageInfo(string message, params object[] arguments)
        {
            // The message is a format string when arguments are given; without them it is shown
            // as it is, so an exception's text with braces is shown too.
            ShowEx(Format(message, arguments), ApplicatonTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 错误
        /// </summary>
        public static void MessageError(string message, params object[] arguments)
        {
            ShowEx(Format(message, arguments), ApplicatonTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 一般
        /// </summary>
        public static void MessageExclamation(string message, params object[] arguments)
        {
            ShowEx(Format(message, arguments), ApplicatonTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 重试
        /// </summary>
        public static bool MessageRetry(string message, params object[] arguments)
        {
            // True only for Retry; Cancel or closing the box gives false.
            return ShowEx(Format(message, arguments), ApplicatonTitle,
                          MessageBoxButtons.RetryCancel, MessageBoxIcon.Question,
                          MessageBoxDefaultButton.Button1) == DialogResult.Retry;
        }

        /// <summary>
        /// 提问
        /// </summary>
        public static bool MessageQuestion(string message, params object[] arguments)
        {
            DialogResult result = ShowEx(Format(message, arguments), ApplicatonTitle,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1);
            // The box offers Yes and No; OK is accepted as well, so a form that returns OK still
            // counts as agreement.
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        /// <summary>
        /// Same as MessageRetry, but the dialog gets the given owner window.
        /// </summary>
        public static bool MessageRetry(IWin32Window handler, string message, params object[] arguments)
        {
            return ShowEx(handler, Format(message, arguments), ApplicatonTitle,
                          MessageBoxButtons.RetryCancel, MessageBoxIcon.Question,
                          MessageBoxDefaultButton.Button1) == DialogResult.Retry;
        }

        private static string Format(string message, object[] arguments)
        {
            // Null or empty arguments leave the text untouched. Otherwise Format("{0} rows", 3)
            // gives "3 rows", and braces that do not match the arguments raise a FormatException.
            return arguments == null || arguments.Length == 0 ? message : string.Format(message, arguments);
        }

        private static DialogResult ShowEx(IWin32Window handler, string message, string applicatonTitle, MessageBoxButtons messageBoxButtons
            , MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton)
        {
            return LtMessageBoxForm.ShowEx(handler, message, applicatonTitle, messageBoxButtons, messageBoxIcon,
                                           messageBoxDefaultButton);
        }

        private static DialogResult ShowEx(string message, string applicatonTitle, MessageBoxButtons messageBoxButtons
         , MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton)
        {
            // Passes no owner window.
            return ShowEx(null, message, applicatonTitle, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);
        }
    }
}

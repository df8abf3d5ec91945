using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    /// <summary>
    /// The message window LtMessageBox shows: message, title, buttons, icon and default button as
    /// given; the answer is the button pressed. A null owner shows it over the active window.
    /// </summary>
    public class LtMessageBoxForm : XtraForm
    {
        public static DialogResult ShowEx(IWin32Window handler, string message, string applicatonTitle,
            MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton)
        {
            return handler == null
                ? MessageBox.Show(message, applicatonTitle, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton)
                : MessageBox.Show(handler, message, applicatonTitle, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);
        }
    }
}

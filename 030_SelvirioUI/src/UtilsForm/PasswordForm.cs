// Written for the build from its caller (ScmBillForm's protected-data commit): asks for a password and
// returns what was typed, or null when the dialog is cancelled.
using System.Windows.Forms;

namespace Selvirio.UI.UtilsForm
{
    public class PasswordForm : Form
    {
        private readonly TextBox password = new TextBox { Dock = DockStyle.Top, PasswordChar = '*' };

        public PasswordForm()
        {
            Button ok = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            Controls.Add(ok);
            Controls.Add(password);
            AcceptButton = ok;
        }

        public static string ShowPasswordInput()
        {
            using (PasswordForm form = new PasswordForm())
            {
                return form.ShowDialog() == DialogResult.OK ? form.password.Text : null;
            }
        }
    }
}

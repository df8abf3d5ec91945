using System.Windows.Forms;
using DevExpress.XtraEditors;
using Constants = Selvirio.Common.Constants;

namespace Selvirio.UI.AppClient
{
    /// <summary>
    /// The desktop client's About box (MainForm's "About"): the program's title and version, the maker's
    /// copyright and the description of the licence the server holds, shown over the main window.
    /// </summary>
    public class AboutBoxForm : XtraForm
    {
        public AboutBoxForm(string licenseDescription, Form owner)
        {
            Owner = owner;
            var text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                Dock = DockStyle.Fill,
                ScrollBars = ScrollBars.Vertical,
                Text = string.Join("\r\n", Constants.ApplicationFullTitle, Constants.Company, Constants.Copyright,
                    string.Empty, licenseDescription)
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
            Text = Constants.ApplicationTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 240);
        }
    }
}

// Written for the build from its callers (SystemConfigForm opens it with Ctrl+online help or btnLogs) and
// LogsCenter (its registry of log windows): while open, the window is registered in LogsCenter.LogWindows and
// shows every text handed to its handler, one per line.
using System;
using System.Windows.Forms;

namespace Selvirio.UI.Logs
{
    public class LogsForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly TextBox txtLogs = new TextBox();
        private readonly string key = Guid.NewGuid().ToString();

        public LogsForm()
        {
            Text = "Logs";
            Width = 640;
            Height = 480;
            txtLogs.Multiline = true;
            txtLogs.ReadOnly = true;
            txtLogs.ScrollBars = ScrollBars.Both;
            txtLogs.Dock = DockStyle.Fill;
            Controls.Add(txtLogs);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LogsCenter.Instance.LogWindows[key] = PrintLog;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            LogsCenter.Instance.LogWindows.Remove(key);
            base.OnFormClosed(e);
        }

        private void PrintLog(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new PrintLogHandler(PrintLog), message);
                return;
            }
            txtLogs.AppendText(message + Environment.NewLine);
        }
    }
}

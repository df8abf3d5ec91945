// Written from its callers: SystemConfigForm opens LogsForm ("调试日志", the debug log window) from its hidden btnLogs and on
// Ctrl+click of its help button; LogsCenter keeps the open log windows' PrintLogHandlers by name. While a log window is open,
// LogsAppender hands every log4net event of the client to those handlers.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace Selvirio.UI.Logs
{
    /// <summary>
    /// 调试日志: shows the client's log lines while it is open.
    /// </summary>
    public class LogsForm : SelvirioForm
    {
        private readonly MemoEdit txtLogs = new MemoEdit();

        public LogsForm()
        {
            this.Text = "调试日志";
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.txtLogs.Dock = DockStyle.Fill;
            this.txtLogs.Properties.ReadOnly = true;
            this.Controls.Add(this.txtLogs);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LogsCenter.Instance.LogWindows[this.GetHashCode().ToString()] = this.PrintLog;
            LogsAppender.Attach();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            LogsCenter.Instance.LogWindows.Remove(this.GetHashCode().ToString());
            base.OnFormClosed(e);
        }

        private void PrintLog(string message)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PrintLogHandler(this.PrintLog), message);
                return;
            }
            this.txtLogs.Text += message + Environment.NewLine;
        }
    }

    /// <summary>
    /// log4net appender of the root logger that prints each event to the open log windows.
    /// </summary>
    internal class LogsAppender : AppenderSkeleton
    {
        private static LogsAppender instance;

        public static void Attach()
        {
            if (instance != null)
            {
                return;
            }
            instance = new LogsAppender { Layout = new log4net.Layout.PatternLayout("%date %-5level %logger - %message%exception") };
            var hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
            hierarchy.Root.AddAppender(instance);
            hierarchy.Configured = true;
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            string message = RenderLoggingEvent(loggingEvent);
            foreach (PrintLogHandler handler in new System.Collections.Generic.List<PrintLogHandler>(LogsCenter.Instance.LogWindows.Values))
            {
                handler(message);
            }
        }
    }
}

/*
 * Starts the client in three stages: it enforces a single instance through a named mutex, runs the
 * auto-updater, and then creates and starts ApplicationRun. When the mutex flag reports another
 * instance, the user can kill the other copy of this executable or quit. If the updater reports
 * that a restart is needed, Main returns instead of starting the application. Each early return,
 * and the finally around Start, releases the handle while hMutex is nonzero, and hMutex is zeroed
 * once it is released early so those later checks skip it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Selvirio.Common;
using Selvirio.AutoUpdate;

namespace Selvirio.AppClient
{
    public static class Program
    {
        /// <summary>
        /// The logger is keyed by ApplicationRun's type, so entries written from Main appear under
        /// that logger's name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ApplicationRun));

        [MTAThread]
        public static void Main()
        {
            bool mutexCreated;
            // The handle is kept in hMutex so later exit paths can release it, and the out flag
            // decides whether the single-instance prompt below is shown.
            var hMutex = WindowsCeApi.CreateMutex("Melnomex7Application", out mutexCreated);
            if (mutexCreated) //已经存在一个实例运行
            {
                // The default button is No (Button2), so an accidental confirm quits this instance
                // rather than killing the other one.
                if (MessageBox.Show("应用程序只允许打开一个,是否强制关闭之前的程序?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    //杀掉之前的程序
                    var ps = WindowsCeApi.GetProcesses();
                    // The assembly's file name from CodeBase is compared case-insensitively with
                    // each process name, and the current process id is skipped; because of the
                    // break, at most one other process is killed.
                    var filePath = Path.GetFileName(Assembly.GetExecutingAssembly().GetName().CodeBase) ?? string.Empty;
                    var selfProcessId = Process.GetCurrentProcess().Id;
                    foreach (var processInfo in ps)
                    {
                        if (filePath.Equals(processInfo.ProcessName, StringComparison.CurrentCultureIgnoreCase) &&
                            processInfo.ProcessId != selfProcessId)
                        {
                            Process.GetProcessById(processInfo.ProcessId).Kill();
                            break;
                        }
                    }
                }
                else
                {
                    // Declining releases the handle and exits before the update check or the
                    // application start.
                    WindowsCeApi.ReleaseMutex(hMutex);
                    return;
                }
                // After the kill, the handle is released and zeroed so none of the release checks
                // further down fire again.
                WindowsCeApi.ReleaseMutex(hMutex);
                hMutex = IntPtr.Zero;
            }
            try
            {
                var client = new AutoUpdateClient();
                bool isFinished;
                // When Update sets isFinished, the user is told to restart and Main returns
                // without starting the application.
                client.Update("Compact", out isFinished);
                if (isFinished)
                {
                    MessageBox.Show("部分更新需要在应用程序重启后才能生效，点击确定后程序将退出！", "系统更新成功", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    if (hMutex != IntPtr.Zero)
                    {
                        WindowsCeApi.ReleaseMutex(hMutex);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                // Update failures are logged; answering Yes continues startup without the update,
                // and No releases the handle and quits.
                Logger.Error(ex);
                if (MessageBox.Show("检测系统更新时发生了意外错误：“" + ex.Message + "”，您要继续运行程序吗？", "系统更新出错",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
                    DialogResult.No)
                {
                    if (hMutex != IntPtr.Zero)
                    {
                        WindowsCeApi.ReleaseMutex(hMutex);
                    }
                    return;
                }
            }
            try
            {
                // The using block disposes ApplicationRun after Start returns or throws, and the
                // finally releases the mutex before that disposal; the outer catch logs failures
                // from the constructor or Dispose, so Main never rethrows.
                using (var run = new ApplicationRun())
                {
                    try
                    {
                        run.Start();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    finally
                    {
                        if (hMutex != IntPtr.Zero)
                        {
                            WindowsCeApi.ReleaseMutex(hMutex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}

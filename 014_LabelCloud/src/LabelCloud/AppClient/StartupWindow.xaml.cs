using System;
using System.Threading.Tasks;
using System.Windows;
using log4net;
using Selvirio.Common;

namespace LabelCloud.AppClient
{
    /// <summary>
    /// Shows the start's progress (StartupWindowState) while the client's data loads off the UI thread.
    /// </summary>
    public partial class StartupWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(StartupWindow));

        private StartupWindow()
        {
            InitializeComponent();
            DataContext = StartupWindowState.Instance;
        }

        /// <summary>
        /// Runs loadFunc on a worker thread, then callback with its result on the UI thread, and closes; returns when closed.
        /// A load that throws is logged and hands the callback an empty result.
        /// </summary>
        public static void Show(Func<IgnoreCaseHashtable> loadFunc, Action<IgnoreCaseHashtable> callback)
        {
            var wnd = new StartupWindow();
            wnd.Loaded += (sender, e) => Task.Run(() =>
            {
                IgnoreCaseHashtable result;
                try
                {
                    result = loadFunc();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    result = new IgnoreCaseHashtable();
                }
                // A callback that throws reaches the application's dispatcher handler; the window closes either way.
                wnd.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        callback(result);
                    }
                    finally
                    {
                        wnd.Close();
                    }
                }));
            });
            wnd.ShowDialog();
        }
    }
}

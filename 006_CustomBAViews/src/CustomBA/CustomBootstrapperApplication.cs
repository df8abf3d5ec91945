/*
 * Hosts the installer UI inside the bootstrapper engine. Run takes a named system-wide mutex so
 * that only one instance goes on. It builds the model, view model and main window, starts
 * detection, then blocks in the WPF dispatcher loop until shutdown and passes the model's final
 * result to Engine.Quit. OnError lets the user end that loop, and TextConverter turns the detected
 * install state into a button label.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CustomBA.Models;
using CustomBA.ViewModels;
using CustomBA.Views;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Application = System.Windows.Application;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;

namespace CustomBA
{
    public class CustomBootstrapperApplication : BootstrapperApplication
    {
        /// <summary>
        /// Holds the single-instance lock; while this process owns it, a second launch gets
        /// createdNew false.
        /// </summary>
        private Mutex _mutex;

        /// <summary>
        /// Static so other classes can reach the UI thread's dispatcher; it is set only on the
        /// first-instance path.
        /// </summary>
        public static Dispatcher Dispatcher { get; set; }

        protected override void Run()
        {
            bool createdNew;
            // Requests initial ownership; the Global prefix makes the name visible across
            // sessions, so a copy started in another session is also turned away.
            _mutex = new Mutex(true, "Global\\MyUniqueWPFApplicationName", out createdNew);
            GC.KeepAlive(_mutex);
            
            if (createdNew)
            {
                Dispatcher = Dispatcher.CurrentDispatcher;

                var bootstrapperApplicationModel = new BootstrapperApplicationModel(this);

                var viewModel = new InstallViewModel(bootstrapperApplicationModel);
                var view = new V2MainView(viewModel);
                bootstrapperApplicationModel.SetWindowHandle(view);

                Engine.Detect();

                view.Show();


                // Blocks here until something calls InvokeShutdown, for example OnError on Yes;
                // only then does Quit run with the model's result.
                Dispatcher.Run();
                
                Engine.Quit(bootstrapperApplicationModel.FinalResult);

            }
            else
            {
                MessageBox.Show("安装程序已经运行中", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                _mutex.Close();
                // Second instance: tells the user, closes its handle and exits with code 0 without
                // building any UI.
                Engine.Quit(0);
            }

        }

        protected override void OnError(ErrorEventArgs args)
        {
            base.OnError(args);
            // Answering Yes stops the dispatcher loop in Run, which then calls Engine.Quit; No
            // only closes the box.
            if (MessageBox.Show(args.ErrorMessage, "我们遇到错误了，是否退出", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Dispatcher.InvokeShutdown();
            }
        }


    }

    public class TextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Present yields the uninstall label and any other state the install label; the value
            // must be an InstallState or the cast throws.
            return (InstallViewModel.InstallState) value == InstallViewModel.InstallState.Present ? "开始卸载" : "开始安装";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

/*
 * Modal wait dialog. Once the window has loaded, it runs a load function on a thread-pool thread
 * through delegate BeginInvoke. It then passes the result to the callback on the UI thread and
 * closes itself. Because ShowDialog blocks, a caller of Show resumes only after the callback has
 * run and the window has closed. One Show overload centres the dialog over a given element and
 * makes that element's window its owner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Selvirio.Common;
using log4net;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// LoadingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingWindow : Window
    {
        private readonly Func<IgnoreCaseHashtable> loadFunc;

        private readonly Action<IgnoreCaseHashtable> callback;

        public LoadingWindow(Func<IgnoreCaseHashtable> loadFunc, Action<IgnoreCaseHashtable> callback)
        {
            InitializeComponent();
            this.loadFunc = loadFunc;
            this.callback = callback;
            // Work starts on Loaded rather than in the constructor, so the window is already
            // showing before the result can try to close it.
            this.Loaded += WaitingBox_Loaded;
        }

        private void WaitingBox_Loaded(object sender, RoutedEventArgs e)
        {
            // OnComplete is called on the worker thread when loadFunc finishes or throws.
            loadFunc.BeginInvoke(OnComplate, this);
        }

        private void OnComplate(IAsyncResult ar)
        {
            // An exception from loadFunc surfaces here, on the worker thread; it is logged and the
            // dialog is closed.
            IgnoreCaseHashtable obj;
            try
            {
                obj = loadFunc.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(typeof(LoadingWindow)).Error(ex);
                Dispatcher.Invoke(new Action(this.Close));
                return;
            }
            // Dispatcher.Invoke blocks the worker until the callback has run and the window is
            // closed on the UI thread. A null callback is skipped.
            Dispatcher.Invoke(new Action<IgnoreCaseHashtable>(resultObj =>
            {
                callback?.Invoke(resultObj);
                this.Close();
            }), obj);
        }

        /// <summary>
        ///  在指定元素上打开
        /// </summary>
        public static void Show(FrameworkElement owner, Func<IgnoreCaseHashtable> loadFunc, Action<IgnoreCaseHashtable> callback)
        {
            var box = new LoadingWindow(loadFunc, callback);
            var ownerWindow = Window.GetWindow(owner);
            box.Owner = ownerWindow;
            var point = owner.PointToScreen(new Point());
            // Example: an owner at screen point (100,200) sized 400x300 and a 200x100 box give
            // Left = 100 + (400-200)/2 = 200 and Top = 200 + (300-100)/2 = 300.
            box.Left = point.X + (owner.ActualWidth - box.Width) / 2;
            box.Top = point.Y + (owner.ActualHeight - box.Height) / 2;
            box.ShowDialog();
        }

        public static void Show(Func<IgnoreCaseHashtable> loadFunc, Action<IgnoreCaseHashtable> callback)
        {
            var box = new LoadingWindow(loadFunc, callback);
            // No owner and no explicit position are set in this overload.
            box.ShowDialog();
        }
    }
}

/*
 * Code-behind for the template store window, which loads the print template list in the background
 * and shows each entry as a view model. On Loaded it queries the app store on a thread-pool
 * thread. It then adds the results on the UI thread to DataSource, which OnApplyTemplate sets as
 * the list control's items. Each view model receives the window's OnDownloadedTemplate callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using Selvirio.Common;
using LabelCloud.Business.AppPlugs;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI.PrintTemplateStore
{
    /// <summary>
    /// TemplateStoreWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateStoreWindow : SelvirioWindow
    {
        public IgnoreCaseHashtable FunctionalInfo { get; set; }

        public Func<PrintTemplateInfo, bool> OnDownloadedTemplate { get; set; }

        /// <summary>
        /// Resolved from the global Unity container on every access, using the registration name
        /// "ServerObj".
        /// </summary>
        protected IAppStore AppStore => Global.Instance.Container
            .Resolve<IAppStore>("ServerObj");

        /// <summary>
        /// The same collection instance stays as ItemsSource, so items added later appear through
        /// its change notifications.
        /// </summary>
        protected IList<PrintTemplateViewModle> DataSource =
            new ObservableCollection<PrintTemplateViewModle>();

        public TemplateStoreWindow()
        {
            // Set before any object initializer runs, so callers such as PrintTemplateDownloadForm
            // can replace it with their own callback.
            OnDownloadedTemplate = data => true;
            InitializeComponent();
            Loaded += TemplateStoreWindow_Loaded;
        }

        private void TemplateStoreWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The server call runs off the UI thread, so the window stays responsive while the
            // list loads.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                // Every exception in this block is caught and ignored, ObjectDisposedException
                // included, and nothing is logged.
                try
                {
                    // Requests the list with the argument 36 and receives one IgnoreCaseHashtable
                    // per template.
                    var templateList = AppStore.GetPrintTemplateList(36);
                    // The collection feeds a control, so additions are sent to the window's
                    // dispatcher. BeginInvoke queues them without blocking the worker thread.
                    Dispatcher.BeginInvoke(new Action<IList<IgnoreCaseHashtable>>(sourceResult =>
                    {
                        foreach (var source in sourceResult)
                        {
                            // The callback is copied at this moment, so a later change to
                            // OnDownloadedTemplate does not reach models already created.
                            DataSource.Add(new PrintTemplateViewModle(source)
                            {
                                OnDownloadedTemplate = OnDownloadedTemplate
                            });
                        }
                    }), templateList);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (Exception)
                {
                    // The list stays empty when the server cannot be reached.
                }
            });
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Assigns the collection directly instead of through a binding.
            PrintTemplateList.ItemsSource = DataSource;
        }
    }
}

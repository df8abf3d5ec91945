/*
 * Uninstall page that starts removal as soon as it appears and offers FinishClose to shut the
 * installer down through the view model.
 */
using System.Windows;
using CustomBA.ViewModels;

namespace CustomBA.Views
{
    /// <summary>
    /// PageV2Uninstall.xaml 的交互逻辑
    /// </summary>
    public partial class PageV2Uninstall
    {
        public PageV2Uninstall()
        {
            InitializeComponent();
            Loaded += Sign_Loaded;
        }

        /// <summary>
        /// Runs UninstallCommand on each Loaded raise, so the page must already carry the
        /// InstallViewModel as its DataContext.
        /// </summary>
        private void Sign_Loaded(object sender, RoutedEventArgs e)
        {
            ((InstallViewModel)DataContext).UninstallCommand.Execute(this);
        }

        public void FinishClose()
        {
            ((InstallViewModel)DataContext).InvokeShutdown.Execute(this);
        }
    }
}

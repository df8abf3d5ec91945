/*
 * Entry page that branches on the detected install state. When nothing is installed it jumps
 * straight to the license page on load. Otherwise it waits for the start button, which leads to
 * either the license or the uninstall page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CustomBA.ViewModels;

namespace CustomBA.Views
{
    /// <summary>
    /// PageV2Welcome.xaml 的交互逻辑
    /// </summary>
    public partial class PageV2Welcome : Page
    {
        /// <summary>
        /// Copied from the view model once on Loaded and reused by the start button, so later state
        /// changes are not seen here.
        /// </summary>
        private InstallViewModel.InstallState State;
        private NavigationService _nav;
        public PageV2Welcome()
        {
            InitializeComponent();
            this.Loaded += Sign_Loaded;
        }

        private void Sign_Loaded(object sender, RoutedEventArgs e)
        {
            _nav = NavigationService.GetNavigationService(this);

            State = ((InstallViewModel)DataContext).State;
            // Auto-advance path: with NotPresent the user never has to press start.
            if (State == InstallViewModel.InstallState.NotPresent)
            {
                _nav?.Navigate(new PageV2License() {DataContext = this.DataContext});
            }
        }

        private void BtnStart_OnClick(object sender, RoutedEventArgs e)
        {
            if (State == InstallViewModel.InstallState.NotPresent)
            {
                _nav?.Navigate(new PageV2License() { DataContext = this.DataContext });
            }
            else
            {
                // Any state other than NotPresent, including Present, goes to removal.
                _nav?.Navigate(new PageV2Uninstall() { DataContext = this.DataContext });
            }
            
        }

    }
}

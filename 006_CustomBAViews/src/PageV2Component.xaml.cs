/*
 * Component-selection page whose button marks the agreement as accepted on the shared view model
 * and moves on to the setup page, passing the same view model along.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CustomBA.ViewModels;

namespace CustomBA.Views
{
    /// <summary>
    /// PageV2Component.xaml 的交互逻辑
    /// </summary>
    public partial class PageV2Component : Page
    {
        private NavigationService _nav;
        public PageV2Component()
        {
            InitializeComponent();
            this.Loaded += Sign_Loaded;
        }

        private void Sign_Loaded(object sender, RoutedEventArgs e)
        {
            // Taken on Loaded because the page is not yet hosted in a frame during the
            // constructor; until then _nav stays null and clicks do nothing.
            _nav = NavigationService.GetNavigationService(this);
        }

        
        private void BtnSetup_OnClick(object sender, RoutedEventArgs e)
        {
            ((InstallViewModel)DataContext).IsAgreeCheck = true;
            _nav?.Navigate(new PageV2Setup() { DataContext = this.DataContext });
        }

        
    }
}

/*
 * Setup page that moves to the finish page, either from its button or from a public NextPage call;
 * both paths hand the same view model onward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CustomBA.ViewModels;

namespace CustomBA.Views
{
    /// <summary>
    /// PageV2Setup.xaml 的交互逻辑
    /// </summary>
    public partial class PageV2Setup : Page
    {
        private NavigationService _nav;
        public PageV2Setup()
        {
            InitializeComponent();
            this.Loaded += Sign_Loaded;
        }

        private void Sign_Loaded(object sender, RoutedEventArgs e)
        {
            // Looked up on Loaded, since the page has no navigation service until a frame hosts
            // it.
            _nav = NavigationService.GetNavigationService(this);
        }

        private void BtnSetup_OnClick(object sender, RoutedEventArgs e)
        {
            _nav?.Navigate(new PageV2Finish() { DataContext = this.DataContext });
        }

        /// <summary>
        /// Does the same navigation as the button handler, but callers outside the page can use it;
        /// it does nothing if called before Loaded.
        /// </summary>
        public void NextPage()
        {
            _nav?.Navigate(new PageV2Finish() { DataContext = this.DataContext });
        }

    }
}

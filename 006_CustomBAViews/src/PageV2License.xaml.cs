/*
 * License page where accepting sets the agreement flag on the shared view model and navigates to
 * the component page with that same data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CustomBA.ViewModels;
using RichTextBox = System.Windows.Controls.RichTextBox;

namespace CustomBA.Views
{
    /// <summary>
    /// PageV2License.xaml 的交互逻辑
    /// </summary>
    public partial class PageV2License : Page
    {
        private NavigationService _nav;
        public PageV2License()
        {
            InitializeComponent();
            this.Loaded += Sign_Loaded;
        }

        private void Sign_Loaded(object sender, RoutedEventArgs e)
        {
            // Resolved only after Loaded; a click before that finds _nav null, and the
            // null-conditional call ignores it.
            _nav = NavigationService.GetNavigationService(this);
        }

        private void BtnAccept_OnClick(object sender, RoutedEventArgs e)
        {
            ((InstallViewModel)DataContext).IsAgreeCheck = true;
            _nav?.Navigate(new PageV2Component(){DataContext = this.DataContext});
        }
    }
}

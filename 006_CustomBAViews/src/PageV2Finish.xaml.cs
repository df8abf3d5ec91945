/*
 * Final page of the wizard, with no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace CustomBA.Views
{
    /// <summary>
    /// PageV2Finish.xaml 的交互逻辑
    /// </summary>
    public partial class PageV2Finish : Page
    {
        public PageV2Finish()
        {
            InitializeComponent();
        }
    }
}

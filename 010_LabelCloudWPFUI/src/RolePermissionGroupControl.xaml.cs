/*
 * Shows one permission channel's groups: once the template is applied, the list binds to the
 * Groups of the PermissionChannelInfo in DataContext.
 */
using System.Windows.Controls;

namespace LabelCloud.WPFUI
{
    public partial class RolePermissionGroupControl : UserControl
    {
        public RolePermissionGroupControl()
        {
            InitializeComponent();
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            GroupList.ItemsSource = ((RoleInfo.PermissionChannelInfo)this.DataContext).Groups;
        }
    }
}

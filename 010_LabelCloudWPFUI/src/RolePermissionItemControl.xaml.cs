/*
 * Shows one functional's permissions: once the template is applied, the list binds to the
 * Permissions of the PermissionFunctionalInfo in DataContext.
 */
using System.Windows.Controls;

namespace LabelCloud.WPFUI
{
    public partial class RolePermissionItemControl : UserControl
    {
        public RolePermissionItemControl()
        {
            InitializeComponent();
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ItemList.ItemsSource = ((RoleInfo.PermissionFunctionalInfo)this.DataContext).Permissions;
        }
    }
}

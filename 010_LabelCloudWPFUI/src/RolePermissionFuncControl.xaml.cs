/*
 * Shows one permission group's functionals: once the template is applied, the list binds to the
 * Functionals of the PermissionGroupInfo in DataContext.
 */
using System.Windows.Controls;

namespace LabelCloud.WPFUI
{
    public partial class RolePermissionFuncControl : UserControl
    {
        public RolePermissionFuncControl()
        {
            InitializeComponent();
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            FunctionalList.ItemsSource = ((RoleInfo.PermissionGroupInfo)this.DataContext).Functionals;
        }
    }
}

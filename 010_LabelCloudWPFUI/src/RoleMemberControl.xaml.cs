/*
 * Shows a role's users, each with a membership flag, and writes changes to the server. The list
 * binds to RoleMembers of the RoleInfo in DataContext. The shared UserItemCommand adds or removes
 * one user, by login mail, according to the flag the user just set.
 */
using System.Windows;
using System.Windows.Controls;
using LabelCloud.Business.Authentication;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;
using System.Windows.Input;

namespace LabelCloud.WPFUI
{
    public partial class RoleMemberControl : UserControl
    {
        public static ICommand UserItemCommand = new UserItemCommandImp();
        public RoleMemberControl()
        {
            InitializeComponent();
            Loaded += RoleMemberControl_Loaded;
        }

        void RoleMemberControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // DataContext must already be a RoleInfo when the template is applied: any other type
            // throws InvalidCastException, and null throws NullReferenceException.
            lstMember.ItemsSource = ((RoleInfo)this.DataContext).RoleMembers;
        }

        class UserItemCommandImp : CommandBase
        {
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                RoleInfo.RoleUserInfo roleUserInfo = parameter as RoleInfo.RoleUserInfo;
                if (roleUserInfo == null) return;
                // When the command runs, FIsMember already holds the user's new choice, so true
                // means add and false means remove.
                bool newValue = roleUserInfo.FIsMember;

                IMemberShip membership = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                try
                {
                    if (newValue)
                    {
                        membership.RoleAddUser(Global.Instance.GetDomainNumber(), roleUserInfo.RoleInfo.FName, roleUserInfo.FLoginMail);
                    }
                    else
                    {
                        membership.RoleRemoveUser(Global.Instance.GetDomainNumber(), roleUserInfo.RoleInfo.FName, roleUserInfo.FLoginMail);
                    }
                }
                catch (SelvirioException le)
                {
                    // The server kept the membership as it was, so the checkbox shows it again.
                    roleUserInfo.FIsMember = !newValue;
                    LtMessageBox.MessageInfo(le.Message);
                }
            }
        }
    }
}

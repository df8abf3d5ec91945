/*
 * Lists, searches, creates, edits, enables or disables, and deletes the user accounts of the
 * current domain through an IMemberShip service taken from the global container. Search results
 * fill an observable collection that OnApplyTemplate binds to lstUser, so clears, adds and removes
 * show in the list at once. Row actions go through three static commands whose Owner is pointed at
 * this window in OnApplyTemplate, and they need that done before they run. Editing and creating
 * swap MainContainer's child for a UserDetailControl and put MainSource back when it closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using LabelCloud.Business.Authentication;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;

// ReSharper disable once CheckNamespace
namespace LabelCloud.WPFUI
{
    public partial class UserManagerWindow
    {
        /// <summary>
        /// These are static, so each command is a single instance shared by every
        /// UserManagerWindow, and it acts on whichever window last ran OnApplyTemplate.
        /// </summary>
        public static ICommand EditUserCommand = new EditUserCommandImp();
        public static ICommand EnableUserCommand = new EnableUserCommandImp();
        public static ICommand DeleteUserCommand = new DeleteUserCommandImp();

        private class EnableUserCommandImp : CommandBase
        {
            /// <summary>
            /// Assigned in OnApplyTemplate; the command needs it set before it runs.
            /// </summary>
            public UserManagerWindow Owner { get; set; }
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                var userInfo = parameter as UserInfo;
                if (userInfo == null)
                {
                    return;
                }
                // Only an FEnable of 1 counts as enabled, and any other value takes the enable
                // branch. After the user confirms, the server call runs first and the local record
                // is then set to match, so the row shows the new state without a reload.
                if (userInfo.FEnable == 1)
                {
                    if (LtMessageBox.MessageQuestion("是否禁用" + userInfo.FName + "(" + userInfo.FLoginMail + ")?"))
                    {
                        Owner.MemberShip.DisableUser(Global.Instance.GetDomainNumber(), userInfo.FLoginMail);
                        userInfo.FEnable = 0;
                        userInfo.AcceptChanges();
                    }
                }
                else
                {
                    if (LtMessageBox.MessageQuestion("是否启用" + userInfo.FName + "(" + userInfo.FLoginMail + ")?"))
                    {
                        Owner.MemberShip.EnableUser(Global.Instance.GetDomainNumber(), userInfo.FLoginMail);
                        userInfo.FEnable = 1;
                        userInfo.AcceptChanges();
                    }
                }
            }
        }
        private class EditUserCommandImp : CommandBase
        {
            public UserManagerWindow Owner { get; set; }
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                var userInfo = parameter as UserInfo;
                if (userInfo == null)
                {
                    return;
                }
                // The false argument marks an existing user, unlike the true passed for a new one
                // in BtnNewUser_Click.
                var page = new UserDetailControl(userInfo, false);
                // Closing always restores the list view, whatever result the control reports.
                page.OnClose += (obj, b) => { Owner.MainContainer.Child = Owner.MainSource; };
                Owner.MainContainer.Child = page;
            }
        }
        private class DeleteUserCommandImp : CommandBase
        {
            public UserManagerWindow Owner { get; set; }
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                var userInfo = parameter as UserInfo;
                if (userInfo == null)
                {
                    return;
                }
                // The row is removed from DataSource only after confirmation and after DeleteUser
                // returns, so if the server call throws, the row stays.
                if (LtMessageBox.MessageQuestion("是否删除" + userInfo.FName + "(" + userInfo.FLoginMail + ")?"))
                {
                    Owner.MemberShip.DeleteUser(Global.Instance.GetDomainNumber(), userInfo.FLoginMail);
                    Owner.DataSource.Remove(userInfo);
                }
            }
        }

        /// <summary>
        /// Resolved by the name ServerObj on each access and not cached.
        /// </summary>
        protected IMemberShip MemberShip
        {
            get { return Global.Instance.Container.Resolve<IMemberShip>("ServerObj"); }
        }

        /// <summary>
        /// Being an ObservableCollection lets the ItemsSource binding set in OnApplyTemplate follow
        /// every change.
        /// </summary>
        protected readonly IList<UserInfo> DataSource = new ObservableCollection<UserInfo>();

        public UserManagerWindow()
        {
            InitializeComponent();
            Loaded += UserManagerWindow_Loaded;
            btnSearch.Click += BtnSearch_Click;
            btnNewUser.Click += BtnNewUser_Click;
            var properties = Global.Instance.GetPassport().Properties;
            // The new-user button is shown only when the passport marks the user as IsAdmin or
            // IsMasterAdmin.
            btnNewUser.Visibility = properties.GetValue<bool>("IsAdmin") || properties.GetValue<bool>("IsMasterAdmin") ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BtnNewUser_Click(object sender, RoutedEventArgs e)
        {
            // Default values for a new, enabled user: a fresh FRowID, empty name and mail, no
            // admin flags and no last login time.
            var fieldValues = new IgnoreCaseHashtable
            {
                {"FRowID", Guid.NewGuid()},
                {"FName", ""},
                {"FLoginMail", ""},
                {"FIsAdmin", false},
                {"FIsCreator", false},
                {"FLastLoginTime", DBNull.Value},
                {"FEnable", 1},
            };
            var defaultInfo = new UserInfo(fieldValues);
            var page = new UserDetailControl(defaultInfo,true);
            page.OnClose += (obj, dialogResult) =>
            {
                MainContainer.Child = MainSource;
                // The new record joins the list only if the detail control closes with true;
                // otherwise it is dropped.
                if (dialogResult)
                {
                    DataSource.Add(defaultInfo);
                }
            };
            MainContainer.Child = page;
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            var keyword = txtKeyword.Text;
            var where = new IgnoreCaseHashtable();
            // With an empty keyword the where table stays empty and no filter is sent. Otherwise a
            // MongoDB-style $or matches the keyword anywhere in FName, FLoginMail or FLoginMobile,
            // ignoring case through $options i. Regex.Escape keeps the keyword literal, so a.b
            // becomes .*a\.b.*.
            if (!string.IsNullOrEmpty(keyword))
            {
                var fOperator = new IgnoreCaseHashtable { { "$regex", ".*" + Regex.Escape(keyword) + ".*" }, { "$options", "i" } };
                where["$or"] = new List<IgnoreCaseHashtable>
                {
                    new IgnoreCaseHashtable { { "FName", fOperator } },
                    new IgnoreCaseHashtable { { "FLoginMail", fOperator } },
                    new IgnoreCaseHashtable { { "FLoginMobile", fOperator } },
                };
            }
            var userJsonElements = MemberShip.GetUserList(Global.Instance.GetDomainNumber(), where);
            // The list is replaced, not merged: it is cleared, then refilled from the returned
            // elements.
            DataSource.Clear();
            foreach (var userJsonElement in userJsonElements)
            {
                DataSource.Add(new UserInfo(userJsonElement));
            }
        }

        private void UserManagerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Loads the first list by running the same search with whatever txtKeyword holds.
            BtnSearch_Click(sender, e);
        }
        /// <summary>
        /// Points the shared commands at this window and binds the list. The casts rely on the
        /// static fields still holding the Imp instances.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ((EditUserCommandImp)EditUserCommand).Owner = this;
            ((EnableUserCommandImp)EnableUserCommand).Owner = this;
            ((DeleteUserCommandImp)DeleteUserCommand).Owner = this;
            lstUser.ItemsSource = DataSource;
        }
    }
}

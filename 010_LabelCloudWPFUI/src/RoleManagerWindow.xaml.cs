/*
 * Lists the domain's roles and lets the user search, create, view, set permissions, enable or
 * disable, and delete them. A search runs once when the window loads: it fetches roles from the
 * membership service on a pool thread, then refills DataSource on the UI thread. Editing views
 * replace MainSource inside MainContainer and are swapped back out when they raise OnClose. The
 * four commands are static instances, and OnApplyTemplate points three of them at this window so
 * they can reach its container and list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selvirio.Common;
using LabelCloud.Business.Authentication;
using Selvirio.UI;
using Microsoft.Practices.Unity;
using System.Collections;

namespace LabelCloud.WPFUI
{
    public partial class RoleManagerWindow : SelvirioWindow
    {
        #region - Const  -
        /// <summary>
        /// These instances are shared by every window of this type, and their Owner is set in
        /// OnApplyTemplate, so Owner refers to whichever window applied its template last.
        /// </summary>
        public static ICommand RoleDetailCmd = new RoleDetailCommandImp();
        public static ICommand PermissionCmd = new PermissionCommandImp();
        public static ICommand RoleStateCmd = new RoleStateCommandImp();
        public static ICommand RoleDeleteCmd = new RoleDeleteCommandImp();
        #endregion

        #region - Member Variables -

        /// <summary>
        /// Being an ObservableCollection, additions and removals show in lstRole at once. WPF
        /// requires such a bound collection to change only on the UI thread, which is why the
        /// search posts its update through the Dispatcher.
        /// </summary>
        protected readonly IList<RoleInfo> DataSource = new ObservableCollection<RoleInfo>();
        #endregion

        #region - Property Define -
        /// <summary>
        /// Resolved from the container on every read under the name ServerObj, the same name every
        /// command in this file uses.
        /// </summary>
        protected IMemberShip MemberShip
        {
            get
            {
                return Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
            }
        }
        
        #endregion
        public RoleManagerWindow()
        {
            InitializeComponent();
            this.Loaded += RoleManagerWindow_Loaded;
            btnSearch.Click += BtnSearch_Click;
            btnNewRole.Click += BtnNewRole_Click;
        }

        /// <summary>
        /// The new record starts with a fresh Guid, an empty name and description, and both flags
        /// false. It joins DataSource only when the view closes with true, so a cancelled role
        /// never reaches the list.
        /// </summary>
        void BtnNewRole_Click(object sender, RoutedEventArgs e)
        {
            IgnoreCaseHashtable info = new IgnoreCaseHashtable();
            info.Add("FRowID", Guid.NewGuid());
            info.Add("FName", "");
            info.Add("FDescription", "");
            info.Add("FIsSystem", false);
            info.Add("FIsDisabled", false);
            RoleInfo defaultInfo = new RoleInfo(info);
            RoleDetailControl c = new RoleDetailControl(defaultInfo, true);
            c.OnClose += (obj, dialogResult) =>
            {
                this.MainContainer.Child = MainSource;
                if (dialogResult)
                {
                    DataSource.Add(defaultInfo);
                }
            };
            this.MainContainer.Child = c;
        }
        
        void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            string keyword = txtKeyword.Text;
            IgnoreCaseHashtable filter = new IgnoreCaseHashtable();
            // An empty keyword leaves the filter with no entries. Otherwise the keyword is escaped
            // so its characters match literally: typing a.b gives the pattern .*a\.b.*, sent with
            // the option i.
            if (!string.IsNullOrEmpty(keyword))
            {
                IgnoreCaseHashtable regexFilter = new IgnoreCaseHashtable
                {
                    {"$regex", ".*" + Regex.Escape(keyword) + ".*"},
                    {"$options", "i"}
                };
                filter["FName"] = regexFilter;
            }
            // The controls stay disabled until either the result or the error is handled, so no
            // second search or edit can start during the fetch. Both paths below turn them back
            // on.
            btnSearch.IsEnabled = btnNewRole.IsEnabled = lstRole.IsEnabled = false;
            ThreadPool.QueueUserWorkItem(
                obj =>
                {
                    // An exception from the server call is reported on the UI thread and the
                    // controls are re-enabled there.
                    IList<IgnoreCaseHashtable> roles;
                    try
                    {
                        roles = this.MemberShip.GetRoleList(Global.Instance.GetDomainNumber(), filter);
                    }
                    catch (Exception ex)
                    {
                        // BeginInvoke returns at once, so the return below ends the work item
                        // here, since roles holds no value on this path.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            btnSearch.IsEnabled = btnNewRole.IsEnabled = lstRole.IsEnabled = true;
                            LtMessageBox.MessageInfo(ex.Message);
                        }));
                        return;
                    }
                    try
                    {
                        this.Dispatcher.BeginInvoke(
                            new System.Action<IList<IgnoreCaseHashtable>>(
                                (IList<IgnoreCaseHashtable> roleList) =>
                                {
                                    // Clearing and refilling replaces the whole list with the
                                    // server's result, including any rows added through the
                                    // new-role view since the last search.
                                    DataSource.Clear();
                                    foreach (IgnoreCaseHashtable info in roleList)
                                    {
                                        DataSource.Add(new RoleInfo(info));
                                    }
                                    btnSearch.IsEnabled = btnNewRole.IsEnabled = lstRole.IsEnabled = true;
                                }), roles);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
        }

        void RoleManagerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            BtnSearch_Click(sender, e);
        }

        /// <summary>
        /// lstRole gets its source here. RoleStateCmd needs no Owner because it only changes the
        /// role record and the server.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ((PermissionCommandImp)PermissionCmd).Owner = this;
            ((RoleDetailCommandImp)RoleDetailCmd).Owner = this;
            ((RoleDeleteCommandImp)RoleDeleteCmd).Owner = this;

            lstRole.ItemsSource = DataSource;
        }

        #region - CommandImps -
        /// <summary>
        /// Opens the detail view for an existing role, passing false where the new-role button
        /// passes true. Closing the view only restores the list, whatever the result.
        /// </summary>
        class RoleDetailCommandImp : CommandBase
        {
            public RoleManagerWindow Owner { get; set; }
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                RoleInfo roleInfo = parameter as RoleInfo;
                if (roleInfo == null) return;
                RoleDetailControl c = new RoleDetailControl(roleInfo, false);
                c.OnClose += (obj, dialogResult) =>
                {
                    this.Owner.MainContainer.Child = this.Owner.MainSource;
                };
                this.Owner.MainContainer.Child = c;
            }
        }
        class PermissionCommandImp : CommandBase
        {
            public RoleManagerWindow Owner { get; set; }
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                RoleInfo roleInfo = parameter as RoleInfo;
                if (roleInfo == null) return;
                // An empty Permissions collection is taken to mean the detail is not loaded yet.
                // The detail is then fetched by role name, copied into CurrentInfo, and Refresh is
                // called after LoadingWindow.Show returns. A role with no permissions is fetched
                // again every time.
                if (roleInfo.Permissions.Count == 0)
                {
                    LoadingWindow.Show(() =>
                    {
                        IMemberShip membership = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                        IgnoreCaseHashtable r = membership.GetRoleDetail(Global.Instance.GetDomainNumber(), roleInfo.FName);
                        roleInfo.CurrentInfo.CopyFrom(r);
                        return null;
                    }, null);
                    roleInfo.Refresh();
                }
                RolePermissionSettingControl c = new RolePermissionSettingControl(roleInfo);
                c.OnClose += (obj, dialogResult) =>
                {
                    this.Owner.MainContainer.Child = this.Owner.MainSource;
                };
                this.Owner.MainContainer.Child = c;
            }
        }
        /// <summary>
        /// Toggles the role between enabled and disabled after asking the user; answering no
        /// returns before any server call.
        /// </summary>
        class RoleStateCommandImp : CommandBase
        {
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                RoleInfo roleInfo = parameter as RoleInfo;
                if (roleInfo == null) return;
                try
                {
                    IMemberShip membership = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                    if (!roleInfo.FIsDisabled)
                    {
                        if (!LtMessageBox.MessageQuestion("是否禁用" + roleInfo.FName + "?")) return;
                        membership.DisableRole(Global.Instance.GetDomainNumber(), roleInfo.FName);
                        roleInfo.FIsDisabled = true;
                    }
                    else
                    {
                        if (!LtMessageBox.MessageQuestion("是否启用" + roleInfo.FName + "?")) return;
                        membership.EnableRole(Global.Instance.GetDomainNumber(), roleInfo.FName);
                        roleInfo.FIsDisabled = false;
                    }
                    // The flag is set only after the server call returns, and AcceptChanges then
                    // makes it the committed state. A SelvirioException from the call leaves the
                    // flag as it was.
                    roleInfo.AcceptChanges();
                }
                catch (SelvirioException le)
                {
                    LtMessageBox.MessageInfo(le.Message);
                }
            }
        }
        /// <summary>
        /// The row is removed from the list only after the server delete returns; an
        /// SelvirioException leaves it in place and shows the message.
        /// </summary>
        class RoleDeleteCommandImp : CommandBase
        {
            public RoleManagerWindow Owner { get; set; }
            protected override void OnExecute(object parameter)
            {
                base.OnExecute(parameter);
                RoleInfo roleInfo = parameter as RoleInfo;
                if (roleInfo == null) return;
                if (!LtMessageBox.MessageQuestion("是否删除" + roleInfo.FName + "?")) return;
                try
                {
                    IMemberShip membership = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                    membership.DeleteRole(Global.Instance.GetDomainNumber(), roleInfo.FName);
                    this.Owner.DataSource.Remove(roleInfo);
                }
                catch (SelvirioException le)
                {
                    LtMessageBox.MessageInfo(le.Message);
                }
            }
        }

        #endregion
    }
}

// Written for the build from its caller (the desktop client's toolbar 在线用户, key Func_OnlineUserInfo): the users
// signed in to the application server, from its IOnlineUserInfo (023 ServerLoginState), reloaded by 刷新.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business.ServerLoginState;

namespace Selvirio.UI.LoginState
{
    public class OnlineUserInfoForm : MdiChildForm
    {
        private readonly GridControl gridUsers = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gvUsers = new GridView();

        public OnlineUserInfoForm()
        {
            Text = "在线用户";
            gvUsers.OptionsView.ShowGroupPanel = false;
            gvUsers.OptionsBehavior.Editable = false;
            gridUsers.MainView = gvUsers;
            var btnRefresh = new SimpleButton { Text = "刷新", Dock = DockStyle.Top };
            btnRefresh.Click += (sender, e) => LoadUsers();
            Controls.Add(gridUsers);
            Controls.Add(btnRefresh);
            Initializationed += (sender, e) => LoadUsers();
        }

        private void LoadUsers()
        {
            gridUsers.DataSource = ProxyFactory.ResolveProxy<IOnlineUserInfo>().GetOnlineUsers();
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using LabelCloud.Business.Authentication;
using log4net;
using Microsoft.Practices.Unity;
using Selvirio.Common;
using Selvirio.UI;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// Creates or edits one user of the domain (written from UserManagerWindow, which swaps it in for its list and takes
    /// it out on OnClose; the role page beside it works the same way).
    /// </summary>
    public partial class UserDetailControl : UserControl
    {
        private readonly bool createMode;
        private readonly UserInfo userInfo;

        private readonly ILog logger = LogManager.GetLogger(typeof(UserDetailControl));

        public event System.Action<object, bool> OnClose;

        public UserDetailControl(UserInfo userInfo, bool createMode)
        {
            this.userInfo = userInfo;
            this.createMode = createMode;
            InitializeComponent();
            userInfo.BeginEdit();
            DataContext = userInfo;
            labTitle.Content = createMode ? "新建用户" : "编辑用户: " + userInfo.FName;
            // The login mail addresses the user on the server: it is given once, when the user is created.
            txtLoginMail.IsEnabled = createMode;
            btnConfirm.Click += btnConfirm_Click;
            btnCancel.Click += btnCancel_Click;
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(userInfo.FName) || string.IsNullOrWhiteSpace(userInfo.FLoginMail))
            {
                LtMessageBox.MessageInfo("姓名 和 登录邮箱 为必填项");
                return;
            }
            try
            {
                IMemberShip memberShip = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                IgnoreCaseHashtable currentInfo = new IgnoreCaseHashtable();
                currentInfo.CopyFrom(userInfo.CurrentInfo);
                if (createMode)
                    memberShip.CreateUser(Global.Instance.GetDomainNumber(), currentInfo);
                else
                    memberShip.UpdateUser(Global.Instance.GetDomainNumber(), currentInfo);
                userInfo.AcceptChanges();
                OnClose?.Invoke(this, true);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageInfo(ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LtMessageBox.MessageError("系统错误：" + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            userInfo.RejectChanges();
            OnClose?.Invoke(this, false);
        }
    }
}

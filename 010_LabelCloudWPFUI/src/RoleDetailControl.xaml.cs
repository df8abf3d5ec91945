/*
 * Lets the user create or edit one role inside an edit session on its RoleInfo. The constructor
 * opens the session with BeginEdit. Confirm sends a copy of the edited values to the IMemberShip
 * service and then commits with AcceptChanges. Cancel rolls the session back with RejectChanges.
 * Both paths end by raising OnClose, whose bool tells the host whether the role was saved.
 */
using Selvirio.Common;
using Selvirio.UI;
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using log4net;
using System.Windows.Resources;
using LabelCloud.Business.Authentication;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// RoleDetailControl.xaml 的交互逻辑
    /// </summary>
    public partial class RoleDetailControl : UserControl
    {
        private readonly bool createMode;
        private readonly RoleInfo roleInfo;

        private ILog logger = LogManager.GetLogger(typeof(UserDetailControl));

        /// <summary>
        /// Raised with true after a save and with false after cancel. It is not raised when
        /// validation or the server call fails, so the control stays open with the edits still
        /// pending.
        /// </summary>
        public event System.Action<object, bool> OnClose;

        public RoleDetailControl(RoleInfo roleInfo, bool createMode)
        {
            this.roleInfo = roleInfo;
            this.createMode = createMode;
            InitializeComponent();
            // Opens the session so that btnCancel_Click can undo whatever the bound fields change.
            roleInfo.BeginEdit();

            this.labTitle.Content = createMode ? "新建角色" : "编辑角色: " + roleInfo.FName;
            // A system role keeps its name; its other fields stay editable.
            this.txtName.IsEnabled = !this.roleInfo.FIsSystem;

            this.btnConfirm.Click += btnConfirm_Click;
            this.btnCancel.Click += btnCancel_Click;
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.DataContext = this.roleInfo;
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only counts as empty. The name is the only field checked here.
            if (string.IsNullOrWhiteSpace(this.txtName.Text))
            {
                LtMessageBox.MessageInfo("角色名称 为必填项");
                this.txtName.Focus();
                return;
            }
            try
            {
                IMemberShip memberShip = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                // The service gets a new table filled from the current values, not the model's own
                // table.
                IgnoreCaseHashtable currentInfo = new IgnoreCaseHashtable();
                currentInfo.CopyFrom(this.roleInfo.CurrentInfo);
                if(this.createMode)
                {
                    string domainNumber = Global.Instance.GetDomainNumber();
                    memberShip.CreateRole(domainNumber, currentInfo);
                    // Fields the server sets on creation are only available by rereading the role
                    // by name. The result is copied back, and Refresh then rebuilds members and
                    // permissions from the returned lists.
                    IgnoreCaseHashtable newInfo = memberShip.GetRoleDetail(domainNumber, this.roleInfo.FName);
                    this.roleInfo.CurrentInfo.CopyFrom(newInfo);
                    this.roleInfo.Refresh();
                }
                else
                {
                    memberShip.UpdateRole(Global.Instance.GetDomainNumber(), currentInfo);
                }
                // Runs only after the server call succeeds. On an exception the session stays
                // open, so Cancel can still roll it back.
                this.roleInfo.AcceptChanges();
                if (this.OnClose != null)
                    this.OnClose(this, true);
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
            this.roleInfo.RejectChanges();
            if (this.OnClose != null)
                this.OnClose(this, false);
        }
    }
}

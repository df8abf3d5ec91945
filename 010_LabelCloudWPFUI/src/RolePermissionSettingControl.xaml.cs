/*
 * Edits a role's permissions inside an edit session on the role record, which the constructor
 * opens with BeginEdit. Confirm sends the selected permission keys to the server, commits with
 * AcceptChanges, and raises OnClose with true. Cancel undoes all edits with RejectChanges and
 * raises OnClose with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LabelCloud.Business.Authentication;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
    public partial class RolePermissionSettingControl : UserControl
    {
        #region - Member Variables -
        private readonly RoleInfo roleInfo;
        #endregion

        #region - Events -
        /// <summary>
        /// Carries the control and whether the edit was saved; RoleManagerWindow uses it to swap
        /// its list back in.
        /// </summary>
        public event System.Action<object, bool> OnClose;
        #endregion

        #region - Construct -
        public RolePermissionSettingControl(RoleInfo roleInfo)
        {
            this.roleInfo = roleInfo;
            InitializeComponent();
            this.labTitle.Content = "角色权限配置 (" + roleInfo.FName + ")";

            roleInfo.BeginEdit();
            
            btnConfirm.Click += BtnConfirm_Click;
            btnCancel.Click += BtnCancel_Click;
        }

        #endregion

        #region - Override Methods -
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Both lists bind the same Permissions collection, so a change made through one shows
            // in the other.
            lstChannel.ItemsSource = this.roleInfo.Permissions;
            lstChannelPanel.ItemsSource = this.roleInfo.Permissions;
        }
        #endregion

        #region - UI -
        void BtnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IList<Guid> p = roleInfo.GetPermissionKeys();
                IMemberShip membership = Global.Instance.Container.Resolve<IMemberShip>("ServerObj");
                membership.RoleUpdatePermissions(Global.Instance.GetDomainNumber(), roleInfo.FName, p);
                roleInfo.AcceptChanges();
                if (OnClose != null) OnClose(this, true);
            }
            catch (SelvirioException le)
            {
                // On a server error the control stays open with its edits still pending, so the
                // user can retry or cancel.
                LtMessageBox.MessageInfo(le.Message);
            }
        }

        void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            roleInfo.RejectChanges();
            if (OnClose != null) OnClose(this, false);
        }
        #endregion
    }
}

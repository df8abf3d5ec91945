// Written for the build from its caller (UserManagerForm.OnAppendAction): the dialog that names new users of
// the configuration database. A user belongs to one ERP account (T_ErpInstance); Results holds one record
// per added user with FName, FInstanceID, FAcctNumber and FAcctName, which UserManagerForm stores in T_User.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    public class UserSelectForm : SelvirioForm
    {
        private readonly ComboBox cbbAccount = new ComboBox();
        private readonly TextBox txtName = new TextBox();
        private readonly ListBox lstUsers = new ListBox();
        private readonly List<IgnoreCaseHashtable> results = new List<IgnoreCaseHashtable>();

        public UserSelectForm()
        {
            Text = "选择用户";
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 360;
            cbbAccount.DropDownStyle = ComboBoxStyle.DropDownList;
            cbbAccount.DisplayMember = "FName";
            cbbAccount.Dock = DockStyle.Top;
            txtName.Dock = DockStyle.Top;
            lstUsers.Dock = DockStyle.Fill;
            var btnAdd = new Button { Text = "添加", Dock = DockStyle.Top };
            btnAdd.Click += (sender, e) => AddUser();
            var btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            btnCancel.Click += (sender, e) => results.Clear();
            var buttons = DialogButtons.Create(btnCancel, btnOk);
            Controls.Add(lstUsers);
            Controls.Add(btnAdd);
            Controls.Add(txtName);
            Controls.Add(new Label { Text = "用户名称", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(cbbAccount);
            Controls.Add(new Label { Text = "所属帐套", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>The users added, in order (empty when the dialog is cancelled).</summary>
        public List<IgnoreCaseHashtable> Results
        {
            get { return results; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsDesignMode) return;
            cbbAccount.DataSource = DbSelvirio.ExecuteTable("SELECT FRowID, FNumber, FName FROM T_ErpInstance ORDER BY FNumber").DefaultView;
        }

        /// <summary>Adds the typed name under the chosen account; an empty name or no account is refused.</summary>
        public void AddUser()
        {
            var account = cbbAccount.SelectedItem as DataRowView;
            string name = txtName.Text.Trim();
            if (account == null || name.Length == 0)
            {
                LtMessageBox.MessageInfo("请选择帐套并输入用户名称!");
                return;
            }
            results.Add(new IgnoreCaseHashtable
            {
                { "FName", name },
                { "FInstanceID", account["FRowID"] },
                { "FAcctNumber", account["FNumber"] },
                { "FAcctName", account["FName"] }
            });
            lstUsers.Items.Add(string.Format("{0} [{1}]", name, account["FName"]));
            txtName.Clear();
        }
    }
}

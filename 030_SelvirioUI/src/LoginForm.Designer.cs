namespace Selvirio.UI
{
    partial class LoginForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.lvAccounts = new System.Windows.Forms.ListView();
            this.colAccountNumber = new System.Windows.Forms.ColumnHeader();
            this.columnAccountName = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUserName = new TextBoxEx();
            this.txtPassword = new TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lvAccounts
            // 
            resources.ApplyResources(this.lvAccounts, "lvAccounts");
            this.lvAccounts.Columns.Add(this.colAccountNumber);
            this.lvAccounts.Columns.Add(this.columnAccountName);
            this.lvAccounts.FullRowSelect = true;
            this.lvAccounts.Name = "lvAccounts";
            this.lvAccounts.SmallImageList = this.imageList;
            this.lvAccounts.View = System.Windows.Forms.View.Details;
            // 
            // colAccountNumber
            // 
            resources.ApplyResources(this.colAccountNumber, "colAccountNumber");
            // 
            // columnAccountName
            // 
            resources.ApplyResources(this.columnAccountName, "columnAccountName");
            // 
            // imageList
            // 
            resources.ApplyResources(this.imageList, "imageList");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.CanRaiseEnteryWithEmpty = false;
            this.txtUserName.FocusCaptionKey = null;
            this.txtUserName.IdKey = null;
            this.txtUserName.IdValue = null;
            this.txtUserName.IsFocusSelectAll = false;
            this.txtUserName.LostFocusCaptionKey = null;
            this.txtUserName.Name = "txtUserName";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.CanRaiseEnteryWithEmpty = false;
            this.txtPassword.FocusCaptionKey = null;
            this.txtPassword.IdKey = null;
            this.txtPassword.IdValue = null;
            this.txtPassword.IsFocusSelectAll = false;
            this.txtPassword.LostFocusCaptionKey = null;
            this.txtPassword.Name = "txtPassword";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // txtAccount
            // 
            resources.ApplyResources(this.txtAccount, "txtAccount");
            this.txtAccount.BackColor = System.Drawing.SystemColors.Menu;
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.txtAccount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvAccounts);
            this.Name = "LoginForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView lvAccounts;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private TextBoxEx txtUserName;
        private TextBoxEx txtPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader colAccountNumber;
        private System.Windows.Forms.ColumnHeader columnAccountName;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label label4;
    }
}

namespace Selvirio.UI
{
    partial class QuerySourceEditForm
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
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.mainLayout = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.editLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.editLayout = new DevExpress.XtraLayout.LayoutControlGroup();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editLayoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.mainLayoutControl);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(762, 365);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "数据源信息";
            // 
            // mainLayoutControl
            // 
            this.mainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutControl.Location = new System.Drawing.Point(2, 22);
            this.mainLayoutControl.Name = "mainLayoutControl";
            this.mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(352, 273, 728, 638);
            this.mainLayoutControl.OptionsCustomizationForm.ShowLoadButton = false;
            this.mainLayoutControl.OptionsCustomizationForm.ShowPropertyGrid = true;
            this.mainLayoutControl.OptionsCustomizationForm.ShowRedoButton = false;
            this.mainLayoutControl.OptionsCustomizationForm.ShowSaveButton = false;
            this.mainLayoutControl.OptionsCustomizationForm.ShowUndoButton = false;
            this.mainLayoutControl.Root = this.mainLayout;
            this.mainLayoutControl.Size = new System.Drawing.Size(758, 341);
            this.mainLayoutControl.TabIndex = 1;
            this.mainLayoutControl.Text = "mainLayoutControl";
            // 
            // mainLayout
            // 
            this.mainLayout.CustomizationFormText = "mainLayout";
            this.mainLayout.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.mainLayout.GroupBordersVisible = false;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "Root";
            this.mainLayout.Size = new System.Drawing.Size(758, 341);
            this.mainLayout.Text = "Root";
            this.mainLayout.TextVisible = false;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.Controls.Add(this.editLayoutControl);
            this.groupControl2.Location = new System.Drawing.Point(12, 383);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(762, 136);
            this.groupControl2.TabIndex = 2;
            this.groupControl2.Text = "可编辑信息";
            // 
            // editLayoutControl
            // 
            this.editLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editLayoutControl.Location = new System.Drawing.Point(2, 22);
            this.editLayoutControl.Name = "editLayoutControl";
            this.editLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(352, 273, 728, 638);
            this.editLayoutControl.OptionsCustomizationForm.ShowLoadButton = false;
            this.editLayoutControl.OptionsCustomizationForm.ShowPropertyGrid = true;
            this.editLayoutControl.OptionsCustomizationForm.ShowRedoButton = false;
            this.editLayoutControl.OptionsCustomizationForm.ShowSaveButton = false;
            this.editLayoutControl.OptionsCustomizationForm.ShowUndoButton = false;
            this.editLayoutControl.Root = this.editLayout;
            this.editLayoutControl.Size = new System.Drawing.Size(758, 112);
            this.editLayoutControl.TabIndex = 1;
            this.editLayoutControl.Text = "layoutControl1";
            // 
            // editLayout
            // 
            this.editLayout.CustomizationFormText = "mainLayout";
            this.editLayout.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.editLayout.GroupBordersVisible = false;
            this.editLayout.Location = new System.Drawing.Point(0, 0);
            this.editLayout.Name = "editLayout";
            this.editLayout.Size = new System.Drawing.Size(758, 112);
            this.editLayout.Text = "editLayout";
            this.editLayout.TextVisible = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(610, 525);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 24);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "保存(&S)";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(696, 525);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "关闭(&C)";
            // 
            // QuerySourceEditForm
            // 
            this.AcceptButton = this.btnSave;
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Name = "QuerySourceEditForm";
            this.Text = "编辑数据源";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editLayoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLayout)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl mainLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup mainLayout;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraLayout.LayoutControl editLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup editLayout;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}

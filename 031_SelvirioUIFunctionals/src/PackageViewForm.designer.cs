namespace Selvirio.UI.Functionals
{
    partial class PackageViewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Designer Component Members
        protected DevExpress.XtraTab.XtraTabPage tabpageDetail;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageViewForm));
            this.tabpageDetail = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProperties)).BeginInit();
            this.tabControlProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splAppendCard)).BeginInit();
            this.splAppendCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreFill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plStoreContainer)).BeginInit();
            this.plStoreContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.plCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "TemplateMapping");
            this.imageCollection.Images.SetKeyName(1, "CodeRuleMapping");
            this.imageCollection.Images.SetKeyName(2, "Status1");
            this.imageCollection.Images.SetKeyName(3, "Status2");
            // 
            // TabControl
            // 
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabpageDetail});
            this.TabControl.Controls.SetChildIndex(this.tabpageDetail, 0);
            this.TabControl.Controls.SetChildIndex(this.tabPageCard, 0);
            this.TabControl.Controls.SetChildIndex(this.tabPageGrid, 0);
            // 
            // tabpageDetail
            // 
            this.tabpageDetail.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabpageDetail.Appearance.PageClient.Options.UseBackColor = true;
            this.tabpageDetail.Name = "tabpageDetail";
            this.tabpageDetail.Size = new System.Drawing.Size(713, 397);
            this.tabpageDetail.Text = "详细包装清单";
            // 
            // PackageViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "StandardPackageViewForm";
            this.Text = "包装箱信息";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProperties)).EndInit();
            this.tabControlProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splAppendCard)).EndInit();
            this.splAppendCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreFill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plStoreContainer)).EndInit();
            this.plStoreContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpStoreRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

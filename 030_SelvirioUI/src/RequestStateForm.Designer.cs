namespace Selvirio.UI
{
    partial class RequestStateForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private DevExpress.XtraTab.XtraTabControl tabGridContiner;
        private DevExpress.XtraTab.XtraTabPage norRequestPage;
        private DevExpress.XtraTab.XtraTabPage appctRequestPage;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtKeyword;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnReSend;
        private DevExpress.XtraTab.XtraTabPage outDatePage;
        private DevExpress.XtraGrid.GridControl gcNorRequests;
        private DevExpress.XtraGrid.Views.Grid.GridView gvNorRequests;
        private DevExpress.XtraGrid.GridControl gcAccepRequests;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAccepRequests;
        private DevExpress.XtraGrid.GridControl gcOutDateRequests;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOutDateRequests;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabGridContiner = new DevExpress.XtraTab.XtraTabControl();
            this.norRequestPage = new DevExpress.XtraTab.XtraTabPage();
            this.gcNorRequests = new DevExpress.XtraGrid.GridControl();
            this.gvNorRequests = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.appctRequestPage = new DevExpress.XtraTab.XtraTabPage();
            this.gcAccepRequests = new DevExpress.XtraGrid.GridControl();
            this.gvAccepRequests = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.outDatePage = new DevExpress.XtraTab.XtraTabPage();
            this.gcOutDateRequests = new DevExpress.XtraGrid.GridControl();
            this.gvOutDateRequests = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtKeyword = new DevExpress.XtraEditors.TextEdit();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnReSend = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabGridContiner)).BeginInit();
            this.tabGridContiner.SuspendLayout();
            this.norRequestPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcNorRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNorRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.appctRequestPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcAccepRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAccepRequests)).BeginInit();
            this.outDatePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOutDateRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOutDateRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeyword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabGridContiner
            // 
            this.tabGridContiner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabGridContiner.Location = new System.Drawing.Point(10, 38);
            this.tabGridContiner.Name = "tabGridContiner";
            this.tabGridContiner.SelectedTabPage = this.norRequestPage;
            this.tabGridContiner.Size = new System.Drawing.Size(600, 362);
            this.tabGridContiner.TabIndex = 3;
            this.tabGridContiner.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.norRequestPage,
            this.appctRequestPage,
            this.outDatePage});
            // 
            // norRequestPage
            // 
            this.norRequestPage.Controls.Add(this.gcNorRequests);
            this.norRequestPage.Name = "norRequestPage";
            this.norRequestPage.Size = new System.Drawing.Size(594, 333);
            this.norRequestPage.Text = "未响应邀请";
            // 
            // gcNorRequests
            // 
            this.gcNorRequests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcNorRequests.Location = new System.Drawing.Point(3, 3);
            this.gcNorRequests.MainView = this.gvNorRequests;
            this.gcNorRequests.Name = "gcNorRequests";
            this.gcNorRequests.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gcNorRequests.Size = new System.Drawing.Size(588, 327);
            this.gcNorRequests.TabIndex = 0;
            this.gcNorRequests.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvNorRequests});
            // 
            // gvNorRequests
            // 
            this.gvNorRequests.GridControl = this.gcNorRequests;
            this.gvNorRequests.Name = "gvNorRequests";
            this.gvNorRequests.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvNorRequests.OptionsView.ColumnAutoWidth = false;
            this.gvNorRequests.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "Check";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // appctRequestPage
            // 
            this.appctRequestPage.Controls.Add(this.gcAccepRequests);
            this.appctRequestPage.Name = "appctRequestPage";
            this.appctRequestPage.Size = new System.Drawing.Size(594, 333);
            this.appctRequestPage.Text = "已应邀供应商";
            // 
            // gcAccepRequests
            // 
            this.gcAccepRequests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcAccepRequests.Location = new System.Drawing.Point(3, 3);
            this.gcAccepRequests.MainView = this.gvAccepRequests;
            this.gcAccepRequests.Name = "gcAccepRequests";
            this.gcAccepRequests.Size = new System.Drawing.Size(588, 327);
            this.gcAccepRequests.TabIndex = 1;
            this.gcAccepRequests.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAccepRequests});
            // 
            // gvAccepRequests
            // 
            this.gvAccepRequests.GridControl = this.gcAccepRequests;
            this.gvAccepRequests.Name = "gvAccepRequests";
            this.gvAccepRequests.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvAccepRequests.OptionsView.ColumnAutoWidth = false;
            this.gvAccepRequests.OptionsView.ShowGroupPanel = false;
            // 
            // outDatePage
            // 
            this.outDatePage.Controls.Add(this.gcOutDateRequests);
            this.outDatePage.Name = "outDatePage";
            this.outDatePage.Size = new System.Drawing.Size(594, 333);
            this.outDatePage.Text = "已失效邀请";
            // 
            // gcOutDateRequests
            // 
            this.gcOutDateRequests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcOutDateRequests.Location = new System.Drawing.Point(3, 3);
            this.gcOutDateRequests.MainView = this.gvOutDateRequests;
            this.gcOutDateRequests.Name = "gcOutDateRequests";
            this.gcOutDateRequests.Size = new System.Drawing.Size(588, 327);
            this.gcOutDateRequests.TabIndex = 2;
            this.gcOutDateRequests.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOutDateRequests});
            // 
            // gvOutDateRequests
            // 
            this.gvOutDateRequests.GridControl = this.gcOutDateRequests;
            this.gvOutDateRequests.Name = "gvOutDateRequests";
            this.gvOutDateRequests.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvOutDateRequests.OptionsView.ColumnAutoWidth = false;
            this.gvOutDateRequests.OptionsView.ShowGroupPanel = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "关键字";
            // 
            // txtKeyword
            // 
            this.txtKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeyword.Location = new System.Drawing.Point(52, 10);
            this.txtKeyword.Name = "txtKeyword";
            this.txtKeyword.Size = new System.Drawing.Size(489, 22);
            this.txtKeyword.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(550, 8);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(60, 24);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "搜索";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(525, 405);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭(&C)";
            // 
            // btnReSend
            // 
            this.btnReSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReSend.Location = new System.Drawing.Point(12, 406);
            this.btnReSend.Name = "btnReSend";
            this.btnReSend.Size = new System.Drawing.Size(80, 24);
            this.btnReSend.TabIndex = 4;
            this.btnReSend.Text = "重发邀请";
            // 
            // RequestStateForm
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(624, 441);
            this.Controls.Add(this.btnReSend);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtKeyword);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.tabGridContiner);
            this.Name = "RequestStateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "供应商邀请注册情况";
            ((System.ComponentModel.ISupportInitialize)(this.tabGridContiner)).EndInit();
            this.tabGridContiner.ResumeLayout(false);
            this.norRequestPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcNorRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNorRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.appctRequestPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcAccepRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAccepRequests)).EndInit();
            this.outDatePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOutDateRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOutDateRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeyword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}

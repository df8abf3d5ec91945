namespace Selvirio.UI
{
    partial class DynamicSerialNumberForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicSerialNumberForm));
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.chkPreview = new DevExpress.XtraEditors.CheckEdit();
            this.gridMaster = new DevExpress.XtraGrid.GridControl();
            this.gvMaster = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.splPreview = new DevExpress.XtraEditors.SplitterControl();
            this.panPreview = new DevExpress.XtraEditors.PanelControl();
            this.panChkPreview = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panChkPreview)).BeginInit();
            this.panChkPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.panChkPreview);
            this.plTop.Controls.SetChildIndex(this.panChkPreview, 0);
            this.plTop.Controls.SetChildIndex(this.searchPanel, 0);
            // 
            // searchPanel
            // 
            this.searchPanel.Size = new System.Drawing.Size(629, 29);
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageCard.PageEnabled = false;
            this.tabPageCard.PageVisible = false;
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridMaster);
            this.plGrid.Controls.Add(this.splPreview);
            this.plGrid.Controls.Add(this.panPreview);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // chkPreview
            // 
            this.chkPreview.Location = new System.Drawing.Point(4, 5);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Properties.Caption = "打印预览";
            this.chkPreview.Size = new System.Drawing.Size(75, 19);
            this.chkPreview.TabIndex = 1;
            this.chkPreview.CheckedChanged += new System.EventHandler(this.ChkPreviewCheckedChanged);
            // 
            // gridMaster
            // 
            this.gridMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMaster.Location = new System.Drawing.Point(0, 0);
            this.gridMaster.MainView = this.gvMaster;
            this.gridMaster.Name = "gridMaster";
            this.gridMaster.Size = new System.Drawing.Size(507, 397);
            this.gridMaster.TabIndex = 4;
            this.gridMaster.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMaster});
            // 
            // gvMaster
            // 
            this.gvMaster.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvMaster.GridControl = this.gridMaster;
            this.gvMaster.Name = "gvMaster";
            this.gvMaster.OptionsView.ColumnAutoWidth = false;
            this.gvMaster.OptionsView.ShowFooter = true;
            this.gvMaster.OptionsView.ShowGroupPanel = false;
            // 
            // splPreview
            // 
            this.splPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.splPreview.Location = new System.Drawing.Point(507, 0);
            this.splPreview.Name = "splPreview";
            this.splPreview.Size = new System.Drawing.Size(6, 397);
            this.splPreview.TabIndex = 5;
            this.splPreview.TabStop = false;
            // 
            // panPreview
            // 
            this.panPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.panPreview.Location = new System.Drawing.Point(513, 0);
            this.panPreview.Name = "panPreview";
            this.panPreview.Size = new System.Drawing.Size(200, 397);
            this.panPreview.TabIndex = 6;
            // 
            // panChkPreview
            // 
            this.panChkPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panChkPreview.Controls.Add(this.chkPreview);
            this.panChkPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.panChkPreview.Location = new System.Drawing.Point(631, 2);
            this.panChkPreview.Name = "panChkPreview";
            this.panChkPreview.Size = new System.Drawing.Size(82, 29);
            this.panChkPreview.TabIndex = 1;
            // 
            // DynamicSerialNumberForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "SerialNumberForm";
            this.Text = "SerialNumberForm";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panChkPreview)).EndInit();
            this.panChkPreview.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraEditors.CheckEdit chkPreview;
        private DevExpress.XtraGrid.GridControl gridMaster;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMaster;
        private DevExpress.XtraEditors.SplitterControl splPreview;
        private DevExpress.XtraEditors.PanelControl panPreview;
        private DevExpress.XtraEditors.PanelControl panChkPreview;
    }
}

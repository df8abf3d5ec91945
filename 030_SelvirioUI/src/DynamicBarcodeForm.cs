/*
 * Barcode document view that gives its base class three grids: gvSearch for query results,
 * gvMaster for stored records and gvAppend for appended records. They are registered through
 * SourceQueryView, StoreQueryView and StoreAppendView. The containers, tab pages and panels are
 * inherited, and InitializeComponent only places the new grids inside them. When data sources
 * initialize, the query and store sources are built from the base Setting and share
 * InstanceAccess, and the store source also serves as the master source.
 */
namespace Selvirio.UI
{
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class DynamicBarcodeForm : BarcodeDocument
    {
        private IContainer components = null;
        private GridControl gridMaster;
        private GridView gvMaster;
        private GridControl gridSearch;
        private GridView gvSearch;
        private GridControl gridAppend;
        private GridView gvAppend;

        public DynamicBarcodeForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DynamicBarcodeForm));
            this.gridMaster = new GridControl();
            this.gvMaster = new GridView();
            this.gridSearch = new GridControl();
            this.gvSearch = new GridView();
            this.gridAppend = new GridControl();
            this.gvAppend = new GridView();
            this.splitContainerControl1.BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.tabControlProperties.BeginInit();
            this.tabControlProperties.SuspendLayout();
            this.splAppendCard.BeginInit();
            this.splAppendCard.SuspendLayout();
            this.groupControl1.BeginInit();
            this.groupControl1.SuspendLayout();
            this.gpStoreFill.BeginInit();
            this.gpStoreFill.SuspendLayout();
            this.plStoreContainer.BeginInit();
            this.plStoreContainer.SuspendLayout();
            this.gpStoreRight.BeginInit();
            this.imageCollection.BeginInit();
            this.panelErp.BeginInit();
            this.panelErp.SuspendLayout();
            this.chkSelectedRemove.Properties.BeginInit();
            this.TabControl.BeginInit();
            this.TabControl.SuspendLayout();
            this.plTop.BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            this.plCard.BeginInit();
            this.plCard.SuspendLayout();
            this.plGrid.BeginInit();
            this.plGrid.SuspendLayout();
            this.gridMaster.BeginInit();
            this.gvMaster.BeginInit();
            this.gridSearch.BeginInit();
            this.gvSearch.BeginInit();
            this.gridAppend.BeginInit();
            this.gvAppend.BeginInit();
            base.SuspendLayout();
            this.splitContainerControl1.Panel1.Controls.Add(this.gridMaster);
            this.splAppendCard.SplitterPosition = 0xf3;
            this.groupControl1.Controls.Add(this.gridSearch);
            this.groupControl1.Size = new Size(0x2c5, 0xf3);
            this.groupControl1.Controls.SetChildIndex(this.panelErp, 0);
            this.groupControl1.Controls.SetChildIndex(this.gridSearch, 0);
            this.gpStoreFill.Controls.Add(this.gridAppend);
            this.gpStoreFill.Size = new Size(0x192, 0x90);
            this.plStoreContainer.Size = new Size(0x2c5, 0x90);
            this.splStore.Size = new Size(6, 0x90);
            this.gpStoreRight.Size = new Size(0x12d, 0x90);
            this.imageCollection.ImageStream = (ImageCollectionStreamer) resources.GetObject("imageCollection.ImageStream");
            this.imageCollection.Images.SetKeyName(0, "TemplateMapping");
            this.imageCollection.Images.SetKeyName(1, "CodeRuleMapping");
            this.imageCollection.Images.SetKeyName(2, "Status1");
            this.imageCollection.Images.SetKeyName(3, "Status2");
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.gridMaster.Dock = DockStyle.Fill;
            this.gridMaster.Location = new Point(0, 0);
            this.gridMaster.MainView = this.gvMaster;
            this.gridMaster.Name = "gridMaster";
            this.gridMaster.Size = new Size(0x17d, 0x18d);
            this.gridMaster.TabIndex = 0;
            this.gridMaster.ViewCollection.AddRange(new BaseView[] { this.gvMaster });
            this.gvMaster.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gvMaster.GridControl = this.gridMaster;
            this.gvMaster.Name = "gvMaster";
            this.gvMaster.OptionsSelection.MultiSelect = true;
            this.gvMaster.OptionsView.ColumnAutoWidth = false;
            this.gvMaster.OptionsView.ShowFooter = true;
            this.gvMaster.OptionsView.ShowGroupPanel = false;
            this.gridSearch.Dock = DockStyle.Fill;
            this.gridSearch.Location = new Point(2, 0x39);
            this.gridSearch.MainView = this.gvSearch;
            this.gridSearch.Name = "gridSearch";
            this.gridSearch.Size = new Size(0x2c1, 0xb8);
            this.gridSearch.TabIndex = 1;
            this.gridSearch.ViewCollection.AddRange(new BaseView[] { this.gvSearch });
            this.gvSearch.BorderStyle = BorderStyles.NoBorder;
            this.gvSearch.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gvSearch.GridControl = this.gridSearch;
            this.gvSearch.Name = "gvSearch";
            this.gvSearch.OptionsBehavior.Editable = false;
            this.gvSearch.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSearch.OptionsSelection.MultiSelect = true;
            this.gvSearch.OptionsView.ColumnAutoWidth = false;
            this.gvSearch.OptionsView.ShowGroupPanel = false;
            this.gridAppend.Dock = DockStyle.Fill;
            this.gridAppend.Location = new Point(2, 0x17);
            this.gridAppend.MainView = this.gvAppend;
            this.gridAppend.Name = "gridAppend";
            this.gridAppend.Size = new Size(0x18e, 0x77);
            this.gridAppend.TabIndex = 0;
            this.gridAppend.ViewCollection.AddRange(new BaseView[] { this.gvAppend });
            this.gvAppend.BorderStyle = BorderStyles.NoBorder;
            this.gvAppend.GridControl = this.gridAppend;
            this.gvAppend.Name = "gvAppend";
            this.gvAppend.OptionsView.ColumnAutoWidth = false;
            this.gvAppend.OptionsView.ShowGroupPanel = false;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2cb, 0x1c6);
            base.Name = "DynamicBarcodeForm";
            base.SourceQueryView = this.gvSearch;
            base.StoreAppendView = this.gvAppend;
            base.StoreQueryView = this.gvMaster;
            this.Text = "DynamicBarcodeForm";
            this.splitContainerControl1.EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.tabControlProperties.EndInit();
            this.tabControlProperties.ResumeLayout(false);
            this.splAppendCard.EndInit();
            this.splAppendCard.ResumeLayout(false);
            this.groupControl1.EndInit();
            this.groupControl1.ResumeLayout(false);
            this.gpStoreFill.EndInit();
            this.gpStoreFill.ResumeLayout(false);
            this.plStoreContainer.EndInit();
            this.plStoreContainer.ResumeLayout(false);
            this.gpStoreRight.EndInit();
            this.imageCollection.EndInit();
            this.panelErp.EndInit();
            this.panelErp.ResumeLayout(false);
            this.chkSelectedRemove.Properties.EndInit();
            this.TabControl.EndInit();
            this.TabControl.ResumeLayout(false);
            this.plTop.EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            this.plCard.EndInit();
            this.plCard.ResumeLayout(false);
            this.plGrid.EndInit();
            this.plGrid.ResumeLayout(false);
            this.gridMaster.EndInit();
            this.gvMaster.EndInit();
            this.gridSearch.EndInit();
            this.gvSearch.EndInit();
            this.gridAppend.EndInit();
            this.gvAppend.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The base initialization runs first, and the sources below are built from the base
        /// Setting and InstanceAccess.
        /// </summary>
        protected override void OnInitializationBarcodeDataSources()
        {
            base.OnInitializationBarcodeDataSources();
            Selvirio.Business.Metadata.SourceBuilder builder = new Selvirio.Business.Metadata.SourceBuilder();
            base.QuerySource = builder.CreateSmartSource(base.Setting.QuerySource, null);
            base.StoreSource = builder.CreateSmartSource(base.Setting.StoreSource, null);
            // MasterSource is given the store source, so the master grid works over the store
            // data.
            base.MasterSource = base.StoreSource;
            // This chained assignment gives both sources InstanceAccess, so queries and stores go
            // through one database access object.
            base.QuerySource.DbAccess = base.StoreSource.DbAccess = base.InstanceAccess;
        }

        public override void OnUpdateGridControlStatus(UpdateStatus updateStatus, bool editModeValue, GridControl gridControl)
        {
            base.OnUpdateGridControlStatus(updateStatus, editModeValue, gridControl);
            // After the base updates the status, the master view is set to gvMaster whichever grid
            // control was passed in.
            base.MasterGridView = this.gvMaster;
        }
    }
}

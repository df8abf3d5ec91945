/*
 * Lets the user edit schema templates in a master table, with each template's entry rows shown
 * beneath it, by overriding the DocumentBase initialization hooks. dsMaster gets the database
 * connection and becomes the form's master source, and gvMaster becomes its grid view. Its records
 * are loaded in OnInitialization. New master rows get a fresh Guid key, and new entry rows get
 * their defaults from a handler subscribed during grid setup.
 */
using System;
using System.Data;
using Selvirio.Business;
using Furious.Data;
using Furious;
using System.Windows.Forms;


namespace Selvirio.UI
{
    public partial class SchemaTemplateForm : DocumentBase
    {
        private readonly Helper helper = new Helper();

        public SchemaTemplateForm()
        {
            InitializeComponent();
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            dsMaster.DbAccess = DbSelvirio;

            this.MasterSource = dsMaster;
        }

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();

            this.MasterGridView = gvMaster;

            // Subscribed here so that each row added to the entry table gets its defaults from
            // DsTemplateEntryCurrentTableNewRow.
            dsTemplateEntry.SourceEvents.CurrentTableNewRow += new DataTableNewRowEventHandler(DsTemplateEntryCurrentTableNewRow);
        }

        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();

            base.searchPanel.RegisterQuickSearchFields(new string[] { "FChsName", "FChtName", "FEnName" });
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();

            dsMaster.ReloadRecords();
        }

        public override void OnUpdateGridViewStatus(UpdateStatus updateStatus, bool editModeValue, DevExpress.XtraGrid.Views.Base.BaseView view)
        {
            base.OnUpdateGridViewStatus(updateStatus, editModeValue, view);

            if (view == gvEntry)
            {
                this.SetGridViewEditMode(gvEntry, editModeValue);

                // The new-item row shows only in edit mode, so entry rows can't be added from the
                // grid while viewing.
                gvEntry.OptionsView.NewItemRowPosition = editModeValue ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            }
        }

        protected override void OnMasterTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            base.OnMasterTableNewRow(sender, e);

            e.Row["FRowID"] = Guid.NewGuid();
        }

        private void DsTemplateEntryCurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["FDefaultAccess"] = 0;
            // The filter built from the current parent row limits the rows given to GetNextOrder
            // to this template's entries.
            e.Row["FOrder"] = helper.GetNextOrder(dsTemplateEntry.CurrentTable, "FOrder", dsTemplateEntry.CreateCurrentFilterByParentRow());
        }
    }
}

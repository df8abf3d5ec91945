// Written for the build from its caller (InventoryLoadAdapter): a function's fixed-asset inventory. It lists the
// assets of the setting's source (T_Fa_Setting.FSourceID, read from the logged-in ERP account), showing the columns
// marked as shown (T_Fa_DataColumn, in order), sorted by those marked to group by, with the counting column
// (FQtyLinkColumnID) totalled. It only reads.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Business.Metadata;

namespace Selvirio.UI
{
    public class FaInventoryForm : DocumentBase
    {
        private ISource source;
        private IgnoreCaseHashtable setting;

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            // The function's setting row supplies the source id, the counting column and the row
            // id that SettingColumns filters by.
            setting = DbSelvirio.ExecuteDbRecord("SELECT FRowID, FSourceID, FQtyLinkColumnID FROM T_Fa_Setting WHERE FFunctionalID = @FFunctionalID",
                new IgnoreCaseHashtable { { "@FFunctionalID", CurrentFunctionalInfo.Id } });
            // Both ids are cast to Guid, so the setting's FSourceID and the function's FOwnerID
            // property must hold Guid values.
            source = ProxyFactory.ResolveProxy<ISmartDbAccess>().CreateSource((Guid)setting["FSourceID"], (Guid)CurrentFunctionalInfo.Properties["FOwnerID"]);
            MasterSource = new SourceBuilder().CreateSmartSource(source);
            MasterSource.DbAccess = DbInstance;
            // The schema is initialized here, before OnInitializationDataGrids binds the grid and
            // sets the view's sort.
            MasterSource.InitializationSchema();
            AppendDataSource(MasterSource);
        }

        private IList<IgnoreCaseHashtable> SettingColumns(string flag)
        {
            // The flag name is placed into the query text as a column name; callers pass
            // FIsDataColumn or FIsGroupColumn, and rows come back in FOrder order.
            return DbSelvirio.ExecuteDbRecords("SELECT FRowID FROM T_Fa_DataColumn WHERE FSettingID = @FSettingID AND " + flag + " = 1 ORDER BY FOrder",
                new IgnoreCaseHashtable { { "@FSettingID", setting["FRowID"] } });
        }

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            var grid = new GridControl { Dock = DockStyle.Fill };
            var view = new GridView { GridControl = grid };
            grid.MainView = view;
            grid.ViewCollection.Add(view);
            view.OptionsBehavior.Editable = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowFooter = true;
            // Each flagged column is looked up in the source by id. The alias becomes the field,
            // the title becomes the caption, and VisibleIndex takes the running count, keeping
            // FOrder order.
            foreach (IgnoreCaseHashtable shown in SettingColumns("FIsDataColumn"))
            {
                IColumn column = source.FindColumn((Guid)shown["FRowID"]);
                var gridColumn = new GridColumn { FieldName = column.Alias, Caption = column.Title, Visible = true, VisibleIndex = view.Columns.Count };
                // Only the counting column is summed, shown in the footer enabled above.
                if (Equals(column.Id, setting["FQtyLinkColumnID"]))
                    gridColumn.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                view.Columns.Add(gridColumn);
            }
            var groups = new List<string>();
            foreach (IgnoreCaseHashtable grouped in SettingColumns("FIsGroupColumn"))
                groups.Add(source.FindColumn((Guid)grouped["FRowID"]).Alias);
            // Group aliases are joined with commas, so Dept and Site give "Dept,Site"; with none
            // flagged, the sort is an empty string.
            MasterSource.CurrentView.Sort = string.Join(",", groups.ToArray());
            grid.DataSource = MasterSource;
            plGrid.Controls.Add(grid);
            // MasterGridView is set here so that OnInitializationRegisterSearchFields, which runs
            // later, can read the grid's columns.
            MasterGridView = view;
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The three flags are cleared only after base initialization has run.
            CanAppend = CanModify = CanDelete = false;
        }

        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            var fields = new List<string>();
            // Every shown column is registered, so the quick search covers exactly what the grid
            // displays.
            foreach (GridColumn column in MasterGridView.Columns)
                fields.Add(column.FieldName);
            RegisterQuickSearchFields(fields.ToArray());
        }
    }
}

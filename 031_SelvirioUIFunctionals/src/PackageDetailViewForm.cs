/*
 * Lists package labels in a read-only master grid and, on the card page, shows their entry lines
 * under a header view of a selected label. During data-source initialization, packMaster and
 * PackageEntry are bound to the form's database access, and packMaster becomes the master source.
 * Double-clicking a master cell clears edit mode and _onlyShow, then advances to the next tab
 * page. When entry rows are selected, that switch pushes the selected master row into the header
 * view. The search panel is shown only on the grid page, and an extra toolbar action opens a code
 * rule mapping dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business;
using Furious.Data;
using DevExpress.XtraEditors.Controls;
using Selvirio.UI.Functionals.Properties;
using System.Collections;
using System.Drawing;


namespace Selvirio.UI.Functionals
{
    public partial class PackageDetailViewForm : DocumentBase
    {
        /// <summary>
        /// Feeds OnCanUseAction: in edit mode it enables Save, Undo and DeleteTemp; outside edit
        /// mode it disables GeneratePackage.
        /// </summary>
        private bool _onlyShow;
     
        public PackageDetailViewForm()
        {
            InitializeComponent();
        }


         /// <summary>
        /// 表头
        /// </summary>
        PackageHeadView DetailLayoutView { get; set; }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // These fields must match columns selected by packMaster's script, or quick search has
            // nothing to match.
            RegisterQuickSearchFields("FBarcode", "FCreateDate", "FCreateUserName");
            searchPanel.OnSearched += searchPanel_OnSearched;

            // The view goes into panel1, which is AutoSize and docked Top on the card page, so it
            // grows to its content above the entry grid.
            DetailLayoutView = new PackageHeadView();
            panel1.Controls.Add(DetailLayoutView); 
        }

        /// <summary>
        /// Does nothing in edit mode or when no master row is selected; otherwise it commits any
        /// open editor before refitting column widths.
        /// </summary>
        private void searchPanel_OnSearched(object sender, EventArgs e)
        {
            if (EditMode) return;
            if (((ColumnView)MasterGridView).GetSelectedRows().Length == 0) return;
            MasterGridView.PostEditor();
            MasterGridView.BestFitColumns();
        }

        /// <summary>
        /// Outside edit mode: Close and GeneratePackage are enabled (the latter only while
        /// _onlyShow is false), and Save, Undo and DeleteTemp are off. In edit mode the reverse
        /// holds, with those three following _onlyShow. Record navigation and Append/Modify/Delete
        /// are always off, and unlisted keys keep the base result.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var result = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {   
                case "Close":
                    return !EditMode;
                case "Save":
                    return EditMode  ? _onlyShow : false;
                case "Undo":
                    return EditMode ? _onlyShow : false;
                case "GeneratePackage":
                    return EditMode ? false : !_onlyShow;
                case "DeleteTemp":
                    return EditMode ? _onlyShow : false;
                case "Append":
                case "Modify":
                case "Delete":
                case "Next":
                case "Last":
                case "First":
                case "Previous":
                    return false;
                    
                default:
                    return result;
            }
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            // DbAccess must be set here, before either source runs its query.
            packMaster.DbAccess = DbInstance;
            PackageEntry.DbAccess = DbInstance;
            // Registers the grid source and view with the base form, which uses them for search
            // and double-click handling.
            MasterSource = packMaster;
            MasterGridView = gridView1;
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // Index 2 requires the base to have added at least two groups already, otherwise
            // Insert throws.
            actionGroups.Insert(
               2, new ActionInfoGroup
               {
                   new ActionInfo
                   {
                       Key = "SetRuleMapping",
                       Caption = "条码规则设置",
                       Glyph = Resources.Common_DocAppend,
                       DisplayCaptionInBar = true,
                       Shortcut = Shortcut.None
                   }
               }
           );

            Text = CurrentFunctionalInfo.Caption;
        }
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            // The key must equal the one inserted into the action groups, or the button has no
            // handler.
            ActionHandlers.Add("SetRuleMapping", RuleMappingActionHandler);

        }
         protected override void OnMasterGridViewDoubleClick(object sender, EventArgs e)
        {
            var view = (GridView)sender;
            // The screen cursor is mapped into grid coordinates, so only clicks on a data cell
            // switch pages; header or empty-area clicks do nothing.
            var point = view.GridControl.PointToClient(Cursor.Position);
            var info = view.CalcHitInfo(point);
            if (info == null) return;
            if (info.InRowCell)
            {
                EditMode = false;
                _onlyShow = false;
                OnPageChangeAction(this, new ActionEventArgs(CurrentFunctionalInfo.ActionInfos["PageChange"]));
            }
        }
        void GetSelectSource()
        {
            var gridViewSon = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.DefaultView;
            var detailRows = gridViewSon.GetSelectedRows();
            var rows = gridView1.GetSelectedRows();
            // Leaves the header view unchanged if no entry row is selected. With several master
            // rows selected, each is assigned in turn, so the last one is shown.
            if (detailRows.Length <= 0) { return; }
            foreach (var rowIndex in rows)
            {
                var dataRow = gridView1.GetRow(rowIndex) as DataRowView;
                if (dataRow != null)
                {
                   DetailLayoutView.Current = dataRow;
                   DetailLayoutView.RefreshUI();                 
                }
                
            }
        }
        protected XtraTabPage GetNextTabPageEx(XtraTabControl tabControl)
        {
            var curIndex = tabControl.SelectedTabPageIndex;
            // Wraps around: with two pages, index 1 gives a start of 0. The loop does not wrap, so
            // it returns null if no enabled visible page exists from that start to the end.
            var curNextIndex = curIndex >= TabControl.TabPages.Count - 1 ? 0 : curIndex + 1;
            XtraTabPage curNextPage = null;
            for (int i = curNextIndex; i < tabControl.TabPages.Count; i++)
            {
                var page = tabControl.TabPages[i];
                if (page.PageEnabled && page.PageVisible)
                {
                    curNextPage = page;
                    break;
                }
            }
            return curNextPage;
        }

        public override void OnPageChangeAction(object sender, ActionEventArgs e)
        {
            var nextPage = GetNextTabPageEx(TabControl);
            if (nextPage != null)
            {
                TabControl.SelectedTabPage = nextPage;
                // The PageChange action button then advertises the page just selected.
                e.ActionInfo.Caption = nextPage.Text;
                e.ActionInfo.Glyph = nextPage.Image;
                e.ActionInfo.Properties["CurrentPage"] = nextPage;

                GetSelectSource();
            }
            // The UI is rebuilt even when no next page was found.
            FunctionalContainer.BuildCurrentUI();
            if (nextPage == tabPageGrid)
            {
                searchPanel.Enabled = searchPanel.Visible = true;
            }
            else if (nextPage == tabPageCard)
            {
                searchPanel.Enabled = searchPanel.Visible = false;
            }
        }
        private void RuleMappingActionHandler(object sender, ActionEventArgs actionArgs)
        {
            IList<DataColumn> columns = new List<DataColumn>();
            // Passes the current master table's columns so the dialog can map rules onto them; the
            // dialog is modal.
            foreach (DataColumn c in MasterSource.CurrentTable.Columns)
            {
                columns.Add(c);
            }
            CodeRuleMappingForm f = new CodeRuleMappingForm(CurrentFunctionalInfo.Id,columns );
            f.ShowDialog();
        }
    }
}

/*
 * Lays out a search bar over a grid page and a card page, then, in OnInitialization, runs the
 * subclass hooks in a fixed order. Sources come first, then grids, search fields, action groups
 * and handlers, so each later hook can use the MasterSource or MasterGridView an earlier one set.
 * The EditMode setter is the single switch that changes pages, unlocks the card's editors and asks
 * the container to rebuild the UI. OnCanUseAction reads the same flag to decide which of the five
 * actions are available. Pressing Enter in the search box filters MasterSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Properties;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;

namespace Selvirio.UI
{
    /// <summary>
    /// The LabelCloud generation's document screen (BaseDataSchemaControl derives from it): DocumentBase's master
    /// record list and card on a MdiChildControl over a Selvirio.Data SmartSource — a grid page and a card page
    /// under a quick-search bar, edit mode, and the Append/Modify/Delete/Save/Undo actions. 030's DocumentBase is
    /// the Furious-generation Form of that name, so this one stands under its own. Written from its subclass.
    /// </summary>
    public class DocumentControlBase : MdiChildControl
    {
        private bool editMode;
        /// <summary>
        /// Column names the quick search matches against; while it is empty, every search clears
        /// the filter.
        /// </summary>
        private readonly List<string> quickSearchFields = new List<string>();
        private readonly TextEdit txtSearch = new TextEdit { Dock = DockStyle.Fill };

        protected XtraTabControl TabControl;
        public PanelControl plTop;
        public PanelControl searchPanel;
        public XtraTabPage tabPageGrid;
        public XtraTabPage tabPageCard;
        public PanelControl plCard;
        public PanelControl plGrid;

        public DocumentControlBase()
        {
            TabControl = new XtraTabControl { Dock = DockStyle.Fill };
            tabPageGrid = new XtraTabPage();
            tabPageCard = new XtraTabPage();
            plGrid = new PanelControl { Dock = DockStyle.Fill };
            plCard = new PanelControl { Dock = DockStyle.Fill };
            // The top strip is a fixed 33 pixels high, enough for the single search editor.
            plTop = new PanelControl { Dock = DockStyle.Top, Height = 33 };
            searchPanel = new PanelControl { Dock = DockStyle.Fill };
            tabPageGrid.Controls.Add(plGrid);
            tabPageCard.Controls.Add(plCard);
            TabControl.TabPages.Add(tabPageGrid);
            TabControl.TabPages.Add(tabPageCard);
            searchPanel.Controls.Add(txtSearch);
            plTop.Controls.Add(searchPanel);
            // The Fill tab control is added before the Top panel, so the panel claims its strip
            // first under WinForms docking and the tabs fill the space below it.
            Controls.Add(TabControl);
            Controls.Add(plTop);
            // Only Enter starts a search, so typing alone leaves the current filter in place.
            txtSearch.KeyUp += (sender, e) => { if (e.KeyCode == Keys.Enter) QuickSearch(txtSearch.Text); };
        }

        public GridView MasterGridView { get; protected set; }

        public SmartSource MasterSource { get; protected set; }

        public bool EditMode
        {
            get { return editMode; }
            // The setter calls OnEditModeChange even when the value is unchanged, so assigning
            // false at startup still applies the read-only state.
            set
            {
                editMode = value;
                OnEditModeChange(value);
            }
        }

        protected override void OnInitialization()
        {
            OnInitializationDataSources();
            OnInitializationDataGrids();
            OnInitializationRegisterSearchFields();
            OnInitializationActionGroups(CurrentFunctionalInfo.ActionGroups);
            OnInitializationActionHandlers();
            // The double-click is wired only when OnInitializationDataGrids has set a grid view;
            // it opens the card page without entering edit mode.
            if (MasterGridView != null)
                MasterGridView.DoubleClick += (sender, e) => TabControl.SelectedTabPage = tabPageCard;
            EditMode = false;
        }

        protected virtual void OnInitializationDataSources() { }

        protected virtual void OnInitializationDataGrids() { }

        public virtual void OnInitializationRegisterSearchFields() { }

        protected virtual void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            // All five actions go into group 2, with a resource caption and a resource image.
            AppendActionInfo(2, "Append", Resources.DocumentBase_Append, Resources.Common_DocAppend);
            AppendActionInfo(2, "Modify", Resources.DocumentBase_Modify, Resources.Common_DocModify);
            AppendActionInfo(2, "Delete", Resources.DocumentBase_Delete, Resources.Common_DocDelete);
            AppendActionInfo(2, "Save", Resources.DocumentBase_Save, Resources.Common_Save);
            AppendActionInfo(2, "Undo", Resources.DocumentBase_Undo, Resources.Common_Undo);
        }

        protected virtual void OnInitializationActionHandlers()
        {
            RegisterActionHandler("Append", OnAppendAction);
            RegisterActionHandler("Modify", OnModifyAction);
            RegisterActionHandler("Delete", OnDeleteAction);
            RegisterActionHandler("Save", OnSaveAction);
            RegisterActionHandler("Undo", OnUndoAction);
        }

        /// <summary>Appending, changing and deleting outside edit mode, as the function's permissions allow; saving and undoing in it.</summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var result = base.OnCanUseAction(actionInfo);
            // A record counts as present only when the source exists and has a current row view.
            var hasRecord = MasterSource != null && MasterSource.CurrentRowView != null;
            switch (actionInfo.Key)
            {
                case "Append":
                    return result && !EditMode && HasPermission("CanAppend");
                case "Modify":
                    return result && !EditMode && hasRecord && HasPermission("CanModify");
                case "Delete":
                    // Delete needs a current record outside edit mode.
                    return result && !EditMode && hasRecord;
                case "Save":
                case "Undo":
                    return result && EditMode;
            }
            // Any other action key keeps the base answer unchanged.
            return result;
        }

        public virtual void OnAppendAction(object sender, ActionEventArgs e)
        {
            // Edit mode is switched on before AddNew, so the card page is already showing and
            // writable when the new row becomes current.
            EditMode = true;
            MasterSource.AddNew();
        }

        public virtual void OnModifyAction(object sender, ActionEventArgs e)
        {
            EditMode = true;
        }

        public virtual void OnSaveAction(object sender, ActionEventArgs e)
        {
            try
            {
                // If saving throws a SelvirioException, the message is shown and EditMode stays
                // true, so the user can correct the input or undo; other exceptions propagate.
                MasterSource.AcceptChanges(true);
                EditMode = false;
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        public virtual void OnUndoAction(object sender, ActionEventArgs e)
        {
            MasterSource.CancelChanges();
            EditMode = false;
        }

        public virtual void OnDeleteAction(object sender, ActionEventArgs e)
        {
            // If the user does not confirm, nothing is deleted.
            if (!LtMessageBox.MessageQuestion(Resources.DocumentBase_Delete + "?"))
                return;
            MasterSource.DeleteCurrent();
        }

        /// <summary>In edit mode the card page shows and its editors take input; the actions follow.</summary>
        public virtual void OnEditModeChange(bool editModeValue)
        {
            // Only entering edit mode switches to the card page; leaving it keeps whichever page
            // is showing.
            if (editModeValue)
                TabControl.SelectedTabPage = tabPageCard;
            // Editors are found at any depth under plCard, so those inside nested panels are also
            // locked or unlocked.
            foreach (var editor in Editors(plCard))
                editor.Properties.ReadOnly = !editModeValue;
            // The base implementation passes false in both modes, so the master grid is never made
            // editable here.
            if (MasterGridView != null)
                SetGridViewEditMode(MasterGridView, false);
            FunctionalContainer?.BuildCurrentUI();
        }

        protected virtual void SetGridViewEditMode(GridView gridView, bool editModeValue)
        {
            gridView.OptionsBehavior.Editable = editModeValue;
        }

        protected void RegisterQuickSearchFields(params string[] columns)
        {
            // Names that are already registered are skipped, so registering the same columns again
            // adds nothing.
            quickSearchFields.AddRange(columns.Where(c => !quickSearchFields.Contains(c)));
        }

        /// <summary>Keeps the master records holding the text in one of the quick-search fields (all of them for an empty text).</summary>
        private void QuickSearch(string text)
        {
            if (MasterSource == null) return;
            // The apostrophe is doubled for the string literal, and [, % and * are bracketed so
            // LIKE treats them literally. For example, 50% becomes 50[%], giving Convert([F],
            // 'System.String') LIKE '%50[%]%' for a field F.
            var escaped = (text ?? string.Empty).Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            // A null filter shows every row; each field's condition is joined with OR, so a match
            // in any one field keeps the row.
            MasterSource.Filter = string.IsNullOrEmpty(text) || quickSearchFields.Count == 0 ? null
                : string.Join(" OR ", quickSearchFields.Select(f => string.Format("Convert([{0}], 'System.String') LIKE '%{1}%'", f, escaped)));
        }

        /// <summary>
        /// The walk is depth-first and also descends into editors' own child controls.
        /// </summary>
        private static IEnumerable<BaseEdit> Editors(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is BaseEdit) yield return (BaseEdit)child;
                foreach (var inner in Editors(child)) yield return inner;
            }
        }
    }
}

/*
 * Turns a DevExpress PopupContainerEdit that is bound to a field of a SmartSource row into a
 * type-ahead lookup. Typing, or pressing the edit button, reloads a second SmartSource built from
 * the column's lookup script, filtered by LIKE matches on the search fields, and shows it in a
 * grid inside a popup. Arrow keys move the focused grid row, and Enter or a left double-click
 * copies the mapped lookup columns into the bound row, or clears them and flags an error when
 * nothing is current. Callers set CurrentPopupEdit, CurrentSource, CurrentColumn and CanUseFunc,
 * then call Register. The popup is built lazily, and three flags keep programmatic text writes and
 * nested reloads from starting new searches.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Selvirio.Common;
using Selvirio.Data;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using log4net;

namespace Selvirio.UI
{
    public class LookupHelper
    {

        #region Ë§áÂêâÔºåÂàùÂßãÂÄº„ÄÅÂ±ûÊÄß„ÄÅÂèòÈáè„ÄÅÊûö‰∏æÂÆö‰πâ
        /// <summary>
        /// ÊâÄÂú®Ê®°ÊÄÅÁ™óÁöÑË∞ÉÁî®‰∫ã‰ª∂,ÈúÄË¶ÅÂÆöÁ®ãÂ∫èÊù•Âà§Êñ≠
        /// </summary>
        public Func<bool> CanUseFunc=null ;

        private ILog logger = log4net.LogManager.GetLogger(typeof(LookupHelper));
        /// <summary>
        /// Set at the end of Register, so that later calls do not attach the event handlers a
        /// second time.
        /// </summary>
        private bool _isRegisted = false;
        /// <summary>
        /// Stays null until CurrentContainerControl first builds the popup, then holds that
        /// control.
        /// </summary>
        private PopupContainerControl _popupContainerControl;
        /// <summary>
        /// Assigned only inside the CurrentContainerControl getter, so code that uses it relies on
        /// that getter having run first.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView _currentView;
        /// <summary>
        /// Holds the lookup candidates apart from CurrentSource; it shares CurrentSource's DbAccess
        /// and is reloaded on every search.
        /// </summary>
        private SmartSource _lookupSource;
        /// <summary>
        /// True when the popup was closed by SelectValue. Properties_Closed then keeps the newly
        /// written values instead of restoring the bound text.
        /// </summary>
        private bool _isEnterClose = false;
        /// <summary>
        /// Reentrancy guard: SearchValue clears it while it reloads, so a nested call during
        /// ReloadRecords does nothing.
        /// </summary>
        private bool _canSearch = true;

        /// <summary>
        /// ÊéßÂà∂Âú®Êú¨Ê¨°ÊêúÁ¥¢ÁöÑÊó∂ÂÄôÊòØÂê¶‰ºöÊúâ‰∫ã‰ª∂Ëá™Âä®Ëß¶ÂèëÔºåÊØîÂ¶Ç‰∏ãÊãâÊ°ÜÈáåËá™Âä®ÊêúÁ¥¢ÈªòËÆ§ÂÄºÊó∂ÁöÑÊåâÈíÆÊùÉÈôêÊ±ÇÊÉÖÂÜµ
        /// Ê≠§Ê†áËÆ∞‰∏∫‰∫ÜÈÅøÂÖçÊêúÁ¥¢ÊåâÈíÆÁ©∫Êó∂ÔºåËº∏ÂÖ•Ê°ÜÈªòËÆ§ÂÄºÂ∞±‰∏¢ÊéâÁöÑÈóÆÈ¢ò„ÄÇ‰ΩÜÊòØÊúâÂºäÁ´ØÔºåÂ¶ÇÊú¨Ê¨°‰∏ãÊãâÊ°ÜÊü•ËØ¢ÁöÑÊï∞ÊçÆÂÖ≥ËÅîÂ∫îÊî∂Á¨¨‰∏ÄÁ¨î‰∏ãÊãâÊêúÁ¥¢È°∫Â∏¶Âà∑Êñ∞ ok, Ê≠§ÊñπÊ≥ï‰∏çÂ∏¶Âà∑Êñ∞
        /// </summary>        
        private bool _canRaisePopupEvent = true;

        /// <summary>
        /// ÁõÆÂâç‰ΩøÁî®ÁöÑÁÆ°ÊéßÁºñËæëÊ°Ü
        /// </summary>
        public PopupContainerEdit CurrentPopupEdit { get; set; }

        /// <summary>
        /// ÁõÆÂâçÁªëÂÆöÁöÑÊï∞ÊçÆÊ∫ê
        /// </summary>
        public SmartSource CurrentSource { get; set; }

        /// <summary>
        /// ÁõÆÂâçÁªëÂÆöÁöÑÊï∞ÊçÆÂàó
        /// </summary>
        public LookupColumn CurrentColumn { get; set; }
        #endregion

        #region Ë∞ÉÁî®ÁöÑÂêÑ‰∏™ÂáΩÊï∞
        /// <summary>
        /// Only CanUseFunc is supplied here; the three properties must be assigned before Register
        /// is called.
        /// </summary>
        public LookupHelper(Func<bool> canUseFunc)
        {
            this.CanUseFunc = canUseFunc;
        }

        public void Register()
        {
            // All inputs are validated before the _isRegisted check, so even a repeated call
            // throws if one of them has since become null.
            if (CurrentPopupEdit == null)
            {
                throw new SelvirioException("CurrentEditor is null");
            }
            if (CurrentSource == null)
            {
                throw new SelvirioException("CurrentSource is null");
            }
            if (CurrentColumn == null)
            {
                throw new SelvirioException("CurrentColumn is null");
            }
            if (CanUseFunc == null)
            {
                throw new SelvirioException("CanUseFunc is null");
            }

            if (_isRegisted)
            {
                return;
            }
            CurrentPopupEdit.TextChanged += new EventHandler(OnTextChanged);
            CurrentPopupEdit.KeyDown += OnTextKeyDown;

            CurrentPopupEdit.Properties.QueryPopUp += Properties_QueryPopUp;
            // The Standard style lets the user type into the edit, which is what raises
            // TextChanged and drives searching.
            CurrentPopupEdit.Properties.TextEditStyle = TextEditStyles.Standard;
            this.CurrentPopupEdit.Properties.ShowPopupCloseButton = false;
            this.CurrentPopupEdit.Properties.ShowPopupShadow = true;
            // With these two closing triggers turned off, the popup stays open while the user
            // keeps typing in the text box.
            this.CurrentPopupEdit.Properties.CloseOnLostFocus = false;
            this.CurrentPopupEdit.Properties.CloseOnOuterMouseClick = false;
            this.CurrentPopupEdit.ButtonClick += CurrentPopupEdit_ButtonClick;
            this.CurrentPopupEdit.Properties.Closed += Properties_Closed;

            // The lookup source runs the column's lookup script against the same DbAccess, so its
            // rows are independent of the bound source.
            _lookupSource = new SmartSource()
            {
                DbAccess = this.CurrentSource.DbAccess,
                SourceScript = CurrentColumn.LookupProperties.Script
            };
            _isRegisted = true;
        }

        void CurrentPopupEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Empty text becomes "%", which SearchValue wraps into LIKE '%%%', matching any value
            // of the search fields.
            if (string.IsNullOrEmpty(CurrentPopupEdit.Text))
            {
                CurrentPopupEdit.EditValue = "%";
            }
            // Cleared so that closing this popup without a selection restores the bound value.
            _isEnterClose = false;
            this.CurrentPopupEdit.ShowPopup();
        }

        void Properties_Closed(object sender, ClosedEventArgs e)
        {
            // When the popup closes without a selection, the text is reset from the bound field of
            // the current row. Popup events are suppressed during the write so TextChanged does
            // not reopen the popup. An exception here is logged and not rethrown.
            if (!_isEnterClose)
            {
                // The first data binding of the edit names the bound field.
                string field = this.CurrentPopupEdit.DataBindings[0].BindingMemberInfo.BindingField;
                try
                {
                    _canRaisePopupEvent = false;
                    CurrentPopupEdit.Text = CurrentSource.CurrentRowView[field].ToString();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
                finally
                {
                    _canRaisePopupEvent = true;
                }
            }
        }

        void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (!CanUseFunc())
            {
                return;
            }

            // The getter always returns a control, building the popup and _currentView on first
            // use, so this check does not stop the handler.
            if (CurrentContainerControl == null)
            {
                return;
            }
            string fieldName = this.CurrentPopupEdit.DataBindings[0].BindingMemberInfo.BindingField;
            // Any earlier not-found error on the bound column is cleared on each key press;
            // SelectValue may set it again.
            CurrentSource.CurrentRowView.Row.SetColumnError(fieldName, string.Empty);
            {
                // Up and Down are consumed only when there are candidates, and they move the
                // focused grid row by one.
                if (e.KeyCode == Keys.Down && _lookupSource.Count > 0)
                {
                    e.Handled = true;
                    _currentView.MoveBy(1);
                }
                if (e.KeyCode == Keys.Up && _lookupSource.Count > 0)
                {
                    e.Handled = true;
                    _currentView.MoveBy(-1);
                }
                // Return does not depend on the candidate count; SelectValue covers the case where
                // no lookup row is current.
                if (e.KeyCode == Keys.Return)
                {
                    SelectValue(fieldName);
                }
            }
        }

        /// <summary>
        /// Copies each mapping's LookupColumnName value from the current lookup row into its
        /// CurrentColumnName in the bound row. With no current lookup row, MustFound sets every
        /// mapped column to DBNull, and a column that is not AllowEmpty gets an error whose text
        /// embeds the typed text and the field caption. Whatever happens, the finally block closes
        /// the popup, commits the row and refreshes the bindings with popup events suppressed.
        /// </summary>
        private void SelectValue(string fieldName)
        {
            try
            {
                _canRaisePopupEvent = false;
                if (_lookupSource.CurrentRowView != null)
                {
                    foreach (LookupMappingProperties item in CurrentColumn.LookupProperties.Mappings)
                    {
                        CurrentSource.CurrentRowView[item.CurrentColumnName] = _lookupSource.CurrentRowView[item.LookupColumnName];
                    }
                }
                else
                {
                    if (CurrentColumn.LookupProperties.MustFound)
                    {
                        foreach (LookupMappingProperties item in CurrentColumn.LookupProperties.Mappings)
                        {
                            CurrentSource.CurrentRowView[item.CurrentColumnName] = DBNull.Value;
                        }
                    }

                    if (!CurrentColumn.AllowEmpty)
                    {
                        var msg = string.Format("在系统资料中找不到值为'{0}'的[{1}].", CurrentPopupEdit.Text,CurrentSource.Columns[fieldName].FieldCaption);
                        CurrentSource.CurrentRowView.Row.SetColumnError(fieldName,msg);
                    }
                }
                // This is set before ClosePopup runs in the finally block, so Properties_Closed
                // keeps the values just written. If an exception is thrown earlier, the flag keeps
                // its previous value.
                _isEnterClose = true;
            }
            finally
            {
                CurrentPopupEdit.ClosePopup();
                // EndEdit commits the mapped assignments, and ResetCurrentItem makes bound
                // controls re-read the current row.
                CurrentSource.CurrentRowView.EndEdit();
                CurrentSource.ResetCurrentItem();
                _canRaisePopupEvent = true;
            }
        }

        /// <summary>
        /// Runs before the popup opens. It attaches the container on first use, then reloads
        /// candidates for the current text and fits the column widths.
        /// </summary>
        void Properties_QueryPopUp(object sender, CancelEventArgs e)
        {
            if (CurrentPopupEdit.Properties.PopupControl == null)
            {
                CurrentPopupEdit.Properties.PopupControl = CurrentContainerControl;
            }
            SearchValue();
            _currentView.BestFitColumns();
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            if (!CanUseFunc())
            {
                return;
            }

            // Programmatic text writes in Properties_Closed and SelectValue clear this flag, so
            // they do not start a search.
            if (!_canRaisePopupEvent)
                return;

            if (CurrentPopupEdit.Properties.PopupControl == null)
            {
                CurrentPopupEdit.Properties.PopupControl = CurrentContainerControl;
            }

            // If the first block opens the popup, the second block also runs for the same change
            // and searches again; focus goes back to the edit so typing continues in the text box.
            if (!CurrentPopupEdit.IsPopupOpen)
            {
                _isEnterClose = false;
                SearchValue();
                this.CurrentPopupEdit.ShowPopup();
                _currentView.BestFitColumns();
                this.CurrentPopupEdit.Focus();
            }
            if (CurrentPopupEdit.IsPopupOpen)
            {
                SearchValue();
                _currentView.BestFitColumns();
                this.CurrentPopupEdit.Focus();
            }
        }

        /// <summary>
        /// Builds one LIKE condition per search field, joined with OR, and passes it to
        /// ReloadRecords. For the fields Code and Name and the text O'Ne, the filter is Code LIKE
        /// '%O''Ne%' OR Name LIKE '%O''Ne%'. With no search fields the filter is empty.
        /// </summary>
        private void SearchValue()
        {
            if (_canSearch)
            {
                // The finally block restores _canSearch even when ReloadRecords throws, so later
                // searches are not blocked.
                try
                {
                    _canSearch = false;
                    StringBuilder findSQL = new StringBuilder();
                    foreach (string item in CurrentColumn.LookupProperties.SearchFields)
                    {
                        string value = "%" + CurrentPopupEdit.Text.Replace("'", "''") + "%";
                        findSQL.AppendFormat(findSQL.Length > 0 ? " OR {0} LIKE '{1}'" : "{0} LIKE '{1}'", item, value);
                    }
                    _lookupSource.ReloadRecords(findSQL.ToString(), new IgnoreCaseHashtable());
                }
                finally
                {
                    _canSearch = true;
                }
            }
        }

        /// <summary>
        /// Builds the popup once. It initializes the lookup schema, then creates a container
        /// parented to the edit's parent and 400 high, with a width of at least 300: an edit 250
        /// wide gives 300, one 420 wide gives 420. Inside is a read-only grid bound to
        /// _lookupSource. Later reads return the cached container.
        /// </summary>
        protected PopupContainerControl CurrentContainerControl
        {
            get
            {
                if (_popupContainerControl != null)
                {
                    return _popupContainerControl;
                }
                _lookupSource.InitializationSchema();

                _popupContainerControl = new PopupContainerControl();
                _popupContainerControl.Parent = this.CurrentPopupEdit.Parent;
                _popupContainerControl.Width = CurrentPopupEdit.Width < 300 ? 300 : CurrentPopupEdit.Width;
                _popupContainerControl.Height = 400;

                GridControl gridControl = new GridControl();
                gridControl.Parent = _popupContainerControl;
                gridControl.Dock = DockStyle.Fill;


                _currentView = new GridView();

                // A left double-click on a data row selects that row the same way Enter does;
                // single clicks, other buttons and clicks outside rows are ignored.
                _currentView.RowCellClick += new RowCellClickEventHandler((sender, e) =>
                {

                    if (e.Clicks < 2 || e.Button != MouseButtons.Left)
                    {
                        return;
                    }

                    GridHitInfo hInfo = _currentView.CalcHitInfo(e.Location);
                    if (!hInfo.InRow)
                    {
                        return;
                    }
                    if (!CanUseFunc())
                    {
                        return;
                    }

                    if (CurrentContainerControl == null)
                    {
                        return;
                    }
                    string fieldName = this.CurrentPopupEdit.DataBindings[0].BindingMemberInfo.BindingField;
                    CurrentSource.CurrentRowView.Row.SetColumnError(fieldName, string.Empty);
                    SelectValue(fieldName);
                });

                gridControl.MainView = _currentView;
                // The counter sets each column's position, so the columns appear in the order of
                // Displays.
                int i = 0;
                foreach (ColumnDisplayProperties item in CurrentColumn.LookupProperties.Displays)
                {
                    GridColumn column = _currentView.Columns.AddField(item.ColumnName);
                    column.Caption = item.ColumnTitle;
                    column.VisibleIndex = i;
                    column.Visible = true;
                    i++;
                }
                // The whole focused row is highlighted, and the highlight stays visible while
                // focus is in the text box rather than the grid.
                _currentView.OptionsSelection.EnableAppearanceFocusedRow = true;
                _currentView.OptionsSelection.EnableAppearanceFocusedCell = false;
                _currentView.OptionsSelection.EnableAppearanceHideSelection = false;
                _currentView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
                // With automatic column widths off, BestFitColumns sizes the columns from their
                // content.
                _currentView.OptionsView.ColumnAutoWidth = false;
                _currentView.OptionsView.ShowGroupPanel = false;
                _currentView.OptionsView.ShowFooter = false;
                _currentView.OptionsBehavior.Editable = false;
                _currentView.OptionsView.ShowGroupPanel = false;
                _currentView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                gridControl.DataSource = _lookupSource;
                _currentView.BestFitColumns();
                return _popupContainerControl;
            }
        }
        #endregion
    }
}

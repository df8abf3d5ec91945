/*
 * A search bar that filters its bound SmartSource on one field. The field, operator symbol and
 * value come from the embedded query expression panel. Fields are offered only after
 * RegisterQuickSearchFields runs, and that needs DataSource set first. A search runs from the
 * search button or the Return key in the value editor, raising OnSearching before the reload and
 * OnSearched after it. The advance button opens a dialog over the same source and registered
 * column names, and that dialog's OnSearched is passed on.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Furious.Common;
using Furious.Data;
using Selvirio.UI.Properties;

namespace Selvirio.UI.AdvancedQuery
{
    /// <summary>
    /// Summary description for SearchPanel.
    /// </summary>
    public partial class SearchPanel : XtraUserControl
    {
        private SmartSource dataSource;

        public SmartSource DataSource 
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public event EventHandler OnSearched;

        public event EventHandler OnSearching;

        #region 构造以及初始化

        [DefaultValue("__Like")]
        public string DefaultSymbolKey 
        {
            get { return queryExpressionPanel.DefaultSymbolKey; }
            set { queryExpressionPanel.DefaultSymbolKey = value; }
        }

        public SearchPanel()
        {
            InitializeComponent();
        }

        private bool showAdavanceButton = true;

        private readonly List<string> columnNames = new List<string>();

        public void ClearQuickSearchFields()
        {
            queryExpressionPanel.ClearSearchInfos();
            columnNames.Clear();
        }

        /// <summary>
        /// 向Qe组件注册需要快速查询的字段
        /// </summary>
        /// <remarks> 弱类型方式注册是为了解决一些当时未知的类型列表的查询问题</remarks>
        public void RegisterQuickSearchFields(params string[] columns)
        {
            // The schema must be loaded before Columns and CurrentTable can be looked up, so
            // DataSource must be non-null here.
            DataSource.InitializationSchema();

            foreach(string s in columns)
            {
                if(DataSource.Columns.Contains(s))
                {
                    SmartColumn sc = DataSource.Columns[s];
                    DataColumn dc = DataSource.CurrentTable.Columns[s];
                    // Columns absent from the loaded table or already registered are skipped, so
                    // registering the same name twice adds one field.
                    if (dc == null || columnNames.Contains(dc.ColumnName)) continue;
                    QueryField qf = new QueryField(sc.FieldName, sc.FullName, sc.FieldCaption, dc.DataType, false, null);
                    queryExpressionPanel.QueryFields.Add(qf);
                    columnNames.Add(dc.ColumnName);
                }
            }
            // The field picker is refilled once, after all fields are added.
            queryExpressionPanel.FillSelectFieldEditor();
        }
        #endregion

        #region 事件处理
        private void SearchNow()
        {
            try
            {
                if (OnSearching != null) OnSearching(this, null);
                // With no DataSource both events still fire, but nothing is reloaded.
                if (DataSource != null)
                {
                    IgnoreCaseHashtable ht = new IgnoreCaseHashtable();
                    // The symbol's Symbol is a format string: {0} receives the qualified field
                    // name and, for operators that take a value, {1} receives the parameter name.
                    if (queryExpressionPanel.CurrentSymbol.CanInputValue)
                    {
                        // The parameter name is built from the field name, e.g. FieldName "Code"
                        // gives "@___Code", and the entered value is stored under it in the
                        // case-insensitive table.
                        string p = "@___" + queryExpressionPanel.CurrentField.FieldName;
                        ht[p] = queryExpressionPanel.CurrentValue;
                        DataSource.ReloadRecords(String.Format(queryExpressionPanel.CurrentSymbol.Symbol,
                            queryExpressionPanel.CurrentField.QualifiedName,
                            p), ht);
                    }
                    else
                    {
                        // Operators without a value get only the field name and no parameter
                        // table.
                        DataSource.ReloadRecords(String.Format(queryExpressionPanel.CurrentSymbol.Symbol,
                            queryExpressionPanel.CurrentField.QualifiedName), null);
                    }
                }
                if (OnSearched != null) OnSearched(this, null);
            }
            catch (Exception exp)
            {
                // Any failure in the events or the reload is shown as a message box, and
                // OnSearched is then skipped.
                LtMessageBox.MessageExclamation(exp.Message);
            }
        }

        [DefaultValue(true)]
        public bool ShowAdavanceButton 
        {
            get { return showAdavanceButton; }
            set 
            {
                // Only a change has an effect, so setting true while the field is still true
                // leaves the layout alone.
                if (showAdavanceButton != value)
                {
                    btnAdavance.Enabled = btnAdavance.Visible = value;
                    // This keeps the search button at the right edge. With the 19-wide advance
                    // button shown, it sits 73 from the edge; when hidden, it sits 55 from the
                    // edge. At width 524 that gives 451 or 469.
                    btnSearch.Left = value ? Width - 73 : Width - 55;
                    // The expression panel ends just before the search button. At width 524 with
                    // Left 70, the width is 379 (ending at 449) or 397 (ending at 467).
                    queryExpressionPanel.Width = value ? Width - 75 - queryExpressionPanel.Left : Width - 57 - queryExpressionPanel.Left; 
                    showAdavanceButton = value;
                }
            }
        }

        private void BtnSearchClick(object sender, EventArgs e)
        {
            SearchNow();
        }

        private void queryExpressionPanel_OnValueEditorKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The Return key is marked handled before the search starts.
                e.Handled = true;
                SearchNow();
            }
        }

        private void BtnAdavanceClick(object sender, EventArgs e)
        {
            // The dialog works on the same data source and only the column names registered for
            // quick search.
            AdvancedQueryForm form = new AdvancedQueryForm(dataSource,columnNames);
            try
            {
                form.OnSearched += new EventHandler(form_OnSearched);
                form.ShowDialog();
            }
            finally
            {
                // The modal dialog is disposed once it closes, even if showing it throws.
                form.Dispose();
            }
        }

        private void form_OnSearched(object sender, EventArgs e)
        {
            // The dialog's search is re-raised with this panel as the sender.
            if (OnSearched != null) OnSearched(this, null);
        }

        #endregion
    }
}

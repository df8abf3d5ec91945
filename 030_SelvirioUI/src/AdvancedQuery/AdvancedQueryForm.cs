/*
 * Turns each condition row into an SQL fragment from its operator's format pattern, collects typed
 * values under generated parameter names, and gives the And-joined clause with its parameters to
 * the data source's reload. On success the form raises OnSearched and closes; otherwise it shows
 * the error and stays open. The field list is fixed in the constructor from the given column
 * names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI.AdvancedQuery
{
    /// <summary>
    /// The advanced search SearchPanel opens: rows of field/operator/value conditions over the
    /// quick-search fields, joined with And, reloaded into the data source; OnSearched follows a
    /// reload that did not throw. Written from its caller (the form is missing from the repository).
    /// </summary>
    public class AdvancedQueryForm : XtraForm
    {
        private readonly SmartSource dataSource;
        /// <summary>
        /// Owns the condition rows and places each one in the scrolling panel; Search reads them by
        /// index.
        /// </summary>
        private readonly AdvancedQueryItemPanelCollection itemPanels;

        public event EventHandler OnSearched;

        public AdvancedQueryForm(SmartSource dataSource, List<string> columnNames)
        {
            this.dataSource = dataSource;
            Text = "Advanced Query";
            Width = 640;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            var fields = new QueryFieldCollection();
            foreach (string name in columnNames)
            {
                // Each name must exist both in the SmartSource columns and in CurrentTable; if
                // either lookup gives null, the member access below throws a
                // NullReferenceException in the constructor.
                SmartColumn sc = dataSource.Columns[name];
                DataColumn dc = dataSource.CurrentTable.Columns[name];
                // The DataColumn's type becomes the field's data type, while the names and caption
                // come from the SmartColumn.
                fields.Add(new QueryField(sc.FieldName, sc.FullName, sc.FieldCaption, dc.DataType, false, null));
            }
            var itemsPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 36 };
            var btnAdd = new SimpleButton { Text = "Add", Left = 8, Top = 6 };
            var btnSearch = new SimpleButton { Text = "Search", Left = 96, Top = 6 };
            var btnClose = new SimpleButton { Text = "Close", Left = 184, Top = 6, DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { btnAdd, btnSearch, btnClose });
            Controls.Add(itemsPanel);
            Controls.Add(buttons);
            CancelButton = btnClose;
            itemPanels = new AdvancedQueryItemPanelCollection(fields, itemsPanel);
            btnAdd.Click += (s, e) => itemPanels.Add(itemPanels.CreateQueryItemPanel());
            btnSearch.Click += (s, e) => Search();
            // The form opens with one empty condition row.
            itemPanels.Add(itemPanels.CreateQueryItemPanel());
        }

        private void Search()
        {
            try
            {
                var where = new StringBuilder();
                var values = new IgnoreCaseHashtable();
                for (int i = 0; i < itemPanels.Count; i++)
                {
                    QueryExpressionPanel qe = itemPanels[i].QueryExpressionPanel;
                    // A row without a field or an operator adds nothing, not even an " And ".
                    if (qe.CurrentField == null || qe.CurrentSymbol == null) continue;
                    if (where.Length > 0) where.Append(" And ");
                    if (qe.CurrentSymbol.CanInputValue)
                    {
                        // The row index in the name keeps two conditions on the same field apart;
                        // for example, row 2 on FQty gives "@___2_FQty".
                        string p = "@___" + i + "_" + qe.CurrentField.FieldName;
                        // In the pattern, {0} takes the field's qualified name and {1} takes the
                        // parameter name.
                        values[p] = qe.GetExpressionValue();
                        where.AppendFormat(qe.CurrentSymbol.Symbol, qe.CurrentField.QualifiedName, p);
                    }
                    else
                    {
                        where.AppendFormat(qe.CurrentSymbol.Symbol, qe.CurrentField.QualifiedName);
                    }
                }
                // When no row is complete the clause is empty, and the parameters are null rather
                // than an empty table.
                dataSource.ReloadRecords(where.ToString(), values.Count > 0 ? values : null);
                // The event fires only after the reload returns without throwing, and it is passed
                // null as its event args.
                if (OnSearched != null) OnSearched(this, null);
                Close();
            }
            catch (Exception exp)
            {
                // Any exception from building the clause or from the reload is shown here, and the
                // form stays open.
                LtMessageBox.MessageError("{0}", exp.Message);
            }
        }
    }
}

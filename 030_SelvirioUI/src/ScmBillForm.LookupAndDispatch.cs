/*
 * Handles the bill form's lookup dialogs, editor focus events, list view setup and barcode
 * dispatch. A lookup label click builds a parameterized SQL query from a buffer relation table,
 * shows the search dialog, and copies the chosen row into the header record or into every buffered
 * record of the current detail group. DispatchBarcode adds the records of an OperationResponse to
 * TerminalRecords, either as one package sharing a new Guid or as separate records, and deletes
 * them again if any update fails. Records are grouped by their __UpdateID__ value, which both
 * UpdateGroupRecords overloads use to find the rows to change. List view column widths are read
 * from the bill's XML configuration when the views are built and written back in OnClosed before
 * SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Business.Terminals;
using Selvirio.Device;
using Selvirio.UI.Properties;
using Selvirio.UI.UtilsForm;
using System.Xml;
using Column=Selvirio.Business.Metadata.Column;

using SqlParser = Selvirio.Data.SqlParser;

namespace Selvirio.UI
{
    public partial class ScmBillForm : ChildForm
    {
        /// <summary>
        /// Opens a search dialog for a lookup editor whose label was clicked, with the editor's
        /// EditorInfo taken from the label's Tag. The dialog first lists up to 50 rows of the
        /// relation table's source query. Typing in it reruns the query with a like filter over
        /// every search column. The first chosen row is mapped back through the buffer relation
        /// columns into the header or detail record, and the editors are refreshed.
        /// </summary>
        private void LookupLabelClick(object sender, EventArgs e)
        {
            // Keeps the original Where text of every source column that gets rewritten, so it can
            // be put back after the script is built.
            Dictionary<Column, string> dicWheres = new Dictionary<Column, string>();
            EditorInfo editorInfo = (EditorInfo) ((Label) sender).Tag;
            // Nothing happens while editor change events are suppressed, or when a detail editor
            // is clicked with no current detail record to write into.
            if (!canRaiseEditorChanged 
                || (!editorInfo.ValueColumn.IsHeader && currentRecord == null)) return;
            // The search key combines the source bill key, destination bill key and column name,
            // so each lookup column of each bill link gets its own key.
            string lookupKey = string.Format("LookupKey{0}_{1}_{2}", BillLink.SourceBillKey, BillLink.DestBillKey,
                                             editorInfo.ValueColumn.ColumnName);
            SelectDataInfo searchParam = new SelectDataInfo();
            searchParam.SearchKey = lookupKey;
            searchParam.CanSearchRecords = false;
            searchParam.SearchTitle = string.Format(Resources.ScmBillForm_LookupLabelClick_QueryTips, editorInfo.Title);
            searchParam.CanSearchRecords = true;
            searchParam.CanMultiSelects = false;
            BufferRelationColumn bufferColumn = (BufferRelationColumn) editorInfo.ValueColumn;
            BufferRelationTable bufferTable = bufferColumn.RelationTable;
            BufferRelationColumn searchSelectColumn = null;
            // Header editors read and write headerRecord and detail editors read and write
            // currentRecord. The editor set picked below must match, so that the refresh at the
            // end redraws the right fields.
            IgnoreCaseHashtable curRecord = editorInfo.ValueColumn.IsHeader ? headerRecord : currentRecord;
            IEnumerable<EditorInfo> currentEditors = editorInfo.ValueColumn.IsHeader ? CurrentSetting.HeaderEditorInfos : CurrentSetting.RecordEditorInfos;
            SourceBuilder sourceBuilder = new SourceBuilder();
            string selectWhere = string.Empty;
            string sql = string.Empty;
            // Collects the values that replace #NAME# tokens. The initial query, and a copy made
            // for every search, are run with these parameters.
            IgnoreCaseHashtable whereParams = new IgnoreCaseHashtable();
            // The try/finally puts the original Where strings back even when token replacement
            // throws because a column is missing.
            try
            {
                // Matches tokens such as #FStockID#, a word wrapped in hash signs, anywhere in a
                // column's Where text.
                Regex regex = new Regex(@"#\w+#", RegexOptions.IgnoreCase);
                foreach (Column column in bufferTable.Source.Columns)
                {
                    if (string.IsNullOrEmpty(column.Where)) continue;
                    string source = column.Where;
                    dicWheres.Add(column, column.Where);
                    // Each token becomes a parameter name. For example, the Where text "FItemID =
                    // #FItemID#" becomes "FItemID = @_Where0_", and the item id value is stored
                    // under @_Where0_.
                    column.Where = regex.Replace(source, match =>
                    {
                        // #USERID# is matched without regard to case and is always bound to the
                        // logged-in user's id, before any record is looked at.
                        if (string.Equals(match.Value, "#USERID#", StringComparison.CurrentCultureIgnoreCase))
                        {
                            return AddWhereParameter(whereParams, AuthInfo.UserId);
                        }
                        // Strips the two hash signs, so "#FQty#" gives the column name "FQty".
                        string columnName = match.Value.Substring(1, match.Value.Length - 2);
                        // currentRecord is read here even when the editor is a header field. When
                        // no current detail record exists, only the header record is used.
                        if (currentRecord != null && currentRecord.ContainsKey(columnName)
                            && currentRecord[columnName].ToString().Trim() != string.Empty)
                        {
                            return AddWhereParameter(whereParams, currentRecord[columnName]);
                        }
                        // When the current record has no non-blank value, the header record is
                        // tried next.
                        bool headerHasColumn = headerRecord.ContainsKey(columnName);
                        if (headerHasColumn
                            && headerRecord[columnName].ToString().Trim() != string.Empty)
                        {
                            return AddWhereParameter(whereParams, headerRecord[columnName]);
                        }
                        // When the header has the column but its value is blank, the literal SQL
                        // null is put in the text and no parameter is added.
                        if (headerHasColumn)
                        {
                            return "null";
                        }
                        // A token that names a column found in neither record stops the whole
                        // lookup with an error that includes the column name.
                        throw new FuriousException(Resources.ScmBillForm_LookupLabelClick_BuffNoColumn, columnName);
                    });
                }
                // Only relation columns flagged as search columns become dialog list columns and
                // parts of the like filter. The first such column also sets the sort order.
                foreach (BufferRelationColumn bufferRelationColumn in bufferTable.Columns)
                {
                    if (!bufferRelationColumn.IsSearchColumn) continue;
                    Business.Terminals.ColumnInfo colInfo = new Business.Terminals.ColumnInfo();
                    colInfo.ColumnName = bufferRelationColumn.LinkColumn.Alias;
                    colInfo.ColumnTitle = bufferRelationColumn.ColumnTitle;
                    // Each new search column is put in front of the earlier conditions. With
                    // search columns A then B this gives "B like @_Value_ or A like @_Value_". All
                    // conditions share the one @_Value_ parameter.
                    selectWhere = string.IsNullOrEmpty(selectWhere)
                                      ? string.Format("{0} like @_Value_",
                                                      SourceBuilder.GetColumnSelectScript(
                                                          bufferRelationColumn.LinkColumn, false))
                                      : string.Format("{0} like @_Value_ or {1}",
                                                      SourceBuilder.GetColumnSelectScript(
                                                          bufferRelationColumn.LinkColumn, false), selectWhere);

                    searchParam.ListViewColumns.Add(colInfo);
                    if (searchSelectColumn == null)
                    {
                        searchSelectColumn = bufferRelationColumn;
                    }
                }
                sourceBuilder.Helper = new Helper();
                // The script is generated here, while the Where texts still hold the rewritten
                // parameter names.
                sql = sourceBuilder.CreateScript(bufferTable.Source);
            }
            finally
            {
                foreach (KeyValuePair<Column, string> item in dicWheres)
                {
                    item.Key.Where = item.Value;
                }
            }
            foreach (KeyValuePair<Column, string> item in dicWheres)
            {
                item.Key.Where = item.Value;
            }
            SqlParser sqlParser = new SqlParser(sql);
            // Limits both the initial list and every later search to the first 50 rows.
            sqlParser.Select = "Top 50 " + sqlParser.Select;
            if (searchSelectColumn != null)
            {
                sqlParser.OrderBy
                    = SourceBuilder.GetColumnSelectScript(searchSelectColumn.LinkColumn, false);
            }

            // The initial list is run before the like filter is added below, so it holds all
            // matching source rows up to the limit and needs no @_Value_ parameter.
            IList<IgnoreCaseHashtable> records = DbInstance.ExecuteDbRecords(sqlParser.CurrentSql, whereParams);
            foreach (IgnoreCaseHashtable record in records)
            {
                searchParam.InitializeRecords.Add(record);
            }
            // Without any search column no handler is set, so the dialog only shows the initial
            // list.
            if (!string.IsNullOrEmpty(selectWhere))
            {
                sqlParser.AddWhere(selectWhere);
                // Each search builds a new parameter table, so one search's @_Value_ never leaks
                // into whereParams. Only the first entered key is used. It is wrapped as %key% for
                // a contains match, so "12" matches "A120".
                searchParam.Handler = delegate(string[] keys, string critical)
                {
                    IgnoreCaseHashtable ht = new IgnoreCaseHashtable();
                    foreach (var pair in whereParams)
                    {
                        ht[pair.Key] = pair.Value;
                    }
                    ht["@_Value_"] = string.Format("%{0}%", keys[0]);
                    return DbInstance.ExecuteDbRecords(sqlParser.CurrentSql, ht);
                };
            }
            {
                var dialogRecords = SearchForm.ShowSearchForm(searchParam);
                if (dialogRecords != null && dialogRecords.Count > 0)
                {
                    //最终返回的更新数据已经全被填充，会跟UI数据进入同样的更新流程
                    IgnoreCaseHashtable resultRecord = new IgnoreCaseHashtable();
                    // Each buffer relation column takes its value from the chosen row's field
                    // named by the linked column's alias. Only the first chosen row is used.
                    foreach (BufferRelationColumn bufferRelationColumn in bufferTable.Columns)
                    {
                        resultRecord[bufferRelationColumn.ColumnName] = dialogRecords[0][bufferRelationColumn.LinkColumn.Alias];
                    }
                    // Detail values are pushed to every record of the current group. If that
                    // update fails, the error is shown and the editors are left as they were.
                    if (!editorInfo.ValueColumn.IsHeader)
                    {
                        try
                        {
                            UpdateGroupRecords(curRecord, resultRecord);
                        }
                        catch (Exception exp)
                        {
                            LtMessageBox.MessageError(exp.Message);
                            return;
                        }
                    }
                    else
                    {
                        // Header values are copied straight into headerRecord without going
                        // through TerminalRecords.
                        foreach (var pair in resultRecord)
                        {
                            curRecord[pair.Key] = pair.Value;
                        }
                    }
                    UpdateCurrentEditors(currentEditors, curRecord);
                }
            }
        }

        private static string AddWhereParameter(IgnoreCaseHashtable parameters, object value)
        {
            string name = string.Format("@_Where{0}_", parameters.Count);
            parameters[name] = value;
            return name;
        }

        /// <summary>
        /// Sends changed records to TerminalRecords. A record holding __SplitDetails__ is updated
        /// alone. Otherwise every buffered record sharing the __UpdateID__ of the currentRecord
        /// field, not of the argument, is updated together.
        /// </summary>
        protected void UpdateGroupRecords(IgnoreCaseHashtable curRecord)
        {
            if (!curRecord.ContainsKey("__SplitDetails__"))
            {
                List<IgnoreCaseHashtable> groupRecords = terminalRecords.BufferRecords.FindAll(rec => object.Equals(rec["__UpdateID__"], currentRecord["__UpdateID__"]));
                terminalRecords.UpdateRecords(groupRecords.ToArray());
            }
            else
            {
                terminalRecords.UpdateRecords(curRecord);
            }
        }

        /// <summary>
        /// Writes every value of updateRecord into each buffered record that shares curRecord's
        /// __UpdateID__, and then saves the group. A record that carries a __SplitRecord__ entry
        /// gets the values in that inner record instead of in itself.
        /// </summary>
        protected void UpdateGroupRecords(IgnoreCaseHashtable curRecord, IgnoreCaseHashtable updateRecord)
        {
            List<IgnoreCaseHashtable> groupRecords = terminalRecords.BufferRecords.FindAll(rec => object.Equals(rec["__UpdateID__"], curRecord["__UpdateID__"]));
            foreach (var rec in groupRecords)
            {
                IgnoreCaseHashtable strecord = rec;
                if (strecord.ContainsKey("__SplitRecord__")) strecord = (IgnoreCaseHashtable)strecord["__SplitRecord__"];
                foreach (var vals in updateRecord)
                {
                    strecord[vals.Key] = vals.Value;
                }
            }
            UpdateGroupRecords(curRecord);
        }


        public ListView SummaryListView
        {
            get { return summaryListView; }
        }

        public ListView ScanedListView
        {
            get { return scanedListView; }
        }

        /// <summary>
        /// Fills an empty table with a null entry for each source bill select column. A table that
        /// already has any entry is returned unchanged, even if some select columns are missing
        /// from it.
        /// </summary>
        public IgnoreCaseHashtable SelectBillValues
        {
            get
            {
                if (selectBillValues.Count <= 0)
                {
                    foreach (Business.Terminals.ColumnInfo columnInfo in CurrentSetting.SourceBillSelectColumns)
                    {
                        selectBillValues[columnInfo.ColumnName] = null;
                    }
                }
                return selectBillValues;
            }
        }

        public IgnoreCaseRecords SourceBillRecords
        {
            get { return sourceBillRecords; }
        }

        protected ScmBillSetting CurrentSetting
        {
            get { return currentSetting; }
            set { currentSetting = value; }
        }


        /// <summary>
        /// Copies the editor's value into the header or current record and redraws that editor
        /// group. For a usable detail editor, while change events are allowed, the current record
        /// is also sent to TerminalRecords and the detail editors are redrawn with the result.
        /// </summary>
        private void EditorLostFocus(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            EditorInfo editerInfo = (EditorInfo)control.Tag;
            IgnoreCaseHashtable curRecord = editerInfo.ValueColumn.IsHeader ? HeaderRecord : CurrentRecord;
            try
            {
                if (curRecord == null) return;
                UpdateRecordFromEditor(control, curRecord);
                UpdateCurrentEditors(editerInfo.ValueColumn.IsHeader ? CurrentSetting.HeaderEditorInfos : CurrentSetting.RecordEditorInfos, curRecord);

                if (canRaiseEditorChanged 
                    && currentRecord != null
                    && !editerInfo.ValueColumn.IsHeader 
                    && GetEditorCanuse(control))
                {
                    terminalRecords.UpdateRecords(CurrentRecord);
                    UpdateCurrentEditors(CurrentSetting.RecordEditorInfos, CurrentRecord);
                }
            }
            catch (Exception exp)
            {
                LtMessageBox.MessageInfo(exp.Message);
                TerminalRecords.RejectRecords(curRecord);
                UpdateEditorFromRecord(control, curRecord);
                control.Focus();
                BarcodePortal.Sound(BarcodeBeepLevel.Warring);
            }
        }

        /// <summary>
        /// Loads the record's current value into the editor when it gains focus. Header editors use
        /// HeaderRecord and detail editors use CurrentRecord. Nothing is loaded when that record is
        /// null.
        /// </summary>
        private void EditorGotFocus(object sender, EventArgs e)
        {
            Control control = (Control) sender;
            EditorInfo editerInfo = (EditorInfo)control.Tag;
            IgnoreCaseHashtable curRecord = editerInfo.ValueColumn.IsHeader ? HeaderRecord : CurrentRecord;
            if (curRecord == null) return;
            UpdateEditorFromRecord(control, curRecord);
            if (control is TextBox)
            {
                // Selecting all text is queued through BeginInvoke, so it runs after the current
                // focus handling ends. The delegate runs on the UI thread, so the 50 ms sleep
                // pauses that thread.
                BeginInvoke((ThreadStart)(() =>
                {
                    Thread.Sleep(50);
                    ((TextBox)control).SelectAll();
                }));
            }
        }

        public Dictionary<EditorInfo, Control> Editors
        {
            get { return editors; }
        }


        /// <summary>
        /// The result is cached in _viewFilterSummaryColumn. The first summary column with
        /// LimitSummaryValue is chosen. Failing that, a new Equal summary column is built from a
        /// buffer column whose mapped detail column has the barcode field type. When none is found,
        /// null is returned and the search runs again on the next read.
        /// </summary>
        protected SummaryColumn PrimarySummaryColumn
        {
            get
            {
                if (_viewFilterSummaryColumn != null) return _viewFilterSummaryColumn;
                foreach (SummaryColumn summaryColumn in CurrentSetting.SummaryColumns)
                {
                    if (summaryColumn.LimitSummaryValue)
                    {
                        _viewFilterSummaryColumn = summaryColumn;
                        break;
                    }
                }
                if (_viewFilterSummaryColumn == null)
                {
                    // This loop does not break, so when several buffer columns map to barcode
                    // fields, the last one wins.
                    foreach (BufferColumn bufferColumn in CurrentSetting.BufferColumns)
                    {
                        if (bufferColumn.MappingDetailColumn == null) continue;
                        if (!object.Equals(bufferColumn.MappingDetailColumn.Properites["FFieldType"], ((int)Business.TypeFlag.BarCode)))
                            continue;
                        _viewFilterSummaryColumn = new SummaryColumn();
                        _viewFilterSummaryColumn.BufferColumnName = bufferColumn.ColumnName;
                        _viewFilterSummaryColumn.SummaryType = SummaryType.Equal;
                        _viewFilterSummaryColumn.SummaryColumnName = bufferColumn.MappingDetailColumn.ColumnName;
                    }
                }
                return _viewFilterSummaryColumn;
            }
        }

        /// <summary>
        /// Defaults to PrimarySummaryColumn on first read unless a value was set first. Once it
        /// holds a value, it no longer follows PrimarySummaryColumn.
        /// </summary>
        protected SummaryColumn PrimarySourceBillSummaryColumn
        {
            get
            {
                if (_primarySourceBillSummaryColumn == null)
                {
                    _primarySourceBillSummaryColumn = PrimarySummaryColumn;
                }
                return _primarySourceBillSummaryColumn;
            }
            set { _primarySourceBillSummaryColumn = value; }
        }

        /// <summary>
        /// Gives the formatter a display mode for each summary row. Virtual rows get 4. Otherwise
        /// the scanned total, stored under the buffer column name wrapped in underscores (for
        /// example _FQty_), is compared with the summary value. A difference up to 0.0000001 counts
        /// as complete (2), and anything larger gives 1.
        /// </summary>
        private int GetSummaryMode(ListViewItem viewItem)
        {
            SummaryColumn primaryColumn = PrimarySummaryColumn;
            ISummaryItem summaryItem = (ISummaryItem) viewItem.Tag;
            if (object.Equals(summaryItem.SummaryRecord["_Virtual_"], true))
            {
                return 4;
            }
            string scancolumnName = string.Format("_{0}_", primaryColumn.BufferColumnName);
            decimal scanedValue
                = TerminalRecords.GetRecordFloatValue(summaryItem.SummaryRecord, scancolumnName);
            decimal summaryValue
                = TerminalRecords.GetRecordFloatValue(summaryItem.SummaryRecord, primaryColumn.SummaryColumnName);
            decimal diff = Math.Abs(scanedValue - summaryValue);
            if (diff <= 0.0000001m) //OK
            {
                return 2;
            }
            else //InComplete
            {
                return 1;
            }
        }

        /// <summary>
        /// Hooks GetSummaryMode into the summary view formatter. It also turns on numeric sorting
        /// for the headers of Equal summary columns that are both shown and have a header in the
        /// summary view. Other columns keep the formatter's default sorting.
        /// </summary>
        protected virtual void OnInitializeSummaryHelper()
        {
            summaryListViewFormatter.InitializeHelper(summaryListView, GetSummaryMode);
            Dictionary<ColumnHeader, Func<string, string, int>> numbers 
                = new Dictionary<ColumnHeader, Func<string, string, int>>();
            // Blank cells sort as 0, and values within 0.0000001 of each other count as equal. For
            // example, "2" and "10" sort as 2 < 10 rather than by text.
            Func<string, string, int> sortMethod = (string x, string y) =>
            {
                double _x = string.IsNullOrEmpty(x) ? 0 : Convert.ToDouble(x);
                double _y = string.IsNullOrEmpty(y) ? 0 : Convert.ToDouble(y);
                if (Math.Abs(_x - _y) <= 0.0000001) return 0;
                if (_x > _y) return 1;
                return -1;
            };
            foreach (SummaryColumn column in CurrentSetting.SummaryColumns)
            {
                if (column.SummaryType != SummaryType.Equal) 
                    continue;
                // Find returns null when no detail column matches, and then Contains fails and the
                // column is skipped.
                Business.Terminals.ColumnInfo colInfo = CurrentSetting.SourceBillDetailColumns.Find(col => string.Equals(column.SummaryColumnName, col.ColumnName, StringComparison.CurrentCultureIgnoreCase));
                if (CurrentSetting.SourceBillDetailViewColumns.Contains(colInfo)
                    && summaryListViewHeaders.ContainsKey(colInfo))
                {
                    numbers.Add(summaryListViewHeaders[colInfo], sortMethod);
                }
            }
            summaryListViewFormatter.OpenViewSort(numbers);
        }

        /// <summary>
        /// Builds both list views and gives each column the width stored in this bill link's XML
        /// node, or 60 when no Width attribute is set. The header dictionaries filled here are what
        /// OnClosed walks to save the widths.
        /// </summary>
        private void InitializeBuildListViews()
        {
            summaryListView = new ListView();
            summaryListView.FullRowSelect = true;
            summaryListView.Font = Font;
            summaryListView.View = View.Details;
            summaryListView.Dock = DockStyle.Fill;
            plSummary.Controls.Add(summaryListView);

            scanedListView = new ListView();
            scanedListView.CheckBoxes = true;
            scanedListView.FullRowSelect = true;
            scanedListView.Font = Font;
            scanedListView.View = View.Details;
            scanedListView.Dock = DockStyle.Fill;
            plScanedView.Controls.Add(scanedListView);
    
            // Column widths are stored per bill link under an element keyed by the source and
            // destination bill keys.
            string configKey = string.Format("ErpKey{0}_{1}", BillLink.SourceBillKey, BillLink.DestBillKey);
            // BuildChildNode is called for each element before it is read, which here ensures the
            // per-link element and its two list view elements are in place before SelectSingleNode
            // looks them up.
            XmlElement BillConfigElement = BuildChildNode(ConfigElement, configKey);
            UpdateCurrentConfigElement(BillConfigElement);

            BuildChildNode(BillConfigElement, "SummaryListView");
            BuildChildNode(BillConfigElement, "ScanedListView");

            XmlElement scanedListViewElement =
                (XmlElement)BillConfigElement.SelectSingleNode("ScanedListView");
            foreach (BufferColumn bufferColumn in CurrentSetting.BufferListViewColumns)
            {
                XmlElement element = BuildChildNode(scanedListViewElement, bufferColumn.ColumnName);
                int viewWidth = 60;
                if (scanedListViewElement != null)
                {
                    string widthAttr = element.GetAttribute("Width");
                    if (!string.IsNullOrEmpty(widthAttr))
                    {
                        viewWidth = Convert.ToInt32(widthAttr);
                    }
                }
                ColumnHeader columnHeader
                    = scanedListView.Columns.Add(bufferColumn.ColumnTitle, viewWidth, HorizontalAlignment.Left);
                scanedListViewHeaders.Add(bufferColumn, columnHeader);
            }

            XmlElement summaryListViewElement =
                (XmlElement)BillConfigElement.SelectSingleNode("SummaryListView");
            foreach (Business.Terminals.ColumnInfo column in CurrentSetting.SourceBillDetailViewColumns)
            {
                XmlElement element = BuildChildNode(summaryListViewElement, column.ColumnName);
                int viewWidth = 60;
                if (summaryListViewElement != null)
                {
                    string widthAttr = element.GetAttribute("Width");
                    if (!string.IsNullOrEmpty(widthAttr))
                    {
                        viewWidth = Convert.ToInt32(widthAttr);
                    }
                }
                ColumnHeader columnHeader
                    = summaryListView.Columns.Add(column.ColumnTitle, viewWidth, HorizontalAlignment.Left);
                summaryListViewHeaders.Add(column, columnHeader);
            }
        }
        /// <summary>
        /// Writes the current width of each registered column into its matching XML child, skipping
        /// columns that have no node. The store list view is saved only when it was created.
        /// SaveConfig runs last, so it persists every width written above.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            XmlElement scanedListViewElement =
                (XmlElement) ConfigElement.SelectSingleNode("ScanedListView");
            if (scanedListViewElement != null)
            {
                foreach (var pair in scanedListViewHeaders)
                {
                    XmlNode anode = scanedListViewElement.SelectSingleNode(pair.Key.ColumnName);
                    if (anode != null)
                    {
                        ((XmlElement)anode).SetAttribute("Width", pair.Value.Width.ToString());
                    }
                }
            }

            XmlElement summaryListViewElement
                = (XmlElement)ConfigElement.SelectSingleNode("SummaryListView");
            if (summaryListViewElement != null)
            {
                foreach (var pair in summaryListViewHeaders)
                {
                    XmlNode anode = summaryListViewElement.SelectSingleNode(pair.Key.ColumnName);
                    if (anode != null)
                    {
                        ((XmlElement) anode).SetAttribute("Width", pair.Value.Width.ToString());
                    }
                }
            }

            if (storeListView != null)
            {
                XmlElement storeListViewElement =
                    (XmlElement)ConfigElement.SelectSingleNode("StoreListView");
                if (storeListViewElement != null)
                {
                    foreach (KeyValuePair<Column, ColumnHeader> pair in storeListViewHeaders)
                    {
                        XmlNode node = storeListViewElement.SelectSingleNode(pair.Key.Name);
                        if (node != null)
                        {
                            ((XmlElement)node).SetAttribute("Width", pair.Value.Width.ToString());
                        }
                    }
                }
            }

            SaveConfig();
        }

        /// <summary>
        /// True when the category has all the bits of either the standard or the package barcode
        /// flag. Categories are bit sets, so one value can carry both flags.
        /// </summary>
        protected bool CategoryIsBarcodeData(int barcodeCategory)
        {
            if (CategoryIsStandardBarcode(barcodeCategory)
                || CategoryIsPackageBarcode(barcodeCategory))
            {
                return true;
            }
            return false;
        }
        private bool CategoryIsStandardBarcode(int category)
        {
            return ((category & (int)BarcodeCategory.StandardBarcode) == (int)BarcodeCategory.StandardBarcode);
        }
        private bool CategoryIsPackageBarcode(int category)
        {
            return ((category & (int)BarcodeCategory.PackageBarcode) == (int)BarcodeCategory.PackageBarcode);
        }

        /// <summary>
        /// Adds a DBNull entry for each buffer column a record lacks. When a current record exists,
        /// inheritable columns that are still DBNull take the current record's value, so a new scan
        /// carries over values such as those already entered.
        /// </summary>
        private void InitRecordBufferColumns(IEnumerable<IgnoreCaseHashtable> records)
        {
            foreach (IgnoreCaseHashtable record in records)
            {
                foreach (BufferColumn bufferColumn in CurrentSetting.BufferColumns)
                {
                    if (!record.ContainsKey(bufferColumn.ColumnName))
                    {
                        record[bufferColumn.ColumnName] = DBNull.Value;
                    }
                    if (CurrentRecord != null
                        && bufferColumn.CanInhertedValue
                        && record[bufferColumn.ColumnName] == DBNull.Value
                        )
                    {
                        record[bufferColumn.ColumnName] = CurrentRecord[bufferColumn.ColumnName];
                    }
                }
            }
        }


        /// <summary>
        /// Applies an ERP response to the buffered records. An empty response does nothing. Barcode
        /// data is added as new records, and any other response is merged into the current record's
        /// group. Afterwards, header buffer columns that are missing or DBNull are filled from the
        /// current record, and the header editors are redrawn.
        /// </summary>
        protected void DispatchBarcode(OperationResponse response)
        {
            List<IgnoreCaseHashtable> records = response.PrimaryRecords;
            if (records.Count <= 0) return;

            bool isBarcodeData = CategoryIsBarcodeData(response.Category);
            if (isBarcodeData && records.Count > 0)
            {
                //add packageRecords
                if (CategoryIsPackageBarcode(response.Category)
                    || records.Count > 1)
                {

                    List<IgnoreCaseHashtable> packegeRecords = new List<IgnoreCaseHashtable>();
                    Guid packageID = Guid.NewGuid();
                    try
                    {
                        // __UpdateID__ is set on every record before the OnBeforeAddBarcodePackage
                        // hook runs, so the hook already sees the grouping.
                        foreach (IgnoreCaseHashtable record in records)
                        {
                            record["__UpdateID__"] = packageID;
                        }
                        OnBeforeAddBarcodePackage(response);
                        foreach (IgnoreCaseHashtable record in records)
                        {
                            record["__PackageID__"] = packageID;
                            record["__PackageBarcode__"] = response.ScanBarcode;
                            TerminalRecords.UpdateRecords(record);
                            packegeRecords.Add(record);
                        }
                        OnAfterAddBarcodePackage(response);
                    }
                    catch (Exception)
                    {
                        if (packegeRecords.Count > 0)
                        {
                            TerminalRecords.DeleteRecords(packegeRecords.ToArray());
                            packegeRecords.Clear();
                        }
                        throw;
                    }
                }
                else
                {
                    //processed seprated records
                    List<IgnoreCaseHashtable> sepretedRecords 
                        = new List<IgnoreCaseHashtable>();
                    try
                    {
                        // A single standard barcode record is added on its own without a package
                        // id. Failures roll back the same way as for packages.
                        foreach (IgnoreCaseHashtable record in records)
                        {
                            TerminalRecords.UpdateRecords(record);
                            sepretedRecords.Add(record);
                        }
                    }
                    catch (Exception)
                    {
                        if (sepretedRecords.Count > 0)
                        {
                            TerminalRecords.DeleteRecords(sepretedRecords.ToArray());
                            sepretedRecords.Clear();
                        }
                        throw;
                    }
                }
            }
            else
            {
                // Only the first record of a non-barcode response is merged, into every record
                // sharing the current record's __UpdateID__.
                UpdateGroupRecords(CurrentRecord, records[0]);
            }
            if (isBarcodeData)
            {
                // After adding barcode records, the last buffered record, taken as the most
                // recently added one, becomes the current record.
                IgnoreCaseHashtable lastRecord = terminalRecords.BufferRecords[terminalRecords.BufferRecords.Count - 1];
                SetCurrent(lastRecord);
            }
            else
            {
                UpdateCurrentEditors(CurrentSetting.RecordEditorInfos, currentRecord);
            }
            // With no current record there is nothing to copy into the header, so the header
            // editors are not redrawn.
            if (currentRecord == null) return;
            foreach (BufferColumn bufferColumn in CurrentSetting.BufferColumns)
            {
                if (!bufferColumn.IsHeader) continue;
                if (!headerRecord.ContainsKey(bufferColumn.ColumnName)
                    || headerRecord[bufferColumn.ColumnName] == DBNull.Value
                    )
                {
                    headerRecord[bufferColumn.ColumnName] = currentRecord[bufferColumn.ColumnName];
                }
            }
            UpdateCurrentEditors(CurrentSetting.HeaderEditorInfos, headerRecord);
        }

        protected virtual void OnBeforeAddBarcodePackage(OperationResponse response)
        {

        }

        protected virtual void OnAfterAddBarcodePackage(OperationResponse response)
        {
        }

        /// <summary>
        /// Builds the barcode query sent to the ERP adapter. It carries the functional id, the ids
        /// of source bills already loaded, the bill link, the select column values and the summary
        /// column names. When SP advice can be used, the advice flag and any suggested stock id are
        /// written into SelectBillValues, the same table placed in the arguments.
        /// </summary>
        protected virtual BarcodeRequest OnCreateRequest(string barcode)
        {
            BarcodeRequest request = new BarcodeRequest();
            request.Barcode = barcode;
            request.Key = 1001;
            request.Arguments["FunctionalId"] = CurrentFunctionalInfo.Id;
            List<object> sourceBillIds = new List<object>();
            foreach (IgnoreCaseHashtable record in SourceBillRecords)
            {
                sourceBillIds.Add(record[CurrentSetting.SourceBillPrimaryColumn]);
            }
            request.Arguments["ExistsSourceBillIds"]
                = sourceBillIds;
            request.Arguments["BillLink"] = billLink;
            request.Arguments["SelectColumnValues"] = SelectBillValues;

            if (CanUseSpAdvice)
            {
                SelectBillValues["Ex_FUseSPAdvice"] = CurrentSetting.UseSPAdvice ? 1 : 0;
                object autoStockId = ((ISpAdvice)this).AdviceSp();
                if (autoStockId != null)
                {
                    SelectBillValues["Ex_StockID"] = autoStockId;
                }

            }

            request.Arguments["SummaryColumns"] = _summaryColumnNames;
            return request;
        }

        protected virtual OperationResponse OnBarcodeRequest(BarcodeRequest request)
        {   
            // Plays the restocking beep before the query runs.
            BarcodePortal.Sound(BarcodeBeepLevel.Restocking);
            OperationResponse response = erpAdapter.Query(AuthInfo, request);
            return response;
        }

        /// <summary>
        /// Runs the callback only for response records whose FBarcodeType, converted to int, is a
        /// container type. It passes that type along so the callback need not convert it again.
        /// </summary>
        private void ForeachValidContainerBarcodeRecord(OperationResponse response, Action<IgnoreCaseHashtable, int> eachRun)
        {
            foreach (IgnoreCaseHashtable record in response.PrimaryRecords)
            {
                int barcodeType = Convert.ToInt32(record["FBarcodeType"]);
                if (IsContainerBarcodeType(barcodeType))
                {
                    eachRun(record, barcodeType);
                }
            }
        }

    }
}

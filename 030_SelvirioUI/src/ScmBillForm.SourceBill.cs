/*
 * Keeps two list views in step with terminal record data and loads source bills from an ERP
 * adapter into the form. Buffer record events and summary record events are mirrored into list
 * view items through mapping dictionaries keyed by record or summary item, so later modify or
 * remove events reach the same item. InitializeationListViewColumns registers columns, may append
 * a "_name_" view column and may set PrimarySourceBillSummaryColumn; AppendSourceBillDetails later
 * reads both when it turns fetched detail rows into summary items. The source bill button searches
 * headers, fetches details, appends them and records which bills are in use. Editor rows are laid
 * out on two tabs, and reflection helpers read and write dotted property paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Windows.Forms;

using Selvirio.Business;
using Selvirio.Business.Terminals;

using Selvirio.UI.UtilsForm;

using Furious;
using Furious.Common;

using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    public partial class ScmBillForm : ChildForm
    {
        /// <summary>
        /// Exposes the canRaiseEditorChanged field for reading and writing, with no extra checks.
        /// </summary>
        public bool CanRaiseEditorChanged
        {
            get { return this.canRaiseEditorChanged; }
            set { this.canRaiseEditorChanged = value; }
        }

        /// <summary>
        /// Mirrors one buffer record into the scanned list view, using bufferRecordMappings to find
        /// the item that shows a record. A Remove for a record that was never mapped falls through,
        /// builds the cell array, and then matches neither the Add branch nor the Modify branch, so
        /// nothing changes.
        /// </summary>
        private void OnBufferRecordChanged(object sender, RecordArgs e)
        {
            // The mapping is checked first, so removing a record that is not shown is ignored
            // rather than failing.
            if (e.Action == RecordAction.Remove && this.bufferRecordMappings.ContainsKey(e.Record))
            {
                this.scanedListViewFormatter.RemoveItem(this.bufferRecordMappings[e.Record]);
                this.bufferRecordMappings.Remove(e.Record);
                return;
            }
            // There is one cell per configured buffer column, in configured order, and a column
            // the record lacks shows as an empty string. For example, columns [Code, Qty] with the
            // record {Code: "A1"} give ["A1", ""].
            string[] items = new string[CurrentSetting.BufferListViewColumns.Count];
            int index = 0;
            foreach (BufferColumn column in CurrentSetting.BufferListViewColumns)
            {
                items[index] = e.Record.ContainsKey(column.ColumnName) ? e.Record[column.ColumnName].ToString() : string.Empty;
                index++;
            }
            // The record is stored both in Tag and in bufferRecordMappings, so later Modify and
            // Remove events for the same record find this item.
            if (e.Action == RecordAction.Add)
            {
                ListViewItem item = new ListViewItem(items);
                item.Tag = e.Record;
                this.scanedListViewFormatter.AddItem(item);
                this.bufferRecordMappings.Add(e.Record, item);
            }
            else if (e.Action == RecordAction.Modify)
            {
                // The existing item is rewritten rather than replaced, which keeps its position
                // and Tag. Text is set after the Clear because it becomes the first cell. The
                // remaining values are then appended as sub items in column order.
                ListViewItem item = this.bufferRecordMappings[e.Record];
                item.SubItems.Clear();
                item.Text = items[0];
                for (int i = 1; i < items.Length; i++)
                {
                    item.SubItems.Add(items[i]);
                }
                this.scanedListViewFormatter.UpdateItem(item);
            }
        }
        
        /// <summary>
        /// Mirrors a summary item into the summary list view. An item counts as virtual when it is
        /// not yet mapped, or when its record holds "_Virtual_" equal to true. For a virtual item,
        /// source-bill detail columns show the first detail record's value instead of the summary
        /// record's value.
        /// </summary>
        protected virtual void OnSummaryRecordChanged(object sender, SummaryArgs e)
        {
            ISummaryItem summaryItem = e.SummaryItem;

            if (e.Action == SummaryAction.Remove)
            {
                if (this.summaryMappings.ContainsKey(summaryItem))
                {
                    ListViewItem item = this.summaryMappings[summaryItem];
                    this.summaryListViewFormatter.RemoveItem(item);
                    this.summaryMappings.Remove(summaryItem);
                }
            }
            else
            {
                string[] items = new string[this.summaryListViewHeaders.Count];
                // An item first seen here is virtual. Once it is mapped, it stays virtual only
                // through the stored flag. Items added by AppendSourceBillDetails are mapped
                // without the flag, so later events treat them as non-virtual.
                bool isVirtual = !summaryMappings.ContainsKey(summaryItem) ? true :
                    summaryItem.SummaryRecord.ContainsKey("_Virtual_") && object.Equals(summaryItem.SummaryRecord["_Virtual_"], true);
                // The flag is written only when the key is missing. An unmapped item that already
                // carries "_Virtual_" as false keeps that value, so once mapped it is treated as
                // non-virtual.
                if (isVirtual && ! summaryItem.SummaryRecord.ContainsKey("_Virtual_") )
                {
                    summaryItem.SummaryRecord["_Virtual_"] = true;
                }
                int index = 0;
                // Cells follow the order of SourceBillDetailViewColumns, while the array is sized
                // by summaryListViewHeaders, so the two lists are expected to line up one to one.
                foreach (Business.Terminals.ColumnInfo column in CurrentSetting.SourceBillDetailViewColumns)
                {
                    // Columns that are not source-bill detail columns always read the summary
                    // record. Detail columns read it only for non-virtual items.
                    bool isNormalColumn = !CurrentSetting.SourceBillDetailColumns.Contains(column);

                    if (isNormalColumn || !isVirtual)
                    {
                        items[index] = summaryItem.SummaryRecord[column.ColumnName].ToString();
                    }
                    else
                    {
                        BufferColumn detailColumn = CurrentSetting.GetBufferColumnDetailColumnName(column.ColumnName);
                        // "<*>" is shown when no buffer column maps to the detail column or when
                        // the item has no detail records.
                        if (detailColumn == null || summaryItem.DetailRecords.Count <= 0)
                        {
                            items[index] = "<*>";
                        }
                        else
                        {
                            items[index] = summaryItem.DetailRecords[0][detailColumn.ColumnName].ToString();
                        }
                    }
                    index++;
                }

                // A mapped item is rewritten in place. A new item is added to the view, tagged
                // with its summary item and registered through SummaryMappings, so that the next
                // event finds it as mapped.
                ListViewItem item = this.summaryMappings.ContainsKey(summaryItem) ? summaryMappings[summaryItem] : new ListViewItem(items);
                if (!this.summaryMappings.ContainsKey(summaryItem))
                {
                    this.summaryListViewFormatter.AddItem(item);
                    item.Tag = summaryItem;
                    this.SummaryMappings.Add(summaryItem, item);
                }
                else
                {
                    item.SubItems.Clear();
                    item.Text = items[0];
                    for (int i = 1; i < items.Length; i++)
                    {
                        item.SubItems.Add(items[i]);
                    }
                    this.summaryListViewFormatter.UpdateItem(item);
                }
            }
        }
       
        /// <summary>
        /// Copies the configured summary columns into TerminalRecords. For each Maximize column
        /// whose target is a shown source-bill detail column, it appends a view column named
        /// "_{BufferColumnName}_", which is the same key AppendSourceBillDetails fills with 0 for
        /// every row. If no such column was added, it falls back to mapped buffer columns to set
        /// PrimarySourceBillSummaryColumn and add one extra column. Finally it copies the buffer
        /// columns into TerminalRecords.
        /// </summary>
        private void InitializeationListViewColumns()
        {
            if (this.CurrentSetting == null)
            {
                throw new FuriousException("CurrentSetting property is null.");
            }
            // Records whether any summary column produced an extra view column. Only when none did
            // is the mapped-column fallback tried.
            bool finded = false;
            //主要表列情况
            foreach (SummaryColumn column in this.CurrentSetting.SummaryColumns)
            {
                this.TerminalRecords.SummaryColumns.Add(column);
                if (column.SummaryType == SummaryType.Maximize)
                {
                    //查找主要表是否设置详细显示
                    Business.Terminals.ColumnInfo masterColumn = this.CurrentSetting.SourceBillDetailColumns.Find(
                        col => string.Equals(column.SummaryColumnName, col.ColumnName, StringComparison.CurrentCultureIgnoreCase));
                    if (this.CurrentSetting.SourceBillDetailViewColumns.Contains(masterColumn) && masterColumn != null)
                    {
                        Business.Terminals.ColumnInfo newMasterColumn = new Business.Terminals.ColumnInfo();
                        // For example, BufferColumnName "Qty" with a master title of "Quantity"
                        // gives the column "_Qty_" titled "→Quantity".
                        newMasterColumn.ColumnName = string.Format("_{0}_", column.BufferColumnName);
                        newMasterColumn.ColumnTitle = string.Format("→{0}", masterColumn.ColumnTitle);
                        this.CurrentSetting.SourceBillDetailViewColumns.Add(newMasterColumn);
                        finded = true;
                    }
                }
            }
            //映射列情况
            if(!finded)
            {
                // Fallback candidates are the buffer columns that are Maximize and have a
                // MasterColumn. The first shown detail view column that matches one of them by
                // name, and whose master maps to a quantity-type detail column, wins.
                List<BufferColumn> mappingColumns = this.CurrentSetting.BufferColumns.FindAll(x => x.Summary == SummaryType.Maximize && x.MasterColumn != null);
                Business.Terminals.ColumnInfo newMasterColumn = null;
                foreach (var detailViewColumn in this.CurrentSetting.SourceBillDetailViewColumns)
                {
                    var mappingColumn = mappingColumns.Find(x => x.ColumnName.Equals(detailViewColumn.ColumnName, StringComparison.CurrentCultureIgnoreCase));
                   
                    if (mappingColumn!=null )
                    {
                        var masterColumn = mappingColumn.MasterColumn as BufferColumn;
                        if (masterColumn.MappingDetailColumn != null)
                        {
                            //只有数量列才能设置为SummaryColumns
                            var currentBillQuantityFieldTypes = new List<int>(this.GetCurrentBillQualityFieldTypes());
                            // The field type is read from the "FFieldType" property of the mapping
                            // detail column and converted to int before the lookup.
                            if (currentBillQuantityFieldTypes.Contains(Convert.ToInt32(masterColumn.MappingDetailColumn.Properites["FFieldType"])))
                            {
                                SummaryColumn sourceSummaryColumn = new SummaryColumn();
                                sourceSummaryColumn.BufferColumnName = mappingColumn.ColumnName;
                                sourceSummaryColumn.SummaryType = SummaryType.Maximize;
                                sourceSummaryColumn.SummaryColumnName = masterColumn.MappingDetailColumn.ColumnName;
                                // AppendSourceBillDetails compares this value with
                                // PrimarySummaryColumn to decide whether mapping expressions must
                                // be applied to each fetched row.
                                this.PrimarySourceBillSummaryColumn = sourceSummaryColumn;

                                newMasterColumn = new Business.Terminals.ColumnInfo();
                                newMasterColumn.ColumnName = string.Format("_{0}_", masterColumn.ColumnName);
                                newMasterColumn.ColumnTitle = string.Format("→{0}", detailViewColumn.ColumnTitle);
                                // Only the first qualifying view column is used. The new column is
                                // added after the loop because changing a List during foreach
                                // makes the enumerator throw InvalidOperationException.
                                break;
                            }
                        }
                    }
                }
                if (newMasterColumn != null)
                {
                    this.CurrentSetting.SourceBillDetailViewColumns.Add(newMasterColumn);
                }
            }
      
            foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
            {
                this.TerminalRecords.BufferColumns.Add(column);
            }
        }

        /// <summary>
        /// The form is reset only after the user confirms the question.
        /// </summary>
        private void OnResetButtonClick(object sender, EventArgs e)
        {
            if (LtMessageBox.MessageQuestion(Properties.Resources.ScmBillForm_OnResetButtonClick_Reset))
            {
                this.OnReset();
            }
        }

        /// <summary>
        /// Lets the user pick source bill headers in a search form, drops those already in use,
        /// fetches their detail rows, appends them as summary items and finally records the new
        /// rows in sourceBillRecords.
        /// </summary>
        private void OnSourceBillButtonClick(object sender, EventArgs e)
        {
            SelectDataInfo info = new SelectDataInfo();
            // For example, a source key "A" and a destination key "B" give the search key
            // "ErpKeyA_B".
            info.SearchKey = string.Format("ErpKey{0}_{1}", this.BillLink.SourceBillKey, this.BillLink.DestBillKey);
            info.CanSearchRecords = true;
            info.SearchTitle = string.Format(Properties.Resources.ScmBillForm_OnSourceBillButtonClick_SourceTitle, this.BillLink.SourceBillTitle);

            // Dates before year 1900 are rejected. For example, default(DateTime), which is year
            // 1, yields null in the parser below.
            Func<DateTime, bool> isValidDate = (t1) =>
            {
                if (t1.Year >= 1900)
                {
                    return true;
                }
                return false;
            };
            // First tries the culture-dependent DateTime.Parse, then the exact compact formats
            // "yyMMdd" and "yyyyMMdd" in the invariant culture. Exceptions are swallowed, and null
            // means the key is not a usable date.
            Func<string, DateTime?> tryPraseDateTime = (t1) =>
            {
                try
                {
                    var dt = DateTime.Parse(t1);
                    return isValidDate(dt)? dt: (DateTime?)null;
                }
                catch (Exception) { }

                try
                {
                    var formarts = new string[] { "yyMMdd", "yyyyMMdd" };
                    var dt = DateTime.ParseExact(t1, formarts, System.Globalization.CultureInfo.InvariantCulture,
                                          System.Globalization.DateTimeStyles.None);
                    return isValidDate(dt)? dt: (DateTime?)null;
                }
                catch (Exception) { }
                return null;
            };
            // Uses the current culture's double.Parse. Any failure returns null, so that column is
            // then skipped for this key.
            Func<string, double?> tryParseNumeric = (t1) =>
            {
                try
                {
                    var temp = double.Parse(t1);
                    return temp;
                }
                catch (Exception) { }

                return null;
            };

            info.CanMultiSelects = this.isUseMultSourceSelected;
            // Turns typed search keys into one criteria string for the adapter. If the first list
            // column has "FFieldAlias", each key becomes a parenthesised OR group over all list
            // columns, and the groups are joined by the criteria the search form supplies. For
            // example, keys "A" and "5" with a text column X, a Numeric column Y and criteria "
            // and " give "#(X like '%A%') and (X like '%5%' or Y = 5)". Without the alias, the
            // keys are concatenated as typed.
            info.Handler = (keys, criteria) =>
            {
                string keyCriteria = string.Empty;
                var useCrossKeyCriteria = false;

                foreach (var key in keys)
                {
                    // Cross-key mode is decided by the first list column alone, although each
                    // later column must also carry "FFieldAlias" when its alias is read.
                    if (CurrentSetting.SourceBillListViewColumns.Count > 0 && CurrentSetting.SourceBillListViewColumns[0].Properites.ContainsKey( "FFieldAlias"))
                    {
                        useCrossKeyCriteria = true;

                        var crossKeyCriteria = string.Empty;

                        foreach (var optionColumn in CurrentSetting.SourceBillListViewColumns)
                        {
                            if (optionColumn.Properites.ContainsKey("FColType") && optionColumn.Properites["FColType"].Equals("DateTime"))
                            {
                                var dateValue = tryPraseDateTime(key);
                                if (dateValue.HasValue)
                                {
                                    crossKeyCriteria += (string.IsNullOrEmpty(crossKeyCriteria) ? string.Empty : " or ")
                                        + string.Format("{0} = '{1}'", optionColumn.Properites["FFieldAlias"], dateValue.Value.ToShortDateString());
                                }
                            }
                            else if (optionColumn.Properites.ContainsKey("FColType") && optionColumn.Properites["FColType"].Equals("Numeric"))
                            {
                                var intValue = tryParseNumeric(key);
                                if (intValue.HasValue)
                                {
                                    crossKeyCriteria += (string.IsNullOrEmpty(crossKeyCriteria) ? string.Empty : " or ")
                                        + string.Format("{0} = {1}", optionColumn.Properites["FFieldAlias"], intValue.Value);
                                }
                            }
                            else
                            {
                                // Text columns match anywhere in the value, and single quotes in
                                // the key are doubled so they stay inside the SQL literal.
                                crossKeyCriteria += (string.IsNullOrEmpty(crossKeyCriteria) ? string.Empty : " or ")
                                    + string.Format("{0} like '%{1}%'", optionColumn.Properites["FFieldAlias"], (key ?? string.Empty).Replace("'", "''"));
                            }
                        }
                        keyCriteria += (string.IsNullOrEmpty(keyCriteria) ? string.Empty : criteria) + "(" + crossKeyCriteria + ")";
                    }
                    else
                    {
                        keyCriteria += key;
                    }
                }
                if (useCrossKeyCriteria)
                {
                    // The "#" prefix is added only in cross-key mode; plain concatenated keys
                    // reach the adapter unchanged.
                    keyCriteria = "#" + keyCriteria;
                }
                return this.erpAdapter.GetScmSourceBillHeaderList(this.AuthInfo, this.BillLink, keyCriteria);
            };
            foreach (Business.Terminals.ColumnInfo column in this.CurrentSetting.SourceBillListViewColumns)
            {
                info.ListViewColumns.Add(column);
            }

            // The initial list is loaded with empty criteria before the search form opens.
            IList<IgnoreCaseHashtable> records = this.erpAdapter.GetScmSourceBillHeaderList(this.AuthInfo, this.BillLink, string.Empty);
            foreach (IgnoreCaseHashtable record in records)
            {
                info.InitializeRecords.Add(record);
            }

            List<IgnoreCaseHashtable> selectRecords = SearchForm.ShowSearchForm(info);
            // A cancelled or empty selection ends the handler without changes.
            if (selectRecords == null || selectRecords.Count <= 0)
            {
                return;
            }
            // Drops headers whose primary value is already in sourceBillRecords. The index-- after
            // Remove keeps the next record from being skipped when the list shifts down.
            for (int index = 0; index < selectRecords.Count; index++)
            {
                IgnoreCaseHashtable sourceHeaderRecord = selectRecords[index];
                if (this.sourceBillRecords.FindRecord(this.CurrentSetting.SourceBillPrimaryColumn,
                    sourceHeaderRecord[this.CurrentSetting.SourceBillPrimaryColumn]) != null)
                {
                    selectRecords.Remove(sourceHeaderRecord);
                    index--;
                }
            }
            // Every selected bill was already in use, so the user is told and nothing is fetched.
            if (selectRecords.Count == 0)
            {
                LtMessageBox.MessageInfo(Properties.Resources.ScmBillForm_OnSourceBillButtonClick_SourceInUse);
                return;
            }

            List<object> keys = new List<object>();
            foreach (IgnoreCaseHashtable record in selectRecords)
            {
                keys.Add(record[this.CurrentSetting.SourceBillPrimaryColumn]);
            }
            // A single key is passed as the object itself, and several keys are passed as a list.
            // SelectBillValues, filled from the first bill, travels with every later query.
            List<IgnoreCaseHashtable> details = this.erpAdapter.GetScmSourceBillDetailList(this.AuthInfo, this.billLink,
                keys.Count == 1 ? keys[0] : keys, this.SelectBillValues,_summaryColumnNames);
            if (details.Count <= 0)
            {
                LtMessageBox.MessageInfo(Properties.Resources.ScmBillForm_OnSourceBillButtonClick_NoSourceSelected);
                return;
            }
            // If appending fails, the error is shown and sourceBillRecords is not updated, so the
            // same bills can be chosen again.
            try
            {
                AppendSourceBillDetails(details);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(string.Format(Properties.Resources.ScmBillForm_OnSourceBillButtonClick_AppendError, ex.Message));
                return;
            }
			// Each time the primary value changes from the previous row, the code decides whether
			// that bill is new, and every row of a new bill is stored. For example, rows with
			// primaries 1, 1, 2, where 2 is already stored, add both rows of 1 and skip the row of
			// 2. The second row of 1 is not re-checked, which is why it is still added.
			var lastSourcePrimaryValue = default(Object);
			var isPrimaryColumnChanged = false;
			foreach(var item in details)
			{
				if (!object.Equals(item[this.CurrentSetting.SourceBillPrimaryColumn],lastSourcePrimaryValue))
				{
					lastSourcePrimaryValue = item[this.CurrentSetting.SourceBillPrimaryColumn];
					isPrimaryColumnChanged = this.sourceBillRecords.FindRecord(this.CurrentSetting.SourceBillPrimaryColumn,
						item[this.CurrentSetting.SourceBillPrimaryColumn]) == null;
				}
				if (isPrimaryColumnChanged)
				{
					this.sourceBillRecords.Add(item);
				}
			}
        }


        /// <summary>
        /// Rewrites the master column's ModifyExpression so its #name# tokens refer to detail
        /// columns. The master's own name becomes its MappingDetailColumn name, other names become
        /// the mapping detail column of the buffer column with that name, and tokens with no match
        /// stay as they are. For example, "#Qty#*#Price#" with Qty mapped to FQty and Price mapped
        /// to FPrice becomes "#FQty#*#FPrice#". The result is empty when there is no mapping detail
        /// column or no expression.
        /// </summary>
        private string CalcMapColumnExpress(BufferColumn mapBufferColumn)
        {
            BufferColumn masterColumn = mapBufferColumn.MasterColumn as BufferColumn;
            if (masterColumn.MappingDetailColumn != null && !string.IsNullOrEmpty(masterColumn.ModifyExpression))
            {
                var expressionLcs = masterColumn.ModifyExpression;
                // The lazy ".+?" makes "#A#+#B#" yield A and B separately rather than one token
                // "A#+#B".
                Regex regex = new Regex("#(?<FieldName>.+?)#");
                var matches = regex.Matches(masterColumn.ModifyExpression);
                foreach (Match m in matches)
                {
                    var fieldValue = m.Groups[1].Value;
                    //主表
                    if (fieldValue.Equals(mapBufferColumn.MasterColumn.ColumnName))
                    {
                        // Replace changes every occurrence, so a token repeated in the expression
                        // is fully rewritten on its first match.
                        expressionLcs = expressionLcs.Replace(string.Format("#{0}#", fieldValue), string.Format("#{0}#", masterColumn.MappingDetailColumn.ColumnName));
                    }
                    else
                    {
                        //找被映射字段
                        var mappingDetailColumn = CurrentSetting.BufferColumns.Find(x => x.ColumnName.Equals(fieldValue, StringComparison.CurrentCultureIgnoreCase)&&x.MappingDetailColumn != null);
                        if (mappingDetailColumn != null)
                        {
                            expressionLcs = expressionLcs.Replace(string.Format("#{0}#", fieldValue), string.Format("#{0}#", mappingDetailColumn.MappingDetailColumn.ColumnName));
                        }
                    }
                }
                return expressionLcs;
            }
            return string.Empty;
        }

        /// <summary>
        /// Copies the mapped buffer column's value into the master's mapping detail column of the
        /// record, then evaluates the prepared expression on that record. The master column must be
        /// a BufferColumn with a MappingDetailColumn.
        /// </summary>
        private void UpdateMapColumnExpression(BufferColumn mapBufferColumn, string modifyExpression,  IgnoreCaseHashtable record)
        {
            var masterColumn = mapBufferColumn.MasterColumn as BufferColumn;
            record[masterColumn.MappingDetailColumn.ColumnName] = record[mapBufferColumn.ColumnName];
            if (!string.IsNullOrEmpty(modifyExpression))
            {
                this.UpdateExpression(modifyExpression, record);
            }
        }
        
        /// <summary>
        /// 刷新指定的映射关系
        /// </summary>
        /// <param name="mapBufferColumn"></param>
        /// <param name="record"></param>
        protected void UpdateMapColumnExpress(BufferColumn mapBufferColumn,  IgnoreCaseHashtable record)
        {
            //不处理摸映射情况
            if (mapBufferColumn == null || mapBufferColumn.MasterColumn == null)
            {
                // A missing column or a column without a master leaves the record untouched.
                mapBufferColumn = null;
            }
            if (mapBufferColumn != null)
            {
                var modifyExpression = this.CalcMapColumnExpress(mapBufferColumn);
                UpdateMapColumnExpression(mapBufferColumn, modifyExpression, record);
            }
        }
        
        /// <summary>
        /// Turns fetched detail rows into summary items, showing each one in the summary list view
        /// inside one BeginUpdate/EndUpdate pair.
        /// </summary>
        protected void AppendSourceBillDetails(List<IgnoreCaseHashtable> details)
        {
            //mapping detailcolumn
            BufferColumn mappingColumn = null;
            string modifyExpressionLcs = string.Empty;

            this.summaryListView.BeginUpdate();
            try
            {
                // For the first bill only, values of the select columns and of the mapped header
                // columns are taken from the first row, and the header editors are refreshed. At
                // least one row is required here, and the button handler returns earlier on an
                // empty list.
                if (this.sourceBillRecords.Count <= 0)
                {
                    foreach (Business.Terminals.ColumnInfo column in this.CurrentSetting.SourceBillSelectColumns)
                    {
                        this.SelectBillValues[column.ColumnName] = details[0][column.ColumnName];
                    }
                    foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
                    {
                        if (column.IsHeader && column.MappingDetailColumn != null
                            && details[0].ContainsKey(column.MappingDetailColumn.ColumnName))
                        {
                            this.headerRecord[column.ColumnName] = details[0][column.MappingDetailColumn.ColumnName];
                        }
                    }
                    this.UpdateCurrentEditors(this.CurrentSetting.HeaderEditorInfos, this.headerRecord);
                }

                /*如果总计主列和当前数量主列不相同*/
                 
                if (this.PrimarySourceBillSummaryColumn != this.PrimarySummaryColumn)
                {
                    // The column and its rewritten expression are looked up once and reused for
                    // every row.
                    mappingColumn = CurrentSetting.BufferColumns.Find(x => x.ColumnName.Equals(PrimarySourceBillSummaryColumn.BufferColumnName, StringComparison.CurrentCultureIgnoreCase));
                    modifyExpressionLcs = this.CalcMapColumnExpress(mappingColumn);
                }


                foreach (IgnoreCaseHashtable item in details)
                {
                    //add总计字段，默认补0而不直接用明细的值
                    foreach (SummaryColumn column in this.CurrentSetting.SummaryColumns)
                    {
                        if (column.SummaryType != SummaryType.None &&
                            !string.IsNullOrEmpty(column.SummaryColumnName))
                        {
                            var key = string.Format("_{0}_", column.BufferColumnName);
                            // For example, a Maximize column with buffer name "Qty" sets
                            // item["_Qty_"] to 0, which fills the view column of that name added
                            // during column initialisation.
                            item[key] = column.SummaryType == SummaryType.Maximize ? 0 : item[column.SummaryColumnName];
                        }
                    }
					//刷新映射后需要计算的字段
					if (mappingColumn != null)
					{
						// The mapping runs before the cells are built, so the list view shows the
						// mapped and recalculated values.
						UpdateMapColumnExpression(mappingColumn, modifyExpressionLcs, item);
					}
                    SummaryItem summaryItem = new SummaryItem(item);
                    string[] items = new string[this.summaryListViewHeaders.Count];
                    int index = 0;
                    foreach (KeyValuePair<Business.Terminals.ColumnInfo, ColumnHeader> pair in this.summaryListViewHeaders)
                    {
                        // A null cell value stops the whole append with KeyNotFoundException. Rows
                        // appended before it stay in the view and in Summarys, and the finally
                        // block still ends the update.
                        if (item[pair.Key.ColumnName] == null)
                        {
                            throw new KeyNotFoundException(string.Format(Properties.Resources.ScmBillForm_AppendSourceBillDetails_NotTotalKey, pair.Key.ColumnTitle, pair.Key.ColumnName));
                        }
                        items[index] = item[pair.Key.ColumnName].ToString();
                        index++;
                    }
                    ListViewItem listViewItem = new ListViewItem(items);
                    // Registering the item in SummaryMappings and in TerminalRecords.Summarys lets
                    // later summary events find it as a mapped, non-virtual item.
                    listViewItem.Tag = summaryItem;
                    this.summaryListViewFormatter.AddItem(listViewItem);
                    this.SummaryMappings.Add(summaryItem, listViewItem);
                    this.terminalRecords.Summarys.Add(summaryItem);
                }
            }
            finally { this.summaryListView.EndUpdate(); }
        }
        
        /// <summary>
        /// Stacks record editors on tabRecord and header editors on tabBillHeader, each tab
        /// starting at EditorRowTop. A row's next top is the previous control's bottom plus
        /// EditorRowSplitHeight, and a null control does not advance it. For example, a top of 10
        /// and a control of height 20 with a split of 5 put the next row at 35.
        /// </summary>
        private void InitializeEditorRows()
        {
            int width1 = this.EditorRowTop;
            int width2 = this.EditorRowTop;

            //Record Editor Row
            foreach (EditorInfo editorInfo in this.CurrentSetting.RecordEditorInfos)
            {
                Control control = CreateEditorRow(this.tabRecord, editorInfo, width1);
                if (control != null)
                {
                    width1 = control.Top + control.Height + this.EditorRowSplitHeight;
                }
            }
            //Scanned Panel
            try
            {
                // The scanned panel comes from the container. Any failure while building it is
                // logged, and the header editors are still laid out.
                var scannedPanel = this.ContainerAdapter.Resolve<IScannedTotalPanel>();
                scannedPanel.Initialize();
                Control control;
                Label titleLabel;
                Panel panel = this.CreateEditorRowControls(new BuildEditRowInfo()
                {
                    InputType= InputType.TextBox,
                    MaxHeight = this.tabRecord.Height - 3,
                    MaxWidth = this.tabRecord.Width - 3,
                    Title = scannedPanel.Title
                },
                scannedPanel.CreateShowControl, out titleLabel, out control);
                panel.Dock = DockStyle.Bottom;
                panel.SendToBack();
                plSummary.Controls.Add(panel);
                // The panel is reset each time FormReset is raised.
                this.FormReset += (sender, e) => {scannedPanel.Reset();};
                // The panel runs against the same TerminalRecords the form fills, together with
                // the current bill link.
                scannedPanel.Run(new ScannedTotalInfo(){TerminalRecords = this.TerminalRecords, BillLink = this.CurrentSetting.CurrentLink});
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            //BillHeader Editor Row
            foreach (EditorInfo editorInfo in this.CurrentSetting.HeaderEditorInfos)
            {
                Control control = CreateEditorRow(this.tabBillHeader, editorInfo, width2);
                if (control != null)
                {
                    width2 = control.Top + control.Height + this.EditorRowSplitHeight;
                }
            }
        }
        /// <summary>
        /// 获取单据链接信息
        /// </summary>
        public BillLink BillLink { get { return this.billLink; } }

        protected IErpAdapter ErpAdapter { get { return this.erpAdapter; } }

        /// <summary>
        /// Empty virtual hook that derived forms may override.
        /// </summary>
        protected virtual void OnInitializationTerminalRecords()
        { }
        /// <summary>
        /// Follows a dotted path from obj, so "Label.Text" reads obj.Label and then its Text. A
        /// segment with no matching public property makes GetProperty return null, so the call
        /// fails with NullReferenceException.
        /// </summary>
        protected object GetObjectValue(object obj, string propertyName)
        {
            /* 有时Editor对象将设置到Summary Record中的一个属性
             * 对于此种情况Editor需要设置字段为Label.Text或Symmary Column Name.Name正确的值
             */
            object propertyOwner = obj;
            string[] splits = propertyName.Split(new char[] { '.' });
            if (splits.Length > 1)
            {
                for (int i = 0; i < splits.Length - 1; i++)
                {
                    propertyOwner = propertyOwner.GetType().GetProperty(splits[i]).GetValue(propertyOwner, null);
                }
                propertyName = splits[splits.Length - 1];
            }
            Type type = propertyOwner.GetType();
            return type.GetProperty(propertyName).GetValue(propertyOwner, null);
        }
        /// <summary>
        /// 设置 值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        protected void SetObjectValue(object obj, string propertyName, object value)
        {
            // Walks the same dotted path as GetObjectValue but stops with a FuriousException
            // naming the segment whose value is null. For example, "Label.Text" sets
            // obj.Label.Text to value.
            object propertyOwner = obj;
            string[] splits = propertyName.Split(new char[] { '.' });
            if (splits.Length > 1)
            {
                for (int i = 0; i < splits.Length - 1; i++)
                {
                    propertyOwner = propertyOwner.GetType().GetProperty(splits[i]).GetValue(propertyOwner, null);
                    if (propertyOwner == null)
                    {
                        throw new FuriousException("Property Instance is Null:'{0}'", splits[i]);
                    }
                }
                propertyName = splits[splits.Length - 1];
            }
            Type type = propertyOwner.GetType();
            type.GetProperty(propertyName).SetValue(propertyOwner, value, null);
        }
        protected virtual void OnUpdateEditorFromRecord(EditorInfo editorInfo, IgnoreCaseHashtable record, ref bool handled)
        { }
        /// <summary>
        /// Setting handled to true makes UpdateRecordFromEditor skip its default write and
        /// expression updates.
        /// </summary>
        protected virtual void OnUpdateRecordFromEditor(EditorInfo editorInfo, IgnoreCaseHashtable record, ref bool handled)
        { }
        /// <summary>
        /// Pushes one editor's value into the record. The control's Tag must hold its EditorInfo,
        /// and a null Tag throws.
        /// </summary>
        protected void UpdateRecordFromEditor(Control control, IgnoreCaseHashtable record)
        {
            if (control.Tag == null)
            {
                throw new FuriousException("Call UpdateEditorFromRecord Error, control Tag is null");
            }
            EditorInfo editorInfo = (EditorInfo)control.Tag;
            // An unfocused editor whose display column differs from its value column is skipped.
            // Only focused editors, or editors that show and store the same column, write back.
            if (!control.Focused && !object.Equals(editorInfo.DisplayColumn, editorInfo.ValueColumn))
            {
                 //ignore
            }
            else
            {
                bool handled = false;
                OnUpdateRecordFromEditor(editorInfo, record, ref handled);
                if (handled)
                {
                    //ignore
                }
                else
                {
                    object value = this.GetEditorValue(control);
                    // An unchanged value leaves the record and every expression untouched.
                    if (!object.Equals(value, record[editorInfo.ValueColumn.ColumnName]))
                    {
                        record[editorInfo.ValueColumn.ColumnName] = value;
                        if (!editorInfo.ValueColumn.IsHeader)
                        {
                            //更新表达式
                            foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
                            {
                                if (!string.IsNullOrEmpty(column.ModifyExpression))
                                {
                                    this.UpdateExpression(column.ModifyExpression, record);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Checks barcode scans and applies their results on a bill entry form. OnCanRequest runs before a
 * lookup and can absorb a scan, either by typing it into a focused editor or by ticking a row that
 * is already scanned. OnBarcodeResponseValid then judges the returned OperationResponse: it
 * applies container and deductible stock rules keyed by bill type and RobFlag, refuses empty
 * results, appends source-bill details, normalises values and enforces required columns.
 * OnSpecialBarcodeReady passes container barcodes to OnContainerBarcodeReady. That method zeroes
 * or matches bound values and fills stock and SP columns through InitBarcodeRecordDefaultValue,
 * which may query relation tables. SetCurrent and SelectRecord keep the currentRecord field and
 * the scanned list view in step, and validation reads currentRecord and adds to sourceBillRecords,
 * so earlier selections and matches change how later scans are judged.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Furious.Data;
using Selvirio.Business.Metadata;
using Selvirio.Business;
using Selvirio.Business.Terminals;
using Selvirio.Device;

using SqlParser = Selvirio.Data.SqlParser;

namespace Selvirio.UI
{
    public partial class ScmBillForm : ChildForm
    {
        #region 内部变量

        #region BarcodeValid

        /// <summary>
        /// 客户端读取条码请求控制器，当请求发出后判定许可。
        /// </summary>
        protected virtual bool OnBarcodeResponseValid(IBarcodeDevice device, string barcode, OperationResponse response)
        {
            // When the response is not barcode data and ManagerStatus lacks
            // AlwaysCanAccessStockInput, the checks below are skipped. In that case only a Stock category
            // response can be refused, and only when an editor mapped to the bill's stock field type
            // exists and cannot be used.
            if (!CategoryIsBarcodeData(response.Category) && (this.ManagerStatus & AlwaysCanAccessStockInput) == 0)
            {
                // Only a Stock category response reaches the editor lookup; any other non-barcode
                // category falls through to the true at the end of this block.
                if (response.Category == BarcodeCategory.Stock)
                {
                    // The first entry of the returned array is taken as the stock field type; an
                    // empty array skips the editor check and the response is accepted.
                    int[] currentBillStockAndSPFieldType = this.GetCurrentBillStockAndSPFieldTypes();
                    if (currentBillStockAndSPFieldType.Length > 0)
                    {
                        int currentStockType = currentBillStockAndSPFieldType[0];
                        // Inline lookup that returns the first editor whose mapped detail column
                        // has an FFieldType equal to that stock type, or null when none does;
                        // dictionary order decides which one wins if several match.
                        Control stockEditor = new Func<Control>(delegate
                        {
                            foreach (KeyValuePair<EditorInfo, Control> pair in this.editors)
                            {
                                if (((pair.Key.ValueColumn.MappingDetailColumn != null) && object.Equals(pair.Key.ValueColumn.MappingDetailColumn.Properites["FFieldType"], currentStockType)))
                                {
                                    return pair.Value;
                                }
                            }
                            return null;
                        }).Invoke();
                        if (stockEditor != null)
                        {
                            // The response is accepted exactly when that editor is usable, so a
                            // stock editor that cannot be used refuses the stock barcode.
                            return this.GetEditorCanuse(stockEditor);
                        }
                    }
                }
                return true;
            }
            // Container-barcode rules apply only to standard-category responses while container
            // barcodes are enabled; each validator throws FuriousException on the first offending
            // record, which aborts the whole validation.
            if (this.CanUseContainerBarcode() && CategoryIsStandardBarcode(response.Category))
            {
                // Only deducted barcode records are checked here, and they must not carry a stock.
                Action<OperationResponse> doValidSourceBillBarcodeValidFunc = delegate(OperationResponse res)
                {
                    this.ForeachValidContainerBarcodeRecord(res, delegate(IgnoreCaseHashtable record, int barcodeType)
                    {
                        if (barcodeType == BarcodeType.Deducted)
                        {
                            // The dispatch below calls this validator for bill type 2 with RobFlag
                            // 2, and this per-record return means no deducted record is refused in
                            // that combination.
                            if (Math.Abs(this.CurrentSetting.CurrentBillType) == 2 && this.CurrentSetting.CurrentLink.RobFlag == 2)
                            {
                                return;
                            }
                            // A deducted record whose FBarcodeStockId is not empty is refused; the
                            // message names the first trigger-new column's title and the record's
                            // value in that column.
                            object stock = record["FBarcodeStockId"];
                            if (!this.IsEmptyStock(stock))
                            {
                                Business.Terminals.ColumnInfo column = this.GetFirstTriggerNewColumn();
                                throw new FuriousException(string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_OnBarcodeResponseValid_RepeatErr, column.ColumnTitle, record[column.ColumnName]));
                            }
                        }
                    });
                };
                // Validator that refuses any container or deductible record whose FBarcodeStockId
                // is empty, reported with message Err1; the type name in the message is chosen
                // from the record's barcode type.
                Action<OperationResponse> doInvSideBarcodeValidFunc = delegate(OperationResponse res)
                {
                    this.ForeachValidContainerBarcodeRecord(res, delegate(IgnoreCaseHashtable record, int barcodeType)
                    {
                        string barcodeTypeName = (barcodeType == BarcodeType.Container) ? Selvirio.UI.Properties.Resources.Standard_Container : Selvirio.UI.Properties.Resources.Standard_Deductible;
                        object stock = record["FBarcodeStockId"];
                        if (this.IsEmptyStock(stock))
                        {
                            Business.Terminals.ColumnInfo column = this.GetFirstTriggerNewColumn();
                            throw new FuriousException(string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_OnBarcodeResponseValid_Err1, column.ColumnTitle, record[column.ColumnName], barcodeTypeName));
                        }
                    });
                };
                // Same empty-stock rule as the previous validator, but reported with message Err2;
                // it is the one used for bill type 3.
                Action<OperationResponse> doOutSideBarcodeValidFunc = delegate(OperationResponse res)
                {
                    this.ForeachValidContainerBarcodeRecord(res, delegate(IgnoreCaseHashtable record, int barcodeType)
                    {
                        string barcodeTypeName = (barcodeType == BarcodeType.Container) ? Selvirio.UI.Properties.Resources.Standard_Container : Selvirio.UI.Properties.Resources.Standard_Deductible;
                        object stock = record["FBarcodeStockId"];
                        if (this.IsEmptyStock(stock))
                        {
                            Business.Terminals.ColumnInfo column = this.GetFirstTriggerNewColumn();
                            throw new FuriousException(string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_OnBarcodeResponseValid_Err2, column.ColumnTitle, record[column.ColumnName], barcodeTypeName));
                        }
                    });
                };
                // Dispatch on the absolute bill type, so a negative type behaves like its positive
                // value. Type 1 uses the source-bill check for RobFlag 1 and the empty-stock check
                // for RobFlag 2, type 2 swaps the two, and type 3 always uses the Err2 check. Any
                // other type or RobFlag runs no container check.
                if (Math.Abs(this.CurrentSetting.CurrentBillType) == 1)
                {
                    if (this.CurrentSetting.CurrentLink.RobFlag == 1)
                    {
                        doValidSourceBillBarcodeValidFunc(response);
                    }
                    else if (this.CurrentSetting.CurrentLink.RobFlag == 2)
                    {
                        doInvSideBarcodeValidFunc(response);
                    }
                }
                else if (Math.Abs(this.CurrentSetting.CurrentBillType) == 2)
                {
                    if (this.CurrentSetting.CurrentLink.RobFlag == 1)
                    {
                        doInvSideBarcodeValidFunc(response);
                    }
                    else if (this.CurrentSetting.CurrentLink.RobFlag == 2)
                    {
                        doValidSourceBillBarcodeValidFunc(response);
                    }
                }
                else if (Math.Abs(this.CurrentSetting.CurrentBillType) == 3)
                {
                    doOutSideBarcodeValidFunc(response);
                }
            }
            // Source-bill detail rows travel in the helper record under _SourceDetails; a value
            // that is not a List<IgnoreCaseHashtable> reads as null here.
            List<IgnoreCaseHashtable> sourceBillDetails = response.HelperRecord["_SourceDetails"] as List<IgnoreCaseHashtable>;
            // Nothing found at all and _SourceReturnCode is not 1: show Err3 with the barcode,
            // sound a fail beep and refuse. For example, 0 primary records, a null detail list and
            // return code 0 end here.
            if (response.PrimaryRecords.Count <= 0 && (sourceBillDetails == null || sourceBillDetails.Count <= 0) && (!object.Equals(response.HelperRecord["_SourceReturnCode"], 1)))
            {
                LtMessageBox.MessageInfo(string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_OnBarcodeResponseValid_Err3, barcode, "\r\n"));
                this.BarcodePortal.Sound(BarcodeBeepLevel.Fail);
                return false;
            }
            // No primary records but _SourceReturnCode equal to 1: the same refusal, with message
            // Err4. object.Equals against the int literal matches only a boxed int 1; a long 1 or
            // the string "1" does not match.
            if (response.PrimaryRecords.Count <= 0 && object.Equals(response.HelperRecord["_SourceReturnCode"], 1))
            {
                LtMessageBox.MessageInfo(string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_OnBarcodeResponseValid_Err4, barcode, "\r\n"));
                this.BarcodePortal.Sound(BarcodeBeepLevel.Fail);
                return false;
            }
            // Source details are appended to the bill, and only the first detail row is added to
            // sourceBillRecords, which later decides whether single barcodes may be added and
            // which rows container values are matched against.
            if (sourceBillDetails != null && sourceBillDetails.Count > 0)
            {
                this.AppendSourceBillDetails(sourceBillDetails);
                IgnoreCaseHashtable selectedSourceBillListViewColumn = new IgnoreCaseHashtable();
                foreach (Business.Terminals.ColumnInfo column in this.CurrentSetting.SourceBillListViewColumns)
                {
                    selectedSourceBillListViewColumn[column.ColumnName] = sourceBillDetails[0][column.ColumnName];
                }
                this.sourceBillRecords.Add(sourceBillDetails[0]);
            }
            foreach (IgnoreCaseHashtable @record in response.PrimaryRecords)
            {
                // ServiceCount summary columns present in the record are forced to float, with
                // DBNull becoming 0, so later summing sees numbers; a value that cannot be
                // converted throws here.
                foreach (SummaryColumn column in this.CurrentSetting.SummaryColumns)
                {
                    if ((column.SummaryType == SummaryType.ServiceCount) && @record.ContainsKey(column.BufferColumnName))
                    {
                        @record[column.BufferColumnName] = (@record[column.BufferColumnName] == DBNull.Value) ? Convert.ToSingle(0) : Convert.ToSingle(@record[column.BufferColumnName]);
                    }
                }
                // Inheritable columns holding DBNull take the value of the currently selected
                // record, so a scan carries over what that row holds; with no current record
                // nothing is inherited.
                foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
                {
                    if ((this.currentRecord != null) && column.CanInhertedValue && @record[column.ColumnName] == DBNull.Value)
                    {
                        @record[column.ColumnName] = this.currentRecord[column.ColumnName];
                    }
                }
            }
            List<IgnoreCaseHashtable> primaryRecords = response.PrimaryRecords;
            // Reaching here with no primary records means source details were present and the
            // return code was not 1; the details are already appended, and false is returned
            // without a message.
            if (primaryRecords.Count <= 0)
            {
                return false;
            }
            bool isBarcodeData = CategoryIsBarcodeData(response.Category);
            // A non-barcode response must carry exactly one record; more than one is refused as
            // not supported.
            if (!isBarcodeData && (primaryRecords.Count > 1))
            {
                throw new NotSupportedException(Selvirio.UI.Properties.Resources.ScmBillForm_DispatchBarcode_NotSupport);
            }
            // Several records can therefore only come from barcode data. Unless the category is a
            // general package, each record must contain a key for every must-input buffer column,
            // except in verify mode.
            if (primaryRecords.Count > 1)
            {
                if (!BarcodeViewController.IsGeneralPackage(response.Category))
                {
                    if (isBarcodeData)
                    {
                        foreach (IgnoreCaseHashtable barcodeRecord in primaryRecords)
                        {
                            foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
                            {
                                if (((!this.IsVerify && column.MustInput) && !barcodeRecord.ContainsKey(column.ColumnName)))
                                {
                                    throw new FuriousException(string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_DispatchBarcode_NotNull, column.ColumnName));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A single non-barcode record is applied to the selected row, so a row must
                // already be selected.
                if (!isBarcodeData && (this.currentRecord == null))
                {
                    throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_DispatchBarcode_ErrFirst);
                }
                // A single barcode record needs at least one matched source-bill record unless the
                // setting allows records that are not in the source bill.
                if (isBarcodeData && (this.sourceBillRecords.Count <= 0) && !this.CurrentSetting.CanAppendNotInSourceBillRecord)
                {
                    throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_DispatchBarcode_BcNotInSource);
                }
            }
            // Before barcode data is accepted, every non-header must-input column of the current
            // record must hold a non-empty value, so the selected row must be complete before a
            // new barcode is taken; verify mode skips this check.
            if ((isBarcodeData && (this.CurrentRecord != null)))
            {
                foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
                {
                    if (!column.IsHeader && (!this.IsVerify && column.MustInput) && string.IsNullOrEmpty(this.CurrentRecord[column.ColumnName].ToString()))
                    {
                        throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_DispatchBarcode_NullInfo, column.ColumnTitle);
                    }
                }
            }
            return true;
        }
        #endregion

        #endregion

        #region 公共方法

        /// <summary>
        /// 设置当前选中行记录。
        /// </summary>
        /// <param name="record">行记录。</param>
        protected void SetCurrent(IgnoreCaseHashtable record)
        {
            // This overload always refreshes the editors at once.
            SetCurrent(record, true);
        }

        /// <summary>
        /// 设置当前选中行记录。
        /// </summary>
        /// <param name="record">行记录。</param>
        /// <param name="updateNow">是否即时刷新。</param>
        protected void SetCurrent(IgnoreCaseHashtable record, bool updateNow)
        {
            // Selecting the same instance again does nothing. The comparison is against the stored
            // record, which may be the split record substituted below, so passing the outer row
            // again repeats the work.
            if (ReferenceEquals(record, currentRecord))
            {
                return;
            }
            if (record != null)
            {
                currentRecord = record;
                // A row holding a __SplitRecord__ entry stands for another record; that inner
                // record becomes current and is what the editors show and edit.
                if (currentRecord.ContainsKey("__SplitRecord__"))
                {
                    currentRecord = (IgnoreCaseHashtable)currentRecord["__SplitRecord__"];
                }
                // With updateNow false the editors are left untouched and still show the previous
                // record's values.
                if (updateNow)
                {
                    this.UpdateCurrentEditors(this.CurrentSetting.RecordEditorInfos, currentRecord);
                }
            }
            else
            {
                // The old instance is left as it is, so any list holding the same instance keeps
                // its data.
                currentRecord = null;
                if (updateNow)
                {
                    this.UpdateCurrentEditors(this.CurrentSetting.RecordEditorInfos, currentRecord);
                }
            }
        }

        /// <summary>
        /// 选择当前行记录。
        /// </summary>
        /// <param name="record">行记录。</param>
        public bool SelectRecord(IgnoreCaseHashtable record)
        {
            // Only instances held in TerminalRecords.BufferRecords can be selected; membership is
            // checked by reference, so an equal copy is rejected.
            bool isCommonData = false;
            if (record != null)
            {
                foreach (IgnoreCaseHashtable selectedRecord in this.TerminalRecords.BufferRecords)
                {
                    if (ReferenceEquals(record, selectedRecord))
                    {
                        isCommonData = true;
                        break;
                    }
                }
                if (isCommonData)
                {
                    // The list row is found by the record's value in the first trigger-new column;
                    // when no row matches, the record still becomes current without a visible
                    // selection.
                    ListViewItem selectedItem = GetItemFromScannedList(Convert.ToString(record[GetFirstTriggerNewColumn().ColumnName]));
                    if (selectedItem != null)
                    {
                        selectedItem.Selected = true;
                        selectedItem.Focused = true;
                    }
                    SetCurrent(record);
                    return true;
                }
            }
            else
            {
                SetCurrent(null);
            }
            // Result is true after clearing with null and false for a record that is not in the
            // buffer; in the false case the current record is left unchanged.
            return record == null;
        }

        /// <summary>
        /// 获取列表中选中的行控件。
        /// </summary>
        /// <returns>选中的行(没有选中返回null)。</returns>
        public ListViewItem GetScanViewSelectItem()
        {
            // Returns the first selected item in list order, or null when none is selected.
            foreach (ListViewItem listViewItemT in this.scanedListView.Items)
            {
                if (listViewItemT.Selected)
                {
                    return listViewItemT;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据条码数据查找指定的列表行控件。
        /// </summary>
        /// <param name="barcode">条码。</param>
        /// <returns>查找到的行控件。</returns>
        public ListViewItem GetItemFromScannedList(string barcode)
        {
            foreach (ListViewItem item in scanedListView.Items)
            {
                // Each list item's Tag must be the IgnoreCaseHashtable row it shows; the cast
                // throws otherwise.
                IgnoreCaseHashtable itemRecord = (IgnoreCaseHashtable)item.Tag;
                foreach (BufferColumn column in this.CurrentSetting.BufferColumns)
                {
                    // Only non-header trigger-new columns identify a row. The comparison ignores
                    // case under the current culture, and the first matching item in list order
                    // wins; for example, barcode abc matches a row whose column holds ABC.
                    if (!column.IsHeader && column.IsTriggerNew)
                    {
                        if (string.Equals(barcode, itemRecord[column.ColumnName].ToString(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        #endregion

        #region BarcodeController

        /// <summary>
        /// 客户端读取条码请求控制器，当请求发出后判定是否拦截。
        /// </summary>
        protected virtual bool OnCanRequest(IBarcodeDevice device, string barcode)
        {
            // Returning false swallows the scan before any request is sent; returning true lets
            // the lookup go ahead.
            if (this.tabControl.SelectedIndex == tabRecord.TabIndex)
            {
                foreach (KeyValuePair<EditorInfo, Control> pair in editors)
                {
                    TextBox mappingTextBox = pair.Value as TextBox;
                    // A focused, writable text editor on the record tab captures the scan. Its
                    // text becomes the barcode if the editor is usable, and the request is blocked
                    // even when it is not.
                    if (((mappingTextBox != null) && mappingTextBox.Focused) && (!pair.Key.ValueColumn.IsReadOnly && !mappingTextBox.ReadOnly))
                    {
                        if (this.GetEditorCanuse(pair.Value))
                        {
                            mappingTextBox.Text = barcode;
                        }
                        return false;
                    }
                }
                // On the record tab with no such editor, the scan is looked up normally.
                return true;
            }
            if (this.tabControl.SelectedIndex == tabBarcode.TabIndex)
            {
                // On the barcode tab, a barcode that is already listed is only checked and
                // selected instead of being looked up again; unknown barcodes go on to the
                // request.
                ListViewItem selectedItem = GetItemFromScannedList(barcode);
                if (selectedItem != null)
                {
                    selectedItem.Checked = true;
                    selectedItem.Selected = true;
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 容器条码管理

        /// <summary>
        /// 低级别的绑定列。
        /// </summary>
        /// <param name="fieldTypes">字段类型列表。</param>
        /// <param name="barcodeRecord">条码值。</param>
        /// <param name="fieldTypeKeyMaps">字段类型对默认赋值列的映射关系。</param>
        protected void InitBarcodeRecordDefaultValue(int[] fieldTypes, IgnoreCaseHashtable barcodeRecord, IDictionary<int, string> fieldTypeKeyMaps)
        {
            // Working copy of the field types; entries handled in one pass are removed from it, so
            // the same type is not processed twice.
            List<int> settingFieldTypes = new List<int>(fieldTypes);
            for (int i = 0; i < settingFieldTypes.Count; i++)
            {
                int fieldType = settingFieldTypes[i];
                List<int> proccessFieldTypes = new List<int>();
                proccessFieldTypes.Add(fieldType);
                // Only the first buffer column mapped to this field type is processed, because of
                // the break at the end; if no column maps to it, the type is left in the list and
                // the loop moves on.
                foreach (var bufferColumn in CurrentSetting.BufferColumns)
                {
                    if (bufferColumn.MappingDetailColumn != null && object.Equals(bufferColumn.MappingDetailColumn.Properites["FFieldType"], fieldType))
                    {
                        // Relation columns are filled from one database row of their relation
                        // table; other columns are filled directly from the barcode value.
                        if (bufferColumn is BufferRelationColumn)
                        {
                            BufferRelationColumn relationBufferColumn = (BufferRelationColumn)bufferColumn;
                            BufferRelationTable relationTable = relationBufferColumn.RelationTable;
                            List<BufferColumn> proccessingColumns = new List<BufferColumn>();
                            // The column itself takes part in the lookup only when it is
                            // committed.
                            if (bufferColumn.IsCommit && bufferColumn.MappingDetailColumn != null)
                            {
                                proccessingColumns.Add(bufferColumn);
                            }
                            // Other committed relation columns on the same relation table, whose
                            // field type is also in the list, are resolved in the same query, and
                            // their field types are marked as handled. For example, if the stock
                            // and SP columns share one relation table, one query covers both and
                            // the SP type is not processed again.
                            var eqParentTableColumns = CurrentSetting.BufferColumns.FindAll(delegate(BufferColumn x)
                            {
                                return x.MappingDetailColumn != null && x.MappingDetailColumn.Properites["FFieldType"] != null
                                && settingFieldTypes.Contains((int)x.MappingDetailColumn.Properites["FFieldType"])
                                && x is BufferRelationColumn && !object.ReferenceEquals(x, bufferColumn)
                                && object.ReferenceEquals(((BufferRelationColumn)x).RelationTable, relationTable);
                            });
                            foreach (var item in eqParentTableColumns)
                            {
                                if (!item.IsCommit)
                                {
                                    continue;
                                }
                                // A column that appears twice in the lookup is refused with
                                // NotSupportedException.
                                if (proccessingColumns.Contains(item))
                                {
                                    throw new NotSupportedException(Selvirio.UI.Properties.Resources.ScmBillForm_InitBarcodeRecordDefaultValue_Err1);
                                }
                                if (!proccessFieldTypes.Contains((int)item.MappingDetailColumn.Properites["FFieldType"]))
                                {
                                    proccessFieldTypes.Add((int)item.MappingDetailColumn.Properites["FFieldType"]);
                                }
                                proccessingColumns.Add(item);
                            }
                            var sourceBuilder = new SourceBuilder();
                            sourceBuilder.Helper = this.CommHelper;
                            // The relation table's source is turned into a SQL script by
                            // SourceBuilder using this form's CommHelper, and the conditions built
                            // below become its WHERE clause.
                            string relationScript = sourceBuilder.CreateScript(relationTable.Source);
                            SqlParser relationSqlParser = new SqlParser(relationScript);
                            // At least one committed column is needed to build the lookup
                            // condition; otherwise an exception is thrown.
                            if (proccessingColumns.Count == 0)
                            {
                                throw new Exception(Selvirio.UI.Properties.Resources.ScmBillForm_InitBarcodeRecordDefaultValue_Err2);
                            }
                            string insertionCondition = "";
                            foreach (var item in proccessingColumns)
                            {
                                BufferRelationColumn columnT = (BufferRelationColumn)item;
                                IColumn linkColumn = columnT.LinkColumn;
                                // Each condition compares the link column with the barcode value
                                // found through fieldTypeKeyMaps, and conditions are joined with
                                // And. Single quotes are doubled so the value stays inside the SQL
                                // literal; for example, link column X with value O'B gives X =
                                // 'O''B'. A field type missing from fieldTypeKeyMaps throws
                                // KeyNotFoundException.
                                insertionCondition += (string.IsNullOrEmpty(insertionCondition) ? "" : " And ") + string.Format("{0} = '{1}'", SourceBuilder.GetColumnSelectScript(linkColumn), Convert.ToString(barcodeRecord[fieldTypeKeyMaps[(int)columnT.MappingDetailColumn.Properites["FFieldType"]]]).Replace("'", "''"));
                            }
                            relationSqlParser.AddWhere(insertionCondition);
                            // The row found is copied into the barcode record for every relation
                            // table column, read under that column's link alias.
                            IgnoreCaseHashtable record = base.DbInstance.ExecuteDbRecord(relationSqlParser.CurrentSql, new object[0]);
                            foreach (var column in relationTable.Columns)
                            {
                                barcodeRecord[column.ColumnName] = record[column.LinkColumn.Alias];
                            }
                        }
                        else if (!barcodeRecord.ContainsKey(bufferColumn.ColumnName) || barcodeRecord[bufferColumn.ColumnName] == null)
                        {
                            // A plain column is filled from the mapped barcode key only when it is
                            // missing or null; a value already present is kept.
                            barcodeRecord[bufferColumn.ColumnName] = barcodeRecord[fieldTypeKeyMaps[fieldType]];
                        }
                        // Handled types are removed from the list. Removing the current one shifts
                        // the next entry into index i, so i is decreased to avoid skipping it.
                        // Example: with list {10, 20}, removing 10 at i = 0 sets i to -1, and the
                        // loop increment brings it back to 0, which now holds 20.
                        foreach (var item in proccessFieldTypes)
                        {
                            settingFieldTypes.Remove(item);
                            if (item == fieldType)
                            {
                                i--;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects buffer columns that are match columns, mapped to a detail column and summarised
        /// as ServiceCount, then looks up the summary column with the same name, ignoring case,
        /// keeping buffer-column order.
        /// </summary>
        private List<SummaryColumn> GetOneMatchColumns()
        {
            List<BufferColumn> matchColumns = new List<BufferColumn>();
            foreach (var column in CurrentSetting.BufferColumns)
            {
                if (column.IsMatchColumn && column.MappingDetailColumn != null && column.Summary == SummaryType.ServiceCount)
                {
                    matchColumns.Add(column);
                }
            }
            List<SummaryColumn> result = new List<SummaryColumn>();
            foreach (BufferColumn column in matchColumns)
            {
                SummaryColumn column2 = CurrentSetting.SummaryColumns.Find(x => x.BufferColumnName.Equals(column.ColumnName,
                    StringComparison.CurrentCultureIgnoreCase));
                result.Add(column2);
            }
            return result;
        }

        /// <summary>
        /// Follows the MasterColumn links down from the named column and returns the last column of
        /// the chain. For example, if B's master is A and C's master is B, name A yields C. Returns
        /// null for an empty name or when no column has the named column as master; when several
        /// columns share a master, List.Find takes the first.
        /// </summary>
        private BufferColumn GetLowerMapBufferColumn(string bufferColumnName)
        {
            if (string.IsNullOrEmpty(bufferColumnName))
            {
                return null;
            }
            BufferColumn currentMasterColumn = CurrentSetting.BufferColumns.Find(x => x.MasterColumn != null
                && x.MasterColumn.ColumnName.Equals(bufferColumnName,
                                                               StringComparison.CurrentCultureIgnoreCase)
                );
            while (currentMasterColumn != null)
            {
                BufferColumn result = CurrentSetting.BufferColumns.Find(x => x.MasterColumn != null
                && x.MasterColumn.ColumnName.Equals(currentMasterColumn.ColumnName,
                                                               StringComparison.CurrentCultureIgnoreCase));
                if (result == null)
                {
                    return currentMasterColumn;
                }
                currentMasterColumn = result;
            }
            return null;
        }

        private void OnContainerBarcodeReady(OperationResponse response)
        {
            // Runs only for standard-category responses while container barcodes are enabled, and
            // only on records that are container barcode records with a container barcode type.
            if (CanUseContainerBarcode() && CategoryIsStandardBarcode(response.Category))
            {
                foreach (IgnoreCaseHashtable barcodeRecord in response.PrimaryRecords)
                {
                    if (IsContainerBarcodeRecord(barcodeRecord))
                    {
                        int barcodeType = Convert.ToInt32(barcodeRecord["FBarcodeType"]);
                        if (IsContainerBarcodeType(barcodeType))
                        {
                            // Zeroing path, used when matching against the source bill does not
                            // apply.
                            Action<IgnoreCaseHashtable> initQualityFunc = delegate(IgnoreCaseHashtable record)
                            {
                                this.ForeachContainerBindControls(delegate(KeyValuePair<EditorInfo, Control> editor)
                                {
                                    // Zeroing and recalculation happen only when the UseContainerQualityZero bit of
                                    // ManagerStatus is set. The check runs once per bound editor.
                                    if ((this.ManagerStatus & UseContainerQualityZero) == 0)
                                    {
                                        return;
                                    }
                                    // The bound column is set to the string "0", buffer columns
                                    // are recomputed for the record, and then the column's modify
                                    // expression is applied if it has one.
                                    record[editor.Key.ValueColumn.ColumnName] = "0";
                                    this.InitRecordBufferColumns(new IgnoreCaseHashtable[] { record });
                                    if (!string.IsNullOrEmpty(editor.Key.ValueColumn.ModifyExpression))
                                    {
                                        this.UpdateExpression(editor.Key.ValueColumn.ModifyExpression, record);
                                    }
                                });
                            };
                            Action<IgnoreCaseHashtable> initBarcodeMatchSourceBillQualityFunc = delegate(IgnoreCaseHashtable record)
                            {
                                //先计算匹配的列【条码列】，计算的数量全部置为0，其他列保留默认值
                                this.ForeachContainerBindControls(delegate(KeyValuePair<EditorInfo, Control> editor)
                                {
                                    record[editor.Key.ValueColumn.ColumnName] = "0";
                                    var matchColumns = GetOneMatchColumns();
                                    //读取该条码匹配的系统一真实单记录中的系统一匹配列的值
                                    foreach (var summaryColumn in matchColumns)
                                    {
                                        // For each match column, the end of its MasterColumn chain
                                        // is the column to fill; it is skipped when there is no
                                        // such column or the record already has that key.
                                        var lowerColumn = GetLowerMapBufferColumn(summaryColumn.BufferColumnName);
                                        if (lowerColumn == null || record.ContainsKey(lowerColumn.ColumnName))
                                        {
                                            continue;
                                        }
                                        var col2 = CurrentSetting.SummaryColumns.Find(x => x.BufferColumnName.Equals(lowerColumn.ColumnName, StringComparison.CurrentCultureIgnoreCase));
                                        foreach (var sourceBillRcd in sourceBillRecords)
                                        {
                                            // A source-bill record is used when its value in the
                                            // lower column's summary buffer column equals the
                                            // record's value in the match column; with several
                                            // matches, the last one in sourceBillRecords wins.
                                            if (object.Equals(sourceBillRcd[col2.BufferColumnName], record[summaryColumn.BufferColumnName]))
                                            {
                                                record[lowerColumn.ColumnName] = sourceBillRcd[lowerColumn.ColumnName];
                                            }
                                        }
                                    }
                                });
                            };
                            Action<IgnoreCaseHashtable, bool, bool> doContainerBarcodeBindDetail = delegate(IgnoreCaseHashtable _barcodeRecord, bool _isValidMode, bool _isAutoMatchQuality)
                            {
                                // Source-bill matching is used in valid mode or when the
                                // ContainerBarcodeMatchQuality setting is on, and only if
                                // sourceBillRecords holds rows; otherwise the plain zeroing path
                                // runs.
                                if (_isValidMode || _isAutoMatchQuality)
                                {
                                    if (this.sourceBillRecords.Count > 0)
                                    {
                                        initBarcodeMatchSourceBillQualityFunc(_barcodeRecord);
                                        return;
                                    }
                                }
                                initQualityFunc(_barcodeRecord);
                            };
                            //默认值方案下，处理挟带条码仓库的情况。
                            object sp = barcodeRecord["FBarcodeStockId"];
                            // The setting is read per functional key; an unset value, or one that
                            // is not a bool, is treated as false and written back as false.
                            System.Nullable<bool> containerBarcodeMatchQuality = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "ContainerBarcodeMatchQuality") as System.Nullable<bool>;
                            if (containerBarcodeMatchQuality == null)
                            {
                                containerBarcodeMatchQuality = false;
                                SystemParameterManager.SaveSystemConfig(CurrentFunctionalInfo.Key, "ContainerBarcodeMatchQuality", false);
                            }
                            // Valid mode means the link's SourceBillKey is the string "0".
                            bool isValidMode = CurrentSetting.CurrentLink.SourceBillKey == "0";
                            // Same bill type and RobFlag dispatch as the validation. Type 1 with
                            // RobFlag 1 and type 2 with RobFlag 2 bind only barcodes that carry a
                            // stock. Type 1 with RobFlag 2, type 2 with RobFlag 1 and type 3
                            // always bind, and other values bind nothing.
                            switch (Math.Abs(this.CurrentSetting.CurrentBillType))
                            {
                                case 1:
                                    if (this.CurrentSetting.CurrentLink.RobFlag == 1)
                                    {
                                        if (!this.IsEmptyStock(sp))
                                        {
                                            doContainerBarcodeBindDetail(barcodeRecord, isValidMode, containerBarcodeMatchQuality.Value);
                                        }
                                    }
                                    else if (this.CurrentSetting.CurrentLink.RobFlag == 2)
                                    {
                                        doContainerBarcodeBindDetail(barcodeRecord, isValidMode, containerBarcodeMatchQuality.Value);
                                    }
                                    break;

                                case 2:
                                    if (this.CurrentSetting.CurrentLink.RobFlag == 1)
                                    {
                                        doContainerBarcodeBindDetail(barcodeRecord, isValidMode, containerBarcodeMatchQuality.Value);
                                    }
                                    else if ((this.CurrentSetting.CurrentLink.RobFlag == 2) && !this.IsEmptyStock(sp))
                                    {
                                        doContainerBarcodeBindDetail(barcodeRecord, isValidMode, containerBarcodeMatchQuality.Value);
                                    }
                                    break;

                                case 3:
                                    doContainerBarcodeBindDetail(barcodeRecord, isValidMode, containerBarcodeMatchQuality.Value);
                                    break;
                            }
                            // A barcode that carries a stock also fills the bill's stock and SP
                            // columns: the first two field types are paired, in order, with
                            // FBarcodeStockId and FBarcodeSPId.
                            if (!this.IsEmptyStock(sp))
                            {
                                int[] fieldTypes = this.GetCurrentBillStockAndSPFieldTypes();
                                if (fieldTypes.Length > 0)
                                {
                                    Dictionary<int, string> fieldTypeKeyMaps = new Dictionary<int, string>();
                                    string[] spSetting = new string[] { "FBarcodeStockId", "FBarcodeSPId" };
                                    for (int i = 0; i < spSetting.Length; i++)
                                    {
                                        fieldTypeKeyMaps.Add(fieldTypes[i], spSetting[i]);
                                    }
                                    this.InitBarcodeRecordDefaultValue(fieldTypes, barcodeRecord, fieldTypeKeyMaps);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Overridable hook for special barcode responses; this version only runs the container
        /// barcode handling.
        /// </summary>
        protected virtual void OnSpecialBarcodeReady(OperationResponse response)
        {
            this.OnContainerBarcodeReady(response);
        }
    }
}

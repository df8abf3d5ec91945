/*
 * Handles the commit side of the barcode bill form: deleting checked scanned rows, showing a stock
 * query for the focused summary row, validating input, merging buffered records into a commit
 * request, sending it through the ERP adapter and resetting the form afterwards. On commit, the
 * header and record editors are first copied into headerRecord and currentRecord. Required columns
 * and zero quantities are then checked. Each summary item that has detail records becomes either
 * merged rows (OnMergeCommitRecords) or one verify packet (OnMergeVerifyRecords), depending on
 * whether the bill link's SourceBillKey is "0". A successful response leads to remote printing and
 * then OnReset, which empties terminalRecords, the header and current records, the source bill
 * data and both list formatters before raising FormReset. OnValidation checks record changes and
 * throws when a record is outside the source bill or a sum exceeds its summary value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Furious.Authentication;
using System.Collections;
using Furious;

using Selvirio.UI.UtilsForm;
using Selvirio.Device;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Business.Terminals;
using Selvirio.Business.PrintService;
using Selvirio.Common;
using System.Xml;
using log4net;
using System.Linq;
using System.Text.RegularExpressions;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

using SqlParser = Selvirio.Data.SqlParser;

namespace Selvirio.UI
{
    /// <summary>
    /// 提供条码单据界面的基础类。
    /// 这个类中包含所有条码单据的业务逻辑。
    /// 
    ///=======================================================================
    /// 表格“NCODE”、“NQTY”的关联编辑规则：
    ///     1、用户手工输入NCODE值时自动查找：NCODE
    ///     2、用户手工输入NQTY值时自动查找NQTY所在行的NCODE值对应的源单信息（如果有），
    ///        否则尝试查找源单中符合ERP检查的第一行作为当前对应源单
    /// 
    /// 源单校验
    ///     1、NCODE不一样则“覆盖”当前输入的数据
    ///     2、NCODE一样NQTY不一样：NCODE的值用源单对应NCODE的值作为覆盖
    /// 
    ///     脚本中请用以下代码防止执行后续的校验：
    ///     if(MES.IsEditingGrid || MES.IsLoadingSourceBill) return;
    ///=======================================================================
    /// 
    /// 界面的大致结构（以销售单为例）：
    /// 
    ///     [界面区域一]
    ///     [ ] 显示单据表头区域
    ///     [ ]
    ///     [ ] |=========切分栏======================= [<]=|
    ///     [ ] |                                      ==| |
    ///     [ ] |  |=====================| |============| | |
    ///     [ ] |  | 单据输入栏          | | 选择源单单 | | |
    ///     [ ] |  | （扫描/提交）       | | 据表头     | | |
    ///     [ ] |  |                     | |            | | |
    ///     [ ] |  |                     | |            | | |
    ///     [ ] |  |                     | |            | | |
    ///     [ ] |  | [界面区域二]        | |[界面区域三]| | |
    ///     [ ] |  |                     | |============| | |
    ///     [ ] |  |         [区域四]    | |            | | |
    ///     [ ] |  |---------------------| | [界面区域五] | | |
    ///     [ ] |  | [提交][选择][查询]  | |            | | |
    ///     [ ] |  |=====================| |            | | |
    ///     [ ] |========================| |============| | |


    ///     界面区域二的指定控件类型是表格。
    ///     由于每张条码单据的表格基本上没有什么共性，为了保证界面有足够的灵活性
    ///     故界面区域二所有实例中需要派生实现。
    ///     
    /// 
    ///                       [界面区域一]
    ///    ------------------------------------------------
    ///    +    |                   |         | 输出单编号 |
    ///    +    |                   |         | [fcaption] |
    ///    +    | 显示单据表头区域  |         | 输出单日期 |
    ///    +    | (IDS_BarcodeAllot)|         | [fsetdate] |
    ///    +    |   默认不显示      |  单据类 |            |
    ///    +    |                   |  型标题  输出仓库  
    ///    +    |                   |  fname   [FWH_name]
    ///    +    | [X = 显示][ ] 显示区域      
    ///    ------------------------------------------------
    /// 
    /// 
    ///                       [界面区域三]
    /// ----------------------------------------------------
    /// +    条码号 [____________][E]
    /// +           |           |
    /// +           |           |
    /// +           ---------------
    /// +    条码内容表格
    /// +----------------------------------------------------
    ///                      [界面区域四]
    ///                    [界面区域五]
    /// 
    /// =================================================================
    /// 本基类中的所有操作及状态如下：
    ///     1、初始化单据界面
    ///     2、读取表头区域、数据区域
    ///     3、当用户输入一个新条码时：
    ///        进行本条码记录检查，然后相应地更新切分栏显示
    ///     4、当用户选择本身条码记录或ERP单据记录时：
    ///        处理本身单据（用来处理本条码记录检查和合并操作）、表格状态
    ///     5、当用户确定本条码记录或ERP单据之后
    ///        界面当前记录设置为已确定
    ///     6、当用户保存记录时：
    ///         按确定过的顺序保存与ERP关联的记录，不引起ERP关联的记录不处理
    /// 
    /// </summary>
    public partial class ScmBillForm : ChildForm
    {
        #region 删除本条码记录数据处理

        /// <summary>
        /// 响应删除按钮的点击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            // Checked rows and their record tags are gathered into two lists before anything is
            // removed, so the removal loops below run over a fixed set rather than the live Items
            // collection.
            List<IgnoreCaseHashtable> rs = new List<IgnoreCaseHashtable>();
            List<ListViewItem> lvis = new List<ListViewItem>();
            // 收集要删除的行
            foreach (ListViewItem lvi in scanedListView.Items)
            {
                if (lvi.Checked)
                {
                    lvis.Add(lvi);
                    // Each row's Tag is cast to the IgnoreCaseHashtable record it shows; the
                    // reselection below relies on the same cast.
                    rs.Add((IgnoreCaseHashtable)lvi.Tag);
                }
            }
            // 先删除界面上的行
            foreach (ListViewItem lvi in lvis)
            {
                scanedListViewFormatter.RemoveItem(lvi);
            }
            // 再删除数据
            foreach (IgnoreCaseHashtable r in rs)
            {
                // Records are deleted one by one through terminalRecords; when no row is checked,
                // both loops do nothing and only the reselection runs.
                terminalRecords.DeleteRecords(r);
            }
            // 删除数据之后，自动选择最后一行
            if (scanedListView.Items.Count <= 0)
            {
                // When every row is gone, null is passed as the selection.
                SelectRecord(null);
            }
            else
            {
                // Otherwise the last remaining row is selected; for example, deleting rows 2 and 3
                // of four leaves rows 1 and 4, and the former row 4 becomes the selection.
                ListViewItem lvi = scanedListView.Items[scanedListView.Items.Count - 1];
                SelectRecord((IgnoreCaseHashtable)lvi.Tag);
            }
        }
        #endregion

        #region 启用源单库存显示功能
        /// <summary>
        /// 刷新库存信息。
        /// </summary>
        protected void RefrushStoreInfo()
        {
            // 如果用户没有选择显示库存，直接退出方法
            if (!chkStore.Checked) return;
            // 如果没有定义库存查询支持，直接退出方法
            if (CurrentSetting.StoreQuery == null) return;

            // The stock list view is created on the first refresh and reused afterwards;
            // storeListViewHeaders maps each Column to its ColumnHeader so that a column is added
            // only once.
            if (storeListView == null)
            {
                // 读取界面布局
                XmlElement storeGridElement = BuildChildNode(ConfigElement, "StoreListView");
                // 创建表格
                storeListView = new ListView();
                // The list fills the bottom summary panel, which OnShowStoreStateChanged shows and
                // hides together with chkStore.
                storeListView.View = View.Details;
                storeListView.Dock = DockStyle.Fill;
                storeListView.FullRowSelect = true;
                plSummaryBottom.Controls.Add(storeListView);

                foreach (Column col in CurrentSetting.StoreQuery.ListViewColumns)
                {
                    if (!storeListViewHeaders.ContainsKey(col))
                    {
                        string headerText = CommHelper.GetLocalName(col.Properties);

                        // Width defaults to 60 unless the StoreListView layout node has a child
                        // for this column with a non-empty Width attribute; Convert.ToInt32 throws
                        // on a value that is not a whole number.
                        int width = 60;
                        XmlElement colElement = BuildChildNode(storeGridElement, col.Name);
                        if (colElement != null)
                        {
                            string strWidth = colElement.GetAttribute("Width");
                            if (!string.IsNullOrEmpty(strWidth))
                            {
                                width = Convert.ToInt32(strWidth);
                            }
                        }

                        // Headers are added in ListViewColumns order, and the cell loop further
                        // down fills items in that same order.
                        ColumnHeader column = storeListView.Columns.Add(headerText, width, HorizontalAlignment.Left);
                        storeListViewHeaders.Add(col, column);

                    }
                }
            }
            // Old rows are cleared on every refresh, so each early return below leaves the stock
            // list empty.
            storeListView.Items.Clear();
            // 如果汇总区域中没有内容，不用代替库存信息
            if (summaryListView.Items.Count == 0)
            {
                return;
            }
            // 根据汇总区域的选择来确定查询的条件
            ListViewItem focusedItem;
            // With no focused summary row, the last summary row supplies the query conditions.
            if (summaryListView.FocusedItem == null)
            {
                focusedItem = summaryListView.Items[summaryListView.Items.Count - 1];
            }
            else
            {
                focusedItem = summaryListView.FocusedItem;
            }
            // 读取相应的查询
            // 选择了一行之后，
            SummaryItem si = (SummaryItem)focusedItem.Tag;
            // A summary row without a Tag leaves the stock list empty.
            if (si == null)
            {
                return;
            }
            // 选择出汇总记录中存储的库存信息
            // 创建查询的SQL
            SourceBuilder builder = new SourceBuilder();
            builder.Helper = CommHelper;
            // The store query source is turned into SQL text by SourceBuilder and wrapped in
            // SqlParser, so that one equality condition per mapped value can be appended with
            // AddWhere.
            string sql = builder.CreateScript(CurrentSetting.StoreQuery.QuerySource);
            // 设置源单与业务相关的值
            SqlParser queryParser = new SqlParser(sql);
            // Only mappings whose buffer column has a MappingDetailColumn add a condition; all
            // other mappings are ignored.
            foreach (KeyValuePair<BufferColumn, Column>
                mapping in CurrentSetting.StoreQuery.QueryMappings)
            {
                // 如果属性设置了字段名，从汇总记录中取出这条字段对应的内容
                if (mapping.Key.MappingDetailColumn != null)
                {
                    // Looks for a Group summary column whose buffer column name matches this
                    // mapping, ignoring case.
                    SummaryColumn column = CurrentSetting.SummaryColumns.Find(
                        delegate(SummaryColumn l)
                        {
                            return l.SummaryType == SummaryType.Group
                                && string.Equals(l.BufferColumnName,
                                mapping.Key.ColumnName, StringComparison.CurrentCultureIgnoreCase);
                        });

                    // If such a Group column exists, the value is read from the summary record
                    // under the key _<ColumnName>_; otherwise it is read under the mapped detail
                    // column's name.
                    object value = column == null ?
                        si.SummaryRecord[mapping.Key.MappingDetailColumn.ColumnName] :
                    si.SummaryRecord[string.Format("_{0}_", mapping.Key.ColumnName)];
                    // A missing value becomes an empty string, and the empty check below then
                    // skips it, so no condition is added for that mapping.
                    if (value == null)
                    {
                        value = string.Empty;
                    }
                    // 拼出查询条件
                    string name = SourceBuilder.GetColumnSelectScript(mapping.Value, false);

                    if (string.IsNullOrEmpty(value.ToString()))
                        continue;

                    // Single quotes in the value are doubled before it goes into the quoted
                    // literal; for example, ab'c becomes 'ab''c'.
                    string where = string.Format("{0} = '{1}'", name, value.ToString().Replace("'", "''"));
                    queryParser.AddWhere(where);
                }
            }
            // 执行查询
            IList<IgnoreCaseHashtable> rs = DbInstance.ExecuteDbRecords(queryParser.CurrentSql);
            // 增加到界面上
            foreach (IgnoreCaseHashtable r in rs)
            {
                // Each result row becomes one list item with one cell per ListViewColumns entry,
                // read from the row by the column's Alias.
                string[] items = new string[CurrentSetting.StoreQuery.ListViewColumns.Count];
                int i = 0;
                foreach (Column col in CurrentSetting.StoreQuery.ListViewColumns)
                {
                    items[i]= r[col.Alias].ToString();
                    i++;
                }
                // One list item is added per returned database row.
                storeListView.Items.Add( new ListViewItem(items));
            }
        }

        /// <summary>
        /// 响应显示库存的点击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowStoreStateChanged(object sender, EventArgs e)
        {
            // The splitter and the bottom panel follow the checkbox for both visibility and
            // enabled state before the refresh runs; when the box is unchecked, RefrushStoreInfo
            // returns at once, so the hidden list keeps its last rows.
            splSummary.Enabled = splSummary.Visible = chkStore.Checked;
            plSummaryBottom.Enabled = plSummaryBottom.Visible = chkStore.Checked;

            RefrushStoreInfo();
        }
        #endregion

        #region 提交和保存相关处理
        /// <summary>
        /// 合并数据。
        /// 1、合并子统计表中的合并列（Commit==true and Summary == Group）
        /// 2、合并子统计表中的末尾合计行（Commit ==true and Summary == Sum）
        /// </summary>
        /// <param name="summaryItem">汇总的数据表</param>
        /// <returns></returns>
        protected virtual List<IgnoreCaseHashtable> OnMergeCommitRecords(ISummaryItem summaryItem)
        {
            // Folds the detail records of one summary item into result rows. Two details share a
            // row when every committed body Group column matches, Sum columns are added up under
            // the row's <name>__1 key, and each detail's Fixed and Sum values are kept as one
            // entry in the row's __BarcodeSource__ list. For example, two details with equal Group
            // values and quantities 3 and 5 give one row with quantity 8 and two barcode entries.
            List<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();

            // Null and DBNull are both treated as empty, so either form on the row side matches
            // either form on the detail side.
            Func<object, bool> isDbNullOrNULL = delegate(object value)
            {
                if ((value == null || value == DBNull.Value)) return true;
                return false;
            };
            // 为了后续查询表中的记录，这里使用先存储起来然后查询的方式。
            foreach (IgnoreCaseHashtable detailRecord in summaryItem.DetailRecords)
            {
                // Linear search over the rows built so far. A row matches only if every committed
                // body Group column agrees, so when there are no such columns, every detail after
                // the first merges into the first row.
                IgnoreCaseHashtable newRecord =
                    result.Find(delegate(IgnoreCaseHashtable rec)
                    {
                        // 如果找不到完全匹配的行，返回false
                        foreach (BufferColumn col in CurrentSetting.BufferColumns)
                        {
                            // 无须用到上传服务不做比较
                            if (col.IsHeader || !col.IsCommit) continue;
                            // 汇总方式不需要汇总的不做比较
                            if (col.Summary != SummaryType.Group) continue;
                            string name = string.Format("{0}__1", col.ColumnName);
                            // The comparison also changes the detail in place: a DBNull Group
                            // value is replaced with the summary record's value for the mapped
                            // detail column. This runs only when at least one row exists; the
                            // new-row branch below applies the same fallback itself.
                            if (detailRecord[col.ColumnName] == DBNull.Value && col.MappingDetailColumn != null)
                            {
                                detailRecord[col.ColumnName] = summaryItem.SummaryRecord[col.MappingDetailColumn.ColumnName];
                            }
                            // 如果两个内容都是空且引用内容都是空时，相等。
                            if (rec[name] == null && detailRecord[col.ColumnName] == null)
                            {
                                continue;
                            }
                            // 如果不能同时为空，只能为 true。
                            if (isDbNullOrNULL(rec[name]) && isDbNullOrNULL(detailRecord[col.ColumnName]))
                            {
                                continue;
                            }
                            // 如果有一个为空或者不相等，直接返回false
                            if (rec[name] == null || detailRecord[col.ColumnName] == null
                                || !string.Equals(rec[name].ToString(), detailRecord[col.ColumnName].ToString(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                // A mismatch on any single Group column rejects this row; values
                                // are compared by ToString with culture-aware case-insensitivity,
                                // so 5 and "5" match, as do "ab" and "AB".
                                return false;
                            }
                        }
                        // 上述比较相等冲返回true
                        return true;
                    });
                // 查找到以后将数据合并进去
                if (newRecord != null)
                {
                    // Matched rows always come from the else branch below, which is where
                    // __BarcodeSource__ is set to a list.
                    List<IgnoreCaseHashtable> barcodes = (List<IgnoreCaseHashtable>)newRecord["__BarcodeSource__"];
                    // 保存合并统计中的条码信息
                    IgnoreCaseHashtable last = new IgnoreCaseHashtable();
                    foreach (BufferColumn column in CurrentSetting.BufferColumns)
                    {
                        // 不用到上传服务不做处理
                        // 不用合并（是固定值，其它表头列已做处理）的不做处理
                        if (!column.IsCommit || column.IsHeader) continue;
                        string name = string.Format("{0}__1", column.ColumnName);
                        // 如果是固定值，取得的第一个值作为最后的值
                        if (column.Summary == SummaryType.Fixed)
                        {
                            // Fixed values are not accumulated on the row; the detail's own value
                            // is recorded only in its barcode entry.
                            last[column.ColumnName] = detailRecord[column.ColumnName];
                        }
                            // 否则统计求和
                        else if (column.Summary == SummaryType.Sum)
                        {
                            // Both sides are read through GetRecordFloatValue; Group columns need
                            // no handling here because they already equal the row's values.
                            newRecord[name] = TerminalRecords.GetRecordFloatValue(newRecord, name) + TerminalRecords.GetRecordFloatValue(detailRecord, column.ColumnName);
                            last[column.ColumnName] = detailRecord[column.ColumnName];
                        }
                    }
                    // A detail that has no committed body Fixed or Sum column adds no barcode
                    // entry.
                    if (last.Count > 0) barcodes.Add(last);
                }
                else
                {
                    // No existing row matched, so this detail starts a new row, with an empty
                    // barcode list attached under __BarcodeSource__.
                    IgnoreCaseHashtable newDetailRecord = new IgnoreCaseHashtable();
                    List<IgnoreCaseHashtable> barcodes = new List<IgnoreCaseHashtable>();
                    newDetailRecord["__BarcodeSource__"] = barcodes;
                    IgnoreCaseHashtable last = new IgnoreCaseHashtable();
                    // 需要复制到结果数据表的数据包括：
                    // 1、字段对应的表头字段
                    // 2、汇总字段中的表头字段
                    // 3、商家中的第一行数据（每个字段）
                    foreach (BufferColumn column in CurrentSetting.BufferColumns)
                    {
                        // 不用到上传服务不做处理
                        if (!column.IsCommit) continue;
                        // Header columns are stored under <name>__0 and body columns under
                        // <name>__1, the same keys used by the matching and summing above.
                        string name = column.IsHeader ?
                            string.Format("{0}__0", column.ColumnName) :
                            string.Format("{0}__1", column.ColumnName);

                        // Every committed column is first seeded from headerRecord, with DBNull
                        // when the header has no value, so body columns that are neither Group nor
                        // Sum keep the header value on the row.
                        newDetailRecord[name] = headerRecord[column.ColumnName] ?? DBNull.Value;

                        if (column.Summary == SummaryType.Group || column.Summary == SummaryType.Sum)
                        {
                            if (!column.IsHeader)
                            {
                                object value = detailRecord[column.ColumnName];
                                if (value == null || value == DBNull.Value)
                                {
                                    // An empty detail value falls back to the summary record's
                                    // value for the mapped detail column, the same fallback used
                                    // during matching; without a mapping, the empty value is
                                    // stored as it is.
                                    if (column.MappingDetailColumn != null)
                                    {
                                        value = summaryItem.SummaryRecord[column.MappingDetailColumn.ColumnName];
                                    }
                                }
                                newDetailRecord[name] = value;
                            }
                        }
                        if (column.Summary == SummaryType.Fixed || column.Summary == SummaryType.Sum)
                        {
                            if (!column.IsHeader)
                            {
                                last[column.ColumnName] = detailRecord[column.ColumnName];
                            }
                        }
                    }
                    // 将最后记录加入到隐藏列表中
                    if (last.Count > 0) barcodes.Add(last);
                    // Rows end up in the order in which their first detail appeared.
                    result.Add(newDetailRecord);
                }
            }
            return result;
        }
        #endregion

        #region 保存窗口
        /// <summary>
        /// 清空界面及数据等数据。
        /// </summary>
        protected void Clear()
        {
            // 清空数据表
            terminalRecords.Summarys.SummaryMappings.Clear();
            // All buffered and summary data is dropped before the editors are refreshed, so
            // UpdateCurrentEditors shows the emptied header and current record.
            terminalRecords.Summarys.SummaryRecords.Clear();
            terminalRecords.Summarys.Clear();

            terminalRecords.BufferRecords.Clear();
            // currentRecord and headerRecord may be null, hence the checks; headerRecord is
            // emptied but kept, while currentRecord is set to null at the end.
            if (currentRecord != null)
                currentRecord.Clear();

            if (headerRecord != null)
                headerRecord.Clear();

            sourceBillRecords.Clear();
            SelectBillValues.Clear();
            scanedListViewFormatter.Clear();
            summaryListViewFormatter.Clear();

            // 清空界面
            UpdateCurrentEditors(CurrentSetting.HeaderEditorInfos, headerRecord);
            UpdateCurrentEditors(CurrentSetting.RecordEditorInfos, currentRecord);
            // 初始化当前记录
            foreach (EditorInfo info in CurrentSetting.RecordEditorInfos)
            {
                // Record editors are made read-only, and currentRecord is nulled last, so a later
                // commit fails its no-barcode check until currentRecord is set again.
                Control editor = editors[info];
                SetControlReadonly(editor, true);
            }
            currentRecord = null;
        }

        /// <summary>
        /// 执行远程打印操作（此操作不会抛出异常，全部异常自行处理）
        /// 触发制单完成的业务请求远程打印。
        /// </summary>
        /// <param name="billInfo">数据包。</param>
        protected virtual void RemotePrint(IgnoreCaseHashtable billInfo)
        {
            // 读取要打印的配置记录
            IRemotePrintService service = (IRemotePrintService)this.ContainerAdapter
                                                .Resolve(typeof(IRemotePrintService));
            // The functional info's FRowID selects the print configuration row through its
            // terminal setting; when that row is missing, or no setting is built from it, the
            // method returns without showing a dialog.
            Guid id = (Guid)CurrentFunctionalInfo.Properties["FRowID"];
            IgnoreCaseHashtable settingRecord =
                DbSelvirio.ExecuteDbRecord("Select t1.* From T_ErpTerminal_Print t1 inner JOIN T_ErpTerminal_Setting t2 ON t2.FRowID = t1.FSettingID and t2.FFunctionalID='{0}'", id);

            if (settingRecord == null)
                return;
            // 读取打印配置
            RemotePrintSetting setting = service.CreateSettingByMapSettingId((Guid)settingRecord["FRowId"]);
            if (setting == null)
                return;
            // The dialog drives printing: its Printed handler sends the report to the chosen
            // printer and template through the remote print service, using the setting row's id,
            // and marks the event successful. The form is disposed when the dialog closes.
            using (RemotePrintForm printForm = new RemotePrintForm(setting, billInfo))
            {
                printForm.Printed += delegate(object sender, PrintClickEventArgs printEventArgs)
                {
                    ContainerAdapter.Resolve<IRemotePrintService>().PrintReportByMapSetting(AuthInfo, (Guid)settingRecord["FRowId"], printEventArgs.SelectedPrinter.PrinterId, printEventArgs.SelectedTemplate.Id, printEventArgs.CalcArguments);
                    printEventArgs.Success = true;
                };

                printForm.ShowDialog();
            }
        }

        /// <summary>
        /// 执行上传之前的数据检查。
        /// </summary>
        protected virtual void OnCommitValid()
        { }

        /// <summary>
        /// 累计数据时，取得第一个触发出新行的编辑器的编辑值
        /// </summary>
        /// <returns></returns>
        public BufferColumn GetFirstTriggerNewColumn()
        {
            // Returns the first buffer column flagged IsTriggerNew in configuration order; if no
            // column has the flag it throws, which stops a commit before the column checks run.
            foreach (BufferColumn column in CurrentSetting.BufferColumns)
            {
                if (column.IsTriggerNew) return column;
            }
            throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_GetFirstTrigger_Error);
        }

        /// <summary>
        /// 执行上传过程中的错误处理过程。
        /// </summary>
        /// <param name="exception">上传过程中的异常。</param>
        protected virtual void OnCommitError(Exception exception)
        { }
        /// <summary>
        /// 创建上传提交服务请求。
        /// </summary>
        /// <param name="isVerify">是否为验证码单据。</param>
        /// <returns>上传提交服务请求。</returns>
        protected virtual CommitRequest OnCreateCommitRequest(bool isVerify)
        {
            // Builds one request with Key 2001 and the functional id as an argument. Each summary
            // item with at least one detail record adds its merged rows or one verify packet;
            // items without details add nothing.
            CommitRequest request = new CommitRequest();
            request.Arguments["FunctionalId"] = CurrentFunctionalInfo.Id;
            // 设置请求Key参数
            request.Key = 2001;

            // 1、先合并连个 DataSet（term,summary）
            // 2、再校验数据及ERP生成单据
            foreach (ISummaryItem summaryItem in terminalRecords.Summarys)
            {
                if (summaryItem.DetailRecords.Count > 0)
                {
                    if (!isVerify)
                        // 1、合并数据
                        request.PrimaryRecords.AddRange(OnMergeCommitRecords(summaryItem));
                    else
                        request.PrimaryRecords.Add(OnMergeVerifyRecords(summaryItem));
                }
            }
            return request;
        }
        /// <summary>
        /// 上传提交过程。（ERP）
        /// </summary>
        /// <param name="commitRequest">生成的数据包。</param>
        /// <returns>上传服务返回的响应。</returns>
        protected virtual OperationResponse OnCommit(CommitRequest commitRequest)
        {
            try
            {
                // Any exception from the ERP adapter is turned into a response with ErrorCode -1
                // and the exception's message, so the caller shows the message and neither prints
                // nor resets.
                return erpAdapter.Commit(AuthInfo, CurrentSetting.CurrentLink, commitRequest);
            }
            catch (Exception e)
            {
                return new OperationResponse { ErrorCode = -1, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// 当前单据是录入还是使用ERP单据。
        /// </summary>
        protected bool IsVerify
        {
            get
            {
                // A SourceBillKey of "0" marks a verify bill; the commit handler makes the same
                // comparison itself.
                return billLink.SourceBillKey == "0";
            }
        }

        /// <summary>
        /// 响应上传的点击事件
        /// 1、合并所有记录，上传到服务端。
        ///     1）先合并 terminalRecords
        ///     2）再校验数据及 ERP 生成单据
        /// 注意：存储结构可能调整，行数也有可能调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCommitButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The button stays disabled until the handler returns, whether the commit
                // succeeds, is declined or throws; finally re-enables it.
                btnCommit.Enabled = false;
                // 如果没有扫描记录
                // 不允许上传
                if (currentRecord == null)
                {
                    // Every exception thrown in this block reaches the catch below, where it is
                    // logged, shown as an error and signalled with an error beep.
                    throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_NoBarcodeData);
                }
                // Editor contents are written back into headerRecord and currentRecord before any
                // check, so the checks see the latest input.
                UpdateCurrentRecord(CurrentSetting.HeaderEditorInfos, headerRecord);
                UpdateCurrentRecord(CurrentSetting.RecordEditorInfos, currentRecord);
                // 检查用户是否对字段进行了非空检查
                OnCommitValid();

                // Verify bills skip the required-field checks, but the zero-quantity check below
                // still applies to them.
                bool isVerify = billLink.SourceBillKey == "0";

                // 判断列，如果是砍单的情况，基准计量单位等列会触发退回上个编辑器，导致无法检查，
                // 所以以这个办法取出列进行特殊判断
                Func<BufferColumn, bool> mappingColumnWithUnit =
                   delegate(BufferColumn column)
                   {
                       // True only when the mapped detail column's properties hold FFieldType
                       // equal to a boxed Int32 of 8; object.Equals does not match an 8 stored as
                       // another numeric type.
                       return column.MappingDetailColumn != null ?
                           (column.MappingDetailColumn.Properites.ContainsKey("FFieldType") ?
                           object.Equals(column.MappingDetailColumn.Properites["FFieldType"], 8)
                           : false) : false;
                   };

                // 取得第一个触发新行的列
                BufferColumn triggerColumn = GetFirstTriggerNewColumn();
                // 检查非空列的值
                foreach (BufferColumn column in CurrentSetting.BufferColumns)
                {
                    // 如果是通过验证码单据的验证方式，是不检查数据完整性的
                    if (column.MustInput && !isVerify)
                    {
                        // 当这个列是表体中定义的列时，检查编辑器中的值
                        if (!column.IsHeader && (CurrentRecord[column.ColumnName] == null || string.IsNullOrEmpty(CurrentRecord[column.ColumnName].ToString())))
                        {
                            // Body columns are checked in CurrentRecord and header columns in
                            // headerRecord; null or an empty string fails, and the first failing
                            // column stops the commit.
                            throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_NullInfo, column.ColumnTitle, "\r\n");
                        }
                        // 当这个列是表头中的定义时，检查表头值
                        if (column.IsHeader)
                        {
                            if (headerRecord[column.ColumnName] == null || string.IsNullOrEmpty(headerRecord[column.ColumnName].ToString()))
                            {
                                throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_NullInfo, column.ColumnTitle, "\r\n");
                            }
                        }
                    }
                    // 当这个列是汇总的方式时，检检查同样的数据，是否数量或金额都为零
                    // 如果都为零，则这个汇总没有操作，应该进行提示
                    // 与触发提交按钮一样，砍单的场景只检查基准单位
                    if (column.Summary == SummaryType.Sum && mappingColumnWithUnit(column))
                    {
                        // Every buffered record is checked for such a Sum column; a value within
                        // 0.00000001 of zero throws, naming the record by its trigger column's
                        // value.
                        foreach (IgnoreCaseHashtable record in TerminalRecords.BufferRecords)
                        {
                            if (Math.Abs(TerminalRecords.GetRecordFloatValue(record, column.ColumnName)) <= 0.00000001m)
                            {
                                throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_QtyIsZero,
                                    triggerColumn.ColumnTitle, record[triggerColumn.ColumnName],
                                    column.ColumnTitle, "\r\n");
                            }
                        }
                    }
                }
                // 提示用户
                if (!LtMessageBox.MessageQuestion(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_IsSubmit))
                {
                    // Declining the confirmation returns before any request is built; finally
                    // still re-enables the button.
                    return;
                }
                CommitRequest request = OnCreateCommitRequest(isVerify);
                // 提交到服务界面
                OperationResponse response = OnCommit(request);
                // 输出提交信息
                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    // Any error message is shown whatever the error code, so even a successful
                    // response can display text.
                    MessageBox.Show(response.ErrorMessage, Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_Submit, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }

                //如果提交成功，进行远程打印
                if (response.ErrorCode == 0)
                {
                    // Printing receives the first returned primary record; any failure here,
                    // including an empty record list, is shown as a warning and does not reach the
                    // outer handler.
                    try
                    {
                        RemotePrint(response.PrimaryRecords[0]);
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_CallRemotePrintFailed, ex.Message, "\r\n");
                        MessageBox.Show(msg, Selvirio.UI.Properties.Resources.Standard_ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        //注：不管打印成功与否都要复位，否则状态不对。
                        OnReset();
                    }
                }
                // 允许进行保护数据下载
                if (response.ErrorCode == -500 && !string.IsNullOrEmpty(CurrentSetting.ProtectPassword))
                {
                    // An ErrorCode of -500 with a protect password set asks for that password. A
                    // mismatch throws into the outer handler; a match resends the same request
                    // with SkipFifo set, calling erpAdapter.Commit directly so that its exceptions
                    // are not wrapped as OnCommit wraps them.
                    string pwd = PasswordForm.ShowPasswordInput();
                    if (!object.Equals(pwd, CurrentSetting.ProtectPassword))
                    {
                        throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_FailedPwd);
                    }
                    // 再次进行数据提交
                    request.Arguments["SkipFifo"] = true;
                    response = erpAdapter.Commit(AuthInfo, CurrentSetting.CurrentLink, request);
                    // 输出提交信息
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        MessageBox.Show(response.ErrorMessage, Selvirio.UI.Properties.Resources.ScmBillForm_OnCommitButtonClick_Submit, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                    // 保护数据上传成功后复位
                    if (response.ErrorCode == 0)
                    {
                        // A successful resend resets the form without remote printing, unlike the
                        // first attempt.
                        OnReset();
                    }
                }
            }
            catch (Exception exception)
            {
                // Derived forms get the exception first through OnCommitError; it is then logged,
                // shown and signalled with the barcode portal's error beep.
                OnCommitError(exception);
                Logger.Error(exception);
                LtMessageBox.MessageError(exception.Message);
                ContainerAdapter.Resolve<IBarcodePortal>().Sound(BarcodeBeepLevel.Error);
            }
            finally
            {
                btnCommit.Enabled = true;    
            }
            
        }
        #endregion

        #region 复位界面及数据
        /// <summary>
        /// 当用户服务器中返回要复位（新增数据）时，执行的操作。
        /// </summary>
        protected virtual void OnReset()
        {
            // Clear runs before FormReset is raised, so its handlers see an empty form.
            Clear();
            // 执行重设的回调方法
            if (FormReset != null)
            {
                FormReset(this, EventArgs.Empty);
            }
        }
        #endregion

        #region  合并验证码单据数据
        /// <summary>
        /// 合并数据，生成数据包（验证码数据包）。
        /// </summary>
        protected virtual IgnoreCaseHashtable OnMergeVerifyRecords(ISummaryItem summary)
        {
            // Builds one packet per summary item. Committed Group and Sum columns take the summary
            // record's value of their mapped detail column, or DBNull when there is no mapping,
            // under <name>__0 or <name>__1. Each detail record is copied into __BarcodeSource__
            // with its Fixed and Sum values.
            IgnoreCaseHashtable parent = new IgnoreCaseHashtable();
            List<IgnoreCaseHashtable> source = new List<IgnoreCaseHashtable>();

            parent["__BarcodeSource__"] = source;

            // 列数据转移
            foreach (BufferColumn col in CurrentSetting.BufferColumns)
            {
                // 服务器端用不着的数据列略过
                if (!col.IsCommit) continue;
                string name = col.IsHeader ? string.Format("{0}__0", col.ColumnName) :
                    string.Format("{0}__1", col.ColumnName);
                // 只处理需要汇总处理的数据
                // 应该已经在本身数据中完成了检查解决。
                if (col.Summary == SummaryType.Group || col.Summary == SummaryType.Sum)
                {
                    // 统计时进行验证了没有，如果不一样说明有问题。
                    if (col.Summary == SummaryType.Sum)
                    {
                        // For a Sum column, the summary's own value must equal the value stored
                        // under _<name>_; any difference, such as 10 against 8, throws and stops
                        // the whole commit.
                        string sumName = string.Format("_{0}_", col.ColumnName);
                        if (TerminalRecords.GetRecordFloatValue(summary.SummaryRecord, col.ColumnName)
                            != TerminalRecords.GetRecordFloatValue(summary.SummaryRecord, sumName))
                            throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnMergeVerifyRecords_NoValidSource);
                    }
                    object value = col.MappingDetailColumn == null ?
                        DBNull.Value : summary.SummaryRecord[col.MappingDetailColumn.ColumnName];
                    parent[name] = value;
                }
            }
            // 打印条码数据
            foreach (IgnoreCaseHashtable br in summary.DetailRecords)
            {
                IgnoreCaseHashtable item = new IgnoreCaseHashtable();
                // Unlike the commit merge, this loop copies Fixed and Sum values for every column,
                // including header and uncommitted ones.
                foreach (BufferColumn col in CurrentSetting.BufferColumns)
                {
                    // 汇总列和不汇总列都需要
                    if (col.Summary == SummaryType.Fixed || col.Summary == SummaryType.Sum)
                    {
                        item[col.ColumnName] = br[col.ColumnName];
                    }
                }
                source.Add(item);
            }
            // Barcode entries follow the order of the summary's detail records.
            return parent;
        }
        #endregion

        #region 本身数据检查

        /// <summary>
        /// Checks a record change against the source bill and throws FuriousException to report a
        /// violation. An added record whose summary item is not among the terminal summaries is
        /// refused unless CanAppendNotInSourceBillRecord is set.
        /// </summary>
        private void OnValidation(object sender, RecordArgs e)
        {
            if (e.Action == RecordAction.Add && !terminalRecords.Summarys.Contains(e.NewSummaryItem))
            {
                if (!CurrentSetting.CanAppendNotInSourceBillRecord)
                {
                    throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnValidation_DataNoInSource);
                }
            }
            // 如果是通过验证码单据中的字段，是不进行超单验证的
            // 要超单验证条件是：1、汇总行有要求超单验证 2、切分结果不是虚拟的数据行
            // ！必须在合并以后再进行比较
            if (terminalRecords.Summarys.Contains(e.NewSummaryItem) && !object.Equals(e.NewSummaryItem.SummaryRecord["_Virtual_"], true))
            {
                // Only summary items not flagged _Virtual_ true are checked, whatever the action.
                // For each Sum summary column, the value under __<BufferColumnName>__ is compared
                // with the summary column's value: with LimitSummaryValue set, 12 against 10
                // throws while 10 against 10 passes.
                foreach (SummaryColumn column in CurrentSetting.SummaryColumns)
                {
                    // _U_ 开头的数量和 U 开头用于存储合并后的查检数量
                    // 当含有这样的数据列时，需要进行超单验证
                    if (column.SummaryType == SummaryType.Sum)
                    {
                        string name = string.Format("__{0}__", column.BufferColumnName);
                        decimal value1 = TerminalRecords.GetRecordFloatValue(e.NewSummaryItem.SummaryRecord, name);
                        decimal value2 = TerminalRecords.GetRecordFloatValue(e.NewSummaryItem.SummaryRecord, column.SummaryColumnName);
                        if (value1 > value2 && column.LimitSummaryValue)
                        {
                            // The buffer column is looked up by name, ignoring case, only to put
                            // its title into the message.
                            BufferColumn bufferColumn = CurrentSetting.BufferColumns.Find(
                                delegate(BufferColumn l)
                                {
                                    return string.Equals(l.ColumnName, column.BufferColumnName, StringComparison.CurrentCultureIgnoreCase);
                                });
                            throw new FuriousException(Selvirio.UI.Properties.Resources.ScmBillForm_OnValidation_OverSource,
                                bufferColumn.ColumnTitle, value1, value2);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
